using UnityEngine;

[AddComponentMenu("MyGame/LightningBeans")]
public class LightningBeans : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Moves forward along local z at one unit per second.
		transform.Translate(new Vector3(0,0,1*Time.deltaTime));
	}
}
