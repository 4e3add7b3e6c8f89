using UnityEngine;

public class Stv_bg : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
		// Only shown on smart TVs.
		if(GameManager.isSmartTV)
		{
			gameObject.SetActive(true);
		}
		else{
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
