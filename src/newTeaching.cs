/*
 * Runs a numbered tutorial in which each step index selects one of 109 child panels plus an
 * optional finger button. Each step is shown at most once, and its seen flag is stored in
 * GameManager.teachingMark and PlayerPrefs. showTeaching switches the visible panel and sets a
 * per-step delay. fingerClick and Update then advance the step, usually by firing the gun in a
 * fixed direction, calling another manager, chaining to the next index or closing through
 * destroyTeaching. Steps hidden with setTeachingNoShow keep the component active and the index
 * set, so Update keeps running their logic, while an inactive component gets no Update until the
 * next showTeaching.
 */
using UnityEngine;
using System.Collections;




public class newTeaching : MonoBehaviour
{
	public static newTeaching instance;

	//时光钟教学的步骤: 33射出后等待(禁止操作), 19使用时光钟, 回溯后显示34
	public static class TeachingAction
	{
		/// <summary>
		/// These are the same three indices that Awake marks as seen.
		/// </summary>
		public const int WINDIE = 33;
		public const int BACKDIE = 19;
		public const int BACK = 34;
	}
	
	/// <summary>
	/// One panel per step index, taken from the children teach0 to teach108.
	/// </summary>
	private GameObject[] teachpanel;

    //the players finger
    private GameObject finger;
    private UISprite finger_ani;
    /// <summary>
    /// The last index that showTeaching actually displayed; destroyTeaching does not reset it.
    /// </summary>
    public static int showTeachingIndex = -1;


	/// <summary>
	/// The current step; it starts at 0, for which Update pans the rank scene and the finger
	/// animation is skipped.
	/// </summary>
	private int index;
	/// <summary>
	/// Set only by clicking the finger on step 33, and Update ignores step 33 until then; every
	/// showTeaching clears it.
	/// </summary>
	private bool isCanDelay;
	public int teaching = 0;
    /// <summary>
    /// Sprite names the finger alternates between.
    /// </summary>
    private static string[] fingerName = new string[] { "教学2", "教学3" };
    private int fingerFrame;
    /// <summary>
    /// 0 animates and 1 hides; fingerDelay counts sprite advances in state 0 but seconds of hiding
    /// in state 1.
    /// </summary>
    private int fingerSt;
    private float fingerDelay;

	/// <summary>
	/// Seconds Update waits before a step reacts; showTeaching sets it per index and Update counts
	/// it down each frame.
	/// </summary>
	private float delay;


	
	private void Awake() {
		instance = this;
		
		// Transform.Find returns null for a missing child, so every child from teach0 to teach108
		// must exist or the .gameObject access throws.
		teachpanel = new GameObject[109];
		for (int i=0; i<teachpanel.Length; i++) {
			teachpanel[i] = transform.Find("teach"+i).gameObject;
			teachpanel[i].SetActive(false);
		}
		gameObject.SetActive(false);
        // Marks steps 19, 33 and 34 as seen when teachingMark is long enough, so showTeaching
        // returns true for them without displaying anything.
        for (int i = 0; i < GameManager.teachingMark.Length; i++) {
            if (i == 19 || i == 33 || i == 34) {
                GameManager.teachingMark[i] = true;
            }
        }
	}

	void Start () {

	}


