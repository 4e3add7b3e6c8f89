/*
 * Runs a pop-up purchase panel whose slide-in and slide-out come from a UniversalFormEffect. Start
 * finds the child buttons, wires their NGUI click handlers, sets up the ad button, then hides
 * every sub-panel and the panel itself. toShow(n) makes a new effect, stores n in nextInstruction
 * and shows the matching sub-panel. Once the slide-in has finished, the buttons route to
 * toClickYesb, which branches on nextInstruction and then starts the leave animation. Update ticks
 * the effect and hides the panel when leaving ends; fastaddBuy runs a follow-up action chosen by a
 * string key.
 */
using UnityEngine;

[AddComponentMenu("MyGame/GameUi/Taskinshop")]
public class Taskinshop : MonoBehaviour
{		
	static public Taskinshop instance;
	
	/// <summary>
	/// Null until the first toShow, and a new one is made on every show; isCanClick dereferences
	/// it, so the click handlers expect the panel to have been opened through toShow.
	/// </summary>
	UniversalFormEffect us_Taskinshop;
	/// <summary>
	/// Set by toShow and read by toClickYesb and toSucFastBuy: 0 opens GameShop, 1 and 3 call pay,
	/// 2 buys full strength and -1 makes toSucFastBuy add gold.
	/// </summary>
	int nextInstruction;
	
	GameObject closeb;
	GameObject jinbi2400_item;
	GameObject yesb_jinbi;
	GameObject yesb_ad;          
	
	GameObject fast_libaobuyb;
	GameObject fastbuy_libao0;
	//购买体力道具
	GameObject tili_item;
	GameObject tiliYesb;
	
	/// <summary>
	/// Starts at 0 and only toShow(2) sets it (to 600); it keeps that value on later shows, and
	/// both the gold check and addFullTili read it.
	/// </summary>
	int needGold;
	
	UILabel tilitime;
	void Awake ()
	{
		instance = this;
	}
	
	void Start ()
	{
		closeb = transform.Find("closeb").gameObject;
		UIEventListener.Get(closeb).onClick=click_closeb;
			
		
		jinbi2400_item = transform.Find("jinbi2400").gameObject;
		yesb_jinbi = transform.Find("jinbi2400/yesb").gameObject;
		UIEventListener.Get(yesb_jinbi).onClick=click_yesb;
		
		//体力购买
		tili_item = transform.Find("tili").gameObject;
		tiliYesb = transform.Find("tili/yesb").gameObject;
		UIEventListener.Get(tiliYesb).onClick=click_tiliYesb;
		yesb_ad = transform.Find("tili/yesb_ad").gameObject;
		UIEventListener.Get (yesb_ad).onClick = yesb_ad_click;
		// The ad button is visible only when the bridge returns a positive value for (1, 7);
		// yesb_ad_click asks again when it is clicked.
		int showad = Android_Interface.instance.getShowType_AD (1, 7);
		yesb_ad.SetActive (showad > 0);
		
		
		// TiLi_ad reads as 3 when it was never saved. Children 1 to 3 appear only on an exact
		// match and child 0 on any value of 0 or below, so 2 shows only yesb_ad/2 and a stored 5
		// shows none of them.
		int tilicount_ad = PlayerPrefs.GetInt ("TiLi_ad", 3);
		GameObject yesb_ad0 = tili_item.transform.Find ("yesb_ad/0").gameObject;
		GameObject yesb_ad1 = tili_item.transform.Find ("yesb_ad/1").gameObject;
		GameObject yesb_ad2 = tili_item.transform.Find ("yesb_ad/2").gameObject;
		GameObject yesb_ad3 = tili_item.transform.Find ("yesb_ad/3").gameObject;
		
		yesb_ad0.SetActive (tilicount_ad <= 0);
		yesb_ad1.SetActive (tilicount_ad == 1);
		yesb_ad2.SetActive (tilicount_ad == 2);
		yesb_ad3.SetActive (tilicount_ad == 3);
		
		
		
		

		tilitime = tili_item.transform.Find ("text").GetComponent<UILabel>();

		tili_item.SetActive(false);
		//快捷购买礼包	
		fastbuy_libao0=transform.Find("libao_fast").gameObject;
		fast_libaobuyb = transform.Find("libao_fast/yesb").gameObject;
		UIEventListener.Get(fast_libaobuyb).onClick=click_fast_libaobuyb;
		fastbuy_libao0.SetActive(false);
		
		// toShow uses the child references collected above, so the panel hides itself only after
		// every lookup is done.
		this.gameObject.SetActive(false);
	}
	
