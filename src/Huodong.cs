/*
 * Runs one persisted side task: an id is drawn at random, progress reported by other code builds
 * toward that id's target, and a panel shows the task with buttons picked by its state.
 * updateReceiveHuoDong moves the state from 0 to 1 when the target is reached, and the claim
 * button moves it to 2. The reward is paid in Update once the panel's leave effect ends. All task
 * values are static fields mirrored to PlayerPrefs; loadHuoDongData reads them back and
 * initHuoDong starts a fresh task.
 */
using UnityEngine;

public class Huodong : MonoBehaviour
{
		public static Huodong instance;

		public static int  huodongSt;
		public static int  huoDongID;
		/// <summary>
		/// Progress is not clamped, so one large report can carry it past the target.
		/// </summary>
		public static int  huodongRate;

		public static int   initHuodongMark;
		public static long  huodongMarkDay;

		GameObject[] 	huodongitems;
		
		GameObject yesb;
		GameObject receiveb;
		GameObject receiveedb;
		GameObject closeb;

		UniversalFormEffect ufe;

		/// <summary>
		/// Target per task id; its 15 entries line up with the Panel0 to Panel14 children, since
		/// toShow picks the panel by huoDongID.
		/// </summary>
		public static int[] huodongMaxRate = {30,2,3,1,2,1,1,1,1,3,3,3,3,50,1};

		/// <summary>
		/// Reports for another id are dropped, and so are reports arriving after the state has left
		/// 0. With huoDongID 0 (target 30), thirty calls of (0,1) reach 30 and set state 1; a
		/// further call changes nothing.
		/// </summary>
		public static void updateReceiveHuoDong(int id,int rate){
				if(id!=huoDongID){
					return;
				}

				if(huodongSt==0){
					huodongRate += rate;
					if(huodongRate>=huodongMaxRate[huoDongID]){
						huodongSt=1;
						PlayerPrefs.SetInt("huodongSt",huodongSt);
					}
					PlayerPrefs.SetInt("huodongRate",huodongRate);
				}
		}

		/// <summary>
		/// Rate and state are reset before the draw, so the new task starts unfinished. The int
		/// Random.Range excludes its upper bound, giving ids 0 to 14; while
		/// GameManager.disembarkDay is below 2, id 9 is redrawn until another id comes up.
		/// </summary>
		public static void initHuoDong(){
				huodongRate = 0;
				PlayerPrefs.SetInt("huodongRate",huodongRate);

				huodongSt   = 0;
				PlayerPrefs.SetInt("huodongSt",huodongSt);

				huoDongID   = UnityEngine.Random.Range(0,huodongMaxRate.Length);
				if(GameManager.disembarkDay<2){
					while(huoDongID==9){
						huoDongID   = UnityEngine.Random.Range(0,huodongMaxRate.Length);
					}
				}
				PlayerPrefs.SetInt("huoDongID",huoDongID);
		}

		public static void loadHuoDongData(){
				huodongSt    = PlayerPrefs.GetInt("huodongSt");

				huoDongID    = PlayerPrefs.GetInt("huoDongID");

				huodongRate  = PlayerPrefs.GetInt("huodongRate");

				if(!PlayerPrefs.HasKey("initHuodongMark")){
						initHuodongMark = -1;
				}else{
						initHuodongMark = PlayerPrefs.GetInt("initHuodongMark");
				}

				if(!PlayerPrefs.HasKey("huodongMarkDay")){
						huodongMarkDay = -1;
				}else{
						huodongMarkDay = long.Parse(PlayerPrefs.GetString("huodongMarkDay"));
				}

		}

		/// <summary>
		/// Buckets the local hour: before 12 gives 0, 12 to 19 gives 1, 20 onward gives 2; at 15:00
		/// the result is 1.
		/// </summary>
		public static int getHuodongMark(){
				if(System.DateTime.Now.Hour<12){
						return 0;
				}else if(System.DateTime.Now.Hour<20){
						return 1;
				}else{
						return 2;
				}
		}

		void Awake(){
				instance = this;
		}

		// Use this for initialization
		void Start ()
		{
				// Every Panel child must exist or .gameObject throws; deactivating the object at
				// the end also halts Update until toShow.
				huodongitems = new GameObject[15];
				for(int i=0;i<huodongitems.Length;i++){
						huodongitems[i] = transform.Find("Panel"+i).gameObject;
						huodongitems[i].SetActive(false);
				}

				yesb = transform.Find("yesb").gameObject;
				UIEventListener.Get(yesb).onClick = click_yesb;
				yesb.SetActive(false);

				receiveb = transform.Find("receiveb").gameObject;
				UIEventListener.Get(receiveb).onClick = click_receiveb;
				receiveb.SetActive(false);

				receiveedb = transform.Find("receiveedb").gameObject;
				UIEventListener.Get(receiveedb).onClick = click_receiveedb;
				receiveedb.SetActive(false);

				closeb = transform.Find("close").gameObject;
				UIEventListener.Get(closeb).onClick = click_closeb;

				gameObject.SetActive(false);
		}

