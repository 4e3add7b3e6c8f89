/*
 * Plays a timed clock sequence and then calls GameManager.backLastStep. startClock starts a
 * two-stage wait that Update counts down. Once it ends, the saved transform is restored and the
 * animator is switched from run to stop. While idle, the clock's z rotation shows the result of
 * GameManager.isCanBackTime. Every Update is skipped while the loading screen is shown, which also
 * pauses the countdown.
 */
using UnityEngine;

/// <summary>
/// 时钟动态效果和时间回退功能
/// </summary>
[AddComponentMenu("MyGame/GameUi/BackTimeClock")]
public class BackTimeClock : MonoBehaviour {
	/// <summary>
	/// State: 0 is the first wait, 1 the second wait, 2 idle. It starts at 2, so isOver is true
	/// before any run.
	/// </summary>
	int st;
	public static BackTimeClock instance;
	
	Vector3 lastPos;
	Vector3 lastRotat;
	Vector3 target;
	Vector3 lastScale;
	float stayTime;
	Animator ani;

	void Awake () {
		instance = this;
		st = 2;
	}
	// Use this for initialization
	void Start () {
		st = 2;
		// Resting transform, captured once so each run can put the clock back where it was.
		lastPos = transform.localPosition;
		lastRotat = transform.localEulerAngles;
		lastScale = transform.localScale;
		ani = transform.GetComponent<Animator>();
	}

	public void startClock(){
		Huodong.updateReceiveHuoDong(4, 1);
		st= 0;
		transform.localEulerAngles = new Vector3(-0.6245117f, 123.1248f, 91.46236f);
		transform.localScale = new Vector3(0,0,0);
		stayTime = 1.5f;
		ani.SetBool("stop",false);
		ani.SetBool("run",true);
	}

	public bool isOver(){
		return st==2;
	}

	void Update () {
		if(Loading.instance.isShow()){
			return;
		}

		switch(st) {
		case 0:
			stayTime-=Time.deltaTime;
			if(stayTime<0){
				st = 1;
				stayTime = 0.5f;
			}
			break;
		case 1:
			stayTime-=Time.deltaTime;
			// Fires 2 s after startClock: 1.5 s in state 0 plus 0.5 s here.
			if(stayTime<0){
				st = 2;
				transform.localPosition = lastPos;
				transform.localEulerAngles = lastRotat;
				transform.localScale = lastScale;
				GameManager.instance.backLastStep();
				ani.SetBool("run",false);
				ani.SetBool("stop",true);
			}
			break;
		case 2:
			if(GameManager.instance.isCanBackTime()){
				transform.localEulerAngles = lastRotat;
				
			}
			else{
				// Turned 180 degrees about z when stepping back is not allowed.
				transform.localEulerAngles = new Vector3(lastRotat.x,lastRotat.y,lastRotat.z+180);
			}
			break;
		}
	}
}
