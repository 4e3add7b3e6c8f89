/*
 * Drives a short-lived effect object. Its speed eases from 1 toward 50 at 20 per second, about
 * 2.45 seconds. Until it reaches the cap, the object moves back along its own forward axis, spins
 * 500 degrees per second around y and climbs. Once the speed is capped it keeps moving and
 * destroys itself after 5 more seconds.
 */
using UnityEngine;

public class Rankbossleavefx : MonoBehaviour {
	
	private float speed;
	private float dietime;
	// Use this for initialization
	void Start () {
		speed=1;
	}
	
	// Update is called once per frame
	void Update () {
		speed=Mathf.MoveTowards(speed,50,20*Time.deltaTime);
		transform.Translate(-Vector3.forward*speed*Time.deltaTime);
		if(speed!=50){
			transform.Rotate(new Vector3(0,500*Time.deltaTime,0));
			transform.Translate(Vector3.up*speed/20*Time.deltaTime);
		}else{
			dietime+=Time.deltaTime;
			if(dietime>5){
				Destroy(gameObject);
			}
		}
	}
}
