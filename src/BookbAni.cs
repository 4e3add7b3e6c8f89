/*
 * Loops a four-frame sprite animation while toAni is active, then holds on the first frame for 3 s
 * after each cycle. leaveAni stops it and shows the first frame again.
 */
using UnityEngine;

public class BookbAni : MonoBehaviour {
	public static BookbAni instance;
	private UISprite bg;
	private bool isAni;
	private float timeDelay;
	private float timeDelay2;
	private int frame;
	
	void Awake() {
        instance = this;
    }
	
	public void toAni(){
		isAni = true;
	}
	
	public void leaveAni(){
		isAni = false;
		frame = 0;
		bg.spriteName = "书鉴1";
	}

	// Use this for initialization
	void Start () {
		bg = GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {
		if(isAni){
			if(timeDelay2>0){timeDelay2-=Time.deltaTime;return;}
			// Frames 0 to 3 map to sprite suffixes 1 to 4, and each frame stays up for 0.2 s.
			bg.spriteName="书鉴" + (frame+1);
			timeDelay -= Time.deltaTime;
			if (timeDelay < 0) {
				timeDelay = 0.2f;
				frame++;
				if(frame>=4)
				{
					timeDelay2=3f;
					frame = 0;
					bg.spriteName="书鉴1";
				}
			}
		}
	}
}
