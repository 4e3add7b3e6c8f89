using UnityEngine;

[AddComponentMenu("MyGame/Jellypao")]
public class Jellypao : MonoBehaviour
{

	private GameObject mainCamera;
	
	// Use this for initialization
	void Start ()
	{
		// Looked up by name once; Update assumes an object named "Main Camera" exists.
		mainCamera=GameObject.Find("Main Camera");
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 target =mainCamera.transform.position;

		transform.LookAt(target);
		Vector3 euler2 =transform.eulerAngles;
		// LookAt points local +Z at the camera; adding 90 degrees pitch tilts the flat face toward
		// the viewer.
		transform.eulerAngles=new Vector3(euler2.x+90,euler2.y,euler2.z);
	}
}
