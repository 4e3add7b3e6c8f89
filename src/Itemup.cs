/*
 * Runs an item-upgrade panel for four items, each with a level from 0 to 9 kept in
 * GameManager.itemuprate, and keeps its labels and buttons in step with that state. Start builds
 * the widget references through init and hides the panel, and toShow makes it visible and runs
 * init again. Button clicks go through toUpItem or toUpItemAll, which check gold and then call the
 * success methods. Those methods deduct gold, raise the level, report to Achievement2 and save to
 * PlayerPrefs. Update redraws every label each frame and plays the leave transition, hiding the
 * panel once it finishes.
 */
using UnityEngine;

[AddComponentMenu("MyGame/GameUi/Itemup")]
public class Itemup : MonoBehaviour
{

    public static Itemup instance;
    /// <summary>
    /// Per-item data: info holds one description per level, indexed by the current level, and gold
    /// is the cost of a single upgrade step.
    /// </summary>
    [System.Serializable]
    public class upinfo
    {
        public string[] info;
        public string info_;
        public int gold;
    }

    /// <summary>
    /// Unlock cost per item index, used while isopeneditem is false.
    /// </summary>
    static int[] openeditemgold ={1500,1000,500,0,800};
    static string openediteminfo="该道具的将随着游戏进度开启。";

    public upinfo[] infos;
    public Transform trans_notice;
    private UILabel[] ui_upinfo;
    private UILabel[] ui_upinfo_;
    private UILabel goldnum;
    private GameObject[] itemupb;
    private GameObject[] itemupbAll;
    private UILabel[] upgold;
    private UILabel[] upgoldAll;
    private GameObject backb;
    private GameObject goldaddb;
    private GameObject[] itemupmax;
    private UILabel[] itemlvnum;
    private GameObject[] itemlocked;
    private UniversalFormEffect us_itemup;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {

        init();
        gameObject.SetActive(false);
    }

    public Transform trasndas;

    /// <summary>
    /// Runs from Start and again from each toShow. The onClick handlers are assigned rather than
    /// added, so repeated calls do not stack them. The upgrade, bulk-upgrade and max markers are
    /// set from the current level: level 9 hides both buttons and shows the max marker.
    /// </summary>
    void init()
    {
        GameManager.isopeneditem[0] = true;
        GameManager.isopeneditem[1] = true;
        GameManager.isopeneditem[2] = true;
        GameManager.isopeneditem[3] = true;


        ui_upinfo = new UILabel[4];
        ui_upinfo_ = new UILabel[4];
        for (int i = 0; i < ui_upinfo.Length; i++)
        {
            ui_upinfo[i] = transform.Find("upinfo" + i).GetComponent<UILabel>();
            ui_upinfo_[i] = transform.Find("upinfo" + i + "_").GetComponent<UILabel>();
        }

        itemupb = new GameObject[4];
        itemupbAll = new GameObject[4];
        upgold = new UILabel[4];
        upgoldAll = new UILabel[4];
        itemupmax = new GameObject[4];
        for (int i = 0; i < itemupb.Length; i++)
        {
            itemupb[i] = transform.Find("itemupb" + i).gameObject;
            itemupbAll[i] = transform.Find("itemupallb" + i).gameObject;

            if (GameManager.isopeneditem[i])
            {

                if (GameManager.itemuprate[i] == 9)
                {
                    itemupb[i].SetActive(false);
                    itemupbAll[i].SetActive(false);
                }
                else
                {
                    itemupb[i].SetActive(true);
                    itemupbAll[i].SetActive(true);
                }
            }
            else
            {
                itemupb[i].SetActive(false);
                itemupbAll[i].SetActive(false);
            }
            upgold[i] = itemupb[i].transform.Find("gold").GetComponent<UILabel>();
            upgoldAll[i] = itemupbAll[i].transform.Find("gold").GetComponent<UILabel>();
            itemupmax[i] = transform.Find("Panel/itemupmax" + i).gameObject;
            itemupmax[i].SetActive(false);
            if (GameManager.itemuprate[i] == 9)
            {
                itemupmax[i].SetActive(true);
            }
        }
        UIEventListener.Get(itemupb[0]).onClick = click_itemupb0;
        UIEventListener.Get(itemupb[1]).onClick = click_itemupb1;
        UIEventListener.Get(itemupb[2]).onClick = click_itemupb2;
        UIEventListener.Get(itemupb[3]).onClick = click_itemupb3;



        UIEventListener.Get(itemupbAll[0]).onClick = click_itemupallb0;
        UIEventListener.Get(itemupbAll[1]).onClick = click_itemupallb1;
        UIEventListener.Get(itemupbAll[2]).onClick = click_itemupallb2;
        UIEventListener.Get(itemupbAll[3]).onClick = click_itemupallb3;

        itemlvnum = new UILabel[4];
        itemlocked = new GameObject[4];
        for (int i = 0; i < itemlvnum.Length; i++)
        {
            itemlvnum[i] = transform.Find("itemlvnum" + i).GetComponent<UILabel>();
            // The level is stored from 0, so it is shown plus one: level 0 shows "1" and level 9
            // shows "10".
            itemlvnum[i].text = "" + (GameManager.itemuprate[i] + 1);
            itemlocked[i] = transform.Find("Panel/locked" + i).gameObject;
            if (GameManager.isopeneditem[i])
            {
                itemlvnum[i].enabled = true;
                itemlocked[i].SetActive(false);
            }
            else
            {
                itemlvnum[i].enabled = true;
                itemlocked[i].SetActive(false);
            }
        }

        backb = transform.Find("backb").gameObject;
        UIEventListener.Get(backb).onClick = click_backb;
        goldaddb = transform.Find("Panel/goldaddb").gameObject;
        UIEventListener.Get(goldaddb).onClick = click_goldaddb;
        goldnum = transform.Find("goldnum").GetComponent<UILabel>();
    }
    public void click_itemupallb0(GameObject g)
    {
        toUpItemAll(0);
    }

