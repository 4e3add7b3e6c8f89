/*
 * Loads achievement goals and score tiers from an XML resource when the class is first used,
 * merges them with progress saved in PlayerPrefs, and keeps both in static arrays that
 * addcondition can update from anywhere in the game. When the panel starts, showachi fills two
 * NGUI grids: achievements ordered by progress, and score tiers marked reached when their
 * threshold is at most the total score jifenall. Claiming an achievement through processAniSuc or
 * processTeach adds its gold and score, re-checks the tiers, moves the pulsing-star marker
 * changeStarID and saves. Update runs the panel's scale animation, pulses the marker's stars,
 * mirrors the gold count and destroys the panel once its leave animation ends.
 */
using UnityEngine;
using System.Collections;


[AddComponentMenu("MyGame/GameInterface/Achievement2")]
public class Achievement2 : MonoBehaviour {

	/// <summary>
	/// Set in Awake to the most recently awakened panel. Only instance members touch the UI, so the
	/// static data works with no panel present.
	/// </summary>
	public static Achievement2	instance = null;

	private         UniversalScale      us_achievement      = null;
	private         GameObject          backb               = null;

	/// <summary>
	/// One achievement goal: curNum counts toward maxNum, loadinglen is their ratio for the
	/// progress bar and the sort, isached marks the goal reached and isRewarded marks its reward
	/// claimed. type is matched against the value passed to addcondition.
	/// </summary>
	public class AchievementInfo
	{
		public     int id;
		public     int curNum;
		public     int     maxNum;
		public     int     color;
		public     int type;
		public     bool isRewarded;
		public     bool isached;
		public     int rewardGold;
		public     int     rewardScore;

		public     string name;
		public     string description;
		public     float  loadinglen;
	}
					 
	private static	int 	achievementCount				= 0;
	private static  int		jifenCount						= 0;
	/// <summary>
	/// Total score earned by claiming achievements. A score tier counts as reached once its maxNum
	/// is at most this value. It is saved under the key jifenall.
	/// </summary>
	private static	int		jifenall						= 0;
	public static AchievementInfo[] achiInfos			        = null;

	/// <summary>
	/// One score tier. The field one holds the star widget that showachi creates for it, which
	/// processAniSuc and processTeach later restyle.
	/// </summary>
	public class AchievementScoreInfo
	{
		public     int id;					//编号
		public     int maxNum;				//所需积分
		public     bool  isRewarded;		//是否领取
		public     bool isached;			//达成
		public     int rewardGold;
		public     string description;
		public     AchiStar one = null;
	}
	
	private static  AchievementScoreInfo[] achiScoreInfos = null;

	/// <summary>
	/// Filled by sortAchiInfo: achiInfoOrder holds achievement indices in display order, and
	/// achiInfoOrderf holds the matching progress ratios, moved alongside them. Both arrays are
	/// allocated in showachi.
	/// </summary>
	private int[]			achiInfoOrder   = null;
	private float[]			achiInfoOrderf	= null;

	public Transform		achione			= null;
	public Transform		achistar		= null;

	public GameObject jifenbtn = null;
	/// <summary>
	/// Index of the tier shown beside jifenbtn. It stays -1 until processJifen runs, which showachi
	/// does with tier 0.
	/// </summary>
	private int jifenbtnid = -1;

	public UILabel			jifenContext	= null;

	public Transform trans_notice			= null;

	private GameObject		goldaddb		= null;
	private UILabel			goldnum			= null;
	/// <summary>
	/// Index of the tier just before the first unreached one, whose stars Update pulses. A value of
	/// -1 or the last index stops the pulse.
	/// </summary>
	private int				changeStarID	= 0;

	/// <summary>
	/// Loads the data the first time the class is touched, so addcondition and isHaveAchReward work
	/// before any panel exists.
	/// </summary>
	static Achievement2()
	{
		initXmlAchievementData();
	}

	private void Awake()
	{
		instance = this;
	}

	public void addNotice(string s)
	{
	}

	private float addNotice(string s, string type, float delay)
	{
		return 0;
	}
	  
