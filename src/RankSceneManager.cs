/*
 * Runs the level-select scene. Start instantiates one RankScene per prefab, each rotated 45
 * degrees further round the ring. It collects the scenes' Rankbutton components into a normal list
 * and a master list, gives them IDs and states from GameManager, and wires every NGUI button it
 * finds by its hierarchy path. Each frame Update refreshes the labels, advances the balloons and
 * the fast-mode effect sequence, turns the ring by touch, mouse or smart-TV arrow keys, and clamps
 * the shared offset tempMoveX to the range [-stopRotx, 0]. Every level entry goes through
 * toShowGameReady. The gates isCanClick and isCanClick_Buttons block input while any overlay,
 * effect or entry is active. The static flags set before the scene loads decide where the balloons
 * go.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("MyGame/RankSceneManager")]
public class RankSceneManager : MonoBehaviour
{
    /// <summary>
    /// Ring-scene prefabs. addRankSceneb instantiates entry i at rotation i*45, and array order
    /// becomes ring order.
    /// </summary>
    public Transform[] trans_rs;

    /// <summary>
    /// Handed unchanged to every normal and master Rankbutton as its trans_line.
    /// </summary>
    public Transform[] line;

    /// <summary>
    /// Assigned in Awake, so other components can reach this manager from their own Start.
    /// </summary>
    public static RankSceneManager instance;

    public enum rsbType
    {
        scene0_0,
        scene0_1,
        scene0_2,
        scene0_3,
        scene0_4,
        scene0_5,

        scene1_0,
        scene1_1,
        scene1_2,
        scene1_3,
        scene1_4,
        scene1_5,

        scene2_0,
        scene2_1,
        scene2_2,
        scene2_3,
        scene2_4,
        scene2_5,

        scene3_0,
        scene3_1,
        scene3_2,
        scene3_3,
        scene3_4,
        scene3_5,

        scene4_0,
        scene4_1,
        scene4_2,
        scene4_3,
        scene4_4,
        scene4_5,
    }

	public static int[] connection_rsb = new int[]{ 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };

    /// <summary>
    /// When set, Start puts the selection marker on rank+1 instead of rank and sends the balloons
    /// toward the next rank. updateBalloons clears it and opens GameReady once the balloons stop.
    /// </summary>
    public static bool isRankingGO = false;
    /// <summary>
    /// Makes updateBalloons reopen GameReady for the current normal or master rank as soon as
    /// isCanClick allows.
    /// </summary>
    public static bool isAgainGO = false;
    /// <summary>
    /// Set when a teaching step interrupts the isRankingGO balloon trip; updateBalloons restarts
    /// the trip once input is free again.
    /// </summary>
    public static bool needWait = false;

    public Texture[] texture_rbSt;
    public Sprite[] texture_rbMark;
	public Sprite[] texture_rbline;
	public Transform trans_fastModeOpenFX;
	/// <summary>
	/// Fast-mode sequence state: -1 idle, 0 emitting effects upward, 1 emitting effects down to the
	/// rank button. Any value other than -1 makes both click gates return false.
	/// </summary>
	int fastModeOpenSt=-1;
	float fastModeOpenDelay=0f;
	int fastModeOpenFXnum;
	public Transform trans_tiliFx;
	public Transform trans_notice;
    public Transform trans_tiliInB;
    public Transform trans_ach;
	public Transform trans_Balloons;
    public Transform fx_canrank;
    public Transform fx_cannotrank;
    public Transform rankStar;
    public Transform trans_rankHelp;
	public Transform trans_rankHelp_far;
	public Transform trans_newFunctionOpen;
	public Transform trans_libaob;

	/// <summary>
	/// The single live new-function popup. While it is non-null, no other popup is created,
	/// updateFastModeOpen pauses and both click gates return false.
	/// </summary>
	GameObject newFunctionOpenFX;

    RankHelp rankHelp_far;

    ArrayList list_rankhelp;

    Achievement2 achui;

    Stv_buttonSelect stv_buttons;
    bool isClicked = false;
    /// <summary>
    /// Thresholds compared in order against the index of the first uncleared rank. The first
    /// threshold above that index picks which of the six bookb elements is shown.
    /// </summary>
    int[] nextRank = new int[]{ 9, 25, 37, 55, 71, 86 };
    GameObject[] nextb_ele = new GameObject[6];
    int nextTeaching = -1;

    /// <summary>
    /// rankSceneList_rs holds scenes in instantiation order. rbList holds normal buttons scene by
    /// scene, so a button's index equals its rankID. rbmList holds master buttons in master-id
    /// order.
    /// </summary>
    ArrayList rankSceneList_rs;
    ArrayList rbList;
    ArrayList rbmList;

    UILabel tilinum,
            tilitime,
            goldnum;
    GameObject tiliaddb;
    GameObject itemshopb;
    GameObject tilitimek;
    GameObject welfareb,
            huodongb,
            starsb;

    Light light;

    /// <summary>
    /// Scroll limit. Update clamps tempMoveX so it never goes below -stopRotx.
    /// </summary>
    float stopRotx;

    GameObject nextb;

    GameObject rs_ui;

    Transform trans_fx_select;

    GameObject stv_teaching;

    GameObject Registrationb;

    GameObject rs_buttons;

    GameObject bg_huodong,
            bg_Registrationb,
            bg_starsb,
            bg_itemshopb,
            bg_bookb,
            bg_itemupb;

    GameObject newLibaob;
    GameObject paihangbang_anniu;
    GameObject xiaoyouxi_anniu;
    GameObject juese_anniu;

    GameObject new_huodongb;
    public static int isShow_newHuodongb = 0;
    GameObject new_Registrationb;
    GameObject new_starsb;
    GameObject new_bookb;
    GameObject new_shopb;
    GameObject new_itemupb;

    ArrayList list_libaob;

    public static bool isFromMenu = false;

    Balloons balloons;

    float touchTime;
    float disRotx;
    /// <summary>
    /// Zeroed while dragging and set on mouse release; any non-zero value makes Update call
    /// AroundMove.toUpdateMove every frame.
    /// </summary>
    float fastMoveSp;
    /// <summary>
    /// Hidden by placeholder.
    /// </summary>
    bool isFastMove;
    /// <summary>
    /// Marks that the current touch has dragged, so its TouchPhase.Ended is not treated as a tap on
    /// a level.
    /// </summary>
    bool isMoveRs;
    /// <summary>
    /// Shared scroll offset of the ring, kept at 0 or below. This class changes it only in Start
    /// and in the smart-TV glide and clamp steps of Update.
    /// </summary>
    public static float tempMoveX;
    /// <summary>
    /// The button being entered. It is set before toShowGameReady, which reads its type, state and
    /// rankID; toEnterGame and the fast-mode sequence read it afterwards.
    /// </summary>
    Rankbutton getEnterRb;
    /// <summary>
    /// Effect spawned by toEnterGame; while it exists both click gates return false.
    /// </summary>
    heartfx fx;
    GameObject shopb;
    GameObject itemupb;
    UILabel itemupbtext;

    /// <summary>
    /// Random.Range with int bounds excludes the maximum, so the count is 4 or 5. Because the
    /// counter is tested after decrementing against below zero, a count of 4 emits 5 effects (at 4,
    /// 3, 2, 1, 0).
    /// </summary>
    void toShowFastModeOpenFX(){
		fastModeOpenSt=0;
		fastModeOpenFXnum=Random.Range(4,6);
		fastModeOpenDelay=0f;
	}

	/// <summary>
	/// Spawns one CollectFX at outPos and starts it toward targetPos with the 2f parameter.
	/// </summary>
	void addFastModeOpenFX(Vector3 outPos,Vector3 targetPos){
		Transform trans=(Transform)GameObject.Instantiate(trans_fastModeOpenFX);
		trans.position=outPos;
		CollectFX fx=trans.GetComponent<CollectFX>();
		fx.toStart_angle(targetPos,2f);
	}

	/// <summary>
	/// Paused while CollectStars or a new-function popup is showing, so the delay does not tick
	/// down behind them. With the delay starting at 0, the first effect fires on the first unpaused
	/// frame and the rest fire every 0.3 seconds.
	/// </summary>
	void updateFastModeOpen(){
		if(CollectStars.instance.isShow()||newFunctionOpenFX!=null){
			return;
		}
		switch(fastModeOpenSt){
		case 0:
			fastModeOpenDelay-=Time.deltaTime;
			if(fastModeOpenDelay<=0f){
				// Phase 0 sends effects from a lower fixed point to an upper fixed point that
				// phase 1 then uses as its source.
				addFastModeOpenFX(new Vector3(-0.02187714f, 5.601262f, -15.73222f),new Vector3(-0.02187714f, 15.89974f, -15.73222f));
				fastModeOpenDelay=0.3f;
				fastModeOpenFXnum--;
				if(fastModeOpenFXnum<0){
					fastModeOpenFXnum=Random.Range(4,6);
					fastModeOpenSt=1;
				}
			}
			break;
		case 1:
			fastModeOpenDelay-=Time.deltaTime;
			if(fastModeOpenDelay<=0f){
				fastModeOpenDelay=0.3f;
				fastModeOpenFXnum--;
				// The target is the button whose rankID equals RankData.rank, which
				// toShowGameReady has just set to the entered button's ID. getRbPos returns
				// Vector3.zero if no normal button matches.
				addFastModeOpenFX(new Vector3(-0.02187714f, 15.89974f, -15.73222f),getRbPos(RankData.rank));
				if(fastModeOpenFXnum<0){
					// The last phase-1 effect leads into the same XML reload and GameReady call
					// that toShowGameReady makes for other modes, passing the Unlimited type
					// string, then returns the state to idle.
					RankData.instance.ReadXML();
                    GameReady.instance.toShow(getEnterRb.rankID,"极速");
                    newTeaching.instance.destroyTeaching();
					fastModeOpenSt=-1;
				}
			}
			break;
		}
	}

	bool isFastModeFXShow(){
		if(fastModeOpenSt==-1){
			return false;
		}else{
			return true;
		}
	}

	/// <summary>
	/// Once a function's popup has been shown, the persisted flag makes later calls activate its
	/// button directly; ids outside 0 to 5 then do nothing. A first-time call while another popup
	/// is alive is dropped without setting the flag, so it repeats on a later Start. The flag is
	/// stored as the bool's ToString text under a key with the id appended.
	/// </summary>
	void addNewFunctionOpen(int id){
		if( GameManager.isShowedNewFunction[id] ){
			switch(id){
			case 0:setHuoDongbShow();break;
			case 1:setNextbShow();break;
			case 2:setItemUpbShow();break;
			case 3:setJueSeShow();break;
			case 4:setXiaoYouXiShow();break;
			case 5:setPaiHangShow();break;
			}
			return;
		}
		if(newFunctionOpenFX != null){
			return;
		}
		Transform trans=(Transform)GameObject.Instantiate(trans_newFunctionOpen);
		trans.parent=GameObject.Find("UI Root (2D)/Camera/Anchor").transform;
		trans.localPosition=new Vector3(0f,0f,0f);
		trans.localScale=new Vector3(1f,1f,1f);
		NewFunctionOpen fx=trans.GetComponent<NewFunctionOpen>();
		fx.toShow(id);
		newFunctionOpenFX=trans.gameObject;
		GameManager.isShowedNewFunction[id]=true;
		PlayerPrefs.SetString("isShowedNewFunction" + id,GameManager.isShowedNewFunction[id].ToString());
	}

	/// <summary>
	/// Does nothing if either array is null. Otherwise it parents a Notice under the 2D UI anchor
	/// and passes the arrays and position through.
	/// </summary>
	public void addNotice(string[] type, string[] text, Vector3 outPos){
		if( type == null || text == null ){
			return;
		}
		Transform trans=(Transform)GameObject.Instantiate(trans_notice);
		trans.parent=GameObject.Find("UI Root (2D)/Camera/Anchor").transform;
		Notice nt=trans.GetComponent<Notice>();
		nt.toNewShow(type,text,outPos);
	}
	
	/// <summary>
	/// Swaps the greyed placeholder for the real button and requests teaching step 72.
	/// </summary>
	public void setHuoDongbShow(){
		huodongb.SetActive(true);
		bg_huodong.SetActive(false);
		newTeaching.instance.showTeaching(72);
	}
	
	void setStarbNumShow(){
	}
	
	public void setNextbShow(){
		nextb.SetActive(true);
		bg_bookb.SetActive(false);
	}

    public void setNew_Registrationb(bool isb)
    {
        new_Registrationb.SetActive(isb);
    }

    public void setNew_starsb(bool isb)
    {
        new_starsb.SetActive(isb);
    }

    void Awake()
    {
        instance = this;

    }

    void Start()
    {
        // Restores the normal rank saved when a master level was entered, because toShowGameReady
        // stores RankData.rank in tmpRank before overwriting it with the master ID.
        if (RankData.tmpRank != -1)
        {
            RankData.rank = RankData.tmpRank;
        }

        if (ItemShop.drlibao_st == 2)
        {
            ShopbAni.instance.toAni();
        }

        // GameObject.Find returns only active objects, so each badge path must be active when
        // Start runs or SetActive will throw on null.
        new_huodongb = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/huodong/new");
        new_huodongb.SetActive(false);
        new_Registrationb = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/Registrationb/new");
        new_Registrationb.SetActive(false);
        new_starsb = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/starsb/new");
        new_starsb.SetActive(false);
        new_shopb = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/itemshopb/new");
        new_shopb.SetActive(false);
        new_bookb = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/bookb/new");
        new_bookb.SetActive(false);
        new_itemupb = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/itemupb/new");
        new_itemupb.SetActive(false);

        if (GameManager.isGodRegistration)
        {
            setNew_Registrationb(true);
        }

        list_libaob = new ArrayList();

        // The bg_ objects are placeholders that stand in for locked buttons; their visibility is
        // set to the opposite of each button's near the end of Start.
        bg_huodong = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/bg_huodong");
        UIEventListener.Get(bg_huodong).onClick = click_bg_huodong;

        bg_Registrationb = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/bg_Registrationb");
        bg_starsb = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/bg_starsb");
        bg_itemshopb = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/bg_itemshopb");
        bg_itemupb = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/bg_itemupb");
        bg_bookb = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/bg_bookb");

		#region 签到
        Registrationb = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/Registrationb");
        UIEventListener.Get(Registrationb).onClick = click_Registrationb;
		#endregion

        stv_teaching = GameObject.Find("UI Root (2D)/Camera/Anchor/stv_teaching");
        if (GameManager.isSmartTV)
        {
            stv_teaching.SetActive(true);
        }
        else
        {
            stv_teaching.SetActive(false);
        }

        rs_ui = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2");
        stv_buttons = rs_ui.GetComponent<Stv_buttonSelect>();
        rs_buttons = rs_ui.transform.Find("buttons").gameObject;

		// ---------------- stars button ----------------
        starsb = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/mainmenu");
        UIEventListener.Get(starsb).onClick = mainmenu;
        starsb = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/starsb");
        UIEventListener.Get(starsb).onClick = click_starsb;

        xiaoyouxi_anniu = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/xiaoyouxi");
        UIEventListener.Get(xiaoyouxi_anniu).onClick = click_xiaoyouxi;
        // These entry buttons appear only once their teaching marks (99, 90, 89) are recorded.
        xiaoyouxi_anniu.SetActive(GameManager.teachingMark[99]);

        juese_anniu = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/juese");
        UIEventListener.Get(juese_anniu).onClick = click_juese;
        juese_anniu.SetActive(GameManager.teachingMark[90]);

        // Ensures the use_juese key holds at least 1; it stays 0 or below only if never written.
        if (PlayerPrefs.GetInt("use_juese")<=0)
        {
            PlayerPrefs.SetInt("use_juese",1);
        }
        
        paihangbang_anniu = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/paihangbang");
        UIEventListener.Get(paihangbang_anniu).onClick = click_paihangbang;
        paihangbang_anniu.SetActive(GameManager.teachingMark[89]);

		GameObject meirirenwu_anniu = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/meirirenwu");
		UIEventListener.Get(meirirenwu_anniu).onClick = click_meirirenwu;
		meirirenwu_anniu.SetActive(false);
		
		GameObject meirichoujiang_anniu = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/choujiang");
		meirichoujiang_anniu.SetActive(false);

		GameObject ad_libao_anniu = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/ad_libao");
		UIEventListener.Get(ad_libao_anniu).onClick = click_ad_libao;
		ad_libao_anniu.SetActive((Android_Interface.instance.getShowType_AD(1,5) > 0));

		GameObject yifenqian_anniu = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/1fen");
		string _isReceive_1fen = PlayerPrefs.GetString("isReceive_1fen");
		UIEventListener.Get(yifenqian_anniu).onClick = click_yifenqian;
		// Compared with the text "True" because click_fen1 persists the flag with bool.ToString.
		yifenqian_anniu.SetActive((Android_Interface.instance.getShowType_TS(4) > 0 && _isReceive_1fen != "True"));

		setStarbNumShow();
		
		// ---------------- next button ----------------
		nextb=GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/bookb");
		UIEventListener.Get(nextb).onClick=click_nextb;
		for(int i=0;i<nextRank.Length;i++){
			nextb_ele[i]=GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/bookb/ele"+i);
			nextb_ele[i].SetActive(false);
		}
		nextb.SetActive(false);
		// Counts the leading cleared ranks, giving the index of the first uncleared one. If every
		// rank is cleared it equals the array length, no threshold matches and bookb stays hidden.
		int rank2mark=0;
		for(;rank2mark<GameManager.isRanked.Length;rank2mark++){
			if(!GameManager.isRanked[rank2mark]){
				break;
			}
		}
		// Example: if ranks 0 to 29 are cleared, rank2mark is 30. That is not below 9 or 25 but is
		// below 37, so ele2 is shown, the book animates and, past rank 2, function 1 is offered.
		for(int i=0;i<nextRank.Length;i++){
			if(rank2mark<nextRank[i]){
				nextb_ele[i].SetActive(true);
				BookbAni.instance.toAni();
                if (RankData.instance.getCurrentMaxRank() > 2)
                {
                    addNewFunctionOpen(1);
                }
                break;
			}
		}
		
        // ---------------- tili button ----------------
        tilinum = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/tilinum").GetComponent<UILabel>();
        tilitime = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/tilitime").GetComponent<UILabel>();
        tilitime.enabled = true;
        tilitimek = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/tilitimek");
        tilitimek.SetActive(true);
        // ---------------- gold button ----------------
        goldnum = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/goldnum").GetComponent<UILabel>();

        itemupb = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/itemupb");
        itemupbtext = itemupb.transform.Find("text").GetComponent<UILabel>();
        UIEventListener.Get(itemupb).onClick = clickitemupb;

		// openFunctionSt[2] of 1 labels the button "new" and 2 clears the label. Any value of 1 or
		// more unlocks it and shrinks the button row to 0.84 to fit the extra button.
		if(GameManager.openFunctionSt[2]==1){
			setNewItemupb("new");
		}else if(GameManager.openFunctionSt[2]==2){
			setNewItemupb("");
		}
		// Hidden before addNewFunctionOpen(2), so that call can make it visible again when the
		// popup was already shown earlier.
		itemupb.SetActive(false);
		if(GameManager.openFunctionSt[2]>=1){
			addNewFunctionOpen(2);
			rs_buttons.transform.localScale=new Vector3(0.84f,0.84f,0.84f);
		}
        if (GameManager.strength < GameManager.strengthMax)
        {
            newTeaching.instance.showTeaching(32);
        }

        shopb = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/goldaddb");
        UIEventListener.Get(shopb).onClick = clickshopb;

        itemshopb = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/itemshopb");
        UIEventListener.Get(itemshopb).onClick = click_itemshopb;
        huodongb = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/huodong");
        UIEventListener.Get(huodongb).onClick = click_huodongb;
        UIEventListener.Get(GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/achb")).onClick = clickachb;

        welfareb = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/welfareb");
        UIEventListener.Get(welfareb).onClick = click_welfareb;
        welfareb.SetActive(false);
        // The welfare button shows only while unclaimed, enabled and with a non-negative receive
        // count.
        if (!GameManager.isReceiveWelfare && GameManager.isopenwelfareb && GameManager.receiveWelfarenum >= 0)
        {
            welfareb.SetActive(true);
        }
		
		light=GameObject.Find("Directional light").GetComponent<Light>();
		setShadow();
		
		rankSceneList_rs=new ArrayList();
        rbList = new ArrayList();
        rbmList = new ArrayList();

        // Each cleared rank at specialRank[i] sets rsCount to i+3, and the ascending loop keeps
        // the highest such i. Example: if rank 24 (index 7) is the furthest listed rank cleared,
        // rsCount becomes 10. The -1 entries never match, so the minimum stays 3.
        int[] specialRank = new int[] { -1, -1, -1, 11, 15, 18, 19, 24, 29, 34, 37, 42, 46, 48, 52, 58, 59, 62, 68, 72, 75, 79, 83, 87, 91, 94 };
        int rsCount = 3;

        for (int i = 0; i < trans_rs.Length; i++)
        {
            addRankSceneb(i, i * 45f);
        }

        int masterId = 0;

        // Each scene may hold one RankButton_m. Master IDs run 1000, 1001 and so on in scene
        // order, and a master button stays hidden until its masterRankMark is above zero, when an
        // effect is attached beside it.
        for (int i = 0; i < rankSceneList_rs.Count; i++)
        {
            RankScene rskScene = (RankScene)rankSceneList_rs[i];

            Transform trans_rb = rskScene.transform.Find("RankButton_m");
            if (trans_rb != null)
            {
                Rankbutton rb = trans_rb.GetComponent<Rankbutton>();
                rb.rbInRsId = i;

                rb.setRankID(1000 + masterId);
                rb.trans_line = line;
                rb.setRb(Rankbutton.rankButtonType.Masters, Rankbutton.State.Ranking);
                rb.gameObject.SetActive(false);

                if (GameManager.masterRankMark[masterId] > 0)
                {
                    rb.gameObject.SetActive(true);
                    trans_rb = (Transform)GameObject.Instantiate(fx_cannotrank);
                    trans_rb.position = rb.transform.position;
                    trans_rb.eulerAngles = rb.transform.eulerAngles;
                    trans_rb.Translate(new Vector3(0.1f, -0.4f, -0.3f));
                    trans_rb.parent = rb.transform.parent;
                    trans_rb.localScale = new Vector3(2.2f, 2.2f, 2.2f);
                }

                masterId++;

                rbmList.Add(rb);
            }

            // Normal buttons RankButton0 to buttonNum-1 are appended scene by scene, which fixes
            // the rankID assigned in the loop below.
            for (int j = 0; j < rskScene.buttonNum; j++)
            {
                GameObject rb_g = rskScene.transform.Find("RankButton" + j).gameObject;
                if (rb_g != null)
                {
                    Rankbutton rb = rb_g.GetComponent<Rankbutton>();
                    rb.rbInRsId = i;
                    rbList.Add(rb);
                }
            }
        }

        int openMaxScene = 0;
        for (int i = 0; i < specialRank.Length; i++)
        {
            if (specialRank[i] != -1 && GameManager.isRanked[specialRank[i]])
            {
                rsCount = i + 3;
            }
        }
        // Clamped so that rsCount+1 scenes can be indexed in the visibility loop.
        rsCount = (rsCount > rankSceneList_rs.Count - 1) ? rankSceneList_rs.Count - 1 : rsCount;

        // rankbuttons_st must have at least as many entries as rbList. When arriving from the
        // menu, RankData.rank ends on the last button in the Ranking state.
        for (int i = 0; i < rbList.Count; i++)
        {
            Rankbutton rb = (Rankbutton)rbList[i];
            rb.setRankID(i);
            rb.trans_line = line;
            rb.setRb(Rankbutton.rankButtonType.Normal, GameManager.rankbuttons_st[i]);
            if (rb.m_state == Rankbutton.State.Ranking)
            {
                if (isFromMenu)
                {
                    RankData.rank = i;
                }
                openMaxScene = rb.rbInRsId;
            }

            if (rb.m_type != Rankbutton.rankButtonType.Unlimited && rb.m_state == Rankbutton.State.Ranking)
            {
				addRankStars(rb);
			}
		}
		
		
		// The marker is created only for the button matching the chosen rank. If none matches,
		// trans_fx_select stays null and later changeRankSelectFX calls do nothing.
		for(int i=0;i<rbList.Count;i++){
			Rankbutton rb=(Rankbutton)rbList[i];
			if(rb.rankID == ((isRankingGO)?(RankData.rank+1):(RankData.rank))){
				trans_fx_select=(Transform)GameObject.Instantiate(fx_canrank);
                changeRankSelectFX(rb.gameObject);
			}
		}
		
		// Scenes 0 to rsCount are revealed, then the scene at rsCount is hidden again if its
		// rotation is below basicRank. Example: with 8 prefabs basicRank is 7*45-10 = 305.
		for(int i=0;i<rsCount+1;i++){
			RankScene rs=(RankScene)rankSceneList_rs[i];
			rs.setCanSee(true);
		}
		RankScene rskScene2=(RankScene)rankSceneList_rs[(rsCount > rankSceneList_rs.Count - 1)?rankSceneList_rs.Count - 1:rsCount];
		float basicRank=(trans_rs.Length-1)*45f-10f;
		if(rskScene2.tempMoveRotX<basicRank){
			rskScene2.setCanSee(false);
		}
		stopRotx=basicRank;
        tempMoveX = getRecommendedTempMoveX();

        // Until the rank at index 100 is cleared, scrolling stops at 1476, the far end of the last
        // help interval below.
        if ( !GameManager.isRanked[100]  ){
			stopRotx=1476f;
		}

        // The ring jumps straight to the recommended offset unless the intro animation is playing.
        if (!Animationscripts.instance.isAni() )
        {
            rankSceneMove(tempMoveX);
        }

        moveBalloons();
		
		
		// Hidden here so that addNewFunctionOpen(0) below decides whether it appears.
		huodongb.SetActive(false);

        if (GameManager.disembarkDay > 1)
        {
            addNewFunctionOpen(0);
            if (Huodong.huodongSt == 0)
            {
                HuodongAni.instance.toAni();
                // Static badge state goes from 0 to 1 here and from 1 to 2 on click, so the badge
                // appears at most once while the process lives.
                if (isShow_newHuodongb == 0)
                {
                    new_huodongb.SetActive(true);
                    isShow_newHuodongb = 1;
                }
            
            }
        }

        if (GameManager.isSmartTV)
        {
            GameObject[] gb = new GameObject[]{ trans_fx_select.gameObject,
            starsb,itemshopb,itemupb,huodongb,nextb,welfareb};
            stv_buttons.setButtons(gb);
        }

        // Must run after the addNewFunctionOpen calls above, because those may already have
        // activated the real buttons.
        bg_huodong.SetActive(!huodongb.activeSelf);
        bg_bookb.SetActive(!nextb.activeSelf);
        bg_Registrationb.SetActive(!Registrationb.activeSelf);
        bg_itemshopb.SetActive(!itemshopb.activeSelf);
        bg_starsb.SetActive(!starsb.activeSelf);
        bg_itemupb.SetActive(false);


        Transform rankhelp_f = (Transform)GameObject.Instantiate(trans_rankHelp_far);
        rankhelp_f.position = new Vector3(0, 18.55944f, 17.63723f);
        rankhelp_f.localScale = new Vector3(8.6f, 8.6f, 8.6f);
        rankHelp_far = rankhelp_f.GetComponent<RankHelp>();
        rankHelp_far.init();

        // list_libaob follows scene order. Gift 0 qualifies after day 1, and gift k qualifies when
        // rank st_libao[k-1]-1 is cleared; the last qualifying gift wins. Example: if isRanked[3]
        // and [8] are true and [12] is false, gift 2 is chosen.
        int[] st_libao = new int[] { 4, 9, 13, 18, 26, 32, 37, 43, 48, 55, 62, 67, 74, 81, 87, 96 };
        int libao_num = 0;
        foreach (GameObject g in list_libaob)
        {
            g.SetActive(false);
            if (libao_num == 0)
            {
                if (GameManager.disembarkDay > 1)
                {
                    newLibaob = g;
                }
            }
            else if (GameManager.isRanked[st_libao[libao_num - 1] - 1])
            {
                newLibaob = g;
            }

            libao_num++;
        }
        if (!GameManager.isBuyed_libao[GameManager.push_libaoRate] && newLibaob != null)
        {
            newLibaob.SetActive(true);
        }


        // Starting at index 2, the item-up badge appears when a boss rank is uncleared, the rank
        // before it is cleared, and the current rank is one of those two.
        for (int i = 2; i < GameManager.bossrankid.Length; i++)
        {
            int a = GameManager.bossrankid[i];
            if (!GameManager.isRanked[a] && GameManager.isRanked[a - 1])
            {
                if (RankData.rank == a || RankData.rank == a - 1)
                {
                    new_itemupb.SetActive(true);
                }
            }
        }


        if (!newTeaching.instance.isTeaching() && nextTeaching == -1)
        {
            nextTeaching = 73;
        }

        if (!newTeaching.instance.isTeaching() 
            && ItemShop.drlibao_st == 2 && nextTeaching == -1)
        {
            nextTeaching = 75;
        }

        CollectStars.instance.toShow();

        // The first-run intro animation plays while teaching mark 0 is unset; it also stops the
        // ring jump above.
        if ( ! GameManager.teachingMark[0] )
        {
            Animationscripts.GameAniRate = 1;
            Animationscripts.instance.intAni("" + Animationscripts.GameAniRate);
        }

        // Offers functions 3 and 4 once their prerequisite marks are set and their own marks are
        // not. A popup already alive defers the second offer to a later Start.
        if ( GameManager.teachingMark[87] && ! GameManager.teachingMark[90])
        {
            addNewFunctionOpen(3);
        }

        if ( GameManager.teachingMark[88] && ! GameManager.teachingMark[99] )
        {
            addNewFunctionOpen(4);
        }

        if ( GameManager.teachingMark[103] && ! GameManager.teachingMark[104])
        {
            newTeaching.instance.showTeaching(104);
        }
    }
    /// <summary>
    /// Reparenting the marker to the button's scene makes it turn with the ring. Its scale is set
    /// after parenting, so 2.2 is a local scale.
    /// </summary>
    private void changeRankSelectFX(GameObject g)
    {
        if (trans_fx_select != null)
        {
            trans_fx_select.position = g.transform.position;
            trans_fx_select.eulerAngles = g.transform.eulerAngles;
            trans_fx_select.Translate(new Vector3(0, -0.4f, 0));
            trans_fx_select.parent = g.transform.parent;
            trans_fx_select.localScale = new Vector3(2.2f, 2.2f, 2.2f);
        }
    }
	public void setRsUiShow(bool isb){
		rs_ui.SetActive(isb);		
	}
	
	public void setJueSeShow(){
		juese_anniu.SetActive(true);
		newTeaching.instance.showTeaching(90);
	}

    public void setXiaoYouXiShow()
    {
        xiaoyouxi_anniu.SetActive(true);
        newTeaching.instance.showTeaching(99);
    }

    public void setPaiHangShow()
    {
        paihangbang_anniu.SetActive(true);
    }
	
	/// <summary>
	/// Three stars sit at x = -0.8, 0 and 0.8 in button space, with the middle one raised and
	/// pushed 0.5 forward. The first rankStarNum stars are lit, so a count of 2 lights the left and
	/// middle stars.
	/// </summary>
	void addRankStars(Rankbutton rb){
		float[] mhSt=new float[]{1f,1.5f,1f};
		float[] mhSt2=new float[]{0f,0.5f,0f};
		int rankStarNum=GameManager.rankStarNum[rb.rankID];
		for(int i=0;i<3;i++){
			Transform trans=(Transform)GameObject.Instantiate(rankStar);
            trans.position=rb.transform.position;
            trans.eulerAngles = rb.transform.eulerAngles;
            trans.Translate(new Vector3(-0.8f + (float)i *0.8f, mhSt[i],mhSt2[i]));
            trans.parent = rb.transform.parent;
			RankStar _star=trans.GetComponent<RankStar>();
			_star.init();
			if(rankStarNum>0){
				_star.setStar(true);
				rankStarNum--;
			}
		}
	}

    /// <summary>
    /// From the menu, the balloons sit at the current rank. On a ranking trip that is not at the
    /// last button, they start at max-1 when the current rank is just behind the current max and at
    /// max otherwise, heading for the max button; an active teaching parks them and defers via
    /// needWait. In every other case they sit at the max rank.
    /// </summary>
    void moveBalloons()
    {
        if (isFromMenu)
        {
            Rankbutton rb = (Rankbutton)rbList[RankData.rank];
            moveBalloons(rb.transform.position, rb.gameObject);
        }
        else if (isRankingGO && RankData.rank < rbList.Count - 1)
        {
			Rankbutton rbST=null;
			if(newTeaching.instance.isTeaching()){
				isRankingGO=false;
				needWait=true;
				rbST=(Rankbutton)rbList[RankData.rank];
                moveBalloons(rbST.transform.position, rbST.gameObject);
				return;
			}
			Rankbutton rb = (Rankbutton)rbList[RankData.rank];
			if(rbST==null){
				if(RankData.rank==RankData.instance.getCurrentMaxRank()-1){
					rbST=(Rankbutton)rbList[RankData.instance.getCurrentMaxRank()];
					rb=(Rankbutton)rbList[RankData.instance.getCurrentMaxRank()-1];
				}else{
					rbST=(Rankbutton)rbList[RankData.instance.getCurrentMaxRank()];
					rb=(Rankbutton)rbList[RankData.instance.getCurrentMaxRank()];
				}
			}
            moveBalloons(rb.transform.position,rbST.gameObject);
        }
        else
        {
			Rankbutton rbST=(Rankbutton)rbList[RankData.instance.getCurrentMaxRank()];
			moveBalloons(rbST.transform.position,rbST.gameObject);
        }
    }

    /// <summary>
    /// Destroys any previous balloons first, so at most one instance exists.
    /// </summary>
    void moveBalloons(Vector3 pos, GameObject target)
    {
        if (balloons != null)
        {
            Destroy(balloons.gameObject);
        }

        Transform trans = (Transform)GameObject.Instantiate(trans_Balloons);
        balloons = trans.GetComponent<Balloons>();
        balloons.toMove(pos, target, 1.5f);
    }

    void updateBalloons()
    {
        if (needWait)
        {
            if (isCanClick())
            {
                needWait = false;
                isRankingGO = true;
                moveBalloons();
            }
        }

        if (balloons != null)
        {
            balloons.updateBalloons();

            // Moves on to the next rank only when the current rank is below the current max;
            // otherwise it re-enters the current rank.
            if (isRankingGO && balloons.isStop() && isCanClick())
            {
                Rankbutton rb = null;
                if (rb == null)
                {
                    if (RankData.rank < RankData.instance.getCurrentMaxRank())
                    {
                        rb = (Rankbutton)rbList[RankData.rank + 1];
                    }
                    else
                    {
                        rb = (Rankbutton)rbList[RankData.rank];
                    }
                }
                isRankingGO = false;
                getEnterRb = rb;
                toShowGameReady();
            }
        }

        if (isAgainGO)
        {
            if (isCanClick())
            {
                if (RankData.isMasterRank())
                {
                    // Master entries index rbmList by RankData.masterRank instead of looking up
                    // rbList by rank.
                    Rankbutton rb = (Rankbutton)rbmList[RankData.masterRank];
                    getEnterRb = rb;
                }
                else {
                    Rankbutton rb = (Rankbutton)rbList[RankData.rank];
                    getEnterRb = rb;
                }
                toShowGameReady();
                isAgainGO = false;
            }
        }

    }

    /// <summary>
    /// Also true when no balloons exist, so touch scrolling is not blocked by their absence.
    /// </summary>
    bool isBalloonsStop()
    {
        if (balloons != null)
        {
            if (balloons.isStop())
            {
                return true;
            }
        }
        else
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Linear search by rankID; returns Vector3.zero when there is no match, while getRb returns
    /// null.
    /// </summary>
    public Vector3 getRbPos(int id)
    {
        for (int i = 0; i < rbList.Count; i++)
        {
            Rankbutton rb = (Rankbutton)rbList[i];
            if (rb.rankID == id)
            {
                return rb.transform.position;
            }
        }
        return Vector3.zero;
    }

    public GameObject getRb(int id)
    {
        for (int i = 0; i < rbList.Count; i++)
        {
            Rankbutton rb = (Rankbutton)rbList[i];
            if (rb.rankID == id)
            {
                return rb.gameObject;
            }
        }
        return null;
    }
	
	public void setNewItemupb(string text){
		itemupbtext.text=text;
	}
	
	public void setWelfarebShow(){
		welfareb.SetActive(true);
	}
	
	public void setNewLibaobShow(bool isb){
		if(newLibaob!=null){
			newLibaob.SetActive(isb);
		}
	}
	
	public void setlibaob0Show(){
		welfareb.SetActive(false);
	}

    /// <summary>
    /// Soft shadows on the directional light only when GameManager.effSwitch is set.
    /// </summary>
    public void setShadow()
    {
			light.shadows=(GameManager.effSwitch)?LightShadows.Soft:LightShadows.None;
    }

    /// <summary>
    /// The timer is hidden at full strength and shown below it, and is touched only on a change of
    /// state. While it is visible, negative minutes and seconds together also hide it.
    /// </summary>
    void setTiliNoShow()
    {
        if (GameManager.strength >= GameManager.strengthMax)
        {
            if (tilitimek.activeSelf)
            {
                tilitime.enabled = false;
                tilitimek.SetActive(false);
            }
        }
        else
        {
            if (!tilitimek.activeSelf)
            {
                tilitime.enabled = true;
                tilitimek.SetActive(true);
            }
            else
            {
                if (GameManager.tiliMin < 0 && GameManager.tiliSec < 0)
                {
                    tilitime.enabled = false;
                    tilitimek.SetActive(false);
                }
            }
        }
    }

    void addRankScene(int i, float rotateX)
    {
    }

    /// <summary>
    /// The parameter-less init runs before init(rotateX). A null prefab entry is skipped, which
    /// shifts later list positions relative to trans_rs indices. Scenes past 90 degrees start
    /// hidden until Update applies its own visibility window.
    /// </summary>
    void addRankSceneb(int i, float rotateX)
    {
        Transform trans_rs = this.trans_rs[i];
        if (trans_rs != null)
        {
            Transform trans = (Transform)GameObject.Instantiate(trans_rs, new Vector3(0, 3, 0), Quaternion.identity);
            RankScene rs = trans.GetComponent<RankScene>();
            rs.init();
            rs.init(rotateX);
            rankSceneList_rs.Add(rs);

            if (rs.tempMoveRotX > 90)
            {
                rs.setShow(false);
            }

			
			// A libaob child in the instantiated scene is collected for the gift selection in
			// Start.
			trans=trans.Find("libaob");
			if(trans!=null){
				list_libaob.Add(trans.gameObject);
			}
        }

    }

    /// <summary>
    /// Smart-TV entry for the highlighted rank: boss-locked ranks open the lock panel, and other
    /// ranks go to toShowGameReady only if the button accepts clicks.
    /// </summary>
    public void toEnterGame_stv()
    {
        if (isCanClick())
        {
            Rankbutton rb = (Rankbutton)rbList[RankData.rank];
            if (rb.m_state == Rankbutton.State.BossLocked)
            {
                RankLockUi.instance.toShow();
                return;
            }

            if (rb.isCanClickRank())
            {
                getEnterRb = rb;
                toShowGameReady();
            }
        }
    }

    /// <summary>
    /// Same as toEnterGame_stv but without the isCanClick gate.
    /// </summary>
    public void toShowLastGameReady()
    {
        Rankbutton rb = (Rankbutton)rbList[RankData.rank];
        if (rb.m_state == Rankbutton.State.BossLocked)
        {
            RankLockUi.instance.toShow();
            return;
        }
                
        if (rb.isCanClickRank())
        {
            getEnterRb = rb;
            toShowGameReady();
        }
    }

    void OnGUI()
    {
		if(!GameManager.isSmartTV){
			return ;
		}
    }

    /// <summary>
    /// True when the key code's enum name equals key exactly, e.g. "UpArrow".
    /// </summary>
    bool isSmartTV_Key(string key, Event e)
    {
        if (e.keyCode.ToString().CompareTo(key) == 0)
        {
            return true;
        }
        return false;
    }

    void Update()
    {
        // Everything, including the Escape exit and label refresh, is skipped while loading.
        if (Loading.instance.isShow())
        {
            return;
        }

		if(!ExitBox.instance.isShow()&&!newTeaching.instance.isTeaching()){
			if(Input.GetKeyDown(KeyCode.Escape)) {
				ScriptForEgame.Instance.exitGame();
			}
		}

		ScriptForPushSDK.Instance.Update();

        if (GameManager.isSmartTV)
        {
            // On smart TV the button panel is hidden whenever input is blocked.
            setRsUiShow(isCanClick());
        }

        updateUiLabel();


        updateBalloons();

        updateFastModeOpen();

        // Only scenes whose rotation lies between -90 and 60 are shown.
        for (int i = 0; i < rankSceneList_rs.Count; i++)
        {
            RankScene rankScene = (RankScene)rankSceneList_rs[i];
            if (rankScene.tempMoveRotX < -90 || rankScene.tempMoveRotX > 60)
            {
                rankScene.setShow(false);
            }
            else
            {
                rankScene.setShow(true);
            }
        }

        // AroundMove is hidden whenever no visible scene has id 1.
        bool isShowAroundRank = false;
        for (int i = 0; i < rankSceneList_rs.Count; i++)
        {
            RankScene rskScene = (RankScene)rankSceneList_rs[i];
            if (rskScene.id == 1 && rskScene.isShow())
            {
                isShowAroundRank = true;
            }
        }
        if (!isShowAroundRank)
        {
            AroundMove.instance.toNoShow();
        }

        if (isCanClick())
        {
            if (GameManager.isSmartTV)
            {
                if (Input.GetKeyUp(KeyCode.DownArrow))
                {
                    if (RankData.rank > 0)
                    {
                        RankData.rank--;
                        Rankbutton rb = (Rankbutton)rbList[RankData.rank];
                        changeRankSelectFX(rb.gameObject);
                    }
                }
                else if (Input.GetKeyUp(KeyCode.UpArrow))
                {
                    if (RankData.rank < rbList.Count - 1)
                    {
                        RankData.rank++;
                        Rankbutton rb = (Rankbutton)rbList[RankData.rank];
                        changeRankSelectFX(rb.gameObject);
                    }
                }

                // The ring glides 30 degrees per second toward the selected rank and corrects any
                // overshoot. Example: tempMoveX -100, target -110 and deltaTime 0.5 give -115,
                // then a move of +5 leaves exactly -110.
                float recommendedTempMoveX = getRecommendedTempMoveX();
                if (tempMoveX > recommendedTempMoveX)
                {
                    tempMoveX += -30f * Time.deltaTime;
                    rankSceneMove(-30f * Time.deltaTime);
                    if (tempMoveX <= recommendedTempMoveX)
                    {
                        rankSceneMove(recommendedTempMoveX - tempMoveX);
                        tempMoveX = recommendedTempMoveX;
                    }
                }
                else if (tempMoveX < recommendedTempMoveX)
                {
                    tempMoveX += 30f * Time.deltaTime;
                    rankSceneMove(30f * Time.deltaTime);
                    if (tempMoveX >= recommendedTempMoveX)
                    {
                        rankSceneMove(tempMoveX - recommendedTempMoveX);
                        tempMoveX = recommendedTempMoveX;
                    }
                }


            }
            else
            {
                touchMoveRankScene();

				if( Input.GetMouseButtonUp(0) ){
					Vector3 mousePos=Input.mousePosition;
					Ray ray=Camera.main.ScreenPointToRay(mousePos);
					// Every hit within 100 units that is named libaob opens the gift push UI.
					RaycastHit[] hit = Physics.RaycastAll(ray,100);
					foreach( RaycastHit temp in hit ){
						if( temp.transform.gameObject.name.CompareTo("libaob") == 0 ){
							WinPushUi.instance.toShow(GameManager.push_libaoRate);
						}
					}
				}
            }
        }

        if (fastMoveSp != 0)
        {
            AroundMove.instance.toUpdateMove();
        }

        updateLongHelp();

        // The clamp runs last each frame. Example: with stopRotx 1476 and tempMoveX -1500, the
        // ring moves by 24 and the offset becomes -1476.
        if (tempMoveX > 0)
        {
            rankSceneMove(-tempMoveX);
            tempMoveX = 0;
            return;
        }
        if (tempMoveX < -stopRotx)
        {
            rankSceneMove(-(tempMoveX - (-stopRotx)));
            tempMoveX = -stopRotx;
            return;
        }
    }
    /// <summary>
    /// Paired with showRankHelpTempX_a: each i gives an open interval (a[i], b[i]) of tempMoveX
    /// where the far help is hidden. For example, -50 falls in (-123, -10), while -200 falls in no
    /// interval and shows the help.
    /// </summary>
    float[] showRankHelpTempX = new float[] {
        -10f , -227f , -464f , -718f , -960f , -1170f , -1404f ,
    };
    float[] showRankHelpTempX_a = new float[] {
        -123f , -356f , -573f , -841f , -1067f , -1291f , -1476f ,
    };
    /// <summary>
    /// Used by getRecommendedTempMoveX to turn a button's distance into degrees of rotation.
    /// </summary>
    float arcLength = -0.143621f;
    float angleOffset = 35f;
    Vector3 originalPoint = new Vector3(0f, 0f, -9.14f);
    /// <summary>
    /// The far help is hidden inside any interval or once the last rank is cleared, and is
    /// recreated if it has been destroyed.
    /// </summary>
    void updateLongHelp()
    {
        bool isShowFar = true;
        for (int i = 0; i < showRankHelpTempX.Length; i++)
        {
            if (tempMoveX > showRankHelpTempX_a[i] && tempMoveX < showRankHelpTempX[i])
            {
                isShowFar = false;
            }
        }

        if (GameManager.isRanked[GameManager.isRanked.Length - 1])
        {
            isShowFar = false;
        }

        if (rankHelp_far == null)
        {
            Transform rankhelp_f = (Transform)GameObject.Instantiate(trans_rankHelp_far);
            rankhelp_f.position = new Vector3(0, 18.55944f, 17.63723f);
            rankhelp_f.localScale = new Vector3(8.6f, 8.6f, 8.6f);
            rankHelp_far = rankhelp_f.GetComponent<RankHelp>();
            rankHelp_far.init();
        }

        rankHelp_far.setShow(isShowFar);
    }

    public void touchMoveRankScene()
    {
        // Also runs during teaching while other input is blocked, so teaching steps can ask for a
        // drag.
        if ( ( ! isCanClick() ) && ( ! newTeaching.instance.isTeaching() ) )
        {
            return;
        }

        // Editor only: dragging turns the ring by Mouse Y*500*deltaTime, and every release also
        // tries a tap unless teaching 0 is active.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            //鼠标移动
            if (Input.GetMouseButtonDown(0))
            {
                disRotx = (Input.GetAxis("Mouse Y")) * 500 * Time.deltaTime;
            }
            if (Input.GetMouseButton(0))
            {
                float temp = 0;
                fastMoveSp = 0;
                temp = Input.GetAxis("Mouse Y") * 500 * Time.deltaTime;
                rankSceneMove(temp);
            }
            if (Input.GetMouseButtonUp(0))
            {
                float dis = (Input.GetAxis("Mouse Y")) * 50 * Time.deltaTime - disRotx;
                fastMoveSp = dis / 20f;
                if ( ! newTeaching.instance.isTeaching(0) )
                {
                    toTouchEnterGame();
                }
            }
        }
        //手指滑动
        if (Input.touchCount > 0)
        {
            // Touch input is ignored while the balloons are moving.
            if ( isBalloonsStop())
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    disRotx = (Input.GetTouch(0).deltaPosition.y);
                }
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    float temp = 0;
                    temp = Input.GetTouch(0).deltaPosition.y;
                    fastMoveSp = 0;
                    rankSceneMove(temp);

                    isMoveRs = true;
                }
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    // A touch that dragged ends without entering a level.
                    if (isMoveRs)
                    {
                        isMoveRs = false;
                        return;
                    }
                    else {
                        if (!newTeaching.instance.isTeaching(0))
                        {
                            toTouchEnterGame();
                        }
                    }
                }
            }
        }
    }

    public void teachEnterGame(int guanka)
    {
        // guanka is 1-based, so level 1 maps to rbList[0].
        getEnterRb = (Rankbutton)rbList[guanka - 1];
        changeRankSelectFX(getEnterRb.gameObject);
        toShowGameReady();
    }

    /// <summary>
    /// RaycastAll results are not sorted by distance. The first rankbutton hit ends the loop, while
    /// bossbutton hits open the lock panel and the loop continues.
    /// </summary>
    public void toTouchEnterGame()
    {
        //单击
        Vector3 mousePos = Input.mousePosition;
        Ray ray = Camera.main.ScreenPointToRay(mousePos);
        RaycastHit[] hits = Physics.RaycastAll(ray, 25);
        foreach (RaycastHit hit in hits)
        {
            if (hit.transform.gameObject.CompareTag("rankbutton"))
            {
                //获得组件
                Rankbutton rb = hit.transform.GetComponent<Rankbutton>();
                if (rb.isCanClickRank())
                {
                    getEnterRb = rb;
                    changeRankSelectFX(rb.gameObject);
                    toShowGameReady();
                }
                break;
            }
            else if (hit.transform.gameObject.CompareTag("bossbutton"))
            {
                RankLockUi.instance.toShow();
            }
        }
    }

    /// <summary>
    /// RankData.rank is set to the button's ID before the lock checks, so choosing a locked button
    /// still moves the current rank. Checks run in order: boss-locked, fast-mode-locked (shows star
    /// requirement), locked (ignored in demo builds, with a notice only for Unlimited), then an
    /// open Unlimited button runs the fast-mode effects, which finish by opening GameReady.
    /// </summary>
    public void toShowGameReady()
    {
        RankData.masterRank = -1;
        RankData.tmpRank = -1;
        string type = "";
        switch (getEnterRb.m_type)
        {
            case Rankbutton.rankButtonType.Boss: type = "boss"; break;
            // Master entry saves the current normal rank in tmpRank, which Start restores on
            // return.
            case Rankbutton.rankButtonType.Masters: type = "大师"; RankData.masterRank = getEnterRb.rankID; RankData.tmpRank = RankData.rank; break;
            case Rankbutton.rankButtonType.Normal: type = "经典"; break;
            case Rankbutton.rankButtonType.Unlimited: type = "极速"; break;
        }
        RankData.rank = getEnterRb.rankID;

        if (getEnterRb.m_state == Rankbutton.State.BossLocked)
        {
            RankLockUi.instance.toShow();
            return;
        }

        if (getEnterRb.m_state == Rankbutton.State.UnlimitedLocked)
        {
            FastModeLockInfo.instance.toShow(1,getEnterRb.starnum);
            return;
        }
        if (getEnterRb.m_state == Rankbutton.State.Locked && !GameManager.ISDEMO)
        {
            if (getEnterRb.m_type == Rankbutton.rankButtonType.Unlimited)
            {
                FastModeLockInfo.instance.toShow(0,getEnterRb.rankID);
            }
            return;
        }
        if (getEnterRb.m_state == Rankbutton.State.Ranking && getEnterRb.m_type == Rankbutton.rankButtonType.Unlimited)
        {
			toShowFastModeOpenFX();
			return;
		}
        newTeaching.instance.destroyTeaching();
        RankData.instance.ReadXML();

        GameReady.instance.toShow(getEnterRb.rankID, type);
    }

    public void toEnterGame()
    {
        Debug.Log("--------------------------toEnterGame");
        // isClicked is never cleared here, so all input through both gates stays blocked for the
        // rest of this scene.
        isClicked = true;
        getEnterRb.clickb();

        // Strength is spent unless GameReady's item slot 2 holds 4 or gift 8 has been bought; the
        // overload below always spends it.
        if (GameReady.getGameReadyItemID[2] != 4
            && !GameManager.isBuyed_libao[8])
        {
            GameManager.downStrength();
        }

        Transform trans = (Transform)(Instantiate(trans_tiliFx));
        fx = trans.GetComponent<heartfx>();
        fx.init(getEnterRb.transform.position);
        newTeaching.instance.destroyTeaching();
    }

    public void toEnterGame(Rankbutton rb)
    {
        isClicked = true;
        rb.clickb();

        GameManager.downStrength();

        Transform trans = (Transform)(Instantiate(trans_tiliFx));
        fx = trans.GetComponent<heartfx>();
        fx.init(rb.transform.position);

        newTeaching.instance.destroyTeaching();
    }

    /// <summary>
    /// Positive moves stop when the first scene would wrap past 360 or sits exactly at 0; at that
    /// edge, during teaching 0 with mark 1 unset, teaching advances to step 1. Negative moves stop
    /// when the last scene would reach 0. Each edge check applies only while that scene is active,
    /// and otherwise every scene turns by the same amount.
    /// </summary>
    public void rankSceneMove(float sp)
    {
        RankScene rs = (RankScene)rankSceneList_rs[0];
        if (sp>0)
        {
            if (rs.gameObject.activeSelf)
            {
                if (rs.gameObject.transform.eulerAngles.x + sp >= 360 || rs.gameObject.transform.eulerAngles.x == 0)
                {
                    if (!GameManager.teachingMark[1] && newTeaching.instance.isTeaching(0))
                    {
                        GameManager.teachingMark[0] = true;
                        newTeaching.instance.destroyTeaching();
                        Android_Interface.instance.call_TD(103);
                        newTeaching.instance.showTeaching(1);
                    }
                    return;
                }
            }
        }
        rs = (RankScene)rankSceneList_rs[rankSceneList_rs.Count - 1];
        if (sp<0)
        {
            if (rs.gameObject.activeSelf)
            {
                if (rs.gameObject.transform.eulerAngles.x + sp <= 0)
                {
                    return;
                }
            }
        }

        for (int i = 0; i < rankSceneList_rs.Count; i++)
        {
            RankScene rskScene = (RankScene)rankSceneList_rs[i];
            rskScene.toMove(sp);
        }
    }

    /// <summary>
    /// Calls reset on every scene in list order.
    /// </summary>
    void resRankSceneRot()
    {
        for (int i = 0; i < rankSceneList_rs.Count; i++)
        {
            RankScene rskScene = (RankScene)rankSceneList_rs[i];
            rskScene.reset();
        }
    }

    /// <summary>
    /// Searches by RankScene.id rather than by list position; returns null when none matches.
    /// </summary>
    RankScene getListRs(int id)
    {
        for (int i = 0; i < rankSceneList_rs.Count; i++)
        {
            RankScene rs = (RankScene)rankSceneList_rs[i];
            if (rs.id == id)
                return rs;
        }
        return null;
    }

    /// <summary>
    /// With the badge showing, StarsFunction opens directly; otherwise Mainmenu.isNolibao2Pay
    /// chooses between it and the star push UI. The badge is cleared either way.
    /// </summary>
    public void click_starsb(GameObject g)
    {
        if (!isCanClick_Buttons())
        {
            return;
        }

        if (new_starsb.activeSelf)
        {
            StarsFunction.instance.toShow();
        }
        else
        {
			if(Mainmenu.isNolibao2Pay()){
            StarsFunction.instance.toShow();
			}else{
            StarPushUi.instance.toShow();
			}
        }
        setNew_starsb(false);
    }

    /// <summary>
    /// Physics.gravity is global, so the -220 value stays in effect in the loaded jumpBox scene.
    /// </summary>
    public void teach_xiaoyouxi()
    {
        Android_Interface.instance.call_TD(802);
        Physics.gravity = new Vector3(0, -220f, 0);
        Application.LoadLevel("jumpBox");
    }

    public void click_xiaoyouxi(GameObject g)
    {
        if (!isCanClick_Buttons() || GameReady.instance.isShow()) {
            return;
        }
        Android_Interface.instance.call_TD(802);
        Physics.gravity = new Vector3(0, -220f, 0);
		Application.LoadLevel("jumpBox");
	}

    public void click_juese(GameObject g)
    {
        if (!isCanClick_Buttons() || GameReady.instance.isShow())
        {
            return;
        }
        
        jueseInfo.instance.toShow();
    }

    public void click_paihangbang(GameObject g)
    {
        if (!isCanClick_Buttons() || GameReady.instance.isShow())
        {
            return;
        }
        
        paihangbang.instance.toShow();
    }

	public void click_meirirenwu(GameObject g){
		if (!isCanClick_Buttons() || GameReady.instance.isShow()){
            return;
        }

		meirirenwu.instance.toShow();
	}

	public void click_ad_libao(GameObject g){
		if (!isCanClick_Buttons() || GameReady.instance.isShow()){
            return;
        }
		
		LiBao_AD.instance.toShow();
	}

	public void click_yifenqian(GameObject g){
		if (!isCanClick_Buttons() || GameReady.instance.isShow()){
            return;
        }
		
		MyNGUI.Instance.show1fenlibao();
	}

    public void click_libaob0(GameObject g)
    {
        if (!isCanClick())
        {
            return;
        }
    }

    void click_libaob1(GameObject g)
    {
        if (!isCanClick())
        {
            return;
        }
    }

    void click_libaob2(GameObject g)
    {
        if (!isCanClick())
        {
            return;
        }
    }

    /// <summary>
    /// Grants 200 gold once, shows a notice and persists the claimed flag as bool text.
    /// </summary>
    public void click_welfareb(GameObject g)
    {
        if (!isCanClick_Buttons())
        {
            return;
        }

        GameManager.addGold(200);
        addNotice(new string[] { "金币" }, new string[] { "+200" }, Vector3.zero);
        welfareb.SetActive(false);
        GameManager.isReceiveWelfare = true;
        PlayerPrefs.SetString("isReceiveWelfare", GameManager.isReceiveWelfare.ToString());
    }
	
	public void clickshopb(GameObject g){
		if (!isCanClick_Buttons()){
            return;
        }
		
		GameShop.instance.toShow();
	}
	
	void click_taskb(GameObject g){
	}
	
	public void click_taskb2(){
	}

	/// <summary>
	/// Clicking the placeholder instead of the locked button shows the lock info.
	/// </summary>
	void click_bg_huodong(GameObject g){
		if( isCanClick_Buttons() ){
			huodongLockInfo.instance.toShow();
		}
	}

    /// <summary>
    /// Clicking moves the static badge state from 1 to 2, so the badge is not shown again.
    /// </summary>
    public void click_huodongb(GameObject g)
    {
        if (isCanClick_Buttons())
        {
            if (isShow_newHuodongb==1)
            {
                new_huodongb.SetActive(false);
                isShow_newHuodongb = 2;

            }
            Huodong.instance.toShow();
        }
    }
	
	public void click_itemshopb(GameObject g){
		if (!isCanClick_Buttons()){
            return;
        }
		
		GameShop.instance.toShow();
	}
	
	/// <summary>
	/// Start activates one element at most; its index picks the TeachingBook page, from (3,2) up to
	/// (3,11). The button panel is then hidden.
	/// </summary>
	public void click_nextb(GameObject g){
		if (!isCanClick_Buttons()){
            return;
        }
		for(int i=0;i<nextb_ele.Length;i++){
			if(nextb_ele[i].activeSelf){
				switch(i){
				case 0:TeachingBook.instance.toShowOpen(3,2);break;
				case 1:TeachingBook.instance.toShowOpen(3,4);break;
				case 2:TeachingBook.instance.toShowOpen(3,6);break;
				case 3:TeachingBook.instance.toShowOpen(3,8);break;
				case 4:TeachingBook.instance.toShowOpen(3,10);break;
				case 5:TeachingBook.instance.toShowOpen(3,11);break;
				}
			}
		}
		setRsUiShow(false);
		BookbAni.instance.leaveAni();
	}
	
	void click_next_close(GameObject g){
	}
    public void click_Registrationb(GameObject g)
    {
        if (!isCanClick_Buttons())
        {
            return;
        }
        setNew_Registrationb(false);
        Registration.instance.toShow();
    }

	public void huodongbuy(){
	}
	
	public void click_huodong_buy(GameObject g){
	}
	
	public void updateHuodong(){
	}

	public void setItemUpbShow(){
		itemupb.SetActive(true);
		bg_itemupb.SetActive(false);
	}

    /// <summary>
    /// The first click after unlocking moves the state from 1 to 2, clears the label and persists
    /// it.
    /// </summary>
    public void clickitemupb(GameObject g)
    {
        if (!isCanClick_Buttons())
        {
            return;
        }
        if (GameManager.openFunctionSt[2] == 1)
        {
            GameManager.openFunctionSt[2] = 2;
            setNewItemupb("");
			PlayerPrefs.SetInt("openFunctionSt2",GameManager.openFunctionSt[2]);
        }
        Itemup.instance.toShow();
    }

    void clickachb(GameObject g)
    {
        if (!isCanClick())
        {
            return;
        }
        toClickAchb();
    }

    /// <summary>
    /// While the achievement UI reference is non-null both click gates return false.
    /// </summary>
    public void toClickAchb()
    {
        Transform trans = (Transform)GameObject.Instantiate(trans_ach);
        trans.parent = GameObject.Find("UI Root (2D)/Camera/Anchor").transform;
		trans.localPosition= new Vector3(0,0,0);
        achui = trans.GetComponent<Achievement2>();
    }
	
	/// <summary>
	/// False while any overlay, popup, effect, animation or entry is active.
	/// </summary>
	bool isCanClick(){
        if (Huodong.instance.isShow()
            || GameShop.instance.isShow()
            || Loading.instance.isShow()
		||TeachingBook.instance.isShow()
			||Taskinshop.instance.isShow()||Itemup.instance.isShow()
		||newTeaching.instance.isTeaching()
		||RankLockUi.instance.isShow()||achui!=null||fx!=null||isClicked||WinPushUi.instance.isShow()
		||Animationscripts.instance.isAni()||GameReady.instance.isShow()||StarsFunction.instance.isShow()||StarsFunctionTips.instance.isShow()
            || Registration.instance.isShow() || ExitBox.instance.isShow()
			||newFunctionOpenFX!=null||StarPushUi.instance.isShow()||CollectStars.instance.isShow()
			||isFastModeFXShow()
			||huodongLockInfo.instance.isShow()||jueseInfo.instance.isShow()||paihangbang.instance.isShow() || LiBao_AD.instance.isShow()){
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same conditions as isCanClick except GameReady; several handlers check GameReady themselves.
    /// </summary>
    bool isCanClick_Buttons()
    {
        if (Huodong.instance.isShow()
            || GameShop.instance.isShow()
            || Loading.instance.isShow()
        || TeachingBook.instance.isShow()
            || Taskinshop.instance.isShow() || Itemup.instance.isShow()
        || newTeaching.instance.isTeaching()
        || RankLockUi.instance.isShow() || achui != null || fx != null || isClicked || WinPushUi.instance.isShow()
        || Animationscripts.instance.isAni() || StarsFunction.instance.isShow() || StarsFunctionTips.instance.isShow()
            || Registration.instance.isShow() || ExitBox.instance.isShow()
            || newFunctionOpenFX != null || StarPushUi.instance.isShow() || CollectStars.instance.isShow()
           || isFastModeFXShow()
            || huodongLockInfo.instance.isShow() || jueseInfo.instance.isShow() || paihangbang.instance.isShow() || LiBao_AD.instance.isShow())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Values are written unpadded (e.g. 4:7) and before updateTiliTime runs, so the timer shows
    /// the previous frame's values.
    /// </summary>
    void updateUiLabel(){
		tilinum.text=""+GameManager.strength+"/"+GameManager.strengthMax;
		goldnum.text=""+GameManager.gold;
		tilitime.text=GameManager.tiliMin+":"+GameManager.tiliSec;
		setTiliNoShow();
		GameManager.updateTiliTime();
	}

    /// <summary>
    /// originalPoint takes the button's local x, so only the y/z distance counts. Dividing by the
    /// negative arcLength gives negative degrees, then 45 per scene index is subtracted, 35 is
    /// added and the result is capped at 0. Example: a distance of 1.436 in scene 2 gives -10 - 90
    /// + 35 = -65. In master mode the master button is used.
    /// </summary>
    float getRecommendedTempMoveX()
    {
        Rankbutton rb = (Rankbutton)rbList[RankData.rank];
        if (RankData.isMasterRank())
        {
            rb = (Rankbutton)rbmList[RankData.masterRank];
        }
        originalPoint.x = rb.transform.localPosition.x;
        
        return System.Math.Min(Vector3.Distance(originalPoint, rb.transform.localPosition) / arcLength - 45 * rb.rbInRsId + angleOffset, 0f);
    }
    /// <summary>
    /// Same calculation for the normal button at rank, with no master case.
    /// </summary>
    public float getRecommendedTempMoveX(int rank)
    {
        Rankbutton rb = (Rankbutton)rbList[rank];
        originalPoint.x = rb.transform.localPosition.x;

        return System.Math.Min(Vector3.Distance(originalPoint, rb.transform.localPosition) / arcLength - 45 * rb.rbInRsId + angleOffset, 0f);
    }

    /// <summary>
    /// Loads the animationscripts scene asynchronously.
    /// </summary>
    public void mainmenu(GameObject g)
    {
        if (!isCanClick_Buttons())
        {
            return;
        }

        Application.LoadLevelAsync("animationscripts");
    }

    /// <summary>
    /// Grants 100 gold once, hides the 1fen button and persists the text that Start checks against
    /// "True".
    /// </summary>
    public void click_fen1()
    {
        if (!isCanClick_Buttons())
        {
            return;
        }

        GameManager.addGold(100);

        GameManager.isReceive_1fen = true;
		starsb=GameObject.Find("UI Root (2D)/Camera/Anchor/Panel2/buttons/1fen");
        starsb.SetActive(false);
		PlayerPrefs.SetString("isReceive_1fen",GameManager.isReceive_1fen.ToString());
    }
}
