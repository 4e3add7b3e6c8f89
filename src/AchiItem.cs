/*
 * Shows one achievement row; clicking its "getb" child claims the reward when the achievement is
 * reached and unclaimed. It then updates the button sprite from the stored state.
 */
using UnityEngine;

[AddComponentMenu("MyGame/GameInterface/AchiItem")]
public class AchiItem : MonoBehaviour {
	
	public UILabel goldtText;		// 需要显示的金钱

	public UILabel contextText;		// 需要显示的内容

	public UILabel nameText;		// 显示的名称

	public UILabel jifentext;		// 显示成就点积分 

	public UILabel rotetext;		// 显示成就比率 1/1


	public UISprite monster;		// 显示的怪物
	public UISprite power;			// 显示的怪物力量

	public UIButton anniu;			// 显示的按钮

	[HideInInspector]
	public int id;					// 设置id值

	void Start () {
		GameObject duihuabutton = transform.Find("getb").gameObject;
		UIEventListener.Get(duihuabutton).onClick = click_getb;
		
	}

	void click_getb(GameObject g)
	{
		// The row's id indexes Achievement2.achiInfos, so it must be assigned before any click.
		Achievement2.AchievementInfo info = Achievement2.achiInfos[id];
		UISprite sp = anniu.transform.Find("Background").GetComponent<UISprite>();
		if(info.isached && !info.isRewarded)
		{
			
			info.isRewarded = true;
			// processAniSuc runs right after the flag is set.
			Achievement2.instance.processAniSuc(id);
		}
		// Checked after the claim, so a claiming click switches to the claimed sprite on that same
		// click.
		if(info.isRewarded)
		{
			sp.spriteName = "成就已领取按钮";			
		}
		else if(info.isached)
		{
			sp.spriteName = "成就领取4";
		}
		else
		{
			sp.spriteName = "成就未达成按钮";	
			// Progress bar and count text are refreshed only while the achievement is still
			// unreached.
			power.fillAmount = Achievement2.achiInfos[id].loadinglen;		//进度条
			rotetext.text = Achievement2.achiInfos[id].curNum + "/" + Achievement2.achiInfos[id].maxNum; 
		}		
	}
}
