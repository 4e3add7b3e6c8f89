/*
 * Runs the jelly board of a level in a shooting match game. It builds rows from the RankData level
 * tables, scrolls them toward a lose line, and finds grid slots for shot jellies. It also removes
 * same-type groups in growing rings, drops clusters that have come loose, and handles special
 * jellies, imps, bosses, scene props and undo snapshots. The shared state is m_jellyList (live
 * board jellies), m_allPosition (grid slots) and allSameJelly (jellies queued for removal).
 * initJellysData must run first; after that updateJellysData is the per-frame driver, since Update
 * is empty. A landing goes through upDateSameJelly, which queues and starts removal;
 * eliminateAllSameJelly then clears ring by ring, and checkIsSlide with checkIsUseGravity finishes
 * loose clusters.
 */
using UnityEngine;
using System.Collections;

public class JellysData : MonoBehaviour {
	
	public const float upTimeModeSpDelay_max = 1.0f;
	public float m_height;
	public Transform m_FX_Eliminate;
	/// <summary>
	/// Jelly components on the board, mount Obstacle jellies included; entries can turn into
	/// destroyed (Unity-null) objects, which is why many loops null-check and UpdateJellyList
	/// prunes.
	/// </summary>
	[HideInInspector] public ArrayList m_jellyList;
	public Transform m_snailprefab;
	private Snail m_snail;
	/// <summary>
	/// Singleton set in Awake; other classes and several calls inside this class reach the board
	/// through it.
	/// </summary>
	public static JellysData instance;
	private ArrayList m_snailpositions;
	/// <summary>
	/// Grid slot positions a jelly may occupy; every scroll step in moveJelly and ReboundJellys
	/// shifts their z together with the jellies.
	/// </summary>
	[HideInInspector] public ArrayList m_allPosition;
	public float loseLine;
	private GameObject mr_loseline;
	public string[,,] allRankJellys;
	
	/// <summary>
	/// Neighbour distance derived in initAllCanStayPosition; nearly every adjacency test below
	/// compares against minDis plus a small tolerance.
	/// </summary>
	[HideInInspector] public float minDis;
	/// <summary>
	/// Number of level rows currently shown; addSurplusJelly raises it by one per spawned row, and
	/// TimeMode wraps it back to 1.
	/// </summary>
	private int m_showh;
	/// <summary>
	/// z offset that maps a level row index onto the screen, so that the lowest shown row lands at
	/// v_pos.
	/// </summary>
	private float moveInstance;
	/// <summary>
	/// Scroll target that moveJelly chases with v_moves; it eases toward target_target_movev in
	/// addSurplusJelly.
	/// </summary>
	private float target_movev;
	private float move_h_instance;
	private float move_v_instance;
	private int maxlen_h;
	/// <summary>
	/// Total z distance the board has scrolled so far; addJellys and addStayPosition add it so that
	/// new rows line up with rows that have already moved.
	/// </summary>
	private float v_moves;
	[HideInInspector] public int gameSteps;//当前关卡剩余步数
	/// <summary>
	/// Counts calls to getR_key, one per rescued Clearance_柠檬 jelly in toDetonated.
	/// </summary>
	[HideInInspector] public int r_keynums = 0;
	[HideInInspector] public int ClearanceIndex = 0;
	/// <summary>
	/// Grid origin: h_pos is the x of slot 0 in even rows and v_pos the z of the lowest shown row;
	/// odd rows are shifted by half h_interval.
	/// </summary>
	public float h_pos = -3.08f;
	float v_pos = -4.5f;
	float mountpoint_z = -4.5f;
	[HideInInspector] public int rankingnum = 2;
	
	/// <summary>
	/// Runs before Start, so instance and m_audio are ready before any other component asks for
	/// them; every PlayOneShot call in this class goes through m_audio.
	/// </summary>
	void Awake(){
		JellysData.instance = this;
		m_audio = audio;
		
	}
	
	
	/// <summary>
	/// Looks up optional scene objects by hierarchy path; each one exists only in some scenes, so
	/// every lookup is null-checked and the cached fields stay null otherwise.
	/// </summary>
	void Start(){
		GameObject factory_lvdai_go = GameObject.Find("场景5/lvdai");
		if(factory_lvdai_go != null){
			factory_lvdai = factory_lvdai_go.GetComponent<TurnMaterialOffset>();
		}
		GameObject factory_bg_go = GameObject.Find("场景5/bg");
		if(factory_bg_go != null){
			factory_bg = factory_bg_go.GetComponent<Factorybg>();
		}
		
		GameObject forest_zhuzi_go = GameObject.Find("森林地面/boss柱子");
		if(forest_zhuzi_go != null){
			s0_zhuziAni = forest_zhuzi_go.GetComponent<Animator>();
			// Setting still true and then false in the same frame leaves the flag false, and speed
			// 3 makes the pillar's animations play three times faster.
			s0_zhuziAni.SetBool("still",true);
			s0_zhuziAni.SetBool("still",false);
			s0_zhuziAni.speed = 3;
		}
	}
	
	/// <summary>
	/// Adds signed moves; toFuHuo, the start item, s_jellyToStep and initJellysData all adjust
	/// gameSteps through this or by direct assignment.
	/// </summary>
	public void updateSteps(int steps){
		gameSteps += steps;
	}
	
	public bool isNoSteps(){
		return gameSteps <= 0;
	}
	
	public void getR_key(Vector3 pos){
		r_keynums++;
	}
	
	/// <summary>
	/// Called whenever a Clearance_桃子 jelly leaves the board (bomb, flame, lightning or thunder
	/// ring, or fall). The target count is gold[1] of the level in TimeMode and 1 in StepMode. Once
	/// the count reaches the target, every imp is destroyed.
	/// </summary>
	public void updateClearance(Vector3 pos){
		ClearanceIndex++;
		int clearNum = 0;
		switch(RankData.instance.gamemode){
		case RankData.GameMode.TimeMode:
			clearNum = RankData.instance.m_关卡数[RankData.rank].gold[1];
			addCollectionFlyFX(pos);
			GameUi.instance.toShowBingo(pos);
			GameUi.instance.toAddFastModeFX();
			// Each clear lowers the delay by one fifteenth; getLastUpSP_TimeMode returns 1 minus
			// it, so from the initial -1.0 the reported value goes 2.0, then about 2.067 after one
			// clear.
			upTimeModeSpDelay -= 0.06666667f;
			break;
		case RankData.GameMode.StepMode:
			clearNum = 1;
			// StepMode clamps the counter at 1, so repeated clears never push ClearanceIndex past
			// the target shown by updatecrank.
			if(ClearanceIndex >= clearNum){
				ClearanceIndex = clearNum;
			}
			GameUi.instance.updatecrank(ClearanceIndex);
			break;
		}
		if(ClearanceIndex >= clearNum){
			destroyAllImp();
		}
	}
	
	/// <summary>
	/// Exact equality: true only on the clear that hits gold[1], which the win checks that follow
	/// updateClearance rely on.
	/// </summary>
	public bool isClearTimeMode(){
		if(RankData.instance.gamemode == RankData.GameMode.TimeMode){
			int clearNum = RankData.instance.m_关卡数[RankData.rank].gold[1];
			return ClearanceIndex == clearNum;
		}
		return false;
	}
	
	public bool isClearStepMode(){
		if(RankData.instance.gamemode == RankData.GameMode.StepMode){
			int clearNum = 1;
			return ClearanceIndex == clearNum;
		}
		return false;
	}
	
	/// <summary>
	/// With clearNum 1 the comparison is against 0, so in StepMode this is true for any
	/// non-negative ClearanceIndex.
	/// </summary>
	public bool isLastStepModeClear(){
		if(RankData.instance.gamemode == RankData.GameMode.StepMode){
			int clearNum = 1;
			return ClearanceIndex >= clearNum-1;
		}
		return false;
	}
	
	/// <summary>
	/// Builds a fresh level. The order matters: the colour tally and key list must exist before
	/// addJellys reads them. moveInstance must be set before initAllCanStayPosition lays out slots.
	/// m_jellyList must be created before rows are added, and addBoss must run before isBossRank is
	/// asked.
	/// </summary>
	public void initJellysData(){
		mr_loseline = GameObject.Find("LoseLine");
		setLoseLineAlpha(0.0f);
		//剩余步数
		gameSteps = RankData.instance.m_关卡数[RankData.rank].step_步数;
		//初始化每局所有扣的集合
		allSlideJelly = new ArrayList();
		
		initDeyingJellyTextures();
		
		GameManager.addFuHuoSteps = 0;
		
		initAllJellys();	//初始化所有出现的果冻的集合
		initPartners_id();	//初始化同伴集合
		
		m_jellyList = new ArrayList();
		Implist = new ArrayList();
		
		int max_h_len = RankData.instance.m_关卡数.Length;
		int h_len = RankData.instance.m_关卡数[RankData.rank].m_果冻行数.Length;
		maxlen_h = h_len;
		m_showh = RankData.instance.m_关卡数[RankData.rank].showline;
		// tempsp is a scroll-speed table indexed by how far up the front row is; addSurplusJelly
		// reads it each frame.
		switch(RankData.instance.gamemode){
		case RankData.GameMode.StepMode:
			tempsp = new float[]{3.0f,
				3.0f,3.0f,3.0f,3.0f,3.0f,3.0f,3.0f,3.0f,3.0f};
			// StepMode example with showline 6: h runs 0..4, so entries 0..4 become 0 and entries
			// 5..9 stay at 3.0, which stops scrolling once the front row is high enough.
			for(int h=0;h<tempsp.Length-m_showh+1;h++){
				tempsp[h] = 0;
			}
			break;
		case RankData.GameMode.TimeMode:
			tempsp = new float[10];
			int[] goldarray = RankData.instance.m_关卡数[RankData.rank].gold;
			int goldnum = 1;
			if(goldarray!=null){
				goldnum = goldarray[0];
			}
			t_mode_slowdown = 1;
			// TimeMode fills tempsp[9-h] = 2 - 0.2h, giving tempsp[9] = 2.0, tempsp[8] = 1.8 down
			// to tempsp[0] = 0.2, which is then overwritten with 0.1.
			for(int h=0;h<tempsp.Length;h++){
				tempsp[tempsp.Length-1-h] = 2-0.2f*h;
			}
			
			tempsp[0] = 0.1f;
			break;
		}
		// Example with 20 level rows and showline 6: moveInstance = -14*0.6 = -8.4, so row 14
		// lands at z = 14*0.6 - 4.5 - 8.4 = -4.5 and row 19 at -1.5.
		moveInstance = -(maxlen_h-m_showh)*v_interval;
		
		
		initAllKeyJellys();
		initAllCanStayPosition();
		// Spawns the shown rows from the last level row backward. v_currentJelly is renewed every
		// pass so that addJellys records the new jellies, and it is set to null afterwards so that
		// later spawns are not recorded.
		for(int g=0;g<m_showh;g++){
			v_currentJelly = new ArrayList();
			addJellys(maxlen_h-1-g,true);
			if(g==m_showh-1){
				
			}
		}
		
		addBoss();
		
		// On non-boss levels the hidden Obstacle row goes one level row beyond the shown ones;
		// checkSlide treats it as the anchor that keeps connected clusters from falling.
		if(!isBossRank()){
			addMountJellys(maxlen_h-m_showh-1,true);
		}
		
		
		
		v_currentJelly = null;
		
		addSceneObstacle();
		
		
		allSameJelly = new ArrayList();
		
		shapeEliminateList = new ArrayList();
		shapeJellyList = new ArrayList();
		
		initGameReadyItems();
	}
	
	//初始化该关卡出现的所有果冻的集合
	private void initAllJellys(){
		// Tallies how many jellies of each colour the level data holds (G types folded into base
		// colours); addJellys decrements the tally as jellies are actually placed.
		allJellysList = new ArrayList();
		int h_len = RankData.instance.m_关卡数[RankData.rank].m_果冻行数.Length;
		for(int i=0;i<(int)h_len;i++){
			int v_len = RankData.instance.m_关卡数[RankData.rank].m_果冻行数[i].m_行果冻数.Length;
			for(int j=0;j< v_len;j++){
				Jelly.TYPE_ID temptypeid = RankData.instance.m_关卡数[RankData.rank].m_果冻行数[i].m_行果冻数[j];
				temptypeid = changG_JellyType(temptypeid);
				addJellyInAllList(GameManager.instance.getNewType(temptypeid));//添加到所有果冻集合
			}
		}
	}
	
	
	
	
	
	/// <summary>
	/// Increments the first entry whose type matches directly or through checkNewM_JellyType or
	/// checkNewPackageType. Otherwise it creates an entry only when the type (or a mapped type) is
	/// in the level's m_随机总颜色 list, so types outside that list are never counted.
	/// </summary>
	private void addJellyInAllList(Jelly.TYPE_ID type){
		
		for(int i=0;i<allJellysList.Count;i++){
			allJellys one = (allJellys)allJellysList[i];
			if(one.type == type || GameManager.instance.checkNewM_JellyType(type) == one.type || GameManager.instance.checkNewPackageType(type) == one.type ){
				one.num++;
				return;
			}
		}
		
		
		Jelly.TYPE_ID[] allRankJellys = RankData.instance.m_关卡数[RankData.rank].m_随机总颜色;
		for(int i=0;i<allRankJellys.Length;i++){
			if(type == allRankJellys[i] || GameManager.instance.checkNewM_JellyType(type) == allRankJellys[i] || GameManager.instance.checkNewPackageType(type) == allRankJellys[i]){
				allJellys one = new allJellys();
				one.type = type;
				one.num++;
				allJellysList.Add(one);
				break;
			}
		}
	}
	/// <summary>
	/// Decrements every entry of that exact type and never goes below zero, so duplicate or surplus
	/// removals are harmless.
	/// </summary>
	private void removeUsedJellyInList(Jelly.TYPE_ID type){
		for(int i=0;i<allJellysList.Count;i++){
			allJellys one = (allJellys)allJellysList[i];
			if(one.type == type){
				if(one.num>0){
					one.num--;
				}
			}
		}
	}
	/// <summary>
	/// Remaining count for one type, or 0 when the type was never tallied.
	/// </summary>
	public int getLaveJellyInList(Jelly.TYPE_ID type){
		for(int i=0;i<allJellysList.Count;i++){
			allJellys one = (allJellys)allJellysList[i];
			if(one.type == type){
				return one.num;
			}
		}
		return 0;
	}
	/// <summary>
	/// Types with a positive remaining count; a type appears once even if several entries share it.
	/// </summary>
	public ArrayList getLaveJellyInList(){
		ArrayList allUsed = new ArrayList();
		for(int i=0;i<allJellysList.Count;i++){
			allJellys one = (allJellys)allJellysList[i];
			if(one.num>0){
				allUsed.Add(one.type);
			}
		}
		return allUsed;
	}
	
	public Transform trans_magichit;
	
	public void addMagicHitFX(Vector3 pos){
		Instantiate(trans_magichit,pos,Quaternion.identity);
	}
	
	private int sosfxSt = 0;
	private float sosDelay = 0;
	public Transform trans_sosfx;
	/// <summary>
	/// Two-state timer. State 0 counts sosDelay down, then picks a new delay of 5 to 9 whole
	/// seconds (the int Random.Range excludes 10) and moves to state 1. State 1 attaches the effect
	/// to a random Clearance_柠檬 jelly and returns to 0; with no such jelly it stays in state 1 and
	/// retries every frame.
	/// </summary>
	private void updateSOSFX(){
		switch(sosfxSt){
		case 0:
			sosDelay -= Time.deltaTime;
			if(sosDelay<=0){
				sosDelay = Random.Range(5,10);
				sosfxSt++;
			}
			break;
		case 1:
			System.Collections.Generic.List<Jelly> lnList = new System.Collections.Generic.List<Jelly>();
			foreach(Jelly j in m_jellyList){
				if(j!=null){
					if(j.m_type == Jelly.TYPE_ID.Clearance_柠檬){
						lnList.Add(j);
					}
				}
			}
			if(lnList.Count>0){
				Jelly tempj = lnList[Random.Range(0,lnList.Count)];
				Transform sosfxs = (Transform)Instantiate(trans_sosfx);
				sosfxs.parent = tempj.transform;
				sosfxs.localScale = new Vector3(1,1,1);
				// The effect is parented to the jelly, so it follows the jelly as the board
				// scrolls; 0.9 lifts it above the jelly.
				sosfxs.localPosition = new Vector3(0,0.9f,0);
				sosfxSt = 0;
			}
			break;
		}
	}
	
	AudioSource m_audio;
	public AudioClip a_rot;
	public AudioClip a_star;
	public AudioClip a_out1;
	public AudioClip a_goldup;
	public AudioClip a_addhauntedj;
	public AudioClip a_jellymorph;
	public AudioClip a_jellysilde;
	public AudioClip a_lastpush;
	public AudioClip a_hitwall;
	public AudioClip a_gamewin;
	public AudioClip a_droploseline;
	public AudioClip a_fastModeWinning;
	public AudioClip a_fastModeTurn;
	public AudioClip a_Rescue_panda;
	public AudioClip[] a_winStar0;
	/// <summary>
	/// PlayOneShot lets clips overlap on the single cached AudioSource instead of cutting one
	/// another off.
	/// </summary>
	public void playSound(AudioClip audio_clip){
		m_audio.PlayOneShot(audio_clip);
	}
	
	/// <summary>
	/// Returns slots whose x is in [-2.125, 2.0] and whose z is in [-4.5, -0.75]; since slots
	/// scroll, the result changes as the board moves.
	/// </summary>
	public System.Collections.ArrayList getDesignatedAreaPoint(){
		System.Collections.ArrayList varray = new ArrayList();
		foreach(Vector3 v in m_allPosition){
			if(v.z >= -4.5f && v.z <= -0.75f && v.x >= -2.125f && v.x <= 2.0f){
				varray.Add(v);
			}
		}
		return varray;
	}
	
	
	[System.Serializable]
	public class StarTexture{
		public Texture2D texture;
		public int num;
	}
	public StarTexture[] starTextures;
	/// <summary>
	/// Returns the texture for the first entry whose num matches, falling back to entry 0; an empty
	/// starTextures array throws IndexOutOfRangeException.
	/// </summary>
	public Texture2D getStarNumTexture(int num){
		foreach(StarTexture st in starTextures){
			if(st.num == num){
				return st.texture;
			}
		}
		return starTextures[0].texture;
	}
	
	/// <summary>
	/// Level rows not yet spawned as listed rows: the total row count minus addedJellyLine, which
	/// only addJellys with isList increments.
	/// </summary>
	public int getLastLinesJelly(){
		int len = RankData.instance.m_关卡数[RankData.rank].m_果冻行数.Length;
		return RankData.instance.m_关卡数[RankData.rank].m_果冻行数.Length-addedJellyLine;
	}
	
	/// <summary>
	/// Default spacings: h_interval between columns and v_interval between rows; most distance
	/// thresholds below are built from these values.
	/// </summary>
	public float h_interval = 0.3f;
	public float v_interval = 0.6f;
	
	[System.Serializable]
	public class DyeingTable{
		public Transform transDyeing;
		public Jelly.TYPE_ID dyeingType;
	}
	public DyeingTable[] m_DyeingTables;
	[System.Serializable]
	public class JellysTable{
		public Jelly.TYPE_ID m_jellyType;
		public Transform jellyPrefab;
		public string name;
	}
	public JellysTable[] m_allJelly;
	
	/// <summary>
	/// Linear lookup of the burst effect for a dyeing type; returns null when no table entry
	/// matches.
	/// </summary>
	public Transform FindDyeingBoomPrefab(Jelly.TYPE_ID dyeingType){
        foreach(DyeingTable one in m_DyeingTables){
            if(dyeingType == one.dyeingType){
                return one.transDyeing;
            }
        }
        return null;
    }
	
	/// <summary>
	/// Returns the prefab of the first table entry with that type, or null for NULL or unknown
	/// types.
	/// </summary>
	public Transform FindJelly(Jelly.TYPE_ID j){
		if(j == Jelly.TYPE_ID.NULL){
			return null;
		}
		foreach(JellysTable one in m_allJelly){
			if(one.m_jellyType == j){
				return one.jellyPrefab;
			}
		}
		return null;
	}
	/// <summary>
	/// Matches the table's name field exactly; backJellyList passes gameObject names such as
	/// "GoldJelly(Clone)", so lookups from there only hit entries named that way.
	/// </summary>
	public Transform FindJelly(string name){
		if(name.CompareTo(string.Empty) == 0){
			return null;
		}
		foreach(JellysTable one in m_allJelly){
			if(one.name.CompareTo(name) == 0){
				return one.jellyPrefab;
			}
		}
		return null;
	}
	
	private ArrayList Implist;
	public Transform tans_Imp;
	
	private void addImp(){
		
	}
	
	/// <summary>
	/// Spawns an imp bound to its host jelly and tracks it in Implist, so that destroyAllImp,
	/// removeImp and the undo snapshot can find it later.
	/// </summary>
	private void addImp(Jelly g_j){
		
		Transform impPrefab = (Transform)Instantiate(tans_Imp);
		Imp imp = impPrefab.GetComponent<Imp>();
		imp.init();
		imp.init(Imp.moveType.type1,0,0);
		imp.setImpHost(g_j);
		
		Implist.Add(imp);
	}
	
	/// <summary>
	/// Destroys every tracked imp and starts a new list, so that nothing keeps references to
	/// destroyed objects.
	/// </summary>
	private void destroyAllImp(){
		foreach(Imp one in Implist){
			Destroy(one.gameObject);
		}
		Implist = new ArrayList();
	}
	/// <summary>
	/// Removes imps flagged isCanDestory and logs how many were removed.
	/// </summary>
	private void destroyNoFlyImp(){
		int num = 0;
		for(int i=0;i<Implist.Count;i++){
			Imp tempImp = (Imp)Implist[i];
			if(tempImp.isCanDestory || tempImp == null){
				num ++;
				removeImp(tempImp);
			}
		}
		Debug.Log("时间返回被摧毁的鬼数量==="+num);
	}
	/// <summary>
	/// Destroys the imp's object only while it still exists, but always removes the entry, which
	/// also clears out null entries.
	/// </summary>
	public void removeImp(Imp imp){
		if(imp != null){
			Destroy(imp.gameObject);
		}
		Implist.Remove(imp);
	}
	/// <summary>
	/// Removes the imps whose host is the given jelly.
	/// </summary>
	private void destroyImp(Jelly j){
		for(int i=0;i<Implist.Count;i++){
			Imp tempImp = (Imp)Implist[i];
			if(tempImp.impHost == j){
				removeImp(tempImp);
			}
		}
	}
	
	public void addImpdieFX(Vector3 pos){
		Instantiate(trans_impdiefx,pos,Quaternion.identity);
	}
	
