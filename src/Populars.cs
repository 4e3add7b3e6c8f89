/*
 * Spawns a trans_Popular copy at this position, the first after 2 seconds and then every 2 to 7
 * seconds, and calls its Meteor's toOut.
 */
using UnityEngine;

[AddComponentMenu("MyGame/Populars")]
public class Populars : MonoBehaviour
{
	public Transform trans_Popular;
	float outTime;

	void Start ()
	{
		outTime = 2;
	}
	
	void Update ()
	{
		outTime -= Time.deltaTime;
		if (outTime < 0) {
			// The integer Range excludes 8, so the wait is a whole number of seconds.
			outTime = Random.Range (2, 8);
			Transform ins = (Transform)Instantiate (trans_Popular);
			Meteor l_imp = ins.GetComponent<Meteor> ();
			l_imp.toOut ();
			l_imp.transform.position = transform.position;
		}
	}
}
