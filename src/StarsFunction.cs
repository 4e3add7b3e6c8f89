/*
 * Runs the star-reward panel. Start caches the child objects by path, wires the click handlers and
 * then hides the panel. toShow reopens it with a progress bar, the star count, the stars still
 * needed for the current tier, the unlocked function icons and the saved selection. The static
 * starsFunctionSelectIndex is shared with StarsFunctionTips and written to PlayerPrefs on each
 * selection. A UniversalFormEffect created in each toShow drives the enter and leave animation:
 * both confirm buttons only start its leave, and Update deactivates the object once the leave
 * ends. toShow relies on the arrays that Start fills.
 */
using UnityEngine;

public class StarsFunction : MonoBehaviour {
    /// <summary>
    /// Set in Awake so other scripts can reach this panel; Stv_buttonSelect calls click_yesb
    /// through it.
    /// </summary>
    public static StarsFunction instance;
    private GameObject yesb;
    private GameObject yesb_ad;
    /// <summary>
    /// Replaced on every toShow and null until the first one, which keeps Update and click_yesb
    /// idle before then.
    /// </summary>
    private UniversalFormEffect ufe;

    /// <summary>
    /// Indexed 0 to 4 by the tier level that toShow clamps.
    /// </summary>
    private GameObject[] showPanel;

    /// <summary>
    /// The three arrays are parallel: index i holds the lock overlay, the selection marker and the
    /// clickable icon of function item i, found as locked{i}, selected{i} and icon{i}.
    /// </summary>
    private GameObject[] starsFunctionItemLock;
    private GameObject[] starsFunctionItem;
    private GameObject[] starsFunctionSelect;
    /// <summary>
    /// -1 means no item is selected. The field is static, so the choice survives across shows and
    /// StarsFunctionTips can set it to 0.
    /// </summary>
    public static int starsFunctionSelectIndex = -1;

    void Awake() {
        instance = this;
    }

    // Use this for initialization
    void Start() {
        showPanel = new GameObject[5];
        for (int i = 0; i < showPanel.Length; i++) {
            showPanel[i] = transform.Find("panel/panel" + i).gameObject;
            showPanel[i].SetActive(false);
        }

        yesb = transform.Find("panel/yesb").gameObject;
        UIEventListener.Get(yesb).onClick = click_yesb;

        yesb_ad = transform.Find("panel/yesb_ad").gameObject;
        UIEventListener.Get(yesb_ad).onClick = yesb_ad_click;
        // needStar is only passed to getShowType_AD, and the button is shown when that call
        // returns a positive value; yesb_ad_click repeats the same check with the literal 6.
        int needStar = 6;
        int ad_type = Android_Interface.instance.getShowType_AD(1, needStar);
        yesb_ad.SetActive(ad_type > 0);


        starsFunctionItemLock = new GameObject[3];
        starsFunctionSelect = new GameObject[3];
        starsFunctionItem = new GameObject[3];
        for (int i = 0; i < starsFunctionItemLock.Length; i++) {
            starsFunctionItemLock[i] = transform.Find("panel/locked" + i).gameObject;
            starsFunctionSelect[i] = transform.Find("panel/selected" + i).gameObject;
            starsFunctionItem[i] = transform.Find("panel/icon" + i).gameObject;
            // Lock overlays keep their scene state here, because toShow turns them all on and then
            // unlocks the open items.
            starsFunctionSelect[i].SetActive(false);
        }
        UIEventListener.Get(starsFunctionItem[0]).onClick = click_starsFunctionItem0;
        UIEventListener.Get(starsFunctionItem[1]).onClick = click_starsFunctionItem1;
        UIEventListener.Get(starsFunctionItem[2]).onClick = click_starsFunctionItem2;

        // The panel stays hidden until toShow is called. Awake has already set instance, so toShow
        // can be reached through it while the panel is inactive.
        gameObject.SetActive(false);
    }

