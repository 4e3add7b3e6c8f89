/*
 * Drives remote-control selection of one screen's buttons when GameManager.isSmartTV is set; every
 * entry point returns at once otherwise. Update pulses the selected button's scale around its
 * stored original, restores the others, and moves the selection with the left and right arrows,
 * wrapping and skipping inactive buttons. OnGUI turns a confirm key into toEnterResult, which maps
 * type, s_type and select to a click handler on a panel singleton. It then blocks further confirms
 * for 0.5 seconds through timedelay, which Update counts down. setButtons swaps in a new button
 * set at runtime.
 */
using UnityEngine;

public class Stv_buttonSelect : MonoBehaviour {
    /// <summary>
    /// Parallel to lastScale. The array order sets the select indices, the left/right order and the
    /// meaning of each index in toEnterResult.
    /// </summary>
    public GameObject[] button;
    /// <summary>
    /// Original scales captured when the buttons are set, so the pulse multiplies a fixed base
    /// instead of compounding.
    /// </summary>
    private Vector3[] lastScale;

    private int select;
    /// <summary>
    /// Shared by all buttons and kept when the selection changes, so a newly selected button starts
    /// mid-pulse.
    /// </summary>
    private float scaleCoefficient;
    /// <summary>
    /// Pulse direction: 0 grows, 1 shrinks.
    /// </summary>
    private int st;

    /// <summary>
    /// Chooses which panel's handlers toEnterResult calls.
    /// </summary>
    public Types type;
    /// <summary>
    /// Sub-layout used only for fastModeWin; the one-argument setButtons resets it to 0.
    /// </summary>
    private int s_type;

    /// <summary>
    /// Uses the buttons assigned in the Inspector; scaleCoefficient starts at 1, so the first pulse
    /// begins at the original size.
    /// </summary>
    void Start() {
        if (!GameManager.isSmartTV) {
            return;
        }
        lastScale = new Vector3[button.Length];
        for (int i = 0; i < button.Length; i++) {
            lastScale[i] = button[i].transform.localScale;
        }
        scaleCoefficient = 1.0f;
    }

    public void setButtons(GameObject[] g) {
        if (!GameManager.isSmartTV) {
            return;
        }
        button = g;
        select = 0;
        s_type = 0;
        // A null set leaves button null, which makes Update skip the pulse and arrow handling;
        // select and s_type are already reset by this point.
        if (g == null) return;
        lastScale = new Vector3[button.Length];
        for (int i = 0; i < button.Length; i++) {
            lastScale[i] = button[i].transform.localScale;
        }
        scaleCoefficient = 1.0f;
    }
    public void setButtons(GameObject[] g, int s_type) {
        if (!GameManager.isSmartTV) {
            return;
        }
        // Unlike the one-argument overload, this takes s_type from the caller.
        this.s_type = s_type;
        button = g;
        select = 0;
        if (g == null) return;
        lastScale = new Vector3[button.Length];
        for (int i = 0; i < button.Length; i++) {
            lastScale[i] = button[i].transform.localScale;
        }
        scaleCoefficient = 1.0f;
    }

