/*
 * Shop popup with two tabs, a gold shop and a gift-pack shop, switched by setPanelButtonUse. The
 * gold buttons request payment through ScriptForEgame.pay with a product code, and addGold1 to
 * addGold3 credit 600, 1200 and 2500 gold. toShowBuySomething opens the shop with a pending
 * purchase, which is completed on close through Taskinshop if there is then enough gold. If toShow
 * runs while GameReady is shown, it closes that screen and marks the effect so Update reopens it
 * once the shop has left.
 */
using System;
using UnityEngine;

/// <summary>
/// 游戏商店界面
/// </summary>
[AddComponentMenu("MyGame/GameInterface/GameShop")]
public class GameShop : MonoBehaviour {
	public static GameShop instance;
	UniversalFormEffect us_shop;
	GameObject closeb;      //关闭提示窗口按钮
	GameObject addgoldb1;   //第一个金币购买按钮
	GameObject addgoldb2;
	GameObject addgoldb3;
	GameObject addgoldb4;
	UILabel goldnum;        //展示自己拥有金币数
	UILabel[] addgold;      //展示金币信息
	GameObject panel_libao;	//2个面板
	GameObject panel_goldshop;
	GameObject libaobuyb;	//2个按钮，学会礼包和金币购买
	GameObject goldbuyb;
	GameObject libaobselected;
	GameObject goldbselected;
	/// <summary>
	/// Pending purchase name; an empty string means there is none.
	/// </summary>
	string buyname;
	int buyid;
	int needgold;

	void Awake() {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		instance = this;
		libaobselected = transform.Find("libaobselected").gameObject;
		goldbselected = transform.Find("goldbselected").gameObject;
		closeb = transform.Find("closeb").gameObject;
		UIEventListener.Get(closeb).onClick = clickcloseb;
		addgoldb1 = transform.Find("goldshop/addgoldb1").gameObject;
		UIEventListener.Get(addgoldb1).onClick = clickaddgoldb1;
		addgoldb2 = transform.Find("goldshop/addgoldb2").gameObject;
		UIEventListener.Get(addgoldb2).onClick = clickaddgoldb2;
		addgoldb3 = transform.Find("goldshop/addgoldb3").gameObject;
		UIEventListener.Get(addgoldb3).onClick = clickaddgoldb3;
		goldnum = transform.Find("goldnum").GetComponent<UILabel>();
		addgold = new UILabel[3];
		for(int i=0;i<addgold.Length;i++){
			addgold[i] = transform.Find("goldshop/addgold"+(i+1)).GetComponent<UILabel>();
		}
		panel_libao = transform.Find("libao").gameObject;	//2个面板
		panel_goldshop = transform.Find("goldshop").gameObject;
		panel_libao.SetActive(false);
		libaobuyb = transform.Find("libaobuyb").gameObject;
		UIEventListener.Get(libaobuyb).onClick = click_libaobuyb;
		goldbuyb = transform.Find("goldbuyb").gameObject;
		UIEventListener.Get(goldbuyb).onClick = click_goldbuyb;
		ItemShop.instance.init();
		gameObject.SetActive(false);
	}

	public void clickaddgoldb1(GameObject g){	//博士费
		if(!isCanClick()){
			return;
		}
		ScriptForEgame.Instance.pay("001",string.Empty,string.Empty);
	}

	public void addGold1(){
		GameManager.addGold(600);
	}

	/// <summary>
	/// true shows the gold shop panel and its selected marker, hides the gold tab button and shows
	/// the gift tab button; false does the reverse.
	/// </summary>
	void setPanelButtonUse(bool isgoldb){
		panel_goldshop.SetActive(isgoldb);
		panel_libao.SetActive(!isgoldb);

		goldbuyb.SetActive(!isgoldb);
		libaobuyb.SetActive(isgoldb);
		goldbselected.SetActive(isgoldb);
		libaobselected.SetActive(!isgoldb);
	}


	void click_libaobuyb(GameObject g){
		if(!isCanClick()){
			return;
		}
		setPanelButtonUse(false);
		ItemShop.instance.toShow();
	}
	void click_goldbuyb(GameObject g){
		if(!isCanClick()){
			return;
		}
		setPanelButtonUse(true);
	}

	public void clickaddgoldb2(GameObject g){	//诺贝尔奖
		if(!isCanClick()){
			return;
		}
		ScriptForEgame.Instance.pay("002",string.Empty,string.Empty);
	}
	public void addGold2(){
		GameManager.addGold(1200);
	}

	public void clickaddgoldb3(GameObject g){	//教授费
		if(!isCanClick()){
			return;
		}
		ScriptForEgame.Instance.pay("003",string.Empty,string.Empty);
	}
	public void addGold3(){
		GameManager.addGold(2500);
	}

	void clickaddgoldb4(GameObject g){
		GameManager.addGold(int.Parse(addgold[3].text));
		string orderId = "orderId"+DateTime.Now+UnityEngine.Random.Range(0,10000);
	}

	/// <summary>
	/// Clicks are ignored while an exit box exists and is shown.
	/// </summary>
	bool isCanClick(){
		if(ExitBox.instance!=null&&ExitBox.instance.isShow()){
			return false;
		}
		return true;
	}
	void clickcloseb(GameObject g){
		if(!isCanClick()){
			return;
		}
		if(us_shop!=null){
			us_shop.toLeave();
			checkBuySomething();
		}
	}

	public bool isShow(){
		return gameObject.activeSelf;
	}

	public void toShow(){
		us_shop = new UniversalFormEffect(gameObject);
		setPanelButtonUse(true);
		gameObject.SetActive(true);
		buyname = string.Empty;
		// leaveMark 10 records that GameReady was closed here, so Update can reopen it after the
		// shop leaves.
		if(GameReady.instance!=null && GameReady.instance.isShow()){
			us_shop.leaveMark = 10;
			GameReady.instance.click_closeb(null);
		}
	}

	/// <summary>
	/// Unlike toShow, this does not close GameReady or set leaveMark, and it always opens on the
	/// gold tab.
	/// </summary>
	public void toShowBuySomething(string buyname,int buyid,int needgold){
		us_shop = new UniversalFormEffect(gameObject);
		gameObject.SetActive(true);
		this.buyname = buyname;
		this.buyid = buyid;
		this.needgold = needgold;
		setPanelButtonUse(true);
	}

	void checkBuySomething(){
		if(buyname.CompareTo(string.Empty)==0){		//没有购物车就不动作
			return;
		}
		// Cleared before the gold check so the purchase is tried once. If gold is short, for
		// example 300 against 500, the purchase is dropped.
		string pendingname = buyname;
		buyname = string.Empty;
		if(GameManager.gold>=needgold){
			Taskinshop.instance.fastaddBuy(pendingname,buyid,needgold);
		}
	}

	void Update () {
		// The gold total is refreshed every frame, so credited gold appears without reopening the
		// shop.
		goldnum.text = string.Empty + GameManager.gold;
		if(us_shop!=null){
			us_shop.update();
			if(us_shop.isLeaveOver()){
				if(us_shop.leaveMark==10){
					RankSceneManager.instance.toShowLastGameReady();
					// Reset to 0 so the ready screen is reopened only once.
					us_shop.leaveMark = 0;
				}
				gameObject.SetActive(false);
			}
			// Escape acts on key release and goes through the same path as the close button.
			if(Input.GetKeyUp(KeyCode.Escape)){
				clickcloseb(null);
			}
		}
	}
}
