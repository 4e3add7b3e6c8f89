/*
 * A projectile that moves forward 12 units per second along its local z. When it touches a
 * collider tagged jelly, it destroys that jelly and spawns an elimination effect. It does nothing
 * while the gun is returning or while the jelly is in BESHOOT.
 */
using UnityEngine;


[AddComponentMenu("MyGame/Spray")]
public class Spray : MonoBehaviour {
	private float posx;
	private int st;
	private  float  sp = 12f;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(new Vector3(0, 0,sp* Time.deltaTime));
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.CompareTag("jelly")){
			if(Gun.instance.isbackGun()){
				return;
			}
			Jelly j = other.gameObject.GetComponent<Jelly>();
			if(j.m_state!=Jelly.State.BESHOOT){
				JellysData.instance.addFX_Eliminate(other.gameObject.transform.position);
				Destroy(other.gameObject);
			}
		}
	}
}
