using UnityEngine;

public class StarsbAni : MonoBehaviour 
{
	UISprite bg;
	public static StarsbAni instance;
	bool isAni = false;
	// Use this for initialization
	void Awake()
	{
		instance = this;
	}
	public void toAni()
	{
		isAni = true;
	}
	public void leaveAni()
	{
		isAni = false;
		// Resetting frame makes the next toAni start a full turn from zero.
		frame = 0;
		transform.localEulerAngles = new Vector3(0,0,0);
	}
	// Use this for initialization
	void Start () {
	}
	
	float frame = 0;
	float delay = 0;
	// Update is called once per frame
	void Update () 
	{
		if(isAni)
		{
			delay -= Time.deltaTime ;
			if(delay < 0)
			{
				// Spins 360 degrees in about 0.72 seconds at 500 degrees per second, then waits 2
				// seconds.
				frame -= 500 * Time.deltaTime ;
				if(frame < -360)
				{
					frame =0;
					delay = 2;
				}
			}
			transform.localEulerAngles = new Vector3(0,0,frame);
		}
	}
}
