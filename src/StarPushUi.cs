/*
 * Offer popup. toShow activates it and creates a UniversalFormEffect, and both buttons start its
 * leave animation, the buy button first requesting xx_libao2 as a registration. Update waits for
 * the leave to finish, then shows StarsFunction and hides the popup. If GameReady was open at show
 * time, it is closed, and leaveMark 10 reopens the last GameReady afterwards.
 */
using UnityEngine;

public class StarPushUi : MonoBehaviour {

	public static StarPushUi instance;

	GameObject buyb;
	GameObject closeb;

	UniversalFormEffect ufe;

	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {


		gameObject.SetActive (false);

		buyb = transform.Find("buyb").gameObject;
		UIEventListener.Get(buyb).onClick = click_buyb;
		
		
		closeb = transform.Find("closeb").gameObject;
		UIEventListener.Get(closeb).onClick = click_closeb;
	}

	void click_buyb(GameObject g){
		ScriptForEgame.Instance.pay (ScriptForEgame.xx_libao2, "", "", true);
		ufe.toLeave ();
	}

	void click_closeb(GameObject g){
		ufe.toLeave ();
	}

	public void toShow(){
		gameObject.SetActive (true);
		// A fresh effect is made on each show; Update does nothing until one exists.
		ufe = new UniversalFormEffect (gameObject);
		if (GameReady.instance.isShow ()) {
			ufe.leaveMark = 10;
			GameReady.instance.click_closeb(null);
        }
	}
	
	public bool isShow(){
		return gameObject.activeSelf;
	}
	// Update is called once per frame
	void Update () {
		if (ufe != null) {
			ufe.update();
			if(ufe.isLeaveOver()){
				// The mark is cleared after use so the reopen happens only once per show.
				if(ufe.leaveMark==10){
					RankSceneManager.instance.toShowLastGameReady();
					ufe.leaveMark = 0;
				}
				StarsFunction.instance.toShow();
				gameObject.SetActive(false);
			}
		}
	}
}
