using UnityEngine;

public class U_jellydiefx : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Removes the object once a tween has taken its world scale to exactly zero.
		if(gameObject.transform.lossyScale==Vector3.zero)
		{
			Destroy(gameObject);
		}
	}
}