	//0:显示成功;1:点过,没有显示
	public bool showTeaching(int index) {
        // On smart TV nothing is shown and false is returned, the same value a successful show
        // returns.
        if (GameManager.isSmartTV) {
            return false;
        }

            Debug.Log("showTeacteachingMark[index]hing==="+GameManager.teachingMark[index]);
        if (GameManager.teachingMark[index]) {
            return true;
        }

        // The step is marked and saved as seen before it is displayed, so it appears at most once
        // even if it is never finished.
        GameManager.teachingMark[index] = true;
        PlayerPrefs.SetString ("teachingMark"+index, GameManager.teachingMark[index].ToString());

        showTeachingIndex = index;

        Debug.Log ("showTeaching==="+index);

        gameObject.SetActive (true);

        teachingtext.instance.DestoryTeachingText();
        teachingtext.instance.addtexts(index);


        // Hides every panel so that only the new step's panel is visible, including when one step
        // chains to another.
        for (int i=0; i<teachpanel.Length; i++) {
            if (teachpanel[i] != null) {
                teachpanel[i].SetActive(false);
            }
        }

        this.index = index;
        teachpanel[index].SetActive(true);

        // Without a finger child, finger and finger_ani keep the previous step's objects.
        Transform t = teachpanel [index].transform.Find ("finger");

        if (t != null)
        {
            finger = t.gameObject;
            UIEventListener.Get(finger).onClick = fingerClick;
            finger_ani = t.GetComponent<UISprite>();
        }
        else {
            Debug.Log ("showTeaching===trans is null");
        }
        // Delay in seconds per step: 3 for step 3, 2 for 13, 0.8 for 33, 0 for 96 and 98, and 1
        // otherwise. Steps 23, 81 and 82 keep the previous value, and 81 and 82 hide the finger
        // until Update shows it again.
        switch (index)
        {
            case 3: delay = 3;
                break;
            case 13: delay = 2;
                break;
            case 23: GameManager.instance.toUseItemFlame(true);
                break;
            case 33: delay = 0.8f;
                break;
            
            case 81: case 82: 
                finger.SetActive(false);
                break;

            case 96: case 98: delay = 0;
                break;
            default :delay = 1;
                break;

        }
        // Step 33's countdown then waits for the finger click to set this again.
        isCanDelay = false;

        return false;
    }

    private void updateFingerAni()
    {
        if (index == 0 || finger_ani == null)
        {
            return;
        }

        // Advances on every 30th global frame. At 60 frames per second, six advances take about 3
        // s, then the sprite is hidden for 2 s and the cycle restarts from a count of 0.
        switch (fingerSt)
        {
            case 0:
                finger_ani.spriteName = fingerName[fingerFrame];
                if (Time.frameCount % 30 == 0)
                {
                    fingerFrame++;
                    fingerDelay++;
                }
                // Wraps back to the first name after the last one.
                fingerFrame %= fingerName.Length;
                if (fingerDelay == 6)
                {
                    fingerSt = 1;
                    fingerDelay = 2;
                    finger_ani.enabled = false;
                }

                break;
            case 1:
                
                fingerDelay -= Time.deltaTime;
                if (fingerDelay < 0)
                {
                    fingerDelay = 0;
                    fingerSt = 0;
                    finger_ani.enabled = true;
                }
                break;
        }
    }


    private void toMoveHash(Vector3[] paths, float time, float delay)
    {
        Hashtable ht = new Hashtable();


        ht.Add("path", paths);
        ht.Add("easeType", iTweenNew.EaseType.linear);
        ht.Add("time", time);
        ht.Add("movetopath", false);
        ht.Add("delay", delay);
        ht.Add("loopType", "loop");

        iTweenNew.MoveTo(gameObject, ht);
    }

