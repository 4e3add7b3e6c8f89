using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Playing a level as the game joins it: the main menu reads the saved game, its start button opens
// the map on the newest open level, the level's ready screen starts it, and the level scene plays.
public class LevelTests : Engine
{
	const string UI = "UI Root (2D)/Camera/Anchor/";

	// A new start of the game: the static state that the level flow reads comes back to its start
	// values (loadGameData keeps them for the keys that this test's PlayerPrefs lack).
	// A player who has seen the first tutorials of the menu (84) and the map (0) and passed the
	// levels before `level` (with 3 stars each) starts the game, opens the map and presses start
	// on the ready screen of the newest open level.
	internal static void Enter(int level)
	{
		PlayerPrefs.SetString("teachingMark84", "True");
		PlayerPrefs.SetString("teachingMark0", "True");
		for (int i = 0; i < level; i++)
		{
			PlayerPrefs.SetString("isRanked" + i, "True");
			PlayerPrefs.SetInt("rankStarNum" + i, 3);
		}
		Load("animationscripts");
		GameObject.Find(UI + "rankgamemodeb").SendMessage("OnClick");
		PlayerLoop.Run(1);
		Assert.Equal(level, RankData.rank);
		RankSceneManager.instance.toShowLastGameReady();
		// a fast level first plays its opening effect, then shows the ready screen
		PlayerLoop.Run(RankData.instance.gamemode == RankData.GameMode.TimeMode ? 10 : 1);
		// a tap takes away a map tutorial still shown over it (32, on energy, when it is not full)
		Input.TouchAt(640, 360);
		PlayerLoop.Run(0.1f);
		Assert.False(newTeaching.instance.isTeaching(), "tutorial " + newTeaching.showTeachingIndex);
		GameObject.Find(UI + "gameready/yesb").SendMessage("OnClick");
		PlayerLoop.Run(4);
	}

	static Jelly[] Board() => JellysData.instance.m_jellyList.Cast<Jelly>().Where(j => j != null && j.m_type != Jelly.TYPE_ID.Obstacle).ToArray();

	// Aims and fires by a touch, and lets the shot fly.
	internal static void Shoot(Vector3 at)
	{
		Touch(at);
		PlayerLoop.Run(2);
	}

	[Fact]
	public void EnteringALevelBuildsItsBoardFromTheLevelData()
	{
		Enter(0);
		Assert.Equal("gamescene", Application.loadedLevelName);

		// rank1: six rows shown, 44 jellies with the peach in the middle of the first (farthest) row at
		// the end of an open lane, and its three colours (14, 14 and 15 of them) shuffled among themselves
		Jelly[] board = Board();
		Assert.Equal(44, board.Length);
		Jelly peach = Assert.Single(board, j => j.m_type == Jelly.TYPE_ID.Clearance_桃子);
		Assert.Equal(board.Min(j => j.transform.position.z), peach.transform.position.z);
		Assert.Equal(4, board.Count(j => j.transform.position.z == peach.transform.position.z && j.transform.position.x < peach.transform.position.x));
		var colours = board.Where(j => j != peach).GroupBy(j => j.m_type).ToArray();
		Assert.Subset(new[] { Jelly.TYPE_ID.RED, Jelly.TYPE_ID.BLUE, Jelly.TYPE_ID.YELLOW }.ToHashSet(), colours.Select(g => g.Key).ToHashSet());
		Assert.Equal(new[] { 14, 14, 15 }, colours.Select(g => g.Count()).OrderBy(n => n));
		Assert.Equal(25, JellysData.instance.gameSteps);
		Assert.Equal("25", GameObject.Find(UI + "gameui/steps").GetComponent<UILabel>().text);
		Assert.Equal(0, Debug.exceptionCount);
	}


