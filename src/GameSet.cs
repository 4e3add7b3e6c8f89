/*
 * Settings popup with a volume slider, an effect switch and a customer-service button. Update
 * copies the slider value into GameManager.volume and AudioListener.volume every frame. That value
 * is saved to PlayerPrefs only when the popup is closed, by button or by Escape. The buttons and
 * Escape are ignored while the customer-service popup is open.
 */
using UnityEngine;

/// <summary>
/// 游戏设置界面
/// </summary>
[AddComponentMenu("MyGame/GameInterface/GameSet")]
public class GameSet : MonoBehaviour {
	public static GameSet instance;
	UniversalScale usSet;
	GameObject closeb;      //关闭提示窗口按钮
	UIScrollBar uisb;
	GameObject setb;
	GameObject csb;

	// Use this for initialization
	void Start () {
	    instance = this;
		closeb = transform.Find("close").gameObject;
		UIEventListener.Get(closeb).onClick = clickb;
		setb = transform.Find("setb").gameObject;
		UIEventListener.Get(setb).onClick = click_setb;
		csb = transform.Find("csb").gameObject;
		UIEventListener.Get(csb).onClick = click_csb;
		// The slider starts from the stored GameManager.volume, which is also applied to the
		// listener at once.
		uisb = transform.Find("soundset").GetComponent<UIScrollBar>();
		float ba = GameManager.volume;
		uisb.scrollValue = ba;
		AudioListener.volume = ba;
		gameObject.SetActive(false);
	}

	void click_setb(GameObject g){
		if(!isCanClick()){
			return;
		}
		GameManager.effSwitch = !GameManager.effSwitch;
		// Saved as the bool's string form, "True" or "False".
		PlayerPrefs.SetString("effSwitch",GameManager.effSwitch.ToString());
	}

	void click_csb(GameObject g){
		if(!isCanClick()){
			return;
		}
		CustomerService.instance.toShow();
	}

	bool isCanClick(){
		if(CustomerService.instance.isShow()){
			return false;
		}
		return true;
	}
	
	void clickb(GameObject g){
		if(!isCanClick()){
			return;
		}
		// usSet is null until the first toShow, so a close before then does nothing and saves
		// nothing.
		if(usSet!=null){
			usSet.toLeave();
			PlayerPrefs.SetFloat("volume",GameManager.volume);
		}
	}

	public bool isShow(){
		return gameObject.activeSelf;
	}

	public void toShow(){
		gameObject.SetActive(true);
		usSet = new UniversalScale(gameObject.transform,1.2f,0,1,1,5);
	}

	void Update () {
		if(usSet!=null){
			usSet.upDateScale();
			if(usSet.isLeaveOver()){
				gameObject.SetActive(false);
			}
		}
		AudioListener.volume = GameManager.volume = uisb.scrollValue;
		// Moves the toggle knob between two x positions to show the switch state.
		if(GameManager.effSwitch){
			setb.transform.localPosition = new Vector3(223.5596f,219.5095f,0);
		}
		else{
			setb.transform.localPosition = new Vector3(155.6689f,219.5095f,0);
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(!isCanClick()){
				return;
			}
			if(usSet!=null){
				usSet.toLeave();
				PlayerPrefs.SetFloat("volume",GameManager.volume);
			}
		}
	}
}
