using UnityEngine;

using UnityEngine.UI;

public class LoadingUI : MonoBehaviour {

	Image jindutiao;
	// Use this for initialization
	void Start () {
		jindutiao = transform.Find ("jindutiao/fill").gameObject.GetComponent<Image> ();
		jindutiao.fillAmount = 0;
	}
	// Update is called once per frame
	void Update () {
		if (jindutiao.fillAmount < 1) {
			// Fill reaches 1 after about one second, then the object deactivates itself.
			jindutiao.fillAmount += Time.deltaTime;
		} else {
			gameObject.SetActive(false);
		}
	}
}
