using System;
using UnityEngine;
using Xunit;

// The jump mini-game, played through the host's commands: hold the game panel, let go, land.
public class JumpBoxTests : Engine
{
	const string Panel = "Canvas/GamePanel";
	const string Over = "Canvas/GameOverPanel";

	static int Cache(string key) => GameCache.Instance.ReadIntDate(key, -1);
	static string Text(string path) => GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text;
	static stageManager Stages => UnityEngine.Object.FindObjectOfType<stageManager>();
	static Transform Player => GameObject.FindGameObjectWithTag("Player").transform;

	// How far a point lies from the player, across the ground.
	static float To(Vector3 p)
	{
		Vector3 d = p - Player.position;
		return new Vector2(d.x, d.z).magnitude;
	}

	// Holds the game panel for a jump of the given length (the pressure grows 5 a second, the player
	// flies 0.5 s) and lets go.
	static void Jump(float distance)
	{
		Program.Command("press " + Panel);
		Program.Command(FormattableString.Invariant($"wait {distance * 0.4f - 0.1f}"));
		Program.Command("release " + Panel);
	}

	// A jump onto the next stage, past its middle (or short of it) by 0.8 (no bonus for the centre), and the landing.
	static void JumpToTheNextStage(float past = 0.8f)
	{
		Jump(To(Stages.end_stage.transform.position) + past);
		Program.Command("wait 1");
	}

	// A jump into the gap before the next stage: the round ends and its panel shows.
	static void Miss()
	{
		Jump(To((Stages.cur_stage.transform.position + Stages.end_stage.transform.position) / 2));
		Program.Command("wait 2");
		Assert.NotNull(GameObject.Find(Over));
	}

