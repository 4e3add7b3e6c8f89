/*
 * Loads one level's settings from an XML text resource into a table, picks the game mode from what
 * was loaded, and keeps static state about the current level for other code. ReadXML runs from
 * Awake and again from loadScene. It picks the file from masterRank when that is 0 or more, else
 * from rank, and fills only that level's slot in a fresh 130-entry m_关卡数 array. It also rebuilds
 * the static c_stars and, when the file has r_item entries, list_ItemPrompt. The CommentonStar
 * goals move through updateC_StarRate and resC_StarRate, and getStarNum counts the ones at their
 * target. loadScene then reads the loaded level's first scene element to choose which scene to
 * load asynchronously.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Globalization;

[AddComponentMenu("MyGame/RankData")]
public class RankData : MonoBehaviour {
	
	/// <summary>
	/// Recomputed by each ReadXML as the count of Clearance_柠檬 cells across every jelly row of the
	/// loaded level, starting from 0.
	/// </summary>
	public static int all_r_keys_num;

	/// <summary>
	/// Holds one level's data as ReadXML parses it. Fields whose XML section is absent keep their
	/// defaults (null arrays, zero numbers), and ReadXML later relies on those defaults to pick the
	/// game mode.
	/// </summary>
	public class RankDataTable {
		public class Jellys {
			/// <summary>
			/// ReadXML always sizes this to 9, one entry per jellyname1..jellyname9 attribute of a
			/// row.
			/// </summary>
			public Jelly.TYPE_ID[] m_行果冻数;
		}
		/// <summary>
		/// One entry per jellys node, in file order.
		/// </summary>
		public Jellys[] m_果冻行数;														//果冻行总数
		
		public Jelly.TYPE_ID[] m_射击球; 													//是枚举的值		果冻类型
		public Jelly.TYPE_ID[] m_随机总颜色; 												//是枚举的值		果冻类型
		
		public Jelly.TYPE_ID[]					m_keyJellys_h;								//血量果冻
		
		public Jelly.TYPE_ID[]					m_keyJellys_n;								//气球果冻
		public Jelly.TYPE_ID[]					m_keyJellys_e;								//爆炸果冻
		public Jelly.TYPE_ID[]					m_keyJellys_low;							//跌落果冻
		/// <summary>
		/// The four time fields are filled only when the entry has an outtime attribute; otherwise
		/// they stay 0.
		/// </summary>
		public class SenceTypes{
			public Sence.SenceType m_sType;
			public float locationx;
			public float locationy;
			
			public float outtime;//出场时间
			public float losemintime;//移动最低时间
			public float losemaxtime;//移动最高时间
			public float intime;//消失时间
		}
		
		public SenceTypes[]						m_场景元素;//场景元素
		
		public int								showline;//大于这一行数会出现危险
		
		public int								step_步数;//每关的步数
		public int								maxStarScore; //炸到多少星给3星
		/// <summary>
		/// Allocated with 5 slots when a stargold section exists; slots past the file's entries
		/// stay 0.
		/// </summary>
		public int[]							gold;//奖励金币
		public int								maxGold;//最大奖励金币
		
		/// <summary>
		/// Both are parsed as whole numbers from the minvalues and maxvalues sections, and only
		/// when the min attribute is present.
		/// </summary>
		public float							intervalvalues_min;//新出场果冻时间 起始点
		public float							intervalvalues_max;
		
		
		public class BossTypes {
			public int						bossHp;
			public int						bossPushNum;
			public int						bossPushNumadd;
		}
		
		/// <summary>
		/// Non-null only when the file has boss entries, and then ReadXML sets gamemode to
		/// BossMode.
		/// </summary>
		public BossTypes[]						bossTypes;//每关的boss类型等级列表
		
		public Jelly.TYPE_ID[]					boss_jellys;										//波比要吃的果冻类型
		/// <summary>
		/// When there are no boss entries, a positive value here makes ReadXML pick TimeMode.
		/// </summary>
		public int								bosstime;										//计时时间
		
		public int[]							winscore;//改这关需要取得的分数
	}

	/// <summary>
	/// Inspector-editable mapping from a name used in the XML files to a jelly type, searched in
	/// order by FindJellyType.
	/// </summary>
	[Serializable]
	public class JellyType {
		public Jelly.TYPE_ID jellyType;
		public string jellyname = string.Empty;
	}
	
	/// <summary>
	/// Inspector-editable mapping from a scene name used in the XML files to a scene type, searched
	/// in order by FindSceneType.
	/// </summary>
	[Serializable]
	public class getSceneType{
		public Sence.SenceType type;
		public string name = string.Empty;
	}

	/// <summary>
	/// Rebuilt with 130 slots on each ReadXML; only the current level's slot holds parsed data.
	/// </summary>
	public RankDataTable[]	m_关卡数;
	public JellyType[]		JellyTypes;
	public getSceneType[]	getSceneTypes;
	
	//添加的猴子道具
	public enum ItemPromptType																																																														:int {					//这一关提示的道具，在选择关卡界面显示
		w_aim,//z
		w_number,//x
		w_joker,//c
		w_perish,//v
		n_fire,//f
		n_destroy,//a
		n_grape,//w
		noitemp,//
		n_clock//time
	}
	
	
	
	/// <summary>
	/// One r_item entry from the level XML; line and lastSteps come from the line and steps
	/// attributes.
	/// </summary>
	public class ItemPrompt {																																																														
		public ItemPromptType type;																																																							
		public int line; 																																																									
		public int lastSteps;																																																								
	}
	
	
	/// <summary>
	/// Replaced only when the loaded file has an r_item section; otherwise it keeps its previous
	/// value.
	/// </summary>
	public static ArrayList list_ItemPrompt;
	
//真心话
	public enum CommentonStarType					:int{
		pass,
		rescue,
		score,
		hit_air,
		eliminate_1,
		eliminate_2,
		eliminate_3,
		trigger_1,
		trigger_2,
		avoid_1,
		avoid_2,
		avoid_3,
		directly,
		danger,
		eliminate_4,
		trigger_3,
		eliminate_5,
		time,
	}
	
	/// <summary>
	/// A per-level goal whose progress rate counts up toward the target num. When it is reached,
	/// some types show a named mark.
	/// </summary>
	public class CommentonStar {
		public CommentonStarType type;
		public int num;
		public int rate;
		public string text;
		/// <summary>
		/// Adds addnum to rate and clamps the result to [0, num]. Once the goal is full, positive
		/// additions are ignored, so the mark shows at most once until resData; negative ones still
		/// lower rate. Example: num 5, rate 3, addnum 4 gives 7, clamped to 5, and for hit_air the
		/// mark is set with 1500. The types pass, rescue, danger, time, eliminate_4, eliminate_5
		/// and trigger_3 only clamp.
		/// </summary>
		public void addRate(int addnum) {
			if(isMax() && addnum >= 0) return;
			rate += addnum;
			if(rate >= num) {
				rate = num;
				switch(type) {
					case CommentonStarType.score:
					JellysData.instance.set_techniqueShootMark("出类拔萃", Vector3.zero);
					return;
					case CommentonStarType.hit_air:
					JellysData.instance.set_techniqueShootMark("梦幻泡影", Vector3.zero, 1500);
					return;
					case CommentonStarType.eliminate_1:
					JellysData.instance.set_techniqueShootMark("驱魔大师", Vector3.zero, 3500);
					return;
					case CommentonStarType.eliminate_2:
					JellysData.instance.set_techniqueShootMark("天罗地网", Vector3.zero, 2000);
					return;
					case CommentonStarType.eliminate_3:
					JellysData.instance.set_techniqueShootMark("翻箱倒柜", Vector3.zero, 2200);
					return;
					case CommentonStarType.trigger_1:
					JellysData.instance.set_techniqueShootMark("万紫千红", Vector3.zero, 1800);
					return;
					case CommentonStarType.trigger_2:
					JellysData.instance.set_techniqueShootMark("电闪雷鸣", Vector3.zero, 1800);
					return;
					case CommentonStarType.avoid_1:
					JellysData.instance.set_techniqueShootMark("凌波微步", Vector3.zero, 3000);
					return;
					case CommentonStarType.avoid_2:
					JellysData.instance.set_techniqueShootMark("一尘不染", Vector3.zero, 3000);
					return;
					case CommentonStarType.avoid_3:
					JellysData.instance.set_techniqueShootMark("势如破竹", Vector3.zero, 3000);
					return;
					case CommentonStarType.directly:
					JellysData.instance.set_techniqueShootMark("单刀直入", Vector3.zero, 3200);
					return;
				}
			}
			else if(rate < 0) {
				rate = 0;
			}
		}
		
		/// <summary>
		/// True only when rate equals num exactly; addRate's clamping keeps rate from passing num.
		/// </summary>
		public bool isMax() {
			return rate == num;
		}
		
		public void resData() {
			rate = 0;
		}
	}
	
	/// <summary>
	/// Rebuilt as exactly 3 goals by each ReadXML. When the file has no c_star section, the goals
	/// keep type pass and num 0, which isMax already counts as reached.
	/// </summary>
	public static CommentonStar[] c_stars;
	
	//计时模式
	public enum  GameMode 					: int{
		StepMode,
		TimeMode,
		BossMode,
		MasterMode
	}																				                                     
	public GameMode							gamemode;      
	
	public static int tmpRank = -1;
	/// <summary>
	/// Zero-based level index; ReadXML loads the general file numbered rank+1.
	/// </summary>
	public static int rank = 0;
	/// <summary>
	/// A value of -1 means a general level. Any value of 0 or more selects master file masterRank+1
	/// and takes priority over rank in ReadXML and loadScene.
	/// </summary>
	public static int masterRank = -1;
	public static int[] masterRankPonit = new int[] {5,12,22,28,38,45,56,66,78,87,95};
	
	public static int getRankID() {
		return rank;
	}
	
	public static bool isMasterRank() {
		return masterRank >= 0;
	}
	
	
	
	public static RankData 					instance;
	                                                              
	/// <summary>
	/// Returns the type of the first JellyTypes entry whose name equals name under string.Compare,
	/// or Jelly.TYPE_ID.NULL when no entry matches.
	/// </summary>
	private Jelly.TYPE_ID FindJellyType(string name) 												                                     
	{                                                             
		foreach (JellyType type in JellyTypes) 					                                                     
		{                                                         
			if(string.Compare(name, type.jellyname) == 0){	
				return type.jellyType;                                                      
			}                                                     
		}                                                         
		                 
		return Jelly.TYPE_ID.NULL;                                              
	}                                                             
	                                                          
	/// <summary>
	/// Falls back to Jungle when no name matches. When getSceneTypes has entries, name.CompareTo
	/// needs a non-null name, so every sencetype entry needs a sencetypename attribute.
	/// </summary>
	private Sence.SenceType FindSceneType(string name) 												                                     
	{                                                             
		foreach (getSceneType type in getSceneTypes) 					                                                     
		{                                                         
			if(name.CompareTo(type.name) == 0){	
				return type.type;                                                      
			}                                                     
		}                                                         
		                 
		return Sence.SenceType.Jungle;                                              
	}      
	
	/// <summary>
	/// Unknown strings, including noitemp and n_clock, map to n_destroy; s must not be null.
	/// </summary>
	public ItemPromptType getItemPromptType(string s) {
		if(s.CompareTo("n_destroy") == 0) return ItemPromptType.n_destroy;																														    
		if(s.CompareTo("n_fire") == 0) return ItemPromptType.n_fire;																																			
		if(s.CompareTo("n_grape") == 0) return ItemPromptType.n_grape;																																		
		if(s.CompareTo("w_aim") == 0) return ItemPromptType.w_aim;																																			
		if(s.CompareTo("w_joker") == 0) return ItemPromptType.w_joker;																																			
		if(s.CompareTo("w_number") == 0) return ItemPromptType.w_number;																																		
		if(s.CompareTo("w_perish") == 0) return ItemPromptType.w_perish;
		return ItemPromptType.n_destroy;
	}
	
	/// <summary>
	/// n_destroy, n_fire and n_grape are the in-game items that getItemPrompt_Gaming looks for.
	/// </summary>
	private static bool isGamingItem(ItemPromptType type) {
		if(type == ItemPromptType.n_destroy) return true;																																					    
		if(type == ItemPromptType.n_fire) return true;																																					    
		if(type == ItemPromptType.n_grape) return true;																																					    
		return false;
	}
	
	/// <summary>
	/// The four w_ items are the ones getItemPrompt_RankSelect looks for.
	/// </summary>
	private static bool isR_SelectItem(ItemPromptType type) {
		if(type == ItemPromptType.w_aim) return true;
		if(type == ItemPromptType.w_joker) return true;																																					    
		if(type == ItemPromptType.w_number) return true;																																					    
		if(type == ItemPromptType.w_perish) return true;																																					    
		return false;
	}
	
	/// <summary>
	/// Returns the first in-game prompt in file order, or null when the list is unset or holds
	/// none.
	/// </summary>
	public static ItemPrompt getItemPrompt_Gaming() {
		if(list_ItemPrompt == null) return null;
		foreach(ItemPrompt t in list_ItemPrompt) {
			if(isGamingItem(t.type)) return t;
		}
		return null;
	}
	
	public static ItemPrompt getItemPrompt_RankSelect() {
		if(list_ItemPrompt == null) return null;
		foreach(ItemPrompt t in list_ItemPrompt) {
			if(isR_SelectItem(t.type)) return t;
		}
		return null;
	}
	
	/// <summary>
	/// Unrecognized names fall back to pass; s must not be null.
	/// </summary>
	private CommentonStarType getC_StarType(string s) {
		if(s.CompareTo("pass") == 0) return CommentonStarType.pass;
		if(s.CompareTo("rescue") == 0) return CommentonStarType.rescue;
		if(s.CompareTo("avoid_1") == 0) return CommentonStarType.avoid_1;
		if(s.CompareTo("avoid_2") == 0) return CommentonStarType.avoid_2;
		if(s.CompareTo("avoid_3") == 0) return CommentonStarType.avoid_3;
		if(s.CompareTo("directly") == 0) return CommentonStarType.directly;
		if(s.CompareTo("eliminate_1") == 0) return CommentonStarType.eliminate_1;
		if(s.CompareTo("eliminate_2") == 0) return CommentonStarType.eliminate_2;
		if(s.CompareTo("eliminate_3") == 0) return CommentonStarType.eliminate_3;
		if(s.CompareTo("hit_air") == 0) return CommentonStarType.hit_air;
		if(s.CompareTo("trigger_1") == 0) return CommentonStarType.trigger_1;
		if(s.CompareTo("trigger_2") == 0) return CommentonStarType.trigger_2;
		if(s.CompareTo("score") == 0) return CommentonStarType.score;
		if(s.CompareTo("danger") == 0) return CommentonStarType.danger;
		if(s.CompareTo("eliminate_4") == 0) return CommentonStarType.eliminate_4;
		if(s.CompareTo("eliminate_5") == 0) return CommentonStarType.eliminate_5;
		if(s.CompareTo("trigger_3") == 0) return CommentonStarType.trigger_3;
		if(s.CompareTo("time") == 0) return CommentonStarType.time;
		return CommentonStarType.pass;
	}
	
	
	
	/// <summary>
	/// Applies num to every goal of that type, since several goals can share one type, then
	/// refreshes the UI counter. Before the first ReadXML it returns without touching the UI.
	/// </summary>
	public static void updateC_StarRate(CommentonStarType type, int num) {
		if(c_stars == null) return;
		for(int i = 0;i < c_stars.Length;i ++) {
			if(c_stars[i].type == type) {
				c_stars[i].addRate(num);
			}
		}
		if(GameUi.instance != null)
			GameUi.instance.updateUiC_StarNum();
	}
	
	/// <summary>
	/// Sets rate back to 0 on every goal of that type, then refreshes the UI counter.
	/// </summary>
	public static void resC_StarRate(CommentonStarType type) {
		if(c_stars == null) return;
		for(int i = 0;i < c_stars.Length;i ++) {
			if(c_stars[i].type == type) {
				c_stars[i].resData();
			}
		}
		
		if(GameUi.instance != null)
			GameUi.instance.updateUiC_StarNum();
	}
	
	/// <summary>
	/// Counts goals at their target, so with the 3 goals ReadXML builds the result is 0 to 3.
	/// c_stars must already be set by ReadXML.
	/// </summary>
	public static int getStarNum() {
		int num = 0;
		for(int i = 0;i < c_stars.Length;i ++) {
			if(c_stars[i].isMax()){
				num ++;
			}
		}
		return num;
	}
	
	public static int								addAirNum = 0;
	
	/// <summary>
	/// Loads the file for masterRank when it is 0 or more, else for rank, and writes every parsed
	/// value into m_关卡数 at that same index, so the index must be below 130. The resource must
	/// exist. Sections checked for null are optional; jellys, shootjellys, randomjellys, showline,
	/// maxstarscore and sencetype are read without a check and so are required.
	/// </summary>
	public void ReadXML() {
		isShootOff = false;
		m_关卡数 = new RankDataTable[130];
		for(int i = 0;i < m_关卡数.Length;i ++) {
			m_关卡数[i] = new RankDataTable();
		}
		int tmp_Index = 0;
		
		XMLParser parser = new XMLParser();
		XMLNode rootNode;
		TextAsset XMLtext = null;
		// Resource names are one-based: masterRank 0 loads rankM1, and rank 4 loads rank5.
		if(masterRank >= 0) {
			XMLtext	= (TextAsset)Resources.Load("RankData/masterData/rankM"+(masterRank+1), typeof(TextAsset));
			tmp_Index = masterRank;
		}
		else {
			XMLtext	= (TextAsset)Resources.Load("RankData/GeneralData/rank"+(rank+1), typeof(TextAsset));
			tmp_Index = rank;
		}
		rootNode = parser.Parse(XMLtext.text);
		
		XMLNodeList tag_jellys = rootNode.GetNodeList("ROOT>0>jellys");
		m_关卡数[tmp_Index].m_果冻行数 = new RankDataTable.Jellys[tag_jellys.Count];
		
		for (int i = 0; i < tag_jellys.Count; i++) {
			m_关卡数[tmp_Index].m_果冻行数[i] = new RankDataTable.Jellys();
			m_关卡数[tmp_Index].m_果冻行数[i].m_行果冻数 = new Jelly.TYPE_ID[9];
		
			for (int j = 0; j < m_关卡数[tmp_Index].m_果冻行数[i].m_行果冻数.Length; j++) {
				// Paths use '>' between steps, numeric indexes and '@' for attributes: row 2,
				// column 0 reads ROOT>0>jellys>2>@jellyname1.
				m_关卡数[tmp_Index].m_果冻行数[i].m_行果冻数[j] = FindJellyType(rootNode.GetValue("ROOT>0>jellys>" + i + ">@jellyname" + (j + 1)));
			}
		}
		
		
		
		// Counted after all rows are filled, so the total covers all 9 cells of every row.
		all_r_keys_num = 0;
		for(int i = 0; i < m_关卡数[tmp_Index].m_果冻行数.Length ; i++) {
			for(int j = 0 ; j < m_关卡数[tmp_Index].m_果冻行数[i].m_行果冻数.Length ; j++) {
				Jelly.TYPE_ID id = m_关卡数[tmp_Index].m_果冻行数[i].m_行果冻数[j];
				
				if(id == Jelly.TYPE_ID.Clearance_柠檬) {
					all_r_keys_num ++;
				}
			}
		}
		
		XMLNodeList shootjellys = rootNode.GetNodeList("ROOT>0>shootjellys");
		m_关卡数[tmp_Index].m_射击球 = new Jelly.TYPE_ID[shootjellys.Count];

		for (int i = 0; i < shootjellys.Count; ++i) {
			m_关卡数[tmp_Index].m_射击球[i] = FindJellyType(rootNode.GetValue("ROOT>0>shootjellys>" + i + ">@shootjelly"));
		}

		XMLNodeList randomjellys = rootNode.GetNodeList("ROOT>0>randomjellys");
		m_关卡数[tmp_Index].m_随机总颜色 = new Jelly.TYPE_ID[randomjellys.Count];

		for (int i = 0; i < randomjellys.Count; ++i) {
			m_关卡数[tmp_Index].m_随机总颜色[i] = FindJellyType(rootNode.GetValue("ROOT>0>randomjellys>" + i + ">@randomjellyname"));
		}
		
		XMLNodeList keyJellys1 = rootNode.GetNodeList("ROOT>0>keyjellys_h");
		if(keyJellys1 != null) {
			m_关卡数[tmp_Index].m_keyJellys_h = new Jelly.TYPE_ID[keyJellys1.Count];
			
			for (int i = 0; i < keyJellys1.Count; ++i) {
				m_关卡数[tmp_Index].m_keyJellys_h[i] = FindJellyType(rootNode.GetValue("ROOT>0>keyjellys_h>" + i + ">@jellyname"));
			}
		}
		
		XMLNodeList keyJellys2 = rootNode.GetNodeList("ROOT>0>keyjellys_n");
		if(keyJellys2 != null) {
			m_关卡数[tmp_Index].m_keyJellys_n = new Jelly.TYPE_ID[keyJellys2.Count];
			
			for (int i = 0; i < keyJellys2.Count; ++i) {
				m_关卡数[tmp_Index].m_keyJellys_n[i] = FindJellyType(rootNode.GetValue("ROOT>0>keyjellys_n>" + i + ">@jellyname"));
			}
		}
		
		XMLNodeList keyJellys3 = rootNode.GetNodeList("ROOT>0>keyjellys_e");
		if(keyJellys3 != null) {
			m_关卡数[tmp_Index].m_keyJellys_e = new Jelly.TYPE_ID[keyJellys3.Count];
			
			for (int i = 0; i < keyJellys3.Count; ++i) {
				m_关卡数[tmp_Index].m_keyJellys_e[i] = FindJellyType(rootNode.GetValue("ROOT>0>keyjellys_e>" + i + ">@jellyname"));
			}
		}
		
		XMLNodeList keyJellys4 = rootNode.GetNodeList("ROOT>0>keyjellys_low");
		if(keyJellys4 != null) {
			m_关卡数[tmp_Index].m_keyJellys_low = new Jelly.TYPE_ID[keyJellys4.Count];
			
			for (int i = 0; i < keyJellys4.Count; ++i) {
				m_关卡数[tmp_Index].m_keyJellys_low[i] = FindJellyType(rootNode.GetValue("ROOT>0>keyjellys_low>" + i + ">@jellyname"));
			}
		}
		
		XMLNodeList showline = rootNode.GetNodeList("ROOT>0>showline");
		// showline and maxstarscore must each have their attribute, because int.Parse is given the
		// value directly.
		m_关卡数[tmp_Index].showline = int.Parse(rootNode.GetValue("ROOT>0>showline>0>@line"));
		
		XMLNodeList maxstarscore = rootNode.GetNodeList("ROOT>0>maxstarscore");
		m_关卡数[tmp_Index].maxStarScore = int.Parse(rootNode.GetValue("ROOT>0>maxstarscore>0>@score"));

		XMLNodeList sencetype = rootNode.GetNodeList("ROOT>0>sencetype");
		m_关卡数[tmp_Index].m_场景元素 = new RankDataTable.SenceTypes[sencetype.Count];
		string strTmp;
		for(int i = 0 ; i < sencetype.Count ; ++i) {
			m_关卡数[tmp_Index].m_场景元素[i] = new RankDataTable.SenceTypes();
			strTmp = rootNode.GetValue("ROOT>0>sencetype>"+i+">@sencetypename");
			m_关卡数[tmp_Index].m_场景元素[i].m_sType = FindSceneType(strTmp);
			// locationx and locationy are stored as floats but parsed with int.Parse, so the file
			// must hold whole numbers.
			m_关卡数[tmp_Index].m_场景元素[i].locationx = int.Parse(rootNode.GetValue("ROOT>0>sencetype>"+i+">@locationx"));
			m_关卡数[tmp_Index].m_场景元素[i].locationy = int.Parse(rootNode.GetValue("ROOT>0>sencetype>"+i+">@locationy"));
			strTmp = rootNode.GetValue("ROOT>0>sencetype>"+i+">@outtime");
			if(strTmp != null) {
				// Timing values use the invariant culture, so a '.' decimal point parses the same
				// under every device locale. Once outtime is present, all four attributes must be.
				m_关卡数[tmp_Index].m_场景元素[i].outtime= float.Parse(strTmp, CultureInfo.InvariantCulture);
				m_关卡数[tmp_Index].m_场景元素[i].losemaxtime = float.Parse(rootNode.GetValue("ROOT>0>sencetype>"+i+">@losemaxtime"), CultureInfo.InvariantCulture);
				m_关卡数[tmp_Index].m_场景元素[i].losemintime = float.Parse(rootNode.GetValue("ROOT>0>sencetype>"+i+">@losemintime"), CultureInfo.InvariantCulture);
				m_关卡数[tmp_Index].m_场景元素[i].intime = float.Parse(rootNode.GetValue("ROOT>0>sencetype>"+i+">@intime"), CultureInfo.InvariantCulture);
			}
		}

		strTmp = rootNode.GetValue("ROOT>0>minvalues>0>@min");
		if(strTmp != null) {
			// Read as whole numbers into float fields. max is read only when min exists, and then
			// it is required.
			m_关卡数[tmp_Index].intervalvalues_min = int.Parse(strTmp);
			m_关卡数[tmp_Index].intervalvalues_max = int.Parse(rootNode.GetValue("ROOT>0>maxvalues>0>@max"));
		}

		XMLNodeList boss = rootNode.GetNodeList("ROOT>0>boss");
		if(boss != null) {
			// One BossTypes per boss node; hp, pushnum and pushnumadd are required on each node.
			m_关卡数[tmp_Index].bossTypes = new RankDataTable.BossTypes[boss.Count];

			for (int i = 0; i < boss.Count; ++i) {
				m_关卡数[tmp_Index].bossTypes[i] = new RankDataTable.BossTypes();
				m_关卡数[tmp_Index].bossTypes[i].bossHp = int.Parse(rootNode.GetValue("ROOT>0>boss>" + i + ">@hp"));
				string str = rootNode.GetValue("ROOT>0>boss>0>@type");
				m_关卡数[tmp_Index].bossTypes[i].bossPushNum = int.Parse(rootNode.GetValue("ROOT>0>boss>" + i + ">@pushnum"));
				m_关卡数[tmp_Index].bossTypes[i].bossPushNumadd = int.Parse(rootNode.GetValue("ROOT>0>boss>" + i + ">@pushnumadd"));
			}
		}

		XMLNodeList bossJellys = rootNode.GetNodeList("ROOT>0>bossjellys");
		if(bossJellys != null) {
			m_关卡数[tmp_Index].boss_jellys = new Jelly.TYPE_ID[bossJellys.Count];

			for (int i = 0; i < bossJellys.Count; ++i) {
				m_关卡数[tmp_Index].boss_jellys[i] = FindJellyType(rootNode.GetValue("ROOT>0>bossjellys>" + i + ">@jelly"));
			}
		}
		
		XMLNodeList bosstime = rootNode.GetNodeList("ROOT>0>bosstime");
		if(bosstime != null) {
			m_关卡数[tmp_Index].bosstime= int.Parse(rootNode.GetValue("ROOT>0>bosstime>0>@time"));
		}
		

		XMLNodeList maxgold = rootNode.GetNodeList("ROOT>0>maxgold");
		if (maxgold != null) { 
			m_关卡数[tmp_Index].maxGold = int.Parse(rootNode.GetValue("ROOT>0>maxgold>0>@maxgold"));
		}
		
		XMLNodeList stargold = rootNode.GetNodeList("ROOT>0>stargold");
		if (stargold != null) {
			// Fixed at 5 slots, so the file can list at most 5 stargold entries.
			m_关卡数[tmp_Index].gold = new int[5];
			for(int i = 0; i < stargold.Count; i++) {
				m_关卡数[tmp_Index].gold[i] = int.Parse(rootNode.GetValue("ROOT>0>stargold>" + i + ">@stargold"));
			}
		}
		
		XMLNodeList steps = rootNode.GetNodeList("ROOT>0>steps");
        if(steps != null){
		    // Only the first steps node is read.
		    m_关卡数[tmp_Index].step_步数 = int.Parse(rootNode.GetValue("ROOT>0>steps>" + 0 + ">@step"));
        }
		
		XMLNodeList c_Star = rootNode.GetNodeList("ROOT>0>c_star");
		// Always 3 goals, allocated before the optional section, so c_stars is set after every
		// load. When a c_star section exists it needs at least 3 entries, each with type and num.
		c_stars = new CommentonStar[3];
		for(int i = 0 ; i < c_stars.Length ; ++i) {
			c_stars[i] = new CommentonStar();
		}
		if(c_Star != null) {
			for(int i = 0 ; i < c_stars.Length ; ++i) {
				c_stars[i].type = getC_StarType(rootNode.GetValue("ROOT>0>c_star>"+ i +">@type"));
				c_stars[i].num = int.Parse(rootNode.GetValue("ROOT>0>c_star>"+ i +">@num"));
				c_stars[i].text = rootNode.GetValue("ROOT>0>c_star>"+ i +">@text");
			}
		}
		
		XMLNodeList r_Item = rootNode.GetNodeList("ROOT>0>r_item");
		if(r_Item != null) {
			// A fresh list on each load, built in file order, which is the order the getItemPrompt
			// methods search.
			list_ItemPrompt = new ArrayList();
			for(int i = 0 ; i < r_Item.Count ; ++i) {
				ItemPrompt item = new ItemPrompt();
				item.type = getItemPromptType(rootNode.GetValue("ROOT>0>r_item>"+ i +">@s_type"));
				item.line = int.Parse(rootNode.GetValue("ROOT>0>r_item>"+ i +">@line"));
				item.lastSteps = int.Parse(rootNode.GetValue("ROOT>0>r_item>"+ i +">@steps"));
				list_ItemPrompt.Add(item);
			}
		}
		
		// The mode follows from what was loaded: boss entries give BossMode, otherwise a positive
		// bosstime gives TimeMode, otherwise StepMode. For example, no boss section and bosstime
		// 60 gives TimeMode. This method never picks MasterMode.
		RankDataTable.BossTypes[] a = m_关卡数[tmp_Index].bossTypes;		
		float b = (float)m_关卡数[tmp_Index].bosstime;
				
		if (a == null) {
			
			if (b > 0) {					
				gamemode = GameMode.TimeMode;				
			}
			else {				
				gamemode = GameMode.StepMode;				
			}			
		}
		else {
			gamemode = GameMode.BossMode;			
		}
	}
	
	// Use this for initialization
	void Awake () {
		// instance is set before ReadXML, and loadScene later reads the table through it.
		instance = this;
		ReadXML();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Returns the highest index whose button state is Ranking, or 0 when none is.
	/// </summary>
	public int getCurrentMaxRank() {
		int temp = 0;
		for(int i = 0;i < GameManager.rankbuttons_st.Length;i ++) {
			if(GameManager.rankbuttons_st[i] == Rankbutton.State.Ranking) {
				temp = i;
			}
		}
		return temp;
	}
	
	
	public static AsyncOperation asy;  
	public static bool isShootOff = false;
	
	/// <summary>
	/// Clears isFromMenu and reloads the level data before picking a scene, so the choice follows
	/// the current rank or masterRank.
	/// </summary>
	public void loadScene() {
		RankSceneManager.isFromMenu = false;	
		ReadXML();
		Loading.resNGUI_StaticUse ();
		Loading.instance.toShow ();		
		// Reads the slot ReadXML just filled (masterRank for a master level, else rank), and it
		// needs at least one sencetype entry in that file.
		Sence.SenceType senceType = instance.m_关卡数[isMasterRank() ? masterRank : rank].m_场景元素[0].m_sType;
		Debug.Log("=============type:"+senceType);
        // A scene type with no case here starts no load.
        switch(senceType) {
            case Sence.SenceType.Jungle:
                Application.LoadLevelAsync("gamescene");
                break;
            case Sence.SenceType.Snow:
                Application.LoadLevelAsync("gamescene_ice");
                break;
            case Sence.SenceType.HauntedHouse:
                Application.LoadLevelAsync("gamescene_hauntedhouse");
                break;
            case Sence.SenceType.Factory:
                Application.LoadLevelAsync("gamescene_factory");
                break;
            case Sence.SenceType.Rainbow:
                Application.LoadLevelAsync("gamescene_rainbow");
                break;
        }
	}
}
