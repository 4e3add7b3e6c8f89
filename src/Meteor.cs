using UnityEngine;

[AddComponentMenu("MyGame/Meteor")]
public class Meteor : MonoBehaviour {
	float lifeTime;
	float sp;
	Vector3 lastPos;
	// Use this for initialization
	void Start () {
	
	}

	public void toOut() {
		lifeTime = 10f;
		// Integer Random.Range gives a speed of 2, 3 or 4 and a tilt from 0 to 29 degrees.
		sp = Random.Range(2,5);
		transform.eulerAngles = new Vector3(0,0,Random.Range(0,30));
	}
	
	// Update is called once per frame
	void Update () {
		// Moves left along its own tilted x axis and is destroyed after 10 seconds; lifeTime is 0
		// until toOut runs, so without it the meteor is destroyed on its first Update.
		transform.Translate(new Vector3(-sp*Time.deltaTime,0,0));
		if (lifeTime > 0) {
			lifeTime -= Time.deltaTime;
		}else {
			Destroy(this.gameObject);
		}
	}
}