	[Fact]
	public void FromTheMapAUserJumpsFromStageToStageMissesPlaysAgainAndGoesBack()
	{
		for (int i = 0; i < GameManager.teachingMark.Length; i++) PlayerPrefs.SetString("teachingMark" + i, "True");
		Load("animationscripts");
		Program.Command("click UI Root (2D)/Camera/Anchor/rankgamemodeb");
		Program.Command("wait 2");
		Program.Command("click UI Root (2D)/Camera/Anchor/Panel2/buttons/xiaoyouxi");
		Program.Command("wait 0.5");
		Assert.Equal("jumpBox", Application.loadedLevelName);
		GameObject first = Stages.end_stage;
		JumpToTheNextStage();
		Assert.Equal(first, Stages.cur_stage);
		Assert.Equal("1", Text(Panel + "/game_score_text"));
		Assert.Equal("1", Text(Panel + "/game_jump_text"));
		// a new stage further on came down onto the ground; the player lands on it too (a longest jump is 5)
		Assert.Equal(0, Stages.end_stage.transform.position.y, 2);
		JumpToTheNextStage(-0.8f);
		Assert.Equal("2", Text(Panel + "/game_score_text"));
		Assert.Equal("2", Text(Panel + "/game_jump_text"));

		Miss();
		Assert.Null(GameObject.Find(Panel));
		Assert.Equal("2", Text(Over + "/game_score_text"));
		Assert.Equal("2", Text(Over + "/jump_text"));
		// the first round's gift: one of each item for the levels
		Assert.Equal(1, PlayerPrefs.GetInt("itemnum_magic"));

		Program.Command("click " + Over + "/playAgain");
		Program.Command("wait 0.5");
		Assert.Equal("0", Text(Panel + "/game_score_text"));
		Miss();
		Assert.Equal("0", Text(Over + "/game_score_text"));
		Assert.Equal(1, PlayerPrefs.GetInt("itemnum_magic"));
		Program.Command("click " + Over + "/back");
		Program.Command("wait 1");
		Assert.Equal("newSelecthurdles", Application.loadedLevelName);
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void ACoinOnTheStageLandedOnIsPickedUpAndPaidIntoTheGoldWhenTheRoundEnds()
	{
		PlayerPrefs.SetInt("Teach_XiaoYouXi", 4);
		PlayerPrefs.SetInt("gold", 50);
		Load("jumpBox");
		GameObject next = Stages.end_stage;
		next.BroadcastMessage("setPropType", Stages.prop_prefab_list[0]);
		JumpToTheNextStage();
		Assert.Equal(1, Cache("base_jinbi_jishu"));
		Assert.False(next.transform.Find("prop").gameObject.activeSelf);
		Assert.Equal(50, PlayerPrefs.GetInt("gold"));
		Miss();
		Assert.Equal(51, PlayerPrefs.GetInt("gold"));
		Assert.Equal("1", Text(Over + "/jinbiCount_text"));
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void LandingWithTheCentreOverTheGapEndsTheRound()
	{
		Load("jumpBox");
		// 2.3 on: the player's box comes down on the next stage's edge (from 2.5), its centre over the gap
		Jump(2.3f);
		Program.Command("wait 0.6");
		Assert.InRange(Player.position.y, 2.9f, 3.1f);
		Assert.Equal(2, Cache("tmp_jumpState"));
		Assert.Equal(2, Cache("tmp_life_count"));
		Assert.Equal(0, Cache("tmp_jump"));
		Assert.Null(GameObject.Find(Over));
		Program.Command("wait 1");
		Assert.NotNull(GameObject.Find(Over));
		Assert.Null(GameObject.Find(Panel));
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void ItemsPickedUpAndTheFirstRoundsGiftsGoToTheLevelsItemsCrosswise()
	{
		// the three tutorial items were met; the round's end has not yet been taught
		PlayerPrefs.SetInt("Teach_XiaoYouXi", 3);
		Load("jumpBox");
		Stages.end_stage.BroadcastMessage("setPropType", Stages.prop_prefab_list[2]);
		JumpToTheNextStage();
		Assert.Equal(1, Cache("base_tieqiu_jishu"));
		// the round's end teaches (103) and gives a grape, an iron ball and a bomb more; iron balls go
		// to lb, grapes to magic, bombs to flame
		Miss();
		Assert.Equal(4, PlayerPrefs.GetInt("Teach_XiaoYouXi"));
		Assert.Equal(2, PlayerPrefs.GetInt("itemnum_lb"));
		Assert.Equal(1, PlayerPrefs.GetInt("itemnum_magic"));
		Assert.Equal(1, PlayerPrefs.GetInt("itemnum_flame"));
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void PressesChargeOnlyWhileStandingAndATapHopsBackOntoTheSameStage()
	{
		if (PlayerLoop.Scenes.Count == 0) Scenes.Register();
		PlayerLoop.LoadNow("jumpBox");
		// pressed while the player still comes down onto the first stage: not taken
		Program.Command("press " + Panel);
		Assert.Equal(0, Cache("tmp_jumpState"));
		// a release with no press does nothing
		Program.Command("release " + Panel);
		Assert.Equal(0, Cache("tmp_jumpState"));

		GameObject first = Stages.cur_stage, last = Stages.end_stage;
		Jump(0);
		Assert.Equal(2, Cache("tmp_jumpState"));
		// in the air a press is not taken
		Program.Command("press " + Panel);
		Assert.Equal(2, Cache("tmp_jumpState"));
		// the least pressure (1) lands back on the same stage: ready again, no score, no new stage
		Program.Command("wait 0.6");
		Assert.Equal(0, Cache("tmp_jumpState"));
		Assert.Equal(0, Cache("tmp_jump"));
		Assert.Equal(first, Stages.cur_stage);
		Assert.InRange(Player.position.x, 0.3f, 1);
		Assert.Equal(last, Stages.end_stage);
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void DuringTheTutorialAnItemTeachesInsteadOfCountingAndPressesWaitForTheTutorial()
	{
		Load("jumpBox");
		GameObject next = Stages.end_stage;
		next.BroadcastMessage("setPropType", Stages.prop_prefab_list[1]);
		JumpToTheNextStage();
		Assert.Equal(1, Cache("tmp_jump"));
		Assert.Equal(0, Cache("base_putao_jishu"));
		Assert.False(next.transform.Find("prop").gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Teach_XiaoYouXi"));
		Assert.True(newTeaching.instance.transform.Find("teach100").gameObject.activeSelf);
		// standing, but the tutorial shows: a press is not taken
		Program.Command("press " + Panel);
		Assert.Equal(0, Cache("tmp_jumpState"));
		Assert.Equal(0, Debug.exceptionCount);
	}
}
