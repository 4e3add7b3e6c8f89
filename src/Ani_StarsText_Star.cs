/*
 * Waits a random whole 5 to 19 seconds, turns the object one full turn about z at 200 degrees per
 * second, and then draws a new wait.
 */
using UnityEngine;

public class Ani_StarsText_Star : MonoBehaviour {
    float delay;
    float lz;
	void Start () {
        delay = Random.Range(5,20);
	}
	
	void Update () {
        delay -= Time.deltaTime;
        if(delay <= 0){
            lz += 200*Time.deltaTime;
            if(lz >= 360){
                lz = 0;
                delay = Random.Range(5,20);
            }
            transform.localEulerAngles = new Vector3(0,0,lz);
        }
	}
}
