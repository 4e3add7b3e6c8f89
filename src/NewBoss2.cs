/*
 * Drives a level boss as a state machine in which Update checks the game can run, then calls one
 * handler for the current State each frame. The boss wanders (RandFly), picks a diamond jelly and
 * flies to it (FindDiamond), lowers its claws to take it and push new jellies onto the board
 * (AbsorbEnergy), and is knocked down after three lightning hits (BeHit, then Land). While landed
 * it hops between board points through the Shoot coroutine and takes spray damage until fleeNum
 * fills, then flies again. The shared fields delay and changeDelay are timers whose meaning
 * depends on the state that last set them. At zero hp it plays death effects (Dead), flies off
 * (Dead2) and triggers the win screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("MyGame/NewBoss2")]
public class NewBoss2 : MonoBehaviour {
	public Transform trans_bosshit;
	public Transform trans_bossdiefx;
	public Transform trans_bosspushfx;
	GameObject shadow;
	GameObject Claws_down,Claws_catch;
	Vector3 lastClawsPos;
	int ClawsSt;
	/// <summary>
	/// Swapped onto the boss material while hit: set by toBeHit, then alternated with
	/// texture_normal every 0.05 s by updateAni.
	/// </summary>
	public Texture2D texture_hit;
	public Texture2D texture_normal;
	public State m_state = State.Land;
	Vector3 targetpos;
	Vector3 lastPos;
	Animator m_ani;
	/// <summary>
	/// Per-state countdown: wander time in RandFly, stun time in BeHit, time between hops in Land,
	/// death-effect time in Dead.
	/// </summary>
	float delay;
	ArrayList diamondpos_list;
	/// <summary>
	/// Lightning hits since the boss last took off from the ground; the third sends it to Land, and
	/// Shoot resets it to 0 when the boss flies again.
	/// </summary>
	int behitIndex;
	float hp, maxHp;
	int maxDiamondNums,diamondNums;
	/// <summary>
	/// In RandFly, changeDelay times heading changes and faceto is the turn rate; in AbsorbEnergy,
	/// changeDelay is the grab duration.
	/// </summary>
	float changeDelay, faceto;
	bool isRefreshJellys;
	Jelly diamondj;
	int absorbEnergyNum;
	float behitFlame;
	int behitAniSt;
	/// <summary>
	/// Seconds spent landed, capped at maxFleeNum; when it is full, the next hop that lands makes
	/// the boss take off.
	/// </summary>
	float fleeNum, maxFleeNum = 15;
	float speed = 20, sp = 1;
	bool move = true;
	bool isLanding;
	int pushnum;
	SkinnedMeshRenderer boss_smr;
	float tempMinDis;
	ArrayList allBossAroundNullP;
	ArrayList allPushJellys;
	ArrayList allPushJellysRealPos;
	Vector3 pushPos;
	/// <summary>
	/// -1 means no diamond respawn is pending; a positive value is the countdown Update runs before
	/// adding one diamond.
	/// </summary>
	float outDiamondDelay = -1;
	float pushDelay = 5;
	/// <summary>
	/// Damage table indexed by GameManager.itemuprate[3]: a lightning hit deals half the entry
	/// (index 0 gives 5 hp), a spray hit 2% of it (0.2 hp).
	/// </summary>
	public static float[] attackPower = new float[] {
		10, 12.5f, 15, 17.5f, 20, 22.5f, 25, 27.5f, 30, 35, 40
	};
	/// <summary>
	/// Called with the board's diamond count after a refresh, so later drops below this number are
	/// refilled by Update; also cancels any pending respawn.
	/// </summary>
	public void updateDiamondNums(int num) {
		outDiamondDelay = -1;
		maxDiamondNums = diamondNums = num;
	}
	//method
	void Start() {
		diamondpos_list = new ArrayList();
		m_ani = GetComponent<Animator>();
		m_ani.SetBool("land",true);
		// Max hp comes from the first boss type of the current level's RankData entry.
		hp = maxHp = RankData.instance.m_关卡数[RankData.getRankID()].bossTypes[0].bossHp;
		shadow = transform.Find("Shadow").gameObject;
		Claws_down = transform.Find("Claws_down").gameObject;
		// The claws' starting local position is stored before they are hidden, so initClaws and
		// absorbEnergy can put them back there.
		lastClawsPos = Claws_down.transform.localPosition;
		Claws_down.SetActive(false);
		Claws_catch = transform.Find("Claws_catch").gameObject;
		Claws_catch.SetActive(false);
		boss_smr = transform.Find ("Boss").GetComponent<SkinnedMeshRenderer> ();
		// init places the boss on a random edge before toRandFly starts its rise, so the rise
		// starts from the spawn point.
		init();
		toRandFly();
	}
	/// <summary>
	/// Blocks boss logic and hit handling while any pause, shop, loading, teaching, item or
	/// end-of-game panel is shown, or before the camera intro ends.
	/// </summary>
	bool isCanRun() {
		if(GamePause.instance.isPause() || Loading.instance.isShow() || Taskinshop.instance. isShow() || GameShop.instance.isShow()) {
			return false;
		}
		if(!MainCamera.instance.isBeginOver() || newTeaching.instance.isTeaching() || Itemup.instance.isShow()) {
			return false;
		}
		if(loseInterface.instance.isShow() || WinInterface.instance.isShow() || fuhuoInterface.instance.isShow()) {
			return false;
		}
		return true;
	}
	void setOutInfo(float faceto,Vector3 pos) {
		transform.eulerAngles = new Vector3(0,faceto,0); 
		transform.position = pos; 
	}
	public void init() {
		// Forward speed for Move, a random float from 0.5 to 2 units per second.
		sp = Random.Range(0.5f,2f);
		// Integer Random.Range excludes its max, so num is 0 to 3: one of four board edges, each
		// with a yaw facing inward.
		int num = Random.Range(0,4);
		switch(num) {
		case 0:
			setOutInfo(180,new Vector3((float)Random.Range(-3,3),2.6f,7.5f));
			break;
		case 1:
			setOutInfo(0,new Vector3((float)Random.Range(-5,5),2.6f,-4.0f));
			break;
		case 2:
			setOutInfo(-90,new Vector3(3,2.6f,(float)Random.Range(-5,5)));
			break;
		case 3:
			setOutInfo(90,new Vector3(-3,2.6f,(float)Random.Range(-5,5)));
			break;
		}
	}
	public bool isRandFly() {
		return m_state == State.RandFly;
	}
	void Move() {
		delay -= Time.deltaTime;
		changeDelay -= Time.deltaTime;
		if(changeDelay < 0) {
			// Integer ranges: the next heading change comes after 0 or 1 s, and faceto is -10 to
			// 9, turning at up to 20 degrees per second.
			changeDelay = Random.Range(0,2);
			faceto = Random.Range(-10,10);
		}
		transform.eulerAngles += new Vector3(0,faceto*2*Time.deltaTime,0);
		transform.Translate(new Vector3(0,0,sp*Time.deltaTime));
		Vector3 pos = transform.position;
		// Leaving the area x from -4 to 4, z from -7.5 to 7 respawns the boss at a new edge
		// instead of clamping it.
		if(pos.x<-4 || pos.x>4 || pos.z<-7.5 || pos.z>7) {
			init();
		}
		if(delay < 0) {
			toFindDiamond();
		}
		// Fewer than three jellies left makes the board refill here; Shoot also sets
		// isRefreshJellys when the boss takes off from the ground.
		if(JellysData.instance.m_jellyList.Count < 3) {
			isRefreshJellys = true;
		}
		if(isRefreshJellys) {
			JellysData.instance.cleanLineJellys(10);
			JellysData.instance.addBossJellysInScene();
			updateDiamondNums(JellysData.instance.getDiamondNums());
			isRefreshJellys = false;
		}
	}
	void moveToDiamond() {
		Vector3 currenteuler = transform.eulerAngles;
		// LookAt only yields the target yaw; the rotation is restored next, keeping x and z tilt
		// and turning y at up to 400 degrees per second.
		transform.LookAt(targetpos);
		Vector3 euler = transform.eulerAngles;
		float y = Mathf.MoveTowards(currenteuler.y,euler.y, 400 * Time.deltaTime);
		transform.eulerAngles = new Vector3(currenteuler.x, y, currenteuler.z);
		// The boss moves forward only once its yaw matches the target exactly, then comes within
		// 0.1 units at 3 units per second.
		if(y == euler.y) {
			transform.Translate(Vector3.forward*3*Time.deltaTime);
			float dis = Vector3.Distance(targetpos,transform.position);
			if(dis<0.1f) {
				toAbsorbEnergy();
			}
		}
	}
	void absorbEnergy() {
		changeDelay -= Time.deltaTime;
		if(changeDelay < 0) {
			Jelly.State ginstate = GameManager.instance.m_getShootJelly.m_state;
			// While the player's shot is flying or morphing, the grab is delayed; with the timer
			// already below zero it is retried each frame.
			if(ginstate == Jelly.State.SHOOTMOVE ||
			   ginstate == Jelly.State.Morph) {//射击中退出
				return;
			}
			if(diamondj != null) {
				// Taking a diamond starts the one-second respawn countdown that Update continues.
				outDiamondDelay = 1;
				diamondNums --;
				JellysData.instance.removeListJelly(diamondj);
				Jelly.TYPE_ID[] boss_jellys = RankData.instance.m_关卡数[RankData.getRankID()].boss_jellys;
				// Pushes pushnum jellies, a count of 4 to 7 set in toAbsorbEnergy, each of a
				// random type from the level's boss list and placed at the nearest empty point.
				for(int i=0;i<pushnum;i++) {
					Jelly.TYPE_ID type = boss_jellys[Random.Range(0,boss_jellys.Length)];
					Vector3 pos = JellysData.instance.getNearestJellyNullPoint();
					JellysData.instance.addBossTaFX(pos);
					Instantiate(trans_bosspushfx,transform.position,Quaternion.identity);
					JellysData.instance.addJellyToScene(type,pos);
				}
			} else {
				outDiamondDelay = -1;
			}
			// Catch claws replace the lowered claws at their current position and rise back to the
			// rest position.
			Claws_catch.SetActive(true);
			Claws_catch.transform.localPosition = Claws_down.transform.localPosition;
			Claws_down.transform.localPosition = lastClawsPos;
			Claws_down.SetActive(false);
			iTween.moveTo(Claws_catch,1,0.5f,lastClawsPos);
			absorbEnergyNum++;
			if(absorbEnergyNum >= 5) {
				Achievement2.addcondition(21,1);
			}
			toRandFly();
		} else if(diamondj == null) {
			initClaws();
			toRandFly();
		}
	}
	//Method
	void beHit() {
		delay -= Time.deltaTime;
		// After the one-second stun from toBeHit: zero hp starts death, the third hit lands the
		// boss, otherwise it flies again.
		if(delay < 0) {
			if(hp <= 0) {
				transform.eulerAngles = new Vector3(0,0,0);
				Vector3 pos = transform.position;
				iTween.moveTo(gameObject,3,0,new Vector3(pos.x,2.6f,pos.z));
				delay = 3;
				m_state = State.Dead;
			} else  if(behitIndex >= 3) {
				initClaws();
				toLand();
			} else {
				newTeaching.instance.showTeaching(36);
				initClaws();
				toRandFly();
			}
		}
	}
	void initClaws() {
		Claws_down.SetActive(false);
		Claws_catch.SetActive(false);
		Claws_catch.transform.localPosition = lastClawsPos;
		Claws_down.transform.localPosition = lastClawsPos;
	}
	void land() {
		fleeNum += Time.deltaTime;
		// fleeNum is capped, so the spray bar passed to GameUi runs from 15 down to 0.
		if(fleeNum >= maxFleeNum) {
			fleeNum = maxFleeNum;
		}
		GameUi.instance.setBossSprayLine(maxFleeNum-fleeNum,maxFleeNum);
		if(delay > 0) {
			delay -= Time.deltaTime;
		} else {
			delay = Random.Range(1,4);
			// Every 1 to 3 seconds the boss hops to a random designated point at least 2 units
			// away, lifted by half a row interval on z.
			ArrayList areaPointList = JellysData.instance.getDesignatedAreaPoint();
			Vector3 targetPos = (Vector3)areaPointList[Random.Range(0,areaPointList.Count)];
			while(Vector3.Distance(targetPos,transform.position) < 2) {
				targetPos = (Vector3)areaPointList[Random.Range(0,areaPointList.Count)];
			}
			toJump(new Vector3(targetPos.x,0,targetPos.z + JellysData.instance.h_interval / 2),10);
		}
		// Spray hits in OnTriggerEnter only lower hp; death while landed is detected here.
		if(hp <= 0) {
			transform.eulerAngles = new Vector3(0,0,0);
			Vector3 pos = transform.position;
			iTween.moveTo(gameObject,3,0,new Vector3(pos.x,2.6f,pos.z));
			delay = 3;
			m_state = State.Dead;
			move = false;
		}
	}
	public void toRandFly() {
		// Integer range with max 2, so the wander time is 1 s, or 0 when teaching mark 8 is unset
		// off smart TV.
		delay = Random.Range(1,2);
		if(!GameManager.isSmartTV && !GameManager.teachingMark[8]) {
			delay = 0;
		}
		m_state = State.RandFly;
		shadow.SetActive(true);
		m_ani.SetBool("fly",true);
		Vector3 pos = transform.position;
		iTween.moveTo(gameObject,0.5f,0,new Vector3(pos.x,2.6f,pos.z));
		boss_smr.material.mainTexture = texture_normal;
	}
	void toFindDiamond() {
		m_state = State.FindDiamond;
		diamondpos_list = JellysData.instance.getDiamondPos();
		if(diamondpos_list.Count > 0) {
			Vector3 pos = (Vector3)diamondpos_list[Random.Range(0,diamondpos_list.Count)];
			// Unless teaching mark 9 is set or on smart TV, the target is a fixed board point
			// instead of a random diamond.
			if(!GameManager.teachingMark[9] && !GameManager.isSmartTV) {
				pos = new Vector3(-0.1f,0,-1.7f);
			}
			targetpos = new Vector3(pos.x,transform.position.y,pos.z);
			// The diamond jelly is looked up at floor height; absorbEnergy checks it again to see
			// if it still exists.
			diamondj = JellysData.instance.getPosJelly(new Vector3(targetpos.x,0,targetpos.z));
		}
		Vector3 orginPos = transform.position;
		// The second tween's third argument equals the first's duration, so together they make a
		// short hop up and back.
		iTween.moveTo(gameObject,0.25f,0,new Vector3(orginPos.x,orginPos.y+1,orginPos.z));
		iTween.moveTo(gameObject,0.25f,0.25f,new Vector3(orginPos.x,orginPos.y,orginPos.z));
	}
	void toAbsorbEnergy() { //吸收魔药	
		m_state = State.AbsorbEnergy;
		// Integer range gives 4 to 7 seconds; the truncated value also sets how many jellies the
		// grab pushes.
		changeDelay = Random.Range(4,8);
		pushnum = (int)changeDelay;
		iTween.rotateTo(gameObject,0.5f,0,new Vector3(0,0,0));
		Vector3 pos = transform.position;
		iTween.moveTo(gameObject,0.25f,0,new Vector3(pos.x,pos.y+1,pos.z));
		iTween.moveTo(gameObject,0.5f,0.25f,new Vector3(pos.x,1.44f,pos.z));
		Claws_down.SetActive(true);
		pos = Claws_down.transform.localPosition;
		// The claws lower 1.2 units over the grab time minus 0.75.
		iTween.moveTo(Claws_down,changeDelay-0.75f,0.75f,pos-new Vector3(0,1.2f,0));

		
		m_ani.SetBool("absorbenergy",true);
		newTeaching.instance.showTeaching(9);
	}
	void toBeHit() { 
		hp -= attackPower[GameManager.itemuprate[3]]*0.5f;
		GameUi.instance.setBossHpLine(hp,maxHp);
		m_state = State.BeHit;
		m_ani.SetBool("behit",true);
		behitIndex ++;
		delay = 1;
		newTeaching.instance.showTeaching(10);
		boss_smr.material.mainTexture = texture_hit;
		MainCamera.instance.toShake(0.5f,0,0.4f);
	}
	void toLand() {
		// The shot jelly already loaded is destroyed and a new shot and next jelly are added
		// before the gun switches to spray mode.
		if( GameManager.instance.m_getShootJelly != null) {
			Destroy(GameManager.instance.m_getShootJelly.gameObject);
			GameManager.instance.addShootJelly(Gun.instance.gunmuzzle_pos);
			GameManager.instance.addNextJelly();
		}
		m_state = State.Land;
		m_ani.SetBool("land",true);
		Vector3 pos = transform.position;
		iTween.moveTo(gameObject,0.5f,0,new Vector3(pos.x,0,pos.z));
		MainCamera.instance.toShake(0.5f,0.5f,0.5f);
		delay = 1;
		fleeNum = 0;
		Gun.instance.toSpray();
		shadow.SetActive(false);
		newTeaching.instance.showTeaching(11);
		boss_smr.material.mainTexture = texture_normal;
		// Cleared by updateAni once the boss reaches y 0.
		isLanding = true;
	}
	public bool isBossLand() {
		return m_state == State.Land;
	}
	/*==============================触发添加钻石魔药(目前无钻石魔药)===========================*/
	public void fillBossAroundNullPoint(Jelly.TYPE_ID type,float minDis,float maxDis,int pushnum) {
		// The three lists are rebuilt on each call; toCheckBossAroundNullP fills
		// allBossAroundNullP, and the loop below reads its first pushnum entries.
		allBossAroundNullP = new ArrayList(); //空间点(执行完函数之后的获取值)
		allPushJellys = new ArrayList();//魔药
		allPushJellysRealPos = new ArrayList();//魔药位置空间点（执行完函数之后的获取值）
		tempMinDis = minDis;
		ArrayList diamondpos_list = JellysData.instance.getDiamondPos();//钻石位置
		if(diamondpos_list.Count>0) {//有钻石
			// Jellies are pushed around a random diamond, or a random jelly when there is no
			// diamond.
			pushPos = (Vector3)diamondpos_list[Random.Range(0,diamondpos_list.Count)];
		} else {
			ArrayList jellylist = JellysData.instance.m_jellyList;
			pushPos = ((Jelly)jellylist[Random.Range(0,jellylist.Count)]).transform.position;
		}
		toCheckBossAroundNullP(JellysData.instance.m_allPosition,JellysData.instance.m_jellyList,minDis,maxDis,pushnum);
		Jelly.TYPE_ID[] boss_jellys;
		// A type of NULL uses the level's boss jelly list; any other type fills all pushed jellies
		// with that type.
		if(type == Jelly.TYPE_ID.NULL) {
			boss_jellys = RankData.instance.m_关卡数[RankData.getRankID()].boss_jellys;
		} else {
			boss_jellys = new Jelly.TYPE_ID[1]{type};
		}
		for(int i=0;i<pushnum;i++) {
			Vector3 pos = (Vector3)allBossAroundNullP[i];
			JellysData.instance.addBossTaFX(pos);
			Instantiate(trans_bosspushfx,transform.position,Quaternion.identity);
			JellysData.instance.addJellyToScene(boss_jellys[Random.Range(0,boss_jellys.Length)],pos);
		}
	}
	void toCheckBossAroundNullP(ArrayList allPoint,ArrayList jellylist,float minDis,float maxDis,int pushnum) {
		foreach(Vector3 p in allPoint) {
			float dis = Vector2.Distance(new Vector2(p.x,p.z),new Vector2(pushPos.x,pushPos.z));//到boss距离
			// Keeps points whose horizontal distance from pushPos is at most minDis and greater
			// than maxDis; the list is not cleared on retries, so earlier points stay.
			if(dis <= minDis && dis > maxDis) {
				allBossAroundNullP.Add(p);
			}
		}
		foreach(Jelly jl in jellylist) {
			// Drops candidate points within 0.3 units of an existing jelly.
			for(int i=0;i<allBossAroundNullP.Count;i++) {
				Vector3 p = (Vector3)allBossAroundNullP[i];
				float dis=Vector2.Distance(new Vector2(jl.transform.position.x,jl.transform.position.z),new Vector2(p.x,p.z));
				if(dis < 0.3f) {
					allBossAroundNullP.Remove(p);
				}
			}
		}
		if(allBossAroundNullP.Count < pushnum) {
			// Too few points widens the band and retries: minDis 1, maxDis 0.5 becomes 1.9 and 1.5
			// on the next pass.
			toCheckBossAroundNullP(allPoint,jellylist,minDis+tempMinDis-0.1f,maxDis+tempMinDis,pushnum);
		}
	}
	/*=========================================================================*/
	void OnTriggerEnter(Collider other) {
		if(!isCanRun()) {
			return;
		}
		// Lightning hurts only while flying or grabbing; hits in other states are ignored.
		if(other.gameObject.CompareTag("shandian")) {
			switch(m_state) {
			case State.RandFly:
			case State.AbsorbEnergy:
				toBeHit();
				break;
			}
		}
		if(other.gameObject.CompareTag("jelly")) {
			if(m_state != State.Land) {
				return;
			}
			Jelly jelly = other.gameObject.GetComponent<Jelly>();
			// Jellies the landed boss touches are handed to toSlide2.
			jelly.toSlide2();
		}
		if(other.gameObject.CompareTag("Spray")) {
			if(m_state != State.Land) {
				return;
			}
			hp -= attackPower[GameManager.itemuprate[3]]*0.02f;
			GameUi.instance.setBossHpLine(hp,maxHp);
			Instantiate(trans_bosshit,other.gameObject.transform.position,Quaternion.identity);
			m_ani.SetBool("behit2",true);
			Destroy(other.gameObject);
			// hp is clamped after the bar update; land() notices zero hp on its next call.
			if(hp <= 0) {
				hp = 0;
			}
		}
	}
	void updateAni() {
		// The hit texture set in toBeHit alternates with the normal one every 0.05 s for as long
		// as the stun lasts.
		if(m_state == State.BeHit) {//攻击成功闪烁
			switch(behitAniSt) {
			case 0:
				behitFlame += Time.deltaTime;
				if(behitFlame > 0.05f) {
					boss_smr.material.mainTexture = texture_normal;
					behitFlame = 0;
					behitAniSt = 1;
				}
				break;
			case 1:
				behitFlame += Time.deltaTime;
				if(behitFlame > 0.05f) {
					boss_smr.material.mainTexture = texture_hit;
					behitFlame = 0;
					behitAniSt = 0;
				}
				break;
			}
		} else if(m_state == State.Land && isLanding) {
			Vector3 pos = transform.position;
			if(transform.position == new Vector3(pos.x,0,pos.z)) {
				isLanding = false;
			}
		}
		AnimatorStateInfo curAniStateInfo = m_ani.GetCurrentAnimatorStateInfo(0);  
		//land
		if(curAniStateInfo.nameHash == Animator.StringToHash("Base Layer.land") && !m_ani.IsInTransition(0)) {  
			m_ani.SetBool("land",false);  
			//behit
		} else if(curAniStateInfo.nameHash == Animator.StringToHash("Base Layer.behit") && !m_ani.IsInTransition(0)) {  
			m_ani.SetBool("behit",false);
			//fly
		} else if(curAniStateInfo.nameHash == Animator.StringToHash("Base Layer.fly") && !m_ani.IsInTransition(0)) {  
			m_ani.SetBool("fly",false);  
			//absorbenergy
		} else if(curAniStateInfo.nameHash == Animator.StringToHash("Base Layer.absorbenergy") && !m_ani.IsInTransition(0)) {  
			m_ani.SetBool("absorbenergy",false);  
			//behit2
		} else if(curAniStateInfo.nameHash == Animator.StringToHash("Base Layer.behit2") && !m_ani.IsInTransition(0)) {  
			m_ani.SetBool("behit2",false);  
			// A finished behit2 clip sets land again, returning to the landing pose.
			if(curAniStateInfo.normalizedTime >= 1) {  
				m_ani.SetBool("land",true);  
			} 
		} 
	}
	void Update() {
		// Until teaching mark 8 is set, off smart TV, the boss is pinned at a fixed point each
		// frame, before the run checks.
		if (!GameManager.teachingMark [8] && !GameManager.isSmartTV) {
			transform.position = new Vector3 (1.4f, 2.6f, -1.1f);
			transform.eulerAngles = Vector3.zero;
		}
		// Animation flags are updated even while paused, so they are cleared during overlays.
		updateAni();
		if(!isCanRun() || GameUi.instance.isLocked()) {
			return;
		}
		if(m_state == State.Dead) {
			delay -= Time.deltaTime;
			if(delay < 0) {
				iTween.moveTo(gameObject,1,0,new Vector3(-0.07f,5,-5.84f));
				iTween.scaleTo(gameObject,1,0,new Vector3(0,0,0));
				m_state = State.Dead2;
				RankData.updateC_StarRate(RankData.CommentonStarType.pass,1);
				if(!RankData.isShootOff) {
					RankData.updateC_StarRate(RankData.CommentonStarType.directly,1);
				}
			} else if(Time.frameCount%40 == 0) {
				Vector3 pos =  transform.position + new Vector3(Random.Range(-0.5f,0.5f),Random.Range(1.0f,1.5f),Random.Range(-0.5f,0.5f));
				Instantiate(trans_bossdiefx,pos,Quaternion.identity);
			}
			return ;
			}
		if(m_state == State.Dead2) {
			transform.eulerAngles += new Vector3(0,0,1500*Time.deltaTime);
			// Spins until the fly-off tween puts the boss exactly at the exit point, then hides it
			// and awards 300 points per unit of boss time, 2400 for 8.
			if(transform.position == new Vector3(-0.07f,5,-5.84f)) {
				gameObject.SetActive(false);
				int time = GameUi.instance.getBossTime();
				GameManager.instance.addScore(time*300);
				if(time < 10) {
					Achievement2.addcondition(35,1);
				}
				GameManager.instance.isGameWin = true;
				WinInterface.instance.toWin();
			}
			return;
		}
		// While not landed, the board is refilled one diamond at a time, about 0.9 s apart, until
		// it reaches maxDiamondNums.
		if(m_state != State.Land) {
			int diamond_num = JellysData.instance.getDiamondNums();
			if(diamond_num < maxDiamondNums) {
				if(outDiamondDelay == -1) {
					outDiamondDelay = 1;
				}
				if(outDiamondDelay > 0) {
					outDiamondDelay -= Time.deltaTime;
					if(outDiamondDelay < 0.1f) {
						JellysData.instance.outNewDiamond();
						outDiamondDelay = -1;
					}
				}
			}
		}
		switch(m_state) {
		case State.RandFly:
			Move();
			break;
		case State.FindDiamond:
			moveToDiamond();
			break;
		case State.AbsorbEnergy:
			absorbEnergy();
			break;
		case State.BeHit:
			beHit();
			break;
		case State.Land:
			land();
			break;
		case State.Dead:
			break;
		}
	}
	//Jump
	private float distanceToTarget;
	void toJump(Vector3 target,float speed) {
		this.target = target;
		move = true;
		this.speed = speed;
		// The starting distance scales the pitch in Shoot, so it is read once per jump.
		distanceToTarget = Vector3.Distance (transform.position, target);
		StartCoroutine (Shoot ());
	}
	private Vector3 target;
	IEnumerator Shoot() {
		while (move) {
			Vector3 targetPos = target;
			transform.LookAt (targetPos);
			// Pitch eases from 65 degrees at take-off to 0 on arrival; halfway it is 32.5, with
			// negative x tilting the nose up, so the path arcs.
			float angle = Mathf.Min (1, Vector3.Distance (transform.position, targetPos) / distanceToTarget) * 65;
			transform.rotation = transform.rotation * Quaternion.Euler (Mathf.Clamp (-angle, -65, 65), 0, 0);
			//transform to target pos
			float currentDist = Vector3.Distance(transform.position, target);
			// Within 0.2 units the boss snaps to the target, and if fleeNum is full and it is not
			// dead it takes off, resets hits, asks for a board refresh and gives the gun back.
			if (currentDist < 0.2f) {
				transform.eulerAngles = new Vector3(0,0,0);
				transform.position = target;
				MainCamera.instance.toShake(0.2f,0,0.1f);
				if(fleeNum >= maxFleeNum && m_state != State.Dead) {
					isRefreshJellys = true;
					Vector3 orginPos = transform.position;
					iTween.moveTo(gameObject,0.5f,0,new Vector3(orginPos.x,2.6f,orginPos.z));
					behitIndex = 0;
					toRandFly();
                    Gun.instance.backGun();
				}
				move = false;
			}
			// Each step is capped at the remaining distance to avoid overshooting the target.
			transform.Translate(Vector3.forward * Mathf.Min(speed * Time.deltaTime, currentDist)); 
			yield return null;
		}
	}
	public enum State {
		Land,//降落
		RandFly,//跳来跳去
		FindDiamond,//寻找钻石
		AbsorbEnergy,//吸收魔药
		BeHit,//被攻击
		Dead,//死亡
		Dead2,//死亡2
	}
}
