/*
 * Pause menu panel: hidden at Start, shown by toShow with an entry animation, and hidden again by
 * Update once the leave animation ends. Its buttons resume play, restart the level, leave to the
 * level-select scene, open the shop or customer service, and toggle effects, each ignored while
 * another overlay is open. A scroll bar sets the global volume every frame, and the leaving paths
 * save it to PlayerPrefs.
 */
using UnityEngine;

[AddComponentMenu("MyGame/GameInterface/GamePause")]
public class GamePause : MonoBehaviour 
{
	private		UniversalFormEffect ufe			= null;

	public static GamePause instance;
	private			GameObject			tips		= null;

	private			GameObject		backgameb;
	private			GameObject		againb;
	private			GameObject		backrankb;
	private			GameObject		itemshopb;
	private			GameObject		setb;
	private			GameObject		csb;

	private			UIScrollBar		uisb;
	
	public Transform trans_tiliFx = null;
	   
	// Use this for initialization
	void Start () 
	{
		// Registers itself and hides at once, so the panel starts closed until toShow is called.
		instance = this;
		gameObject.SetActive(false);
		tips					= transform.Find("tips").gameObject;
		backgameb				= transform.Find("backgameb").gameObject;
		UIEventListener.Get(backgameb).onClick		= this.clickbackgameb;

		againb					= transform.Find("again").gameObject;
		UIEventListener.Get(againb).onClick			= this.clickagainb;

		backrankb				= transform.Find("backrankb").gameObject;
		UIEventListener.Get(backrankb).onClick		= this.clickbackrankb;

		itemshopb				= transform.Find("itemshopb").gameObject;
		UIEventListener.Get(itemshopb).onClick		= this.click_itemshopb;

		setb				= transform.Find("setb").gameObject;
		UIEventListener.Get(setb).onClick		= this.click_setb;
		csb				= transform.Find("csb").gameObject;
		UIEventListener.Get(csb).onClick		= this.click_csb;

		uisb					= transform.Find("Scroll Bar").GetComponent<UIScrollBar>();

		// Restores the saved volume to the scroll bar. Update then copies the bar back to
		// GameManager.volume and AudioListener every frame.
		float	f		= GameManager.volume;
		uisb.scrollValue = f;
		AudioListener.volume = f;
	}

	bool		isCanClick()
	{
		// Clicks are ignored while the task shop, the shop or customer service is open.
		if (Taskinshop.instance.isShow()
			|| GameShop.instance.isShow()
			|| CustomerService.instance.isShow())
			return false;
		return true;
	}

	private void click_setb(GameObject g)
	{
		if (!isCanClick())
			return;
		{
			// Toggles effects, applies the new state to the scene and stores it as text. Update
			// moves setb to mirror the new state.
			GameManager.effSwitch	= !GameManager.effSwitch;
			Sence.instance.setIcePerformanceSwitch(GameManager.effSwitch);
			PlayerPrefs.SetString("effSwitch", GameManager.effSwitch.ToString());
		}
	}


	private void click_csb(GameObject g)
	{
		if (!isCanClick())
			return;
		{
			CustomerService.instance.toShow();
		}
	}



	public void click_itemshopb(GameObject g)
	{
		if (!isCanClick())
			return;
			GameShop.instance.toShow();
	}

	public void clickbackgameb(GameObject g)
	{
		if (!isCanClick())
			return;
		// ufe is null until toShow runs, so resuming before the panel was ever shown only saves
		// the volume.
		if (ufe != null && !GameShop.instance.isShow())
		{
			tips.SetActive(false);
			ufe.toLeave();
		}

        PlayerPrefs.SetFloat("volume", GameManager.volume);
	}

