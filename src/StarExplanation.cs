/*
 * Panel explaining three star goals. Start caches the star sprites and labels and hides the panel.
 * toShow slides the panel in with a UniversalFormEffect and fills each star from RankData.c_stars.
 * The yes button starts the leave, and Update advances the effect and hides the panel when it is
 * done.
 */
using UnityEngine;

public class StarExplanation : MonoBehaviour 
{
	public static StarExplanation instance;

	UISprite[] star;
	UILabel[] star_rate;
	UILabel[] star_text;

	GameObject yesb;
	UniversalFormEffect ufe;
	void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start () {
		star = new UISprite[3];
		star_rate = new UILabel[3];
		star_text = new UILabel[3];
		for(int i  = 0;i < star.Length;i++)
		{
			star[i] = transform.Find("panel/star"+i).GetComponent<UISprite>();
			star[i].fillAmount = 0;
			star_rate[i] = transform.Find("panel/star_rate"+i).GetComponent<UILabel>();
			star_text[i] = transform.Find("panel/star_text"+i).GetComponent<UILabel>();
		}
		yesb = transform.Find("panel/yesb").gameObject;
		UIEventListener.Get(yesb).onClick = click_yesb;
		gameObject.SetActive(false);
	}
	void click_yesb(GameObject g)
	{
		if(ufe != null)
		{
			ufe.toLeave();
		}
	}
	public void toShow()
	{
		GameObject mp = transform.Find("panel").gameObject;
		// A new effect is made on every show and replaces any earlier one. Update and click_yesb
		// skip it while it is null.
		ufe = new UniversalFormEffect(mp,0,new Vector3(0,1032,0),Vector3.zero);
		gameObject.SetActive(true);

		for(int i  = 0;i < star.Length;i++)
		{
			float rt=1f*RankData.c_stars[i].rate;
			float ct = RankData.c_stars[i].num*1f;
			// The fill is rate over num. For example, rate 3 with num 5 gives 0.6, while the label
			// shows the raw rate, 3.
			star[i].fillAmount = rt/ct;
			star_rate[i].text = ""+rt;
			star_text[i].text = RankData.c_stars[i].text;
		}
	}
	public bool isShow()
	{
		return gameObject.activeSelf;
	}
	// Update is called once per frame
	void Update () {
		if(ufe != null)
		{
			ufe.update();
			if(ufe.isLeaveOver())
			{
				gameObject.SetActive(false);
			}
		}
		
	}
}
