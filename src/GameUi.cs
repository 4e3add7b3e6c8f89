/*
 * Runs the in-game HUD of a Unity scene built with NGUI widgets. Start looks up every widget by a
 * fixed hierarchy path, wires the click handlers and shows or hides parts of the HUD for step,
 * boss, master or time mode. Update then refreshes score, gold, steps, item counts, the power bar
 * and timed effects each frame. Other scripts reach the class through the static instance and read
 * the public trigger flags that item clicks raise. Each click handler first calls isCanClick, and
 * two popups (buy and guide) are animated by UniversalScale objects that Update advances and
 * hides.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("MyGame/GameUi")]
public class GameUi : MonoBehaviour
{
    private UIPanel gameuiPanel, itemui;
    private UILabel stepsnum, ui_scorenum, rank, goldnum, bosstime;
    private TweenScale stepTS;
    private UISprite bossHpk, bossHpline, sprayk, sprayline;
    private GameObject itemb_fire, itemb_light, itemb_magic, itemb_time, pauseb, scorek, starbg, scoretext, goldk, turnui, item_clock, bosstimejg, goldaddb, starb, fastModeFx, itemupb, stepsk, nextJellyUi, bookb;
    /// <summary>
    /// Four labels, filled in the order iron ball, flame, magic, clock by updateItemNum; itemIcon
    /// below uses the same indices.
    /// </summary>
    private UILabel[] itemnum;
    private UILabel stepsk_name;
    /// <summary>
    /// Start sizes these arrays: star has three entries, warning four, wineff one. Code indexes
    /// them without a length check.
    /// </summary>
    private GameObject[] itemIcon, star, warning, wineff;
    private int maxpowerIndex;
    /// <summary>
    /// Set in Awake. If more than one GameUi exists, the last one to awake is the one stored.
    /// </summary>
    public static GameUi instance;
    [HideInInspector]
    public bool  isTriggerItem_fire, isTriggerItem_light, isTriggerItem_magic, isTriggerItem_time, isTriggerMaxPower;
    [HideInInspector]
    public int  bossTimer;
    private float comboTime = 1;
    private UISprite powerlinek, powerline;

    public Transform trans_fastModeLvFx;
    private UISprite fastModeTitle,fastModeTitleShow;
    private UILabel fastModeText;
    private GameObject fastModeUi,fast_fx_bg, Stv_ItemArrow;
    private UILabel numshow_label, upFastModeSpTime;
    /// <summary>
    /// Captured in initFastModeFX in time mode. toAddFastModeFX scales the show icon relative to
    /// fastModeTitle_scale_last.
    /// </summary>
    private Vector3 fastModeTitle_scale_last, fastModeTitle_scale_target, fastModeTitle_lastPos;
    /// <summary>
    /// Countdown in seconds for the current fastModeSt step. updateFastModeFX only runs the state
    /// machine while this is above zero.
    /// </summary>
    private float timeDelay_fastMode;
    /// <summary>
    /// fastModeSt is -1 when idle, 0 while waiting for the flash, 1 before the sprite swap and 2
    /// while finishing. fastModeFX_Lv is the last tier toAddFastModeFX saw.
    /// </summary>
    private int fastModeSt, fastModeFX_Lv;
    public Transform trans_itemPromptFX;
    /// <summary>
    /// Makes the gameplay item prompt check run for only one frame per level; see
    /// updateItemPrompt_Gaming.
    /// </summary>
    private bool isShowedItemPrompt = false;
    private GameObject itemPromptFX, itemPromptFX_clock;
    /// <summary>
    /// Static, so other classes can request the clock prompt by setting it to 1 or 3.
    /// updateItemPrompt_Gaming moves it to 2 or 4 once the prompt exists, and Start resets it to 0.
    /// </summary>
    public static int clockItemPromptMark = 0;
    /// <summary>
    /// Counts calls to the parameterless toDestoryItemPrompt. It is never reset, so once it reaches
    /// 3 every later call destroys the prompt.
    /// </summary>
    private int destroyItemPromptIndex = 0;

    /// <summary>
    /// Start makes the upgrade button active from rank 27, or when openFunctionSt[2] is at least 1.
    /// </summary>
    public bool isItemupbShow(){
         return itemupb.activeSelf;
    }
    
    public bool isBookbShow(){
         return bookb.activeSelf;
    }

    /// <summary>
    /// Must run after Start has looked up starbg, bossHpk, bossHpline, fastModeFx, ui_scorenum,
    /// scorek, scoretext, goldaddb, goldnum and goldk. In time mode it hides them, and without
    /// those lookups it would hit null references. Start calls it after the boss setup, so time
    /// mode also ends with the boss bar hidden.
    /// </summary>
    private void initFastModeFX(){
        fastModeUi = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/fastui");
        fastModeTitle = fastModeUi.transform.Find("icon").GetComponent<UISprite>();
        fastModeTitle.enabled = false;
        fastModeTitleShow = fastModeUi.transform.Find("iconshow").GetComponent<UISprite>();
        fastModeTitleShow.enabled = false;
        numshow_label = fastModeUi.transform.Find("text").GetComponent<UILabel>();
        upFastModeSpTime = fastModeUi.transform.Find("time").GetComponent<UILabel>();
        fastModeUi.SetActive(false);
        fast_fx_bg = transform.Find("fastmodeboombg").gameObject;
        fast_fx_bg.SetActive(false);
        // -1 means no tier animation is running. isFastModeFX_Show reports false in this state.
        fastModeSt = -1;

        if(RankData.instance.gamemode == RankData.GameMode.TimeMode){
            fastModeUi.SetActive(true);
            starbg.SetActive(false);
            bossHpk.enabled = false;
            bossHpline.enabled = false;
            // The background effect follows GameManager.effSwitch, so turning effects off keeps it
            // hidden.
            fastModeFx.SetActive(GameManager.effSwitch);
            ui_scorenum.enabled = false;
            scorek.SetActive(false);
            scoretext.SetActive(false);
            goldaddb.SetActive(false);
            goldnum.enabled = false;
            goldk.SetActive(false);
            // Saving the show icon's resting scale lets each tier animation start from zero and
            // grow relative to this base.
            fastModeTitle_scale_last = fastModeTitleShow.transform.localScale;
            fastModeTitle_lastPos = fastModeTitleShow.transform.localPosition;
            timeDelay_fastMode = 0f;
            fastModeTitle.enabled = true;
            fastModeTitle.spriteName = "青铜奖励";
        }

        // Starting at tier 0 means the first toAddFastModeFX call that sees tier 1 starts the
        // animation.
        fastModeFX_Lv = 0;
    }
    /// <summary>
    /// Called by Update every frame, even while the HUD panel is transparent. The label shows
    /// progress toward the next tier threshold: 5, 15, 30 or 50 for tiers 0 to 3. For example, tier
    /// 1 with ClearanceIndex 9 shows "9/15". Tier 4 leaves the threshold at 0, but it is reached
    /// only at 50 or more, where the fixed text replaces the fraction.
    /// </summary>
    private void updateFastModeFX(){
        if(fastModeUi.activeSelf){
            int nextAdd_clca = 0;  
            int flv = FastModeWin.instance.getFastWinLv();     
            switch(flv){
                case 0:nextAdd_clca = 5;   break;
                case 1:nextAdd_clca = 15;   break; 
                case 2:nextAdd_clca = 30;   break;  
                case 3:nextAdd_clca = 50;   break;
                case 4:   break;
            }                     
            if(JellysData.instance.ClearanceIndex >= 50){
                numshow_label.text = "达成!";
            }
            else{
                numshow_label.text = "" + JellysData.instance.ClearanceIndex +"/"+ nextAdd_clca; 
            }        
            if(timeDelay_fastMode > 0){
                timeDelay_fastMode -= Time.deltaTime;
                switch(fastModeSt){
                    case 0: //等待发射闪光时刻
                        if(timeDelay_fastMode <= 0){
                            JellysData.instance.cleanLineJellys(13);
                            fast_fx_bg.SetActive(false);
                            fastModeSt = 1;
                            timeDelay_fastMode = 1f;
                        }
                        break;
                    case 1: //替换图片时刻
                        if(timeDelay_fastMode <= 0){
                            fastModeTitleShow.enabled = false;
                            // The persistent title is picked from tiers 0 to 3 here. Tier 4 leaves
                            // whatever sprite it already has.
                            switch(flv){
                                case 0: fastModeTitle.spriteName = "青铜奖励";  break;
                                case 1: fastModeTitle.spriteName = "白银奖励";  break;
                                case 2: fastModeTitle.spriteName = "黄金奖励";  break;
                                case 3: fastModeTitle.spriteName = "钻石奖励";  break;
                            }
                            JellysData.instance.upTimeModeMoveSpeed();
                            timeDelay_fastMode = 1.5f;
                            fastModeSt = 2;
                        }
                        break;
                     case 2: //结束
                        if(timeDelay_fastMode <= 0){                            
                            fastModeSt = -1;
                        }
                        break;
                }
            }
        }
    }
    public void toShowFastGetNum(){
        if(!fastModeUi.activeSelf){
            return;
        }
    }
    /// <summary>
    /// Starts the tier animation whenever the tier differs from the last one seen, whether it went
    /// up or down. The show icon is reset to zero scale at the local origin, the camera shakes, two
    /// scale tweens grow the icon toward 2.5x and then 1.5x its saved scale, and an effect prefab
    /// spawns at a fixed world position. fastModeFX_Lv is updated on every call, so a tier fires
    /// the animation only once.
    /// </summary>
    public void toAddFastModeFX(){
        if(!fastModeUi.activeSelf){
            return;
        }
        int nlv = FastModeWin.instance.getFastWinLv();
        if(fastModeFX_Lv != nlv){
            fastModeTitleShow.enabled = true;
            fast_fx_bg.SetActive(true);
            timeDelay_fastMode = 1f;
            fastModeSt = 0;
            fastModeTitleShow.gameObject.transform.localScale = new Vector3(0,0,0);
            fastModeTitleShow.transform.localPosition = Vector3.zero;
            MainCamera.instance.toShake(0.3f,1, 0.3f);
            iTween.scaleTo(fastModeTitleShow.gameObject,0.3f,1f,fastModeTitle_scale_last*2.5f);
            iTween.scaleTo(fastModeTitleShow.gameObject,0.3f,1.3f,fastModeTitle_scale_last*1.5f);
            Instantiate(trans_fastModeLvFx,new Vector3(0,4.02f,3),Quaternion.identity); 
            switch(nlv){
                case 1: fastModeTitleShow.spriteName = "青铜奖励";  break;
                case 2: fastModeTitleShow.spriteName = "白银奖励";  break;
                case 3: fastModeTitleShow.spriteName = "黄金奖励";  break;
                case 4: fastModeTitleShow.spriteName = "钻石奖励";  break;
            }
        }
        fastModeFX_Lv = nlv;
    }
    /// <summary>
    /// True from the moment toAddFastModeFX starts the sequence until state 2 finishes.
    /// </summary>
    public bool isFastModeFX_Show(){
         return fastModeSt == -1 ? false : true;
    }
    /// <summary>
    /// Called from Update only while the HUD is visible. isShowedItemPrompt is set whether or not
    /// the step and line thresholds match, so the thresholds are tested on just one frame: the
    /// first one where a prompt record exists and the game is not won. The clock prompt section
    /// below is checked every frame.
    /// </summary>
    private void updateItemPrompt_Gaming(){
        if(!isShowedItemPrompt){
            RankData.ItemPrompt ip = RankData.getItemPrompt_Gaming();
            if(ip != null && !GameManager.instance.isGameWin){
                // Both must hold: remaining steps at or below ip.lastSteps, and getLastLinesJelly
                // at or below ip.line.
                if(JellysData.instance.gameSteps <= ip.lastSteps &&  JellysData.instance.getLastLinesJelly() <= ip.line)
                {
                    // The prompt is parented beside the gameui panel. Its x positions match the
                    // item slot arrows in toSelectStvItem cases 1 to 3.
                    Transform t = (Transform)Instantiate(trans_itemPromptFX);
                    itemPromptFX = t.gameObject;
                    t.parent = gameuiPanel.transform.parent;
                    t.localScale = new Vector3(1,1,1);
                    switch(ip.type){
                        case RankData.ItemPromptType.n_destroy : t.localPosition = new Vector3(-284,-351); break;
                        case RankData.ItemPromptType.n_fire : t.localPosition = new Vector3(-147,-351); break;
                        case RankData.ItemPromptType.n_grape : t.localPosition = new Vector3(145,-351); break;
                    }                
                }
                isShowedItemPrompt = true;
            }
        }

       // The clock prompt applies only to ranks 9 to 39 outside master ranks, and only while no
       // clock prompt object exists.
       if( itemPromptFX_clock == null && RankData.rank < 40 
                && RankData.rank >= 9 && !RankData.isMasterRank()){
            if(clockItemPromptMark == 1 || clockItemPromptMark == 3){              
                Transform tk = (Transform)Instantiate(trans_itemPromptFX);               
                tk.parent = gameuiPanel.transform.parent;
                tk.localScale = new Vector3(1,1,1);
                tk.localPosition = new Vector3(282,-351);
                itemPromptFX_clock = tk.gameObject;
                
                // Moving the mark from 1 to 2, or from 3 to 4, stops the prompt from respawning
                // after it is destroyed. Another request needs the mark set back to 1 or 3.
                if(clockItemPromptMark == 1){
                    clockItemPromptMark = 2;
                }
                else if(clockItemPromptMark == 3){
                    clockItemPromptMark = 4;
                }
            }
       }
    }
    /// <summary>
    /// Destroys the gameplay prompt only when the caller's item type matches the current prompt
    /// record. A null record or a different type leaves it in place.
    /// </summary>
    public void toDestoryItemPrompt(RankData.ItemPromptType type){
        RankData.ItemPrompt ip = RankData.getItemPrompt_Gaming();
        if(ip == null){
            return;
        }
        if(ip.type == type){
            if(itemPromptFX != null){
                Destroy(itemPromptFX);
            }
        }
    }
    public void toDestoryItemPrompt_Clock(){
        if(itemPromptFX_clock != null){
            Destroy(itemPromptFX_clock);
        }
    }
    /// <summary>
    /// The clock prompt is destroyed on the first call. The gameplay prompt survives the first two
    /// calls made while it exists and is destroyed from the third on. For example, calls 1 and 2
    /// leave it and call 3 removes it.
    /// </summary>
    public void toDestoryItemPrompt(){
        if(itemPromptFX != null){
            destroyItemPromptIndex++;
            if(destroyItemPromptIndex >= 3){
                Destroy(itemPromptFX);
            }
        }
        if(itemPromptFX_clock != null){
            Destroy(itemPromptFX_clock);
        }
    }

	/// <summary>
	/// Layer masks that updateItem uses for its mouse raycasts, one per pushable item.
	/// </summary>
	public LayerMask layer_flame,layer_lb,layer_magic,layer_thirdbu;

    public Transform winMonster;

    public Transform trans_achfx;
    public Transform trans_wonderful, trans_wonderful_fx;
    private Gamingusetext gt_wonderful, gt_wonderful_score;
    public Color[] itemusecolor;
    private AudioSource m_audio;

    private GameObject[] stv_teaching;

    public Transform trans_star_fx;

    /// <summary>
    /// Spawns floating text at pos. If the previous text shows the same string, it and its score
    /// text are destroyed first, so repeated events replace each other instead of stacking. A
    /// destroyed Gamingusetext compares equal to null under Unity's rules, which skips that step
    /// once the old text is gone.
    /// </summary>
    public void addFX_Wonderful(int score,string name,Vector3 pos){        
        if(gt_wonderful != null && name.CompareTo(gt_wonderful.s_text) == 0)
        {
            Destroy(gt_wonderful.gameObject);
            if(gt_wonderful_score != null){
                Destroy(gt_wonderful_score.gameObject);
            }
        }
        Transform t = (Transform)Instantiate(trans_wonderful);
        Vector3 tp = new Vector3(0,1,0);
        // Four specific names are shifted by 2 along x or z so they do not overlap. For example,
        // pos (1,0,3) with the third name gives (-1,1,3), while any other name gets (1,1,3).
        if(name.CompareTo("远程弹射") == 0){
            tp = new Vector3(0,1,-2);
        }        
        else if(name.CompareTo("多重弹射") == 0){
            tp = new Vector3(0,1,2);
        }
        else if(name.CompareTo("大量消除") == 0){
            tp = new Vector3(-2,1,0);
        }
        else if(name.CompareTo("大量掉落") == 0){
            tp = new Vector3(2,1,0);
        }
        t.position = pos + tp;
        gt_wonderful = t.GetComponent<Gamingusetext>();
        gt_wonderful.showText(name,0.06f);
        // A score of zero or less spawns no score text. gt_wonderful_score then still refers to
        // the earlier score object, if any.
        if(score > 0){
            t = (Transform)Instantiate(trans_wonderful);
            t.position = gt_wonderful.transform.position + new Vector3(0,0,0.6f);
            gt_wonderful_score = t.GetComponent<Gamingusetext>();
            gt_wonderful_score.showText("+"+score,0.03f);
        }
    }

    private void updateFX_Wonderful(){
    }

    /// <summary>
    /// Shows only panel id and hides the other. An id outside 0 to 1 hides both.
    /// </summary>
    public void setStv_teaching(int id){
        for(int i = 0; i < stv_teaching.Length; i++){
            if(i == id){
                stv_teaching[i].SetActive(true);
            }
            else{
                stv_teaching[i].SetActive(false);                
            }
        }
    }

    /// <summary>
    /// Setting the instance in Awake lets other scripts use it in their own Start, before this
    /// Start has run.
    /// </summary>
    void Awake()
    {
        instance = this;
    }
    public Color[] comboColor;
    public Color combooutline;
    /// <summary>
    /// GameObject.Find returns only active objects, so each child is looked up while its parent is
    /// still active. guide and buy are deactivated only after all their children are found, and
    /// moving those SetActive calls earlier would make the child lookups return null.
    /// </summary>
    void Start()
    {
        m_audio = audio;

        //teaching
        stv_teaching = new GameObject[2];
        for(int i = 0 ; i < stv_teaching.Length; i++){
            stv_teaching[i] = GameObject.Find("UI Root (2D)/Camera/Anchor/stv_teaching/panel"+i);
            stv_teaching[i].SetActive(false);
        }
        // On smart TV builds the first teaching panel stays visible from the start.
        if(GameManager.isSmartTV){
            stv_teaching[0].SetActive(true);
        }

        bookb = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/bookb");
        UIEventListener.Get(bookb).onClick = click_bookb;
        bookb.SetActive(false);

        gameuiPanel = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui").GetComponent<UIPanel>();
        ui_scorenum = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/score").GetComponent<UILabel>();
        itemui = GameObject.Find("UI Root (2D)/Camera/Anchor/ItemBar").GetComponent<UIPanel>();
        scorek = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/scorek");
        scoretext = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/scoretext");
        goldk = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/goldbgk");
        turnui = GameObject.Find ("UI Root (2D)/Camera/Anchor/gameui/turnui");

        Stv_ItemArrow = GameObject.Find ("UI Root (2D)/Camera/Anchor/gameui/Stv_ItemArrow");
        Stv_ItemArrow.SetActive(false);

        guide = GameObject.Find("UI Root (2D)/Camera/Anchor/guide");
        guide_flame = GameObject.Find("UI Root (2D)/Camera/Anchor/guide/flame");
        guide_lb = GameObject.Find("UI Root (2D)/Camera/Anchor/guide/lb");
        guide_magic = GameObject.Find("UI Root (2D)/Camera/Anchor/guide/magic");
        guide_gun = GameObject.Find("UI Root (2D)/Camera/Anchor/guide/gun");
        guide_close = GameObject.Find("UI Root (2D)/Camera/Anchor/guide/close");
        UIEventListener.Get(guide_close).onClick = click_close;
        guide_update = GameObject.Find("UI Root (2D)/Camera/Anchor/guide/update");
        UIEventListener.Get(guide_update).onClick = click_update;
        guide_updateall = GameObject.Find("UI Root (2D)/Camera/Anchor/guide/updateAll");
        UIEventListener.Get(guide_updateall).onClick = click_updateall;

        buy = GameObject.Find("UI Root (2D)/Camera/Anchor/buy");
        buy_clock = GameObject.Find("UI Root (2D)/Camera/Anchor/buy/clock");
        buy_flame = GameObject.Find("UI Root (2D)/Camera/Anchor/buy/flame");
        buy_lb = GameObject.Find("UI Root (2D)/Camera/Anchor/buy/lb");
        buy_magic = GameObject.Find("UI Root (2D)/Camera/Anchor/buy/magic");
        buy_close = GameObject.Find("UI Root (2D)/Camera/Anchor/buy/close");
        UIEventListener.Get(buy_close).onClick = click_close;
        buy_buy = GameObject.Find("UI Root (2D)/Camera/Anchor/buy/buy");
        UIEventListener.Get(buy_buy).onClick = click_buy;

        guide.SetActive(false);
        buy.SetActive(false);

        // The power bar starts empty, and updatePowerLine eases it toward the real value.
        powerline = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/Sprite (聚气条480)").GetComponent<UISprite>();
        powerline.fillAmount = 0f;
        powerlinek = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/Sprite (聚气框480)").GetComponent<UISprite>();
        goldnum = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/gold").GetComponent<UILabel>();
        pauseb = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/pause");
        UIEventListener.Get(pauseb).onClick = pauseb_click;
        goldaddb = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/goldaddb");
        UIEventListener.Get(goldaddb).onClick = goldaddb_click;
        tempscore = 0;

        bosstime = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/bosstime").GetComponent<UILabel>();
        bosstime.enabled = false;
        bossHpk = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/Sprite (boss-血条框)").GetComponent<UISprite>();
        bossHpk.enabled = false;
        bossHpline = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/Sprite (boss-血条)").GetComponent<UISprite>();
        bossHpline.enabled = false;
        sprayk = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/Sprite (水量框子)").GetComponent<UISprite>();
        sprayk.enabled = false;
        sprayline = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/Sprite (水量条)").GetComponent<UISprite>();
        sprayline.enabled = false; 

        stepsk = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/stepsk");
        stepsk.SetActive(true);
        stepsk_name = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/name").GetComponent<UILabel>();
        stepsk_name.text = "布丁";
        stepsk.SetActive(true);

        
        stepsnum = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/steps").GetComponent<UILabel>();
        stepsnum.gameObject.SetActive(true);
        
        // The initial step count comes from the level table for the current rank id. updateUiSteps
        // overwrites it with the live count each frame.
        stepsnum.text = "" + RankData.instance.m_关卡数[RankData.getRankID()].step_步数;
        stepTS = stepsnum.gameObject.GetComponent<TweenScale>();
        // The pulse tween stays off until updateUiSteps sees 5 steps or fewer.
        stepTS.enabled = false;

        nextJellyUi = transform.Find("nextJellyUi").gameObject;
        //boss
        for (int i = 0; i < GameManager.bossrankid.Length; i++)
        {
            // On a boss rank the step counter becomes a countdown loaded from the level table, and
            // the boss bar and timer label appear. stepsk itself stays active.
            if (RankData.getRankID() == GameManager.bossrankid[i])
            {
                stepsk_name.text = "时间";
                bosstime.enabled = true;
                bossHpk.enabled = true;
                bossHpline.enabled = true;
                bossTimer = RankData.instance.m_关卡数[RankData.getRankID()].bosstime;
                bosstime.text = "" + bossTimer;
                stepsnum.gameObject.SetActive(false);
            }
        }
        // Time mode undoes the boss setup and hides the steps frame. Because updateUiSteps checks
        // stepsk.activeSelf, steps are then never refreshed.
        if (RankData.instance.gamemode == RankData.GameMode.TimeMode)
        {
            stepsk_name.text = "时间";
            stepsk_name.enabled = false;
            stepsk.SetActive(false);
            bosstime.enabled = false ;
            bossHpk.enabled = false;
            bossHpline.enabled = false;
            stepsnum.gameObject.SetActive(false);
        }
        // Urgency indicator. updateBossTime, resBossTime and addBossTime show it when the boss
        // timer is between 1 and 12.
        bosstimejg = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/Panel/bosstimejg").gameObject;
        bosstimejg.SetActive(false);
        warning = new GameObject[4];
        for (int i = 0; i < warning.Length; i++)
        {
            // Warning objects are named from 1 up to 4, while wineff below is numbered from 0.
            warning[i] = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/warning" + (i + 1));
            warning[i].SetActive(false);
        }
        wineff = new GameObject[1];
        for (int i = 0; i < wineff.Length; i++)
        {
            wineff[i] = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/wineff" + (i));
            wineff[i].SetActive(false);
        }
        // Button objects map to items as itemb0 light, itemb1 fire, itemb2 magic and itemb3 time
        // clock.
        itemb_light = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/itemb0");
        UIEventListener.Get(itemb_light).onClick = click_itemb0;
        itemb_fire = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/itemb1");
        UIEventListener.Get(itemb_fire).onClick = click_itemb1;
        itemb_magic = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/itemb2");
        UIEventListener.Get(itemb_magic).onClick = click_itemb2;
        itemb_time = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/itemb3");
        UIEventListener.Get(itemb_time).onClick = click_itemb3;
        item_clock = transform.Find("Item_3").gameObject;
        itemnum = new UILabel[4];
        itemIcon = new GameObject[4];
        for (int i = 0; i < itemnum.Length; i++)
        {
            itemIcon[i] = GameObject.Find("UI Root (2D)/Camera/Anchor/ItemBar/icon"+i).gameObject;
            itemnum[i] = GameObject.Find("UI Root (2D)/Camera/Anchor/ItemBar/itemnum" + i).GetComponent<UILabel>();
        }
        starbg = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/starbg");
        star = new GameObject[3];
        for (int i = 0; i < star.Length; i++)
        {
            star[i] = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/star" + i);
            star[i].SetActive(false);
        }
        starb = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/starb");
        UIEventListener.Get(starb).onClick = click_starb;

        fastModeFx = transform.Find("FastModeFX").gameObject;
        fastModeFx.SetActive(false);

        // Only step mode changes the power bar here. It is visible when the level has a star level
        // above 0 and a stars function has been selected.
        switch(RankData.instance.gamemode){
            case RankData.GameMode.BossMode:  break;
            case RankData.GameMode.TimeMode:  break;
            case RankData.GameMode.StepMode:
                if(GameManager.rankStarLv > 0 && StarsFunction.starsFunctionSelectIndex != -1){
                    powerlinek.enabled = true;
                    powerline.enabled = true;
                }
                else{
                    powerlinek.enabled = false;
                    powerline.enabled = false;
                }
                break;
        }

        updateFastModeRate(0);
        

        itemupb = GameObject.Find("UI Root (2D)/Camera/Anchor/gameui/itemupb");
        UIEventListener.Get(itemupb).onClick = itemupb_click;
        itemupb.SetActive(false);
        if(RankData.rank >= 27 ||
            GameManager.openFunctionSt[2] >= 1){
            itemupb.SetActive(true);
        }

        updatecrank(0);
        initFastModeFX();
        // The static mark is reset so a clock prompt request from an earlier level does not carry
        // over.
        clockItemPromptMark = 0;
        // Master ranks (masterRank 0 or above) and time mode hide the whole item UI.
        if(RankData.masterRank >= 0
            || RankData.instance.gamemode == RankData.GameMode.TimeMode){
            setItemUiNoShow();
        }
        bool showad = false;
        // An ad may show when the next rank number is in this list, for example rank 4 because 4+1
        // is 5, and only if getShowType_AD(1,3) is positive.
        int[] yspid = new int[]{5 , 12 , 19 , 30 , 41 ,50 ,59 ,65 ,80 , 89  , 98};
        for(int i = 0; i < yspid.Length; i++){
            if(RankData.rank+1 == yspid[i]){
                showad = true;
            }
        }
        if(Android_Interface.instance.getShowType_AD(1,3) > 0 && showad){
            Android_Interface.instance.showAD();
        }
    }
    /// <summary>
    /// Moves the selection arrow for smart TV input. Cases 1 to 4 point at the bottom item slots,
    /// and 5 and 6 sit near the top and are turned 180 degrees. Any other index leaves the arrow
    /// where it is.
    /// </summary>
    public void toSelectStvItem(int index){
        switch (index) {
            case 1:                
                Stv_ItemArrow.transform.localPosition = new Vector3(-284,-351);
                Stv_ItemArrow.transform.localEulerAngles = Vector3.zero;
                break;
            case 2:
                Stv_ItemArrow.transform.localPosition = new Vector3(-147,-351);
                Stv_ItemArrow.transform.localEulerAngles = Vector3.zero;
                break;
            case 3:
                Stv_ItemArrow.transform.localPosition = new Vector3(145,-351);
                Stv_ItemArrow.transform.localEulerAngles = Vector3.zero;
                break;
            case 4:
                Stv_ItemArrow.transform.localPosition = new Vector3(282,-351);
                Stv_ItemArrow.transform.localEulerAngles = Vector3.zero;
                break;
            case 5:
                Stv_ItemArrow.transform.localPosition = new Vector3(-297,325);
                Stv_ItemArrow.transform.localEulerAngles = new Vector3(0,0,180);
                break;
            case 6:
                Stv_ItemArrow.transform.localPosition = new Vector3(306,312);
                Stv_ItemArrow.transform.localEulerAngles = new Vector3(0,0,180);
                break;
        }
    }
    public void setShowSelectStvItem(bool isb){
        Stv_ItemArrow.SetActive (isb);
    }
    /// <summary>
    /// The light, fire and magic buttons only raise their trigger flags for other code to act on.
    /// The clock button calls GameManager directly.
    /// </summary>
    public void click_itemb0(GameObject g)
    {
        if (isCanClick())
        {
            isTriggerItem_light = true;
        }
    }
    public void click_itemb1(GameObject g)
    {
        if (isCanClick())
        {
            isTriggerItem_fire = true;
        }
    }
    public void click_itemb2(GameObject g)
    {
        if (isCanClick())
        {
            isTriggerItem_magic = true;
        }
    }
    public void click_itemb3(GameObject g)
    {
        if (isCanClick())
        {
            GameManager.instance.toStartTimeClock();
        }
    }
    public void click_bookb(GameObject g)
    {
        if (isCanClick())
        {  
            TeachingBook.instance.toShowOpen(); 
        }
    }
    /// <summary>
    /// Update calls this on every visible frame with RankData.rank. Once the book button is active
    /// it returns at once, so the search stops. Otherwise it scans the jagged teachingOpenID table
    /// and takes the icon from the iconName entry at the same [i][j] position; a later match in the
    /// same scan overwrites the icon.
    /// </summary>
    public void setBookbIcon(int rankid){        
        if(bookb.activeSelf){
            return;
        }
        if(TeachingBook.teachingOpenID != null){
            for(int i = 0 ; i < TeachingBook.teachingOpenID.Length; i++){
                for (int j = 0; j < TeachingBook.teachingOpenID[i].Length; j++)                
                {
                    if (rankid == TeachingBook.teachingOpenID[i][j])
                    {                    
                        bookb.SetActive(true);
                        UISprite s = bookb.transform.Find("icon").GetComponent<UISprite>();
                        s.spriteName = TeachingBook.iconName[i][j];
                    }
                }
            }
        }
    }

    public void setFastModeFX_Speed(float sp){
        ParticleSystem ps = fastModeFx.GetComponent<ParticleSystem>();
        // Adds to the current speed, so repeated calls build up.
        ps.startSpeed += sp;
    }

    public void updateItemAni(bool isWinGame)
    {
    }

    /// <summary>
    /// Assumes getStarNum returns 0 to 3, since star has three entries. Stars past the count are
    /// hidden. The effect spawns only for a star that was inactive, so going from 1 to 2 stars
    /// spawns one effect at star[1].
    /// </summary>
    public void updateUiC_StarNum(){
        int sNum = RankData.getStarNum();
        for(int i = sNum ; i < star.Length; i++){
            star[i].SetActive(false);
        }
        for(int i = 0; i < sNum; i++){
            if(!star[i].activeSelf){
                Transform t = (Transform)Instantiate(trans_star_fx);
                t.position = star[i].transform.position;
            }
            star[i].SetActive(true);  
        }
    }

    public void updateFastModeRate(int index){   
    }

    public void updatecrank(int index)
    {
    }

    public void setMaskShow(bool isb){
        fast_fx_bg.SetActive(isb);
    }

    /// <summary>
    /// Runs every frame from Update while the steps frame is active. The text always updates, but
    /// once isWinShootJelly is true the warning state stops changing. stepTS.enabled marks the
    /// low-steps state, so warnings fire only on the crossing: going from 6 to 5 starts the pulse
    /// and warning, and rising back above 5 clears them.
    /// </summary>
    public void updateUiSteps(){
        if(stepsk.activeSelf){
            stepsnum.text = "" + JellysData.instance.gameSteps;
            if(GameManager.instance.isWinShootJelly()){
                return;
            }       
            if (JellysData.instance.gameSteps <= 5)
            {
                if (!stepTS.enabled)
                {
                    stepTS.enabled = true;
                    switch (RankData.instance.gamemode)
                    {
                        case RankData.GameMode.StepMode:
                        case RankData.GameMode.MasterMode:
                            toWarning();
                            break;
                    }
                }
            }
            else
            {
                if (stepTS.enabled)
                {
                    stepTS.enabled = false;
                    // Restores the label's resting scale, since the tween may stop mid-pulse.
                    stepsnum.transform.localScale = new Vector3(40, 40, 0);
                    switch (RankData.instance.gamemode)
                    {
                        case RankData.GameMode.StepMode:
                        case RankData.GameMode.MasterMode:
                            leaveWarning();
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs only while the item bar is fully opaque. For each item, an owned count above zero shows
    /// "x" plus the count in the first color and hides the coin icon. Otherwise it shows the gold
    /// price from itemusegold in the second color with the icon. For example, 3 flame items read
    /// "x3".
    /// </summary>
    private void updateItemNum()
    {
        if ( itemui.alpha == 1)
        {
            if (GameManager.itemnum_lb > 0)
            {
                itemnum[0].color = itemusecolor[0];
                itemnum[0].text = "x" + GameManager.itemnum_lb;
                itemIcon[0].SetActive(false);
            }
            else
            {
                itemnum[0].color = itemusecolor[1];
                itemnum[0].text = "" + GameManager.itemusegold[0];
                itemIcon[0].SetActive(true);
            }
            if (GameManager.itemnum_flame > 0)
            {
                itemnum[1].color = itemusecolor[0];
                itemnum[1].text = "x" + GameManager.itemnum_flame;
                itemIcon[1].SetActive(false);
            }
            else
            {
                itemnum[1].color = itemusecolor[1];
                itemnum[1].text = "" + GameManager.itemusegold[1];
                itemIcon[1].SetActive(true);
            }
            if (GameManager.itemnum_magic > 0)
            {
                itemIcon[2].SetActive(false);
                itemnum[2].color = itemusecolor[0];
                itemnum[2].text = "x" + GameManager.itemnum_magic;
            }
            else
            {
                itemIcon[2].SetActive(true);
                itemnum[2].color = itemusecolor[1];
                itemnum[2].text = "" + GameManager.itemusegold[2];
            }
            if (GameManager.timeclocknum > 0)
            {
                itemIcon[3].SetActive(false);
                itemnum[3].color = itemusecolor[0];
                itemnum[3].text = "x" + GameManager.timeclocknum;
            }
            else
            {
                itemnum[3].color = itemusecolor[1];
                itemnum[3].text = "" + GameManager.itemusegold[3];
                itemIcon[3].SetActive(true);
            }
        }        
    }
    public Transform trans_notice;
    /// <summary>
    /// Pending achievement popups. The count staggers each new popup's start delay.
    /// </summary>
    System.Collections.ArrayList achlist = new System.Collections.ArrayList();
    
    /// <summary>
    /// Skipped once the game is won. The popup is placed under the gameui panel at y 400 with a
    /// delay of count times 1.6 s, so with two popups already pending the new one waits 3.2 s.
    /// </summary>
    public void addAchFX(string iconname, string achname){
        if(GameManager.instance.isGameWin){
            return;
        }
        Transform t = (Transform)Instantiate(trans_achfx);
        t.parent = gameuiPanel.transform;
        t.localPosition = new Vector3(0,400,0);
        UILabel ul = t.Find("achname").GetComponent<UILabel>();
        ul.text = achname;
        Achfx af = t.GetComponent<Achfx>();
        af.toShow(achlist.Count * 1.6f);
        achlist.Add(af);
    }
    /// <summary>
    /// An Achfx that has destroyed itself compares equal to null and is removed. This shrinks the
    /// count addAchFX uses for delays.
    /// </summary>
    private void updateAchFX(){
        for(int i = 0; i < achlist.Count; i++){
            Achfx af = (Achfx)achlist[i];
            if(af == null){
                achlist.Remove(af);
            }
        }
    }
	/// <summary>
	/// warning[0]'s active state stands for the whole group, so the sound from warning[0]'s
	/// AudioSource plays only when the warnings turn on.
	/// </summary>
	public void toWarning(){
        if(!warning[0].activeSelf){
            for(int i = 0 ; i < warning.Length; i++){
                warning[i].SetActive(true);
            }
            warning[0].audio.Play();
        }
	}
	public void leaveWarning(){
        if(warning[0].activeSelf){
            for(int i = 0 ; i < warning.Length; i++){
                warning[i].SetActive(false);
            }
        }
	}
	
	/// <summary>
	/// Runs once per showing, keyed on wineff[0]. It plays the character animation "hh3", and on
	/// rank 0 also calls Android_Interface.call_TD with 107.
	/// </summary>
	public void toShowWinEff(){
        if(!wineff[0].activeSelf){
            for(int i = 0 ; i < wineff.Length; i++){
              wineff[i].SetActive(true);
            }
            changjing_juese.instance.showAnimation("hh3");
            if(RankData.rank == 0){
                Android_Interface.instance.call_TD(107);
            }
        }
	}
    public void leaveWinEff()
    {
        if (wineff[0].activeSelf)
        {
            for (int i = 0; i < wineff.Length; i++)
            {
                wineff[i].SetActive(false);
            }
        }
    }
    public void itemupb_click(GameObject g){
        if(isCanClick()){
            Itemup.instance.toShow ();
        }
    }
    private void goldaddb_click(GameObject g){
        if(isCanClick()){
            GameShop.instance.toShow();
        }
    }
    /// <summary>
    /// Before the pause panel opens, an ad may show if getShowType_AD(1,2) is positive.
    /// </summary>
    public void pauseb_click(GameObject g)
    {
        if (isCanClick())
        {
            if(Android_Interface.instance.getShowType_AD(1,2) > 0){
                Android_Interface.instance.showAD();
            }
            GamePause.instance.toShow();
        }
    }
    /// <summary>
    /// Every condition must hold, or the click is ignored: no overlay panel may be showing,
    /// teaching and loading must be off, the game-begin sequence must be over, the game must not be
    /// won, and isLocked (this class's buy and guide popups) must be false. Update also uses it for
    /// the Escape key.
    /// </summary>
    public bool isCanClick(){
        if(    (!GamePause.instance.isPause())
            && (!newTeaching.instance.isTeaching())
            && (!Loading.instance.isShow())
            && (!Taskinshop.instance.isShow())
            && (!Itemup.instance.isShow())
            && (!GameShop.instance.isShow()) 
            && (!isLocked())
            && (!WinInterface.instance.isShow())
            && (!loseInterface.instance.isShow())
            && (!fuhuoInterface.instance.isShow())
            && (GameBegin.instance.isOver())
            && (!GameManager.instance.isGameWin)
            && (!StarExplanation.instance.isShow())
            && (!TeachingBook.instance.isShow())
            && (!skillPanel.instance.isShow())){
            return true;
        }
        return false;
    }
    /// <summary>
    /// Counts down one second between boss timer ticks.
    /// </summary>
    private float tempBossTimer = 1f;
    /// <summary>
    /// MoveTowards lowers the accumulator by deltaTime and clamps it at exactly 0, so a tick
    /// happens about once per second and leftover frame time is dropped. Each tick lowers the timer
    /// by one. Reaching exactly 12 shows the urgency indicator and notifies Sence. While the timer
    /// stays at 0, every tick calls fuhuoInterface.toShow(1) again.
    /// </summary>
    public void updateBossTime()
    {
        if (!bosstime.enabled)
        {
            return;
        }
        tempBossTimer = Mathf.MoveTowards(tempBossTimer, 0f, Time.deltaTime);
        if (tempBossTimer == 0)
        {
            tempBossTimer = 1f;
            if (bossTimer > 0)
            {
                bossTimer--;
                // Only the step from 13 to 12 triggers this, so adding time above 12 and counting
                // down again fires it once more.
                if(bossTimer == 12){
                    bosstimejg.SetActive(true);
                    Sence.instance.changeBossHurryUp();
                }
            }
            else
            {
                fuhuoInterface.instance.toShow(1);
            }
        }
        bosstime.text = "" + bossTimer;
    }
    /// <summary>
    /// Sets the timer and matches the indicator to it. For example, 10 shows it, while 0 or 20
    /// hides it.
    /// </summary>
    public void resBossTime(int time){
        bossTimer = time;
        if (bossTimer > 12 || bossTimer == 0)
        {
            bosstimejg.SetActive(false);
        }
        else
        {
            bosstimejg.SetActive(true);
        }
    }
    /// <summary>
    /// Adds time without updating the urgency indicator, unlike addBossTime.
    /// </summary>
    public void addBossTime2(int time){
        bossTimer+=time;
    }
    /// <summary>
    /// For example, 8 plus 5 gives 13, which hides the indicator, while 3 plus 5 gives 8, which
    /// keeps it shown.
    /// </summary>
    public void addBossTime(int time)
    {
        bossTimer += time;
        if (bossTimer > 12 || bossTimer == 0)
        {
            bosstimejg.SetActive(false);
        }
        else
        {
            bosstimejg.SetActive(true);
        }
    }

    /// <summary>
    /// Returns -1 when the boss timer label is disabled, which is the case on non-boss levels and
    /// in time mode.
    /// </summary>
    public int getBossTime(){
        if (!bosstime.enabled)
        {
            return -1;
        }
        return bossTimer;
    }
    /// <summary>
    /// Does not check whether this is a boss level. Where bossTimer was never loaded it is 0, and
    /// this returns true.
    /// </summary>
    public bool isBossTimeOver()
    {
        return bossTimer == 0;
    }
    public void setBossHpLine(float hp, float maxhp)
    {
        // A maxhp of zero makes the float division non-finite.
        bossHpline.fillAmount = (hp / maxhp) * 1;
    }
    /// <summary>
    /// Any spray left swaps the power bar for the spray bar, and under half a bar (for example 3 of
    /// 10, a fill of 0.3) it asks for teaching 37. An empty spray bar brings the power bar back,
    /// even in modes where Start hid it.
    /// </summary>
    public void setBossSprayLine(float num, float maxnum)
    {
        sprayline.fillAmount = (num / maxnum) * 1;
        if (sprayline.fillAmount > 0)
        {
            sprayk.enabled = true;
            sprayline.enabled = true;
            powerline.enabled = false;
            powerlinek.enabled = false;
            if(sprayline.fillAmount < 0.5f){
                newTeaching.instance.showTeaching(37);
            }
        }
        else
        {
            sprayk.enabled = false;
            sprayline.enabled = false;
            powerline.enabled = true;
            powerlinek.enabled = true;
        }
    }
    private void maxPowerClick(GameObject g)
    {   
        if (GameManager.instance.isPowerMax())
        {
        }
    }
    public void toAimaxPowerClick()
    {
        isTriggerMaxPower = true;
    }
    /// <summary>
    /// Spawns the combo text above pos. juese_donhua_id cycles the character animation through
    /// "hh1", "hh2" and "hh3", going back to 0 after the third.
    /// </summary>
    public void toShowCombo(Vector3 pos){
        Transform t = (Transform)Instantiate(trans_wonderful);
        t.position = pos + new Vector3(0,1,0);
        Gamingusetext gu = t.GetComponent<Gamingusetext>();
        int index = GameManager.instance.combo > comboColor.Length-1 ? comboColor.Length-1 : GameManager.instance.combo;
        gu.showText(GameManager.instance.combo + "连击!",0.05f);
        juese_donhua_id ++;
        switch(juese_donhua_id){
            case 1: changjing_juese.instance.showAnimation("hh1");break;
            case 2: changjing_juese.instance.showAnimation("hh2");break;
            case 3: changjing_juese.instance.showAnimation("hh3");juese_donhua_id=0;break;
        }

    }
    public void toShowScore(Vector3 pos,int score){
        Transform t = (Transform)Instantiate(trans_wonderful);
        // While a combo above 1 is showing, the score moves 0.6 along z so it sits apart from the
        // combo text spawned at the same base offset.
        t.position = pos + new Vector3(0,1,GameManager.instance.combo > 1 ? 0.6f : 0);
        Gamingusetext gu = t.GetComponent<Gamingusetext>();
        gu.showText("+"+score,0.03f);
    }
    public void toShowBingo(Vector3 pos){
        Transform t = (Transform)Instantiate(trans_wonderful);
        t.position = pos + new Vector3(0,1,0);
        Gamingusetext gu = t.GetComponent<Gamingusetext>();
        gu.showText("Bingo!",0.05f);
    }

    /// <summary>
    /// The HUD counts as shown for any nonzero panel alpha.
    /// </summary>
    public bool isShow(){
        return gameuiPanel.alpha == 0 ? false : true;
    }
    /// <summary>
    /// 0 hides the item UI, the panel and the urgency indicator. Any other value shows the item UI
    /// and panel but leaves the indicator off until resBossTime or addBossTime sets it again.
    /// </summary>
    public void setGameUiAlpha(int a)
    {
        
        if (a == 0)
        {
            setItemUiShow(false);
            gameuiPanel.alpha = 0;
            bosstimejg.SetActive(false);
        }
        else
        {
            setItemUiShow(true);
            gameuiPanel.alpha = 1;
        }
    }

    public void setGameUiNoShowToBook(int a)
    {
        if (a == 0)
        {
            setItemUiShow(false);
            gameuiPanel.alpha = 0;
            bosstimejg.SetActive(false);
        }
        else
        {
            setItemUiShow(true);
            gameuiPanel.alpha = 1;
        }
    }

    /// <summary>
    /// The skill panel is shown only when teaching mark 90 is set. Hiding destroys the gameplay
    /// prompt, and since isShowedItemPrompt is already true it is not created again.
    /// </summary>
    public void setItemUiShow(bool isb)
    {
        itemb_light.SetActive(isb);
        itemb_fire.SetActive(isb);
        itemb_magic.SetActive(isb);
        itemb_time.SetActive(isb);
        nextJellyUi.SetActive(isb);
        item_clock.SetActive(isb);
        skillPanel.instance.gameObject.SetActive(isb && GameManager.teachingMark[90]);

        GameManager.instance.setNextJellyShow(isb);
        if(!isb){
            if(itemPromptFX != null){
                Destroy(itemPromptFX);
            }
        }
        turnui.SetActive(isb);
        itemui.alpha = isb ? 1 :0;
    }

    /// <summary>
    /// Acts only after a win: it disables the item bar panel component and hides the turn UI.
    /// </summary>
    public void setItemPriceNoShow(){
        if (GameManager.instance.isGameWin)
        {
            itemui.enabled = false;
            turnui.SetActive(false);
        }
    }

    /// <summary>
    /// Besides hiding the buttons, it disables the count labels and the item bar panel component.
    /// setItemUiShow never re-enables these, so they stay hidden after a later setItemUiShow(true).
    /// </summary>
    public void setItemUiNoShow(){
        itemb_light.SetActive(false);
        itemb_fire.SetActive(false);
        itemb_magic.SetActive(false);
        itemb_time.SetActive(false);
        nextJellyUi.SetActive(false);
        item_clock.SetActive(false);
        skillPanel.instance.gameObject.SetActive(false);
        for(int i = 0 ; i < itemnum.Length; i++){
            itemnum[i].enabled = false;
            itemIcon[i].SetActive(false);
        }
        itemui.enabled = false;
        turnui.SetActive(false);
    }

    /// <summary>
    /// Hides every count and icon, then hides one button and returns its world position. Indices
    /// map as 0 light, 1 time, 2 fire, 3 magic and 4 clock. Any other index only hides the labels
    /// and returns Vector3.zero.
    /// </summary>
    public Vector3 setItemUiNoShow(int index)
    {
        Vector3 vr;
        
        for (int i = 0; i < itemnum.Length; i++)
        {
            itemnum[i].enabled = false;
            itemIcon[i].SetActive(false);
        }
        
        switch(index){
            case 0:
                itemb_light.SetActive(false);
                vr = itemb_light.transform.position;
                break;
            case 1:
                itemb_time.SetActive(false);
                vr = itemb_time.transform.position;
                break;
            case 2:
                itemb_fire.SetActive(false);
                vr = itemb_fire.transform.position;
                break;
            case 3:
                itemb_magic.SetActive(false);
                vr = itemb_magic.transform.position;
                break;
            case 4:
                item_clock.SetActive(false);
                vr = item_clock.transform.position;
                break;
            default:
                vr = Vector3.zero;
                break;        
        }
        return vr;
    }
    int juese_donhua_id;
    private int tempscore;
    UniversalScale us_buy, us_guide;
    private GameObject buy, buy_close, buy_buy, buy_clock, buy_flame, buy_lb, buy_magic;
    private int buy_id;
    private GameObject guide, guide_close, guide_update, guide_updateall, guide_flame, guide_lb, guide_magic, guide_gun;
    private int guide_id;
    /// <summary>
    /// Gold prices by item index as addItem uses them: 0 iron ball, 1 flame, 2 magic, 3 clock. Only
    /// the first four entries are reached from this class.
    /// </summary>
    private int[] itembuygold = new int[]{2000, 949, 1424, 949, 4, 15, 29};
    /// <summary>
    /// Nothing runs while loading. Popup animations advance first, and a popup is deactivated once
    /// its leave animation ends. The next four updates run even while the HUD is hidden; everything
    /// after the alpha check needs a visible panel. Escape opens pause only when isCanClick allows
    /// it.
    /// </summary>
    void Update()
    {
        if (Loading.instance.isShow())
        {
            return;
        }
        if (us_buy != null)
        {
            us_buy.upDateScale();
            if (us_buy.isLeaveOver())
            {
                buy.SetActive(false);
            }
        }
        if (us_guide != null)
        {
            us_guide.upDateScale();
            if (us_guide.isLeaveOver())
            {
                guide.SetActive(false);
            }
        }
        updateFastModeFX();
        updateUiSteps();
        updateAchFX();
        updateFX_Wonderful();
        if (gameuiPanel.alpha == 0)
        {
            return;
        }
        setBookbIcon(RankData.rank);
        updateItemPrompt_Gaming();
        tempscore = GameManager.instance.score;
        ui_scorenum.text = "" + tempscore;
        upDateFX();
        updatePowerLine();
        updateGold();
        updateItemNum();
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isCanClick())
            {
                GamePause.instance.toShow();
            }
        }
    }

    /// <summary>
    /// On a left mouse press, casts the same ray against each item layer within 100 units. A hit
    /// pushes that item, and the trigger flag is raised only when showTeaching returns true for
    /// that item's teaching id. The fourth layer hit has no action.
    /// </summary>
    void updateItem()
    {
        if (!isCanClick())
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 input = Input.mousePosition;
            Ray ray = Camera.main.ScreenPointToRay(input);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 100f, layer_flame))
            {
                Debug.Log("111111111111111111111111");
                ItemPush ip = hit.transform.GetComponent<ItemPush>();
                ip.bePush();      
                if(newTeaching.instance.showTeaching(77)){
                    isTriggerItem_fire = true;
                }
            }
            if (Physics.Raycast(ray, out hit, 100f, layer_lb))
            {
                ItemPush ip = hit.transform.GetComponent<ItemPush>();
                ip.bePush();
                if(newTeaching.instance.showTeaching(80)){
                    isTriggerItem_light = true;
                }
            }
            if (Physics.Raycast(ray, out hit, 100f, layer_magic))
            {
                ItemPush ip = hit.transform.GetComponent<ItemPush>();
                ip.bePush();
                if(newTeaching.instance.showTeaching(78)){
                    isTriggerItem_magic = true;
                }
            }
            if (Physics.Raycast(ray, out hit, 100f, layer_thirdbu))
            {
            }
        }
    }

    public void showThirdJelly()
    {
        GameManager.isUpGun[2] = true;
        // Saves the flag as the text of bool.ToString, "True", under the key isUpGun2.
        PlayerPrefs.SetString("isUpGun2", GameManager.isUpGun[2].ToString());
    }
    

    void upDateFX()
    {
        if (wineff[0].activeSelf)
        {
            // Spins the win effect around z at 1000 degrees per second.
            wineff[0].transform.localEulerAngles += new Vector3(0, 0, 1000 * Time.deltaTime);
        }
    }

    void updatePowerLine()
    {
        // The fill moves at most deltaTime per frame toward the power ratio, so a full change from
        // empty to full takes about one second.
        powerline.fillAmount = Mathf.MoveTowards(powerline.fillAmount, GameManager.instance.powerNum / GameManager.instance.getMaxPowerNum(), Time.deltaTime);
        updateMaxPower();
    }
    private float maxpower_delay = 1f;
    void updateMaxPower()
    {
    }
    public void showMaxPowerAni()
    {
    }
    
    void updateGold(){
        goldnum.text = "" + GameManager.gold;
    }

    
    /// <summary>
    /// Shows one of the four upgrade guides with its level label set to 1 plus the upgrade rate.
    /// Ids map as 0 iron ball (rate 0), 1 magic (rate 2), 2 flame (rate 1) and 3 gun (rate 3).
    /// guide_id is kept so click_update and click_updateall upgrade the same item, and a new
    /// UniversalScale restarts the open animation.
    /// </summary>
    private void showGuide(int id){
        Debug.Log("showGuide==="+id);
        guide_flame.SetActive(false);
        guide_lb.SetActive(false);
        guide_magic.SetActive(false);
        guide_gun.SetActive(false);
        switch(id){
            case 0:
                if (GameManager.itemuprate[0] > 0)
                {
                    UILabel lab = guide_lb.transform.Find("lvInfo/LVNum").GetComponent<UILabel>();
                    lab.text = (1 + GameManager.itemuprate[0]).ToString();
                    UILabel lab2 = guide_lb.transform.Find("lvInfo/LVShadow").GetComponent<UILabel>();
                    lab2.text = (1 + GameManager.itemuprate[0]).ToString(); 
                    guide_lb.transform.Find("lvInfo").gameObject.SetActive(true);
                }
                else
                {
                    guide_lb.transform.Find("lvInfo").gameObject.SetActive(false);
                }
                guide_lb.SetActive(true);
                break;
            case 1:
                if (GameManager.itemuprate[2] > 0)
                {
                    UILabel lab = guide_magic.transform.Find("lvInfo/LVNum").GetComponent<UILabel>();
                    lab.text = (1 + GameManager.itemuprate[2]).ToString();
                    UILabel lab2 = guide_magic.transform.Find("lvInfo/LVShadow").GetComponent<UILabel>();
                    lab2.text = (1 + GameManager.itemuprate[2]).ToString(); 
                    guide_magic.transform.Find("lvInfo").gameObject.SetActive(true);
                }
                else
                {
                    guide_magic.transform.Find("lvInfo").gameObject.SetActive(false);
                }
                guide_magic.SetActive(true);
                break;
            case 2:
                if (GameManager.itemuprate[1] > 0)
                {
                    UILabel lab = guide_flame.transform.Find("lvInfo/LVNum").GetComponent<UILabel>();
                    lab.text = (1 + GameManager.itemuprate[1]).ToString();
                    UILabel lab2 = guide_flame.transform.Find("lvInfo/LVShadow").GetComponent<UILabel>();
                    lab2.text = (1 + GameManager.itemuprate[1]).ToString(); 
                    guide_flame.transform.Find("lvInfo").gameObject.SetActive(true);
                }
                else
                {
                    guide_flame.transform.Find("lvInfo").gameObject.SetActive(false);
                }
                guide_flame.SetActive(true);
                break;
            case 3:
                if (GameManager.itemuprate[3] > 0)
                {
                    UILabel lab = guide_gun.transform.Find("lvInfo/LVNum").GetComponent<UILabel>();
                    lab.text = (1 + GameManager.itemuprate[3]).ToString();
                    UILabel lab2 = guide_gun.transform.Find("lvInfo/LVShadow").GetComponent<UILabel>();
                    lab2.text = (1 + GameManager.itemuprate[3]).ToString(); 
                    guide_gun.transform.Find("lvInfo").gameObject.SetActive(true);
                }
                else
                {
                    guide_gun.transform.Find("lvInfo").gameObject.SetActive(false);
                }
                guide_gun.SetActive(true);
                break;
        }
        guide_id = id;
        us_guide = new UniversalScale(guide.transform,1.2f,0f,1.52f,1.7f,5f);
        guide.SetActive(true);
    }
    /// <summary>
    /// Same layout as showGuide for the buy popup, with id 3 showing the clock. buy_id is kept for
    /// click_buy.
    /// </summary>
    private void showBuy(int id){
        buy_clock.SetActive(false);
        buy_flame.SetActive(false);
        buy_lb.SetActive(false);
        buy_magic.SetActive(false);
        switch (id)
        {
            case 0:
                if (GameManager.itemuprate[0] > 0)
                {
                    UILabel lab = buy_lb.transform.Find("lvInfo/LVNum").GetComponent<UILabel>();
                    lab.text = (1 + GameManager.itemuprate[0]).ToString();
                    UILabel lab2 = buy_lb.transform.Find("lvInfo/LVShadow").GetComponent<UILabel>();
                    lab2.text = (1 + GameManager.itemuprate[0]).ToString(); 
                    buy_lb.transform.Find("lvInfo").gameObject.SetActive(true);
                }
                else
                {
                    buy_lb.transform.Find("lvInfo").gameObject.SetActive(false);
                }
                buy_lb.SetActive(true);
                break;
            case 1:
                if (GameManager.itemuprate[2] > 0)
                {
                    UILabel lab = buy_magic.transform.Find("lvInfo/LVNum").GetComponent<UILabel>();
                    lab.text = (1 + GameManager.itemuprate[2]).ToString();
                    UILabel lab2 = buy_magic.transform.Find("lvInfo/LVShadow").GetComponent<UILabel>();
                    lab2.text = (1 + GameManager.itemuprate[2]).ToString(); 
                    buy_magic.transform.Find("lvInfo").gameObject.SetActive(true);
                }
                else
                {
                    buy_magic.transform.Find("lvInfo").gameObject.SetActive(false);
                }
                buy_magic.SetActive(true);
                break;
            case 2:
                if (GameManager.itemuprate[1] > 0)
                {
                    UILabel lab = buy_flame.transform.Find("lvInfo/LVNum").GetComponent<UILabel>();
                    lab.text = (1 + GameManager.itemuprate[1]).ToString();
                    UILabel lab2 = buy_flame.transform.Find("lvInfo/LVShadow").GetComponent<UILabel>();
                    lab2.text = (1 + GameManager.itemuprate[1]).ToString(); 
                    buy_flame.transform.Find("lvInfo").gameObject.SetActive(true);
                }
                else
                {
                    buy_flame.transform.Find("lvInfo").gameObject.SetActive(false);
                }
                buy_flame.SetActive(true);
                break;
            case 3:
                if (GameManager.itemuprate[3] > 0)
                {
                    UILabel lab = buy_clock.transform.Find("lvInfo/LVNum").GetComponent<UILabel>();
                    lab.text = (1 + GameManager.itemuprate[3]).ToString();
                    UILabel lab2 = buy_clock.transform.Find("lvInfo/LVShadow").GetComponent<UILabel>();
                    lab2.text = (1 + GameManager.itemuprate[3]).ToString(); 
                    buy_clock.transform.Find("lvInfo").gameObject.SetActive(true);
                }
                else
                {
                    buy_clock.transform.Find("lvInfo").gameObject.SetActive(false);
                }
                buy_clock.SetActive(true);
                break;
        }
        buy_id = id;
        us_buy = new UniversalScale(buy.transform,1.2f,0f,1.52f,1.7f,5f);
        buy.SetActive(true);
    }
    void click_starb(GameObject g){
        if(isCanClick()){
            StarExplanation.instance.toShow();
        }
    }

    /// <summary>
    /// Both popups' close buttons share this handler. It starts the leave animation on both, and
    /// Update deactivates each one once its animation ends.
    /// </summary>
    void click_close(GameObject g){
        if(us_buy != null){
            us_buy.toLeave();
        }
        if (us_guide != null)
        {
            us_guide.toLeave();
        }
    }
    /// <summary>
    /// Converts the popup id (0 iron ball, 1 magic, 2 flame, 3 clock) to addItem's index (0 iron
    /// ball, 1 flame, 2 magic, 3 clock). The popup closes whether or not the purchase went through.
    /// </summary>
    public void click_buy(GameObject g)
    {
        switch (buy_id)
        {
            case 0:
                buyItem(0);
                break;
            case 1:
                buyItem(2);
                break;
            case 2:
                buyItem(1);
                break;
            case 3:
                buyItem(3);
                break;
        }
        us_buy.toLeave();
    }
    /// <summary>
    /// Uses the same id conversion as click_buy, for single upgrades through Itemup.
    /// </summary>
    public void click_update(GameObject g)
    {
        switch (guide_id)
        {
            case 0:
                Itemup.instance.toUpItem(0);
                break;
            case 1:
                Itemup.instance.toUpItem(2);
                break;
            case 2:
                Itemup.instance.toUpItem(1);
                break;
            case 3:
                Itemup.instance.toUpItem(3);
                break;
        }
        us_guide.toLeave();
    }
    /// <summary>
    /// Uses the same conversion again, but passes the item to Itemup.toUpItemAll.
    /// </summary>
    public void click_updateall(GameObject g)
    {
        switch (guide_id)
        {
            case 0:
                Itemup.instance.toUpItemAll(0);
                break;
            case 1:
                Itemup.instance.toUpItemAll(2);
                break;
            case 2:
                Itemup.instance.toUpItemAll(1);
                break;
            case 3:
                Itemup.instance.toUpItemAll(3);
                break;
        }
        us_guide.toLeave();
    }
    private void buyItem(int index)
    {
        // Gold equal to the price is enough. Less gold returns without buying, feedback or closing
        // the panel.
        if (GameManager.gold < itembuygold[index])
        {
            return;
        }
            addItem(index);        
    }
    /// <summary>
    /// Does not check gold itself; buyItem does that before calling it. It subtracts the price,
    /// adds 5 of the item and saves both values to PlayerPrefs. For example, 2500 gold buying index
    /// 0 leaves 500 and adds 5 iron balls, followed by a notice.
    /// </summary>
    public void addItem(int index){
        GameManager.gold -= itembuygold[index];
        PlayerPrefs.SetInt("gold", GameManager.gold);  
        switch (index)
        {
            case 0:
                GameManager.itemnum_lb += 5;
                PlayerPrefs.SetInt("itemnum_lb", GameManager.itemnum_lb);
                addNotice(new string[1] { "铁球" }, new string[1] { "+5" }, Vector3.zero);
                break;
            case 1:
                GameManager.itemnum_flame += 5;
                PlayerPrefs.SetInt("itemnum_flame", GameManager.itemnum_flame);
                addNotice(new string[1] { "火焰果" }, new string[1] { "+5" }, Vector3.zero);
                break;
            case 2:
                GameManager.itemnum_magic += 5;
                PlayerPrefs.SetInt("itemnum_magic", GameManager.itemnum_magic);
                addNotice(new string[1] { "葡萄" }, new string[1] { "+5" }, Vector3.zero);
                break;
            case 3:
                GameManager.timeclocknum += 5;
                PlayerPrefs.SetInt("timeclocknum", GameManager.timeclocknum);
                addNotice(new string[1] { "时钟" }, new string[1] { "+5" }, Vector3.zero);
                break;
        }  

    }
    public void addNotice(string[] type , string[] text , Vector3 outPos)
    {
        Transform t = (Transform)Instantiate(trans_notice);
        // The notice is parented under the Anchor, looked up by path on every call.
        t.parent = GameObject.Find("UI Root (2D)/Camera/Anchor").transform;
        Notice n = t.GetComponent<Notice>();
        n.toNewShow(type, text, outPos);
    }
    public bool isLocked()
    {
        // True while the buy or guide popup is active, or while the PushUi instance reports
        // active.
        return buy.active || guide.active || PushUi.instance.active;
    }
    /// <summary>
    /// Only runs in boss or step mode from rank 9. In boss mode with a clock upgrade below 9 it
    /// opens guide 3. Otherwise, from rank 17, it opens the buy popup for the first item under 3 in
    /// the order iron ball, magic, flame, clock. With all of those at 3 or more, from rank 22 and
    /// over 1500 gold, it opens the guide for the first upgrade below 9 in rate order 0, 2, 1. For
    /// example, step mode at rank 20 with 5 iron balls and 1 magic opens showBuy(1).
    /// </summary>
    public void checkPush()
    {
        if (RankData.instance.gamemode == RankData.GameMode.BossMode
           || RankData.instance.gamemode == RankData.GameMode.StepMode)
        {
            if (RankData.rank >= 9)
            {
                if (RankData.instance.gamemode == RankData.GameMode.BossMode && GameManager.itemuprate[3] < 9)
                {
                    showGuide(3);
                }
                else if (RankData.rank >= 17)
                {
                    if (GameManager.itemnum_lb < 3)
                    {
                        showBuy(0);
                    }
                    else if (GameManager.itemnum_magic < 3)
                    {
                        showBuy(1);
                    }
                    else if (GameManager.itemnum_flame < 3)
                    {
                        showBuy(2);
                    }
                    else if (GameManager.timeclocknum < 3){
                        showBuy(3);
                    }
                    else if (RankData.rank >= 22 && GameManager.gold > 1500)
                    {
                        if (GameManager.itemuprate[0] < 9)
                        {
                            showGuide(0);
                        }
                        else if (GameManager.itemuprate[2] < 9)
                        {
                            showGuide(1);
                        }
                        else if (GameManager.itemuprate[1] < 9)
                        {
                            showGuide(2);
                        }

                    }
                }
            }
        }
    }
}
