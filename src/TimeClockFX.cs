using UnityEngine;

public class TimeClockFX : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		Vector3 pos=new Vector3(-1.123594f,0.4710688f,2.593011f);
		
		Vector3 pos0=new Vector3(0.0f,4.121466f,2.719322f);
		transform.localPosition=pos;
		 
		// Rises over 0.5 s; the second tween, delayed 1.5 s, takes it back to the start.
		iTween.moveTo(gameObject,0.5f,0,pos0);
		
		iTween.moveTo(gameObject,0.5f,1.5f,pos);
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
