/*
 * Runs the pre-level ready panel. Start caches child widgets, adds bobbing and sliding tweens to
 * the fast-mode art, wires the buttons and hides the panel. toShow reopens it for a level and
 * mode, rebuilds the item bars through addReadItems and initReadyItems, and picks the ranked or
 * unranked layout. Clicks toggle item bars through toSetGameReadyItem against the player's gold.
 * Close and confirm start the exit animation with a leaveMark. When the animation ends, Update
 * either just hides the panel or writes the chosen item ids to getGameReadyItemID, pays for them
 * from stock or gold, and enters the game.
 */
using UnityEngine;
using System.Collections;

public class GameReady : MonoBehaviour {
	public static GameReady instance;

	/// <summary>
	/// Holds up to four chosen item ids for the next game, and -1 means an empty slot. Update fills
	/// it by bar position, so slot i belongs to the i-th bar even when that bar is not selected.
	/// </summary>
	public static  int[] getGameReadyItemID = new int[4];
	public static void resGameReadyItemID(){
		for (int i = 0; i < getGameReadyItemID.Length; i++) {
			getGameReadyItemID[i] = -1;
		}
	}

	public UILabel xuyao_tili;
	private  GameReadyItem itemTips;
	private GameObject modeRanked;
	private GameObject[] modeReady= new GameObject[4];//准备界面4套UI切换
	private GameObject[] star= new GameObject[3];
	private GameObject closeb,yesb,yesb_notili,bg,modeRanked_fast,fastModeTalk;
	private UISprite titlename;
	private UILabel highScore;
	private UniversalFormEffect ufe;
	private GameObject[] fastModeIcons;
	private GameObject[] fastModeLines;
	public Transform trans_readyItems;//预设道具条
	public Transform trans_readyItems_tips;//预设道具条
	public string[] icontypes;//道具icon
	public string[] itemtitles;//道具称号
	public int[] gold;//价格
	private ArrayList readyItemsList;//道具条集合
	private UILabel[] startext = new UILabel[3];
	private GameObject[] starText_star =new GameObject[3];
	private UILabel rankIndex;
	private GameObject starText_Panel;
	private int rankID;
	private Stv_buttonSelect stv_buttons;
	private GameObject rankIDpanel;
	private Vector3 lastClosebPos;