	/// <summary>
	/// Each tier and achievement takes its index as its id, its limits and rewards from XML
	/// attributes, and its flags and count from PlayerPrefs keys suffixed with that index. A key
	/// that was never saved leaves the flag false and the count 0. int.Parse throws on a
	/// non-numeric attribute, and when called from the static constructor that leaves the class
	/// unusable.
	/// </summary>
	public static void initXmlAchievementData()
	{
		//初始化成就数据
		TextAsset xmlResource = (TextAsset)Resources.Load("AchievementData/data", typeof(TextAsset));
		XMLParser parser = new XMLParser();
		XMLNode xNode = parser.Parse(xmlResource.text);
		
		//积分
		XMLNodeList xml_jifen = xNode.GetNodeList("ROOT>0>jifen"); 
		jifenCount = ((System.Collections.CollectionBase)xml_jifen).Count;	
		
		achiScoreInfos = new AchievementScoreInfo[jifenCount];
		
		for (int i = 0; i < jifenCount; i ++)
		{
			achiScoreInfos[i] = new AchievementScoreInfo();
			achiScoreInfos[i].id = i;
			achiScoreInfos[i].maxNum = int.Parse(xNode.GetValue("ROOT>0>jifen>" + i + ">@num"));
			achiScoreInfos[i].description = xNode.GetValue("ROOT>0>jifen>" + i + ">@describe");
			
			achiScoreInfos[i].isRewarded = false;
			string s1		= PlayerPrefs.GetString("achiSRewarded" + i);
			if (string.Compare(s1, string.Empty) != 0)
				achiScoreInfos[i].isRewarded = bool.Parse(s1);

			achiScoreInfos[i].isached = false;
			s1		= PlayerPrefs.GetString("achiSAched" + i);
			if (string.Compare(s1, string.Empty) != 0)
				achiScoreInfos[i].isached = bool.Parse(s1);
			
			achiScoreInfos[i].rewardGold = int.Parse(xNode.GetValue("ROOT>0>jifen>" + i + ">@reward"));
		}
		
		xml_jifen = xNode.GetNodeList("ROOT>0>achievementcount"); 
		achievementCount = ((System.Collections.CollectionBase)xml_jifen).Count;
	
		achiInfos		= new AchievementInfo[achievementCount];
		for (int i = 0; i < achievementCount; i++)
		{
			achiInfos[i]	= new AchievementInfo();
			
			achiInfos[i].id	= i;
			achiInfos[i].curNum = PlayerPrefs.GetInt("achievementNum" + i);

			achiInfos[i].maxNum = int.Parse(xNode.GetValue("ROOT>0>achievementcount>" + i + ">@num"));
			achiInfos[i].color = int.Parse(xNode.GetValue("ROOT>0>achievementcount>" + i + ">@color"));
			achiInfos[i].type = int.Parse(xNode.GetValue("ROOT>0>achievementcount>" + i + ">@type"));
			achiInfos[i].isRewarded = false;
			string s		= PlayerPrefs.GetString("achiRewarded" + i);
			if (string.Compare(s, string.Empty) != 0)
				achiInfos[i].isRewarded = bool.Parse(s);

			achiInfos[i].isached = false;
			s		= PlayerPrefs.GetString("achiAched" + i);
			if (string.Compare(s, string.Empty) != 0)
				achiInfos[i].isached = bool.Parse(s);

			achiInfos[i].rewardGold = int.Parse(xNode.GetValue("ROOT>0>achievementcount>" + i + ">@reward"));

			achiInfos[i].rewardScore = int.Parse(xNode.GetValue("ROOT>0>achievementcount>" + i + ">@jifen"));


			// The ratio drives the bar and the sort: curNum 3 with maxNum 10 gives 0.3.
			achiInfos[i].loadinglen = achiInfos[i].curNum * 1f / ((float)achiInfos[i].maxNum * 1f);
			achiInfos[i].name = xNode.GetValue("ROOT>0>achievementcount>" + i + ">@name");
			achiInfos[i].description = xNode.GetValue("ROOT>0>achievementcount>" + i + ">@describe");

		}
		jifenall = PlayerPrefs.GetInt("jifenall");
	}

	//按加载度来排列
	public void sortAchiInfo()
	{
		// Writes into arrays that showachi allocates, so calling this before showachi fails.
		for (int i = 0; i < achievementCount; i ++)
		{
			achiInfoOrder[i] = i;
			achiInfoOrderf[i] = achiInfos[i].loadinglen;
		}

		//排序
		for (int i = 0; i < achievementCount; i++)
		{
			for (int j = 1; j < achievementCount- i; j++)
			{
				// Bubble-sort swap rule: a pair swaps when the earlier ratio is lower or the
				// earlier item is already rewarded, which pulls higher progress forward and pushes
				// claimed items back. With nothing claimed, ratios 0.2, 1.0, 0.5 end as 1.0, 0.5,
				// 0.2.
				if (achiInfoOrderf[j - 1] < achiInfoOrderf[j] || achiInfos[achiInfoOrder[j - 1]].isRewarded)
				{
					float	f				= achiInfoOrderf[j];
					achiInfoOrderf[j]		= achiInfoOrderf[j - 1];
					achiInfoOrderf[j - 1]	= f;

					int		k				= achiInfoOrder[j];
					achiInfoOrder[j]		= achiInfoOrder[j - 1];
					achiInfoOrder[j - 1]	= k;
				}
			}
		}
	}