	[Fact]
	public void ABankShotSpendsAStepAndOutOfStepsTheReviveOfferRunsOutIntoTheLoss()
	{
		Enter(1);
		PlayerLoop.Run(4);
		Jelly shot = GameManager.instance.m_getShootJelly;
		// aimed at the left wall beside the gun, it comes off the wall toward the board's other side
		Shoot(new Vector3(-3.2f, 0, 2));
		Assert.Equal(24, JellysData.instance.gameSteps);
		Assert.True(RankData.isShootOff);
		// it joined the board (or went with the match it made), and the next bubble is loaded
		Assert.True(shot == null || JellysData.instance.m_jellyList.Contains(shot) && shot.transform.position.x > 0);
		Assert.NotSame(shot, GameManager.instance.m_getShootJelly);
		Assert.Equal(Jelly.State.BESHOOT, GameManager.instance.m_getShootJelly.m_state);
		Assert.False(GameManager.instance.isGameWin);

		// down to the last step (the game's step change, as a shot makes it), which is fired
		JellysData.instance.updateSteps(-23);
		Shoot(new Vector3(-1, 0, -2));
		Assert.Equal(0, JellysData.instance.gameSteps);
		Assert.False(fuhuoInterface.instance.isShow());

		// the next shot finds no step: the revive offer counts down 5 s, then the level is lost
		Shoot(new Vector3(1, 0, -2));
		Assert.True(fuhuoInterface.instance.isShow());
		Assert.False(loseInterface.instance.isShow());
		PlayerLoop.Run(4);
		Assert.True(loseInterface.instance.isShow());
		Assert.Equal(0, JellysData.instance.gameSteps);
		Assert.Equal(1, PlayerPrefs.GetInt("loseGameNum1"));
		Assert.False(PlayerPrefs.HasKey("isRanked1"));
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void ATouchOnTheGunSwapsTheBubblesAndAShotIntoTwoOfItsColourPopsThemAndScores()
	{
		Enter(1);
		PlayerLoop.Run(4);
		GameManager gm = GameManager.instance;
		Jelly first = gm.m_getShootJelly, next = gm.m_nextsj;
		Touch(Gun.instance.transform.position);
		Assert.Same(next, gm.m_getShootJelly);
		Assert.Same(first, gm.m_nextsj);
		Assert.Equal(25, JellysData.instance.gameSteps);

		// the front row's jelly of the bubble's colour beside another of it (else the other bubble's;
		// else a shot that joins the front row, and another try)
		for (int i = 0; i < 10; i++)
		{
			float front = Board().Max(j => j.transform.position.z);
			Func<Jelly> target = () => Board().FirstOrDefault(j => j.transform.position.z > front - 0.1f && j.m_type == gm.m_getShootJelly.m_type
				&& Board().Any(n => n != j && n.m_type == j.m_type && Vector3.Distance(n.transform.position, j.transform.position) < 0.8f));
			if (target() == null) Touch(Gun.instance.transform.position);
			Jelly pair = target();
			if (pair == null) { Shoot(new Vector3(0, 0, front)); continue; }
			int score = gm.score;
			Shoot(pair.transform.position);
			Assert.False(pair);
			Assert.True(gm.score > score);
			Assert.Equal(0, Debug.exceptionCount);
			return;
		}
		Assert.Fail("no bubble met two of its colour");
	}

	[Fact]
	public void TheFirstLevelsTutorialShotHitsThePeachWinsAndSavesTheLevelAsPassed()
	{
		// a character whose bonus raises the counted score (10%)
		PlayerPrefs.SetInt("use_juese", 2);
		Enter(0);
		PlayerLoop.Run(4);
		// tutorial 67 ("hit the UFO"), a tap, then 76 whose finger fires straight ahead, up the lane
		Assert.True(newTeaching.instance.isTeaching(67));
		Input.TouchAt(640, 360);
		PlayerLoop.Run(1);
		GameObject.Find(UI + "newTeaching/teach76/finger").SendMessage("OnClick");
		PlayerLoop.Run(1);
		Assert.True(GameManager.instance.isGameWin);
		Assert.False(WinInterface.instance.isShow());

		// the steps left are fired off as a bonus, then the win interface shows and the level is saved
		for (int i = 0; i < 30 && !WinInterface.instance.isShow(); i++) PlayerLoop.Run(1);
		Assert.True(WinInterface.instance.isShow());
		Assert.Empty(Board());
		Assert.Equal(0, JellysData.instance.gameSteps);
		Assert.True(GameManager.isRanked[0]);
		Assert.Equal("True", PlayerPrefs.GetString("isRanked0"));
		Assert.Equal(Rankbutton.State.Ranking, GameManager.rankbuttons_st[1]);
		// the energy point that entering took comes back with the win's effect
		PlayerLoop.Run(3);
		Assert.Equal(5, GameManager.strength);
		Assert.Equal(5, PlayerPrefs.GetInt("strength"));
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void TheBossLevelStartsInBossModeOnItsTimerInsteadOfSteps()
	{
		// the boss tutorials (70, 8 to 11, 36) were seen before: nothing holds the timer
		foreach (int t in new[] { 8, 9, 10, 11, 36, 70 }) PlayerPrefs.SetString("teachingMark" + t, "True");
		Enter(7);
		Assert.Equal(RankData.GameMode.BossMode, RankData.instance.gamemode);
		Assert.True(JellysData.instance.isBossRank());
		Transform gameui = GameObject.Find(UI + "gameui").transform;
		UILabel timer = gameui.Find("bosstime").GetComponent<UILabel>();
		Assert.True(timer.enabled);
		Assert.Equal("120", timer.text);
		Assert.True(gameui.Find("Sprite (boss-血条)").GetComponent<UISprite>().enabled);
		Assert.False(gameui.Find("steps").gameObject.activeSelf);

		// the timer runs once the opening is over, a second a second
		PlayerLoop.Run(4);
		int left = GameUi.instance.bossTimer;
		Assert.InRange(left, 110, 119);
		PlayerLoop.Run(5);
		Assert.InRange(GameUi.instance.bossTimer, left - 6, left - 4);
		Assert.Equal("" + GameUi.instance.bossTimer, timer.text);
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void TheBossIsHitByThePeachesLightningInTheAirAndByTheSprayOnTheGround()
	{
		foreach (int t in new[] { 8, 9, 10, 11, 36, 37, 70 }) PlayerPrefs.SetString("teachingMark" + t, "True");
		Enter(7);
		NewBoss2 boss = UnityEngine.Object.FindObjectOfType<NewBoss2>();
		UISprite hp = GameObject.Find(UI + "gameui/Sprite (boss-血条)").GetComponent<UISprite>();
		// the lightning that a cleared peach strikes (the game's own) where the boss takes that peach:
		// 5 of its 100 points a hit, and after the third it lands
		for (int hits = 1; hits <= 3; hits++)
		{
			for (int i = 0; i < 60 && !(boss.m_state == NewBoss2.State.AbsorbEnergy && boss.transform.position.y < 1.5f); i++) PlayerLoop.Run(0.25f);
			JellysData.instance.addShandianFX(new Vector3(boss.transform.position.x, 0, boss.transform.position.z));
			PlayerLoop.Run(0.5f);
			Assert.Equal(1 - 0.05f * hits, hp.fillAmount, 3);
		}
		PlayerLoop.Run(1);
		Assert.Equal(NewBoss2.State.Land, boss.m_state);
		Assert.True(Gun.instance.isSpray());

		// on the ground it takes the spray that the player aims at it, as it jumps about
		for (int i = 0; i < 16; i++)
		{
			Touch(boss.transform.position);
			PlayerLoop.Run(0.15f);
		}
		Assert.True(hp.fillAmount < 0.84f);
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void TheFastLevelKeepsPushingRowsDownItsFirstRunEndsInTheFastModeLossAndTheNextInThePrizeWheel()
	{
		Enter(4);
		Assert.Equal("gamescene", Application.loadedLevelName);
		Assert.Equal(RankData.GameMode.TimeMode, RankData.instance.gamemode);
		Assert.False(GameObject.Find(UI + "gameui").transform.Find("stepsk").gameObject.activeSelf);
		Assert.False(GameObject.Find(UI + "gameui/bosstime").GetComponent<UILabel>().enabled);

		PlayerLoop.Run(4);
		float front = Board().Max(j => j.transform.position.z);
		Input.TouchAt(640, 360);
		PlayerLoop.Run(3);
		Assert.True(Board().Max(j => j.transform.position.z) > front);

		// the warning tutorial (71) holds the rows while it shows; a tap takes it away
		for (int i = 0; i < 60 && !loseInterface.instance.isShow(); i++) { Input.TouchAt(640, 360); PlayerLoop.Run(1); }
		Assert.True(loseInterface.instance.isShow());
		Assert.False(fuhuoInterface.instance.isShow());
		Assert.Equal("True", PlayerPrefs.GetString("isFirstFastMode"));

		// played again, the run that reaches the line ends in the win's prize wheel: no hits, the
		// first tier's six coin prizes
		GameObject.Find(UI + "loseInterface/Again").SendMessage("OnClick");
		PlayerLoop.Run(5);
		for (int i = 0; i < 60 && !FastModeWin.instance.isShow(); i++) { Input.TouchAt(640, 360); PlayerLoop.Run(1); }
		Assert.True(FastModeWin.instance.isShow());
		Assert.False(loseInterface.instance.isShow());
		Transform wheel = FastModeWin.instance.transform.Find("panel_zp/zhuanpan");
		Assert.Equal(new[] { "x10", "x12", "x15", "x18", "x20", "x25" }, wheel.Cast<Transform>().Select(t => t.Find("num").GetComponent<UILabel>().text));
		Assert.Equal(0, Debug.exceptionCount);

		// the next start reads it: its first run is not the forced loss again
		NewStart();
		Load("animationscripts");
		Assert.True(GameManager.isFirstFastMode);
	}
}
