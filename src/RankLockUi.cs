/*
 * Popup for a boss lock that runs for one day from GameManager.bosslockmills. toShow opens it only
 * while isOpenBossLock is false. The back button or Escape starts the leave effect, and fast open
 * pays item "008". tofastopen clears the lock start, saves it and leaves. Update shows the time
 * remaining.
 */
using UnityEngine;

public class RankLockUi : MonoBehaviour 
{
	public static RankLockUi instance;
	GameObject backb;
	GameObject fastopen;
	UILabel time;
	UniversalScale usSet;
	void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start () {
		backb = transform.Find("backb").gameObject;
		UIEventListener.Get(backb).onClick = click_backb;

		fastopen = transform.Find("fastopen").gameObject;
		UIEventListener.Get(fastopen).onClick = click_fastopen;
		
		time = transform.Find("time").GetComponent<UILabel>();
		gameObject.SetActive(false);
	}
	bool isCanClick()
	{
		if(ExitBox.instance != null && ExitBox.instance.isShow() )
			return false;
		return true;
		
	}
	public void click_backb(GameObject g)
	{
		if(!isCanClick()) return;

		usSet.toLeave();
	}
	public void click_fastopen(GameObject g)
	{
		if(!isCanClick()) return;

		ScriptForEgame.Instance.pay("008","","");
	}
	public void tofastopen()
	{
		Debug.Log("###############################");
		// A start of 0 makes passtime in Update far larger than a day. The value is stored as a
		// string under the same key.
		GameManager.bosslockmills = 0;
		PlayerPrefs.SetString("bosslockmills",GameManager.bosslockmills+"");
		usSet.toLeave();
	}
	public bool isShow()
	{
		return gameObject.activeSelf;
	}
	public void toShow()
	{
		if(GameManager.isOpenBossLock())
			return;
		gameObject.SetActive(true);
		usSet = new UniversalScale(gameObject.transform,1.2f,0,1,1,5);
	}
	// Update is called once per frame
	void Update () {
		if(usSet != null)
		{
			usSet.upDateScale();
			if(usSet.isLeaveOver())
			{
				gameObject.SetActive(false);
			}
			if(Input.GetKeyUp(KeyCode.Escape))
			{
				click_backb(null);
			}
		}

		// Milliseconds since the Unix epoch, taken from the local clock. lefttime is what remains
		// of 86,400,000 ms, one day, after the lock started.
		double nowmills = (System.DateTime.Now.Subtract(new System.DateTime(1970,1,1))).TotalMilliseconds;
		double passtime =nowmills - GameManager.bosslockmills;
		double lefttime = 86400000d-passtime;
		
		// For lefttime 5,400,000 ms, the hours are (int)1.5 % 24 = 1 and the minutes are 90 % 60 =
		// 30, so the label shows 1:30 with no zero padding.
		time.text = "剩余时间:"+(int)(lefttime/1000d/60d/60d)%24+":"+(int)(lefttime/1000d/60d)%60;
	}
}