    public void toShow() {
        // Stars needed per tier. For lv 1 with 30 stars, the bar fills to 30/60 = 0.5 and
        // text_last shows 30.
        int[] needStarNum = new int[] { 20, 60, 86, 120, 220 };
        // The tier is clamped to the last panel index 4, so every tier above 4 reuses the 220-star
        // target.
        int lv = GameManager.rankStarLv > showPanel.Length - 1 ? showPanel.Length - 1 : GameManager.rankStarLv;
        int star = GameManager.getAllStarNum();

        gameObject.SetActive(true);
        GameObject g = transform.Find("panel").gameObject;
        // A new effect on each show restarts the enter animation and discards any leaveMark left
        // from an earlier show.
        ufe = new UniversalFormEffect(g);
        UISprite exp = transform.Find("panel/star").GetComponent<UISprite>();
        exp.fillAmount = star * 1f / needStarNum[lv];
        UILabel textlabel = transform.Find("panel/text").GetComponent<UILabel>();
        textlabel.text = "" + star;
        UILabel textlabel_last = transform.Find("panel/text_last").GetComponent<UILabel>();
        textlabel_last.text = "" + (needStarNum[lv] - star);
        // Panels turned on by earlier shows are turned off here, so only the current tier panel
        // stays visible.
        for (int i = 0; i < showPanel.Length; i++) {
            showPanel[i].SetActive(i == lv);
        }
        StarsbAni.instance.leaveAni();

        // All items are reset to locked and unselected, then setStarsFunctionShow unlocks the open
        // ones and the saved selection is reapplied; without this reset, a marker from an earlier
        // show could stay visible.
        for (int i = 0; i < starsFunctionItemLock.Length; i++) {
            starsFunctionItemLock[i].SetActive(true);
            starsFunctionSelect[i].SetActive(false);
        }
        setStarsFunctionShow();
        // toSelectStarsFunctionItem ignores an index whose item is not open, so a saved selection
        // of a locked item shows no marker.
        if (starsFunctionSelectIndex != -1) {
            toSelectStarsFunctionItem(starsFunctionSelectIndex);
        }

        //返回startpanel
        if (GameReady.instance.isShow()) {
            // leaveMark 10 makes Update call RankSceneManager.toShowLastGameReady once this panel
            // has finished leaving.
            ufe.leaveMark = 10;
            GameReady.instance.click_closeb(null);
        }



        // Star_ad defaults to 3, and at most one of the four children is shown: 0 or below shows
        // child 0, 1 to 3 show the matching child, and values above 3 show none.
        int st = PlayerPrefs.GetInt("Star_ad", 3);
        GameObject ad_0 = transform.Find("panel/yesb_ad/0").gameObject;
        GameObject ad_1 = transform.Find("panel/yesb_ad/1").gameObject;
        GameObject ad_2 = transform.Find("panel/yesb_ad/2").gameObject;
        GameObject ad_3 = transform.Find("panel/yesb_ad/3").gameObject;
        ad_0.SetActive(st <= 0);
        ad_1.SetActive(st == 1);
        ad_2.SetActive(st == 2);
        ad_3.SetActive(st == 3);

        Android_Interface.instance.call_TD(310);
    }
    /// <summary>
    /// This only turns locks off, so it relies on toShow having turned them all on first.
    /// </summary>
    private void setStarsFunctionShow() {
        for (int i = 0; i < starsFunctionItemLock.Length; i++) {
            if (GameManager.isRankStarItemOpen[i]) {
                starsFunctionItemLock[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clicks are ignored while the ExitBox dialog is shown.
    /// </summary>
    private bool isCanClick() {
        if (ExitBox.instance != null && ExitBox.instance.isShow()) {
            return false;
        }
        return true;
    }
    private void click_starsFunctionItem0(GameObject g) {
        if (!isCanClick()) return;
        toSelectStarsFunctionItem(0);
    }
    private void click_starsFunctionItem1(GameObject g) {
        if (!isCanClick()) return;
        toSelectStarsFunctionItem(1);
    }
    private void click_starsFunctionItem2(GameObject g) {
        if (!isCanClick()) return;
        toSelectStarsFunctionItem(2);
    }
    /// <summary>
    /// With item 0 selected, clicking open item 2 turns every marker off, stores 2 and shows marker
    /// 2. Clicking 0 while 0 is selected skips the clearing and re-shows marker 0. Clicking a
    /// locked item changes nothing.
    /// </summary>
    private void toSelectStarsFunctionItem(int id) {
        if (!GameManager.isRankStarItemOpen[id]) return;
        if (starsFunctionSelectIndex != id) {
            for (int i = 0; i < starsFunctionSelect.Length; i++) {
                if (starsFunctionSelect[i].activeSelf) {
                    starsFunctionSelect[i].SetActive(false);
                }
            }
        }

        starsFunctionSelectIndex = id;
        // The selection is persisted under the key starsFunctionSelectIndex.
        PlayerPrefs.SetInt("starsFunctionSelectIndex", starsFunctionSelectIndex);
        starsFunctionSelect[starsFunctionSelectIndex].SetActive(true);
    }

    /// <summary>
    /// The leave starts only once the enter animation has finished, so a click during entry is
    /// dropped; Update completes the close.
    /// </summary>
    public void click_yesb(GameObject g) {
        if (!isCanClick()) return;
        if (ufe != null && ufe.isEnterOver()) {
            ufe.toLeave();
        }
    }

    public void yesb_ad_click(GameObject g) {
        // This is the same availability check Start used to decide whether the button is shown.
        if (!isCanClick() || Android_Interface.instance.getShowType_AD(1, 6) <= 0) return;
        Android_Interface.instance.call_TD(311);
        // The remaining count is only read here: zero or less returns before showAD, and nothing
        // in this method decrements it.
        int cloud_ad_num = PlayerPrefs.GetInt("Star_ad", 3);
        if (cloud_ad_num <= 0) {
            return;
        }
        Android_Interface.instance.showAD();
        if (ufe != null && ufe.isEnterOver()) {
            ufe.toLeave();
        }
    }

    public bool isShow() {
        return gameObject.activeSelf;
    }

    // Update is called once per frame
    void Update() {
        // Update runs only while the object is active, so deactivating it below stops these calls
        // until the next toShow.
        if (ufe != null) {
            ufe.update();
            if (ufe.isLeaveOver()) {
                // Clearing the mark set in toShow makes the handoff to RankSceneManager happen
                // once.
                if (ufe.leaveMark == 10) {
                    RankSceneManager.instance.toShowLastGameReady();
                    ufe.leaveMark = 0;
                }
                gameObject.SetActive(false);
            }
            // Escape acts as the confirm button, including its isEnterOver check.
            if (Input.GetKeyUp(KeyCode.Escape)) {
                click_yesb(null);
            }
        }
    }
}