	/// <summary>
	/// Writes every achievement's count and flags, every tier's flags and jifenall. Tier reached
	/// flags that showachi sets in memory are persisted only when this next runs.
	/// </summary>
	private  static    void	saveAchievementData()
	{
		PlayerPrefs.SetInt("jifenall", jifenall);
		for (int i = 0; i < achievementCount; i++)
		{
			PlayerPrefs.SetInt("achievementNum" + i, achiInfos[i].curNum);

			PlayerPrefs.SetString("achiRewarded" + i, achiInfos[i].isRewarded.ToString());
			PlayerPrefs.SetString("achiAched" + i, achiInfos[i].isached.ToString());
		}
		for (int i = 0; i < jifenCount; i ++)
		{
			PlayerPrefs.SetString("achiSRewarded" + i, achiScoreInfos[i].isRewarded.ToString());
			PlayerPrefs.SetString("achiSAched" + i, achiScoreInfos[i].isached.ToString());
		}
	}
	
   /// <summary>
   /// Adds addvalue to every unreached goal of this type; a goal whose count reaches maxNum, or
   /// any when isFinish, is reached and its count is kept at maxNum. For cost, addGold passes the
   /// signed gold change, so only spending (a negative amount) counts, as a positive number.
   /// </summary>
   public static void addcondition(int type, int addvalue = 1, bool isFinish = false)
	{
		if (type == (int)Achievement2Type.cost)
		{
			if (addvalue >= 0)
				return;
			addvalue = -addvalue;
		}
		// Saves only when at least one goal of this type was still open, so calls made after every
		// such goal is reached write nothing.
		bool isChanged = false;
		for (int i = 0; i < achievementCount; i++)
		{
			AchievementInfo ai = achiInfos[i];
			if (ai.type != type || ai.isached)
				continue;
			// Example: curNum 8, maxNum 10 and addvalue 5 give 13, which is clamped to 10 and
			// marked reached with ratio 1. Reached goals are skipped above, so they never pass
			// maxNum again.
			ai.curNum += addvalue;
			if (isFinish || ai.curNum >= ai.maxNum)
			{
				ai.curNum = ai.maxNum;
				ai.isached = true;
			}
			ai.loadinglen = ai.curNum * 1f / ((float)ai.maxNum * 1f);
			isChanged = true;
		}
		if (isChanged)
			saveAchievementData();
	}

	/// <summary>
	/// Counts achievements that are reached but not yet claimed. A result of 0 means nothing is
	/// waiting to be claimed.
	/// </summary>
	public static int isHaveAchReward()
	{
		int n = 0;
		for (int i = 0; i < achievementCount; i ++)
		{
			if (achiInfos[i].isached && !achiInfos[i].isRewarded)
				n ++;
		}
		return n;
	}

	// Use this for initialization
	void Start () 
	{
		backb = transform.Find("backb").gameObject;
		UIEventListener.Get(backb).onClick = this.onClick_backb;
		us_achievement = new UniversalScale(transform, 1f, 0.0f, 1f, 1f, 5f);

		goldnum = transform.Find("goldadd/goldnum").GetComponent<UILabel>();
		goldaddb = transform.Find("goldadd/goldaddb").gameObject;
		UIEventListener.Get(goldaddb).onClick = this.click_goldaddb;
		showachi();
	} 

	/// <summary>
	/// Clicks are ignored while the shop is open or the tutorial is running.
	/// </summary>
	bool isCanClick()
	{
		if (GameShop.instance.isShow() || newTeaching.instance.isTeaching())
			return false;
		return true;
	}

	private void click_goldaddb(GameObject g)
	{
		if (isCanClick())
		{
			GameShop.instance.toShow();
		}
	}

	private void onClick_backb(GameObject g)
	{
		if (isCanClick())
		{
			// Starts the leave animation. Update destroys the panel once it ends.
			us_achievement.toLeave();
		}
	}

	public void toShow()
	{
	}
   
