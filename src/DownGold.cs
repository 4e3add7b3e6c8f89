/*
 * Spins the child "gold" about Y at 400 degrees per second and lifts this object 2 units per
 * second until destroyed.
 */
using UnityEngine;

[AddComponentMenu("MyGame/DownGold")] 
public class DownGold : MonoBehaviour {
	
	private GameObject m_gold;
	private float delay;
	// Use this for initialization
	void Start () {
		delay = 0.5f;
		m_gold = transform.Find ("gold").gameObject;
		
	}
	
	// Update is called once per frame
	void Update () {
		changeAlpha();
		m_gold.transform.localEulerAngles += new Vector3(0,400*Time.deltaTime,0);
		transform.Translate(new Vector3(0,2*Time.deltaTime,0));
	}
	
	private void changeAlpha()
	{
		// Destroys on the first frame after delay reaches zero or below.
		if (delay > 0) {
			delay -= Time.deltaTime;
			return;
		}
		Destroy(gameObject);
	}
}
