/*
 * Runs an exit confirmation dialog. toShow activates it and builds a UniversalFormEffect, Update
 * drives that effect and hides the dialog once its leave finishes, and both buttons start the
 * leave.
 */
using UnityEngine;

[AddComponentMenu("MyGame/GameUi/ExitBox")]
public class ExitBox : MonoBehaviour {
	public static ExitBox instance;
	GameObject yesb;
	GameObject nob;
	UniversalFormEffect ufe;
	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {
		yesb = transform.Find("yesb").gameObject;
		UIEventListener.Get(yesb).onClick = click_yesb;
		nob = transform.Find("nob").gameObject;
		UIEventListener.Get(nob).onClick = click_nob;


		gameObject.SetActive(false);
	}


	public void click_yesb(GameObject g){

		// On Android the exit goes through ScriptForEgame's pay call with "exit"; on other
		// platforms the code logs quit analytics and calls Application.Quit.
		if(RuntimePlatform.Android == Application.platform){
		ScriptForEgame.Instance.pay("exit","","");
		}else{
			ScriptForPushSDK.Instance.wakeup();
			GameManager.addTD_StartGameQuit("正常退出");
			GameManager.addTD_EndGameInQuit();
			Application.Quit();
		}
		// ufe is created only in toShow, so both buttons depend on toShow having run first.
		ufe.toLeave();
	}

	public void click_nob(GameObject g){
		ufe.toLeave();
	}

	public void toShow(){
		gameObject.SetActive(true);
		ufe = new UniversalFormEffect(gameObject,0 ,new Vector3(0,1032,0),new Vector3(0,0,0));
	}

	public bool isShow(){
		return gameObject.activeSelf;
	}

	// Update is called once per frame
	void Update () {
		if(ufe!=null){
			ufe.update();
			if(ufe.isLeaveOver()){
				gameObject.SetActive(false);
			}
		}
	}
}