	private bool isCanClick()
	{
		// A click counts only after the enter delay has run out and before toLeave; during the
		// slide-in or while leaving it is ignored.
		if (instance == null) 
		{
			return false;
		}
		if(!us_Taskinshop.isEnterOver())
		{
			return false;
		}
		return true;
	}
	
	
	void click_closeb(GameObject g)
	{
		if(!isCanClick())
		{	
			return;			
		}
		//关闭界面
		us_Taskinshop.toLeave();
	}
	
	void click_fast_libaobuyb(GameObject g)
	{
		toClickYesb();
	}
	
	void click_tiliYesb(GameObject g)
	{
		toClickYesb();
	}
	
	public void click_yesb(GameObject g)
	{
		toClickYesb();
	}
	public void yesb_ad_click(GameObject g)
	{
		if(!isCanClick())
		{	
			return;			
		}
		
		int showad =Android_Interface.instance.getShowType_AD (1, 7);
		if (showad > 0) 
		{
			// The counter is only read here, not lowered: at 0 or below the click does nothing,
			// otherwise 314 goes to call_TD and then showAD runs.
			int tilicount_ad = PlayerPrefs.GetInt ("TiLi_ad", 3);
			if (tilicount_ad <= 0) 
			{
				return;
			}
			Android_Interface.instance.call_TD (314);
			Android_Interface.instance.showAD ();
		}
	}

	public void toClickYesb()
	{
		if(!isCanClick())
		{	
			return;			
		}
		if(us_Taskinshop==null||!us_Taskinshop.isEnterOver())
		{
			return;
		}
		// With needGold still at 0, any gold of 0 or more passes. In case 2, gold 1000 against
		// needGold 600 leaves 400 gold and full strength, and both are saved. When gold is short,
		// MyNGUI gets gmts = 10 before its prompt.
		if(GameManager.gold>=needGold)
		{
			switch(nextInstruction)
			{
			case 0:
				GameShop.instance.toShow();
				
				break;
			case 1:
				ScriptForEgame.Instance.pay("003", string.Empty, string.Empty);
				break;
			case 2:
				GameManager.gold-=needGold;//扣除金钱
				GameManager.strength = GameManager.strengthMax;//满体力
				GameManager.resTiliTime();
				PlayerPrefs.SetInt("strength", GameManager.strength);
				PlayerPrefs.SetInt("gold", GameManager.gold);
				break;
			case 3:
				ScriptForEgame.Instance.pay("008", string.Empty, string.Empty);//您即将支付2400金币五角钱
				break;
			}

		}else{
			MyNGUI.Instance.gmts = 10;
			MyNGUI.Instance.shouGoumaitishi();

		}
		// Runs in both branches and for values that match no case, so every accepted click closes
		// the panel.
		us_Taskinshop.toLeave();
		
	}
	
	public void toLeave()
	{
		us_Taskinshop.toLeave();
	}
	
	
	public void toSucFastBuy()
	{
		// Only -1 adds gold; any other value just starts the leave animation.
		if(nextInstruction==-1)
		{
			GameShop.instance.addGold3();
		}
		us_Taskinshop.toLeave();
	}
	
