using UnityEngine;

/// <summary>
/// Rotates this object each frame by speed times deltaTime degrees on each selected axis, in local
/// or world angles. A speed of 90 gives a quarter turn per second.
/// </summary>
public class RotaryMotion : MonoBehaviour {
	public bool isLocal;
	public bool isX;
	public bool isY;
	public bool isZ;
	public float speed;
	private float delay;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(isLocal){
			float x=isX?speed*Time.deltaTime:0;
			float y=isY?speed*Time.deltaTime:0;
			float z=isZ?speed*Time.deltaTime:0;
			transform.localEulerAngles+=new Vector3(x,y,z);
		}else{
			float x=isX?speed*Time.deltaTime:0;
			float y=isY?speed*Time.deltaTime:0;
			float z=isZ?speed*Time.deltaTime:0;
			transform.eulerAngles+=new Vector3(x,y,z);
		}
	}
}