	public void showachi()
	{
		// Allocated here before sorting. Each call also instantiates a fresh set of rows under the
		// grids.
		achiInfoOrder = new int[achievementCount];
		achiInfoOrderf = new float[achievementCount];

		sortAchiInfo();

		//成就里列表
		GameObject g = GameObject.Find("UIGrid") as GameObject;
		UIGrid uig = g.GetComponent<UIGrid>();
		//积分里列表
		GameObject g2 = GameObject.Find("UIGrid2") as GameObject;
		UIGrid uig2 = g2.GetComponent<UIGrid>();
		 


		for (int i = 0; i < achievementCount; i ++)
		{
			// k is the achievement index at display position i.
			int k = achiInfoOrder[i];
			Transform t = Transform.Instantiate(achione) as Transform;
			t.parent = g.transform;
			t.localPosition = Vector3.zero;
			t.localScale = new Vector3(1.0f, 1.0f, 0.0f);

			AchiItem ai = t.GetComponent<AchiItem>();

			ai.id = achiInfos[k].id;
			ai.nameText.text = achiInfos[k].name;
			ai.contextText.text = achiInfos[k].description;
			ai.goldtText.text = "" + achiInfos[k].rewardGold;
			ai.jifentext.text = "积分+" + achiInfos[k].rewardScore;
			ai.rotetext.text = achiInfos[k].curNum + "/" + achiInfos[k].maxNum;
			ai.power.fillAmount = achiInfos[k].loadinglen;
			ai.monster.spriteName = getImgname(achiInfos[k].color);

			// The button sprite shows claimed first, then reached and claimable, and otherwise not
			// reached.
			UISprite s = ai.anniu.transform.Find("Background").GetComponent<UISprite>();
			if (achiInfos[k].isRewarded)
			{
				s.spriteName = "成就已领取按钮";
			}
			else if (achiInfos[k].isached)
			{
				s.spriteName = "成就领取4";
			}
			else
			{
				s.spriteName = "成就未达成按钮";
			}
		}

		uig.repositionNow = true;

		bool isFindJifenOver = true;
		for (int i = 0; i < jifenCount; i ++)
		{
			Transform t = Transform.Instantiate(achistar) as Transform;
			t.parent = g2.transform;
			t.localPosition = Vector3.zero;
			t.localScale = new Vector3(1.0f, 1.0f, 0.0f);
			AchiStar s = t.GetComponent<AchiStar>();
			achiScoreInfos[i].one = s;
			s.id = achiScoreInfos[i].id;
			// Tiers with a threshold at most jifenall are reached. For example, thresholds 100,
			// 200 and 300 with jifenall 150 reach only tier 0.
			if (achiScoreInfos[i].maxNum <= jifenall)
			{//已达成
				achiScoreInfos[i].isached = true;
				UISprite ss = s.anniu.transform.Find("Background").GetComponent<UISprite>();
				ss.spriteName = "成就标签1";

			}
			else
			{

				s.star1.spriteName =
				s.star2.spriteName =
				s.star3.spriteName =
				s.star4.spriteName = "成就灰2";

				// The first unreached tier sets changeStarID to the tier before it: 0 in that
				// example, so Update pulses tier 0's stars. If tier 0 is unreached, the value
				// becomes -1 and nothing pulses.
				if (isFindJifenOver)
				{
					changeStarID = i - 1;
					isFindJifenOver = false;
				}
			}
		}
		 
		jifenbtn = transform.Find("jifenbtn").gameObject;
		UIEventListener.Get(jifenbtn).onClick = this.processJifenbtn;
		 
		// Selects tier 0 for the description and jifenbtn. jifenbtn must be found first, because
		// processJifen restyles it.
		processJifen(0);
		 
		uig2.repositionNow = true;
	}

	public void processJifen(int id)
	{
		// Later clicks on jifenbtn act on this id. The sprite below shows claimed, claimable or
		// not reached.
		jifenbtnid = id;
		 //处理id 所在的成就积分
		AchievementScoreInfo asi = achiScoreInfos[id];
		//改描述
		jifenContext.text = asi.description;
		UISprite s = jifenbtn.transform.Find("Background").GetComponent<UISprite>();
		if (asi.isRewarded && asi.isached)
		{
			s.spriteName = "成就已领取按钮";
		}
		else if (asi.isached && !asi.isRewarded)
		{
			s.spriteName = "成就领取按钮3";
		}
		else
			s.spriteName = "成就未达成按钮";

	}

