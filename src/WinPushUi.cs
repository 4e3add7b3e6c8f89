/*
 * Shows one of seven gift panels and plays an open and close effect. When the effect has finished
 * leaving after the buy button was pressed, it grants the chosen panel's reward or starts a
 * payment. The close button and Escape leave without a reward.
 */
using UnityEngine;

public class WinPushUi : MonoBehaviour {

	public static WinPushUi instance;

	GameObject winPushUi;
	GameObject winPushOk;
	GameObject winPushClose;
	
	
	UniversalFormEffect ufe_winPushUi;
	
	/// <summary>
	/// Seven child panels named libao0 to libao6; only the one for the current id is shown.
	/// </summary>
	GameObject[] libaopanel;
	/// <summary>
	/// Panel index chosen by the last toShow; Update reads it to pick the reward.
	/// </summary>
	int id;

	/// <summary>
	/// The instance is set in Awake so other scripts can call toShow before Start runs.
	/// </summary>
	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		winPushUi = gameObject;
		winPushOk = transform.Find("buyb").gameObject;
		UIEventListener.Get(winPushOk).onClick = clickWinPushOk;
		winPushClose = transform.Find("closeb").gameObject;
		UIEventListener.Get(winPushClose).onClick = clickWinPushClose;
		// The panels are hidden here, and toShow activates only the one needed.
		libaopanel = new GameObject[7];
		for(int i=0; i<libaopanel.Length; i++)
		{
			libaopanel[i] = transform.Find("libao"+i).gameObject;
			libaopanel[i].SetActive(false);
		}
		winPushUi.SetActive(false);
	}

	bool isCanClick()
	{
		// Clicks are blocked while the exit box is showing.
		if (ExitBox.instance != null && ExitBox.instance.isShow()) {
			return false;
		}
		return true;
	}
	
	public void toShow(int id)
	{
		// Panel 6 isn't shown at all when Mainmenu.isNolibao2Pay() is true.
		if (id == 6 && Mainmenu.isNolibao2Pay()) {
			return;
		}

		for (int i = 0; i < libaopanel.Length; i++) {
			libaopanel[i].SetActive(false);
		}
		// A new effect is created on each show, so a second call restarts the animation. The id
		// must be 0 to 6 to index the panel array.
		this.id = id;
		ufe_winPushUi = new UniversalFormEffect(gameObject);
		winPushUi.SetActive(true);
		libaopanel[id].SetActive(true);
	}
	
	public bool isShow()
	{
		return gameObject.activeSelf;
	}
	
	void Update()
	{
		// A null effect means the window isn't open or has finished, so Update does nothing.
		if (ufe_winPushUi != null) {
			ufe_winPushUi.update();
			if (ufe_winPushUi.isLeaveOver()) {
				// leaveMark is set to 1 only by the buy button, so closing leaves without a
				// reward.
				if(ufe_winPushUi.leaveMark == 1)
				{
					switch(id)
					{
					// Ids 0 and 3 give 100 gold and 2 strength, save strength, mark the current
					// gift tier as bought and hide the new-gift marker.
					case 0:
					case 3:
						GameManager.addGold(100);
						GameManager.strength+=2;
						if(RankSceneManager.instance!=null) RankSceneManager.instance.addNotice(new string[]{"金币","体力"},new string[]{"+100","+2"},Vector3.zero);
						PlayerPrefs.SetInt("strength",GameManager.strength);
						
						GameManager.isBuyed_libao[GameManager.push_libaoRate] = true;
						PlayerPrefs.SetString("isBuyed_libao"+GameManager.push_libaoRate,GameManager.isBuyed_libao[GameManager.push_libaoRate].ToString());
						//更新RankSceneManage页面的新礼包. 
						if(RankSceneManager.instance!=null)
						{
							RankSceneManager.instance.setNewLibaobShow(false);
						}
						break;
					// Ids 1 and 4 give 300 gold and 1 strength, with the same bought-tier
					// bookkeeping.
					case 1:
					case 4:
						GameManager.addGold(300);
						GameManager.strength+=1;
						PlayerPrefs.SetInt("strength",GameManager.strength);
						if(RankSceneManager.instance!=null) RankSceneManager.instance.addNotice(new string[]{"金币","体力"},new string[]{"+300","+1"},Vector3.zero);
						
						GameManager.isBuyed_libao[GameManager.push_libaoRate] = true;
						PlayerPrefs.SetString("isBuyed_libao"+GameManager.push_libaoRate,GameManager.isBuyed_libao[GameManager.push_libaoRate].ToString());
						//更新RankSceneManage页面的新礼包. 
						if(RankSceneManager.instance!=null)
						{
							RankSceneManager.instance.setNewLibaobShow(false);
						}
						break;
					// Ids 2, 5 and 6 grant nothing here; they only start a payment with their
					// product code.
					case 2:
						ScriptForEgame.Instance.pay("spc_18",string.Empty,string.Empty);
						break;
					case 5:
						ScriptForEgame.Instance.pay("spc_19",string.Empty,string.Empty);
						break;
					case 6:
						ScriptForEgame.Instance.pay("spc_20",string.Empty,string.Empty);
						break;
					}
				}
				// Hiding the window and clearing the effect ends the cycle until the next toShow.
				winPushUi.SetActive(false);
				ufe_winPushUi = null;
			}
			
			// Escape acts like the close button while the window is open.
			if (Input.GetKeyUp (KeyCode.Escape)) {
				clickWinPushClose(null);
			}
		}
	}
	
	
	public void clickWinPushOk(GameObject g)
	{
		if (!isCanClick())
		{
			return;
		}
		// Marks the leave as a purchase before starting the leave effect, so Update grants the
		// reward.
		ufe_winPushUi.leaveMark = 1;
		ufe_winPushUi.toLeave();
	}

	public void clickWinPushClose(GameObject g)
	{
		if (!isCanClick())
		{
			return;
		}
		ufe_winPushUi.toLeave();
	}

}
