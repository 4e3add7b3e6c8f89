/*
 * Controls the level-failed panel. Start looks up its children by absolute hierarchy paths, wires
 * the buttons and hides the panel. toShowLoseInterface opens it, stops the music, updates loss
 * counters and achievements by lose type, and may push one-time offers. Retry and back both clear
 * static instances through Loading.resNGUI_StaticUse, show the loading screen and load a scene
 * asynchronously. In fast mode, toFashModeLoseShow must run before toShowLoseInterface, because
 * the other-mode text is shown only when the fast-mode text is inactive.
 */
using UnityEngine;
using System.Collections.Generic;


[AddComponentMenu("MyGame/GameUi/loseInterface")]
public class loseInterface : MonoBehaviour {

	private GameObject losePanel;
	private GameObject b_again;
	private GameObject b_back;
	private GameObject itemupb;
	private GameObject fastmodelosetext;
	private GameObject othermodelosetext;
	private GameObject itemshopb;

	private GameObject tilifx;



	private UILabel fu1num;
	private float losePanelscale;
	private float loseToylscale;
	private int st;

	public static loseInterface instance;
	public Transform trans_tiliFx;
	private Dictionary<string,object> dic;
	public AudioClip audio_lose;
	private UniversalFormEffect ufe;




	void Awake(){
		instance=this;
	}

	// Use this for initialization
	void  Start () {
		// Absolute paths: renaming or moving these objects in the hierarchy breaks the lookup.
		losePanel=GameObject.Find("UI Root (2D)/Camera/Anchor/loseInterface");
		b_again=GameObject.Find("UI Root (2D)/Camera/Anchor/loseInterface/Again");
		UIEventListener.Get(b_again).onClick=this.ClickAgainB;
		b_back=GameObject.Find("UI Root (2D)/Camera/Anchor/loseInterface/backb");
		UIEventListener.Get(b_back).onClick=this.ClickBackB;
		itemupb=GameObject.Find("UI Root (2D)/Camera/Anchor/loseInterface/otherlosetext/itemupb");
		UIEventListener.Get(itemupb).onClick=this.itemupb_click;
		itemupb.SetActive(false);
		itemshopb=GameObject.Find("UI Root (2D)/Camera/Anchor/loseInterface/otherlosetext/GameShopb");
		UIEventListener.Get(itemshopb).onClick=this.itemshopb_click;

		// The item-upgrade button appears only when openFunctionSt[2] is greater than 0.
		if(GameManager.openFunctionSt[2]>0){
			itemupb.SetActive(true);
		}

		fastmodelosetext=GameObject.Find("UI Root (2D)/Camera/Anchor/loseInterface/fastmodelosetext");
		fastmodelosetext.SetActive(false);
		othermodelosetext=GameObject.Find("UI Root (2D)/Camera/Anchor/loseInterface/otherlosetext");
		othermodelosetext.SetActive(false);

		dic=new Dictionary<string, object>();

		losePanel.SetActive(false);
	}

	public void itemupb_click(GameObject g){
		if(!isCanClick()){
			return;
		}
		Itemup.instance.toShow();
	}
	public void itemshopb_click(GameObject g){
		if(!isCanClick()){
			return;
		}
		GameShop.instance.toShow();
	}






	public void ClickAgainB(GameObject b_again){
		if(!isCanClick()){
			return;
		}
		toLoseAgain();
		
	}

    /// <summary>
    /// Time mode reloads the current level. Other modes set isAgainGO and load the select scene.
    /// Both paths add exhaustion, clear the statics, and show the loading screen before the load
    /// starts.
    /// </summary>
    public void toLoseAgain(){
        if(RankData.instance.gamemode == RankData.GameMode.TimeMode)
        {
			GameManager.addExhaustion_num();
             Loading.resNGUI_StaticUse();
            Loading.instance.toShow();
             Application.LoadLevelAsync(Application.loadedLevel);
        }
        else
        {
            RankSceneManager.isAgainGO=true;
			GameManager.addExhaustion_num();
			Loading.resNGUI_StaticUse();
			Loading.instance.toShow();
			Application.LoadLevelAsync ("newSelecthurdles");
        }
	}




