using UnityEngine;

/// <summary>
/// 旧成就(编号0~39)的进度与领取状态, 存在PlayerPrefs里: 进度 "achRate"+id, 领取 "achisRewarded"+id
/// (由AchReward写入). 每5个一组, id与id+5是同一件事的两档: 0~9 单次操作, 10~19 累计次数,
/// 30~34 失败相关, 35~39 击中计数.
/// </summary>
public class Achievement {

	//每个成就的最大进度; 调用处满足条件才传1的是一次性成就, 最大为1
	private static int[] maxRate = new int[] {
		1, 1, 1, 1, 1,			//0 消除5个同色, 1 掉落8个, 2 单步5000分, 3 单局40000分
		1, 1, 1, 1, 1,			//5 消除12个同色, 6 掉落16个, 7 单步8000分, 8 单局60000分
		10000, 10, 1, 1, 10,	//10 累计分数, 11 使用时光钟, 14 喷水管消失
		20000, 50, 1, 1, 50,	//15 累计2万分, 16 使用时光钟, 19 喷水管消失
		1, 1, 1, 1, 1,
		1, 1, 1, 1, 1,
		1, 1, 1, 1, 10,			//30 未发射就失败, 32 boss时间剩1时失败, 34 失败次数
		10, 50, 50, 50, 50		//35 蜗牛 36 冰 37 箱子 38 怪物 39 金星
	};

	/// <summary>
	/// Progress is read once, when the class is first used. After that, only updateAchRate changes
	/// it.
	/// </summary>
	private static int[] achRate = new int[maxRate.Length];

	//是否已领取奖励, AchReward领取时置true并保存
	public static bool[] isRewarded = new bool[maxRate.Length];

	static Achievement()
	{
		for (int i = 0; i < maxRate.Length; i++)
		{
			achRate[i] = PlayerPrefs.GetInt("achRate" + i);
			string s = PlayerPrefs.GetString("achisRewarded" + i);
			// A flag that was never saved reads as the empty string and stays false. Any other
			// text must parse as a bool, or bool.Parse throws.
			if (string.Compare(s, string.Empty) != 0)
				isRewarded[i] = bool.Parse(s);
		}
	}

	/// <summary>
	/// rate是调用处的累计值(次数或分数), 一次性成就传1. 进度取较大者, 不超过最大值, 变化时保存.
	/// </summary>
	public static void updateAchRate(int id, int rate)
	{
		// The cap comes first, so a running total past the top is stored as the top: 12000 for id
		// 10 becomes 10000.
		if (rate > maxRate[id])
			rate = maxRate[id];
		// Progress never goes down. An equal or smaller value returns without writing PlayerPrefs.
		if (rate <= achRate[id])
			return;
		achRate[id] = rate;
		PlayerPrefs.SetInt("achRate" + id, achRate[id]);
	}
}

//旧成就编号, 转成int给Achievement.updateAchRate
public enum AchievementsType
{
	one_stepNum_guonlv		= 2,
	one_time_score			= 3,
	oneStepMoreThan_8wscore	= 7,
	greeatThan_6wscore		= 8,
	playFewScore			= 10,
	itemTimeClock			= 11,
	greeatThan_2wscore		= 15,
	guaji					= 16,
}