	public void processJifenbtn(GameObject g)
	{
		// Claims the selected tier only when it is reached and unclaimed, pays its gold, and saves
		// just that tier's claimed flag.
		AchievementScoreInfo asi = achiScoreInfos[jifenbtnid];
		if (asi.isached && !asi.isRewarded)
		{
			//记为已领取
			asi.isRewarded = true;
			achiScoreInfos[jifenbtnid].isRewarded = true;
			PlayerPrefs.SetString("achiSRewarded" + jifenbtnid, achiScoreInfos[jifenbtnid].isRewarded.ToString());
			UISprite s = jifenbtn.transform.Find("Background").GetComponent<UISprite>();
			s.spriteName = "成就已领取按钮";
			//为额外加获得的金币量
			GameManager.addGold(achiScoreInfos[jifenbtnid].rewardGold);
			addNotice("+" + achiScoreInfos[jifenbtnid].rewardGold,"金币",0f);
		}
	}

	public void processTeach()
	{
		  //领奖状态变成已经领取
        int pid = achiInfoOrder[0];
        AchievementInfo ai = achiInfos[pid];
        ai.isRewarded = true;

        jifenall += achiInfos[pid].rewardScore;

        //为额外加获得的金币量
        GameManager.addGold(achiInfos[pid].rewardGold);
        addNotice("+" + achiInfos[pid].rewardGold, "金币", 0f);

        bool isFindJifenOver = true;
        for (int i = 0; i < jifenCount; i ++)
        {
            if (achiScoreInfos[i].maxNum <= jifenall)
            {//已达成
                if (!achiScoreInfos[i].isached)
                {
                    if (i == jifenbtnid)
                    {
                        UISprite s = jifenbtn.transform.Find("Background").GetComponent<UISprite>();
                        s.spriteName = "成就领取按钮3";

                    }
                    achiScoreInfos[i].isached = true;

                    UISprite ss = achiScoreInfos[i].one.anniu.transform.Find("Background").GetComponent<UISprite>();
                    ss.spriteName = "成就标签1";

                }
                continue;
            }
            if (isFindJifenOver)
            {
                changeStarID = i - 1;
                isFindJifenOver = false;

                if (changeStarID - 1 >= 0)
                {
                    AchiStar s0 = achiScoreInfos[changeStarID - 1].one;
                    //星星变小
                    s0.star1.transform.localScale = new Vector3(11, 11, 0);
                    s0.star2.transform.localScale = new Vector3(11, 11, 0);
                    s0.star3.transform.localScale = new Vector3(11, 11, 0);
                    s0.star4.transform.localScale = new Vector3(11, 11, 0);
                }
                //星星变亮
                if (changeStarID >= 0 && changeStarID != jifenCount - 1)
                {
                    Debug.Log("changeStarID===" + changeStarID);
                    AchiStar s1 = achiScoreInfos[changeStarID].one;

                    s1.star1.spriteName =
                    s1.star2.spriteName =
                    s1.star3.spriteName =
                    s1.star4.spriteName = "成就灰";
                }

            }
            
        }
        saveAchievementData();
	}

	public void processAniSuc(int id)
	{
        //领奖状态变成已经领取
        AchievementInfo ai = achiInfos[id];
        ai.isRewarded = true;

        // Score is added before the tier loop so the new total is the one checked: jifenall 90
        // plus rewardScore 20 gives 110, which reaches a tier of 100.
        jifenall += achiInfos[id].rewardScore;

        //为额外加获得的金币量
        GameManager.addGold(achiInfos[id].rewardGold);
        addNotice("+" + achiInfos[id].rewardGold, "金币", 0f);

        bool isFindJifenOver = true;
        // Newly reached tiers get the reached label, and if one is the selected tier its button
        // turns claimable. At the first unreached tier i, the marker moves to i - 1: tier i - 2
        // loses its enlarged stars, and tier i - 1 gets the lit sprite unless it is the last tier.
        for (int i = 0; i < jifenCount; i ++)
        {
            if (achiScoreInfos[i].maxNum <= jifenall)
            {//已达成
                if (!achiScoreInfos[i].isached)
                {
                    if (i == jifenbtnid)
                    {
                        UISprite s = jifenbtn.transform.Find("Background").GetComponent<UISprite>();
                        s.spriteName = "成就领取按钮3";

                    }
                    achiScoreInfos[i].isached = true;

                    UISprite ss = achiScoreInfos[i].one.anniu.transform.Find("Background").GetComponent<UISprite>();
                    ss.spriteName = "成就标签1";
                }
                continue;
            }
            if (isFindJifenOver)
            {
                changeStarID = i - 1;
                isFindJifenOver = false;

                if (changeStarID - 1 >= 0)
                {
                    AchiStar s0 = achiScoreInfos[changeStarID - 1].one;
                    //星星变小
                    s0.star1.transform.localScale = new Vector3(11, 11, 0);
                    s0.star2.transform.localScale = new Vector3(11, 11, 0);
                    s0.star3.transform.localScale = new Vector3(11, 11, 0);
                    s0.star4.transform.localScale = new Vector3(11, 11, 0);
                }
                //星星变亮
                if (changeStarID >= 0 && changeStarID != jifenCount - 1)
                {
                    Debug.Log("changeStarID===" + changeStarID);
                    AchiStar s1 = achiScoreInfos[changeStarID].one;

                    s1.star1.spriteName =
                    s1.star2.spriteName =
                    s1.star3.spriteName =
                    s1.star4.spriteName = "成就灰";
                   
                }

            }
            
        }
        saveAchievementData();
	}

