/*
 * An object that appears at a random spot and pulls rigidbodies toward itself while its child
 * 001xuanwu is visible. The pull uses a negative explosion force on m_MagneticLayers within
 * m_Radius, centred at m_Position from the object. toOut plays a sound, shows the child for
 * c_inTime seconds and places the object at x −4..4, z −5..5, height 2. Update then hides it for a
 * random loseMinTime..loseMaxTime and calls toOut again.
 */
using UnityEngine;

[AddComponentMenu("MyGame/Magnetic")]
public class Magnetic : MonoBehaviour {
	public LayerMask m_MagneticLayers;
	public Vector3 m_Position;
	public float m_Radius;
	public float m_Force;
	[HideInInspector]
	public float loseMinTime;
	[HideInInspector]
	public float loseMaxTime;
	[HideInInspector]
	public float c_inTime;
	private float lostTime;
	private float inTime;
	private GameObject g1;
	public AudioClip audio_out;
	private AudioSource m_audio;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// g1 is set only in toOut, so toOut must run before the first physics or frame update.
		if (!g1.activeSelf) {
			return;
		}
		Collider[] hitColliders = Physics.OverlapSphere (
			this.transform.position + m_Position , m_Radius , (int)m_MagneticLayers );
		foreach(Collider c in hitColliders)
		{
			Rigidbody r = (Rigidbody)c.gameObject.GetComponent(typeof(Rigidbody));
			if(r == null) continue;
			r.AddExplosionForce( m_Force*-1 , transform.position + m_Position , m_Radius );
		}
	}


	void Update() {
		if (inTime > 0) {
			inTime-=Time.deltaTime;
		} else if (g1.activeSelf) {
			toDisappear ();
		} else {
			lostTime-=Time.deltaTime;
			if(lostTime <= 0) {
				toOut ();
			}
		}
	}

	public void toOut() {
		m_audio = audio;
		m_audio.PlayOneShot (audio_out);
		g1 = transform.Find ("001xuanwu").gameObject;
		inTime = c_inTime;
		g1.SetActive (true);
		float x = Random.Range (-4f, 4f);
		float z = Random.Range (-5f, 5f);
		transform.position = new Vector3 (x, 2f, z);
	}

	void toDisappear() {
		lostTime = Random.Range (loseMinTime,loseMaxTime);
		g1.SetActive (false);
	}
}
