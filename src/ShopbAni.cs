/*
 * Animates the shop sprite. While toAni is active, Update cycles the names 商场2, 商场3 and 商场4,
 * moving on every half second. leaveAni stops the cycle and resets the sprite to 商场2.
 */
using UnityEngine;

public class ShopbAni : MonoBehaviour {
	private UISprite bg;

	public static ShopbAni instance;
	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {
		bg = GetComponent<UISprite> ();
		bg.spriteName = "商场2";
	}
	bool isAni;
	public void toAni(){
		isAni = true;
	}
	
	public void leaveAni(){
		isAni = false;
		bg.spriteName="商场2";
	}

	int frame=0; 
	float delay;
	// Update is called once per frame
	void Update () {
		if (!isAni)
			return;
		bg.spriteName = "商场" + (frame+2);
		delay -= Time.deltaTime;
		if (delay < 0) {
			delay = 0.5f;
			frame++;
		}
		frame %= 3;
	}
}