	void Awake(){
		instance = this;
	}
	void Start () {

		// Each of the seven icons bobs between 10 units below and 10 units above its placed
		// height. A random start delay keeps the icons out of step.
		fastModeIcons = new GameObject[7];
		for (int i = 0; i < fastModeIcons.Length; i++) {
			fastModeIcons[i] = transform.Find("ModeReady3/icon"+i).gameObject;
			Vector3 fpos = fastModeIcons[i].transform.localPosition;
			TweenPosition tween = fastModeIcons[i].AddComponent<TweenPosition>();
			tween.style = UITweener.Style.PingPong;
			tween.from = new Vector3(fpos.x,fpos.y-10,fpos.z);
			tween.to = new Vector3(fpos.x,fpos.y+10,fpos.z);
			tween.duration = 2f;
			tween.delay = Random.Range(0,1f);
			fastModeIcons[i].transform.localPosition = new Vector3(fpos.x,fpos.y-10,fpos.z);
		}
		// Each of the five lines slides 392 units right and jumps back in a loop. A random
		// duration per line gives them different speeds.
		fastModeLines = new GameObject[5];
		for (int i = 0; i < fastModeLines.Length; i++) {
			fastModeLines[i] = transform.Find("ModeReady3/line"+i).gameObject;
			Vector3 fpos = fastModeLines[i].transform.localPosition;
			TweenPosition tween = fastModeLines[i].AddComponent<TweenPosition>();
			tween.style = UITweener.Style.Loop;
			tween.from = fpos;
			tween.to = new Vector3(fpos.x+392,fpos.y,fpos.z);
			tween.duration = Random.Range(0.3f,0.8f);
			tween.delay = 0;
			fastModeLines[i].transform.localPosition = fpos;
		}
		// Every Find below needs that child path to exist under this panel, or the .gameObject or
		// GetComponent call throws.
		stv_buttons = GetComponent<Stv_buttonSelect>();



		starText_Panel = transform.Find("StarsText").gameObject;
		starText_Panel.SetActive(false);
		readyItemsList = new ArrayList();
		rankIndex = transform.Find("RankID/rank").GetComponent<UILabel>();
		rankIDpanel = rankIndex.transform.parent.gameObject;
		for (int i = 0; i < modeReady.Length; i++) {
			modeReady[i] = transform.Find("ModeReady"+i).gameObject;
			modeReady[i].SetActive(false);
		}
		modeRanked = transform.Find("ModeRanked").gameObject;
		modeRanked.SetActive(false);
		modeRanked_fast = transform.Find("ModeRanked_fast").gameObject;
		modeRanked_fast.SetActive(false);
		for (int i = 0; i < startext.Length; i++) {
			startext[i] = transform.Find("StarsText/startext"+i).GetComponent<UILabel>();
			starText_star[i] = transform.Find("StarsText/star"+i+"/star").gameObject;
			starText_star[i].SetActive(false);
				}
		for (int i = 0; i < star.Length; i++) {
			star[i] = modeRanked.transform.Find("star"+i).gameObject;
			star[i].SetActive(false);
		}
		closeb = transform.Find("closeb").gameObject;
		UIEventListener.Get(closeb).onClick = click_closeb;
		// Stores the designed close-button spot because the ranked fast layout moves the button,
		// and toShow puts it back here.
		lastClosebPos = closeb.transform.localPosition;
		yesb = transform.Find("yesb").gameObject;
		UIEventListener.Get(yesb).onClick = click_yesb;
		yesb_notili = transform.Find("yesb_notili").gameObject;
		UIEventListener.Get(yesb_notili).onClick = click_yesb_notili;
		titlename = transform.Find("name").GetComponent<UISprite>();
		highScore = transform.Find("ModeRanked/score").GetComponent<UILabel>();
		bg = transform.Find("bg").gameObject;
		fastModeTalk = transform.Find("fastModeTalk").gameObject;
		fastModeTalk.SetActive(false);
		// The panel stays hidden until toShow activates it.
		gameObject.SetActive(false);

		setxuyao_tili();
	}


	/// <summary>
	/// Blanks the strength-cost label once package 8 is bought. The same flag lets toClickYesb
	/// start a game with zero strength.
	/// </summary>
	public void setxuyao_tili(){
		if(GameManager.isBuyed_libao[8]){
			xuyao_tili.text = "";
		}
	}




