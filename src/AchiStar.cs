/*
 * Achievement star row whose "getb" child passes its id to Achievement2.instance.processJifen on
 * click.
 */
using UnityEngine;

[AddComponentMenu("MyGame/GameInterface/AchiStar")]
public class AchiStar : MonoBehaviour {

    public UISprite star1;
    public UISprite star2;
	public UISprite star3;		
	public UISprite star4;
	
	public UIButton anniu;			// 显示的按钮

	[HideInInspector]
	public int id;					// 设置id值

	void Start () {
		GameObject duihuabutton = transform.Find("getb").gameObject;
		UIEventListener.Get(duihuabutton).onClick = click_getb;
		// Start reads id, so it must be set before the first frame; id 11 hides all four stars.
		if(id == 11)
		{
			star1.gameObject.SetActive(false);
			star2.gameObject.SetActive(false);
			star3.gameObject.SetActive(false);
			star4.gameObject.SetActive(false);
		}
	}

	void click_getb(GameObject g)
	{
		Achievement2.instance.processJifen(id);
	}
}
