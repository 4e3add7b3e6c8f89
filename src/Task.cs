/*
 * A daily task board with five fixed slots, indexed 0 to 4 as in the GameManager task arrays. init
 * binds each slot's UI under "taskN", reads that slot's branch, progress and claimed flag from
 * GameManager, and shows it as in progress, claimable or claimed. Update turns mouse-up raycasts
 * on "ratebgN" objects into receiveReward calls, which pay the reward, save it to PlayerPrefs and
 * may queue a replacement. The changeSt state machine in Update then fades that slot out, writes
 * the new branch, calls init again and fades it back in. startNewTask rerolls the branches of
 * slots 2 and 4 at most once per day value.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("MyGame/GameInterface/Task")]
public class Task : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // -1 is the idle state. Left at the field default of 0, Update would start fading slot 1
        // and replacing its task.
        changeSt = -1;
		init ();
	}

    /// <summary>
    /// A static copy of the text shown in each slot, refreshed on every init.
    /// </summary>
    public static string[] tempinfos = new string[5];

	/// <summary>
	/// One TaskInfo per slot. Each inner array is indexed by that slot's branch id from
	/// GameManager.tastbranch_id.
	/// </summary>
	public Task.TaskInfo[] infos;

    private UILabel[] label_taskinfo = null;
    private UILabel[] label_rewardinfo = null;
	private UILabel[] label_percentage = null;
	private UISprite[] task_rate = null;
    private UISprite[] receiveed_bg = null;
    private UIPanel[] taskpanel = null;
    private GameObject[] needto = null;
    private GameObject[] needword = null;
    private GameObject[] ratebg = null;
    private GameObject closeb = null;
    private GameObject task3iconColck = null;
    private GameObject task3iconFlame = null;
    private GameObject task3iconGold = null;
    private GameObject task3iconLb = null;
    private GameObject task3iconMagic = null;
	public Transform trans_notice = null;

    private UILabel goldnum = null;
    private GameObject goldaddb = null;

    /// <summary>
    /// Entry i is the minimum value of the highest ranked index at which startNewTask may pick
    /// branch i of slot 4.
    /// </summary>
    private static int[] openedrandtaskid = {0,1,118,12,69,23,85,130,28,40,54,91,108,7};

    public void init() {
        taskpanel = new UIPanel[5];
        label_taskinfo = new UILabel[5];
        label_rewardinfo = new UILabel[5];
        label_percentage = new UILabel[5];
        task_rate = new UISprite[5];
        receiveed_bg = new UISprite[5];

        needto = new GameObject[5];
        needword = new GameObject[5];
        ratebg = new GameObject[5];

        for (int i = 0; i < 5; i++) {
            needto[i] = transform.Find("task" + (i + 1) + "/needto").gameObject;
            needword[i] = transform.Find("task" + (i + 1) + "/needword").gameObject;
            ratebg[i] = transform.Find("task" + (i + 1) + "/ratebg" + (i + 1)).gameObject;

            taskpanel[i] = transform.Find("task" + (i + 1)).GetComponent<UIPanel>();
            label_taskinfo[i] = transform.Find("task" + (i + 1) + "/taskinfo" + (i + 1)).GetComponent<UILabel>();
            label_taskinfo[i].text = infos[i].info[GameManager.tastbranch_id[i]];
            tempinfos[i] = label_taskinfo[i].text;
            label_rewardinfo[i] = transform.Find("task" + (i + 1) + "/rewardinfo" + (i + 1)).GetComponent<UILabel>();
            label_rewardinfo[i].text = infos[i].rewardnum[GameManager.tastbranch_id[i]] + "";
			label_percentage[i] = transform.Find("task"+(i+1)+"/percentage"+(i+1)).GetComponent<UILabel>();
			// Integer percent of progress over target: 3 of 4 gives 75 and a fill of 0.75. The
			// remainder is dropped, so 2 of 3 shows 66.
			int temp = GameManager.tastRate[i]*100/infos[i].maxRate[GameManager.tastbranch_id[i]];
			label_percentage[i].text = ""+temp+"%";

			task_rate[i] = transform.Find("task"+(i+1)+"/rate"+(i+1)).GetComponent<UISprite>();
			task_rate[i].fillAmount = (float)(temp)/100;
            // The exact comparison works because temp is an integer, so only 100 gives a fill of
            // exactly 1.
            if (task_rate[i].fillAmount == 1) {
                label_percentage[i].enabled = false;
                task_rate[i].enabled = false;
			}
			if(GameManager.taskisReceive[i]){
                label_percentage[i].enabled = false;
                task_rate[i].enabled = false;
			}else{
				
			}
            receiveed_bg[i] = transform.Find("task" + (i + 1) + "/receiveed_bg" + (i + 1)).GetComponent<UISprite>();
            // In the claimed state only receiveed_bg shows. In the complete state the claim
            // controls and ratebg show. In progress, the bar and percentage show and ratebg stays
            // active, so its click reaches receiveReward, which then refuses.
            if (GameManager.taskisReceive[i]) {
                task_rate[i].enabled = false;
                label_percentage[i].enabled = false;
                receiveed_bg[i].enabled = true;

                needto[i].SetActive(false);
                needword[i].SetActive(false);
                ratebg[i].SetActive(false);
            }
            else if (task_rate[i].fillAmount == 1) {
                task_rate[i].enabled = false;
                label_percentage[i].enabled = false;
                receiveed_bg[i].enabled = false;

                needto[i].SetActive(true);
                needword[i].SetActive(true);
                ratebg[i].SetActive(true);
            }
            else {
                task_rate[i].enabled = true;
                label_percentage[i].enabled = true;
                receiveed_bg[i].enabled = false;

                needto[i].SetActive(false);
                needword[i].SetActive(false);
                ratebg[i].SetActive(true);
            }
		}
        // updateTaskIcon needs these five objects, so they are found before it is called.
        task3iconColck = transform.Find("task3/imgIcon/colck").gameObject;
        task3iconFlame = transform.Find("task3/imgIcon/flame").gameObject;
        task3iconGold = transform.Find("task3/imgIcon/gold").gameObject;
        task3iconLb = transform.Find("task3/imgIcon/lb").gameObject;
        task3iconMagic = transform.Find("task3/imgIcon/magic").gameObject;
        updateTaskIcon();

        goldnum = transform.Find("goldadd/goldnum").GetComponent<UILabel>();
        goldaddb = transform.Find("goldadd/goldaddb").gameObject;
        // Assignment replaces any earlier handler, so the repeated init calls from the fade
        // sequence add no duplicate callbacks.
        UIEventListener.Get(goldaddb).onClick = click_goldaddb;
        closeb = transform.Find("closeb").gameObject;
        UIEventListener.Get(closeb).onClick = click_closeb;
    }

    void click_goldaddb(GameObject g) {
        GameShop.instance.toShow();
    }

    void click_closeb(GameObject g) {
        updateClose();
        Destroy(this.gameObject);
    }

	public static void updateTaskRate(int task_id, int tastbranch_id){
	}

    /// <summary>
    /// Counts slots that are finished but unclaimed. A target of 0 never counts, even though a rate
    /// of 0 equals it. It reads only GameManager, so no Task instance is needed.
    /// </summary>
    public static int getCompleteTaskNum() {
        int num = 0;
        for (int i = 0; i < GameManager.taskisReceive.Length; i++) {
            if (!GameManager.taskisReceive[i] && GameManager.tastRate[i] == GameManager.tastMaxRate[i] && GameManager.tastMaxRate[i]>0) {
                num++;
            }
        }
        return num;
    }
	
	private void receiveReward(int i){
		// Together with the fill check below, this stops double payment and ignores clicks on a
		// slot whose bar is not full.
		if(GameManager.taskisReceive[i]){
			//have done
		return;
		}
        if (task_rate[i].fillAmount != 1) {
            return;
        }
		
		// Slots 0, 1, 3 and 4 always pay gold. Slot 2 pays the kind chosen by its branch, and
		// branches b and b+5 pay the same kind, the same pairing updateTaskIcon uses.
		switch(i){
		case 0:
        case 1:
        case 3:
        case 4:
			//gold
			GameManager.addGold(infos[i].rewardnum[GameManager.tastbranch_id[i]]);
			break;
		case 2:
			switch(GameManager.tastbranch_id[i]){
			case 0:
            case 5:
				// Each item count is saved to PlayerPrefs at once under its own key. Gold goes
				// through GameManager.addGold instead.
				GameManager.itemnum_lb += infos[i].rewardnum[GameManager.tastbranch_id[i]];
				PlayerPrefs.SetInt("itemnum_lb",GameManager.itemnum_lb);
				break;
			case 1:
            case 6:
				GameManager.itemnum_flame += infos[i].rewardnum[GameManager.tastbranch_id[i]];
				PlayerPrefs.SetInt("itemnum_flame",GameManager.itemnum_flame);
				break;
			case 2:
            case 7:
				GameManager.itemnum_magic += infos[i].rewardnum[GameManager.tastbranch_id[i]];
				PlayerPrefs.SetInt("itemnum_magic",GameManager.itemnum_magic);
				break;
			case 3:
            case 8:
				GameManager.timeclocknum += infos[i].rewardnum[GameManager.tastbranch_id[i]];
				PlayerPrefs.SetInt("timeclocknum",GameManager.timeclocknum);
				break;
			case 4:
            case 9:
				GameManager.addGold(infos[i].rewardnum[GameManager.tastbranch_id[i]]);
				break;
			}
			break;
		}
        receiveed_bg[i].enabled = true;
        task_rate[i].enabled = false;
		GameManager.taskisReceive[i] = true;
        label_percentage[i].enabled = false;
        needto[i].SetActive(false);
        needword[i].SetActive(false);
        ratebg[i].SetActive(false);
       
		//prompt
		addNotice("+"+infos[i].rewardnum[GameManager.tastbranch_id[i]], "金币", 0f);

		// bool.ToString stores "True" or "False".
		PlayerPrefs.SetString("taskisReceive"+i,GameManager.taskisReceive[i].ToString());
        // This must follow setting taskisReceive[i], because toChangeReplaceTask reads that flag.
        toChangeReplaceTask(i);
        updateTaskIcon();
	}

    private float addNotice(string s, string type,float delay) {
        return 0;
    }

	public void startNewTask(){

        // Nothing changes while GameManager.getNowDays() equals lasttimes. Otherwise the fresh
        // arrays reset every slot's progress, target, branch and claimed flag to zero or false.
        if (GameManager.getNowDays() == GameManager.lasttimes) {
            return;
        }

        GameManager.tastRate = new int[5];
        GameManager.tastMaxRate = new int[5];
        GameManager.taskisReceive = new bool[5];
        GameManager.tastbranch_id = new int[5];

        int max = 0;

        // max ends as the highest index with isRanked true, or 0 when none is.
        for (int i = 0; i < GameManager.isRanked.Length; i++) {
            if (GameManager.isRanked[i]) {
                max = i;
            }
        }

        ArrayList helparr = new ArrayList();

        // Collects the slot-4 branches whose threshold is at most max. The int overload of
        // Random.Range excludes its upper bound, so every collected branch can be drawn.
        for (int i = 0; i < infos [4].info.Length; i++) {
            if (max >= openedrandtaskid [i]) {
                helparr.Add (i);
            }
        }
        int temp = (int)helparr [Random.Range (0, helparr.Count)];

		GameManager.tastbranch_id[4] = temp;
		GameManager.tastMaxRate[4] = infos[4].maxRate[temp];

		// Slot 2 draws from the first half of its branches, so with 10 rewardinfo entries it picks
		// 0 to 4. The second half is left for the replacement made in Update.
		int rand = Random.Range(0,infos[2].rewardinfo.Length/2);
		GameManager.tastbranch_id[2] = rand;
		// Slots 0, 1 and 3 keep branch 0 from the fresh array. Each slot's target comes from its
		// branch, and all four values are saved.
		for(int i=0;i<GameManager.tastMaxRate.Length;i++){
			GameManager.tastMaxRate[i] = infos[i].maxRate[GameManager.tastbranch_id[i]];
			PlayerPrefs.SetInt("tastbranch_id"+i, GameManager.tastbranch_id[i]);
			PlayerPrefs.SetInt("tastRate"+i, GameManager.tastRate[i]);
			PlayerPrefs.SetInt("tastMaxRate"+i, GameManager.tastMaxRate[i]);
			PlayerPrefs.SetString("taskisReceive"+i, GameManager.taskisReceive[i].ToString());
		}
	}

    private void updateTaskIcon() {
        // Branches b and b+5 show the same icon. An id outside 0 to 9 leaves the icons as they
        // were.
        switch (GameManager.tastbranch_id[2]) {
            case 0:
            case 5:
                task3iconColck.SetActive(false);
                task3iconFlame.SetActive(false);
                task3iconGold.SetActive(false);
                task3iconLb.SetActive(true);
                task3iconMagic.SetActive(false);
                break;
            case 1:
            case 6:
                task3iconColck.SetActive(false);
                task3iconFlame.SetActive(true);
                task3iconGold.SetActive(false);
                task3iconLb.SetActive(false);
                task3iconMagic.SetActive(false);
                break;
            case 2:
            case 7:
                task3iconColck.SetActive(false);
                task3iconFlame.SetActive(false);
                task3iconGold.SetActive(false);
                task3iconLb.SetActive(false);
                task3iconMagic.SetActive(true);
                break;
            case 3:
            case 8:
                task3iconColck.SetActive(true);
                task3iconFlame.SetActive(false);
                task3iconGold.SetActive(false);
                task3iconLb.SetActive(false);
                task3iconMagic.SetActive(false);
                break;
            case 4:
            case 9:
                task3iconColck.SetActive(false);
                task3iconFlame.SetActive(false);
                task3iconGold.SetActive(true);
                task3iconLb.SetActive(false);
                task3iconMagic.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// -1 is idle, 0 and 1 fade slot 1 out and back in, and 2 and 3 do the same for slot 2.
    /// </summary>
    private int changeSt = 0;
    private void toChangeReplaceTask(int i) {
        // Only one replacement runs at a time, so a claim made during a fade queues nothing.
        if (changeSt != -1) {
            return;
        }
        // Slot 1 on branch 0 gets branch 1, which this check no longer matches. Slot 2 on a branch
        // below 5 gets a second-half branch, which is 5 to 9 with 10 rewardinfo entries and so is
        // not replaced again.
        if (GameManager.taskisReceive[1] && GameManager.tastbranch_id[1] == 0 && i == 1) {
            changeSt = 0;
        }
        if (GameManager.taskisReceive[2] && GameManager.tastbranch_id[2] < 5 && i == 2) {
            changeSt = 2;
        }
    }

    private void changeReplaceTask() {
    }

	// Update is called once per frame
	void Update () {
        // Refreshed every frame, so gold spent or added in the shop opened by goldaddb appears
        // here.
        goldnum.text = "" + GameManager.gold;
        switch (changeSt) {
            case 0:
                // MoveTowards by Time.deltaTime takes about one second to go from 1 to 0 and lands
                // exactly on 0, so the equality test fires.
                taskpanel[1].alpha = Mathf.MoveTowards(taskpanel[1].alpha, 0, Time.deltaTime);
                if (taskpanel[1].alpha == 0) {
                    GameManager.taskisReceive[1] = false;
                    PlayerPrefs.SetString("taskisReceive" + 1, GameManager.taskisReceive[1].ToString());
                    GameManager.tastbranch_id[1] = 1;
                    PlayerPrefs.SetInt("tastbranch_id" + 1, GameManager.tastbranch_id[1]);
                    GameManager.tastRate[1] = 0;
                    PlayerPrefs.SetInt("tastRate" + 1, GameManager.tastRate[1]);
                    GameManager.tastMaxRate[1] = infos[1].maxRate[GameManager.tastbranch_id[1]];
                    PlayerPrefs.SetInt("tastMaxRate" + 1, GameManager.tastMaxRate[1]);
                    changeSt = 1;
                    // init rebuilds every slot from the new values while this one is invisible,
                    // and changeSt 1 then fades it back in.
                    init();
                }
                break;
            case 1:
                taskpanel[1].alpha = Mathf.MoveTowards(taskpanel[1].alpha, 1, Time.deltaTime);
                if (taskpanel[1].alpha == 1) {
                    changeSt = -1;
                }
                break;
            case 2:
                taskpanel[2].alpha = Mathf.MoveTowards(taskpanel[2].alpha, 0, Time.deltaTime);
                if (taskpanel[2].alpha == 0) {
                    GameManager.taskisReceive[2] = false;
                    PlayerPrefs.SetString("taskisReceive" + 2, GameManager.taskisReceive[2].ToString());
                    // The upper bound is exclusive, so with 10 rewardinfo entries this picks 5 to
                    // 9.
                    int rand = Random.Range(infos[2].rewardinfo.Length/2, infos[2].rewardinfo.Length);
                    GameManager.tastbranch_id[2] = rand;
                    PlayerPrefs.SetInt("tastbranch_id" + 2, GameManager.tastbranch_id[2]);
                    GameManager.tastRate[2] = 0;
                    PlayerPrefs.SetInt("tastRate" + 2, GameManager.tastRate[2]);
                    GameManager.tastMaxRate[2] = infos[2].maxRate[GameManager.tastbranch_id[2]];
                    PlayerPrefs.SetInt("tastMaxRate" + 2, GameManager.tastMaxRate[2]);
                    changeSt = 3;
                    init();
                }
                break;
            case 3:
                taskpanel[2].alpha = Mathf.MoveTowards(taskpanel[2].alpha, 1, Time.deltaTime);
                if (taskpanel[2].alpha == 1) {
                    changeSt = -1;
                }
                break;
        }


        if (Input.GetMouseButtonUp(0))
        {
            Vector3 mousePosition = Input.mousePosition;
            Camera camera = GameObject.Find("UI Root (2D)/Camera").GetComponent<Camera>();
            Ray ray = camera.ScreenPointToRay(mousePosition);
            // RaycastAll returns every collider on the ray within 100 units, so overlapping ratebg
            // objects would each trigger their own claim. Each claim still passes receiveReward's
            // guards.
            RaycastHit[] hits = Physics.RaycastAll(ray, 100f);

			foreach(RaycastHit hit in hits){
				string tempstr = hit.transform.gameObject.name;
                if (tempstr.CompareTo("ratebg1") == 0)
                {
					receiveReward(0);
                }
                else if (tempstr.CompareTo("ratebg2") == 0)
                {
					receiveReward(1);
				}
                else if (tempstr.CompareTo("ratebg3") == 0)
                {
					receiveReward(2);
				}
                else if (tempstr.CompareTo("ratebg4") == 0)
                {
					receiveReward(3);
				}
                else if (tempstr.CompareTo("ratebg5") == 0)
                {
					receiveReward(4);
				}
			}
		}

		// Escape closes the board the same way as the close button.
		if(Input.GetKeyDown(KeyCode.Escape)){
            updateClose();
			Destroy(this.gameObject);
		}

	}

    private void updateClose() {
    }

	[System.Serializable]
	public class TaskInfo{
		
		public string[] info;
		public int[] rewardnum;   
		
		public string[] rewardinfo;   
		public bool[] isMarked;
		
		public int[] maxRate;
	}

}