		void click_closeb(GameObject g){
				ufe.toLeave();
		}

		void click_yesb(GameObject g){
				ufe.toLeave();
		}
	
		/// <summary>
		/// Marks the task claimed once the leave animation is started; the reward itself is
		/// granted in Update when the animation finishes.
		/// </summary>
		void click_receiveb(GameObject g){
				ufe.toLeave();
				HuodongAni.instance.leaveAni();
				huodongSt  = 2;
				PlayerPrefs.SetInt("huodongSt",huodongSt);
		}

		void click_receiveedb(GameObject g){
				ufe.toLeave();
		}

		public void toShow(){
				gameObject.SetActive(true);

				for(int i=0;i<huodongitems.Length;i++){
						huodongitems[i].SetActive(false);
				}

				ufe = new UniversalFormEffect(gameObject);

				huodongitems[huoDongID].SetActive(true);

				// One button per state: yesb for 0, receiveb for 1, receiveedb for 2. This is how
				// Update tells a fresh claim from a panel reopened after claiming.
				switch(huodongSt){
						case 0:
								receiveedb.SetActive(false);
								yesb.SetActive(true);
								receiveb.SetActive(false);
							break;
						case 2:
							  receiveedb.SetActive(true);
								yesb.SetActive(false);
								receiveb.SetActive(false);
							break;
						case 1:
							  receiveedb.SetActive(false);
								yesb.SetActive(false);
								receiveb.SetActive(true);
							break;
				}

				// The ready screen is closed while this panel is up; leaveMark 10 tells Update to
				// reopen it through RankSceneManager after the leave.
				if(GameReady.instance.isShow()){
						ufe.leaveMark = 10;
						GameReady.instance.click_closeb(null);
				}
		}
		public bool isShow(){
				return gameObject.activeSelf;
		}

		void addGoldReward(int gold){
				GameManager.addGold(gold);
				RankSceneManager.instance.addNotice(new string[]{"金币"},new string[]{"+"+gold},
																						Vector3.zero);

		}


		void Update(){
				// ufe stays null until the first toShow. When the leave effect ends, the reopen,
				// any reward and the deactivation all happen in one frame, and deactivation stops
				// further Update calls.
				if(ufe!=null){
						ufe.update();
						if(ufe.isLeaveOver()){
										if(ufe.leaveMark == 10){
										    RankSceneManager.instance.toShowLastGameReady();
												ufe.leaveMark = 0;
										}
										// Claimed by receiveb, shown only while the task was complete (1).
										if(huodongSt == 2 && receiveb.activeSelf){
												// Most ids add gold with a notice. Ids 6 and 8 add
												// one fuHuoDrugNum or one strength, each saved and
												// announced. Id 9 calls the pay hook with code 005
												// and adds three strength with no notice.
												switch(huoDongID){
														case 0:
																addGoldReward(350);
															break;
														case 1:
																addGoldReward(200);
															break;
														case 2:
																addGoldReward(300);
															break;
														case 3:
																addGoldReward(500);
															break;
														case 4:
																addGoldReward(300);
															break;
														case 5:
																addGoldReward(200);
															break;
														case 6:
																GameManager.fuHuoDrugNum += 1;
																PlayerPrefs.SetInt("fuHuoDrugNum",GameManager.fuHuoDrugNum);
																RankSceneManager.instance.addNotice(new string[]{"复活药"},new string[]{"+1"},
																																	Vector3.zero);
															break;
														case 7:
																addGoldReward(150);
															break;
														case 8:
																GameManager.strength += 1;
																PlayerPrefs.SetInt("strength",GameManager.strength);
																RankSceneManager.instance.addNotice(new string[]{"体力"},new string[]{"+1"},
																																	Vector3.zero);
															break;
														case 9:
												        ScriptForEgame.Instance.pay("005", string.Empty, string.Empty, true);
																GameManager.strength += 3;
																PlayerPrefs.SetInt("strength",GameManager.strength);
														break;
                            case 10:
                            case 11:
                            case 12:
                            case 13:
                                addGoldReward(200);
                            break;
                            case 14:
                                addGoldReward(300);
                            break;
												}
										}

										gameObject.SetActive(false);
						}
				}
		}


}
