/*
 * A popup panel reached through a static instance: Start hides it and hooks clicks on its closeb
 * and lingqu children. toShow reveals lingqu and bg1 only while the PlayerPrefs key LiBao_ad is 1,
 * which is also its default. Pressing lingqu shows an ad through Android_Interface when
 * getShowType_AD(1, 5) is positive.
 */
using UnityEngine;

public class LiBao_AD : MonoBehaviour {
    public static LiBao_AD instance;
    GameObject closeb;
    GameObject lingqu;
    GameObject bg1;

    void Awake() {
        instance = this;
    }

	// Use this for initialization
	void Start () {
        gameObject.SetActive(false);
        closeb = transform.Find("closeb").gameObject;
        UIEventListener.Get(closeb).onClick = click_closeb;
        lingqu = transform.Find("lingqu").gameObject;
        UIEventListener.Get(lingqu).onClick = click_lingqu;
        bg1 = transform.Find("bg1").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void toShow() {
        int a = PlayerPrefs.GetInt("LiBao_ad", 1);
        lingqu.SetActive(a==1);
        bg1.SetActive(a==1);
        gameObject.SetActive(true);
        Android_Interface.instance.call_TD(307);
    }

    public bool isShow() {
        return gameObject.activeSelf;
    }

    void click_closeb(GameObject g) {
        gameObject.SetActive(false);
    }
    void click_lingqu(GameObject g) { 
        if (Android_Interface.instance.getShowType_AD(1, 5) > 0){
            Android_Interface.instance.call_TD(308);
            Android_Interface.instance.showAD();
        }
            // Both buttons close the panel, whether or not an ad was shown.
            gameObject.SetActive(false);
    }
}
