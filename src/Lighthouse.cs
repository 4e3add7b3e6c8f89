/*
 * Sways the object's local rotation back and forth on two independent axes: x climbs until past
 * 330 degrees and then falls until below 280, and y climbs past 90 and then falls below 5. Each
 * reversal picks a new speed between minSp and maxSp, scaled by the frame time at that moment, so
 * the step per frame stays fixed until the next reversal.
 */
using UnityEngine;

[AddComponentMenu("MyGame/Lighthouse")]
public class Lighthouse : MonoBehaviour {
	private float spx;
	private float spy;
	public float minSp;
	public float maxSp;
	private int st_x;//0加 1减
	private int st_y;//0加 1减
	// Use this for initialization
	void Start () {
		spx = Random.Range(minSp,maxSp) *Time.deltaTime;
		spy = Random.Range(minSp,maxSp) *Time.deltaTime;
	}
	
	// Update is called once per frame
	void Update () {
		switch (st_x) {
			case 0:
				transform.localEulerAngles += new Vector3(spx,0,0);
				if(transform.localEulerAngles.x > 330){
					st_x = 1;
					spx = Random.Range(minSp,maxSp) *Time.deltaTime;
				}
				break;
			case 1:
				transform.localEulerAngles -= new Vector3(spx,0,0);
				if(transform.localEulerAngles.x < 280){
					st_x = 0;
					spx = Random.Range(minSp,maxSp) *Time.deltaTime;
				}
				break;
		}
		switch (st_y) {
			case 0:
				transform.localEulerAngles += new Vector3(0,spy,0);
				if(transform.localEulerAngles.y > 90){
					st_y = 1;
					spy = Random.Range(minSp,maxSp) *Time.deltaTime;
				}
				break;
			case 1:
				transform.localEulerAngles -= new Vector3(0,spy,0);
				if(transform.localEulerAngles.y < 5){
					st_y = 0;
					spy = Random.Range(minSp,maxSp) *Time.deltaTime;
				}
				break;
		}
	}
}
