using UnityEngine;

[AddComponentMenu("MyGame/Circle")]
public class Circle : MonoBehaviour {

	// Use this for initialization
	void Start () {	}
	
	// Update is called once per frame
	void Update ()
	{
		// Follows the target on the ground plane, turning one degree per frame, so the turn speed
		// depends on frame rate.
		Vector3 pos = GameManager.instance.targetpos;
		transform.position = new Vector3(pos.x,0,pos.z);
		
		Vector3 angles = transform.eulerAngles;
		angles.y += 1;
			
		// Keeps the angle within 0 to 360.
		angles.y %= 360;
		transform.eulerAngles = angles;
	
	}
}