	//成功快捷购买其他东西，目前快捷购买只有礼包
	public void fastaddBuy(string s,int needid,int needgold)
	{
		// Checks s against each key in turn and runs only the first match; an unknown key does
		// nothing. The tili keys take needGold through addFullTili, while openthird always takes a
		// fixed 1200 and saves gold.
		if(s.CompareTo("libao0")==0)//添加记费点471礼包工具
		{
			ItemShop.instance.addlibao0();
		}else if(s.CompareTo("libao1")==0)//添加记费点472礼包工具
		{
			ItemShop.instance.addlibao1();
		}else if(s.CompareTo("libao2")==0)//添加记费点473礼包工具
		{
			ItemShop.instance.addlibao2();
		}else if(s.CompareTo("additem")==0)//购买道具
		{
			ItemShop.instance.addItem(needid);
		}else if(s.CompareTo("addtilitogame")==0)//准备购买体力开始游戏
		{
			addFullTili();
			GameReady.instance.toReadyEnterGame();
			GameManager.addTD_ConsumeInfo("gold2400","准备界面体力不足购买");
		}else if(s.CompareTo("addtili_pause")==0)//暂停文件重玩
		{
			addFullTili();
			GamePause.instance.toPauseAgain();	
			GameManager.addTD_ConsumeInfo("gold2400","暂停重玩体力不足购买");
		}else if(s.CompareTo("addtili_win")==0)//胜利界面重玩
		{
			addFullTili();
			WinInterface.instance.toWinAgain();
			GameManager.addTD_ConsumeInfo("gold2400","胜利重玩体力不足购买");
		}else if(s.CompareTo("addtili_winnext")==0)//胜利界面下一关
		{
			addFullTili();
			WinInterface.instance.toWinNext();
		}else if(s.CompareTo("addtili_lose")==0)//失败重玩
		{
			addFullTili();
			loseInterface.instance.toLoseAgain();
			GameManager.addTD_ConsumeInfo("gold2400","失败重玩金币不足购买");
		}else if(s.CompareTo("openthird")==0)//直接购买开启第三个皇冠	
		{
			GameManager.gold -=1200;
			GameUi.instance.showThirdJelly();
			PlayerPrefs.SetInt("gold", GameManager.gold);
		}else if(s.CompareTo("togoldfuhuo")==0)//金币复活
		{
			fuhuoInterface.instance.toGoldFuHuo();
		}else if(s.CompareTo("timeclock")==0)//使用时光机
		{
			GameManager.instance.toUseTimeClock(false);
			GameManager.addTD_ConsumeInfo("gold2400","使用时光机道具金钱不足购买");
		}else if(s.CompareTo("itemlb")==0)//铁球
		{
			GameManager.instance.toUseItemLb(false);
			GameManager.addTD_ConsumeInfo("gold2400","使用铁球道具金钱不足购买");
		}else if(s.CompareTo("itemflame")==0)//火焰果
		{
			GameManager.instance.toUseItemFlame(false);
			GameManager.addTD_ConsumeInfo("gold2400","使用火焰果道具金钱不足购买");
		}else if(s.CompareTo("itemmagic")==0)//魔法葡萄
		{
			GameManager.instance.toUseItemMagic(false);
			GameManager.addTD_ConsumeInfo("gold2400","使用魔法葡萄道具金钱不足购买");
		}else if(s.CompareTo("openeditemup")==0)//强化
		{
			Itemup.instance.toOpenItemup(needid);
		}else if(s.CompareTo("toitemup")==0)//强化道具
		{
			Itemup.instance.toUpItemSuc(needid);
			GameManager.addTD_ConsumeInfo("gold2400","升级道具"+needid+"金币不足购买");
		}else if(s.CompareTo("toitemupall")==0)//强化道具
		{
			Itemup.instance.toUpItemSucAll(needid);
			GameManager.addTD_ConsumeInfo("gold2400","升满级道具"+needid+"金币不足购买");
		}else if (s.CompareTo ("buy_huodong") == 0) 
		{//活动支付
			RankSceneManager.instance.huodongbuy();
		}else if (s.CompareTo ("item0") == 0) 
		{
			GameReady.instance.toSelectItemReady(0);
			GameManager.addTD_ConsumeInfo("gold2400","准备界面选择道具0金币不足购买");
		}else if (s.CompareTo ("item1") == 0) 
		{
			GameReady.instance.toSelectItemReady(1);
			GameManager.addTD_ConsumeInfo("gold2400","准备界面选择道具1金币不足购买");
		}else if (s.CompareTo ("item2") == 0) 
		{
			GameReady.instance.toSelectItemReady(2);
			GameManager.addTD_ConsumeInfo("gold2400","准备界面选择道具2金币不足购买");
		}else if (s.CompareTo ("item3") == 0) 
		{
			GameReady.instance.toSelectItemReady(3);
			GameManager.addTD_ConsumeInfo("gold2400","准备界面选择道具3金币不足购买");
		}else if (s.CompareTo ("item4") == 0) 
		{
			GameReady.instance.toSelectItemReady(4);
			GameManager.addTD_ConsumeInfo("gold2400","准备界面选择道具4金币不足购买");
		}else if (s.CompareTo ("item5") == 0) 
		{
			GameReady.instance.toSelectItemReady(5);
			GameManager.addTD_ConsumeInfo("gold2400","准备界面选择道具5金币不足购买");
		}else if(s.CompareTo("adddongri")==0){
			ItemShop.instance.addlibao3();
		}else if(s.CompareTo("libao0_fast")==0)
		{
			ItemShop.instance.addlibao0();
		}
	}
	
