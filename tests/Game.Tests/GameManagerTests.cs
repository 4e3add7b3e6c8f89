/*
 * addScore raises the instance score and the static accumulated total, which is compared with its
 * value read beforehand.
 */
using UnityEngine;
using Xunit;

public class GameManagerTests : Engine
{
	[Fact]
	public void AddScoreAddsToTheScoreAndTheAccumulatedScore()
	{
		GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
		int before = GameManager.accumulativeScore;
		gm.addScore(150);
		gm.addScore(50);
		Assert.Equal(200, gm.score);
		Assert.Equal(before + 200, GameManager.accumulativeScore);
	}
}
