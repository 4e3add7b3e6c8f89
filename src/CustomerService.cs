/*
 * Contact-service popup. toShow creates a fresh form effect and activates the object, and the
 * close button starts the leave effect. Update hides the object once that effect finishes. The
 * call button hands off to ScriptForEgame.dial.
 */
using UnityEngine;

/// <summary>
/// 联系客服页面
/// </summary>
public class CustomerService : MonoBehaviour {
	public static CustomerService instance;
	UniversalFormEffect ufe;
	GameObject callb;
	GameObject closeb;

	void Awake() {
        instance = this;
    }
	
	// Use this for initialization
	void Start () {
		callb = transform.Find("callb").gameObject;
		UIEventListener.Get(callb).onClick = click_callb;
		closeb = transform.Find("closeb").gameObject;
		UIEventListener.Get(closeb).onClick = click_closeb;
		gameObject.SetActive(false);
	}
	
	void click_callb(GameObject g){
		ScriptForEgame.Instance.dial();
	}
	
	void click_closeb(GameObject g){
		ufe.toLeave();
	}
	
	public void toShow(){
		ufe = new UniversalFormEffect(gameObject);
		gameObject.SetActive(true);
	}
	
	public bool isShow(){
		return gameObject.activeSelf;
	}
	
	// Update is called once per frame
	void Update () {
		// ufe is null until the first toShow, so nothing runs before then.
		if(ufe!=null){
			ufe.update();
			if(ufe.isLeaveOver()){
				gameObject.SetActive(false);
			}
		}
	}
}