	/// <summary>
	/// 更新鬼
	/// </summary>
	private void updateImps(){
		
	}
	/// <summary>
	/// 调整鬼的移动目标坐标
	/// </summary>
	private void updateImpTargetpos(float sp){
		// Passes the scroll step of moveJelly on to every imp, so their targets move with the
		// board.
		foreach(Imp one in Implist){
			one.updateTargetpos(sp);
		}
	}
	/// <summary>
	/// 鬼消失了没有
	/// </summary>
	private bool isImpDisappear(){
		foreach(Imp one in Implist){
			if(one.isDisappear()){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// 获取鬼的停靠位置
	/// </summary>
	/// <returns>The position of the Imp stay.</returns>
	public Vector3 getImpStayPos(Jelly.TYPE_ID getType){
		
		
		
		UpdateJellyList();
		if(m_jellyList.Count == 0){
			return Vector3.zero;
		}
		int i = 0;
		Jelly temp_j = (Jelly)m_jellyList[i];
		while(temp_j == null){
			if(i<m_jellyList.Count){
				i++;
				temp_j = (Jelly)m_jellyList[i];
			}
		}
		
		// Finds the jelly furthest along z, the front of the board.
		foreach(Jelly j in m_jellyList){
			if(j != null){
				if(j.transform.position.z > temp_j.transform.position.z){
					temp_j = j;
				}
			}
		}
		
		ArrayList AP_list = new ArrayList();
		getNearestNullPoint(AP_list,temp_j.transform.position);
		Vector3 temp_p = Vector3.zero;
		foreach(Vector3 v in AP_list){
			if(v.z > temp_j.transform.position.z){
				temp_p = v;
			}
		}
		// newPoints starts as a copy of all slots; removing the occupied ones leaves the empty
		// slots the flood fill may walk.
		newPoints = new ArrayList();
		foreach(Vector3 v in m_allPosition){
			newPoints.Add(v);
		}
		
		
		for(int j=0;j<newPoints.Count;){
			bool issame = false;
			Vector3 v = (Vector3)newPoints[j];
			foreach(Jelly o in m_jellyList){
				// Exact Equals: a slot counts as occupied only when a jelly sits exactly on it,
				// which holds for jellies snapped to slots.
				if(o.transform.position.Equals(v)){
					newPoints.RemoveAt(j);
					issame = true;
				}else{
					
				}
			}
			if(!issame){
				j++;
			}
		}
		
		
		maxNullpoints = new ArrayList();
		maxCanStayPos = new ArrayList();//最大空位坐标集合
		ArrayList slist = new ArrayList();
		
		checkMaxNullPoints(temp_p);
		
		foreach(Jelly j in m_jellyList){
			if(j!=null){
				for(int w = 0;w<maxNullpoints.Count;w++){
					Vector3 wp = (Vector3)maxNullpoints[w];
					float wdis = Vector3.Distance(wp,j.transform.position);
					if(wdis <= minDis+0.1f){
						if(j.m_type == getType || GameManager.instance.checkNewM_JellyType(j.m_type) == getType){
							//附近有果冻所需要的类型：不理想（鬼的首选位置）
							slist.Add(wp);
							
						}else{
							//附近有果冻但不是所需要的类型：优秀(次选坐标值)
							maxCanStayPos.Add(wp);
						}
					}
				}
			}
		}
		
		if(maxCanStayPos.Count>0){
			Vector3 retVector = (Vector3)maxCanStayPos[Random.Range(0,maxCanStayPos.Count)];
			
			// v is 0..99, so v >= 20 happens 80 times in 100; in that case an slist slot replaces
			// the default when slist has any.
			int v = Random.Range(0,100);//概率去选择合适的坐标
			if(v>=20){//优秀
				
				
				if(slist.Count>0){
					retVector = (Vector3)slist[Random.Range(0,slist.Count)];
				}
			}
			
			return retVector;
		}else{
			
			return Vector3.zero;
		}
	}
	
	ArrayList maxNullpoints;
	ArrayList newPoints;
	ArrayList maxCanStayPos;
	
	/// <summary>
	/// Recursive flood fill. A slot at distance d from p with v_interval/2 &lt; d &lt;= minDis+0.1
	/// (about 0.3 to 0.79 with defaults) moves from newPoints to maxNullpoints and becomes the next
	/// centre. Removing slots as they are visited ends the recursion.
	/// </summary>
	void checkMaxNullPoints(Vector3 p){
		
		for(int i = 0;i<newPoints.Count;){
			Vector3 np = (Vector3)newPoints[i];
			float dis = Vector3.Distance(np,p);
			
			if(dis <= minDis+0.1f && dis > v_interval/2){
				maxNullpoints.Add(np);
				newPoints.RemoveAt(i);
				checkMaxNullPoints(np);
			}else{
				i++;
			}
			
		}
	}
	/// <summary>
	/// True when no live jelly is within minDis+0.2, a slightly wider ring than plain adjacency.
	/// </summary>
	public bool isNullRound(Vector3 v){
		
		foreach(Jelly j in m_jellyList){
			if(j != null){
				float dis = Vector3.Distance(j.transform.position,v);
				if(dis <= minDis+0.2f){
					return false;
				}
			}
		}
		return true;
	}
	/// <summary>
	/// Returns the first jelly closer than half a row spacing (0.3 by default), which counts as
	/// occupying that point.
	/// </summary>
	public Jelly isTargetJelly(Vector3 target){
		
		foreach(Jelly j in m_jellyList){
			if(j != null){
				
				float dis = Vector3.Distance(j.transform.position,target);
				if(dis < v_interval/2){
					return j;
				}
			}
		}
		return null;
	}
	
	
	/// <summary>
	/// Runs the star rotation for each Star_星星 jelly whose toTurnstarJelly reports it should turn.
	/// </summary>
	private void updateStarJellyAround(){
		for(int i=0;i<m_jellyList.Count;i++){
			
			Jelly tempj = (Jelly)m_jellyList[i];
			
			
			if(tempj.m_type == Jelly.TYPE_ID.Star_星星 && tempj.toTurnstarJelly()){
				checkStarJellyAround(tempj);
			}
		}
	}
	//星星碰撞后的事件
	private void checkStarJellyAround(Jelly starj){
		
		
		//将星星周围的空位设置为空气泡
		Vector3 pos = starj.transform.position;
		
		ArrayList thisPointAround = new ArrayList();
		getNearestNullPoint(thisPointAround,pos);
		
		foreach(Vector3 v in thisPointAround){
			addJellyToScene(Jelly.TYPE_ID.AirBubbles_空气泡,v);
		}
		
		//判定周围果冻是否满足旋转条件
		ArrayList sameLenArray = new ArrayList();
		ArrayList sameposjellyArray = new ArrayList();
		foreach(Jelly j in m_jellyList){
			// Compares x and z only; other stars are excluded, so a star never rotates another
			// star.
			float thisdis = Vector2.Distance(new Vector2(j.transform.position.x,j.transform.position.z),new Vector2(pos.x,pos.z));
			if(thisdis <= minDis && j.m_type != starj.m_type){
				sameLenArray.Add(j);
			}
		}
		
		
		
		Vector3[] vector3s = new Vector3[]{
			new Vector3(pos.x+v_interval,pos.y,pos.z),
			new Vector3(pos.x+(v_interval/2),pos.y,pos.z-v_interval),
			new Vector3(pos.x-(v_interval/2),pos.y,pos.z-v_interval),
			new Vector3(pos.x-v_interval,pos.y,pos.z),
			new Vector3(pos.x-(v_interval/2),pos.y,pos.z+v_interval),
			new Vector3(pos.x+(v_interval/2),pos.y,pos.z+v_interval),
			
			};
		
		for(int i=0;i<vector3s.Length;i++){
			for(int j=0;j<sameLenArray.Count;j++){
				Jelly thisj = (Jelly)sameLenArray[j];
				Vector3 thisv = thisj.transform.position;
				// Keeps only neighbours within 0.1 of one of the six direction points, in
				// direction order, which fixes the rotation order.
				float thishis = Vector2.Distance(new Vector2(thisj.transform.position.x,thisj.transform.position.z),new Vector2(vector3s[i].x,vector3s[i].z));
				if(thishis<0.1f){
					sameposjellyArray.Add(thisj);
				}
			}
		}
		
		for(int i = 0;i<sameposjellyArray.Count;i++){
			Jelly j = (Jelly)sameposjellyArray[i];
			int toindex = i+1;
			toindex %= sameposjellyArray.Count;
			Jelly tojelly = (Jelly)sameposjellyArray[toindex];
			Vector3 v = tojelly.transform.position;
			j.toMoveTarget(v,0.1f);
		}
		// The post-increment passes the old count to the achievement and stores the new count in
		// PlayerPrefs.
		Achievement.updateAchRate(39,GameManager.hitfrequency_star++);
		PlayerPrefs.SetInt("hitfrequency_star",GameManager.hitfrequency_star);
		m_audio.PlayOneShot(a_star);
	}
	
	public Transform trans_boss;
	
	private ArrayList bossList;
	/// <summary>
	/// bossList is always recreated so that isBossRank and isBossLand work on every level; a boss
	/// is only spawned when the level defines bossTypes.
	/// </summary>
	private void addBoss(){
		
		RankData.RankDataTable.BossTypes[] bossTypes = RankData.instance.m_关卡数[RankData.rank].bossTypes;
		
		
		bossList = new ArrayList();
		if(bossTypes == null){
			return;
		}
		addBossToScene();
	}
	
	private void saveBossTaList(){
	}
	
	private void resBossJellys(){
	}
	
	public void backBossJellys(Jelly j){
	}
	
	
	/// <summary>
	/// Asks the first boss only; false when there is no boss.
	/// </summary>
	public bool isBossLand(){
		if(bossList.Count>0){
			NewBoss2 firstBoss = (NewBoss2)bossList[0];
			return firstBoss.isBossLand();
		}else{
			return false;
		}
	}
	/// <summary>
	/// Hands the boss the number of Clearance_桃子 jellies on the board right now; initJellysData
	/// calls addBoss after the first rows exist, so they are counted.
	/// </summary>
	public void addBossToScene(){
		Transform b = (Transform)Instantiate(trans_boss);
		
		NewBoss2 tempBoss = b.GetComponent<NewBoss2>();
		tempBoss.updateDiamondNums(getDiamondNums());
		bossList.Add(tempBoss);
	}
	public int getDiamondNums(){
		int num = 0;
		foreach(Jelly j in m_jellyList){
			if(j!=null){
				if(j.m_type == Jelly.TYPE_ID.Clearance_桃子){
					num++;
				}
			}
		}
		return num;
	}
	private int bossAddID;
	
	
	/// <summary>
	/// Refills the board for a boss fight by cycling through blocks of showline level rows.
	/// Example: 18 rows and showline 6 give addX = 3, and bossAddID steps 1, 2, 0, 1, and so on.
	/// The first refill therefore spawns rows 11..6 with moveInstance = -(18-12)*0.6 = -3.6,
	/// because block 0 was spawned by initJellysData.
	/// </summary>
	public void addBossJellysInScene(){
		
		
		int showline = RankData.instance.m_关卡数[RankData.rank].showline;
		ArrayList j_list = new ArrayList();
		bossAddID++;
		int addX = maxlen_h/showline;
		if(bossAddID > addX-1){
			bossAddID = 0;
		}
		
		int minAPoint = bossAddID*showline;
		int maxAPoint = showline+bossAddID*showline;
		
		
		moveInstance = -(maxlen_h-(showline+bossAddID*showline))*v_interval;
		for(int i=minAPoint;i<maxAPoint;i++){
			addJellys(maxlen_h-1-i,true);
		}
		
		foreach(Jelly j in m_jellyList){
			// Plays the spawn effect at every jelly on the board, not only at the new ones.
			addBossTaFX(j.transform.position);
		}
	}
	public Transform trans_FX_addHauntedJ;
	public void addBossTaFX(Vector3 pos){
		Instantiate(trans_FX_addHauntedJ,pos,Quaternion.identity);
	}
	
	public Transform trans_FX_shandian;
	
	
	public void addShandianFX(Vector3 pos){
		Instantiate(trans_FX_shandian,pos,Quaternion.identity);
	}
	
	
	public void addU_jellydiefx(Vector3 pos){
		Instantiate(trans_ujellydiefx,pos,Quaternion.identity);
	}
	
	public bool isBossRank(){
		
		return (bossList.Count>0);
	}
	
	private void updateBoss(){
	}
	
	
	/// <summary>
	/// True once the front row has reached the given z; with an empty board the front counts as
	/// -4.5.
	/// </summary>
	public bool isStopAddJelly(float line){
		 float maxZ = checkjellys_maxz();
		if(maxZ>=line){
			return true;
		}
		return false;
	}
	/// <summary>
	/// Highest jelly z, starting from -4.5, so an empty or fully low board reports -4.5.
	/// </summary>
	private float checkjellys_maxz(){
		float maxz = -4.5f;
		foreach(Jelly one in m_jellyList){
			if(one != null){
				if(one.transform.position.z > maxz){
					maxz = one.transform.position.z;
				}
			}
		}
		return maxz;
	}
	
	public ArrayList getDiamondPos(){
		ArrayList idp = new ArrayList();
		foreach(Jelly j in m_jellyList){
			if(j.m_type == Jelly.TYPE_ID.Clearance_桃子){
				idp.Add(j.transform.position);
			}
		}
		return idp;
	}
	
	/// <summary>
	/// Returns the first jelly within 0.1 of the point, which is effectively the jelly on that
	/// slot.
	/// </summary>
	public Jelly getPosJelly(Vector3 jpos){
		foreach(Jelly j in m_jellyList){
			float dis = Vector3.Distance(j.transform.position,jpos);
			if(dis < 0.1f){
				return j;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Turns a random board jelly into a Clearance_桃子 at the same spot. It retries recursively if
	/// the entry picked is null. The old jelly is destroyed and its list entry becomes null, to be
	/// pruned by UpdateJellyList.
	/// </summary>
	public void outNewDiamond(){
		UpdateJellyList();
		if(m_jellyList.Count==0){
			return;
		}
		
		Jelly tempj = (Jelly)m_jellyList[Random.Range(0,m_jellyList.Count)];
		
		if(tempj == null){
			outNewDiamond();
			Debug.Log("1111111111111111111111111111111111");
			return;
		}
		addJellyToScene(Jelly.TYPE_ID.Clearance_桃子,tempj.transform.position);
		Instantiate(trans_outzs,tempj.transform.position+new Vector3(0,0.4f,0),Quaternion.identity);
		Destroy(tempj.gameObject);
	}
	
	private TurnMaterialOffset factory_lvdai;
	private Factorybg factory_bg;
	public Transform trans_FactoryJet;
	private ArrayList factoryJets;
	public Transform trans_blackhole;
	private Ice_Clouds iceClouds;
	public Transform trans_iceclouds;
	
	/// <summary>
	/// Places a jet for each Factory scene element. An entry at location (0,0) ends the whole
	/// method, so later entries are not placed. z = 3 - locationy/100*7.5, so locationy 0 gives z 3
	/// and 100 gives z -4.5. locationx below 50 puts the jet at x 3.5 facing the other way.
	/// </summary>
	private void addFactoryJet(){
		RankData.RankDataTable.SenceTypes[] types = RankData.instance.m_关卡数[RankData.rank].m_场景元素;
		factoryJets = new ArrayList();
		if(types != null){
			for(int i=0;i<types.Length;i++){
				if(types[i].m_sType == Sence.SenceType.Factory){
					if(types[i].locationx == 0 && types[i].locationy == 0){
						return;
					}
					Transform temp = (Transform)Instantiate(trans_FactoryJet);
					Jetpipe jet = temp.GetComponent<Jetpipe>();
					jet.min_delay = types[i].losemintime;
					jet.max_delay = types[i].losemaxtime;
					jet.c_outTime = types[i].outtime;
					float posx = 0;
					if(types[i].locationx<50){
						jet.isLeft = true;
						posx = 3.5f;
						jet.transform.eulerAngles = new Vector3(0,180,0);
					}else{
						posx = -3.5f;
					}
					jet.transform.position = new Vector3(posx,-0.4f,3-types[i].locationy/100f*7.5f);
					factoryJets.Add(jet);
				}
			}
		}
	}
	
	private void updateFactoryJet(){
	}
	
	/// <summary>
	/// Spawns a black hole for each Rainbow scene element with its timings; an entry at (0,0) ends
	/// the method, as in addFactoryJet.
	/// </summary>
	private void addRainbowBlackHole(){
		RankData.RankDataTable.SenceTypes[] types = RankData.instance.m_关卡数[RankData.rank].m_场景元素;
		if(types != null){
			for(int i=0;i<types.Length;i++){
				if(types[i].m_sType == Sence.SenceType.Rainbow){
					if(types[i].locationx == 0 && types[i].locationy == 0){
						return;
					}
					Transform temp = (Transform)Instantiate(trans_blackhole);
					Magnetic magnetic = temp.GetComponent<Magnetic>();
					magnetic.c_inTime = types[i].intime;
					magnetic.loseMinTime = types[i].losemintime;
					magnetic.loseMaxTime = types[i].losemaxtime;
					magnetic.toOut();
				}
			}
		}
	}
	
	/// <summary>
	/// Reads only the first scene element, so m_场景元素 must hold at least one entry; clouds appear
	/// for Snow scenes with a positive locationy.
	/// </summary>
	private void addIceClouds(){
		Sence.SenceType stype = RankData.instance.m_关卡数[RankData.rank].m_场景元素[0].m_sType;
		float locationy = RankData.instance.m_关卡数[RankData.rank].m_场景元素[0].locationy;
		if(stype == Sence.SenceType.Snow && locationy > 0){
			Transform temp = (Transform)Instantiate(trans_iceclouds);
			iceClouds = temp.GetComponent<Ice_Clouds>();
		}
	}
	
	/// <summary>
	/// The cloud wrappers below all do nothing when the level has no ice clouds.
	/// </summary>
	private void updateClouds(){
		if(iceClouds != null){
			iceClouds.updateClouds();
		}
	}
	
	public void forwardClouds(){
		if(iceClouds != null){
			iceClouds.forwardClouds();
		}
	}
	
	public void backClouds(int index){
		if(iceClouds != null){
			iceClouds.backClouds(index);
		}
	}
	
	public void appearClouds(){
		if(iceClouds != null){
			iceClouds.toAppear();
		}
	}
	
	public void leaveClouds(){
		if(iceClouds != null){
			iceClouds.toLeave();
		}
	}
	
	/// <summary>
	/// Revive: clears jellies with z &gt;= 3 - 4*0.6 = 0.6, near the lose line, restores UI and
	/// music, and grants 60 boss seconds in BossMode. It also adds two persisted clocks and ten
	/// moves; the ten moves are also recorded in addFuHuoSteps.
	/// </summary>
	public void toFuHuo(){
		cleanLineJellys(4);
		GameManager.instance.isHaveBackTime = false;
		GameUi.instance.setGameUiAlpha(255);
		Sence.instance.backSceneMusic();
		if(RankData.instance.gamemode == RankData.GameMode.BossMode){
			GameUi.instance.addBossTime(60);
		}
		GameManager.timeclocknum += 2;
		PlayerPrefs.SetInt("timeclocknum",GameManager.timeclocknum);
		GameManager.addFuHuoSteps += 10;
		instance.updateSteps(10);
		Achievement2.addcondition(32,1,false);
	}
	
	public void cleanLineJellys(int line){
		ArrayList cleanList = new ArrayList();
		float lineZ = 3-line*v_interval;
		for(int i=0;i<m_jellyList.Count;i++){
			Jelly j = (Jelly)m_jellyList[i];
			if(j.transform.position.z >= lineZ && j.m_type != Jelly.TYPE_ID.Obstacle){
				if(!isBossRank()){
					if(j.m_type != Jelly.TYPE_ID.Clearance_桃子){
						cleanList.Add(j);
					}
				}else{
					cleanList.Add(j);
				}
			}
		}
		for(int i=0;i<cleanList.Count;i++){
			Jelly j = (Jelly)cleanList[i];
			j.m_state = Jelly.State.MARKED;
			addFX_Eliminate(j.transform.position);
			Destroy(j.gameObject);
			m_jellyList.Remove(j);
		}
		checkIsSlide();
	}
	
	/// <summary>
	/// Triggers the light display on every Monitors jelly; toEliminate calls this on every landing.
	/// </summary>
	private void addMonitors(){
		foreach(Jelly j in m_jellyList){
			if(j.m_type == Jelly.TYPE_ID.Monitors){
				j.addMonitorsLights();
			}
		}
	}
	
	public Transform trans_outzs;
	public Transform trans_flyzs;
	
	public Transform trans_FX_zs;
	public Transform trans_iceFX;
	/// <summary>
	/// Per-frame scroll. It first bails out during teaching, the fast-mode effect, a win, boss
	/// levels and once a non-mount Obstacle is in play. addSurplusJelly then updates the speed and
	/// target. While v_moves is short of target_movev, everything moves forward by the same step;
	/// once it arrives, the scene-specific row spawn animation runs.
	/// </summary>
	private void moveJelly(){
		
		if(RankData.instance.gamemode == RankData.GameMode.TimeMode && newTeaching.instance.isTeaching()){
			return;
		}
		
		if(GameUi.instance.isFastModeFX_Show()){
			return;
		}
		
		if(GameManager.instance.isGameWin){
			return;
		}
		
		if(isBossRank()){
			
			return;
		}
		
		if(isFinallyGame()){
			return;
		}
		
		addSurplusJelly();//加上补上去的空行
		
		// target_movev starts at 0 and is only raised by addSurplusJelly above, so nothing moves
		// before that.
		if(target_movev == 0){
			return;
		}
		if(v_moves<target_movev){
			
			
			// The scroll waits while any jelly is morphing, the undo clock is running, or a
			// removal is still queued.
			if(isJellyMorph() || !BackTimeClock.instance.isOver() || allSameJelly.Count>0){
				return;
			}
			
			// The step is capped at the remaining gap. Example: targetmovesp 3 and deltaTime 0.02
			// give 0.06, but with 0.04 left the step is 0.04, so the board never overshoots the
			// target.
			float temp_movesp = Mathf.Min(targetmovesp*Time.deltaTime,Mathf.Abs(v_moves-target_movev));
			
			v_moves+=temp_movesp;
			mountpoint_z +=temp_movesp;
			updateImpTargetpos(temp_movesp);
			if(factory_lvdai != null){
				factory_lvdai.move(temp_movesp/10,false,true);
			}
			foreach(Jelly one in m_jellyList){
				if(one != null){
					one.H_MoveJelly(temp_movesp);
				}
			}
			if(allSameJelly != null){
				if(allSameJelly.Count > 2){
					foreach(Jelly one in allSameJelly){
						if(one != null){
							one.H_MoveJelly(temp_movesp);
						}
					}
				}
			}
			
			// Slots are value types in an ArrayList, so each one has to be read, changed and
			// written back.
			for(int i=0;i<m_allPosition.Count;i++){
				Vector3 temp_j = (Vector3)m_allPosition[i];
				temp_j.z+=temp_movesp;
				m_allPosition[i] = temp_j;
			}
		}else{
			// Once the target is reached, the scene type of the first scene element picks the
			// spawn animation; Rainbow reuses the factory one.
			Sence.SenceType temp_stype = RankData.instance.m_关卡数[RankData.rank].m_场景元素[0].m_sType;
			switch(temp_stype){
			case Sence.SenceType.Jungle:
				addJungleJelly();
				break;
			case Sence.SenceType.HauntedHouse:
				addHauntedAdditionJelly();
				break;
			case Sence.SenceType.Snow:
				addIceAdditionJelly();
				break;
			case Sence.SenceType.Factory:
				addFactoryJelly();
				break;
			case Sence.SenceType.Rainbow:
				addFactoryJelly();
				break;
			}
		}
	}
	
	
	/// <summary>
	/// Jungle spawn: a preview row is made 5 units to the side and slides in at 40 units per
	/// second, which takes 0.125 s. Colliders stay off while it moves, and when the offset reaches
	/// 0 the preview is swapped for the real row.
	/// </summary>
	private void addJungleJelly(){
		if(isCanAddSurplusJelly){
			move_h_instance = -5.0f;
			addJellys(maxlen_h-m_showh,false);
			isCanAddSurplusJelly = false;
		}
		
		move_h_instance = Mathf.MoveTowards(move_h_instance,0,40*Time.deltaTime);
		if(move_h_instance != 0){
			foreach(Jelly one in v_currentJelly){
				if(one != null){
					one.transform.Translate(new Vector3(40*Time.deltaTime,0,0));
					one.collider.enabled = false;
				}
			}
		}else{
			addRealAdditionJelly();
		}
	}
	/// <summary>
	/// Haunted house spawn: the real row appears at once; addrealjfx_list holds the jellies
	/// addJellys just created, so each gets the spawn effect.
	/// </summary>
	private void addHauntedAdditionJelly(){
		if(isCanAddSurplusJelly){
			m_audio.PlayOneShot(a_addhauntedj);
			addRealAdditionJelly();
			foreach(Jelly j in addrealjfx_list){
				Instantiate(trans_FX_addHauntedJ,j.transform.position,Quaternion.identity);
			}
			isCanAddSurplusJelly = false;
		}
	}
	
	public Transform trans_AirBrush;
	
	/// <summary>
	/// Ice spawn, spread over frames. First a preview row is made 1.5 below its slot; next, each
	/// preview jelly jumps 1.5 forward, after which move_v_instance is 0; last, once none is still
	/// jumping, the preview is swapped for the real row.
	/// </summary>
	private void addIceAdditionJelly(){
		if(isCanAddSurplusJelly){
			move_v_instance = -1.5f;
			addJellys(maxlen_h-m_showh,false);
			m_audio.PlayOneShot(a_out1);
			isCanAddSurplusJelly = false;
		}else if(move_v_instance != 0){
			foreach(Jelly one in v_currentJelly){
				if(one != null){
					Vector3 addPupPos = one.transform.position+new Vector3(0,0,1.5f);
					
					
					
					one.collider.enabled = false;
					one.toJump(addPupPos,6.0f);
					
				}
			}
			move_v_instance = 0;
		}else if(v_currentJelly != null){
			bool isL = true;
			foreach(Jelly one in v_currentJelly){
				if(one.isJump()){
					isL = false;
				}
			}
			if(isL){
				addRealAdditionJelly();
			}
		}
	}
	
	/// <summary>
	/// Same three phases as the ice spawn, plus the factory background's push animation when the
	/// scene has one.
	/// </summary>
	private void addFactoryJelly(){
		if(isCanAddSurplusJelly){
			move_v_instance = -1.5f;
			addJellys(maxlen_h-m_showh,false);
			m_audio.PlayOneShot(a_out1);
			isCanAddSurplusJelly = false;
		}else if(move_v_instance != 0){
			if(factory_bg != null){
				factory_bg.toPush();
			}
			foreach(Jelly one in v_currentJelly){
				if(one != null){
					Vector3 addPupPos = one.transform.position+new Vector3(0,0,1.5f);
					
					one.collider.enabled = false;
					one.toJump(addPupPos,6.0f);
					
				}
			}
			move_v_instance = 0;
		}else if(v_currentJelly != null){
			bool isL = true;
			foreach(Jelly one in v_currentJelly){
				if(one.isJump()){
					isL = false;
				}
			}
			if(isL){
				addRealAdditionJelly();
			}
		}
	}
	
	/// <summary>
	/// Replaces the preview row with a listed one at the same level row, adds its slots and sets
	/// v_currentJelly back to null, which lets addSurplusJelly schedule the next row. It then moves
	/// the hidden Obstacle row one level row further out. When every level row is shown (index
	/// below 0), it reuses the last level row shifted back by the full board length.
	/// </summary>
	private void addRealAdditionJelly(){
		if(v_currentJelly != null){
			foreach(Jelly temp in v_currentJelly){
				if(temp != null){
					
					m_jellyList.Remove(temp);
					Destroy(temp.gameObject);
				}
			}
			// A fresh list here lets the special event below and addrealjfx_list see exactly the
			// jellies of the new row.
			v_currentJelly = new ArrayList();
			addJellys(maxlen_h-m_showh,true);
			
			// While special event 2 runs, each basic-colour jelly of the new row is replaced by
			// its M type from getNewM_JellyType.
			if(SpecialEvent.instance.isSpecialEvent(2)){
				foreach(Jelly temp in v_currentJelly){
					if(temp != null){
						if(isCanBrushJelly(temp)){
							addJellyToScene(GameManager.instance.getNewM_JellyType(temp.m_type),temp.transform.position);
							removeListJelly(temp);
						}
					}
				}
			}
			
			
			
			addStayPosition(maxlen_h-m_showh);
			v_currentJelly = null;
			
			int mountJPoint = maxlen_h-m_showh-1;
			if(mountJPoint<0){
				int showline = RankData.instance.m_关卡数[RankData.rank].showline;
				mountJPoint = maxlen_h-1;
				MountJOffsetV = -(maxlen_h * v_interval);
			}
			addMountJellys(mountJPoint,true);
		}
	}
	
	
	/// <summary>
	/// True for the seven basic colours only.
	/// </summary>
	private bool isCanBrushJelly(Jelly j){
		
		switch(j.m_type){
		case Jelly.TYPE_ID.RED:
		case Jelly.TYPE_ID.BLUE:
		case Jelly.TYPE_ID.YELLOW:
		case Jelly.TYPE_ID.WHITE:
		case Jelly.TYPE_ID.BROWN:
		case Jelly.TYPE_ID.GREEN:
		case Jelly.TYPE_ID.PURPLE:
			return true;
		}
		return false;
	}
	/// <summary>
	/// Counts basic-colour jellies with an empty specialTags, meaning ones no effect has claimed
	/// this turn.
	/// </summary>
	public int getCanPushJellyNum(){
		int num = 0;
		foreach(Jelly j in m_jellyList){
			if(isCanBrushJelly(j) && j.specialTags.CompareTo(string.Empty) == 0){
				num++;
			}
		}
		return num;
	}
	/// <summary>
	/// Picks one such jelly at random, or null when there is none.
	/// </summary>
	public Jelly getCanBrushJellys(){
		ArrayList jList = new ArrayList();
		foreach(Jelly j in m_jellyList){
			if(isCanBrushJelly(j) && j.specialTags.CompareTo(string.Empty) == 0){
				jList.Add(j);
			}
		}
		if(jList.Count>0){
			int ra = Random.Range(0,jList.Count);
			return (Jelly)jList[ra];
		}else{
			return null;
		}
		
	}
	
	
	/// <summary>
	/// Airbrush overloads: each spawns the effect and passes the delay, target object and any
	/// offsets on to Airbrush.toOut.
	/// </summary>
	public Airbrush addAirBrush(GameObject j,float delay){
		
		Transform airbrushPrefab = (Transform)Instantiate(trans_AirBrush);
		Airbrush airbrush = airbrushPrefab.GetComponent<Airbrush>();
		airbrush.toOut(delay,j);
		return airbrush;
	}
	
	public Airbrush addAirBrush(GameObject j,float delay,Vector3 offsetPos){
		
		Transform airbrushPrefab = (Transform)Instantiate(trans_AirBrush);
		Airbrush airbrush = airbrushPrefab.GetComponent<Airbrush>();
		airbrush.toOut(delay,j,offsetPos);
		return airbrush;
	}
	
	public Airbrush addAirBrush(GameObject j,float delay,Vector3 targetPos,Vector3 offsetPos){
		Transform airbrushPrefab = (Transform)Instantiate(trans_AirBrush);
		Airbrush airbrush = airbrushPrefab.GetComponent<Airbrush>();
		
		airbrush.toOut(delay,j,targetPos,offsetPos);
		return airbrush;
	}
	
	
	public Transform trans_bossbazi;
	private Animator s0_zhuziAni;
	/// <summary>
	/// Per-frame animator upkeep for the forest pillar. In the still state it clears the still
	/// flag. In the run state it clears the run flag and, once a full loop has played
	/// (normalizedTime &gt;= 1), sets still again. States in transition are left alone.
	/// </summary>
	private void updateS0_ZhuZi(){
		if(s0_zhuziAni != null){
			AnimatorStateInfo info = s0_zhuziAni.GetCurrentAnimatorStateInfo(0);
			if(info.nameHash==Animator.StringToHash("Base Layer.still")){
				if(!s0_zhuziAni.IsInTransition(0)){
					s0_zhuziAni.SetBool("still",false);
				}
			}else if(info.nameHash==Animator.StringToHash("Base Layer.run")){
				if(!s0_zhuziAni.IsInTransition(0)){
					s0_zhuziAni.SetBool("run",false);
					if(info.normalizedTime >= 1){
						s0_zhuziAni.SetBool("still",true);
					}
				}
			}
		}
	}
	/// <summary>
	/// Called when a new row is scheduled; it flips the pillar between still and run, so each spawn
	/// plays one run cycle.
	/// </summary>
	private void toZhuZiAttack(){
		if(s0_zhuziAni != null){
			AnimatorStateInfo info = s0_zhuziAni.GetCurrentAnimatorStateInfo(0);
			if(info.nameHash==Animator.StringToHash("Base Layer.run")){
				if(!s0_zhuziAni.IsInTransition(0)){
					s0_zhuziAni.SetBool("run",false);
					s0_zhuziAni.SetBool("still",true);
				}
				
			}
			if(info.nameHash==Animator.StringToHash("Base Layer.still")){
				if(!s0_zhuziAni.IsInTransition(0)){
					s0_zhuziAni.SetBool("still",false);
					s0_zhuziAni.SetBool("run",true);
				}
			}
		}
	}
	
	private ArrayList allJellysList;
	/// <summary>
	/// Free wild jelly count: start item 2 sets it to 3 and a -1 in slot 2 resets it to 0.
	/// </summary>
	[HideInInspector] public int FreeWildJellyNum = 0;
	private bool isCleanJellys = false;
	
	/// <summary>
	/// 初始化开局道具
	/// </summary>
	public void initGameReadyItems(){
		for(int i=0;i<GameReady.getGameReadyItemID.Length;i++){
			initGameReadyItem(i);
		}
	}
	
	
	private void initGameReadyItem(int i){
		if(GameReady.getGameReadyItemID[i] == -2){
			return;
		}
		// A -1 in slot 0, 2 or 3 means that item was not picked, so its effect is reset; these
		// checks repeat for every i but give the same result each time.
		if(GameReady.getGameReadyItemID[0] == -1){
			if(GameManager.isSmartTV){
				GameManager.itemuprate[4] = 2;
				MagicTrackball.isShow = true;
			}else{
				GameManager.itemuprate[4] = 4;
				MagicTrackball.isShow = false;
			}
		}
		if(GameReady.getGameReadyItemID[2] == -1){
			FreeWildJellyNum = 0;
		}
		if(GameReady.getGameReadyItemID[3] == -1){
			isCleanJellys = false;
		}

		// Item ids: 0 raises itemuprate[4] to 11 and shows the trackball, 1 adds five moves, 2
		// gives three free wilds, 3 clears rows at the next update, 4 does nothing here, and 5
		// adds 15 boss seconds.
		switch(GameReady.getGameReadyItemID[i]){
		case 0:
			GameManager.itemuprate[4] = 11;
            MagicTrackball.isShow = true;
			break;
		case 1:
			updateSteps(5);
			break;
		case 2:
			FreeWildJellyNum = 3;
			break;
		case 3:
			isCleanJellys = true;
			break;
		case 4:
			break;
		case 5:
			GameUi.instance.addBossTime2(15);
			break;
		}
		
		GameReady.getGameReadyItemID[i] = -2;
	}
	
	/// <summary>
	/// 增加场景障碍存在的道具或障碍
	/// </summary>
	private void addSceneObstacle(){
		addSnail();
		addIceClouds();
		addImp();
		addFactoryJet();
		addRainbowBlackHole();
	}
	
	/// <summary>
	/// Lays out every slot row, alternating 9 and 8 slots, and drops slots below z -4.6. The extra
	/// tolerance of 0.1 keeps the row at -4.5 despite float error. With moveInstance = -(maxlen_h -
	/// m_showh)*0.6, the kept rows span z -4.5 to 2.1, which is twelve rows whatever the level
	/// length.
	/// </summary>
	private void initAllCanStayPosition(){
		m_allPosition = new ArrayList();
		m_snailpositions = new ArrayList();
		
		int temph_len = maxlen_h+(12-m_showh);
		for(int i=0;i<temph_len;i++){
			
			int temp = (i%2==0)?9:8;
			for(int j=0;j<temp;j++){
				Vector3 pv;
				
				if(i%2==0){
					pv = new Vector3(j*h_interval + h_pos,m_height,i*v_interval+v_pos+moveInstance);
				}else{
					pv = new Vector3(j*h_interval + h_interval/2 + h_pos,m_height,i*v_interval+v_pos+moveInstance);
				}
				if(pv.z >= -4.6f){
					
					m_allPosition.Add(pv);
				}
				
			}
		}
		// Distance to a diagonal neighbour with 3% slack: sqrt(0.36 + 0.09) * 1.03 is about 0.691
		// with v_interval 0.6.
		minDis = Mathf.Sqrt(v_interval*v_interval+(v_interval/2)*(v_interval/2))*1.03f;
	}
	
	/// <summary>
	/// Drops slots beyond loseLine + v_interval, then appends the slots of one new row, using the
	/// same formula as addJellys so that slots and jellies line up.
	/// </summary>
	private void addStayPosition(int index){
		
		for(int i=0;i<m_allPosition.Count;i++){
			Vector3 p = (Vector3)m_allPosition[i];
			if(p.z>loseLine+v_interval){
				m_allPosition.Remove(p);
			}
		}
		
		int temp = (index%2==0)?9:8;
		
		
		
		
		
		for(int j=0;j<temp;j++){
			Vector3 pv;
			if(index%2==0){
				pv = new Vector3(j*h_interval + h_pos+move_h_instance,m_height,(index)*v_interval+v_pos+moveInstance+v_moves+move_v_instance);
			}else{
				pv = new Vector3(j*h_interval + h_interval/2 + h_pos+move_h_instance,m_height,(index)*v_interval+v_pos+moveInstance+v_moves+move_v_instance);
			}
			
			m_allPosition.Add(pv);
		}
	}
	
	/// <summary>
	/// Appends to the caller's list every slot whose z is within 0.1 of d_z, which is one slot row.
	/// </summary>
	public void getDesignationStayPos(System.Collections.ArrayList list,float d_z){
		
		for(int i=0;i<m_allPosition.Count;i++){
			Vector3 temp = (Vector3)m_allPosition[i];
			float he = Mathf.Abs(temp.z - d_z);
			if(he<0.1f){
				list.Add(temp);
			}
		}
		
		for(int i=0;i<list.Count-1;i++){
			for(int j=0;j<list.Count-i-1;j++){
				Vector3 lj = (Vector3)list[j];
				Vector3 lj1 = (Vector3)list[j+1];
				if(lj1.x<lj.x){
					Vector3 temp = lj;
					lj = lj1;
					lj1 = temp;
				}
			}
		}
		
	}
	
	
	/// <summary>
	/// G types are base colours that carry an imp; callers read this before changeG_JellyType folds
	/// the type away.
	/// </summary>
	private bool isG_JellyType(Jelly.TYPE_ID g_j){
		
		
		switch(g_j){
		case Jelly.TYPE_ID.G_Red:
		case Jelly.TYPE_ID.G_Blue:
		case Jelly.TYPE_ID.G_Yellow:
		case Jelly.TYPE_ID.G_Green:
		case Jelly.TYPE_ID.G_White:
		case Jelly.TYPE_ID.G_Brown:
		case Jelly.TYPE_ID.G_Purple:
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Maps each G type to its base colour and returns every other type unchanged.
	/// </summary>
	private Jelly.TYPE_ID changG_JellyType(Jelly.TYPE_ID g_j){
		switch(g_j){
		case Jelly.TYPE_ID.G_Red:
			return Jelly.TYPE_ID.RED;
		case Jelly.TYPE_ID.G_Blue:
			return Jelly.TYPE_ID.BLUE;
		case Jelly.TYPE_ID.G_Green:
			return Jelly.TYPE_ID.GREEN;
		case Jelly.TYPE_ID.G_Yellow:
			return Jelly.TYPE_ID.YELLOW;
		case Jelly.TYPE_ID.G_White:
			return Jelly.TYPE_ID.WHITE;
		case Jelly.TYPE_ID.G_Brown:
			return Jelly.TYPE_ID.BROWN;
		case Jelly.TYPE_ID.G_Purple:
			return Jelly.TYPE_ID.PURPLE;
		}
		return g_j;
	}
	
	/// <summary>
	/// After a removal, every jelly of the matching S type (from getNewS_JellyType) gains one star
	/// step.
	/// </summary>
	private void addS_JellyStarStep(Jelly.TYPE_ID type){
		Jelly.TYPE_ID temp = GameManager.instance.getNewS_JellyType(type);
		foreach(Jelly j in m_jellyList){
			if(j.m_type == temp){
				j.addStarStepNum(1);
			}
		}
	}
	
	/// <summary>
	/// Turns the star steps stored on an S jelly into extra moves, with a burst effect and a flying
	/// effect.
	/// </summary>
	public void s_jellyToStep(Jelly starj){
		Instantiate(instance.trans_fx_stardie,starj.transform.position,Quaternion.identity);
		updateSteps(starj.starStep);
		addStarStepFX(starj.transform.position);
	}
	
	/// <summary>
	/// Picks the key-jelly sequence that replaces Key cells. StepMode and BossMode choose it from
	/// the global difficulty, where 2 and 3 share the _e list, and record it as the level's
	/// difficulty on first play. Levels not yet passed then use the level difficulty, which gets
	/// easier after repeated losses.
	/// </summary>
	private void initAllKeyJellys(){
		switch(RankData.instance.gamemode){
		case RankData.GameMode.StepMode:
			Debug.Log("执行步数模式难度更新==="+GameManager.globalDifficulty);
			switch(GameManager.globalDifficulty){
			case 0:
				allKeyJellys = RankData.instance.m_关卡数[RankData.rank].m_keyJellys_h;
				break;
			case 1:
				allKeyJellys = RankData.instance.m_关卡数[RankData.rank].m_keyJellys_n;
				break;
			case 2:
			case 3:
				allKeyJellys = RankData.instance.m_关卡数[RankData.rank].m_keyJellys_e;
				break;
			}
			if(GameManager.rankDifficulty[RankData.rank] == -1){
				GameManager.rankDifficulty[RankData.rank] = GameManager.globalDifficulty;
				PlayerPrefs.SetInt("rankDifficulty"+RankData.rank,GameManager.rankDifficulty[RankData.rank]);
			}
			break;
		case RankData.GameMode.BossMode:
			Debug.Log("执行BOSS模式难度更新==="+GameManager.globalDifficulty_boss);
			switch(GameManager.globalDifficulty_boss){
			case 0:
				allKeyJellys = RankData.instance.m_关卡数[RankData.rank].m_keyJellys_h;
				break;
			case 1:
				allKeyJellys = RankData.instance.m_关卡数[RankData.rank].m_keyJellys_n;
				break;
			case 2:
			case 3:
				allKeyJellys = RankData.instance.m_关卡数[RankData.rank].m_keyJellys_e;
				break;
			}
			if(GameManager.rankDifficulty[RankData.rank] == -1){
				GameManager.rankDifficulty[RankData.rank] = GameManager.globalDifficulty_boss;
				PlayerPrefs.SetInt("rankDifficulty"+RankData.rank,GameManager.rankDifficulty[RankData.rank]);
			}
			break;
		case RankData.GameMode.TimeMode:
			break;
		}
		if(!GameManager.isRanked[RankData.rank]){
			int downNum = GameManager.loseGameNum[RankData.rank];
			if(RankData.instance.gamemode == RankData.GameMode.TimeMode){
				// TimeMode jumps straight to difficulty 3 (the low list) at three or more losses.
				if(downNum>=3){
					GameManager.rankDifficulty[RankData.rank] = 3;
				}
			}else{
				// Other modes go down one step at exactly 3, 6, 9 and so on losses.
				if(downNum >0 && downNum%3 == 0){
					downCurrentDifficulty();
				}
			}
			switch(GameManager.rankDifficulty[RankData.rank]){
			case 0:
				allKeyJellys = RankData.instance.m_关卡数[RankData.rank].m_keyJellys_h;
				Debug.Log("本关难度是h");
				break;
			case 1:
				allKeyJellys = RankData.instance.m_关卡数[RankData.rank].m_keyJellys_n;
				Debug.Log("本关难度是n");
				break;
			case 2:
				allKeyJellys = RankData.instance.m_关卡数[RankData.rank].m_keyJellys_e;
				Debug.Log("本关难度是e");
				break;
			case 3:
				allKeyJellys = RankData.instance.m_关卡数[RankData.rank].m_keyJellys_low;
				Debug.Log("本关难度是low");
				break;
			}
		}
	}
	/// <summary>
	/// 0 goes to 1, 1 to 2 and 2 to 3, while 3 stays; the result is saved to PlayerPrefs in every
	/// case.
	/// </summary>
	private void downCurrentDifficulty(){
		switch(GameManager.rankDifficulty[RankData.rank]){
		case 0:
			GameManager.rankDifficulty[RankData.rank] = 1;
			break;
		case 1:
			GameManager.rankDifficulty[RankData.rank] = 2;
			break;
		case 2:
			GameManager.rankDifficulty[RankData.rank] = 3;
			break;
		}
		PlayerPrefs.SetInt("rankDifficulty"+RankData.rank,GameManager.rankDifficulty[RankData.rank]);
	}
	
	
	/// <summary>
	/// Partner ids 0..3 form a pool; getPartners_id draws them without repeats.
	/// </summary>
	private void initPartners_id(){
		
		list_rescueedPartners = new System.Collections.ArrayList();
		
		list_partners_id = new System.Collections.ArrayList();
		for(int i=0;i<4;i++){
			
			list_partners_id.Add(i);
		}
	}
	
	private ArrayList list_partners_id;
	/// <summary>
	/// Removes and returns a random remaining id; once the pool is empty every call returns 0.
	/// </summary>
	private int getPartners_id(){
		int id = 0;
		if(list_partners_id.Count>0){
			int i = Random.Range(0,list_partners_id.Count);
			id = (int)list_partners_id[i];
			list_partners_id.RemoveAt(i);
		}
		return id;
	}
	
	private Jelly.TYPE_ID[] allKeyJellys;
	private int addedJellyLine;
	private int changeKeyNum = 0;
	private float MountJOffsetV;
	
	/// <summary>
	/// Spawns one level row into the board. isList decides whether the jellies count as board
	/// members: tallied, given imps, added to m_jellyList and to addedJellyLine. Preview rows pass
	/// false. Both kinds are recorded in v_currentJelly when it is non-null.
	/// </summary>
	private void addJellys(int v_index,bool isList){
		
		addrealjfx_list = new ArrayList();
		
		// Even rows have 9 slots and odd rows 8, matching initAllCanStayPosition.
		int lineLen = v_index%2 == 0?9:8;
		
		if(isList){
			addedJellyLine++;
			// On level rank 1 the special event starts on the listed row that reaches half the
			// level, for example the 10th of 20.
			if(addedJellyLine == RankData.instance.m_关卡数[RankData.rank].m_果冻行数.Length/2 && RankData.rank == 1){
				SpecialEvent.instance.init(0,true);
			}
		}
		for(int i=0;i<lineLen;i++){
			int h_index = v_index;
			bool isB_jelly = false;
			// Cells are read right to left: in an even row, i = 0 reads cell 8 and i = 8 reads
			// cell 0.
			Jelly.TYPE_ID typeID = RankData.instance.m_关卡数[RankData.rank].m_果冻行数[h_index].m_行果冻数[(h_index%2==0?8:7)-i];
			
			// Key cells take allKeyJellys in order and stay on the last entry once it is used up;
			// with three entries, keys get [0], [1], [2], [2] and so on.
			if(typeID == Jelly.TYPE_ID.Key && isList && allKeyJellys != null){
				typeID = allKeyJellys[changeKeyNum];
				if(changeKeyNum<allKeyJellys.Length-1){
					changeKeyNum++;
				}
			}
			
			
			if(typeID == Jelly.TYPE_ID.Random){
				Jelly.TYPE_ID[] allRankJellys = RankData.instance.m_关卡数[RankData.rank].m_随机总颜色;
				typeID = allRankJellys[Random.Range(0,allRankJellys.Length)];
			}
			
			
			// The imp flag is read before the G type is folded into its base colour.
			isB_jelly = isG_JellyType(typeID);
			typeID = changG_JellyType(typeID);
			
			
			typeID = GameManager.instance.getNewType(typeID);
			// Each outstanding tookingGold turns one new Gold jelly into an air bubble.
			if(typeID == Jelly.TYPE_ID.Gold && GameManager.instance.tookingGold>0){
				GameManager.instance.tookingGold--;
				typeID = Jelly.TYPE_ID.AirBubbles_空气泡;
			}
			
			
			
			Transform b = FindJelly(typeID);

			if(b != null){
				Transform temp = (Transform)Instantiate(b);
				Jelly tempj = temp.GetComponent<Jelly>();
				// New jellies start as triggers, kinematic and STOP, so they sit on the grid
				// instead of being pushed by physics.
				tempj.collider.isTrigger = true;
				changeJellyBoxType(tempj);
				tempj.rigidbody.isKinematic = true;
				tempj.m_state = Jelly.State.STOP;
				tempj.isHaveImp = isB_jelly;
				tempj.updateStarStepNum(2);
				tempj.setMonitorsLights(-1);
				if(tempj.m_type == Jelly.TYPE_ID.Gold){
					tempj.jellyGold = 10;
				}
				if(tempj.m_type == Jelly.TYPE_ID.Clearance_柠檬){
					tempj.setPartners(getPartners_id());
				}
				
				if(isList){
					if(tempj.isHaveImp){
						addImp(tempj);
					}
					// Pinball jellies are the exception and keep a solid collider.
					if(tempj.m_type == Jelly.TYPE_ID.Pinball){
						tempj.collider.isTrigger = false;
					}
				}
				// The slot formula of addStayPosition plus the preview offsets, so a preview row
				// appears offset and the real row lands exactly on its slots.
				if(h_index%2 == 0){
					tempj.transform.position = new Vector3(i*h_interval + h_pos+move_h_instance,m_height,h_index*v_interval+v_pos+moveInstance+v_moves+move_v_instance);
				}else{
					tempj.transform.position = new Vector3(i*h_interval + h_interval/2 + h_pos+move_h_instance,m_height,h_index*v_interval+v_pos+moveInstance+v_moves+move_v_instance);
				}
				if(isList){
					// Both the M-mapped type and the actual type are decremented, since the tally
					// may hold either.
					removeUsedJellyInList(GameManager.instance.checkNewM_JellyType(tempj.m_type));
					removeUsedJellyInList(tempj.m_type);
					addListJelly(tempj);
					
					if(tempj.m_type == Jelly.TYPE_ID.Clearance_桃子 && !tempj.isMountJ && RankData.rank == 2){
						
					}
					
					
					
					
					
					
				}
				if(v_currentJelly != null){
					v_currentJelly.Add(tempj);
					addrealjfx_list.Add(tempj);
				}
			}
		}
	}
	
	/// <summary>
	/// Replaces the hidden anchor row. For each cell that resolves to a prefab, it places an
	/// invisible Obstacle jelly: scale 0, collider off, flagged isMountJ. checkSlide keeps any
	/// cluster that touches one, and isFinallyGame ignores mount ones. MountJOffsetV is used once
	/// and reset.
	/// </summary>
	private void addMountJellys(int v_index,bool isList){
		if(mountJellyList != null){
			for(int i=0;i<mountJellyList.Count;i++){
				Jelly j = (Jelly)mountJellyList[i];
				Destroy(j.gameObject);
				m_jellyList.Remove(j);
			}
		}
		
		mountJellyList = new ArrayList();
		if(v_index<0){
			return;
		}
		int lineLen = v_index%2 == 0?9:8;
		
		
		for(int i=0;i<lineLen;i++){
			int h_index = v_index;
			Jelly.TYPE_ID typeID = RankData.instance.m_关卡数[RankData.rank].m_果冻行数[h_index].m_行果冻数[(h_index%2==0?8:7)-i];
			
			
				if(typeID == Jelly.TYPE_ID.Random || typeID == Jelly.TYPE_ID.Key){
					Jelly.TYPE_ID[] tempArrayJellyType = RankData.instance.m_关卡数[RankData.rank].m_随机总颜色;
				typeID = tempArrayJellyType[Random.Range(0,tempArrayJellyType.Length)];
			}
			typeID = changG_JellyType(typeID);
			
			
			// The prefab found here only decides whether the cell gets an anchor; the anchor
			// itself is always the Obstacle prefab.
			Transform b = FindJelly(typeID);
			
			if(b != null){
				Transform temp = (Transform)Instantiate(FindJelly(Jelly.TYPE_ID.Obstacle));
				Jelly tempj = temp.GetComponent<Jelly>();
				changeJellyBoxType(tempj);
				tempj.rigidbody.isKinematic = true;
				tempj.m_state = Jelly.State.STOP;
				
				if(h_index%2 == 0){
					tempj.transform.position = new Vector3(i*h_interval + h_pos+move_h_instance,m_height,h_index*v_interval+v_pos+moveInstance+v_moves+move_v_instance+MountJOffsetV);
				}else{
					tempj.transform.position = new Vector3(i*h_interval + h_interval/2 + h_pos+move_h_instance,m_height,h_index*v_interval+v_pos+moveInstance+v_moves+move_v_instance+MountJOffsetV);
				}
				if(isList){
					addListJelly(tempj);
				}
				if(mountJellyList != null){
					tempj.isMountJ = true;
					tempj.collider.enabled = false;
					tempj.transform.localScale = new Vector3(0,0,0);
					mountJellyList.Add(tempj);
				}
				
			}
		}
		MountJOffsetV = 0.0f;
	}
	
	
	/// <summary>
	/// Dyeing, bubble, clearance and gold jellies, and S jellies, always stay triggers; Pinball
	/// always stays solid; every other jelly takes the requested value.
	/// </summary>
	public void changeJellyListTrigger(bool isTrigger){
		
		foreach(Jelly j in m_jellyList){
			switch(j.m_type){
			case Jelly.TYPE_ID.Dyeing_染色红:
			case Jelly.TYPE_ID.Dyeing_染色蓝:
			case Jelly.TYPE_ID.Dyeing_染色黄:
			case Jelly.TYPE_ID.Dyeing_染色白:
			case Jelly.TYPE_ID.Dyeing_染色绿:
			case Jelly.TYPE_ID.Dyeing_染色紫:
			case Jelly.TYPE_ID.Dyeing_染色灰:
			case Jelly.TYPE_ID.AirBubbles_空气泡:
			case Jelly.TYPE_ID.Clearance_桃子:
			case Jelly.TYPE_ID.Clearance_樱桃:
			case Jelly.TYPE_ID.Clearance_柠檬:
			case Jelly.TYPE_ID.Gold:
				j.collider.isTrigger = true;
				break;
			case Jelly.TYPE_ID.Pinball:
				j.collider.isTrigger = false;
				break;
			default:
				if(j.isS_jelly()){
					j.collider.isTrigger = true;
				}else{
					j.collider.isTrigger = isTrigger;
				}
				break;
			}
			
		}
	}
	
	
	
	
	/// <summary>
	/// Snapshot used by backJellyList; the per-jelly lists are parallel, so index h in each one
	/// describes the same jelly.
	/// </summary>
	ArrayList lastJellyListName;
	ArrayList lastJellyListPos;
	ArrayList last_v_currentJelly;
	float last_target_target_movev;
	float last_target_movev;
	int last_m_showh;
	float last_move_h_instance;
	float last_v_moves;
	ArrayList last_allpos;
	ArrayList lastIceJellyType;
	float last_mountpoint_z;
	int lastClearanceIndex;
	ArrayList lastmountj;
	ArrayList lastGj;
	int lastgameSteps;
	ArrayList lastFlyImpList;
	ArrayList lastJellyMatType;
	ArrayList lastStarStep;
	ArrayList last_monitorsIndex;
	ArrayList last_partnersID;
	int lastTookingGold;
	int lastRescueP_targetIndex;
	/// <summary>
	/// Saves the board for one undo step. It stores each live jelly's prefab name, position and
	/// state in parallel lists, along with the slots, scroll values, counters, flying imps and
	/// rescued partners; cages save themselves. last_v_currentJelly keeps the same list reference,
	/// not a copy.
	/// </summary>
	public void saveLastJellyList(){
		UpdateJellyList();
		lastJellyListName = new ArrayList();
		lastJellyListPos = new ArrayList();
		last_allpos = new ArrayList();
		last_v_currentJelly = new ArrayList();
		lastIceJellyType = new ArrayList();
		lastmountj = new ArrayList();
		lastGj = new ArrayList();
		lastFlyImpList = new ArrayList();
		lastJellyMatType = new ArrayList();
		
		lastStarStep = new ArrayList();
		last_monitorsIndex = new ArrayList();
		last_partnersID = new ArrayList();
		foreach(Vector3 v in m_allPosition){
			last_allpos.Add(v);
		}
		int impnum = 0;
		// Only imps in flight are saved, by host type; imps still on a jelly come back through
		// that jelly's isHaveImp flag.
		foreach(Imp i in Implist){
			
			if(i.isImpFly()){
				lastFlyImpList.Add(i.impHost_Type);
				impnum++;
			}
		}
		foreach(Jelly j in m_jellyList){
			if(j != null){
				lastJellyListName.Add(j.gameObject.name);
				lastJellyListPos.Add(j.transform.position);
				lastIceJellyType.Add(j.iceHitNum);
				
				lastmountj.Add(j.isMountJ);
				lastGj.Add(j.isHaveImp);
				lastJellyMatType.Add(j.m_type);
				lastStarStep.Add(j.starStep);
				last_monitorsIndex.Add(j.monitorsIndex);
				last_partnersID.Add(j.partnersID);
				
			}
		}
		last_target_target_movev = target_target_movev;
		last_target_movev = target_movev;
		last_m_showh = m_showh;
		last_move_h_instance = move_h_instance;
		last_v_moves = v_moves;
		last_mountpoint_z = mountpoint_z;
		lastClearanceIndex = ClearanceIndex;	//当前三星强化
		Cages.instacne.saveLastCages();	//当前鱼笼数量强化
		last_v_currentJelly = v_currentJelly;
		
		lastgameSteps = gameSteps;	//当前关卡步数
		lastTookingGold = GameManager.instance.tookingGold;
		lastRescueP_targetIndex = rescuePartnerIndex;
		saveLastRescueedPartners();
	}
	
	/// <summary>
	/// Restores the snapshot. It destroys the current jellies and imps, rebuilds flying imps in
	/// their return state, and rebuilds each jelly from its saved name and state. Then it restores
	/// the scroll values and calls addRealAdditionJelly to finish any pending row. The snapshot is
	/// cleared at the end, so a second call does nothing.
	/// </summary>
	public void backJellyList(){
		if(lastJellyListName != null){
			for(int j=0;j< m_jellyList.Count;j++){
				Jelly temp_j = (Jelly)m_jellyList[j];
				Destroy(temp_j.gameObject);
			}
			destroyAllImp();
			
			for(int i=0;i<lastFlyImpList.Count;i++){
				Jelly.TYPE_ID type = (Jelly.TYPE_ID)(int)lastFlyImpList[i];
				Transform impPrefab = (Transform)Instantiate(tans_Imp);
				Imp imp = impPrefab.GetComponent<Imp>();
				imp.init();
				imp.init(Imp.moveType.type1,0,0);
				imp.impHost_Type = type;
				imp.toReduction();
				Implist.Add(imp);
			}
			
			
			
			m_jellyList = new ArrayList();
			mountJellyList = new ArrayList();
			allSameJelly = new ArrayList();
			
			
			
			for(int h=0;h< lastJellyListName.Count;h++){
				string strName = (string)lastJellyListName[h];
				// While tookingGold2 is positive, each restored gold jelly comes back as an air
				// bubble instead.
				if(strName.CompareTo("GoldJelly(Clone)") == 0){
					if(GameManager.instance.tookingGold2>0){
						GameManager.instance.tookingGold2--;
						strName = "AirBubbles(Clone)";
					}
				}
				
				Vector3 pos = (Vector3)lastJellyListPos[h];
				int iceType = (int)lastIceJellyType[h];
				
				
					Transform temp = (Transform)Instantiate(FindJelly(strName),pos,Quaternion.identity);
				Jelly tempj = temp.GetComponent<Jelly>();
				changeJellyBoxType(tempj);
				tempj.rigidbody.isKinematic = true;
				tempj.m_state = Jelly.State.STOP;
				tempj.collider.material = null;
				
				Jelly.TYPE_ID lastMatType = (Jelly.TYPE_ID)(int)lastJellyMatType[h];
				
				backBeDeyingJelly(lastMatType,tempj);
				
				tempj.iceHitNum = iceType;
				tempj.setIceType();
				tempj.isMountJ = (bool)lastmountj[h];
				tempj.isHaveImp = (bool)lastGj[h];
				int lastStarStep = (int)this.lastStarStep[h];
				tempj.updateStarStepNum(lastStarStep);
				int lastmonitorsIndex = (int)last_monitorsIndex[h];
				
				// A saved monitor index of -2 is restored as 2.
				if(lastmonitorsIndex == -2){
					lastmonitorsIndex = 2;
				}
				tempj.setMonitorsLights(lastmonitorsIndex);
				int lastpartnersID = (int)last_partnersID[h];
				tempj.setPartners(lastpartnersID);
				
				
				if(tempj.isHaveImp){
					addImp(tempj);
				}
				m_jellyList.Add(tempj);
				// Anchor jellies are hidden again and re-registered so the next addMountJellys can
				// replace them.
				if(tempj.isMountJ){
					tempj.transform.localScale = new Vector3(0,0,0);
					mountJellyList.Add(tempj);
				}
			}
			m_allPosition = new ArrayList();
			foreach(Vector3 v in last_allpos){
				m_allPosition.Add(v);
			}
			
			PlayerPrefs.SetInt("gold",GameManager.gold);
			
			GameManager.instance.tookingGold = lastTookingGold;
			gameSteps = lastgameSteps;
			target_target_movev = last_target_target_movev;
			target_movev = last_target_movev;
			m_showh = last_m_showh;
			move_h_instance = last_move_h_instance;
			v_moves = last_v_moves;
			mountpoint_z = last_mountpoint_z;
			isCanAddSurplusJelly = false;
			v_currentJelly = last_v_currentJelly;
			addRealAdditionJelly();
			ClearanceIndex = lastClearanceIndex;	//当前数量强化
			Cages.instacne.toCloseCages();	//当前鱼笼数量强化
			GameUi.instance.updatecrank(ClearanceIndex);
			rescuePartnerIndex = lastRescueP_targetIndex;
			backRescueedPartners();
			lastJellyListName = null;
			lastJellyListPos = null;
			last_allpos = null;
			
			
			
		}
	}
	
	/// <summary>
	/// True while the jelly being shot or any board jelly is in the Morph state; moveJelly holds
	/// the scroll until morphing ends.
	/// </summary>
	private bool isJellyMorph(){
		if(GameManager.instance.m_getShootJelly.m_state == Jelly.State.Morph){
			return true;
		}
		foreach(Jelly j in m_jellyList){
			if(j.m_state == Jelly.State.Morph){
				return true;
			}
		}
		return false;
	}
	
	private float r_sp = 2.0f;
	
	/// <summary>
	/// Pushes the board back and then forward. r_sp steps from 2.0 by 0.6 per call (1.4, 0.8, 0.2,
	/// -0.4, -1.0, -1.6, -2.0), so it moves for seven calls and then only logs.
	/// </summary>
	private void ReboundJellys(){
		r_sp = Mathf.MoveTowards(r_sp,-2.0f,0.6f);
		if(r_sp!=-2.0f){
			foreach(Jelly one in m_jellyList){
				if(one != null){
					one.H_MoveJelly(-r_sp);
				}
			}
			for(int i=0;i<m_allPosition.Count;i++){
				Vector3 v = (Vector3)m_allPosition[i];
				v.z-=r_sp*Time.deltaTime;
				m_allPosition[i] = v;
			}
		}else{
			Debug.Log("恢复了！！！！！！！！！");
		}
	}
	
	private float shootStayDely = 1.5f;
	
	private void toShootStayDely(){
		
	}
	
	/// <summary>
	/// Counts down shootStayDely and returns true while time was left before this call.
	/// </summary>
	private bool isShootStayDely(){
		if(shootStayDely>0){
			shootStayDely -= Time.deltaTime;
			return true;
		}else{
			return false;
		}
	}
	
	private bool isCanAddSurplusJelly;
	private ArrayList addrealjfx_list;
	public Transform trans_fastMode_spup;
	private float t_mode_slowdown;
	private ArrayList mountJellyList;
	private ArrayList v_currentJelly;
	private float[] tempsp;
	private float upTimeModeSpDelay = -1.0f;
	private float target_target_movev = 0.7f;
	private float targetmovesp = 0.04f;
	
	/// <summary>
	/// TimeMode speed-up: adds t_mode_slowdown to every speed entry and then lowers it by 0.2.
	/// Successive calls add 1, 0.8, 0.6 and so on until the value is no longer positive.
	/// </summary>
	public void upTimeModeMoveSpeed(){
		if(t_mode_slowdown>0){
			for(int i=0;i<tempsp.Length;i++){
				tempsp[i] += t_mode_slowdown;
			}
			t_mode_slowdown-=0.2f;
			Transform fx = (Transform)Instantiate(trans_fastMode_spup);
			// The effect is parented under the 2D UI anchor, so it is drawn in UI space.
			fx.parent = GameObject.Find("UI Root (2D)/Camera/Anchor").transform;
			fx.localScale = new Vector3(1,1,1);
			fx.localPosition = Vector3.zero;
			GameUi.instance.setFastModeFX_Speed(-5);
		}
	}
	
	/// <summary>
	/// A non-mount Obstacle on the board stops scrolling in moveJelly.
	/// </summary>
	private bool isFinallyGame(){
		foreach(Jelly j in m_jellyList){
			if(j.m_type == Jelly.TYPE_ID.Obstacle && !j.isMountJ){
				return true;
			}
		}
		return false;
	}
	
	public float getLastUpSP_TimeMode(){
		return 1.0f-upTimeModeSpDelay;
	}
	/// <summary>
	/// Each frame the speed is picked from tempsp: the loop keeps the largest i with maxz &lt;=
	/// -4.5 + (10-i)*0.6. With maxz -1.5 that is i = 5; with maxz -0.9 it is i = 4. When no row is
	/// pending, the target then eases toward target_target_movev. On arrival it schedules the next
	/// row and raises the target by one row spacing.
	/// </summary>
	private void addSurplusJelly(){
		
		float maxz = checkjellys_maxz();
		
		for(int i=0;i<tempsp.Length;i++){
			if(maxz<= -4.5f+(tempsp.Length-i)*v_interval){
				targetmovesp = tempsp[i];
			}
		}
		
		if(v_currentJelly != null || isCanAddSurplusJelly){return;}
		target_movev = Mathf.MoveTowards(target_movev,target_target_movev,targetmovesp*Time.deltaTime);
		
		
		
		if(target_movev == target_target_movev && v_currentJelly == null){
			
			
			
			// While level rows remain, one more row is shown; isCanAddSurplusJelly and the empty
			// v_currentJelly start the spawn sequence in moveJelly.
			if(m_showh<maxlen_h){
				m_showh++;
				isCanAddSurplusJelly = true;
				
				toZhuZiAttack();
				v_currentJelly = new ArrayList();
				
			}else if(RankData.instance.gamemode == RankData.GameMode.TimeMode){
				// TimeMode loops the level: m_showh goes back to 1 and moveInstance =
				// -(maxlen_h-1)*0.6 - v_moves. Subtracting v_moves cancels the scroll that
				// addJellys adds, so row maxlen_h-1 lands at z -4.5 again.
				m_showh = 1;
				isCanAddSurplusJelly = true;
				v_currentJelly = new ArrayList();
				moveInstance = -(maxlen_h-m_showh)*v_interval-v_moves;
			}
			
			
			
			
			
			
			target_target_movev += v_interval;
		}
	}
	
	public void addListJelly(Jelly j){
		m_jellyList.Add(j);
	}
	/// <summary>
	/// Finds the empty slots around the jelly that was hit and returns the one closest to the shot
	/// jelly in x and z. With none it logs and returns the zero vector.
	/// </summary>
	public Vector3 getNearestPoint(Vector3 hitJpos,Vector3 beHitJpos){
		
		UpdateJellyList();
		ArrayList temp_allPoints = new ArrayList();
		
		getNearestNullPoint(temp_allPoints,beHitJpos);
		Vector3 temppoint = new Vector3();
		
		
		if(temp_allPoints.Count == 0){
			Debug.Log("无法找到停靠点");
		}else{
			temppoint = (Vector3)temp_allPoints[0];
		}
		
		float temp_dis1 = Vector2.Distance(new Vector2(hitJpos.x,hitJpos.z),new Vector2(temppoint.x,temppoint.z));
		
		foreach(Vector3 v in temp_allPoints){
			float temp_dis = Vector2.Distance(new Vector2(v.x,v.z),new Vector2(hitJpos.x,hitJpos.z));
			if(temp_dis<temp_dis1){
				temppoint = v;
				temp_dis1 = Vector2.Distance(new Vector2(hitJpos.x,hitJpos.z),new Vector2(temppoint.x,temppoint.z));
			}
		}
		
		
		return temppoint;
	}
	
	
	/// <summary>
	/// Appends slots within minDis+0.2 of the point, then removes those with a jelly closer than
	/// half a column spacing. The caller's list is not cleared, so results add up across calls.
	/// </summary>
	public void getNearestNullPoint(ArrayList allCanStayPoint,Vector3 tempJ){
		foreach(Vector3 v in m_allPosition){
			float tempDis = Vector2.Distance(new Vector2(v.x,v.z),new Vector2(tempJ.x,tempJ.z));
			if(tempDis <= minDis +0.2f){
				allCanStayPoint.Add(v);
			}
		}
		
		foreach(Jelly j in m_jellyList){
			
			for(int i=0;i<allCanStayPoint.Count;i++){
				
				Vector3 canP = (Vector3)allCanStayPoint[i];
				if(j != null){
					float tempDis = Vector2.Distance(new Vector2(j.transform.position.x,j.transform.position.z),new Vector2(canP.x,canP.z));
					if(tempDis < h_interval/2){
						allCanStayPoint.RemoveAt(i);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Collects the empty slots next to every jelly; a slot next to several jellies appears several
	/// times, which weights the random pick.
	/// </summary>
	public Vector3 getNearestJellyNullPoint(){
		System.Collections.ArrayList nullList = new ArrayList();
		foreach(Jelly j in m_jellyList){
			if(j!=null){
				getNearestNullPoint(nullList,j.transform.position);
			}
		}
		
		if(nullList.Count>0){
			return (Vector3)nullList[Random.Range(0,nullList.Count)];
		}else{
			return Vector3.zero;
		}
	}
	
	
	private Vector3 getShootJStayPos;
	private int currentScore;
	private float eliminateDely;
	private Vector3 toEpos;
	/// <summary>
	/// 0 means no ring removal is running; toDetonated and toWinDetonated set it to minDis to start
	/// one.
	/// </summary>
	private float eliminateR;
	private int eliminateSize;
	private float const_eliminateDely;
	private int winLater;
	private bool isUpdateAllSlideJ;
	private Jelly.TYPE_ID m_MarkType;
	/// <summary>
	/// Shape code from checkSameListShape: -1 none, 0 hexagon, 1 upward triangle, 2 downward
	/// triangle, 3 and 4 diagonals, 5 row.
	/// </summary>
	private int finalShape;
	private float shapeEliminateTime;
	private ArrayList shapeJellyList;
	private ArrayList noWildJellys;
	public ArrayList allSlideJelly;
	[HideInInspector] public string specialFlameBoomInfo = string.Empty;
	
	/// <summary>
	/// Entry point once a shot jelly has settled. It drops last turn's queue from the board and
	/// resets every state to STOP, since MARKED serves as the visited flag in the searches. It then
	/// handles stars, lightning and flame, and queues same-type groups of three or more: from the
	/// jelly itself, or from each neighbour colour when the shot is Wild. Finally it checks for a
	/// shape and shows combo and score.
	/// </summary>
	public void upDateSameJelly(Jelly tempJelly,bool isCombo){
		getShootJStayPos = tempJelly.transform.position;
		if(GameManager.instance.isGameWin){
			return;
		}
		
		foreach(Jelly j in allSameJelly){
			m_jellyList.Remove(j);
		}
		
		foreach(Jelly j in m_jellyList){
			j.m_state = Jelly.State.STOP;
		}
		
		updateStarJellyAround();
		
		checklbhit(tempJelly);
		checkFlameJellyHit(tempJelly);
		
		m_MarkType = Jelly.TYPE_ID.NULL;
		
		if(tempJelly.m_type != Jelly.TYPE_ID.Wild_百搭){
			// Lightning and flame have already been resolved by checklbhit and checkFlameJellyHit
			// above, so no colour match is needed.
			if(tempJelly.m_type == Jelly.TYPE_ID.Lightning_闪电豆 || tempJelly.m_type == Jelly.TYPE_ID.Flame_火焰果){
				return;
			}else{
				m_MarkType = tempJelly.m_type; //获取同类型的果冻
				ArrayList samelist = new ArrayList();
				// The flood fill includes tempJelly itself (distance 0) and any Wild neighbours,
				// so two matching neighbours already make three.
				checkSameJelly(samelist, tempJelly);
				
				if(samelist.Count > 2){//设置最终能消除的果冻集合
					foreach(Jelly sj in samelist){
						allSameJelly.Add(sj);
					}
				}
				toEliminate(tempJelly, isCombo);
			}
			
		}else{
			noWildJellys = new ArrayList();
			
			// Collects every eligible neighbour of the Wild jelly; each one's colour is then tried
			// as its own match.
			check_noWildJelly(tempJelly);
			
			for(int i=0;i< noWildJellys.Count;i++){
				
				Jelly noWildj = (Jelly)noWildJellys[i];
				
				
				m_MarkType = noWildj.m_type;
				
				foreach(Jelly j in m_jellyList){
					// States are reset before each colour, so marks from one colour's fill do not
					// block the next.
					j.m_state = Jelly.State.STOP;
				}
				ArrayList samelist = new ArrayList();
				checkSameJelly(samelist, noWildj);
				if(samelist.Count > 2){//设置最终能消除的果冻集合
					foreach(Jelly sj in samelist){
						sj.specialTags = "wild";
						allSameJelly.Add(sj);
					}
				}
			}
			
			
			
			
			toEliminate(tempJelly, isCombo);
		}
		
		
		//如果能消除，则设置
		checkSameListShape(allSameJelly,tempJelly.transform.position);
		if(finalShape != -1){
			// A shape moves the combo and score popup one unit back in z.
			getShootJStayPos -= new Vector3(0,0,1.0f);
		}
		
		
		if(GameManager.instance.combo>1 && isCombo){
			GameUi.instance.updateItemAni(false);
			GameUi.instance.toShowCombo(getShootJStayPos);
		}
		if(currentScore>0){
			
			
			// TimeMode keeps no score from matches.
			if(RankData.instance.gamemode != RankData.GameMode.TimeMode){
				GameUi.instance.toShowScore(getShootJStayPos,currentScore);
				GameManager.instance.addScore(currentScore);
			}
			
		}
		
		currentScore = 0;
	}
	
	
	/// <summary>
	/// After a shot that matched nothing, the prompt mark goes from 0 to 1, or from 2 to 3 with a
	/// 30 in 100 chance.
	/// </summary>
	public void checkClockItemPromptMark(){
		if(allSameJelly.Count == 0){
			if(GameUi.clockItemPromptMark == 0){
				GameUi.clockItemPromptMark = 1;
			}else if(GameUi.clockItemPromptMark == 2){
				int i = Random.Range(0,100);
				if(i<30){
					GameUi.clockItemPromptMark = 3;
				}
			}
		}
	}
	
	private bool isBasicJellyTypes(Jelly.TYPE_ID type){
		switch(type){
		case Jelly.TYPE_ID.RED:
		case Jelly.TYPE_ID.BLUE:
		case Jelly.TYPE_ID.YELLOW:
		case Jelly.TYPE_ID.WHITE:
		case Jelly.TYPE_ID.BROWN:
		case Jelly.TYPE_ID.GREEN:
		case Jelly.TYPE_ID.PURPLE:
			return true;
		}
		return false;
	}
	
	//检测U果冻周围有没有对应颜色的果冻
	private void checkUjAroundEj(Jelly ej){
		if(ej == null){
			return;
		}
		
		if(!isBasicJellyTypes(ej.m_type)){
			return;
		}
		
		foreach(Jelly j in m_jellyList){
			float dis = Vector3.Distance(ej.transform.position,j.transform.position);
			if(dis<=minDis){
				j.toDownU_jelly(ej.m_type);
			}
		}
	}
	private bool isMorphInJellyList(){
		foreach(Jelly j in m_jellyList){
			if(j!=null){
				if(j.m_state == Jelly.State.Morph){
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Returns false without acting while any U jelly is still rising; otherwise every U jelly runs
	/// its own check.
	/// </summary>
	public bool checkUjEliminate(){
		System.Collections.Generic.List<Jelly> jList = new System.Collections.Generic.List<Jelly>();
		foreach(Jelly j in m_jellyList){
			if(j.isU_jelly()){
				jList.Add(j);
			}
		}
		foreach(Jelly j in jList){
			if(j.isUj_Uping()){
				return false;
			}
		}
		foreach(Jelly j in jList){
			j.toCheckUjEliminate();
		}
		return true;
	}
	/// <summary>
	/// Bombs within minDis of the landed jelly explode and Thunder jellies fire.
	/// </summary>
	public void checkRoundShootJ(Jelly shootj){
		for(int i=0;i<m_jellyList.Count;i++){
			Jelly temp_j = (Jelly)m_jellyList[i];
			float dis = Vector3.Distance(shootj.transform.position,temp_j.transform.position );
			if(dis <= minDis){
				switch(temp_j.m_type){
				case Jelly.TYPE_ID.Bomb1:
				case Jelly.TYPE_ID.Bomb2:
				case Jelly.TYPE_ID.Bomb3:
				case Jelly.TYPE_ID.BombR:
					Task.updateTaskRate(4,11);
					temp_j.toBoomBomb();
					break;
				case Jelly.TYPE_ID.Thunder:
					checkThunderHit(temp_j);
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Blast radius: minDis for Bomb1, 2x for Bomb2, 3x for Bomb3, and 1x to 3x at random for BombR
	/// (the int range excludes 4). With minDis about 0.691, Bomb2 reaches about 1.38. Jellies
	/// inside are handled by type: clearance counts, thunder and bombs chain, Obstacle survives,
	/// the rest are destroyed. checkIsSlide then drops what was left hanging.
	/// </summary>
	public void checkBombHit(Jelly bomb){
		
		Instantiate(trans_FX_FlameBoom,bomb.transform.position,Quaternion.identity);
		MainCamera.instance.toShake(0.1f,0,0.3f);
		ArrayList tempjList = new ArrayList();
		bomb.specialTags = "bomb";
		float bombArea = minDis;
		switch(bomb.m_type){
		case Jelly.TYPE_ID.Bomb2:
			bombArea = minDis*2;
			break;
		case Jelly.TYPE_ID.Bomb3:
			bombArea = minDis*3;
			break;
		case Jelly.TYPE_ID.BombR:
			bombArea = minDis*Random.Range(1,4);
			break;
		}
		foreach(Jelly j in m_jellyList){
			float dis = Vector3.Distance(bomb.transform.position,j.transform.position );
			if(dis <= bombArea){
				tempjList.Add(j);
			}
		}
		removeListJelly(bomb);
		foreach(Jelly temp_j in tempjList){
			if(temp_j.isM_Jelly()){
				RankData.updateC_StarRate(RankData.CommentonStarType.eliminate_4,1);
			}
			switch(temp_j.m_type){
			case Jelly.TYPE_ID.Clearance_桃子:
				updateClearance(temp_j.transform.position);
				
				// A StepMode clear wins at once and queues every remaining jelly through
				// toWinDetonated.
				if(isClearStepMode()){
					
					GameManager.instance.isGameWin = true;
					instance.toWinDetonated(temp_j);
				}
				
				removeListJelly(temp_j);
				break;
				
			case Jelly.TYPE_ID.Thunder:
				checkThunderHit(temp_j);
				break;
				
			case Jelly.TYPE_ID.Monitors:
				if(temp_j.specialTags.CompareTo(string.Empty)==0){
					RankData.updateC_StarRate(RankData.CommentonStarType.danger,1);
				}
				break;
				
			case Jelly.TYPE_ID.Bomb1:
			case Jelly.TYPE_ID.Bomb2:
			case Jelly.TYPE_ID.Bomb3:
			case Jelly.TYPE_ID.BombR:
				temp_j.toBoomBomb();
				break;
				
			case Jelly.TYPE_ID.Obstacle:
				break;
			default:
				
				if(temp_j.isS_jelly()){
					s_jellyToStep(temp_j);
				}
				addFX_Eliminate(temp_j.transform.position);
				removeListJelly(temp_j);
				break;
			}
		}
		checkIsSlide();
	}
	
	/// <summary>
	/// Only acts when the landed jelly is Flame. The radius is minDis, doubled with a chance taken
	/// from o_bombArea by itemuprate[1]; index 3, for example, gives 40 in 100. When
	/// specialFlameBoomInfo holds one of two marker strings, the radius becomes 2x or 3x for this
	/// blast only and the marker is cleared.
	/// </summary>
	private void checkFlameJellyHit(Jelly tempJelly){
		
		
		ArrayList tempjList = new ArrayList();
		float bombArea = minDis;
		
		int[] o_bombArea = new int[]{
			10,20,30,40,50,60,70,80,85,100
		};
		int rbombArea = Random.Range(0,100);
		if(rbombArea<o_bombArea[GameManager.itemuprate[1]]){
			bombArea = minDis*2;
		}
		
		if(specialFlameBoomInfo.CompareTo("teaching23") == 0){
			bombArea = minDis*2;
			specialFlameBoomInfo = string.Empty;
		}else if(specialFlameBoomInfo.CompareTo("rankstaritem2") == 0){
			bombArea = minDis*3;
			specialFlameBoomInfo = string.Empty;
		}
		
		if(tempJelly.m_type == Jelly.TYPE_ID.Flame_火焰果){
			MainCamera.instance.toShake(0.2f,0,0.4f);
			foreach(Jelly j in m_jellyList){
				
				float dis = Vector2.Distance(new Vector2(j.transform.position.x,j.transform.position.z),new Vector2(tempJelly.transform.position.x,tempJelly.transform.position.z));
				
				// Obstacle, Rot and Star jellies resist flame, and only jellies at board height (y
				// == 0) are caught, which skips jellies that are jumping or falling.
				if(dis <= bombArea && j.m_type != Jelly.TYPE_ID.Obstacle && j.m_type != Jelly.TYPE_ID.Rot_腐坏 && j.m_type != Jelly.TYPE_ID.Star_星星){
					
					Vector3 temp_jpos = j.transform.position;
					if(temp_jpos.y == 0){
						j.m_state = Jelly.State.MARKED;
						tempjList.Add(j);
						
					}
					
				}
				
				
			}
			if(tempjList.Count>0){
				
				updateCombo(tempjList);
			}else{
				GameManager.instance.combo = 0;
			}
			
			foreach(Jelly temp_j in tempjList){
				if(temp_j.m_type == Jelly.TYPE_ID.Flame_火焰果){
					
					Instantiate(trans_FX_FlameBoom,temp_j.transform.position,Quaternion.identity);
					Destroy(temp_j.gameObject);
					m_jellyList.Remove(temp_j);
				}else if(temp_j.m_type == Jelly.TYPE_ID.Monitors){
					if(temp_j.specialTags.CompareTo(string.Empty)==0){
						RankData.updateC_StarRate(RankData.CommentonStarType.danger,1);
					}
				}else if(temp_j.isM_Jelly()){
					
					RankData.updateC_StarRate(RankData.CommentonStarType.eliminate_4,1);
				}else if(temp_j.m_type == Jelly.TYPE_ID.Thunder){
					checkThunderHit(temp_j);
				}else if(temp_j.m_type == Jelly.TYPE_ID.Clearance_桃子){
					
					// On boss levels a Clearance_桃子 only shows the lightning effect and does not
					// count toward clearance.
					if(isBossRank()){
						addShandianFX(temp_j.transform.position);
					}else{
						addFX_Eliminate(temp_j.transform.position);
						
						updateClearance(temp_j.transform.position);
						if(isClearStepMode()){
							GameManager.instance.isGameWin = true;
							toWinDetonated(temp_j);
						}
					}
					
					Destroy(temp_j.gameObject);
					m_jellyList.Remove(temp_j);
				}else if(temp_j.isHaveImp){
					addImpdieFX(temp_j.transform.position);
					removeListJelly(temp_j);
				}else if(temp_j.isS_jelly()){
					s_jellyToStep(temp_j);
					removeListJelly(temp_j);
				}else{
					addFX_Eliminate(temp_j.transform.position);
					Destroy(temp_j.gameObject);
					m_jellyList.Remove(temp_j);
				}
			}
			checkIsSlide();
		}
	}
	
	/// <summary>
	/// Destroys the object and removes the entry together, so m_jellyList never keeps a destroyed
	/// jelly from this path.
	/// </summary>
	public void removeListJelly(Jelly jelly){
		Destroy(jelly.gameObject);
		m_jellyList.Remove(jelly);
	}
	
	/// <summary>
	/// Removes the first jelly of that type and runs the follow-up checks; the break is needed
	/// because the list was just changed.
	/// </summary>
	public void removeJellyByType(Jelly.TYPE_ID jelly_type_id){
		foreach(Jelly j in m_jellyList){
			if(j.m_type == jelly_type_id){
				removeListJelly(j);
				instance.checkRoundShootJ(j);
				instance.updateEliminateCombo();
				instance.checkIsSlide();
				GameManager.instance.checkCorrectJellys();
				break;
			}
		}
	}
	/// <summary>
	/// Replaces the first jelly of that type with an M_Red at its position; if none exists,
	/// changePos stays (0,0,0) and the M_Red is placed at the origin.
	/// </summary>
	public void changeJellByType(Jelly.TYPE_ID jelly_type_id){
		
		Vector3 changePos = new Vector3(0,0,0);
		foreach(Jelly j in m_jellyList){
			if(j.m_type == jelly_type_id){
				changePos = j.transform.position;
				removeListJelly(j);
				break;
			}
		}
		Transform b = FindJelly(Jelly.TYPE_ID.M_Red);
		
		if(b != null){
			Transform temp = (Transform)Instantiate(b);
			Jelly tempj = temp.GetComponent<Jelly>();
			tempj.collider.isTrigger = true;
			changeJellyBoxType(tempj);
			tempj.rigidbody.isKinematic = true;
			tempj.m_state = Jelly.State.STOP;
			tempj.isHaveImp = false;
			tempj.updateStarStepNum(2);
			tempj.setMonitorsLights(-1);
			
			tempj.transform.position = changePos;
			
			if(tempj.m_type == Jelly.TYPE_ID.Gold){
				tempj.jellyGold = 10;
			}
			if(tempj.m_type == Jelly.TYPE_ID.Clearance_柠檬){
				tempj.setPartners(getPartners_id());
			}
			
			addrealjfx_list.Add(tempj);
			addListJelly(tempj);
		}
	}
	/// <summary>
	/// 配色盘
	/// </summary>
	public void use_skill_1(Jelly.TYPE_ID jelly_type_id){
		
		Destroy(GameManager.instance.m_getShootJelly.gameObject);
		Transform temp_j = instance.FindJelly(jelly_type_id);
		Transform temp = (Transform)Instantiate(temp_j);
		GameManager.instance.m_getShootJelly = temp.GetComponent<Jelly>();
		GameManager.instance.m_getShootJelly.transform.position = Gun.instance.gunmuzzle_pos;
		GameManager.instance.addSimulationJelly();
		GameManager.instance.m_getShootJelly.m_state = Jelly.State.BESHOOT;
		GameManager.instance.m_getShootJelly.setJellyShadowShow(false);
		
		GameManager.instance.m_getShootJelly.rigidbody.isKinematic = true;
		Gun.instance.setTrackballColor(GameManager.instance.m_getShootJelly.m_type);
	}
	/// <summary>
	/// 消除
	/// </summary>
	public void use_skill_2(Jelly.TYPE_ID jelly_type_id){
		ArrayList sameList = new ArrayList();
		
		foreach(Jelly j in m_jellyList){
			if(j.m_type == jelly_type_id){
				sameList.Add(j);
			}
		}
		
		while(sameList.Count>0){
			removeListJelly((Jelly)sameList[0]);
			
			if(sameList.Count == 1){
				instance.upDateSameJelly((Jelly)sameList[0],true);
				instance.checkRoundShootJ((Jelly)sameList[0]);
				instance.updateEliminateCombo();
				instance.checkIsSlide();
				GameManager.instance.checkCorrectJellys();
				
				instance.snailToMove();
				
			}
			sameList.RemoveAt(0);
		}
		
		
	}
	
	
	/// <summary>
	/// 百搭
	/// </summary>
	public void use_skill_3(){
		use_skill_1(Jelly.TYPE_ID.Wild_百搭);
	}
	/// <summary>
	/// 染色爆炸
	/// </summary>
	public void use_skill_4(){
		
		ArrayList sameList = new ArrayList();
		
		foreach(Jelly j in m_jellyList){
			if(j.m_type == Jelly.TYPE_ID.M_Red || j.m_type == Jelly.TYPE_ID.M_White || j.m_type == Jelly.TYPE_ID.M_Blue || j.m_type == Jelly.TYPE_ID.M_Brown || j.m_type == Jelly.TYPE_ID.M_Green || j.m_type == Jelly.TYPE_ID.M_Purple){
				sameList.Add(j);
			}
		}
		
		while(sameList.Count>0){
			Jelly dyingj = (Jelly)sameList[0];
			Jelly.TYPE_ID toShootType = Jelly.TYPE_ID.NULL;
			switch(dyingj.m_type){
			case Jelly.TYPE_ID.M_Red:
				toShootType = Jelly.TYPE_ID.RED;
				break;
			case Jelly.TYPE_ID.M_Blue:
				toShootType = Jelly.TYPE_ID.BLUE;
				break;
			case Jelly.TYPE_ID.M_Brown:
				toShootType = Jelly.TYPE_ID.BROWN;
				break;
			case Jelly.TYPE_ID.M_Green:
				toShootType = Jelly.TYPE_ID.GREEN;
				break;
			case Jelly.TYPE_ID.M_Purple:
				toShootType = Jelly.TYPE_ID.PURPLE;
				break;
			case Jelly.TYPE_ID.M_White:
				toShootType = Jelly.TYPE_ID.WHITE;
				break;
			}
			
			
			Transform mJp = FindJelly(toShootType);
			
			if(mJp != null){
				Transform temp = (Transform)Instantiate(mJp);
				Jelly tempj = temp.GetComponent<Jelly>();
				tempj.collider.isTrigger = true;
				changeJellyBoxType(tempj);
				tempj.rigidbody.isKinematic = true;
				tempj.m_state = Jelly.State.STOP;
				tempj.isHaveImp = false;
				
				tempj.setMonitorsLights(-1);
				tempj.transform.position = dyingj.transform.position;
				
				
				addrealjfx_list.Add(tempj);
				addListJelly(tempj);
				
				removeListJelly(dyingj);
			}
			sameList.RemoveAt(0);
		}
	}
	
	
	/// <summary>
	/// The shape removal effect is used while a shape removal is active, and the normal burst
	/// otherwise; both are raised 0.3 above the jelly.
	/// </summary>
	public void addFX_Eliminate(Vector3 pos){
		Vector3 temp_pos = new Vector3(pos.x,pos.y+0.3f,pos.z);
		
		if(isShapeEliminate()){
			Instantiate(fx_shape_eliminate,temp_pos,Quaternion.identity);
		}else{
			Instantiate(m_FX_Eliminate,temp_pos,Quaternion.identity);
		}
	}
	/// <summary>
	/// 增加冰块损伤的粒子效果
	/// </summary>
	/// <param name="pos">位置.</param>
	public void addFX_Ice(Vector3 pos){
		Vector3 temp_pos = new Vector3(pos.x,pos.y+0.3f,pos.z);
		Transform b = (Transform)Instantiate(trans_iceFX,temp_pos,Quaternion.identity);
	}
	
	
	/// <summary>
	/// When the landed jelly is Lightning, it queues itself and every board jelly of the struck
	/// jelly's type, except blocker types, jellies off board height, M jellies and boom jellies,
	/// tags them "light" and starts removal from the lightning jelly.
	/// </summary>
	private void checklbhit(Jelly lb){
		float[] lbDis = new float[]{2.0f,2.0f,3.0f,3.0f,4.0f,4.0f,4.0f,4.0f,4.0f,4.0f,-1.0f};
		float[] disNums = new float[]{0.0f,0.0f,1.0f,1.0f,1.0f,1.0f,1.0f,1.0f,2.0f,2.0f,-1.0f};
		
		
		if(lb.m_type == Jelly.TYPE_ID.Lightning_闪电豆){
			lb.m_state = Jelly.State.MARKED;
			
			lb.specialTags = "light";
			allSameJelly.Add(lb);
			if(lb.isStruck_j != null){
				
				
				
				foreach(Jelly j in m_jellyList){
					if(j.m_type == lb.isStruck_j.m_type && j.m_type != Jelly.TYPE_ID.Obstacle  && j.m_type != Jelly.TYPE_ID.Rot_腐坏  && j.m_type != Jelly.TYPE_ID.Ice_冰块  && j.m_type != Jelly.TYPE_ID.STAKES){
						
						Vector3 temp_jpos = j.transform.position;
						if(temp_jpos.y == 0 && !j.isM_Jelly() && !j.isboomJelly()){
							j.specialTags = "light";
							j.m_state = Jelly.State.MARKED;
							allSameJelly.Add(j);
						}
						
					}
				}
				if(allSameJelly.Count>2){
					updateCombo(allSameJelly);
				}else{
					GameManager.instance.combo = 0;
				}
				
			}
			
			toDetonated(lb);
			checkIsSlide();
		}
	}
	
	public Transform trans_FX_lb;
	
	public void addFX_lb(Vector3 pos){
		Transform temp = (Transform)Instantiate(trans_FX_lb);
		temp.position = new Vector3(pos.x,pos.y+0.5f,pos.z);
	}
	
	
	/// <summary>
	/// Queues the thunder jelly and every jelly in its row (z within 0.2), tags them "thunder" and
	/// starts ring removal from it; a queue of more than two counts as a combo.
	/// </summary>
	public void checkThunderHit(Jelly thunderj){
		if(thunderj == null){
			return;
		}
		
		thunderj.specialTags = "thunder";
		allSameJelly.Add(thunderj);
		
		RankData.updateC_StarRate(RankData.CommentonStarType.trigger_2,1);
		
		foreach(Jelly j in m_jellyList){
			if(j != null){
				float mDis = Mathf.Abs(j.transform.position.z - thunderj.transform.position.z);
				if(mDis<0.2f){
					j.m_state = Jelly.State.MARKED;
					j.specialTags = "thunder";
					allSameJelly.Add(j);
				}
			}
		}
		Task.updateTaskRate(4,8);
		
		
		toDetonated(thunderj);
		if(allSameJelly.Count>2){
			updateCombo(allSameJelly);
		}else{
			GameManager.instance.combo = 0;
		}
		
		
		checkIsSlide();
	}
	
	/// <summary>
	/// Every jelly within minDis+0.2 gets its hitcount raised, but only jellies not yet claimed
	/// (tmp_j null) are claimed by j and added, so no jelly is listed twice across calls.
	/// </summary>
	public void getAroundJellys(Vector3 position,ArrayList list,Jelly j){
		
		foreach(Jelly temp_j in m_jellyList){
			if(temp_j != null){
				float dis = Vector2.Distance(new Vector2(temp_j.transform.position.x,temp_j.transform.position.z),new Vector2(position.x,position.z));
				if(dis<=minDis+0.2f){
					temp_j.hitcount++;
					if(temp_j.tmp_j == null){
						temp_j.tmp_j = j;
						list.Add(temp_j);
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// Reveals M jellies next to the given jelly: each one within minDis+0.2 is replaced by its
	/// base colour with the dyeing burst. eliminateAllSameJelly calls this for each jelly it
	/// removes. Always returns null.
	/// </summary>
	public Jelly checkShootJellyAroundM_Jelly(Jelly shootJ,Jelly beHitJ){
		if(shootJ == null){
			return null;
		}
		
		UpdateJellyList();
		Jelly.TYPE_ID[] m_jellyTypes = new Jelly.TYPE_ID[]{
			Jelly.TYPE_ID.M_Red,Jelly.TYPE_ID.M_Blue,
			Jelly.TYPE_ID.M_Yellow,Jelly.TYPE_ID.M_Green,Jelly.TYPE_ID.M_White,Jelly.TYPE_ID.M_Brown,
			Jelly.TYPE_ID.M_Purple
		};
		
		ArrayList m_jellyArrays = new ArrayList();
		
		foreach(Jelly j in m_jellyList){
			if(j != null){
				
				
				
				float dis = Vector2.Distance(new Vector2(j.transform.position.x,j.transform.position.z),new Vector2(shootJ.transform.position.x,shootJ.transform.position.z));
				if(dis <= minDis+0.2f){
					for(int i=0;i<m_jellyTypes.Length;i++){
						if(j.m_type == m_jellyTypes[i]){
							RankData.updateC_StarRate(RankData.CommentonStarType.eliminate_4,1);
							m_jellyArrays.Add(j);
						}
					}
				}
				
				
				
			}
		}
		foreach(Jelly j in m_jellyArrays){
			m_jellyList.Remove(j);
			Jelly temp_j = null;
			switch(j.m_type){
			case Jelly.TYPE_ID.M_Red:
				temp_j = addJellyToScene(Jelly.TYPE_ID.RED,j.transform.position);
				Task.updateTaskRate(4,6);
				break;
			case Jelly.TYPE_ID.M_Blue:
				temp_j = addJellyToScene(Jelly.TYPE_ID.BLUE,j.transform.position);
				Task.updateTaskRate(4,6);
				break;
			case Jelly.TYPE_ID.M_Yellow:
				temp_j = addJellyToScene(Jelly.TYPE_ID.YELLOW,j.transform.position);
				Task.updateTaskRate(4,6);
				break;
			case Jelly.TYPE_ID.M_Green:
				temp_j = addJellyToScene(Jelly.TYPE_ID.GREEN,j.transform.position);
				Task.updateTaskRate(4,6);
				break;
			case Jelly.TYPE_ID.M_White:
				temp_j = addJellyToScene(Jelly.TYPE_ID.WHITE,j.transform.position);
				Task.updateTaskRate(4,6);
				break;
			case Jelly.TYPE_ID.M_Brown:
				temp_j = addJellyToScene(Jelly.TYPE_ID.BROWN,j.transform.position);
				Task.updateTaskRate(4,6);
				break;
			case Jelly.TYPE_ID.M_Purple:
				temp_j = addJellyToScene(Jelly.TYPE_ID.PURPLE,j.transform.position);
				Task.updateTaskRate(4,6);
				break;
			}
			
			Instantiate(FindDyeingBoomPrefab(j.m_type),j.transform.position+new Vector3(0,0.3f,0),Quaternion.identity);
			Destroy(j.gameObject);
		}
		
		return null;
	}
	
	private float infectionTime = 5.0f;
	
	/// <summary>
	/// Once the infection timer runs out, the first Rot jelly in the list infects one neighbour,
	/// and the timer is reset to a random time between the level's min and max. With no Rot jelly
	/// the timer stays expired and the list is scanned every frame.
	/// </summary>
	private void rotJellyInfection(){
		if(infectionTime>0){
			infectionTime-=Time.deltaTime;
		}else{
			for(int i=0;i<m_jellyList.Count;i++){
				Jelly temp_j = (Jelly)m_jellyList[i];
				if(temp_j.m_type == Jelly.TYPE_ID.Rot_腐坏){
					float minTime = RankData.instance.m_关卡数[RankData.rank].intervalvalues_min;
					float maxTime = RankData.instance.m_关卡数[RankData.rank].intervalvalues_max;
					
					infectionTime = Random.Range(minTime,maxTime);
					
					checkRotJellyAround(temp_j);
					
					RankData.updateC_StarRate(RankData.CommentonStarType.eliminate_5,1);
					
					break;
				}
			}
		}
	}
	/// <summary>
	/// Picks a random basic-colour neighbour within minDis+0.2 and replaces it with a Rot jelly;
	/// nothing happens when there is none.
	/// </summary>
	private void checkRotJellyAround(Jelly tempJelly){
		
		Jelly tempToRotJelly = null;
		ArrayList rotJellys = new ArrayList();
		
		Jelly.TYPE_ID[] allrandomj = new Jelly.TYPE_ID[]{
			Jelly.TYPE_ID.RED,Jelly.TYPE_ID.BLUE,Jelly.TYPE_ID.YELLOW,Jelly.TYPE_ID.WHITE,Jelly.TYPE_ID.GREEN,Jelly.TYPE_ID.PURPLE,Jelly.TYPE_ID.BROWN,
		};
		foreach(Jelly j in m_jellyList){
			float dis = Vector2.Distance(new Vector2(j.transform.position.x,j.transform.position.z),new Vector2(tempJelly.transform.position.x,tempJelly.transform.position.z));
			if(dis <= minDis+0.2f){
				for(int i=0;i<allrandomj.Length;i++){
					if(j.m_type == allrandomj[i]){
						rotJellys.Add(j);
					}
				}
			}
		}
		
		
		
		if(rotJellys.Count > 0){
			tempToRotJelly = (Jelly)rotJellys[Random.Range(0,rotJellys.Count)];
			
			if(tempToRotJelly != null){
				addJellyToScene(Jelly.TYPE_ID.Rot_腐坏,tempToRotJelly.transform.position);
				Instantiate(trans_FX_Rot,tempToRotJelly.transform.position,Quaternion.identity);
				Destroy(tempToRotJelly.gameObject);
				m_jellyList.Remove(tempToRotJelly);
				
				
				m_audio.PlayOneShot(a_rot);
			}
		}
	}
	
	
	/// <summary>
	/// Places a jelly of the type on the board: G types become their base colour with an imp, and
	/// package types are folded into base colours. The new jelly is added to m_jellyList and
	/// returned.
	/// </summary>
	public Jelly addJellyToScene(Jelly.TYPE_ID type,Vector3 pos){
		bool isG_J = isG_JellyType(type);
		type = changG_JellyType(type);
		
		Transform t = (Transform)Instantiate(FindJelly(type));
		if(t != null){
			t.position = pos;
			Jelly tj = t.GetComponent<Jelly>();
			if(isG_J){
				tj.isHaveImp = true;
				addImp(tj);
			}
			changeJellyBoxType(tj);
			tj.rigidbody.isKinematic = true;
			tj.m_state = Jelly.State.STOP;
			m_jellyList.Add(tj);
			return tj;
		}
		return null;
	}
	
	/// <summary>
	/// Same as above, but the new jelly is only added to m_jellyList when islist is true.
	/// </summary>
	public Jelly addJellyToScene(Jelly.TYPE_ID type,Vector3 pos,bool islist){
		
		bool isG_J = isG_JellyType(type);
		type = changG_JellyType(type);
		
		Transform t = (Transform)Instantiate(FindJelly(type));
		if(t != null){
			t.position = pos;
			Jelly tj = t.GetComponent<Jelly>();
			if(isG_J){
				tj.isHaveImp = true;
				addImp(tj);
			}
			changeJellyBoxType(tj);
			tj.rigidbody.isKinematic = true;
			tj.m_state = Jelly.State.STOP;
			if(islist){
				m_jellyList.Add(tj);
			}
			return tj;
		}
		return null;
	}
	
	private void addFX_points(Jelly tempj){
		GameManager.instance.addScore(tempj.score);
		
	}
	
	
	private void addFX_points(Jelly tempj,int score){
		GameManager.instance.addScore(score);
		
	}
	
	/// <summary>
	/// Raises the combo and scores each jelly 100 plus a bonus of combo² * 3 * count. Example: the
	/// combo goes to 2 with 5 jellies, giving 500 + 4*3*5 = 560. Groups of two or fewer reset the
	/// combo to 0.
	/// </summary>
	private void updateCombo(ArrayList eliminateJellys){
		GameManager.instance.combo+=1;
		for(int i=0;i<eliminateJellys.Count;i++){
			Jelly j = (Jelly)eliminateJellys[i];
			int temp = 100;
			j.score = temp;
			currentScore +=temp;
		}
		currentScore += GameManager.instance.combo*GameManager.instance.combo*3*eliminateJellys.Count;
		if(eliminateJellys.Count<=2){
			GameManager.instance.combo = 0;
		}else{
			int soreIndex = GameManager.instance.combo;
			if(soreIndex>GameManager.comboSoceAddition.Length-1){
				soreIndex = GameManager.comboSoceAddition.Length-1;
			}
		}
		
		
	}
	public void updateEliminateCombo(){
		
	}
	
	/// <summary>
	/// Runs monitors and clouds on every landing. Groups of two or fewer move the clouds forward
	/// and stop there. Larger groups push the clouds back (two steps from 8 up), grant the size
	/// achievements and start ring removal.
	/// </summary>
	private void toEliminate(Jelly tempJelly,bool isCombo){
		
		addMonitors();
		appearClouds();
	
		if(isCombo){
			updateCombo(allSameJelly);
		}
		
		if(allSameJelly.Count<=2){
			forwardClouds();
			return;
		}
		
		if(allSameJelly.Count>=8){
			backClouds(2);
		}else{
			backClouds(1);
		}
		if(allSameJelly.Count>=5){
			Achievement.updateAchRate(0,1);
		}
		if(allSameJelly.Count>=12){
			Achievement.updateAchRate(5,1);
		}
		toDetonated(tempJelly);
		
	}
	
	/// <summary>
	/// Win sweep: queues every remaining jelly, scores them as one combo and removes them from the
	/// board list. The ring delay starts at 0.4 and eliminateAllSameJelly shortens it by 0.1 per
	/// ring down to 0.045.
	/// </summary>
	public void toWinDetonated(Jelly tempJelly){
		winLater = 0;
		
		toEpos = tempJelly.transform.position;
		eliminateDely = 0.0f; 	//消除片刻
		eliminateR = minDis;
		const_eliminateDely = 0.4f; //消除点时间
		allSameJelly = new ArrayList();
		UpdateJellyList();
		foreach(Jelly j in m_jellyList){
			if(j != null){
				allSameJelly.Add(j);
			}
		}
		eliminateSize = allSameJelly.Count;
		updateCombo(allSameJelly);
		
		foreach(Jelly j in allSameJelly){
			m_jellyList.Remove(j);
		}
	}
	/// <summary>
	/// Sets the ring centre and radius for eliminateAllSameJelly and takes the queue off
	/// m_jellyList; the jellies stay in the scene until their ring arrives. allSameJelly must not
	/// be empty, since element 0 is read. On the way it breaks boxes, notifies U jellies, rescues
	/// partners, grants star steps and records achievements.
	/// </summary>
	private void toDetonated(Jelly tempJelly){
		toEpos = tempJelly.transform.position;
		eliminateDely = 0.0f; 	//消除片刻
		eliminateR = minDis;
		const_eliminateDely = 0.045f; //消除点时间
		eliminateSize = allSameJelly.Count;
		
		
		bool isAppearClearance = false;
		
		
		ArrayList changeTypes = new ArrayList();
		
		Jelly tempj = (Jelly)allSameJelly[0];
		changeTypes.Add(tempj.m_type);
		for(int i=0;i<allSameJelly.Count;i++){
			Jelly temp_j = (Jelly)allSameJelly[i];
			
			if(temp_j.m_type == Jelly.TYPE_ID.Clearance_桃子){
				isAppearClearance = true;
			}
			
			isDestroyJellyBox(temp_j);
			checkUjAroundEj(temp_j);
			if(!changeTypes.Contains(temp_j.m_type)){
				changeTypes.Add(temp_j.m_type);
			}
			if(temp_j.isHaveImp){
				RankData.updateC_StarRate(RankData.CommentonStarType.eliminate_1,1);
			}
			for(int j=0;j<m_jellyList.Count;j++){
				Jelly lnj = (Jelly)m_jellyList[j];
				// Any Clearance_柠檬 within minDis+0.2 of a queued jelly rescues its partner, counts
				// a key and leaves the board.
				if(lnj != null && lnj.m_type == Jelly.TYPE_ID.Clearance_柠檬){//检测柠檬是否存在，存在则进行同伴救援
					float dis = Vector3.Distance(lnj.transform.position,temp_j.transform.position );
					if(dis <= minDis+0.2f){
						toRescuePartner(lnj.transform.position,lnj.getPartnerType());
						getR_key(lnj.transform.position);
						removeListJelly(lnj);
					}
				}
			}
		}
		
		
		if(tempJelly.m_type == Jelly.TYPE_ID.Thunder){
			//雷豆不能获取S级奖励
		}else{
			// Four or more distinct types in one removal earn the technique mark.
			if(changeTypes.Count >= 4){
				set_techniqueShootMark("多重消除",tempJelly.transform.position);
			}
			
			for(int i=0;i<changeTypes.Count;i++){
				Jelly.TYPE_ID tempType = (Jelly.TYPE_ID)changeTypes[i];
				addS_JellyStarStep(tempType);
			}
		}
		
		if(tempJelly.isU_jelly()){
			Achievement2.addcondition(10,1,false);
		}
		
		foreach(Jelly j in allSameJelly){
			m_jellyList.Remove(j);
		}
		
		
		
		
		if(s_techniqueShoot.CompareTo("远程弹射") == 0){
			Achievement2.addcondition(8,1,false);
		}else if(s_techniqueShoot.CompareTo("多重弹射") == 0){
			Achievement2.addcondition(9,1,false);
		}
		// An empty board after the queue is removed counts as a full clear.
		if(m_jellyList.Count == 0){
			Achievement2.addcondition(7,1,false);
		}
		if(allSameJelly.Count>=15){
			if(getShootJStayPos != Vector3.zero){
				if(RankData.instance.gamemode != RankData.GameMode.TimeMode){
					MainCamera.instance.startMoveWonderful(0.05f);
					set_techniqueShootMark("大量消除",tempJelly.transform.position);
				}
				
			}
			Achievement2.addcondition(3,1,false);
		}else if(allSameJelly.Count >= 20){
			Achievement2.addcondition(4,1,false);
		}
		Achievement2.addcondition(1,allSameJelly.Count,false);
	}
	
	/// <summary>
	/// Per-frame ring removal. A pending shape first waits 0.6 s; -100 then keeps that branch from
	/// running again. After that, each ring removes the queued jellies within eliminateR + 0.1 of
	/// the centre and grows the radius by minDis, so the first ring takes the centre and its
	/// neighbours. A ring that catches jellies sets the delay before the next one.
	/// </summary>
	private void eliminateAllSameJelly(){
		//消除时的变形
		if(shapeEliminateTime>0){
			shapeEliminateTime -= Time.deltaTime;
			if(shapeEliminateTime <= 0){
				addShapeEliminateFX_2(allSameJelly,finalShape);
				shapeEliminateTime = -100;
			}
			return;
		}
		
		
		
		if(eliminateR == 0){
			return;
		}
		
		if(eliminateDely>0){
			eliminateDely -= Time.deltaTime;
			
			return;
		}
		
		ArrayList eliminateAjelly = new ArrayList();
		
		for(int i=0;i<allSameJelly.Count;i++){
			Jelly tempj = (Jelly)allSameJelly[i];
			if(tempj != null){
				float dis = Vector2.Distance(new Vector2(tempj.transform.position.x,tempj.transform.position.z),new Vector2(toEpos.x,toEpos.z ));
				if(dis<=eliminateR+0.1f){
					eliminateAjelly.Add(tempj);
				}
			}else{
				// Destroyed entries are dropped from the queue here.
				allSameJelly.RemoveAt(i);
			}
		}
		if(eliminateAjelly.Count>0){
			eliminateDely = const_eliminateDely;
			// During the win sweep each ring shortens the next delay: 0.4, 0.3, 0.2, about 0.1,
			// then 0.045.
			if(GameManager.instance.isGameWin){
				const_eliminateDely-=0.1f;
				if(const_eliminateDely<0.045f){
					const_eliminateDely = 0.045f;
				}
			}
		}
		
		for(int i=0;i<eliminateAjelly.Count;i++){
			Jelly tempj = (Jelly)eliminateAjelly[i];
			Task.updateTaskRate(0,0);
			
			if(isJellyBox(tempj)){
				
				Instantiate(trans_FX_JellyBox,tempj.transform.position,Quaternion.identity);
				RankData.updateC_StarRate(RankData.CommentonStarType.eliminate_3,1);
			}else{
				eliminateAllSameJelly_InFx(tempj);
			}
			
			checkShootJellyAroundM_Jelly(tempj,null);
			tempj.m_state = Jelly.State.MARKED;
			
			//雪花果冻被消除时候的特殊处理
			tempj.toJellyShapeBoom();
			// Jellies with a shape play their shape animation and are destroyed later through
			// shapeJellyList; normal ones are destroyed now.
			if(tempj.m_shapeType == Jelly.shapeType.Normal){
				Destroy(tempj.gameObject);
			}else{
				shapeJellyList.Add(tempj);
			}
			
			
			//改变周围果冻
			changeAroundJelly(tempj,finalShape);
			//检测果冻的特殊能力
			triggerPower(tempj);
			
			allSameJelly.Remove(tempj);
			
			Huodong.updateReceiveHuoDong(13,1);
		}
		
		eliminateR += minDis;
		if(allSameJelly.Count == 0){
			eliminateR = 0.0f;
			
			// A finished hexagon clears every jelly at z >= -3.0 through cleanLineJellys(10).
			if(finalShape == 0){
				cleanLineJellys(10);
			}
		}
		
		if(GameManager.instance.isGameWin){
			winLater++;
			// The second ring after a win starts the winning shot in StepMode and returns the
			// camera.
			if(winLater==2){
				Debug.Log("胜利了！！！！！！！！！！！！");
				if(isClearStepMode()){
					GameManager.instance.toWinShootJelly(0.5f);
				}
				MainCamera.instance.backCamera();
			}
		}
	}
	
	/// <summary>
	/// Picks the removal effect from the tag the jelly got. Thunder and lightning victims handle
	/// clearance, imps and S jellies; Wild matches show the wild burst and feed fast-mode power;
	/// plain matches get the normal burst.
	/// </summary>
	private void eliminateAllSameJelly_InFx(Jelly j){
		
		if(j.specialTags.CompareTo("thunder") == 0 || j.specialTags.CompareTo("light") == 0){
			if(j.m_type == Jelly.TYPE_ID.Clearance_桃子){
				if(isBossRank()){
					addShandianFX(j.transform.position);
				}else{
					addFX_lb(j.transform.position);
					updateClearance(j.transform.position);
					if(isClearStepMode()){
						GameManager.instance.isGameWin = true;
						toWinDetonated(j);
					}
					
				}
			}else if(j.isHaveImp){
				Task.updateTaskRate(4,13);
				addImpdieFX(j.transform.position);
			}else if(j.isS_jelly()){
				s_jellyToStep(j);
				
			}else{
				addFX_lb(j.transform.position);
			}
		}else if(j.specialTags.CompareTo("wild") == 0){
			if(j.isHaveImp){
				addImpdieFX(j.transform.position);
			}else{
				Instantiate(trans_FX_Wild,j.transform.position,Quaternion.identity);
			}
			addEnFX_fastMode(j.transform.position);
		}else{
			if(j.isHaveImp){
				addImpdieFX(j.transform.position);
			}
			addFX_Eliminate(j.transform.position);
		}
	}
	
	public Transform trans_MonitorsDieFX;
	
	
	public Transform trans_r_partners;
	
	
	/// <summary>
	/// Adds 10 gold with its sound.
	/// </summary>
	public void addGoldFX(){
		GameManager.addGold(10);
		m_audio.PlayOneShot(a_goldup);
	}
	
	public Transform trans_downGold;
	
	/// <summary>
	/// Flying effects: each spawns a CollectFX at the jelly and sends it to a fixed UI point.
	/// </summary>
	public void addStarStepFX(Vector3 outPos){
		Transform t = (Transform)Instantiate(trans_FX_WildEn);
		t.transform.position = outPos;
		CollectFX s = t.GetComponent<CollectFX>();
		s.toStart(new Vector3(0.31f,8.15f,6.85f));
	}
	
	/// <summary>
	/// Skipped in TimeMode and when no star level or star function is active.
	/// </summary>
	public void addWildEnFX(Vector3 outPos){
		if(RankData.instance.gamemode == RankData.GameMode.TimeMode){
			return;
		}
		if(GameManager.rankStarLv == 0 ||  StarsFunction.starsFunctionSelectIndex == -1){
			return;
		}
		Transform t = (Transform)Instantiate(trans_FX_WildEn);
		t.transform.position = outPos;
		CollectFX s = t.GetComponent<CollectFX>();
		s.toStart(new Vector3(-0.64f,7.33f,6.55f));
	}
	
	/// <summary>
	/// Only in TimeMode: adds power and sends the effect to the power gauge.
	/// </summary>
	public void addEnFX_fastMode(Vector3 outPos){
		if(RankData.instance.gamemode == RankData.GameMode.TimeMode){
			GameManager.instance.addPowerNum();
			Transform t = (Transform)Instantiate(trans_FX_WildEn);
			t.transform.position = outPos;
			CollectFX s = t.GetComponent<CollectFX>();
			s.toStart(new Vector3(-0.64f,7.33f,6.55f));
		}
	}
	
	
	public Transform trans_rescueedPartnersFX;
	/// <summary>
	/// Next seat for a rescued partner; it stops at the last of the four seats.
	/// </summary>
	private int rescuePartnerIndex;//同伴的坐标下标
	private ArrayList list_rescueedPartners;
	
	/// <summary>
	/// Spawns the rescued partner, which walks to seat rescuePartnerIndex. After the fourth rescue
	/// the index stays at 3, so later partners share that seat.
	/// </summary>
	public void toRescuePartner(Vector3 pos,PartnersAni.Type type){
		
		Vector3[] partnersP = {
			new Vector3(-3.4f,3.2f,-4.6f),
			new Vector3(-2.5f,3.2f,-4.6f),
			new Vector3(-1.6f,3.2f,-4.6f),
			new Vector3(-0.7f,3.2f,-4.6f)
		};
		
		
		Transform tempP = (Transform)Instantiate(trans_r_partners);
		tempP.position = pos;
		RescuePartners rp = tempP.GetComponent<RescuePartners>();
		rp.setRescuePartnerType(type,partnersP[rescuePartnerIndex]);
		
		Instantiate(trans_rescueedPartnersFX,pos,Quaternion.identity);
		
		if(rescuePartnerIndex<partnersP.Length-1){
			rescuePartnerIndex++;
		}
		list_rescueedPartners.Add(rp);
	}
	
	private ArrayList list_LastRescueedPartners;
	/// <summary>
	/// Stores the current partner references for undo; backRescueedPartners later rebuilds new
	/// partners from their positions and targets.
	/// </summary>
	private void saveLastRescueedPartners(){
		list_LastRescueedPartners = new ArrayList();
		foreach(RescuePartners temp in list_rescueedPartners){
			list_LastRescueedPartners.Add(temp);
		}
	}
	/// <summary>
	/// Destroys the current partners, resets the rescue star rate, and recreates each saved partner
	/// directly at its seat.
	/// </summary>
	private void backRescueedPartners(){
		foreach(RescuePartners r in list_rescueedPartners){
			Destroy(r.gameObject);
		}
		RankData.resC_StarRate(RankData.CommentonStarType.rescue);
		
		
		list_rescueedPartners = new ArrayList();
		foreach(RescuePartners temp in list_LastRescueedPartners){
			Transform tempP = (Transform)Instantiate(trans_r_partners);
			tempP.position = temp.transform.position;
			RescuePartners rp = tempP.GetComponent<RescuePartners>();
			rp.toRescuePartnerFast(temp.r_Partner.m_type,temp.targetPos);
			list_rescueedPartners.Add(rp);
		}
	}
	
	
	/// <summary>
	/// 成功时，已经救援的同伴家们将播放的比心动作
	/// </summary>
	public void toRescueedPartnersWin(){
		foreach(RescuePartners rp in list_rescueedPartners){
			rp.toWinSing();
		}
	}
	
	
	public Transform trans_FX_WildEn;
	
	public Transform trans_FX_Wild;
	
	public Transform trans_FX_Rot;
	
	public Transform trans_FX_JellyBox;
	
	public Transform trans_FX_FlameBoom;
	
	public Transform trans_gamepoints;
	
	public Transform trans_impdiefx;
	
	public Transform trans_ujellydiefx;
	
	public Transform trans_fx_specialEliminate;
	
	public Transform trans_fx_starup;
	
	public Transform trans_fx_stardie;
	
	
	
	public void addDiamondFlyFX(Vector3 outPos){
		
			Transform t = (Transform)Instantiate(trans_flyzs);
			t.transform.position = outPos;
			CollectFX s = t.GetComponent<CollectFX>();
			s.toStart(new Vector3(-0.02109003f,7.342013f,5.478353f),Cages.instacne.getOpenCagePos());
		
	}
	public void addCollectionFlyFX(Vector3 outPos){
		
			Transform t1 = (Transform)Instantiate(trans_bossbazi);
			t1.transform.position = outPos;
			Transform t = (Transform)Instantiate(trans_FX_WildEn);
			t.transform.position = outPos;
			CollectFX s = t.GetComponent<CollectFX>();
			s.toStart(new Vector3(0.0f,6.28f,0.962f));
		
		
	}
	
	ArrayList connectionList;
	
	/// <summary>
	/// Boxes are recognised by the clone names of the seven P_ prefabs. Breaking one spawns a jelly
	/// of the box's current m_type on its spot and checks for falls.
	/// </summary>
	public bool isDestroyJellyBox(Jelly j){
		if(j==null){return false;}
		string jname = j.gameObject.name;
		if(jname.CompareTo("P_BlueJelly(Clone)") == 0){
			checkJellyBoxDestroy(j.m_type,j.transform.position);
			return true;
		}else if(jname.CompareTo("P_BrownJelly(Clone)") == 0){
			checkJellyBoxDestroy(j.m_type,j.transform.position);
			return true;
		}else if(jname.CompareTo("P_GreenJelly(Clone)") == 0){
			checkJellyBoxDestroy(j.m_type,j.transform.position);
			return true;
		}else if(jname.CompareTo("P_PurpleJelly(Clone)") == 0){
			checkJellyBoxDestroy(j.m_type,j.transform.position);
			return true;
		}else if(jname.CompareTo("P_RedJelly(Clone)") == 0){
			checkJellyBoxDestroy(j.m_type,j.transform.position);
			return true;
		}else if(jname.CompareTo("P_WhiteJelly(Clone)") == 0){
			checkJellyBoxDestroy(j.m_type,j.transform.position);
			return true;
		}else if(jname.CompareTo("P_YellowJelly(Clone)") == 0){
			checkJellyBoxDestroy(j.m_type,j.transform.position);
			return true;
		}
		return false;
	}
	/// <summary>
	/// Same name test as isDestroyJellyBox, with no side effects.
	/// </summary>
	public bool isJellyBox(Jelly j){
		if(j==null){return false;}
		string jname = j.gameObject.name;
		if(jname.CompareTo("P_BlueJelly(Clone)") == 0){
			
			return true;
		}else if(jname.CompareTo("P_BrownJelly(Clone)") == 0){
			
			return true;
		}else if(jname.CompareTo("P_GreenJelly(Clone)") == 0){
			
			return true;
		}else if(jname.CompareTo("P_PurpleJelly(Clone)") == 0){
			
			return true;
		}else if(jname.CompareTo("P_RedJelly(Clone)") == 0){
			
			return true;
		}else if(jname.CompareTo("P_WhiteJelly(Clone)") == 0){
			
			return true;
		}else if(jname.CompareTo("P_YellowJelly(Clone)") == 0){
			
			return true;
		}
		return false;
	}
	private void checkJellyBoxDestroy(Jelly.TYPE_ID type,Vector3 pos){
		addJellyToScene(type,pos);
		Achievement.updateAchRate(37, GameManager.hitfrequency_box++);
		PlayerPrefs.SetInt("hitfrequency_box",GameManager.hitfrequency_box);
		checkIsSlide();
	}
	/// <summary>
	/// Turns the package types into base colours, so matching treats a boxed jelly as that colour;
	/// its object name still marks it as a box.
	/// </summary>
	private void changeJellyBoxType(Jelly jn){
		switch(jn.m_type){
		case Jelly.TYPE_ID.Packaging_red:
			jn.m_type = Jelly.TYPE_ID.RED;
			break;
		case Jelly.TYPE_ID.Packaging_blue:
			jn.m_type = Jelly.TYPE_ID.BLUE;
			break;
		case Jelly.TYPE_ID.Packaging_green:
			jn.m_type = Jelly.TYPE_ID.GREEN;
			break;
		case Jelly.TYPE_ID.Packaging_yellow:
			jn.m_type = Jelly.TYPE_ID.YELLOW;
			break;
		case Jelly.TYPE_ID.Packaging_white:
			jn.m_type = Jelly.TYPE_ID.WHITE;
			break;
		case Jelly.TYPE_ID.Packaging_brown:
			jn.m_type = Jelly.TYPE_ID.BROWN;
			break;
		case Jelly.TYPE_ID.Packaging_purple:
			jn.m_type = Jelly.TYPE_ID.PURPLE;
			break;
		}
	}
	
	
	
	/// <summary>
	/// Recursive flood fill over adjacency (minDis+0.2); MARKED doubles as the visited flag, so
	/// each jelly joins connectionList once.
	/// </summary>
	private void checkIsConnection(Jelly j){
		foreach(Jelly temp_j in m_jellyList){
			if(temp_j != null){
				if(j!=null){
					float dis = Vector2.Distance(new Vector2(temp_j.transform.position.x,temp_j.transform.position.z),new Vector2(j.transform.position.x,j.transform.position.z));
					if(dis <= minDis+0.2f){
						if(temp_j.m_state != Jelly.State.MARKED){
							temp_j.m_state = Jelly.State.MARKED;
							connectionList.Add(temp_j);
							checkIsConnection(temp_j);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// 检测哪些果冻需要下落的
	/// </summary>
	public void checkIsSlide(){
		
		UpdateJellyList();

		
		foreach(Jelly one in m_jellyList){
			one.m_state = Jelly.State.STOP;
		}
		
		checkSlide();
		isUpdateAllSlideJ = true;
	}
	
	
	/// <summary>
	/// Takes the first unmarked jelly, floods its cluster and decides whether the cluster falls.
	/// Non-boss clusters touching an Obstacle (the hidden anchor row) stay, and so do boss clusters
	/// with any jelly at z &lt;= -4.3. Other clusters fall with an explosion impulse and leave the
	/// list. The recursion then moves on to the next unmarked cluster until none is left.
	/// </summary>
	private void checkSlide(){
		Jelly p = null;
		foreach(Jelly j in m_jellyList){
			if(j.m_state != Jelly.State.MARKED){
				if(j != null){
					p = j;
					break;
				}
			}
		}
		if(p != null){//执行检查连线方法
			connectionList = new ArrayList();
			checkIsConnection(p);
			
			bool isnoSlide = false;
			
			//检测是否有航海关可以下落的判定
			if(connectionList.Count == 0){
				isnoSlide = true;
			}
			foreach(Jelly j in connectionList){
				if(isBossRank()){
					if(j.transform.position.z<=-4.3f){
						isnoSlide = true;
						checkSlide();
						break;
					}
				}else{
					if(j.m_type == Jelly.TYPE_ID.Obstacle){//检测果冻连线中存不存在障碍，存在则那条线都不下落
						isnoSlide = true;
						checkSlide();
						break;
					}
				}
			}
			if(!isnoSlide){
				Jelly center = (Jelly)connectionList[Random.Range(0,connectionList.Count)];
				int i = 0;
				// The fall score grows along the cluster: three falling jellies give 120 + 140 +
				// 160 = 420.
				foreach(Jelly j in connectionList){
					i++;
					currentScore+=100+i*20;
					j.toSlide();
					allSlideJelly.Add(j);
					j.collider.isTrigger = false;
					if(j.rigidbody){
						j.rigidbody.AddExplosionForce(10,center.transform.position,5.0f,3.0f,ForceMode.Impulse);
					}
					
					// Colliders of falling jellies are turned off; Clearance_樱桃 keeps a trigger
					// collider.
					j.collider.enabled = false;
					if(j.m_type == Jelly.TYPE_ID.Clearance_樱桃){
						j.collider.enabled = true;
						j.collider.isTrigger = true;
					}
					
					m_jellyList.Remove(j);
					GameManager.instance.addPowerNum();
					
				
					// A falling Clearance_桃子 counts at once outside boss levels; on boss levels
					// checkIsUseGravity handles it.
					if(j.m_type == Jelly.TYPE_ID.Clearance_桃子 && !isBossRank()){
						updateClearance(j.transform.position);
						if(isClearStepMode()){
							GameManager.instance.isGameWin = true;
							toWinDetonated(j);
						}
						Destroy(j.gameObject);
					}
				}
				
				
				
				
				
				if(connectionList.Count >= 8){
					Achievement.updateAchRate(1,1);
				}
				if(connectionList.Count >= 16){
					Achievement.updateAchRate(6,1);
				}
				if(connectionList.Count >= 6){
					Task.updateTaskRate(4,0);
				}
			}
			checkSlide();
		}
	}
	
	/// <summary>
	/// Lowest jelly z, or -4.5 for an empty board.
	/// </summary>
	private float checkmountpoint_z(){
		
		if(m_jellyList.Count == 0){
			
			return -4.5f;
		}
		
		Jelly temp_j = (Jelly)m_jellyList[0];
		
		float mount_z = temp_j.transform.position.z;
		
		foreach(Jelly j in m_jellyList){
			if(j != null){
				if(j.transform.position.z<mount_z){
					mount_z = j.transform.position.z;
				}
			}
		}
		
		return mount_z;
	}
	
	
	
	/// <summary>
	/// 判定射出的果冻是否碰撞头部
	/// </summary>
	public bool isConnectTopPoint(Jelly shootJelly){
		
		float tempmz = mountpoint_z;
		
		foreach(Vector3 v in m_allPosition){
			if(Mathf.Abs(v.z - tempmz)<0.3f){
				float dis = Vector2.Distance(new Vector2(shootJelly.transform.position.x,shootJelly.transform.position.z), new Vector2(v.x,v.z));
				if(dis <= h_interval){
					
					shootJelly.rigidbody.isKinematic = true;
					shootJelly.transform.rotation = Quaternion.LookRotation(new Vector3(0,0,0));
					shootJelly.m_state = Jelly.State.STOP;
					shootJelly.transform.position = new Vector3(v.x,v.y,v.z);
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// 让所有相同类型的果冻继续跳动
	/// </summary>
	public void checkAllSameJelly_(Jelly.TYPE_ID type){
		foreach(Jelly j in m_jellyList){
			if(j != null && j.m_type == type){
				j.toShowJellypao_Ani();
			}
		}
	}
	
	/// <summary>
	/// Points along the row through pos, stepping v_interval in x both ways until past x -2.6 and
	/// 2.7; y is 0.
	/// </summary>
	private ArrayList getH_LinePosList(Vector3 pos){
		ArrayList vList = new ArrayList();
		
		float temp_x = pos.x;
		float temp_z = pos.z;
		vList.Add(pos);
		while(temp_x>-2.6f){
			temp_x -= v_interval;
			vList.Add(new Vector3(temp_x,0,temp_z));
		}
		temp_x = pos.x;
		temp_z = pos.z;
		while(temp_x<2.7f){
			temp_x += v_interval;
			vList.Add(new Vector3(temp_x,0,temp_z));
		}
		return vList;
	}
	/// <summary>
	/// Points along a diagonal through pos, with each step moving half a row spacing in x and a
	/// full one in z; isLeft picks which diagonal.
	/// </summary>
	private ArrayList getSlashPosList(bool isLeft,Vector3 pos){
		ArrayList vList = new ArrayList();
		
		float temp_x = pos.x;
		float temp_z = pos.z;
		
		if(!isLeft){
			vList.Add(pos);
			while(temp_x>-2.6f){
				temp_x -= v_interval/2;
				temp_z -= v_interval;
				vList.Add(new Vector3(temp_x,0,temp_z));
			}
			temp_x = pos.x;
			temp_z = pos.z;
			while(temp_x<2.7f){
				temp_x += v_interval/2;
				temp_z += v_interval;
				vList.Add(new Vector3(temp_x,0,temp_z));
			}
		}else{
			temp_x = pos.x;
			temp_z = pos.z;
			vList.Add(pos);
			while(temp_x>-2.6f){
				temp_x -= v_interval/2;
				temp_z += v_interval;
				vList.Add(new Vector3(temp_x,0,temp_z));
			}
			temp_x = pos.x;
			temp_z = pos.z;
			while(temp_x<2.7f){
				temp_x += v_interval/2;
				temp_z -= v_interval;
				vList.Add(new Vector3(temp_x,0,temp_z));
			}
		}
		return vList;
	}
	/// <summary>
	/// Triangle pattern with its tip at the origin: row i holds i+1 points. len 3 gives 1+2+3 = 6
	/// points, which is why the valid group sizes are triangle numbers.
	/// </summary>
	private ArrayList getTrianglePosList(bool isUp,int len){
		ArrayList vList = new ArrayList();
		int temp_dc = 1;
		for(int i=0;i<len;i++){
			for(int j=0;j<temp_dc;j++){
				Vector3 tempV;
				tempV = new Vector3(i*(v_interval/2)-j*v_interval,0,(isUp?i*v_interval :-i*v_interval));
				vList.Add(tempV);
			}
			temp_dc++;
		}
		
		return vList;
	}
	
	/// <summary>
	/// Outline of a hexagon of size rows, with v_size points on the top and bottom edges. Level 0
	/// (size 3, v_size 2) gives 4 edge points plus 2 side points, which is 6.
	/// </summary>
	private ArrayList getHexagonPosList(int size,int v_size){
		ArrayList vList = new ArrayList();
		for(int i=0;i<v_size;i++){
			vList.Add(new Vector3(0-i*v_interval,0,0));
			vList.Add(new Vector3(0-i*v_interval,0,(size-1)*v_interval));
		}
		for(int i=1;i<(size/2)+1;i++){
			vList.Add(new Vector3(i*(v_interval/2),0,i*v_interval));
			vList.Add(new Vector3(i*(v_interval/2)-(i+v_size-1)*v_interval,0,i*v_interval));
		}
		for(int i=(size/2)+1;i<(size-1);i++){
			int ii = i-((size/2)+1)+1;
			float temp_d = ((size/2)+1-1)*(v_interval/2);
			vList.Add(new Vector3(temp_d-ii*(v_interval/2),0,i*v_interval));
			vList.Add(new Vector3(temp_d-ii*(v_interval/2)-((size/2)+1-1+(v_size-1)-ii)*v_interval,0,i*v_interval));
		}
		
		
		return vList;
	}
	
	private bool isHexagonLen(){
		int[] a1 = new int[]{6,12,18,24};
		for(int i=0;i<a1.Length;i++){
			if(allSameJelly.Count == a1[i]){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Group sizes 6, 12, 18 and 24 map to levels 0 to 3; sizes 3 and 5 follow from 2*lv + 3.
	/// </summary>
	private int getHexagonLv(){
		int rv = 0;
		int[] a1 = new int[]{6,12,18,24};
		for(int i=0;i<a1.Length;i++){
			if(allSameJelly.Count == a1[i]){
				rv = i;
			}
		}
		return rv;
	}
	private bool isTriangleLen(){
		int[] a1 = new int[]{3,6,10,15,21,28};
		for(int i=0;i<a1.Length;i++){
			if(allSameJelly.Count == a1[i]){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Group sizes 3, 6, 10, 15, 21 and 28 map to triangle sizes 2 to 7; any other size gives 2.
	/// </summary>
	private int getTriangleSize(){
		
		int yt = 2;
		int[] a1 = new int[]{3,6,10,15,21,28};
		for(int i=0;i<a1.Length;i++){
			if(allSameJelly.Count == a1[i]){
				yt=2+i;
			}
		}
		return yt;
	}
	
	/// <summary>
	/// 判断是否最后结果满足形状消除
	/// </summary>
	private int checkSameListShape(Vector3 pos){
		
		if(allSameJelly.Count == 0){
			return -1;
		}
		if(isShapeEliminate(getH_LinePosList(pos),Vector3.zero)){
			return 5;
		}else if(isShapeEliminate(getSlashPosList(false,pos),Vector3.zero)){
			Debug.Log("右斜线消除");
			return 4;
		}else if(isShapeEliminate(getSlashPosList(true,pos),Vector3.zero)){
			Debug.Log("左斜线消除");
			return 3;
		}else if(isTriangleLen()){
			Debug.Log("满足三角形长度！！！");
			int yt = getTriangleSize();
			Debug.Log("size==="+yt);
			foreach(Jelly j in allSameJelly){
				if(isShapeEliminate(getTrianglePosList(true,yt),j.transform.position)){
					Debug.Log("正三角消除");
					return 1;
				}else if(isShapeEliminate(getTrianglePosList(false,yt),j.transform.position)){
					Debug.Log("倒三角消除");
					return 2;
				}
			}
		}
		if(isHexagonLen()){
			
			Debug.Log("满足六边形长度！！！==="+allSameJelly.Count);
			int yt = getHexagonLv();
			Debug.Log("六边形等级==="+yt);
			int size = yt*2+3;
			int v_size = 2+yt;
			Debug.Log("六边形大小==="+size);
			Debug.Log("六边形顶边点数量=="+v_size);
			foreach(Jelly j in allSameJelly){
				if(isShapeEliminate(getHexagonPosList(size,v_size),j.transform.position)){
					return 0;
				}
			}
		}
		return -1;
	}
	
	/// <summary>
	/// True when every queued jelly, shifted by bias, lies within 0.1 of some pattern point; the
	/// pattern may have extra points, so the group only needs to fit inside it.
	/// </summary>
	private bool isShapeEliminate(System.Collections.ArrayList slashPos,Vector3 bias){
		ArrayList testList = new ArrayList();
		foreach(Jelly j in allSameJelly){
			testList.Add(j.transform.position-bias);
		}
		foreach(Vector3 v in slashPos){
			for(int i=0;i<testList.Count;i++){
				Vector3 v1 = (Vector3)testList[i];
				float dis = Vector3.Distance(v1,v);
				if(dis<0.1f){
					testList.RemoveAt(i);
				}
			}
		}
		if(testList.Count == 0){
			return true;
		}
		return false;
	}
	
	public void resetShapeShoot(){
		finalShape = -1;
	}
	
	/// <summary>
	/// 求最终结果消除是否满足形状消除
	/// </summary>
	public bool isShapeEliminate(){
		return (finalShape != -1);
	}
	
	/// <summary>
	/// A found shape darkens the group and delays ring removal by 0.6 s for the second shape
	/// effect.
	/// </summary>
	private void checkSameListShape(System.Collections.ArrayList samelist,Vector3 pos){
		
		finalShape = checkSameListShape(pos);
		Debug.Log("find "+finalShape);
		if(finalShape!=-1){
			
			addShapeEliminateFX_1(samelist,finalShape);
			
			shapeEliminateTime = 0.6f;
		}
	}
	
	
	/// <summary>
	/// Triangles get a trail that iTween moves through every group jelly in turn, 0.2 s per jelly,
	/// and then back to the start.
	/// </summary>
	private void addShapeEliminateFX_1(System.Collections.ArrayList sameList,int shapeType){
		foreach(Jelly j in sameList){
			j.setBlackChange(true);
		}
		
		if(shapeType == 1 || shapeType == 2){
		
			Jelly tempstj = (Jelly)sameList[0];
			Transform tempt = (Transform)Instantiate(fx_shape_tuowei);
			Vector3 pv = tempstj.transform.position+new Vector3(0,0.5f,0);
			tempt.position = pv;
			Vector3 cpos = pv;
			float delay = 0;
			foreach(Jelly t in sameList){
				
				iTween.moveTo(tempt.gameObject,0.2f,delay,t.transform.position+new Vector3(0,0.5f,0));
				
				delay += 0.2f;
			}
			iTween.moveTo(tempt.gameObject,0.2f,delay,cpos);
		}
	}
	/// <summary>
	/// Places the second shape effect. Triangles are scaled 1 + 0.3*(size-1) and set at the tip,
	/// which is the lowest z for upward and the highest for downward. Diagonals and rows are
	/// centred on group element 1. The hexagon is centred between the leftmost and rightmost
	/// jellies and scaled 1.5 + 1.2*level.
	/// </summary>
	private void addShapeEliminateFX_2(System.Collections.ArrayList sameList,int shapeType){
		if(shapeType == 1 || shapeType == 2){
			Jelly sj = (Jelly)sameList[0];
			foreach(Jelly ej in sameList){
				if(shapeType == 1){
					if(ej.transform.position.z<sj.transform.position.z){
						sj = ej;
					}
				}else{
					if(ej.transform.position.z>sj.transform.position.z){
						sj = ej;
					}
				}
			}
			Vector3 topOutPos = sj.transform.position;
			Transform shape_eliminate = (Transform)Instantiate(fx_shape_triangle);
			int tempsize = getTriangleSize()-1;
			shape_eliminate.localScale = new Vector3(1+tempsize*0.3f,1+tempsize*0.3f,1+tempsize*0.3f);
			if(shapeType == 1){
				shape_eliminate.eulerAngles = Vector3.zero;
				shape_eliminate.position = new Vector3(topOutPos.x,0.3f,topOutPos.z+tempsize*v_interval/2);
			}else{
				shape_eliminate.eulerAngles = new Vector3(0,180,0f);
				shape_eliminate.position = new Vector3(topOutPos.x,0.3f,topOutPos.z-tempsize*v_interval/2);
			}
			
		}else if(shapeType == 3 || shapeType == 4){
			Jelly sj = (Jelly)sameList[1];
			Transform shape_eliminate = (Transform)Instantiate(fx_shape_line);
			shape_eliminate.position = sj.transform.position+new Vector3(0,0.5f,0);
			if(shapeType == 3){
				shape_eliminate.eulerAngles = new Vector3(0,63.0f,0);
			}else{
				shape_eliminate.eulerAngles = new Vector3(0,117.0f,0);
			}
		}else if(shapeType == 5){
			Jelly sj = (Jelly)sameList[1];
			Transform shape_eliminate = (Transform)Instantiate(fx_shape_line);
			shape_eliminate.position = sj.transform.position+new Vector3(0,0.5f,0);
			shape_eliminate.eulerAngles = Vector3.zero;
		}else if(shapeType == 0){
			Jelly sj = (Jelly)sameList[0];
			Vector3 posR = sj.transform.position;
			Vector3 posL = sj.transform.position;
			foreach(Jelly j in sameList){
				Vector3 temp_p = j.transform.position;
				if(temp_p.x>posR.x){
					posR = temp_p;
				}
				if(temp_p.x<posL.x){
					posL = temp_p;
				}
			}
			float tempD = Vector3.Distance(posR,posL);
			Vector3 outPos = new Vector3(posR.x-tempD/2,0.5f,posR.z);
			Transform shape_eliminate = (Transform)Instantiate(fx_shape_hexagon);
			shape_eliminate.position = outPos;
			shape_eliminate.eulerAngles = Vector3.zero;
			
			int lv = getHexagonLv();
			
			shape_eliminate.localScale = new Vector3(1.5f+lv*1.2f,1.5f+lv*1.2f,1.5f+lv*1.2f);
		}
	}
	
	/// <summary>
	/// Every jelly within minDis+0.1 of a removed one gets the shape code as its power and switches
	/// its shape; code 0 only sets the power.
	/// </summary>
	private void changeAroundJelly(Jelly jellyInSame,int changeType){
		foreach(Jelly j in m_jellyList){
			if(j != null){
				float dis = Vector3.Distance(j.transform.position,jellyInSame.transform.position );
				if(dis <= minDis + 0.1f){
					j.specPower = changeType;
					switch(j.specPower){
					case 0:
						break;
					case 1:
					case 2:
						j.setJellyShapeType(Jelly.shapeType.Triangle,false);
						break;
					case 3:
						j.setJellyShapeType(Jelly.shapeType.Line2,false);
						break;
					case 4:
						j.setJellyShapeType(Jelly.shapeType.Line1,false);
						break;
					case 5:
						j.setJellyShapeType(Jelly.shapeType.Line0,false);
						break;
					}
					
				}
			}
		}
	}
	
	/// <summary>
	/// Fires a jelly's shape power. Triangles tag neighbours, diagonals tag jellies within 0.2 of
	/// the line through it and the row power tags its whole row. Every tagged jelly except Obstacle
	/// and Clearance_桃子 then leaves the board for shapeEliminateList.
	/// </summary>
	private void triggerPower(Jelly jellyInSame){
		Debug.Log("jellyInSame===="+jellyInSame.specPower);
		switch(jellyInSame.specPower){
		case 0:
			//无变形状态：无能力
			break;
		case 1://正三角形状态
			foreach(Jelly j in m_jellyList){
				float dis = Vector2.Distance(new Vector2(j.transform.position.x,j.transform.position.z),new Vector2(jellyInSame.transform.position.x,jellyInSame.transform.position.z));
				if(dis<=minDis + 0.2f){
					j.specialTags = "shape";
				}
			}
			break;
		case 2://倒三角形状态
			foreach(Jelly j in m_jellyList){
				float dis = Vector2.Distance(new Vector2(j.transform.position.x,j.transform.position.z),new Vector2(jellyInSame.transform.position.x,jellyInSame.transform.position.z));
				if(dis<=minDis + 0.2f){
					j.specialTags = "shape";
				}
			}
			break;
		case 3://左斜线
			foreach(Jelly j in m_jellyList){
				float dis = GetMinDistance(j,jellyInSame,0);
				if(dis<=0.2f){
					j.specialTags = "shape";
				}
			}
			break;
		case 4://右上(左下)线
			foreach(Jelly j in m_jellyList){
				float dis = GetMinDistance(j,jellyInSame,1);
				if(dis<=0.2f){
					j.specialTags = "shape";
				}
			}
			break;
		case 5://横线
			foreach(Jelly j in m_jellyList){
				float dis = j.transform.position.z;
				if(Mathf.Abs(dis-jellyInSame.transform.position.z)<=0.2f){
					j.specialTags = "shape";
				}
				
			}
			break;
		}
		
		
		for(int i=0;i<m_jellyList.Count;i++){
			Jelly temp_j = (Jelly)m_jellyList[i];
			
			if(temp_j.specialTags.CompareTo("shape") == 0 && temp_j.m_type != Jelly.TYPE_ID.Obstacle && temp_j.m_type != Jelly.TYPE_ID.Clearance_桃子){
				
				shapeEliminateList.Add(temp_j);
				m_jellyList.RemoveAt(i);
				// Stepping back after RemoveAt keeps the next jelly from being skipped.
				i--;
			}
		}
		Debug.Log("shapeEliminateList ==="+shapeEliminateList.Count);
	}
	
	private ArrayList shapeEliminateList;
	
	//检测果冻形状变化是否已经结束了
	private bool isShapeChangeOver(){
		for(int i=0;i<shapeJellyList.Count;i++){
			Jelly tempJelly = (Jelly)shapeJellyList[i];
			if(!tempJelly.isShapeChangeOver()){
				return false;
			}else{
				shapeJellyList.RemoveAt(i);
				i--;
			}
		}
		return true;
	}
	
	
	/// <summary>
	/// Runs once every shape animation is done. Each queued jelly bursts and fires its own power,
	/// which can queue more jellies for later frames, so powers chain.
	/// </summary>
	private void updateShapeEliminate(){
		
		if(!isShapeChangeOver()){
			return;
		}
		
		if(shapeEliminateList.Count > 0){
			checkIsSlide();
		}
		
		
		for(int i=0;i<shapeEliminateList.Count;i++){
			Jelly temp_j = (Jelly)shapeEliminateList[i];
			
			Instantiate(fx_shape_change,temp_j.transform.position,Quaternion.identity);
			
			
			temp_j.toJellyShapeBoom();
			if(temp_j.m_shapeType == Jelly.shapeType.Normal){
				Destroy(temp_j.gameObject);
			}else{
				shapeJellyList.Add(temp_j);
			}
			
			//改变周围果冻
			triggerPower(temp_j);
			shapeEliminateList.RemoveAt(i);
		}
		
	}
	/// <summary>
	/// 获取果冻在某线上距离最近的目标的距离
	/// </summary>
	public float GetMinDistance(Jelly jelly,Jelly jellyOrg,int direction)
	{
		if(System.Math.Abs(jelly.transform.position.z - jellyOrg.transform.position.z)<=0.2f||System.Math.Abs(jelly.transform.position.x - jellyOrg.transform.position.x)<=0.2f)
			return 1;
		float dis = 0;
		float k = v_interval / ( v_interval / 2 );
		if( direction == 0 )
			k = -k;
		dis = System.Math.Abs( k * jelly.transform.position.x - jelly.transform.position.z + jellyOrg.transform.position.z - k * jellyOrg.transform.position.x ) / Mathf.Sqrt(1.0f + k * k);
		return dis;
	}
	
	/// <summary>
	/// 获得需要消除的果冻列表
	/// </summary>
	private void checkSameJelly(ArrayList samelist,Jelly tempJelly){
		
		foreach(Jelly j in m_jellyList){
			
			
			float dis = Vector2.Distance(new Vector2(j.transform.position.x,j.transform.position.z),new Vector2(tempJelly.transform.position.x,tempJelly.transform.position.z));
			if(dis <= minDis +0.2f){
				
				if(j.m_state != Jelly.State.MARKED){
					if(j.specialTags.CompareTo("deying") != 0){
						if(j.m_type == m_MarkType || j.m_type ==  Jelly.TYPE_ID.Wild_百搭 ){
							j.m_state = Jelly.State.MARKED;
							samelist.Add(j);
							checkSameJelly(samelist, j);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Marks the unmarked neighbours of the listed eligible types and adds them to noWildJellys
	/// once each; returns the last one found.
	/// </summary>
	private Jelly check_noWildJelly(Jelly tempJelly){
		
		Jelly result = null;
		foreach(Jelly j in m_jellyList){
			
			
			float dis = Vector2.Distance(new Vector2(j.transform.position.x,j.transform.position.z),new Vector2(tempJelly.transform.position.x,tempJelly.transform.position.z));
			if(dis <= minDis +0.2f){
				
				if(j.m_state != Jelly.State.MARKED && j.m_type != Jelly.TYPE_ID.Clearance_桃子 && j.m_type != Jelly.TYPE_ID.Obstacle && j.m_type != Jelly.TYPE_ID.Ice_冰块  && j.m_type != Jelly.TYPE_ID.STAKES && j.m_type != Jelly.TYPE_ID.Rot_腐坏 && j.m_type != Jelly.TYPE_ID.Star_星星 && j.m_type !=Jelly.TYPE_ID.U_Red && j.m_type != Jelly.TYPE_ID.AirBubbles_空气泡 && j.m_type != Jelly.TYPE_ID.Gold){
					j.m_state = Jelly.State.MARKED;
					result = j;
					if(!noWildJellys.Contains(j)){
						noWildJellys.Add(j);
					}
					
				}
			}
		}
		return result;
	}
	
	public Transform fx_shape_tuowei;
	
	public Transform fx_shape_eliminate;
	
	public Transform fx_shape_change;
	
	public Transform fx_shape_triangle;
	
	public Transform fx_shape_hexagon;
	
	public Transform fx_shape_line;
	
	
	/// <summary>
	/// Places a snail for each Jungle element with a location: x = 3 - locationx/100*6, so 0 gives
	/// x 3 and 100 gives x -3. Elements at 50 or more are mirrored and move the other way.
	/// </summary>
	private void addSnail(){
		RankData.RankDataTable.SenceTypes[] types = RankData.instance.m_关卡数[RankData.rank].m_场景元素;
		if(types != null){
			for(int i=0;i<types.Length;i++){
				switch(types[i].m_sType){
				case	Sence.SenceType.Jungle:
					if(types[i].locationx>0||types[i].locationy>0){
						Transform temp = (Transform)Instantiate(m_snailprefab);
						m_snail = temp.GetComponent<Snail>();
						
						if(types[i].locationx<50){
							
						}else{
							m_snail.transform.localScale = new Vector3(-1,1,1);
							m_snail.m_movespeed = -m_snail.m_movespeed;
						}
						m_snail.transform.position = new Vector3(3-types[i].locationx/100f*6,0,3-types[i].locationy/100f*7.5f);
					}
					break;
				}
			}
		}
	}
	
	
	public void snailToMove(){
		if(m_snail != null){
			m_snail.toMove();
		}
	}
	
	private void checkFastModeWin(){
	}
	
	/// <summary>
	/// Sets the alpha of the lose line's _TintColor, so the line fades in as jellies approach.
	/// </summary>
	public void setLoseLineAlpha(float a){
		
		Color temp_c = mr_loseline.renderer.material.GetColor("_TintColor");
		temp_c.a = a;
		mr_loseline.renderer.material.SetColor("_TintColor",temp_c);
	}
	
	/// <summary>
	/// Any sliding jelly postpones the whole check. An on-board jelly past loseLine (plus 0.325 in
	/// TimeMode) opens the master-rank lose screen, the TimeMode result or the revive prompt.
	/// Jellies within 2.2 of the line raise a warning.
	/// </summary>
	private void checkIsDead(){
		float max_z = -100;
		bool isWarring = false;
		foreach(Jelly j in m_jellyList){
			if(j != null){
				
				if(j.m_state == Jelly.State.SLIDE){
					return;
				}
				
				float warningrate = 0;
				if(RankData.instance.gamemode == RankData.GameMode.TimeMode){
					warningrate = 0.325f;
				}
				// max_z takes the z of the last jelly in list order that is within 2.1 of the
				// line, which is not always the largest one.
				if(j.transform.position.z>=loseLine-2.1f){
					
					max_z = j.transform.position.z;
				}
				if(j.transform.position.z>=loseLine+warningrate && j.transform.position.y == 0){
					if(RankData.isMasterRank()){
						loseInterface.instance.toShowLoseInterface(2);
					}else{
						if(RankData.instance.gamemode == RankData.GameMode.TimeMode){
							if(!GameManager.isFirstFastMode && RankData.rank == 4 && FastModeWin.instance.getFastWinLv() < 1){
								loseInterface.instance.toFashModeLoseShow();
								loseInterface.instance.toShowLoseInterface(3);
							}else{
								WinInterface.instance.toWin();
								GameManager.isFirstFastMode = true;
								PlayerPrefs.SetString("isFirstFastMode",GameManager.isFirstFastMode.ToString());
							}
							return;
						}
						fuhuoInterface.instance.toShow(2);
					}
					continue;
				}
				if(Mathf.Abs(j.transform.position.z-loseLine)<=2.2f){
					if(RankData.instance.gamemode == RankData.GameMode.TimeMode){
						newTeaching.instance.showTeaching(71);
					}
					isWarring = true;
				}
			}
		}
		if(!GameManager.instance.isGameWin){
			if(max_z != -100){
				// Alpha is 0.4 * max_z / loseLine, floored at 0; with loseLine 2 and max_z 1 it is
				// 0.2.
				float temp = 0.4f*max_z/(loseLine);
				setLoseLineAlpha((temp>=0)?temp:0);
			}else{
				setLoseLineAlpha(0);
			}
		}
	}
	
	
	
	
	
	
	/// <summary>
	/// Per-frame driver, called from outside. It returns early while paused, loading, in the shop,
	/// before the camera intro ends, and on the lose screen. Board logic runs only while the win
	/// screen is hidden. Ring and shape removal, U checks and the pillar always run, so the win
	/// sweep finishes behind the win screen.
	/// </summary>
	public void updateJellysData(){
		
		if(GamePause.instance.isPause() || Loading.instance.isShow() || Taskinshop.instance.isShow()){
			return;
		}
		
		
		if(!MainCamera.instance.isBeginOver()){
			return;
		}
		
		if(loseInterface.instance.isShow()){
			return;
		}
		if(!WinInterface.instance.isShow()){
			if(isCleanJellys){
				cleanLineJellys(9);
				isCleanJellys = false;
			}
			
			UpdateJellyList();
			updateCrashedJelly();

			
			if(!newTeaching.instance.isTeaching()){
				rotJellyInfection();
				updateImps();
				
				updateBoss();

				checkIsDead();
				GameUi.instance.updateBossTime();
			}
			moveJelly();
			updateTeaching();
			checkIsUseGravity();
			checkTechniqueShoot();
			updateSOSFX();
		}
		eliminateAllSameJelly();
		updateShapeEliminate();
		checkUjEliminate();
		updateS0_ZhuZi();
	}
	
	private string s_techniqueShoot = string.Empty;
	
	/// <summary>
	/// Shows a technique label and remembers it for the achievements in toDetonated; skipped during
	/// the winning shot and in TimeMode. The second overload also adds score.
	/// </summary>
	public void set_techniqueShootMark(string s,Vector3 pos){
		if(GameManager.instance.isWinShootJelly() || RankData.instance.gamemode == RankData.GameMode.TimeMode){
			return;
		}
		GameUi.instance.updateItemAni(false);
		s_techniqueShoot = s;
		GameUi.instance.addFX_Wonderful(0,s,pos);
	}
	public void set_techniqueShootMark(string s,Vector3 pos,int score){
		if(GameManager.instance.isWinShootJelly() || RankData.instance.gamemode == RankData.GameMode.TimeMode){
			return;
		}
		GameUi.instance.updateItemAni(false);
		s_techniqueShoot = s;
		GameUi.instance.addFX_Wonderful(score,s,pos);
		GameManager.instance.addScore(score);
	}
	
	private int techniqueShootSt = 0;
	private float techniqueShootTime;
	
	/// <summary>
	/// While an aim preview exists, it looks for a shot passing between two non-bubble jellies: two
	/// jellies near the preview that are at least 2*minDis apart. After 0.03 s it shows the label,
	/// except for Iron shots.
	/// </summary>
	private void checkTechniqueShoot(){
		if(GameManager.instance.m_SimulationJelly == null){
			techniqueShootSt = 0;
			return;
		}
		if(techniqueShootSt == 0){
			Vector3 simPos = GameManager.instance.m_SimulationJelly.transform.position;
			ArrayList sameposList = new ArrayList();
			foreach(Jelly j in m_jellyList){
				if(j != null){
					float dis = Vector3.Distance(j.transform.position,simPos);
					if(dis<=minDis + 0.3f){
						if(j.m_type != Jelly.TYPE_ID.AirBubbles_空气泡){
							sameposList.Add(j);
						}
						
					}
				}
			}
			if(sameposList.Count>=2){
				foreach(Jelly j in sameposList){
					foreach(Jelly j1 in sameposList){
						float dis1 = Vector3.Distance(j.transform.position,j1.transform.position);
						if(dis1 >= minDis*2 ){
							techniqueShootTime = 0.03f;
							techniqueShootSt = 1;
							break;
						}
					}
				}
			}
		}else{
			if(techniqueShootTime>0){
				techniqueShootTime-=Time.deltaTime;
			}else{
				techniqueShootSt = 0;
				if(GameManager.instance.m_getShootJelly.m_type != Jelly.TYPE_ID.Iron){
					MainCamera.instance.startMoveWonderful(0.05f);
					set_techniqueShootMark("擦身而过",getShootJStayPos);
				}
			}
		}
	}
	
	private void Update(){
	}
	
	private void updateTeaching(){
	}
	
	/// <summary>
	/// Drops entries that compare equal to null, which Unity reports for destroyed objects.
	/// </summary>
	public void UpdateJellyList(){
		for(int i=0;i<m_jellyList.Count;i++){
			Jelly j = (Jelly)m_jellyList[i];
			if(j == null){
				m_jellyList.RemoveAt(i);
			}
		}
	}
	
	/// <summary>
	/// Destroys jellies in the Crashed state and checks for falls after each one.
	/// </summary>
	private void updateCrashedJelly(){
		for(int i=0;i<m_jellyList.Count;i++){
			Jelly j = (Jelly)m_jellyList[i];
			if(j.m_state == Jelly.State.Crashed){
				Destroy(j.gameObject);
				m_jellyList.RemoveAt(i);
				checkIsSlide();
			}
		}
	}
	/// <summary>
	/// 检测是否需要掉落重力
	/// </summary>
	private void checkIsUseGravity(){
		if(allSlideJelly != null){
			if(isUpdateAllSlideJ){
				Achievement2.addcondition(2,allSlideJelly.Count,false);
				if(allSlideJelly.Count>0){
					instance.playSound(instance.a_jellysilde);
				}
				if(allSlideJelly.Count>=20){
					if(getShootJStayPos != Vector3.zero){
						MainCamera.instance.startMoveWonderful(0.05f);
						set_techniqueShootMark("大量掉落",getShootJStayPos);
					}
					Achievement2.addcondition(5,1,false);
				}else if(allSlideJelly.Count >= 25){
					Achievement2.addcondition(6,1,false);
				}
				for(int i=0;i<allSlideJelly.Count;i++){
					Jelly temp_j = (Jelly)allSlideJelly[i];
					
					if(temp_j.isM_Jelly()){
						RankData.updateC_StarRate(RankData.CommentonStarType.eliminate_4,1);
					}
					
					switch(temp_j.m_type){
					case Jelly.TYPE_ID.RED:
					case Jelly.TYPE_ID.BLUE:
					case Jelly.TYPE_ID.YELLOW:
					case Jelly.TYPE_ID.WHITE:
					case Jelly.TYPE_ID.BROWN:
					case Jelly.TYPE_ID.GREEN:
					case Jelly.TYPE_ID.PURPLE:
						Task.updateTaskRate(4,0);
						break;
					case Jelly.TYPE_ID.STAKES:
						Task.updateTaskRate(4,2);
						break;
					case Jelly.TYPE_ID.Rot_腐坏:
						Task.updateTaskRate(4,4);
						
						break;
					case Jelly.TYPE_ID.Bomb1:
					case Jelly.TYPE_ID.Bomb2:
					case Jelly.TYPE_ID.Bomb3:
					case Jelly.TYPE_ID.BombR:
						RankData.updateC_StarRate(RankData.CommentonStarType.avoid_3,1);
						break;
					}
					if(isJellyBox(temp_j)){
						RankData.updateC_StarRate(RankData.CommentonStarType.avoid_2,1);
					}
					
					if(temp_j.m_type == Jelly.TYPE_ID.Clearance_桃子){
						if(isBossRank()){
							if(temp_j != null){
								addShandianFX(temp_j.transform.position);
								Destroy(temp_j.gameObject);
							}
						}
					}else if(temp_j.m_type == Jelly.TYPE_ID.Monitors){
						if(temp_j.specialTags.CompareTo(string.Empty) == 0){
							RankData.updateC_StarRate(RankData.CommentonStarType.danger,1);
						}
						addWildEnFX(temp_j.transform.position);
						Instantiate(trans_MonitorsDieFX,temp_j.transform.position,Quaternion.identity);
						Destroy(temp_j.gameObject);
						allSlideJelly.RemoveAt(i);
					}
				}
				isUpdateAllSlideJ = false;
			}
			
			for(int i=0;i<allSlideJelly.Count;i++){
				Jelly j = (Jelly)allSlideJelly[i];
				if(j != null){
					Vector3 pos = j.transform.position;
					if(pos.x >2.9f ||pos.x<-3.025 || pos.z>=loseLine || pos.z<-4.5f){
						addWildEnFX(j.transform.position);
						playSound(a_droploseline);
						Instantiate(instance.FindDyeingBoomPrefab(Jelly.TYPE_ID.AirBubbles_空气泡),j.transform.position,Quaternion.identity);
						Destroy(j.gameObject);
						allSlideJelly.RemoveAt(i);
					}
				}else{
					allSlideJelly.RemoveAt(i);
				}
			}
		}
	}
	ArrayList allSameJelly;
	
	
	/// <summary>
	/// Builds a coloured jelly texture for each of six colour names from a shared source text asset
	/// and a per-colour palette file, keyed by name.
	/// </summary>
	private Hashtable allDeyingJellyTextures;
	private void initDeyingJellyTextures(){
		allDeyingJellyTextures = new Hashtable();
		string[] colorNames = new string[]{
			"red","blue","brown","green","purple","white"
		};
		TextAsset tttt = (TextAsset)Resources.Load("PngChange/png/sourcejelly.txt",typeof(TextAsset));
		for(int i=0;i<colorNames.Length;i++){
			TextAsset tt = (TextAsset)Resources.Load("PngChange/Pngplt/"+colorNames[i]+".txt",typeof(TextAsset));
			allDeyingJellyTextures.Add(colorNames[i],Assistant.CreateColourfulTexture2D(tttt.text,tt.text));
		}
	}
	/// <summary>
	/// Maps the target colour to a texture key; returns null when the type has no mapping or the
	/// key is missing from the table.
	/// </summary>
	private Texture2D getNewDyeing(Jelly.TYPE_ID type,Jelly.TYPE_ID toType){
		string colorName = string.Empty;
		switch(toType){
		case Jelly.TYPE_ID.RED:
			colorName = "red";
			break;
		case Jelly.TYPE_ID.BLUE:
			colorName = "blue";
			break;
		case Jelly.TYPE_ID.BROWN:
			colorName = "yellow";
			break;
		case Jelly.TYPE_ID.GREEN:
			colorName = "green";
			break;
		case Jelly.TYPE_ID.PURPLE:
			colorName = "purple";
			break;
		case Jelly.TYPE_ID.WHITE:
			colorName = "brown";
			break;
		}
		if(colorName.CompareTo(string.Empty) != 0){
			return (Texture2D)allDeyingJellyTextures[colorName];
		}
		return null;
	}
	/// <summary>
	/// Clears the "deying" tag, which otherwise keeps checkSameJelly from matching the jelly.
	/// </summary>
	public void cleaningDeyingJellys(){
		foreach(Jelly j in m_jellyList){
			if(j.specialTags.CompareTo("deying") == 0){
				j.specialTags = string.Empty;
			}
		}
	}
	/// <summary>
	/// Dyes the jelly with the base colour that belongs to the dyeing type; other types do nothing.
	/// </summary>
	private void setBeDeyingJelly(Jelly.TYPE_ID type,Jelly toDeyingJelly){
		switch(type){
		case Jelly.TYPE_ID.Dyeing_染色红:
			toDeyingJelly.toDeyingJelly(Jelly.TYPE_ID.RED);
			break;
		case Jelly.TYPE_ID.Dyeing_染色蓝:
			toDeyingJelly.toDeyingJelly(Jelly.TYPE_ID.BLUE);
			break;
		case Jelly.TYPE_ID.Dyeing_染色黄:
			toDeyingJelly.toDeyingJelly(Jelly.TYPE_ID.YELLOW);
			break;
		case Jelly.TYPE_ID.Dyeing_染色白:
			toDeyingJelly.toDeyingJelly(Jelly.TYPE_ID.WHITE);
			break;
		case Jelly.TYPE_ID.Dyeing_染色绿:
			toDeyingJelly.toDeyingJelly(Jelly.TYPE_ID.GREEN);
			break;
		case Jelly.TYPE_ID.Dyeing_染色紫:
			toDeyingJelly.toDeyingJelly(Jelly.TYPE_ID.PURPLE);
			break;
		case Jelly.TYPE_ID.Dyeing_染色灰:
			toDeyingJelly.toDeyingJelly(Jelly.TYPE_ID.BROWN);
			break;
		}
	}
	/// <summary>
	/// On undo the saved type is passed straight to toDeyingJelly.
	/// </summary>
	private void backBeDeyingJelly(Jelly.TYPE_ID type,Jelly toDeyingJelly){
		toDeyingJelly.toDeyingJelly(type);
	}
	
	/// <summary>
	/// Dyes the shot jelly, and every jelly within minDis of the dyeing jelly, with the dyeing
	/// jelly's colour.
	/// </summary>
	public void toChangeMat(Jelly tempJelly,Jelly shootJelly){
		
		setBeDeyingJelly(tempJelly.m_type,shootJelly);
		int num = 1;
		foreach(Jelly j in m_jellyList){
			float dis = Vector2.Distance(new Vector2(j.transform.position.x,j.transform.position.z),new Vector2(tempJelly.transform.position.x,tempJelly.transform.position.z));
			if(dis <= minDis){
				setBeDeyingJelly(tempJelly.m_type,j);
			}
		}
		
		if(num>=5){
			Achievement2.addcondition(36,1,false);
		}
	}
	
	/// <summary>
	/// Tally entry for one jelly type: how many of it the level still has to place.
	/// </summary>
	public class allJellys{
		public Jelly.TYPE_ID type;
		public int num;
	}
	
	
	
	
	
	void OnDrawGizmos(){
	}
}
