/*
 * Shows a popup of up to eight notice rows that float away one after another, then shrinks and
 * destroys itself. toNewShow must run before the first Update, because Update reads the delay and
 * type arrays it fills. Rows of type "金币" first burst into ten gold effects and only fade on the
 * next frame. The popup stays open until every one of those effects has been destroyed.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("MyGame/GameInterface/Notice")]
public class Notice : MonoBehaviour {

	private UIPanel panel;
	private TweenScale ts;
	private UILabel label;
	private UISprite icon;
	private UISprite bg;

	private float stayTime;
	private Vector3 targetPos;

	private UIPanel[] noticePanel;//语言框子 新
	private float[] delay;//数组循环
	private string[] type;
	
	private int st;

	private float totalDelay;
	public Transform goldFX;

	ArrayList goldfxlist;
	// Use this for initialization
	void Start () {
	}

	public void toNewShow (string[] type, string[] text, Vector3 outPos){

		// init
		goldfxlist = new ArrayList ();
		this.type = type;
		noticePanel = new UIPanel[8];
		for (int i = 0; i < 8; i++) {
			noticePanel[i] = transform.Find ("NoticePanel" + i).GetComponent<UIPanel>();
			noticePanel[i].enabled = false;		
		}

		transform.localPosition = Vector3.zero;
		transform.localScale = new Vector3 (1, 0, 1);
		iTween.scaleTo(gameObject, 0.3f, 0, new Vector3(1,1,1));
		st = 0;

		// Entries beyond eight are ignored, and text needs at least as many entries as the rows
		// used.
		int length = type.Length > 8 ? 8 : type.Length;
		delay = new float[length];
		for (int i = 0; i < length; i++) {
			noticePanel [i].enabled = true;
			UISprite icon = noticePanel [i].transform.Find ("icon").GetComponent<UISprite> ();
			UILabel label = noticePanel [i].transform.Find ("text").GetComponent<UILabel> ();
			label.text = text [i];
			// An empty type hides the icon and slides the label 56 units left into its place.
			if (type [i].CompareTo (string.Empty) == 0) {
				icon.enabled = false;
				
				label.transform.localPosition -= new Vector3(56,0,0);
			}
			else {
				icon.spriteName = type [i];
			}
			// Rows start 0.1 s apart: row 0 waits 0.5 s and row 3 waits 0.8 s.
			delay [i] = 0.5f + 0.1f * i;
		}
	}

	// Update is called once per frame
	void Update () {

		bool isRun = false;

		for (int i = 0; i < delay.Length; i++) {
			// -1 marks a gold row whose burst has already fired; it is no longer counted down, so
			// on later frames it takes the fade branch.
			if (delay [i] != -1)
				delay [i] -= Time.deltaTime;
			if (delay[i] <= 0) {
				if (type [i].CompareTo ("金币") == 0 && delay[i] != -1) {
					for (int j = 0, length = 10; j < length; j++) {
						Transform gb = (Transform)Instantiate(goldFX);
						gb.parent = gameObject.transform;
						gb.localPosition = noticePanel[i].transform.localPosition;
						gb.localScale = new Vector3(1,1,1);
						goldfxlist.Add(gb.gameObject);
					}
					delay[i] = -1;
				}
				else {
					noticePanel[i].transform.localPosition += new Vector3(0,50 * Time.deltaTime,0);
					noticePanel[i].alpha -= 2 * Time.deltaTime;
					if(noticePanel[i].alpha > 0)
						isRun = true;
				}
			}
			else
				isRun = true;
		}

		if (goldfxlist != null && goldfxlist.Count > 0) {
			for (int i = 0; i < goldfxlist.Count; i++) {
				GameObject go = (GameObject)goldfxlist[i];
				if (go == null)
					goldfxlist.RemoveAt(i);
			}
			isRun = true;
		}

		if (isRun)
			return;

		// Once nothing is running, state 0 starts the collapse tween and state 1 waits for the
		// flat scale before destroying the popup.
		switch (st) {
		case 0:
			iTween.scaleTo(gameObject, 0.3f, 0, new Vector3(1,0,1));
			st = 1;
			break;
		case 1:
			if(transform.localScale == new Vector3(1, 0, 1))
				Destroy (gameObject);
			break;
		}
	}
}
