using System.Linq;
using UnityEngine;
using Xunit;

// The level files (src/Resources/RankData) read by RankData.ReadXML, with the name tables of the
// level map's scene, for the level picked as the game picks it (RankData.rank / masterRank).
public class RankDataTests : Engine
{
	static RankData.RankDataTable Read(int rank, int masterRank = -1)
	{
		RankData.rank = 0;
		RankData.masterRank = -1;
		Load("newSelecthurdles");
		RankData.rank = rank;
		RankData.masterRank = masterRank;
		RankData.instance.ReadXML();
		return RankData.instance.m_关卡数[masterRank >= 0 ? masterRank : rank];
	}

	public RankDataTests() { RankData.masterRank = -1; }

	[Fact]
	public void StepLevelGivesItsBoardShotsStepsGoldAndStarGoals()
	{
		RankData.RankDataTable t = Read(0);
		Assert.Equal(RankData.GameMode.StepMode, RankData.instance.gamemode);
		Assert.Equal(8, t.m_果冻行数.Length);
		Assert.Equal(new[] { Jelly.TYPE_ID.RED, Jelly.TYPE_ID.RED, Jelly.TYPE_ID.YELLOW, Jelly.TYPE_ID.YELLOW, Jelly.TYPE_ID.Clearance_桃子, Jelly.TYPE_ID.YELLOW, Jelly.TYPE_ID.YELLOW, Jelly.TYPE_ID.RED, Jelly.TYPE_ID.RED }, t.m_果冻行数[2].m_行果冻数);
		Assert.Equal(Jelly.TYPE_ID.NULL, t.m_果冻行数[1].m_行果冻数[8]);
		Assert.Equal(new[] { Jelly.TYPE_ID.RED, Jelly.TYPE_ID.BLUE, Jelly.TYPE_ID.YELLOW, Jelly.TYPE_ID.RED, Jelly.TYPE_ID.BLUE, Jelly.TYPE_ID.YELLOW }, t.m_射击球);
		Assert.Equal(new[] { Jelly.TYPE_ID.RED, Jelly.TYPE_ID.BLUE, Jelly.TYPE_ID.YELLOW }, t.m_随机总颜色);
		Assert.Equal(25, t.step_步数);
		Assert.Equal(6, t.showline);
		Assert.Equal(5000, t.maxStarScore);
		Assert.Equal(100, t.maxGold);
		Assert.Equal(new[] { 10, 20, 30, 0, 0 }, t.gold);
		Assert.Equal(Sence.SenceType.Jungle, t.m_场景元素[0].m_sType);
		Assert.Null(t.bossTypes);
		Assert.Equal(0, RankData.all_r_keys_num);
		Assert.Equal(new[] { RankData.CommentonStarType.pass, RankData.CommentonStarType.score, RankData.CommentonStarType.directly }, new[] { RankData.c_stars[0].type, RankData.c_stars[1].type, RankData.c_stars[2].type });
		Assert.Equal(3000, RankData.c_stars[1].num);
		Assert.Equal("得分3000", RankData.c_stars[1].text);
		Assert.Equal(0, RankData.getStarNum());
		// only the level read is filled
		Assert.Null(RankData.instance.m_关卡数[1].m_果冻行数);
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void FastLevelWithATimeAndNoBossIsTimeMode()
	{
		RankData.RankDataTable t = Read(4);
		Assert.Equal(RankData.GameMode.TimeMode, RankData.instance.gamemode);
		Assert.Equal(90, t.bosstime);
		Assert.Equal(0, t.step_步数);
		Assert.Null(t.bossTypes);
		Assert.Equal(Jelly.TYPE_ID.Clearance_樱桃, t.m_果冻行数[3].m_行果冻数[2]);
	}

	[Fact]
	public void ABossNodeMakesBossModeEvenWithATime()
	{
		RankData.RankDataTable t = Read(7);
		Assert.Equal(RankData.GameMode.BossMode, RankData.instance.gamemode);
		Assert.Single(t.bossTypes);
		Assert.Equal(100, t.bossTypes[0].bossHp);
		Assert.Equal(4, t.bossTypes[0].bossPushNum);
		Assert.Equal(1, t.bossTypes[0].bossPushNumadd);
		Assert.Equal(new[] { Jelly.TYPE_ID.RED, Jelly.TYPE_ID.BLUE, Jelly.TYPE_ID.YELLOW, Jelly.TYPE_ID.GREEN }, t.boss_jellys);
		Assert.Equal(120, t.bosstime);
		Assert.Equal(4, t.showline);
		Assert.Equal(RankData.CommentonStarType.time, RankData.c_stars[1].type);
	}

	[Fact]
	public void SceneElementsKeysAndItemHintsAreRead()
	{
		// the snow level: ice clouds with their timings, and two lemons to rescue
		RankData.RankDataTable snow = Read(3);
		RankData.RankDataTable.SenceTypes clouds = snow.m_场景元素[0];
		Assert.Equal(Sence.SenceType.Snow, clouds.m_sType);
		Assert.Equal((0f, 40f), (clouds.locationx, clouds.locationy));
		Assert.Equal((5f, 3f, 6f, 2f), (clouds.outtime, clouds.losemintime, clouds.losemaxtime, clouds.intime));
		Assert.Equal(2, RankData.all_r_keys_num);
		Assert.Equal(RankData.CommentonStarType.rescue, RankData.c_stars[1].type);

		// the snail level: ice and keys on the board, the key jellies, and the item hints for the
		// level select (w_aim) and in play (n_fire from line 3, 5 steps left)
		RankData.RankDataTable snail = Read(1);
		Assert.Equal((20f, 30f), (snail.m_场景元素[0].locationx, snail.m_场景元素[0].locationy));
		Assert.Equal(0f, snail.m_场景元素[0].outtime);
		Assert.Equal(Jelly.TYPE_ID.Ice_冰块, snail.m_果冻行数[1].m_行果冻数[2]);
		Assert.Equal(Jelly.TYPE_ID.Key, snail.m_果冻行数[2].m_行果冻数[4]);
		Assert.Equal(0, RankData.all_r_keys_num);
		Assert.Equal(new[] { Jelly.TYPE_ID.RED, Jelly.TYPE_ID.BLUE }, snail.m_keyJellys_h);
		Assert.Equal(new[] { Jelly.TYPE_ID.YELLOW, Jelly.TYPE_ID.GREEN }, snail.m_keyJellys_n);
		Assert.Equal(new[] { Jelly.TYPE_ID.RED, Jelly.TYPE_ID.RED }, snail.m_keyJellys_e);
		Assert.Equal(new[] { Jelly.TYPE_ID.BLUE, Jelly.TYPE_ID.BLUE }, snail.m_keyJellys_low);
		Assert.Equal(RankData.ItemPromptType.w_aim, RankData.getItemPrompt_RankSelect().type);
		RankData.ItemPrompt inPlay = RankData.getItemPrompt_Gaming();
		Assert.Equal((RankData.ItemPromptType.n_fire, 3, 5), (inPlay.type, inPlay.line, inPlay.lastSteps));
	}

	[Fact]
	public void EveryLevelOfTheMapIsItsButtonsKindAndHasWhatWinsIt()
	{
		Read(0);
		for (int rank = 0; rank < GameManager.isRanked.Length; rank++)
		{
			RankData.rank = rank;
			RankData.instance.ReadXML();
			RankData.RankDataTable t = RankData.instance.m_关卡数[rank];
			// the boss and fast levels where the map's buttons show them (Rankbutton.setRb)
			RankData.GameMode mode = GameManager.bossrankid.Contains(rank) ? RankData.GameMode.BossMode
				: GameManager.fastModeid.Contains(rank) ? RankData.GameMode.TimeMode : RankData.GameMode.StepMode;
			Assert.Equal((rank, mode), (rank, RankData.instance.gamemode));
			// the level's landscape, its first rows shown with a row behind them that holds the board
			// up (JellysData.addMountJellys), and what the gun fires
			Assert.NotEmpty(t.m_场景元素);
			Assert.InRange(t.showline, 1, t.m_果冻行数.Length - 1);
			Assert.NotEmpty(t.m_射击球);
			Assert.DoesNotContain(Jelly.TYPE_ID.NULL, t.m_射击球);
			// a peach to drop within the steps, clearances to count against the clock, or a boss to beat in time
			if (mode == RankData.GameMode.StepMode)
				Assert.True(t.step_步数 > 0 && t.m_果冻行数.Any(r => r.m_行果冻数.Contains(Jelly.TYPE_ID.Clearance_桃子)), "rank" + (rank + 1));
			else if (mode == RankData.GameMode.TimeMode)
				Assert.True(t.bosstime > 0 && t.gold[1] > 0, "rank" + (rank + 1));
			else
				Assert.True(t.bosstime > 0 && t.bossTypes[0].bossHp > 0 && t.boss_jellys.Length > 0, "rank" + (rank + 1));
		}
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void MasterLevelIsReadInsteadOfTheRank()
	{
		RankData.RankDataTable t = Read(3, masterRank: 0);
		Assert.Equal(15, t.step_步数);
		Assert.InRange(t.showline, 1, t.m_果冻行数.Length - 1);
		Assert.Equal(300, t.maxGold);
		Assert.Equal(new[] { Jelly.TYPE_ID.RED, Jelly.TYPE_ID.GREEN, Jelly.TYPE_ID.YELLOW, Jelly.TYPE_ID.BLUE, Jelly.TYPE_ID.Clearance_桃子, Jelly.TYPE_ID.BLUE, Jelly.TYPE_ID.YELLOW, Jelly.TYPE_ID.GREEN, Jelly.TYPE_ID.RED }, t.m_果冻行数[2].m_行果冻数);
		Assert.Equal(RankData.GameMode.StepMode, RankData.instance.gamemode);
		// the rank's own level (the snow level) is not read
		Assert.Null(RankData.instance.m_关卡数[3].m_果冻行数);
		RankData.masterRank = -1;
	}
}