	/// <summary>
	/// Does the same as case 2 of toClickYesb but checks no gold here; resTiliTime runs before both
	/// values are saved.
	/// </summary>
	private void addFullTili()
	{
		GameManager.gold-=needGold;//扣除金钱
		GameManager.strength = GameManager.strengthMax;//满体力
		GameManager.resTiliTime();
		PlayerPrefs.SetInt("strength", GameManager.strength);
		PlayerPrefs.SetInt("gold", GameManager.gold);
	}
	
	public void toShow(int nextInstruction)
	{
		// The new effect puts the panel back at (0,1032,0) and restarts the slide-in, so
		// isEnterOver is false for about one second.
		us_Taskinshop=new UniversalFormEffect(gameObject);
		this.nextInstruction=nextInstruction;
		this.gameObject.SetActive(true);
		// A value of 0, or any value outside 1 to 3, leaves all three sub-panels hidden.
		jinbi2400_item.SetActive(nextInstruction==1);
		tili_item.SetActive(nextInstruction==2);
		fastbuy_libao0.SetActive(nextInstruction==3);
		switch(nextInstruction)
		{
		case 1://金币购买
			break;
		case 2://体力购买
			// Only case 2 sets needGold and passes 313 to call_TD.
			Android_Interface.instance.call_TD (313);
			needGold=600;	
			break;
		}
	}
	
	public bool isShow()
	{
		return this.gameObject.activeSelf;
	}
	
	void Update()
	{
		if(us_Taskinshop!=null)
		{
			// The effect's delay counts down only when it is ticked here. Once leaving ends, the
			// object turns off, which also stops this Update.
			us_Taskinshop.update();
			if(us_Taskinshop.isLeaveOver())
			{
				this.gameObject.SetActive(false);
			}
			//防止出现没有相应按键的情况
			if(Input.GetKeyUp(KeyCode.Escape))
			{
				click_closeb(null);
			}
		}
		if(tili_item.activeSelf)
		{
			// Minutes and seconds are joined without padding, so 4 and 5 show as 4:5.
			tilitime.text = ""+GameManager.tiliMin+":"+GameManager.tiliSec;
		}
	}
}
