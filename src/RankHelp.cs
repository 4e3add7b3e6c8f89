/*
 * Shows a hint child named Help that pops in with a squash-and-stretch tween, holds, then shrinks
 * away, and replays on a timer. init must run first: it records the starting pose, finds Help and
 * hides the object. setShow turns it on, either at the recorded pose or parented 2 units above a
 * target. setShow(false) tweens the hint out and sets st to 1, which stops Update's countdown.
 */
using UnityEngine;

public class RankHelp : MonoBehaviour {
	
	private GameObject help;
	private float time;
	private float delay;
	private int st;
	private Vector3 lastPos;
	private Vector3 lastRot;
	private float const_time = 0f;
	
	void Start () {
		
	}

	public void init() {
		lastPos = transform.position;
		lastRot = transform.eulerAngles;
		help = transform.Find("Help").gameObject;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Restarts the countdown from const_time, then queues the pop-in from zero width, four wobble
	/// scales settling at 1, and the later move back and collapse to zero width.
	/// </summary>
	void update () {
		time = const_time;
		help.transform.localPosition = new Vector3(0, -0.5f, 0);
		help.transform.localScale = new Vector3(0, 1, 1);
		int a = Random.Range(0, 2);
		
		iTween.moveTo(help, 0.6f, 0.0f, new Vector3(-0.1f, 0, 0f));
		iTween.scaleTo(help, 0.2f, 0.2f, new Vector3(1.2f, 0.8f, 1f));
		iTween.scaleTo(help, 0.2f, 0.35f, new Vector3(0.85f, 1.15f, 1f));
		iTween.scaleTo(help, 0.2f, 0.5f, new Vector3(1.1f, 0.9f, 1f));
		iTween.scaleTo(help, 0.2f, 0.65f, new Vector3(0.95f, 1.05f, 1f));
		iTween.scaleTo(help, 0.2f, 0.8f, new Vector3(1, 1, 1f));
		
		
		
		iTween.moveTo(help, 0.6f, 3.0f, new Vector3(0, -0.5f, 0));
		iTween.scaleTo(help, 0.6f, 3.0f, new Vector3(0, 1, 1));
	}
	
	/// <summary>
	/// Hiding tweens out only once: st becomes 1, so later hides return early until a show sets st
	/// back to 0.
	/// </summary>
	public void setShow(bool isb) {
		if(isb) {
			st = 0;
			gameObject.SetActive(isb);
			transform.position = lastPos;
			transform.eulerAngles = lastRot;
			transform.parent = null;
			
			const_time = 6;
			if(!gameObject.activeSelf) update();
		}
		else {
			if(st != 0) return;
			iTween.moveTo(help, 0.6f, 0.0f, new Vector3(0, -0.5f, 0f));
			iTween.scaleTo(help, 0.6f, 0.0f, new Vector3(0, 1, 1));
			st = 1;
		}
	}
	
	public void setShow(bool isb, GameObject target, float time) {
		gameObject.SetActive(isb);
		if(isb) {
			st = 0;
			const_time = time;
			if(!gameObject.activeSelf) update();
		}
		transform.parent = target.transform;
		transform.localPosition = new Vector3(0f,2f,0f);
		transform.localEulerAngles = new Vector3(0,0,0);
	}
	
	/// <summary>
	/// In state 0, time counts down each frame and update replays the animation when it reaches 0;
	/// state 1 idles.
	/// </summary>
	void Update () {
		if(gameObject.activeSelf) {
			switch(st) {
			case 0:
				time -= Time.deltaTime;
				if(time <= 0) update();
				break;
			case 1:
				break;
			}
		}
	}
}
