/*
 * Runs the pre-game countdown. toStart resets the sprites and makes them visible, then Update
 * steps through 3, 2, 1, a sliding background bar and the go sprite. Each stage advances when its
 * animation reports done, and callers poll isOver until the sequence finishes. The shared scale
 * and delay fields hold the current sprite's progress. They are reset after each sprite so the
 * next one starts large again.
 */
using UnityEngine;

/// <summary>
/// 游戏开始前动画遮蔽页面
/// </summary>
[AddComponentMenu("MyGame/GameUi/GameBegin")]
public class GameBegin : MonoBehaviour {
	public static GameBegin instance;
	GameObject three;
	GameObject two;
	GameObject one;
	GameObject back;
	GameObject go;
	int st;
	float scale;
	float delay;
	public AudioClip a_ready;
	public AudioClip a_go;
	AudioSource m_audio;
	// Use this for initialization
	void Start () {
		instance = this;
		three = GameObject.Find("UI Root (2D)/Camera/Anchor/gamebegin/Sprite (倒计时3)");
		two = GameObject.Find("UI Root (2D)/Camera/Anchor/gamebegin/Sprite (倒计时2)");
		one = GameObject.Find("UI Root (2D)/Camera/Anchor/gamebegin/Sprite (倒计时1)");
		back = GameObject.Find("UI Root (2D)/Camera/Anchor/gamebegin/Sprite (倒计时背景框)");
		go = GameObject.Find("UI Root (2D)/Camera/Anchor/gamebegin/Sprite (倒计时go)");
		m_audio = GameObject.Find("UI Root (2D)/Camera/Anchor/gamebegin").audio;
		three.SetActive(false);
		two.SetActive(false);
		one.SetActive(false);
		back.SetActive(false);
		go.SetActive(false);
	}
	
	public void toStart () {
		scale = 5;							//倒计时数字初始大小
		delay = 1;							//倒计时现实时间
		st = 0;								//倒计时状态
		three.transform.localScale = new Vector3(0,0,0);
		two.transform.localScale = new Vector3(0,0,0);
		one.transform.localScale = new Vector3(0,0,0);
		back.transform.localPosition = new Vector3(-360,0,0);
		go.transform.localScale = new Vector3(0,0,0);
		m_audio.PlayOneShot(a_ready);
		three.SetActive(true);
		two.SetActive(true);
		one.SetActive(true);
		back.SetActive(true);
		go.SetActive(true);
	}

	public bool isOver(){
		return st==5;
	}
	
	/// <summary>
	/// Moves scale from 5 toward 1 at 10 per second and multiplies it into the width and height. It
	/// then holds at 1 while delay falls at 3 per second. For three, the sprite shrinks from
	/// 580x835 to 116x167 in 0.4 s, hides about 0.33 s later, and returns true on that frame only.
	/// </summary>
	bool scaleGameObject(GameObject g,float w,float h) {
		scale = Mathf.MoveTowards(scale,1,10*Time.deltaTime);
		g.transform.localScale = new Vector3(scale*w,scale*h,0);
		if(scale==1) {
			delay-=3*Time.deltaTime;
			if(delay<0) {
				delay = 1;
				g.SetActive(false);
				scale = 5;
				return true;
			}
		}
		return false;
	}
	
	// Update is called once per frame
	void Update () {
		switch(st) {
		case 0:
			if(scaleGameObject(three,116,167)){
				st = 1;
			}
			break;
		case 1:
			if(scaleGameObject(two,117,165)){
				st = 2;
			}
			break;
		case 2:
			if(scaleGameObject(one,106,166)){
				st = 3;
			}
			break;
		case 3:
			Vector3 pos = back.transform.localPosition;
			// Slides the bar from -360 to 360 at 4000 units per second, about 0.18 s, then plays
			// the go sound.
			pos.x = Mathf.MoveTowards(pos.x,360,4000*Time.deltaTime);
			back.transform.localPosition = pos;
			if(pos.x==360){
				m_audio.PlayOneShot(a_go);
				st = 4;
			}
			break;
		case 4:
			if(scaleGameObject(go,288,180)){
				st = 5;
				back.SetActive(false);
			}
			break;
		}
	}
}