    /// <summary>
    /// No wrapping or inactive check happens here; those run only on the next arrow press.
    /// </summary>
    public void setSelect(int id) {
        select = id;
    }
    void OnGUI() {
        if (!GameManager.isSmartTV) {
            return;
        }
        // OnGUI can run several times per frame, and timedelay keeps one key press from confirming
        // more than once.
        if (timedelay > 0) return;
        if (Input.anyKeyDown) {
            Event e = Event.current;
            // Key names are compared as text. "Return" matches KeyCode.Return, and "10" matches
            // key code 10, which has no KeyCode name, so its ToString gives the digits.
            if (isSmartTV_Key("10", e) || isSmartTV_Key("Return", e)) {
                toEnterResult();
                // Blocks confirms for half a second while Update counts the delay down.
                timedelay = 0.5f;
            }
        }
    }
    private bool isSmartTV_Key(string key, Event e) {
        if (e.keyCode.ToString().CompareTo(key) == 0) {
            return true;
        }
        return false;
    }
    private void toEnterResult() {
        // Each case calls a handler on that panel's static instance with a null sender. A select
        // value without a case does nothing, for example gamepause with select 2.
        switch (type) {
            case Types.gamepause:
                switch (select) {
                    case 0:
                        GamePause.instance.clickbackgameb(null); ;
                        break;
                    case 1:
                        GamePause.instance.clickagainb(null); ;
                        break;
                    case 2:
                        break;
                }
                break;
            case Types.itemshop:
                switch (select) {
                    case 0:
                        ItemShop.instance.click_buyb(null);
                        break;
                }
                break;
            case Types.registration:
                switch (select) {
                    case 0:
                        Registration.instance.onClick_receiveb(null);
                        break;
                }
                break;
            case Types.mainmenu:
                switch (select) {
                    case 0:
                        Mainmenu.instance.click_rankgamemodeb(null);
                        break;
                    case 1:
                        Mainmenu.instance.click_aboutb(null);
                        break;
                    case 2:
                        Mainmenu.instance.click_setb(null);
                        break;
                }
                break;
            case Types.exitbox:
                switch (select) {
                    case 0:
                        ExitBox.instance.click_nob(null);
                        break;
                    case 1:
                        ExitBox.instance.click_yesb(null);
                        break;
                }
                break;
            case Types.gameready:
                switch (select) {
                    case 0:
                        GameReady.instance.click_yesb(null);
                        break;
                    default:
                        // Indices after the confirm button map to ready items shifted by one:
                        // select 3 calls toSetGameReadyItem(2).
                        GameReady.instance.toSetGameReadyItem(select - 1);
                        break;
                }
                break;
            case Types.gameshop:
                switch (select) {
                    case 0:
                        GameShop.instance.clickaddgoldb1(null);
                        break;
                    case 1:
                        GameShop.instance.clickaddgoldb2(null);
                        break;
                    case 2:
                        GameShop.instance.clickaddgoldb3(null);
                        break;
                }
                break;
            case Types.taskinshop:
                switch (select) {
                    case 0:
                        Taskinshop.instance.toClickYesb();
                        break;
                }
                break;
            case Types.rankscenemanager:
                switch (select) {
                    case 0:
                        RankSceneManager.instance.toEnterGame_stv();
                        break;
                    case 1:
                        RankSceneManager.instance.click_starsb(null);
                        break;
                    case 2:
                        RankSceneManager.instance.click_itemshopb(null);
                        break;
                    case 3:
                        RankSceneManager.instance.clickitemupb(null);
                        break;
                    case 4:
                        RankSceneManager.instance.click_huodongb(null);
                        break;
                    case 5:
                        RankSceneManager.instance.click_libaob0(null);
                        break;
                    case 6:
                        RankSceneManager.instance.click_nextb(null);
                        break;
                    case 7:
                        RankSceneManager.instance.click_welfareb(null);
                        break;
                    case 8:
                        RankSceneManager.instance.clickshopb(null);
                        break;
                }
                break;
            case Types.winpushui:
                switch (select) {
                    case 0:
                        WinPushUi.instance.clickWinPushOk(null);
                        break;
                }
                break;
            case Types.starfunction:
                switch (select) {
                    case 0:
                        StarsFunction.instance.click_yesb(null);
                        break;
                }
                break;
            case Types.starfunctiontips:
                switch (select) {
                    case 0:
                        StarsFunctionTips.instance.click_yesb(null);
                        break;
                }
                break;
            case Types.pushui:
                switch (select) {
                    case 0:
                        PushUi.instance.click_buyb(null);
                        break;
                }
                break;
            case Types.itemup:
                switch (select) {
                    case 0:
                        Itemup.instance.click_itemupb1(null);
                        break;
                    case 1:
                        Itemup.instance.click_itemupallb1(null);
                        break;
                    case 2:
                        Itemup.instance.click_itemupb2(null);
                        break;
                    case 3:
                        Itemup.instance.click_itemupallb2(null);
                        break;
                    case 4:
                        Itemup.instance.click_itemupb0(null);
                        break;
                    case 5:
                        Itemup.instance.click_itemupallb0(null);
                        break;
                    case 6:
                        Itemup.instance.click_itemupb3(null);
                        break;
                    case 7:
                        Itemup.instance.click_itemupallb3(null);
                        break;
                }
                break;
            case Types.huodong:
                // select is ignored here, so any confirm runs huodongbuy.
                RankSceneManager.instance.huodongbuy();
                break;
            case Types.ranklockui:
                switch (select) {
                    case 0:
                        RankLockUi.instance.click_fastopen(null);
                        break;
                    case 1:
                        RankLockUi.instance.click_backb(null);
                        break;
                }
                break;
            case Types.gamingbuy:
                switch (select) {
                    case 0:
                        GameUi.instance.click_buy(null);
                        break;
                }
                break;
            case Types.loseInterface:
                switch (select) {
                    case 0:
                        loseInterface.instance.ClickAgainB(null);
                        break;
                    case 1:
                        loseInterface.instance.itemupb_click(null);
                        break;
                }
                break;
            case Types.gamingguide:
                switch (select) {
                    case 0:
                        GameUi.instance.click_updateall(null);
                        break;
                    case 1:
                        GameUi.instance.click_update(null);
                        break;
                }
                break;
            case Types.winInterface:
                switch (select) {
                    case 0:
                        WinInterface.instance.clickNext(null);
                        break;
                    case 1:
                        WinInterface.instance.clickAgain(null);
                        break;
                }
                break;

            case Types.fastModeWin:
                // s_type chooses the layout: 0 has only start, 1 has again at index 0 and next at
                // index 1, and 2 has only next.
                switch (s_type) {
                    case 0:
                        switch (select) {
                            case 0:
                                FastModeWin.instance.click_startb(null);
                                break;
                        }
                        break;
                    case 1:
                        switch (select) {
                            case 0:
                                FastModeWin.instance.click_againturnb(null);
                                break;
                            case 1:
                                FastModeWin.instance.click_nextb(null);
                                break;
                        }
                        break;
                    case 2:
                        switch (select) {
                            case 0:
                                FastModeWin.instance.click_nextb(null);
                                break;
                        }
                        break;
                }

                break;
        }
    }

