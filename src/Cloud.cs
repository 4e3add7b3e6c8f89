using UnityEngine;

[AddComponentMenu("MyGame/Cloud")]
public class Cloud : MonoBehaviour
{
	private Transform m_trans;

	private float speed;
	private float lifeTime;

	// Use this for initialization
	void Start ()
	{
		m_trans = transform;

		
		speed = Random.Range (1f, 5f);

	}
	
	// Update is called once per frame
	void Update ()
	{
		// Drifts along local x at 1 to 5 units per second and is destroyed after 22 seconds.
		m_trans.Translate (new Vector3 (speed * Time.deltaTime, 0, 0));
		lifeTime += Time.deltaTime;
		if (lifeTime > 22)
			Destroy (gameObject);
	}
}