    public void click_itemupallb1(GameObject g)
    {
        toUpItemAll(1);
    }

    public void click_itemupallb2(GameObject g)
    {
        toUpItemAll(2);
    }

    public void click_itemupallb3(GameObject g)
    {
        toUpItemAll(3);
    }

    public void click_itemupb0(GameObject g)
    {
        toUpItem(0);
    }

    /// <summary>
    /// While tutorial step 21 is active, this click moves the tutorial to step 22, stores
    /// openFunctionSt2 and upgrades item 1 through toUpItemSuc directly, with no gold check.
    /// </summary>
    public void click_itemupb1(GameObject g)
    {
        if (newTeaching.instance.isTeaching(21))
        {
            newTeaching.instance.showTeaching(22);
            GameManager.openFunctionSt[2] = 1;
            PlayerPrefs.SetInt("openFunctionSt2", GameManager.openFunctionSt[2]);
            toUpItemSuc(1);
        }
        else
            toUpItem(1);
    }

    public void click_itemupb2(GameObject g)
    {
        toUpItem(2);
    }

    public void click_itemupb3(GameObject g)
    {
        toUpItem(3);
    }

    public void click_itemupb4(GameObject g)
    {
        toUpItem(4);
    }

    /// <summary>
    /// isCanClick returns false while any tutorial runs, so during tutorial step 22 the back button
    /// skips that check and still closes the panel.
    /// </summary>
    void click_backb(GameObject g)
    {
        if (newTeaching.instance.isTeaching(22))
        {
            us_itemup.toLeave();
        }
        else
        {
            if (!isCanClick())
                return;

            us_itemup.toLeave();
        }

    }

    void click_goldaddb(GameObject g)
    {
        if (isCanClick())
            GameShop.instance.toShow();
    }

    /// <summary>
    /// Blocks panel actions while the task shop, the game shop or any tutorial step is showing.
    /// </summary>
    bool isCanClick()
    {

        if (Taskinshop.instance.isShow() || GameShop.instance.isShow() || newTeaching.instance.isTeaching())
        {
            return false;
        }
        return true;
    }