    void Update() {
        if (!GameManager.isSmartTV) {
            return;
        }

        // The countdown runs even when button is null, so the confirm lockout ends whatever button
        // set is loaded.
        if (timedelay > 0) {
            timedelay -= Time.deltaTime;
        }
        if (button != null) {
            for (int i = 0; i < button.Length; i++) {
                if (i == select) {
                    // The coefficient moves at 0.5 per second between 0.8 and 1.2. From 1.0 it
                    // reaches 1.2 after 0.4 s and falls to 0.8 over 0.8 s; after that, each full
                    // swing takes 1.6 s.
                    switch (st) {
                        case 0:
                            scaleCoefficient += 0.5f * Time.deltaTime;
                            if (scaleCoefficient > 1.2f) {
                                scaleCoefficient = 1.2f;
                                st = 1;
                            }
                            break;
                        case 1:
                            scaleCoefficient -= 0.5f * Time.deltaTime;
                            if (scaleCoefficient < 0.8f) {
                                scaleCoefficient = 0.8f;
                                st = 0;
                            }
                            break;
                    }
                    // The scale is recomputed from lastScale every frame, so the pulse does not
                    // drift.
                    button[i].transform.localScale = lastScale[i] * scaleCoefficient;
                } else {
                    button[i].transform.localScale = lastScale[i];
                    // On the main scene, button 0 is hidden at zero scale whenever it is not
                    // selected.
                    if(type==Types.rankscenemanager && i == 0) {
                        button[i].transform.localScale = Vector3.zero;
                    }
                }
            }


            // With 4 buttons, select 0 plus Left gives 3; if button 3 is inactive, checkCanSelect
            // moves on to 2.
            if (Input.GetKeyUp(KeyCode.LeftArrow)) {
                select--;
                if (select < 0) {
                    select = button.Length - 1;
                }
                checkCanSelect(true);
            } else if (Input.GetKeyUp(KeyCode.RightArrow)) {
                select++;
                if (select > button.Length - 1) {
                    select = 0;
                }
                checkCanSelect(false);
            }
        }
    }
    /// <summary>
    /// Keeps stepping in the given direction (true for left) with wrap-around until an active
    /// button is found. At least one button in the set must be active, or the loop does not end.
    /// </summary>
    private void checkCanSelect(bool isb) {
        while (!button[select].activeSelf) {
            if (isb) {
                select--;
                if (select < 0) {
                    select = button.Length - 1;
                }
            } else {
                select++;
                if (select > button.Length - 1) {
                    select = 0;
                }
            }
        }
    }

    /// <summary>
    /// Each value names the screen whose handlers toEnterResult invokes.
    /// </summary>
    public enum Types : int {
        gamepause = 0, //游戏暂停界面
        itemshop = 1, //道具商店
        registration = 2, //签到界面
        mainmenu = 3, //主菜单
        exitbox = 4, //退出对话框
        gameready = 5, //游戏开始准备
        gameshop = 6, //商店
        taskinshop = 7, //任务
        rankscenemanager = 8, //主场景
        winpushui = 9, // "赠送强力皮肤" 胜利弹出
        starfunction = 10, //星级功能界面
        starfunctiontips = 11, //星级提示界面
        pushui = 12, // "赠送强力皮肤" 体验结束弹出
        itemup = 13, //道具强化
        huodong = 14, //活动
        ranklockui = 15, //主界面锁定道具的界面
        gamingbuy = 16, //游戏中的强化
        loseInterface = 17, //再试一次界面
        gamingguide = 18, //游戏中的
        winInterface = 19, //胜利界面
        fastModeWin = 20, //胜利界面 快速模式
    }
    /// <summary>
    /// Seconds left before another confirm is accepted; 0 or less means confirms are allowed.
    /// </summary>
    private float timedelay;
}
