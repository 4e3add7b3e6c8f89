using UnityEngine;


[AddComponentMenu("MyGame/Tools/GameObjRotation")]
public class GameObjRotation : MonoBehaviour {
	public bool isx;
	public bool isy;
	public bool isz;
	public float sp;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Only the y flag is read; isx and isz have no effect. Rotation is about the world up axis
		// at sp degrees per second, frame-rate independent.
		if(isy){
			transform.Rotate(Vector3.up*sp*Time.deltaTime, Space.World);
		}
	}
}