	public void clickagainb(GameObject g)
	{
		if (!isCanClick())
			return;
		if (!GameShop.instance.isShow())
		{
            RankSceneManager.isAgainGO = true;
            // Marks a restart. A loss is counted only after more than 10 shots.
            if (GameManager.instance.shootnum > 10)
            {
                GameManager.updateLoseGameNum();
            }
            GameManager.addFailRankNum(RankData.rank);
			Loading.resNGUI_StaticUse();
			Loading.instance.toShow();
			Application.LoadLevelAsync("newSelecthurdles");
            GameManager.addExhaustion_num();
            GameManager.addTDGAMission("pauseagain");
            GameManager.clearancenum++;
		}
        PlayerPrefs.SetFloat("volume", GameManager.volume);
	}

    public void toPauseAgain()
    {
        // Restart without a click: isAgainGO makes this run only once, and unlike clickagainb it
        // skips the overlay checks and the loss count.
        if (RankSceneManager.isAgainGO)
            return;
        RankSceneManager.isAgainGO = true;
        Loading.resNGUI_StaticUse();
        Loading.instance.toShow();
        Application.LoadLevelAsync("newSelecthurdles");
        GameManager.addExhaustion_num();
        GameManager.addTDGAMission("pauseagain");
        PlayerPrefs.SetFloat("volume", GameManager.volume);
        GameManager.clearancenum++;
        GameManager.addFailRankNum(RankData.rank);
    }

	public void clickbackrankb(GameObject g)
	{
		if (!isCanClick())
			return;
        // Leaves to the same scene as a restart, but without setting isAgainGO.
        if (GameManager.instance.shootnum > 10)
        {
            GameManager.updateLoseGameNum();
        }
		Loading.resNGUI_StaticUse();
		Loading.instance.toShow();
        Application.LoadLevelAsync("newSelecthurdles");
        GameManager.addTDGAMission("pausebackrs");
        GameManager.clearancenum++;
        GameManager.addFailRankNum(RankData.rank);
        PlayerPrefs.SetFloat("volume", GameManager.volume);
	}

	private void toNoFuHuo(int leaveid)
	{
	}

	public bool isPause()
	{
		return gameObject.active;
	}

	public void toShow()
	{
		tips.SetActive(false);
		// A new entry animation is created on each show.
		ufe = new UniversalFormEffect(gameObject, 0, new Vector3(0, 1032, 0), new Vector3(0, 0, 0));
		gameObject.SetActive(true);
	}

	public void toPauseClose()
	{
		tips.SetActive(false);
		gameObject.SetActive(false);
	}

	public void toPauseLeave()//离开
	{
		// Leaves only after the entry animation has finished and while the panel is active.
		if (ufe != null && ufe.isEnterOver() && gameObject.activeSelf)
		{
		    ufe.toLeave();
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if (ufe != null)
		{
			ufe.update();
			if (ufe.isEnterOver())
			{
				// Tips appear once the entry animation is over, except in master ranks and time
				// mode.
				if (RankData.isMasterRank())
                {
                    tips.SetActive(false);
                }
                else if (RankData.instance.gamemode == RankData.GameMode.TimeMode)
                {
                    tips.SetActive(false);
                }
                else
				    tips.SetActive(true);
			}
			
			if (ufe.isLeaveOver())
			{
				gameObject.SetActive(false);
			}
		}
		// Volume follows the scroll bar every frame while this object is active.
		AudioListener.volume = GameManager.volume = uisb.scrollValue;

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// A blocked click returns from Update here, which skips the setb positioning for that
			// frame.
			if (!isCanClick())
				return;
			if (ufe != null)
			{
				tips.SetActive(false);
				ufe.toLeave();
			}
            
        	PlayerPrefs.SetFloat("volume", GameManager.volume);
		}
		// setb's x position shows the switch state: about 190 when on and 112 when off.
		if (GameManager.effSwitch)
		{
			setb.transform.localPosition = new Vector3(190.1484f, 64.72515f, 0);
		}
		else
		{
			setb.transform.localPosition = new Vector3(112.3828f, 64.72515f, 0);
		}
	}
}
