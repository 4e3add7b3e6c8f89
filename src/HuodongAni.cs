/*
 * Sways this object around its z axis, back and forth between about -10 and +10 degrees, while
 * active. toAni restarts the sway from 0 heading upward, and leaveAni stops it and clears the
 * rotation.
 */
using UnityEngine;

public class HuodongAni : MonoBehaviour 
{
	bool isAni = false;

	public static HuodongAni instance;
	// Use this for initialization
	void Awake()
	{
		instance = this;
	}
	public void toAni()
	{
		isAni = true;
		isTurn = true;
		frame = 0;
	}
	public void leaveAni()
	{
		isAni = false;
		transform.localEulerAngles = new Vector3(0,0,0);
	}
	// Use this for initialization
	void Start () {
	}
	
	float frame = 0;
	bool isTurn = false;
	// Update is called once per frame
	void Update () {
		if(isAni)
		{
			if(isTurn)
			{
				// frame is the z angle in degrees, moving 20 per second, so one swing from -10 to
				// 10 takes about a second; it may pass a bound by one frame's step before turning.
				frame += 20 * Time.deltaTime ;
				if(frame > 10)
				{
					isTurn = false;
				}
			}
			else
			{
				frame -= 20 * Time.deltaTime ;
				if(frame < -10)
				{
					isTurn = true;
				}
			}
			transform.localEulerAngles = new Vector3(0,0,frame);
		}
	}
}