	public static string getImgname(int id)
	{
		// Color codes 1 to 5 pick a frame sprite. Any other code gives an empty name.
		switch (id)
		{
			case 1:
				return "黄色头框";
			case 2:
				return "绿色头框";
			case 3:
				return "红色头框";
			case 4:
				return "紫红色头框";
			case 5:
				return "蓝色头框";
			default:
				break;
		}
		return string.Empty;
	}

	public bool isShow()
	{
		return transform.gameObject.activeSelf;
	}

	/// <summary>
	/// Frame counter and step index for the star pulse in Update.
	/// </summary>
	private int			frame		= 0;
	private int			frameindex	= 0;

	// Update is called once per frame
	void Update () 
	{
		if (us_achievement != null)
		{
            us_achievement.upDateScale();
            // When the leave animation ends, openFunctionSt[0] is set to 2 and saved before the
            // panel is destroyed.
            if (us_achievement.isLeaveOver())
            {
                GameManager.openFunctionSt[0] = 2;
                PlayerPrefs.SetInt("openFunctionSt0", GameManager.openFunctionSt[0]);
                Destroy(this.gameObject);
            }
		}
		//星星动态
		if (changeStarID != jifenCount -1 && changeStarID >= 0)
		{
			AchiStar s1 = achiScoreInfos[changeStarID].one;
			frame ++;
			if (frame > 20)
			{
				frame = 0;
				frameindex ++;
				if (frameindex > 4)
				{
					frameindex = 0;
				}
			}
			if (frameindex == 0)
			{
				s1.star1.transform.localScale = new Vector3(20, 20, 0);
				s1.star2.transform.localScale = new Vector3(11, 11, 0);
				s1.star3.transform.localScale = new Vector3(11, 11, 0);
				s1.star4.transform.localScale = new Vector3(11, 11, 0);
			}
			else if (frameindex == 1)
			{
				s1.star1.transform.localScale = new Vector3(11, 11, 0);
				s1.star2.transform.localScale = new Vector3(20, 20, 0);
				s1.star3.transform.localScale = new Vector3(11, 11, 0);
				s1.star4.transform.localScale = new Vector3(11, 11, 0);
			}
			else if (frameindex == 2)
			{
				s1.star1.transform.localScale = new Vector3(11, 11, 0);
				s1.star2.transform.localScale = new Vector3(11, 11, 0);
				s1.star3.transform.localScale = new Vector3(20, 20, 0);
				s1.star4.transform.localScale = new Vector3(11, 11, 0);
			}
			else if (frameindex == 3)
			{
				s1.star1.transform.localScale = new Vector3(11, 11, 0);
				s1.star2.transform.localScale = new Vector3(11, 11, 0);
				s1.star3.transform.localScale = new Vector3(11, 11, 0);
				s1.star4.transform.localScale = new Vector3(20, 20, 0);
			}
			else if (frameindex == 4)
			{
				//星星变小
				s1.star1.transform.localScale = new Vector3(11, 11, 0);
				s1.star2.transform.localScale = new Vector3(11, 11, 0);
				s1.star3.transform.localScale = new Vector3(11, 11, 0);
				s1.star4.transform.localScale = new Vector3(11, 11, 0);
			}
		}
		// The gold label follows GameManager.gold every frame, so changes made elsewhere show at
		// once.
		goldnum.text = "" + GameManager.gold;

		// Escape starts the leave animation like the back button, but without the isCanClick
		// check.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			us_achievement.toLeave();
		}
	}
}
