using UnityEngine;

/// <summary>
/// Empty component with no per-frame or startup work of its own.
/// </summary>
public class RankSelectLine : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