    /// <summary>
    /// Raises an unlocked item straight to the top level for 80% of the combined per-step cost. For
    /// a locked item it either unlocks it or opens the shop.
    /// </summary>
    public void toUpItemAll(int i)
    {
        if (!isCanClick())
            return;
        if (!GameManager.isopeneditem[i])
        {
            // When gold is short of the unlock cost, the shop opens only if the cost is more than
            // 2400 above current gold; otherwise the click does nothing.
            if (GameManager.gold < openeditemgold[i])
            {
                if (openeditemgold[i] <= GameManager.gold + 2400)
                {

                }
                else
                {
                    GameShop.instance.toShow();
                }
            }
            else
            {
                toOpenItemup(i);
            }

        }
        else
        {
            // Stops when the level already points at the last entry of info, so info[level] stays
            // in range.
            if (GameManager.itemuprate[i] >= infos[i].info.Length - 1)
            {

                return;
            }


            Debug.Log("infos[i].gold===" + infos[i].gold);
            // Multiplying comes before the integer division. With gold 200 at level 3: 200 * 6 =
            // 1200, times 80 is 96000, divided by 100 is 960. This must match the amount
            // toUpItemSucAll deducts and the one Update shows.
            int needgold = (infos[i].gold * (9 - GameManager.itemuprate[i]) * 80 / 100);
            if (GameManager.gold < needgold)
            {

                return;
            }
            Debug.Log("toUpItemAll===" + 5);
            toUpItemSucAll(i);


        }
    }

    /// <summary>
    /// Single-step upgrade. It has the same unlock branch as toUpItemAll and returns without action
    /// when the item is at its last info entry or gold is below infos[i].gold.
    /// </summary>
    public void toUpItem(int i)
    {
        Debug.Log("toUpItem===" + 1);
        if (!isCanClick())
            return;
        Debug.Log("toUpItem===" + 2);
        if (!GameManager.isopeneditem[i])
        {
            if (GameManager.gold < openeditemgold[i])
            {
                if (openeditemgold[i] <= GameManager.gold + 2400)
                {

                }
                else
                {
                    GameShop.instance.toShow();
                }
            }
            else
            {
                toOpenItemup(i);
            }

        }
        else
        {
            Debug.Log("toUpItem===" + 3);
            if (GameManager.itemuprate[i] >= infos[i].info.Length - 1)
            {
                return;
            }

            int needgold = infos[i].gold;
            Debug.Log("needGold===" + needgold);
            if (GameManager.gold < infos[i].gold)
            {
                return;
            }
            Debug.Log("toUpItem===" + 5);
            toUpItemSuc(i);


        }
    }

    /// <summary>
    /// Deducts the unlock cost, shows the item's buttons and level label, and saves the unlocked
    /// flag as its bool string under "isopeneditem" + i.
    /// </summary>
    public void toOpenItemup(int i)
    {
        GameManager.gold -= openeditemgold[i];
        itemlocked[i].SetActive(false);
        itemlvnum[i].enabled = true;
        itemupb[i].SetActive(true);
        itemupbAll[i].SetActive(true);
        GameManager.isopeneditem[i] = true;
        PlayerPrefs.SetString("isopeneditem" + i, GameManager.isopeneditem[i].ToString());
    }

    /// <summary>
    /// Does not check gold itself; callers are expected to have checked it. The previous level is
    /// kept in addnum before being overwritten, so the achievement gets the number of levels
    /// actually gained: from level 3 it adds 6.
    /// </summary>
    public void toUpItemSucAll(int i)
    {
        GameManager.gold -= infos[i].gold * (9 - GameManager.itemuprate[i]) * 80 / 100;
        Debug.Log("infos[i].gold * (9 - GameManager.itemuprate[i])*80/100===" + infos[i].gold * (9 - GameManager.itemuprate[i]) * 80 / 100);
        PlayerPrefs.SetInt("gold", GameManager.gold);
        int addnum = GameManager.itemuprate[i];
        GameManager.itemuprate[i] = 9;
        if (GameManager.itemuprate[i] == 9)
        {
            itemupb[i].SetActive(false);
            itemupbAll[i].SetActive(false);
            itemupmax[i].SetActive(true);
        }
        Achievement2.addcondition(29, 9 - addnum, false);
        PlayerPrefs.SetInt("itemuprate" + i, GameManager.itemuprate[i]);

    }

