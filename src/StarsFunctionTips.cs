/*
 * Shows a notice for the current star tier. toShow activates the panel for the tier (clamped to 0
 * to 4) and starts StarsbAni's animation. At tier 0 with nothing chosen, it also preselects
 * StarsFunction item 0 and saves it. Confirming pays a coin reward on some tiers and starts the
 * UniversalFormEffect leave; once the leave ends, Update deactivates the panel and calls
 * newTeaching.showTeaching(74).
 */
using UnityEngine;

public class StarsFunctionTips : MonoBehaviour {
    public static StarsFunctionTips instance;
    /// <summary>
    /// Recreated on each toShow and null until then, which keeps Update and click_yesb idle.
    /// </summary>
    UniversalFormEffect ufe;
    GameObject yesb;

    private GameObject[] showPanel;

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
        gameObject.SetActive(false);
    }
    private bool isCanClick() {
        if (ExitBox.instance != null && ExitBox.instance.isShow()) {
            return false;
        }
        return true;
    }

    public void click_yesb(GameObject g) {
        if (!isCanClick()) return;
        // As in StarsFunction.click_yesb, only once the enter animation has finished and not while leaving.
        if (ufe != null && ufe.isEnterOver()) {
            // Coins are granted on confirm only at tier 1 (1000) and tier 3 (2000).
            switch (GameManager.rankStarLv) {
                // The switch reads the raw rankStarLv, not the clamped lv that toShow uses.
                case 1:
                    GameManager.addGold(1000);
                    RankSceneManager.instance.addNotice(new string[] { "金币" }, new string[] { "+1000" }, Vector3.zero);
                    break;
                case 3:
                    GameManager.addGold(2000);
                    RankSceneManager.instance.addNotice(new string[] { "金币" }, new string[] { "+2000" }, Vector3.zero);
                    break;
            }
            ufe.toLeave();
        }
    }

    public void toShow() {
        // Clamped the same way as in StarsFunction.toShow, so tiers above 4 use panel4.
        int lv = GameManager.rankStarLv > showPanel.Length - 1 ? showPanel.Length - 1 : GameManager.rankStarLv;
        gameObject.SetActive(true);
        GameObject g = transform.Find("panel").gameObject;
        ufe = new UniversalFormEffect(g);
        showPanel[lv].SetActive(true);

        StarsbAni.instance.toAni();
        // Seeds the shared selection, so StarsFunction shows item 0 selected on its next toShow if
        // that item is open.
        if (lv == 0 && StarsFunction.starsFunctionSelectIndex == -1) {
            StarsFunction.starsFunctionSelectIndex = 0;
            PlayerPrefs.SetInt("starsFunctionSelectIndex", StarsFunction.starsFunctionSelectIndex);
        }
    }

    public bool isShow() {
        return gameObject.activeSelf;
    }

    // Update is called once per frame
    void Update() {
        if (ufe != null) {
            ufe.update();
            if (ufe.isLeaveOver()) {
                // Deactivation stops Update, so showTeaching runs once per leave.
                gameObject.SetActive(false);
                newTeaching.instance.showTeaching(74);
            }

            if (Input.GetKeyUp(KeyCode.Escape)) {
                click_yesb(null);
            }
        }
    }
}
