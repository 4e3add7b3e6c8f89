/*
 * Controls a TweenPosition on this object through a static handle set in Awake. toAni restarts a
 * ping-pong between x -55 and -21. While it is active, Update flips the tween on and off every 2
 * seconds, so the motion alternates with pauses. leaveAni stops it at the midpoint, x -38.
 */
using UnityEngine;

public class RegistrationbAni : MonoBehaviour {
	public static RegistrationbAni intance;
	private TweenPosition tp;
	private float delay;
	private bool isAni;
	void Awake(){
		intance=this;
		tp=GetComponent<TweenPosition>();
		tp.enabled=false;
		isAni=false;
	}
	public void toAni(){
		isAni=true;
		tp.Reset();
		tp.enabled=true;
		tp.from=new Vector3(-55,14,0);
		tp.to=new Vector3(-21,14,0);
		tp.style=UITweener.Style.PingPong;
	}
	public void leaveAni(){
		transform.localPosition=new Vector3(-38,14,0);
		tp.enabled=false;
		isAni=false;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(!isAni){return;}
		delay-=Time.deltaTime;
		if(delay<0){
			tp.enabled=!tp.enabled;
			delay=2;
		}
	}
}
