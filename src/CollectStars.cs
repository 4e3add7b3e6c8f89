/*
 * Plays the star-collection panel. When the player's total stars exceed the stored lastStarsNum,
 * toShow slides the background and panel in. Update then spawns one flying star per new star,
 * counts each arrival into lastStarsNum and saves it, slides the panel out and, when GameManager
 * allows, raises the star level. Update runs a state machine in st (10, 0, 1, 2, 3) gated by a
 * shared delay timer, and keeps the fill bar and label in step with lastStarsNum for the current
 * level throughout.
 */
using UnityEngine;
using System.Collections;

public class CollectStars : MonoBehaviour {
	public static CollectStars instance;
	/// <summary>
	/// The count is static so it survives across panel instances; it is saved under the
	/// "lastStarsNum" key as each star lands.
	/// </summary>
	public static int lastStarsNum;
	GameObject bg;
	GameObject panel;
	Vector3 lastBgPos;
	Vector3 lastPanelPos;
	UISprite rate;
	GameObject maxfx;
	UILabel ratetext;
	GameObject star;
	float delay;
	Vector3 target;
	public Transform trans_starFlyFX;
	public Transform trans_starHitFX;
	ArrayList list_starFlyFX;
	float[] flyDelay;
	GameObject camera;
	int st;
	// Use this for initialization
	void Awake () {
		instance = this;
		bg = transform.Find("bg").gameObject;
		lastBgPos = bg.transform.localPosition;
		panel = transform.Find("panel").gameObject;
		lastPanelPos = panel.transform.localPosition;
		rate = transform.Find("panel/rate").GetComponent<UISprite>();
		rate.fillAmount = 0;
		maxfx = transform.Find("panel/ratemaxfx").gameObject;
		maxfx.SetActive(false);
		ratetext = transform.Find("panel/ratetext").GetComponent<UILabel>();
		star = transform.Find("panel/star").gameObject;


		camera = GameObject.Find("UI Root (2D)/Main Camera");

		// Children are cached before the panel is hidden, so toShow can work on an inactive panel.
		gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start () {
	}

	public void toShow(){
		// The panel is skipped when no stars are new or when teachingMark entry 15 is false.
		if(lastStarsNum== GameManager.getAllStarNum() || !GameManager.teachingMark[15]){
			return;
		}
		// Both parts are offset by 900 units in opposite directions; state 10 tweens them back to
		// their saved positions.
		bg.transform.localPosition -= new Vector3(900,0,0);
		panel.transform.localPosition +=new Vector3(900,0,0);
		gameObject.SetActive(true);
		target = new Vector3( - 0.5268028f ,12.29707f ,- 20.71052f );

		delay = 0.2f;
		st = 10;
	}

	public bool isShow(){
		return gameObject.activeSelf;
	}

	// Update is called once per frame
	void Update () {
		if(Loading.instance.isShow()){
			return;
		}
		int a = 0;
		if(GameManager.rankStarLv>0){
			a = GameManager.maxStarLvUpNum[GameManager.rankStarLv-1];
		}
		int c =lastStarsNum-a;
		// Progress is measured within the current level: a is the threshold that closed the
		// previous level and b is the span of this one. Example: thresholds 10 then 30 at level 1
		// with lastStarsNum 20 give c = 10, b = 20 and a bar target of 0.5.
		int b = GameManager.maxStarLvUpNum[GameManager.rankStarLv]-a;

		rate.fillAmount = Mathf.MoveTowards(rate.fillAmount,(1f*c/b),Time.deltaTime);

		ratetext.text = lastStarsNum+"/"+GameManager.maxStarLvUpNum[GameManager.rankStarLv];

		// The max effect turns on once lastStarsNum reaches the current level's threshold.
		if(c>=b){
			maxfx.SetActive(true);
		}

		// States advance only after delay has run out, while the bar above keeps updating during
		// the wait.
		if(delay>0){
			delay-= Time.deltaTime;
		}else{
			switch(st){

			case 10:
				if(delay<=0){
				iTween.moveTo(bg,0.5f,0,lastBgPos);
				iTween.moveTo(panel,0.5f,0,lastPanelPos);
				delay = 1;
				st = 0;
				}
				break;

			case 0:
				int h =GameManager.getAllStarNum() - lastStarsNum;

				flyDelay = new float[h];
				for(int i=0;i<flyDelay.Length;i++){
					// Spawns are staggered, so three new stars fire at 0.1, 0.6 and 1.1 seconds.
					flyDelay[i] = 0.1f+i*0.5f;
				}
				list_starFlyFX = new ArrayList();


				st = 1;
				break;
			case 1:
				for(int i=0;i<flyDelay.Length;i++){
					if(flyDelay[i]>0){
						flyDelay[i]-=Time.deltaTime;
						if(flyDelay[i]<=0){
							// Each timer fires only once, because it is decremented only while
							// still positive.
							addStarFlyFX();
						}
					}
				}
				{//对于滞后点移动的点抖动
					if(list_starFlyFX!=null){
						for(int i=0;i<list_starFlyFX.Count;i++){
							CollectFX fx = (CollectFX)list_starFlyFX[i];
							// Arrival uses the 0.1-unit test in CollectFX; type 3 flights never
							// destroy themselves, so this loop removes and destroys them.
							if(fx.isMoveToTarget()){
								Transform t = (Transform)GameObject.Instantiate(trans_starHitFX);
								t.parent = transform;
								t.localScale = new Vector3(1,1,1);
								t.localPosition = star.transform.localPosition;
								iTween.shake(gameObject,0.3f,0,new Vector3(5f,5f,5f));
								list_starFlyFX.RemoveAt(i);
								Destroy(fx.gameObject);
								lastStarsNum += 1;
								PlayerPrefs.SetInt("lastStarsNum",lastStarsNum);
							}
						}
						// The phase is done only when every flight has landed and the last, latest
						// timer has fired.
						if(list_starFlyFX.Count==0 && flyDelay[flyDelay.Length-1]<=0){
							st =2 ;
							delay = 1f;
						}
					}
				}
				break;
			case 2:
				if(delay<=0){
					// Slides both parts back out by the same 900-unit offsets used in toShow.
					iTween.moveTo(bg,0.5f,0,lastBgPos-(new Vector3(900,0,0)));
					iTween.moveTo(panel,0.5f,0,lastPanelPos+new Vector3(900,0,0));
					st=3;
					delay = 0.5f;
				}
				break;
			case 3:
				if(delay<=0){
					// The level-up happens after the panel has left, and the panel hides either
					// way.
					if(GameManager.isCanUpStarLv()){
						StarsFunctionTips.instance.toShow();
						GameManager.upStarLv();
						RankSceneManager.instance.setNew_starsb(true);
					}
					gameObject.SetActive(false);
				}
				break;
			}

		}


	}

	void addStarFlyFX(){

		Transform t = (Transform)GameObject.Instantiate(trans_starFlyFX);

		// Each star starts at the rank scene position for RankData.rank and flies to the fixed
		// world point set in toShow.
		t.position = RankSceneManager.instance.getRbPos(RankData.rank);

		CollectFX fx = t.GetComponent<CollectFX>();
		fx.toStart(target,0.05f);

		list_starFlyFX.Add(fx);
	}

}
