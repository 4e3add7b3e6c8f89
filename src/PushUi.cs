/*
 * Popup offering a purchase. Start caches the child objects, hooks up both buttons and hides the
 * popup. toShow picks an offer id and starts a UniversalScale effect, which Update advances until
 * the leave finishes and the popup hides. Clicks do nothing while ExitBox is showing.
 */
using UnityEngine;

public class PushUi : MonoBehaviour 
{
	public static PushUi instance;
	GameObject[] icon;
	GameObject[] text;
	GameObject buyb;
	GameObject closeb;
	UILabel pushname;
	UniversalScale usSet;
	int id = 0;
	void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start () {
		// There are only two icon and text slots, so toShow with id 2 or 3 leaves every icon and
		// text hidden.
		icon = new GameObject[2];
		text = new GameObject[2];
		for(int i = 0; i < icon.Length;i++)
		{
			icon[i] = transform.Find("icon"+i).gameObject;
			text[i] = transform.Find("text"+i).gameObject;
		}
		buyb = transform.Find("buyb").gameObject;
		UIEventListener.Get(buyb).onClick = click_buyb;
		
		closeb = transform.Find("closeb").gameObject;
		UIEventListener.Get(closeb).onClick = click_closeb;
		
		pushname = transform.Find("name").GetComponent<UILabel>();
		gameObject.SetActive(false);
	}
	bool isCanClick()
	{
		if(ExitBox.instance != null && ExitBox.instance.isShow() )
			return false;
		return true;
		
	}
	public void click_buyb(GameObject g)
	{
		if(!isCanClick()) return;
		// Ids 0 and 1 pay and then start the leave effect. Ids 2 and 3 only pay, so the popup
		// stays open until it is closed.
		switch(id)
		{
		case 0:{
				ScriptForEgame.Instance.pay("006","","");
				usSet.toLeave();
			}break;
		case 1:{
				ScriptForEgame.Instance.pay("007","","");
				usSet.toLeave();
			}break;
		case 2:{
				ScriptForEgame.Instance.pay("spc_14","","");
			}break;
		case 3:{
				ScriptForEgame.Instance.pay("spc_15","","");
			}break;
		}
	}
	public void click_closeb(GameObject g)
	{
		if(!isCanClick()) return;
		// For ids 2 and 3, closing first opens fuhuoInterface with ScriptForEgame.fuhuoid, and
		// only then does the popup leave.
		switch(id)
		{
		case 2:
		case 3:{
				fuhuoInterface.instance.toShow(ScriptForEgame.fuhuoid);
			}break;
		}
		usSet.toLeave();
	}
	public bool isShow()
	{
		return gameObject.activeSelf;
	}
	/// <summary>
	/// Shows offer showid (0 or 1 here): its icon and text only, entering with the same scale effect
	/// that click_buyb and click_closeb leave with.
	/// </summary>
	public void toShow(int showid)
	{
		id = showid;
		gameObject.SetActive(true);
		for(int i = 0; i < icon.Length;i++)
		{
			icon[i].SetActive(i == id);
			text[i].SetActive(i == id);
		}
		usSet = new UniversalScale(gameObject.transform,1.2f,0,1,1,5);
	}
	// Update is called once per frame
	void Update () {
		// usSet is null until the first toShow, so nothing here runs before then. Escape acts the
		// same as the close button.
		if(usSet != null)
		{
			usSet.upDateScale();
			if(usSet.isLeaveOver())
			{
				gameObject.SetActive(false);
			}
			if(Input.GetKeyUp(KeyCode.Escape))
			{
				click_closeb(null);
			}
		}
	}
}
