using UnityEngine;
/// <summary>
/// 小球撞击的地面
/// </summary>
public class Ground : MonoBehaviour {
	void Start () {
	}
	void Update () {
	}
}
