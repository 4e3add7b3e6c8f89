/*
 * Flings a gold sprite along an arc with a fixed random sideways speed and an upward speed that
 * drops by 800 per second, then destroys it below local y -640.
 */
using UnityEngine;

public class Notice_GoldFX : MonoBehaviour {

	private GameObject goldfx;
	private float x;
	private float y;

	// Use this for initialization
	void Start () {
		goldfx = transform.Find ("gold0").gameObject;
		x = Random.Range (-200f, 200f);
		y = Random.Range (200, 500);
	}
	
	// Update is called once per frame
	void Update () {
		y -= Time.deltaTime * 800;
		
		goldfx.transform.localPosition += new Vector3(x * Time.deltaTime, y * 5 * Time.deltaTime, 0);
		if (goldfx.transform.localPosition.y < -640) {
			Destroy(gameObject);
		}
	}
}