    /// <summary>
    /// Deducts one step's cost, saves the new gold, then raises the level by one. Reaching 9 hides
    /// both upgrade buttons and shows the max marker, as init does.
    /// </summary>
    public void toUpItemSuc(int i)
    {
        GameManager.gold -= infos[i].gold;
        PlayerPrefs.SetInt("gold", GameManager.gold);
        GameManager.itemuprate[i]++;
        if (GameManager.itemuprate[i] == 9)
        {
            itemupb[i].SetActive(false);
            itemupbAll[i].SetActive(false);
            itemupmax[i].SetActive(true);
        }
        Achievement2.addcondition(29, 1, false);
        PlayerPrefs.SetInt("itemuprate" + i, GameManager.itemuprate[i]);
    }

    /// <summary>
    /// A new UniversalFormEffect is created on each show, which resets its transition state. If the
    /// GameReady panel is visible, leaveMark is set to 10 and GameReady is closed. When this
    /// panel's leave transition ends, Update sees the mark and asks RankSceneManager to reopen the
    /// last GameReady.
    /// </summary>
    public void toShow()
    {
        gameObject.SetActive(true);
        us_itemup = new UniversalFormEffect(gameObject);
        if (GameReady.instance != null && GameReady.instance.isShow())
        {
            us_itemup.leaveMark = 10;
            GameReady.instance.click_closeb(null);
        }
        init();
    }
    public bool isShow()
    {
        return gameObject.activeSelf;
    }

    /// <summary>
    /// Rewrites all labels every frame, so gold or level changes from anywhere show without
    /// explicit refresh calls.
    /// </summary>
    void Update()
    {
        for (int i = 0; i < ui_upinfo.Length; i++)
        {
            if (GameManager.isopeneditem[i])
            {
                ui_upinfo[i].text = infos[i].info[GameManager.itemuprate[i]];
                // The top level is 9, so next reaches 10 only there and shows the max-level text
                // instead of reading info past the last level.
                int next = GameManager.itemuprate[i] + 1;
                if (next < 10)
                    ui_upinfo_[i].text = "升级:" + infos[i].info[next];
                else
                    ui_upinfo_[i].text = "已达满级";

                itemlvnum[i].text = "" + (GameManager.itemuprate[i] + 1);

                upgold[i].text = "" + infos[i].gold;
                // Same bulk-cost formula as toUpItemAll, so the shown price matches the deduction;
                // at level 9 it shows 0.
                upgoldAll[i].text = "" + infos[i].gold * (9 - GameManager.itemuprate[i]) * 80 / 100;
            }
            else
            {
                ui_upinfo[i].text = "未开启";
                ui_upinfo_[i].text = openediteminfo;
                upgold[i].text = "" + openeditemgold[i];
                upgoldAll[i].text = "" + openeditemgold[i];
            }
        }

        goldnum.text = "" + GameManager.gold;

        // us_itemup is null until the first toShow. After the leave transition ends, the panel
        // hides itself, and a running tutorial step 22 is ended along with it.
        if (us_itemup != null)
        {
            us_itemup.update();
            if (us_itemup.isLeaveOver())
            {
                if (us_itemup.leaveMark == 10 && RankSceneManager.instance != null)
                {
                    RankSceneManager.instance.toShowLastGameReady();
                    us_itemup.leaveMark = 0;
                }
                gameObject.SetActive(false);
                if (newTeaching.instance.isTeaching(22))
                {
                    newTeaching.instance.destroyTeaching();
                }

            }
        }


        // Escape starts the leave transition unless the task shop or game shop is open on top.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Taskinshop.instance.isShow() || GameShop.instance.isShow())
            {
                return;
            }

            us_itemup.toLeave();


        }
    }
}
