/*
 * Shows a bar that grows in from zero: toShow resets scale, and Update ramps it to 1 at 5 per
 * second (0.2 s), stretching only the z axis of a fixed scale.
 */
using UnityEngine;


[AddComponentMenu("MyGame/Combobg")]
public class Combobg : MonoBehaviour {
	public static Combobg instance;
	float scale;
	// Use this for initialization
	void Start () {
		instance = this;
		gameObject.SetActive(false);
	}

	public void toShow(){
		gameObject.SetActive(true);
		scale = 0;
	}
	public void noShow(){
		gameObject.SetActive(false);
	}
	// Update is called once per frame
	void Update () {
		scale =Mathf.MoveTowards(scale,1,5*Time.deltaTime);
		transform.localScale = new Vector3(7.793439f, -0.02071258f,-1.5f*scale);
	}

}