	/// <summary>
	/// Clicks are ignored while the task shop, game shop or item upgrade is open, or while teaching
	/// is running.
	/// </summary>
	private bool isCanClick(){
		if(Taskinshop.instance.isShow()||GameShop.instance.isShow()||Itemup.instance.isShow()||newTeaching.instance.isTeaching()){
			return false;
		}
		return true;
	}
	public void ClickBackB(GameObject b_back){
		if(!isCanClick()){
			return;
		}
		// isRankingGO is set only when masterRank is not -1.
		if(RankData.masterRank != -1)
		{
			RankSceneManager. isRankingGO = true;
		}
		
		Loading.resNGUI_StaticUse();
		Loading.instance.toShow();
		Application.LoadLevelAsync("newSelecthurdles");
	}

	private void toNoFuHuo(int leaveid){

		
	}
	public bool isShow(){
		return	losePanel.activeSelf;
	}
	public void setShow(bool isshow){
		losePanel.SetActive(isshow);
	}
	//极速模式下输了
	public void toFashModeLoseShow(){
		fastmodelosetext.SetActive(true);
		GameManager.isFirstFastMode=true;
		PlayerPrefs.SetString("isFirstFastMode",GameManager.isFirstFastMode.ToString());
		
	}
	public void toShowLoseInterface(int losetype){
		losePanel.SetActive(true);

		ufe=new UniversalFormEffect(losePanel);

		// Other-mode text is shown only when the fast-mode text is inactive.
		othermodelosetext.SetActive(!fastmodelosetext.activeSelf);
		
		JellysData.instance.playSound(audio_lose);
		GameUi.instance.setGameUiAlpha(0);
		losePanelscale=0;
		loseToylscale=0;
		st=0;
		


		Sence.instance.stopSceneMusic();
		
		GameManager.updateLoseGameNum();

		// Achievement 30 counts a loss without a shot, 32 counts a loss when getBossTime() returns
		// 1, and 34 receives the running loss total.
		if(!GameManager.instance.isShooted){
			Achievement.updateAchRate(30,1);
		}
		if(GameUi.instance.getBossTime()==1){
			Achievement.updateAchRate(32,1);
		}
		
		GameManager.loseGamefrequency++;
		Achievement.updateAchRate(34,GameManager.loseGamefrequency);
		PlayerPrefs.SetInt("loseGamefrequency",GameManager.loseGamefrequency);




		// Lose types 0 to 3 each record their own condition or mission; any other value skips the
		// switch.
		switch(losetype){
		case 0://=0体力不支打败北
			Achievement2.addcondition(22);

			GameManager.addTDGAMission("nosteps");
			
			break;
		case 1://=1设定时间到了仍然没有打败
			Achievement2.addcondition(24);
			GameManager.addTDGAMission("failedtimeout");
			

			break;
		case 2://=2球体打到最底端！
			Achievement2.addcondition(23);
		
			GameManager.addTDGAMission("failedloseline");
			
			break;
		case 3://=3极速模式失败
			GameManager.addTDGAMission("fastmodefailed");
			
			break;
		}
		

		GameManager.clearancenum++;
		GameManager.addFailRankNum(RankData.rank);
		
		// Offer 0 appears once, for rank 40 or higher with welfare open and fewer than 1000 gold.
		// For example, rank 45 with 800 gold shows it, and the saved flag stops it from showing
		// again.
		if(RankData.rank>=40&&GameManager.isopenwelfareb&&GameManager.isPush_libao1<=0&&GameManager.gold<1000){
			PushUi.instance.toShow(0);
			GameManager.isPush_libao1=1;
			PlayerPrefs.SetInt("isPush_libao1",GameManager.isPush_libao1);
		}
		int itemnum=GameManager.itemnum_lb+GameManager.itemnum_magic+GameManager.itemnum_flame+GameManager.timeclocknum;
		
		// Offer 1 appears once, for rank 100 or higher when the four item counts together are
		// below 4.
		if(RankData.rank>=100&&GameManager.isopenwelfareb&&itemnum<4&&GameManager.isPush_libao2<=0){
			PushUi.instance.toShow(1);
			GameManager.isPush_libao2=1;
			PlayerPrefs.SetInt("isPush_libao2",GameManager.isPush_libao2);
		}
		

	}
	public void setFuHuoNum(int num){
		fu1num.text= string.Empty+num;
	}

	// Update is called once per frame
	void  Update () {

		if(ufe!=null){
			ufe.update();
			if(ufe.isLeaveOver()){
				// The panel is hidden once its leave animation reports that it has finished.
				losePanel.SetActive(false);
			}
			
		}


	}

}
