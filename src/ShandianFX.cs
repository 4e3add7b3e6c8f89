using UnityEngine;

public class ShandianFX : MonoBehaviour {
	public float delay;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Destroys the effect once delay runs out, with delay set per instance.
		delay -= Time.deltaTime;
		if(delay < 0) {
			Destroy(gameObject);
		}
	}
}