    private void fingerClick(GameObject g)
    {
        // Dispatches on the current step. Where destroyTeaching comes before showTeaching the
        // order matters: destroyTeaching marks and closes the current index, then showTeaching
        // reopens the component with the new one. A chained showTeaching shows nothing if that
        // step is already marked.
        switch (index)
        {
            case 39:
                break;
            case 14:
			GameManager.instance.getGunShootDirection();
			Gun.instance.toSetGunShoot();
			destroyTeaching();
                break;
            case 28:
			GameManager.instance.getGunShootDirection(new Vector3 (2.5f,-0.4f,-4.8f));
			Gun.instance.toSetGunShoot();
			destroyTeaching();
                break;
            case 29:
			GameManager.instance.getGunShootDirection(Vector3.zero);
			Gun.instance.toSetGunShoot();
			showTeaching(83);
                break;
            // Step 76 chains to step 12 and leaves the component open, while the other steps
            // close; both paths then fire the gun.
            case 2: case 18: case 27: case 76:
            if (index == 76) {
                Android_Interface.instance.call_TD(106);
                showTeaching (12);
            }
            else {
                destroyTeaching();
            }
			GameManager.instance.getGunShootDirection(Vector3.zero);
			Gun.instance.toSetGunShoot();
                break;
            //教学4
            case 4:
			GameManager.instance.getGunShootDirection(new Vector3(3.2f,-0.4f,-0.1f));
			Gun.instance.toSetGunShoot();
			destroyTeaching();
                break;
            //教学33
            case 33:
			// Fires, then hides only the panel; the component stays on step 33 and Update starts
			// the 0.8 s countdown to step 19.
			GameManager.instance.getGunShootDirection(new Vector3(-3.2f,-0.2f,0.2f));
			Gun.instance.toSetGunShoot();
			setTeachingNoShow(33);
			isCanDelay = true;
                break;
            //教学34
            case 34:
			GameManager.instance.getGunShootDirection(new Vector3 (-3.2f,-0.2f,-1.3f));
			Gun.instance.toSetGunShoot();
			destroyTeaching();
                break;
            //教学35
            case 35:
			GameManager.instance.getGunShootDirection(new Vector3 (-0.4f,-0.2f,-1.2f));
			Gun.instance.toSetGunShoot();
			setTeachingNoShow(35);
                break;
            //教学59
            case 59:
			GameManager.instance.getGunShootDirection(Vector3.zero);
			Gun.instance.toSetGunShoot();
			destroyTeaching();
                break;
            //教学26
            case 26:
			GameManager.instance.getGunShootDirection(Vector3.zero);
			Gun.instance.toSetGunShoot();
			destroyTeaching();
                break;
            //教学30
            case 30:
			GameManager.instance.getGunShootDirection();
			Gun.instance.toSetGunShoot();
			showTeaching(31);
                break;
            //教学23
            case 23:
			GameManager.instance.getGunShootDirection();
			Gun.instance.toSetGunShoot();
			destroyTeaching();
			JellysData.instance.specialFlameBoomInfo = "teaching23";
                break;
            //教学12
            case 12:
			destroyTeaching();
                break;
            //教学15
            case 15:
			GameManager.instance.toUseItemFlame(true);
			destroyTeaching();
			showTeaching(18);
                break;
            //教学16
            case 16:
			// Step 17 is shown before the gun direction is set and the magic item is used; Update
			// then closes step 17 on a release after its 1 s delay.
			showTeaching(17);
			GameManager.instance.getGunShootDirection(new Vector3(2.4f,-0.4f,-2.4f));
			GameManager.instance.toUseItemMagic(true);
                break;
            //教学19
            case 19:
			// Hides the panel but stays on step 19, so isTeachingInprogress(19) remains true.
			GameManager.instance.toUseTimeClock(true);
			setTeachingNoShow(19);
                break;
            //教学20
            case 20:
			Itemup.instance.toShow();
			GameManager.addGold(200);
			showTeaching(21);
                break;
            case 43:
                break;
            //教学44
            case 44:
			Achievement2.instance.processTeach();
			destroyTeaching();
                break;
            //教学45
            case 45:
			GameManager.instance.getGunShootDirection(new Vector3 (-0f,-0.2f,-1.5f));
			Gun.instance.toSetGunShoot();
			destroyTeaching();
                break;
            //教学46
            case 46:
			destroyTeaching();
			GameManager.instance.toUseItemLb(true);
                break;
            //教学47
            case 47:
			destroyTeaching();
			GameManager.instance.getGunShootDirection(new Vector3 (-0f,-0.2f,-1.5f));
			Gun.instance.toSetGunShoot();
                break;
            //教学48
            case 48:
			destroyTeaching();
			GameManager.instance.getGunShootDirection();
			Gun.instance.toSetGunShoot();
                break;
            //教学49
            case 49:
			destroyTeaching();
			GameManager.instance.getGunShootDirection(new Vector3 (-0f,-0.2f,-1.5f));
			Gun.instance.toSetGunShoot();
			showTeaching(58);
                break;
            //教学50
            case 50:
			destroyTeaching();
			GameManager.instance.getGunShootDirection(Vector3.zero);
			Gun.instance.toSetGunShoot();
                break;
            //教学51
            case 51:
                break;
            //教学56
            case 56:
			destroyTeaching();
			RankSceneManager.instance.click_taskb2();
                break;
            //教学57教学58
            case 57:
                break;
            case 58:
			destroyTeaching();
			GameManager.instance.getGunShootDirection(new Vector3 (-0f,-0.2f,-1.5f));
			Gun.instance.toSetGunShoot();
                break;
            //教学63教学64
            case 63:case 64:
			// Shows the loading screen and loads the scene asynchronously; this component has
			// already closed.
			RankSceneManager.isRankingGO = true;
			destroyTeaching();
			Loading.resNGUI_StaticUse();
			Loading.instance.toShow();
			Application.LoadLevelAsync ("newSelecthurdles");
                break;	
            //教学81教学82
            case 81:
			// Clicks are ignored until isStopAddJelly(0.4f) returns true; step 81 then moves to
			// 82, and 82 closes.
			if (JellysData.instance.isStopAddJelly(0.4f))
			{
				showTeaching(82);
				GameManager.instance.getGunShootDirection(new Vector3 (-1.2f,0.4f,0));
				Gun.instance.toSetGunShoot();
			}
                break;
            case 82:
			if (JellysData.instance.isStopAddJelly(0.4f))
			{
				destroyTeaching();
				GameManager.instance.getGunShootDirection(new Vector3 (0.8f,-0.4f,0));
				Gun.instance.toSetGunShoot();
			}
                break;
            //教学1开始新手游戏
            case 1:
                    Android_Interface.instance.call_TD(104);
			RankSceneManager.instance.teachEnterGame(1);
			destroyTeaching();
			showTeaching(85);
                break;
            //教学84
            case 84:
                Android_Interface.instance.call_TD(102);
			destroyTeaching();
			Loading.resNGUI_StaticUse();
			RankSceneManager.isFromMenu = true;
			Loading.instance.toShow();
			Application.LoadLevelAsync ("newSelecthurdles");
                break;	
            //教学85
            case 85:
                    Android_Interface.instance.call_TD(105);
			GameManager.addGold(300);
			GameReady.instance.toSelectItemReady(0);
			GameReady.instance.toReadyEnterGame();
			destroyTeaching();
                break;
            //教学87教学88教学89
            case 87:case 88:case 89:
            Loading.resNGUI_StaticUse();
            Loading.instance.toShow();
            Application.LoadLevelAsync("newSelecthurdles");
                break;
            //教学90
            case 90:
			showTeaching(107);
                break;
            //教学107
            //教学91
            //教学92
            //教学93
            //教学94
         case 107:
            jueseInfo.instance.toShow();
			showTeaching(91);
                break;
         case 91:
            jueseInfo.instance.click_right_arrow(null);
			showTeaching(92);
                break;
         case 92:
			showTeaching(93);
                break;
         case 93:
            jueseInfo.instance.click_closeb(null);
			showTeaching(94);
                break;
         case 94:
			RankSceneManager.instance.teachEnterGame(2);
			showTeaching(95);
                break;
        //教学95
            case 95:
			GameReady.instance.toReadyEnterGame();
			destroyTeaching();
                break;
        //教学96教学97
            case 96:
			// showTeaching left delay at 0, which Update treats as waiting. Setting 1 starts the
			// countdown, panel 96 stays hidden during it, and step 97 follows.
			skillPanel.instance.teach_juesedengchang();
			delay =1;
                break;
            case 97:
			skillPanel.instance.teach_jineng();
			destroyTeaching();
                break;
        //教学98教学99
         case 98:
			// Starts Update's 0.1 s countdown, after which the step closes.
			delay = 0.1f;
                break;
         case 99:
			showTeaching(108);
                break;
        //教学100教学101教学102
				case 100: case 101: case 102:
			destroyTeaching();
                break;
        //教学104开始新手引导
            case 104:
			RankSceneManager.instance.teachEnterGame(3);
			showTeaching(105);
                break;
        //教学105
                case 105:
			GameReady.instance.toReadyEnterGame();
			destroyTeaching();
                break;
        //教学106
                case 106:
                instance.showTeaching(15);
                break;
        //教学108
                case 108:
			RankSceneManager.instance.teach_xiaoyouxi();
                break;

        }
    }

