/*
 * Runs three scripted flyover events using iTween. init places the object, queues its moves and
 * the optional rank text, and sets st. Update then polls for arrival at exact positions to advance
 * that type's states. Type 0 flies across and shows the icon, type 1 spawns one airbrush per
 * pushable jelly and returns, and type 2 spawns nine airbrushes and exits. isSpecialEvent is true
 * only for st >= 0.
 */
using UnityEngine;
using System.Collections;

public class SpecialEvent : MonoBehaviour {
	public static SpecialEvent instance;

	int type;
	int st;
	Vector3 targetPos;
	Vector3 leavePos;
	Vector3 lastPos;
	ArrayList list_airpush;


	GameObject warningSigns;

	GameObject icon;
	GameObject[] text_rank;
	
	void Awake () {
		instance = this;
		// -1 keeps isSpecialEvent false until init starts an event.
		st = -1;
		warningSigns = GameObject.Find("UI Root (2D)/Camera/Anchor/UI_SpecialEvent/warningSigns");
		warningSigns.SetActive (false);

		// The object deactivates itself after caching its children, so it is reached through
		// instance rather than GameObject.Find.
		icon = transform.Find ("icon").gameObject;
		icon.SetActive (false);

		gameObject.SetActive (false);
		
		// Indexed by event type, so types 0 to 2 each have a rank text, hidden at scale zero until
		// shown.
		text_rank = new GameObject[3];
		for (int i=0; i<text_rank.Length; i++) {
			text_rank [i] = GameObject.Find ("UI Root (2D)/Camera/Anchor/UI_SpecialEvent/text_r" + i);
			text_rank [i].transform.localScale = Vector3.zero;
			
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	bool isText;
	
	public void init(int type,bool isText) {
		// In master ranks no event starts and st is left unchanged.
		if (RankData.isMasterRank ())
			return;
		this.isText = isText;
		gameObject.SetActive (true);
		list_airpush = new ArrayList();
		this.type = type;
		switch(type){
		case 0:
			// Type 0 timeline: it arrives over 2 s, bobs up at 2 s and down at 2.3 s, and leaves
			// at 5 s. Update waits for the lowered position before showing the icon.
			lastPos = transform.position = new Vector3 (-6,  3.5f, -0.3f);
			targetPos = new Vector3 (0,  3.5f, -0.3f);
			leavePos = new Vector3 (5.8f, 3.5f, -9.9f);
			iTween.moveTo(gameObject,2,0,targetPos);
			
			iTween.moveTo(gameObject,0.3f,2,targetPos+new  Vector3 (0,  0.5f, 0));
			iTween.moveTo(gameObject,0.3f,2.3f,targetPos-new Vector3 (0,  0.5f, 0));
			iTween.moveTo(gameObject,1,5,leavePos );
			
			if(isText){
				iTween.scaleTo(text_rank[type],0.3f,2,new Vector3 (1, 1, 1));
				iTween.scaleTo(text_rank[type],0.3f,5,Vector3.zero);
			}
			
			st = -10;
			break;
		case 1:
			// Type 1 comes forward from behind. It has no leavePos and returns to lastPos when
			// done.
			lastPos = transform.position = new Vector3 ( 0,  3.5f, -18.9f);
			targetPos = new Vector3 ( 0,  3.5f, -0.3f);
			iTween.moveTo(gameObject,2,0,targetPos);
			
			GameUi.instance.toWarning();
			warningSigns.SetActive(true);
			if(isText){
				iTween.scaleTo(text_rank[type],0.3f,2,new Vector3 (1, 1, 1));
				iTween.scaleTo(text_rank[type],0.3f,4,Vector3.zero);
			}
			st = 0;
			break;
		case 2:
			// Type 2 enters where type 0 leaves and exits where type 0 starts.
			lastPos = transform.position = new Vector3 ( 5.8f,  3.5f, -9.9f);
			targetPos = new Vector3 (0,  3.5f, -0.3f);
			leavePos = new Vector3 (-6,  3.5f, -0.3f);
			iTween.moveTo(gameObject,2,0,targetPos);
			if(isText){
				iTween.scaleTo(text_rank[type],0.3f,2,new Vector3 (1, 1, 1));
			}
			
			GameUi.instance.toWarning();
			warningSigns.SetActive(true);
			st = 0;
			break;
		}
	}
	
	public bool isSpecialEvent(){
		return st >= 0;
	}
	
	public bool specialEvent_CanCtrl(){
		return st == -1 || st == -10 || st == -11;
	}
	
	/// <summary>
	/// Stays true for the last started type after that event ends, because type is not reset.
	/// </summary>
	public bool isSpecialEvent(int type){
		return this.type == type;
	}
	// Update is called once per frame
	void Update () {
		switch(type){
		case 0:
			switch(st){
			case -10:
				// Unity's Vector3 == allows only tiny differences, so this step depends on iTween
				// ending exactly on the target.
				if(transform.position==targetPos-new  Vector3 ( 0,  0.5f, 0)){
					icon.SetActive(true);
					st = -11;
				}
				break;
			case -11:
				if(transform.position== leavePos ){
					gameObject.SetActive(false);
				}
				break;
			}
			break;
		case 1:
			switch(st){
			case 0:
				if(transform.position==targetPos){
					// One airbrush per pushable jelly, each released 0.1 s after the previous one.
					int canPushJellyNum = JellysData.instance.getCanPushJellyNum();
					for(int i=0;i<canPushJellyNum;i++){
						Airbrush a = JellysData.instance.addAirBrush(gameObject,i*0.1f,new Vector3(0,- 1.5f,0));
						list_airpush.Add(a);
					}
					warningSigns.SetActive(false);
					st = 1;
				}
				break;
			case 1:
				// Unity reports destroyed objects as null, so the ship returns only after every
				// airbrush is gone.
				foreach(Airbrush a in list_airpush){
					if(a!=null){
						return;
					}
				}
				GameUi.instance.leaveWarning();


				newTeaching.instance.showTeaching(106);

				iTween.moveTo(gameObject,1,0,lastPos);
				st = -1;
				break;
			case -1:
				if(transform.position==lastPos){
					gameObject.SetActive(false);
				}
				break;
			}
			break;
		case 2:
			switch(st){
			case 0:
				if(transform.position==targetPos){
					int num = 9;
					for(int i=0;i<num;i++){
						// Nine airbrushes spaced 0.7 apart from x 2.7 down to -2.9, each 0.1 s
						// later than the last.
						Airbrush a = JellysData.instance.addAirBrush(gameObject,i*0.1f,new Vector3(2.7f-i*0.7f,2,-4.43245f),new Vector3(0,- 1.5f,0));
						list_airpush.Add(a);
					}
					warningSigns.SetActive(false);
					GameUi.instance.leaveWarning();
					st = 1;
				}
				break;
			case 1:
				// Unlike type 1, this waits for every airbrush to report isTarget rather than to
				// be destroyed.
				foreach(Airbrush a in list_airpush){
					if(!a.isTarget()){
						return;
					}
				}
				if(isText){
					iTween.scaleTo(text_rank[type],0.3f,0,Vector3.zero);
				}
				iTween.moveTo(gameObject,3,0,leavePos);
				st = -2;
				break;
			case -2:
				// st is reset to -1 before the object deactivates, so isSpecialEvent turns false
				// again.
				if(transform.position==leavePos){
					st = -1;
					newTeaching.instance.showTeaching(29);
					
					gameObject.SetActive(false);
				}
				break;
			}
			break;
		}
	}
}