	/// <summary>
	/// 显示
	/// </summary>
	/// <param name="rankid">Rankid.</param>
	/// <param name="mode">Mode.</param>
	public void toShow(int rankid,string mode){
		// Drops any tips overlay left from the last opening, so the toClickYesb guard does not
		// stay blocked.
		if (itemTips != null) {
			Destroy (itemTips.gameObject);
		}

		Physics.gravity = new Vector3(0, 0, 9);

		titlename.enabled = true;
		closeb.transform.localPosition = lastClosebPos;
		this.rankID = rankid;
		gameObject.SetActive(true);
		// A new effect is made on every opening, sliding the panel in from 1032 units above to the
		// origin. Update polls it.
		ufe = new UniversalFormEffect(gameObject,0,new Vector3(0, 1032, 0),new Vector3(0, 0, 0));
		titlename.spriteName = mode + "模式";
		modeRanked.SetActive(false);
		modeRanked_fast.SetActive(false);
		starText_Panel.SetActive(false);
		bg.SetActive(true);
		rankIDpanel.SetActive(true);
		addReadItems(rankid, mode);
		fastModeTalk.SetActive(false);
		for (int i = 0; i < modeReady.Length; i++) {
			modeReady[i].SetActive(false);
		}
		// The master mode uses the no-strength confirm button and shows the master rank with an M
		// prefix, e.g. masterRank 4 shows "M5". Other modes show rank+1.
		if(mode.CompareTo("大师")==0){
			rankIndex.text = "M"+(RankData.masterRank+1);
			yesb.SetActive(false);
			yesb_notili.SetActive(true);
		}else{
			rankIndex.text = ""+(RankData.rank+1);
			yesb.SetActive(true);
			yesb_notili.SetActive(false);
		}

		// The TV focus order lists the confirm button first, then each item bar in list order.
		if (GameManager.isSmartTV) {
			GameObject[] buttons = new GameObject[readyItemsList.Count+1];
			buttons [0] = yesb;
			for (int i = 1; i < buttons.Length; i++) {
				GameReadyItem readyItems = (GameReadyItem)readyItemsList [i - 1];
				buttons [i] = readyItems.gameObject;
			}
			stv_buttons.setButtons (buttons);
		}

		// Each of the three star goals turns green and shows its star icon when that goal is
		// marked for this level.
		for (int i = 0; i < startext.Length; i++) {
			startext[i].text=RankData.c_stars[i].text;
			if(GameManager.c_StarMark[rankid,i]){
				startext[i].color = Color.green;
				starText_star[i].SetActive(true);
			}else{
				startext[i].color = Color.white;
				starText_star[i].SetActive(false);
			}
		}
		if(mode.CompareTo("经典")==0){
			starText_Panel.SetActive(true);
		}else if(mode.CompareTo("极速")==0){
			starText_Panel.SetActive(false);
		}else if(mode.CompareTo("大师")==0){
			rankIndex.text = "M"+(RankData.masterRank+1);
			starText_Panel.SetActive(false);
		}else if(mode.CompareTo("boss")==0){
			starText_Panel.SetActive(true);
		}
		// An already ranked level in classic or fast mode shows the result layout instead of the
		// ready layout, and skips the panel choice at the end.
		if(GameManager.isRanked[rankid]&&mode.CompareTo("大师")!=0&&mode.CompareTo("boss")!=0){
			if(mode.CompareTo("极速")==0){
				// The fast result layout hides the frame, title and rank and moves the close
				// button. The next toShow restores it from lastClosebPos.
				modeRanked_fast.SetActive(true);
				bg.SetActive(false);
				yesb.SetActive(false);
				titlename.enabled = false;
				rankIDpanel.SetActive(false);
				closeb.transform.localPosition = new Vector3(246,240,0);
				return;
			}
			modeRanked.SetActive(true);
			for (int i = 0; i < star.Length; i++) {
				star[i].SetActive(false);
			}
			// Shows the first rankStarNum stars, e.g. 2 lights star0 and star1 and leaves star2
			// off.
			for (int i = 0; i < GameManager.rankStarNum[rankid]; i++) {
				star[i].SetActive(true);
			}
			highScore.text = GameManager.rankHighScore[rankid]+"";
			return;
		}
		// The unranked panel index per mode: "经典" 0, "boss" 1, "大师" 2, "极速" 3.
		if(mode.CompareTo("经典")==0){
			modeReady[0].SetActive(true);
		}else if(mode.CompareTo("boss")==0){
			modeReady[1].SetActive(true);
		}else if(mode.CompareTo("极速")==0){
			modeReady[3].SetActive(true);
		}else if(mode.CompareTo("大师")==0){
			modeReady[2].SetActive(true);
		}
		Debug.Log("---------44444444444444444--------------");
	}
	/// <summary>
	/// 添加道具条
	/// </summary>
	/// <param name="rankid">Rankid.</param>
	private void addReadItems(int rankid, string mode){
		// Destroys the previous bars before rebuilding, so reopening never stacks duplicates.
		foreach (GameReadyItem itemReady in readyItemsList) {
		    Destroy(itemReady.gameObject);
		}
		readyItemsList = new ArrayList();
		// Fast mode has no item bars, so the list stays empty and nothing can be bought.
		if(mode.CompareTo("极速")==0){
			return;
		}
		int[] ids = null;
		float x = -197f;
		if(mode.CompareTo("经典")==0){
			modeReady[0].SetActive(true);
			ids = new int[]{0, 1, 2, 3};
			x = -197f;
		}else if(mode.CompareTo("boss")==0){
			modeReady[1].SetActive(true);
			x = -197f;
			ids = new int[]{0,2,4,5};
		}else if(mode.CompareTo("极速")==0){
			modeReady[2].SetActive(true);
			x = -114f;
			ids = new int[]{0,4,5};
		}else if( mode.CompareTo("大师") == 0) {
            x = -197f;
            // A one-element array holds id 0, so the master mode gets a single bar for item 0.
            ids = new int[1];
			modeReady[0].SetActive(true);
		}
		if(ids != null){
			// Bars sit 136 units apart at y -180. For classic, ids 0 to 3 land at x -197, -61, 75
			// and 211. An owned item shows its stock count instead of its price.
			for (int i = 0; i < ids.Length; i++) {
				int num =  getUseItemNum(ids[i]);
				initReadyItems(icontypes[ids[i]], itemtitles[ids[i]],num > 0?num: gold[ids[i]],
					new Vector3(x+136*i,-180,0),ids[i],rankid,num > 0?true:false);
			}
		}
	}
	/// <summary>
	/// 初始化单个道具条
	/// </summary>
	/// <param name="s_type">Modee.</param>
	/// <param name="s_title">S title.</param>
	/// <param name="gold">Gold.</param>
	/// <param name="pos">Position.</param>
	/// <param name="id">Identifier.</param>
	private void initReadyItems(string s_type, string s_title, int gold, Vector3 pos, int id,int rankid, bool isNum){
		// The bar is parented to this panel so it shows and hides with it. init then places it at
		// pos in local space.
		Transform tra = (Transform) Instantiate(trans_readyItems);
		tra.parent = transform;
		GameReadyItem itemReady = tra.GetComponent<GameReadyItem>();
		itemReady.init(s_type, s_title, gold, pos,id);
		RankData.ItemPrompt itemp = RankData.getItemPrompt_RankSelect();
		if(itemp!=null){
			int num = GameManager.failRankNum[rankid];
			// The level's prompt applies only after 3, 6 or 9 and more failures on this level.
			// Only the bar whose id matches the prompted item gets the highlighted copy.
			if(num==3||num==6||num>=9){
				if(getReadyItemID(itemp.type) == id){
					// The highlighted copy overlays the bar at the same spot and is kept only in
					// itemTips, not in the list. While it exists, confirming is blocked until
					// Update dismisses it.
					tra = (Transform) Instantiate(trans_readyItems_tips);
					tra.parent = transform;
					itemTips = tra.GetComponent<GameReadyItem>();
					itemTips.init(s_type, s_title, gold, pos,id);
					itemTips.setRebateShow();
					if(!isNum){
						itemTips.setRebate();
					}
					fastModeTalk.SetActive(true);
				}
				// A bar for an item the player does not own gets the 20% discount whenever the
				// prompt applies, even if this bar is not the prompted one.
				if(!isNum){
					itemReady.setRebate();
				}				
			}
		}


		readyItemsList.Add(itemReady);
	}
	/// <summary>
	/// Maps a prompt type to a bar id from 0 to 3. Any other type gives -1, which matches no bar.
	/// </summary>
	private int getReadyItemID(RankData.ItemPromptType itemp_type){
		switch(itemp_type){
		case RankData.ItemPromptType.w_aim:
			return 0;
		case RankData.ItemPromptType.w_joker:
			return 1;
		case RankData.ItemPromptType.w_number:
			return 2;
		case RankData.ItemPromptType.w_perish:
			return 3;
		default:
			return -1;
		}
	}
	/// <summary>
	/// 重置道具条
	/// </summary>
	private void resetReadyItems(){
		foreach (GameReadyItem itemReady in readyItemsList) {
			itemReady.toReset();
		}

	}

