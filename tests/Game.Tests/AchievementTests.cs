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
		Assert.Equal(50, PlayerPrefs.GetInt("achRate" + id));
	}
}