    public bool isTeaching()
    {
        // True only while the component is active and the current step's panel is visible, so it
        // is false for steps hidden by setTeachingNoShow.
        return gameObject.activeSelf && teachpanel[index].gameObject.activeSelf;
    }

    public bool isTeaching(int index)
    {
        return gameObject.activeSelf && this.index == index && teachpanel[index].gameObject.activeSelf;
    }

    public bool isTeachingInprogress(int index)
    {
        // Ignores panel visibility, so it stays true for step 19 or 33 after setTeachingNoShow.
        return gameObject.activeSelf && this.index == index;
    }

	public void setTeachingNoShow(int index)
	{
		// Leaves the component active and the index unchanged, so Update keeps handling this step;
		// its seen flag was already set by showTeaching.
		if (teachpanel [index].gameObject.activeSelf)
		{
			teachpanel [index].gameObject.SetActive (false);
		}
        teachingtext.instance.DestoryTeachingText();
	}

	public void destroyTeaching() {
        // An index outside 0 to 150 is ignored entirely and the component stays active; index
        // itself is not reset, so the next showTeaching must set it.
        if (index >= 0 && index <= 150)
        {
            GameManager.teachingMark[index] = true;

            PlayerPrefs.SetString("teachingMark" + index, GameManager.teachingMark[index].ToString());

            gameObject.SetActive(false);
            teachingtext.instance.DestoryTeachingText();
        }
	}
	// Update is called once per frame
	void Update () { 
        updateFingerAni();

        // Most steps count delay down and then wait for Input.GetMouseButtonUp(0), a left-button
        // release anywhere on screen and not necessarily on the finger.
        switch (index)
        {
            case 0: RankSceneManager.instance.touchMoveRankScene();
                break;
            //教学3
            case 3: delay-= Time.deltaTime;
                    break;
            //教学98
            case 98:
                    // delay is exactly 0 after showTeaching opens 96 or 98, so neither branch runs
                    // until fingerClick makes it positive. If a subtraction lands exactly on 0, a
                    // second one pushes it negative so the closing branch runs next frame.
                    if (delay > 0)
                    {
                        delay -= Time.deltaTime;
                        if (delay == 0)
                        {
                            delay -= Time.deltaTime;
                        }
                    }
                    else if (delay < 0)
                    {
                        destroyTeaching();
                    }
                    break;
            //教学96
            case 96:
                    if (delay > 0)
                    {
                        delay -= Time.deltaTime;
                        if (delay == 0)
                        {
                            delay -= Time.deltaTime;
                        }
                        // Panel 96 is hidden for the whole countdown.
                        teachpanel[96].SetActive(false);
                    }
                    else if (delay < 0)
                    {
                        showTeaching(97);
                    }
                    break;

            //教学5
            case 5: GameManager.instance.toAiShootJelly();
                    delay -= Time.deltaTime;
                    if (delay < 0)
                    {
                        showTeaching(7);
                    }
                    break;
            //教学13
            case 13: GameManager.instance.toAiShootJelly();
                    delay -= Time.deltaTime;
                    if (delay < 0)
                    {
                        destroyTeaching();
                    }
                    break;
            //教学8
            case 8: delay -= Time.deltaTime;
                    if (delay < 0 && Input.GetMouseButtonUp(0))
                    {
                        // Hides only the panel; index stays 8, so each later release repeats the
                        // same call.
                        setTeachingNoShow(8);
                    }
                    break;
            //教学9教学25
            case 9: case 25: if (Input.GetMouseButtonUp(0))
                    {
					Gun.instance.toSetGunShoot();
                    destroyTeaching();

                    }
                    break;
            //教学67
            case 67: if (Input.GetMouseButtonUp(0))
                    {
                        // destroyTeaching runs first so step 67 is marked and closed before step
                        // 76 reopens the component.
                        destroyTeaching();
                        showTeaching(76);
                    }
                    break;

            case 17: case 24: case 31: case 32: case 36: case 37: case 38: case 40: case 42:
            case 68: case 69:case 71:
                    delay -= Time.deltaTime;
                    if (delay < 0 && Input.GetMouseButtonUp(0))
                    {
                        destroyTeaching();
                    }
                    break;
            case 70:
                    delay -= Time.deltaTime;
                    if (delay < 0 && Input.GetMouseButtonUp(0))
                    {
                        showTeaching(8);
                    }
                    break;
            case 41:
                    delay -= Time.deltaTime;
                    if (delay < 0 && Input.GetMouseButtonUp(0))
                    {

                    }
                    break;
            case 72:
                    delay -= Time.deltaTime;
                    if (delay < 0 && Input.GetMouseButtonUp(0))
                    {
                        Huodong.instance.toShow();
                        destroyTeaching();
                    }
                    break;
            case 73:
                    delay -= Time.deltaTime;
                    if (delay < 0 && Input.GetMouseButtonUp(0))
                    {
                        Registration.instance.toShow();
                        destroyTeaching();
                    }
                    break;
            case 74:
                    delay -= Time.deltaTime;
                    if (delay < 0 && Input.GetMouseButtonUp(0))
                    {
                        StarsFunction.instance.toShow();
                        destroyTeaching();
                    }
                    break;
            case 75:
                    delay -= Time.deltaTime;
                    if (delay < 0 && Input.GetMouseButtonUp(0))
                    {
                        GameShop.instance.toShow();
                        destroyTeaching();
                    }
                    break;
            case 6:case 7: case 10: case 11: case 51: case 52: case 53: case 54: case 55: case 57: case 60: case 62:
            case 65: case 66:
                    delay -= Time.deltaTime;
                    if (delay < 0 && Input.GetMouseButtonUp(0))
                    {
                        destroyTeaching();
                    }
                    break;
            case 61:
                    delay -= Time.deltaTime;
                    if (delay < 0 && Input.GetMouseButtonUp(0))
                    {

                    }
                    break;
            //教学33
            case 33: if (!isCanDelay)
                    {
                        return;
                    }
                    delay -= Time.deltaTime;
                    if (delay < 0)
                    {
                        showTeaching(19);
                    }
                    break;
            //教学77
            case 77: delay -= Time.deltaTime;
                    if (delay < 0 && Input.GetMouseButtonUp(0))
                    {
					GameManager.instance.toUseItemFlame(true);
                    destroyTeaching();
                    }
                    break;
            //教学78
            case 78: delay -= Time.deltaTime;
                    if (delay < 0 && Input.GetMouseButtonUp(0))
                    {
					GameManager.instance.toUseItemMagic (true);
                        destroyTeaching();
                    }
                    break;
            //教学79
            case 79: delay -= Time.deltaTime;
                    if (delay < 0 && Input.GetMouseButtonUp(0))
                    {
                        GameManager.instance.toUseTimeClock(true);
                        destroyTeaching();
                    }
                    break;
            case 80: delay -= Time.deltaTime;
                    if (delay < 0 && Input.GetMouseButtonUp(0))
                    {
                        GameManager.instance.toUseItemLb(true);
                        destroyTeaching();
                    }
                    break;
            case 81: case 82:
                    // The finger hidden by showTeaching reappears only after the delay inherited
                    // from the previous step runs out, and only while isStopAddJelly(0.4f) holds.
                    delay -= Time.deltaTime;
                    if (delay < 0)
                    {
                        if (JellysData.instance.isStopAddJelly(0.4f))
                            finger.SetActive(true);
                    }
                    break;
            case 83:
                    // Step 83, reached from step 29, moves to step 81 after its 1 s delay once
                    // isStopAddJelly(0.4f) returns true.
                    delay -= Time.deltaTime;
                    if (delay < 0)
                    {
                        if (JellysData.instance.isStopAddJelly(0.4f))
                        {
                            showTeaching(81);
                        }
                    }
                    break;
        }
	}
}