	//-------------------------------

	private void click_turnToEb(GameObject b){
		if(!isCanClick()){
			return;
		}
		if(GameManager.isRanked[rankID]){
			modeRanked.SetActive(false);
		}else{
			modeReady[0].SetActive(false);
		}
	}
	private void click_turnToRb(GameObject b){
		if(!isCanClick()){
			return;
		}
		if(GameManager.isRanked[rankID]){
			modeRanked.SetActive(true);
		}else{
			modeReady[0].SetActive(true);
		}
	}
	/// <summary>
	/// leaveMark 0 makes Update only hide the panel once the exit animation ends.
	/// </summary>
	public void click_closeb(GameObject g){
		if(!isCanClick()){
			return;
		}
		ufe.toLeave();
		ufe.leaveMark = 0;
	}
	public void click_yesb_notili(GameObject g){
		toClickYesb();
	}
	public void click_yesb(GameObject g){
		toClickYesb();
	}
	/// <summary>
	/// Confirming is ignored while an overlay is up, while the tips copy is shown or before the
	/// entrance animation finishes.
	/// </summary>
	public void toClickYesb(){
		if(!isCanClick()){
			return;
		}
		if (itemTips != null) {
			return;
		}
		if(ufe!=null&&!ufe.isEnterOver()){
			return;
		}
		// Strength is only checked here, not spent. With none and no package 8, it shows the
		// type-2 push offer if available, else shop page 2.
		if (GameManager.strength > 0 || GameManager.isBuyed_libao[8]) {
			ufe.toLeave();
			ufe.leaveMark = 1;
		} else {
			if(tuisongManager.instance.getLiBaoShowType(2)>0){
				tuisongManager.instance.showTuiSong(2);
			}else{
				Taskinshop.instance.toShow(2);
			}
		}
	}
	/// <summary>
	/// 体力充足进入游戏
	/// </summary>
	public void toReadyEnterGame(){
		// Starts the game exit without the strength and overlay checks that toClickYesb makes.
		ufe.toLeave();
		ufe.leaveMark = 1;
	}
	public bool isShow(){
		return this.gameObject.activeSelf;
	}
	/// <summary>
	/// Selects every bar with this id without the gold check that toSetGameReadyItem makes.
	/// </summary>
	public void toSelectItemReady(int id){
		foreach (GameReadyItem itemReady in readyItemsList) {
			if (itemReady.getID () == id) {
				itemReady.toSelect();
			}
		}
	}
	/// <summary>
	/// The shop, the exit box and the tutorial each block clicks. Update also stops, so the panel
	/// animation pauses while they are up.
	/// </summary>
	private bool isCanClick(){
		if(Taskinshop.instance.isShow()||
			ExitBox.instance.isShow()||newTeaching.instance.isTeaching()){
			return false;		
		}
		return true;
	}
	public void toSetGameReadyItem(int i){
		if(!isCanClick()){
			return;
		}
		// The index is a position in readyItemsList, not an item id. Out of range it throws from
		// ArrayList.
		toSetGameReadyItem((GameReadyItem)readyItemsList[i]);
	}
	public void TeachSetGameReadyItem(int i){
		GameReadyItem a=(GameReadyItem)readyItemsList[0];
		a.isSelect();
	}
	private void toSetGameReadyItem(GameReadyItem item){
		// Only selected bars the player does not own count toward cost, because owned items are
		// taken from stock instead of gold.
		int all_gold = 0;
		foreach (GameReadyItem itemReady in readyItemsList) {
			if (itemReady.isSelect() && getUseItemNum(itemReady.getID()) <= 0) {
				all_gold+=itemReady.getUseGold();
			}
		}
		if(!item.isSelect()){
			if(getUseItemNum(item.getID())<=0){
				// Selecting needs gold for all bars already chosen plus this one. For example, 250
				// gold with 100 already chosen cannot add a 200 item, since 300 > 250, so the
				// purchase offer appears instead.
				if(GameManager.gold >=(all_gold + item.getUseGold())){
					item.toSelect();
				}else{
					Debug.Log("111111111111111111111111111111111111");
					if(tuisongManager.instance.getLiBaoShowType(3)>0){
						tuisongManager.instance.showTuiSong(3);
					}else{
						MyNGUI.Instance.gmts = 10;
						MyNGUI.Instance.shouGoumaitishi();
					}
				}
			}else{
				item.toSelect();
			}
		}else{
			// A second click on a selected bar deselects it at no cost.
			item.toReset();
		}
	}
	/// <summary>
	/// Returns the owned count for item ids 0 to 5, and 0 for any other id.
	/// </summary>
	public int getUseItemNum(int index){
		switch (index) {
		case 0:
			return GameManager.itemnum_line;
		case 1:
			return GameManager.itemnum_step;
		case 2:
			return GameManager.itemnum_wild;
		case 3:
			return GameManager.itemnum_clean;
		case 4:
			return GameManager.itemnum_tili;
		case 5:
			return GameManager.itemnum_time;
		}
		return 0;
	}
	/// <summary>
	/// Takes one item from stock and saves the new count to PlayerPrefs. It returns false when none
	/// is owned, and Update then charges the bar's price in gold.
	/// </summary>
	private bool isUseItemNum(int index){
		switch (index) {
		case 0:
			if(GameManager.itemnum_line > 0){
				GameManager.itemnum_line--;
				PlayerPrefs.SetInt("itemnum_line", GameManager.itemnum_line);
				return true;
			}
			break;
		case 1:
			if(GameManager.itemnum_step > 0){
				GameManager.itemnum_step--;
				PlayerPrefs.SetInt("itemnum_step", GameManager.itemnum_step);
				return true;
			}
			break;
		case 2:
			if(GameManager.itemnum_wild > 0){
				GameManager.itemnum_wild--;
				PlayerPrefs.SetInt("itemnum_wild", GameManager.itemnum_wild);
				return true;
			}
			break;
		case 3:
			if(GameManager.itemnum_clean > 0){
				GameManager.itemnum_clean--;
				PlayerPrefs.SetInt("itemnum_clean", GameManager.itemnum_clean);
				return true;
			}
			break;
		case 4:
			if(GameManager.itemnum_tili > 0){
				GameManager.itemnum_tili--;
				PlayerPrefs.SetInt("itemnum_tili", GameManager.itemnum_tili);
				return true;
			}
			break;
		case 5:
			if(GameManager.itemnum_time > 0){
				GameManager.itemnum_time--;
				PlayerPrefs.SetInt("itemnum_time", GameManager.itemnum_time);
				return true;
			}
			break;
		}
		return false;
	}
	void Update () {
		if(!isCanClick()){
			return;
		}
		if(ufe!=null){
			ufe.update();
			if(ufe.isLeaveOver()){
				// leaveMark 1 means the confirm path. Slots are cleared, then filled by bar
				// position, and each selected item is paid for before the game starts.
				if(ufe.leaveMark == 1){
					resGameReadyItemID();
					int gi = 0;
					foreach (GameReadyItem itemReady in readyItemsList) {
						if(itemReady.isSelect()){
							getGameReadyItemID[gi] = itemReady.getID();
							if(!isUseItemNum(itemReady.getID())){
								Debug.Log("item.getID()==="+itemReady.getID());
								Debug.Log("item.getUseGold()==="+itemReady.getUseGold());
								GameManager.addGold(-itemReady.getUseGold());
							}
						}
						gi++;
					}
					gameObject.SetActive(false);
					RankSceneManager.instance.toEnterGame();
				}
				// Both exit paths end with the panel hidden.
				gameObject.SetActive(false);
			}
		}
		// While the tips copy is shown, a release or Escape after the entrance finishes removes
		// it. Without it, Escape acts as the close button.
		if(itemTips != null && ufe!=null){
			if(Input.GetMouseButtonUp(0)||Input.GetKeyUp(KeyCode.Escape)){
				if(ufe.isEnterOver()){
					fastModeTalk.SetActive(false);
					Destroy(itemTips.gameObject);
				}
			}
		}else if(Input.GetKeyUp(KeyCode.Escape)){ click_closeb(null);}
		// Click-to-toggle raycasts 100 units from the UI camera. It is skipped once the game exit
		// has begun, so the choice cannot change during payment.
		if(Input.GetMouseButtonUp(0)&&ufe.leaveMark != 1){
			Vector3 mousePosition = Input.mousePosition;
			Camera myCamera = GameObject.Find("UI Root (2D)/Camera").GetComponent<Camera>();
			Ray ray = myCamera.ScreenPointToRay(mousePosition);
			RaycastHit[] hits = Physics.RaycastAll (ray, 100); 
			foreach (RaycastHit hit in hits) {
				if(hit.transform.gameObject.CompareTag("GameReadyItem")){
					GameReadyItem gameReadyItem = hit.transform.GetComponent<GameReadyItem>();
					toSetGameReadyItem(gameReadyItem);
				}
			} 
		}
	}
}
