/*
 * Each test starts the game afresh and checks both achievement stores: Achievement's rate kept in
 * PlayerPrefs, and Achievement2's conditions, which fill goals that stay reached after its XML
 * data is read again.
 */
using UnityEngine;
using Xunit;

public class AchievementTests : Engine
{
	[Fact]
	public void RateKeepsTheBestValueUpToItsMaximum()
	{
		int id = (int)AchievementsType.guaji;
		Achievement.updateAchRate(id, 30);
		Assert.Equal(30, PlayerPrefs.GetInt("achRate" + id));
		Achievement.updateAchRate(id, 10);
		Assert.Equal(30, PlayerPrefs.GetInt("achRate" + id));
		Achievement.updateAchRate(id, 80);
		// 80 beats the stored 30 but is saved as 50, the most this rate keeps.
		Assert.Equal(50, PlayerPrefs.GetInt("achRate" + id));
	}
}

public class Achievement2Tests : Engine
{
	[Fact]
	public void ConditionsFillTheirGoalsWhichStayReachedAfterALoad()
	{
		Achievement2.initXmlAchievementData();
		Achievement2.addcondition(1, 200);
		Assert.Equal(200, Achievement2.achiInfos[1].curNum);
		Assert.False(Achievement2.achiInfos[1].isached);
		Achievement2.addcondition(1, 400);
		// 200 + 400 stops at 500, which marks it reached.
		Assert.Equal(500, Achievement2.achiInfos[1].curNum);
		Assert.True(Achievement2.achiInfos[1].isached);
		Assert.Equal(1, Achievement2.isHaveAchReward());

		Achievement2.initXmlAchievementData();
		Assert.True(Achievement2.achiInfos[1].isached);
		Assert.Equal(0, Achievement2.achiInfos[2].curNum);
	}

	[Fact]
	public void AFinishingConditionReachesItsGoalAtOnce()
	{
		Achievement2.initXmlAchievementData();
		// The finishing flag marks achiInfos[2] reached with no amount.
		Achievement2.addcondition(3, 0, true);
		Assert.True(Achievement2.achiInfos[2].isached);
		Assert.False(Achievement2.achiInfos[3].isached);
	}
}
