/*
 * Each test seeds PlayerPrefs with the saved state its job needs, then reaches the map, the menu
 * or a level through MapTests.StartToTheMap, Load or LevelTests.Enter. It drives the UI by sending
 * OnClick to objects found by path or by pressing keys, and advances time with PlayerLoop.Run
 * between steps. The reward tests click their claim button twice in a row, so the saved gold shows
 * a single payment. Every test ends by checking that Debug counted no exceptions.
 */
using UnityEngine;
using Xunit;

// Jobs that stopped in the game's own code: event and stars rewards, the gift tab's Escape, the
// achievements, the exit box, the characters and the paid revive.
public class OwnCodeTests : Engine
{
	const string UI = "UI Root (2D)/Camera/Anchor/";

	/// <summary>
	/// GameObject.Find takes the full hierarchy path, and the found object receives OnClick as a
	/// button press would deliver it.
	/// </summary>
	static void Click(string path) => GameObject.Find(path).SendMessage("OnClick");

	[Fact]
	public void AFinishedEventPaysItsRewardOnce()
	{
		PlayerPrefs.SetInt("disembarkDay", 2);
		PlayerPrefs.SetString("isShowedNewFunction0", "True");
		PlayerPrefs.SetInt("huodongSt", 1);   // task 0 done (350 gold), today's event
		PlayerPrefs.SetInt("initHuodongMark", 2);
		// The event's day is stored as today's day number, kept as a string, so the event opened
		// by the map is today's.
		PlayerPrefs.SetString("huodongMarkDay", "" + GameManager.getNowDays());
		MapTests.StartToTheMap();
		Click(UI + "Panel2/buttons/huodong");
		PlayerLoop.Run(1.5f);
		Click(UI + "huodong/receiveb");
		// The second click must pay nothing: gold stays at 350 rather than 700.
		Click(UI + "huodong/receiveb");
		PlayerLoop.Run(1);
		Assert.Equal(350, PlayerPrefs.GetInt("gold"));

		// claimed: the next opening offers nothing more
		Click(UI + "Panel2/buttons/huodong");
		PlayerLoop.Run(1.5f);
		Assert.False(Huodong.instance.transform.Find("receiveb").gameObject.activeSelf);
		Click(UI + "huodong/close");
		PlayerLoop.Run(1);
		Assert.Equal(350, GameManager.gold);
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void AStarsTierPaysItsRewardOnce()
	{
		PlayerPrefs.SetInt("gold", 500);
		// Three stars on each of seven levels makes the 21 stars the tip waits for.
		for (int i = 0; i < 7; i++) PlayerPrefs.SetInt("rankStarNum" + i, 3);
		MapTests.StartToTheMap();
		// the 21 new stars fly in, then the first tier's tip shows
		for (int i = 0; i < 30 && !StarsFunctionTips.instance.isShow(); i++) PlayerLoop.Run(1);
		PlayerLoop.Run(1.5f);
		Click(UI + "starsfunctiontips/panel/yesb");
		// A repeated yes still leaves 1500 gold, so the tier paid once.
		Click(UI + "starsfunctiontips/panel/yesb");
		PlayerLoop.Run(1);
		Assert.False(StarsFunctionTips.instance.isShow());
		Assert.Equal(1500, PlayerPrefs.GetInt("gold"));
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void EscapeInTheShopsGiftTabClosesTheShop()
	{
		LevelTests.Enter(1);
		// Four seconds of play pass before the in-level gold button is clicked.
		PlayerLoop.Run(4);
		Click(UI + "gameui/goldaddb");
		PlayerLoop.Run(1.5f);
		Click(UI + "gameshop/libaobuyb");
		PlayerLoop.Run(0.5f);
		Input.PressKey(KeyCode.Escape);
		PlayerLoop.Run(1);
		Assert.False(GameShop.instance.isShow());
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void TheMapsAchievementButtonOpensThePanelWhereAReachedGoalPaysOnce()
	{
		PlayerPrefs.SetInt("achievementNum1", 500);
		PlayerPrefs.SetString("achiAched1", "True");
		MapTests.StartToTheMap();
		Click(UI + "Panel2/buttons/achb");
		PlayerLoop.Run(1);
		Assert.NotNull(Achievement2.instance);
		// the reached goal sorts first
		Click("UIGrid/achione(Clone)/getb");
		// The second click on the same goal must not add gold; 200 gold and achiRewarded1 show the
		// single payment.
		Click("UIGrid/achione(Clone)/getb");
		Assert.Equal(200, PlayerPrefs.GetInt("gold"));
		Assert.Equal("True", PlayerPrefs.GetString("achiRewarded1"));
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void OffAndroidExitingAsksFirst()
	{
		// Marking tutorial 84 as seen keeps it from covering the menu, so the menu takes the
		// Escape.
		PlayerPrefs.SetString("teachingMark84", "True");
		Load("animationscripts");
		Input.PressKey(KeyCode.Escape);
		PlayerLoop.Run(0.1f);
		Assert.True(ExitBox.instance.isShow());
		Click(UI + "exitbox/nob");
		PlayerLoop.Run(1);
		Assert.False(ExitBox.instance.isShow());

		// the menu's exit button asks the same; yes goes to the quit
		Click(UI + "mainmenu/exit");
		Assert.True(ExitBox.instance.isShow());
		Click(UI + "exitbox/yesb");
		// The yes button sets PlayerLoop.quit instead of ending the test process.
		Assert.True(PlayerLoop.quit);
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void OnlyAnOwnedCharacterIsTakenIntoTheLevels()
	{
		PlayerPrefs.SetInt("has_juese2", 1);   // from the fourth day's sign-in
		MapTests.StartToTheMap();
		Click(UI + "Panel2/buttons/juese");
		Click(UI + "jueseinfo/right_arrow");
		Click(UI + "jueseinfo/useb");
		Click(UI + "jueseinfo/right_arrow");
		Click(UI + "jueseinfo/useb");   // the third is not owned
		Assert.Equal(2, PlayerPrefs.GetInt("use_juese"));
		Click(UI + "jueseinfo/closeb");

		MapTests.ShowGameReady().Find("yesb").gameObject.SendMessage("OnClick");
		PlayerLoop.Run(3);
		Assert.True(skillPanel.instance.transform.Find("b2").gameObject.activeSelf);
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void APaidReviveFailsOffAndroidIntoTheLoss()
	{
		LevelTests.Enter(1);
		PlayerLoop.Run(4);
		// Taking 25 steps away lets the shot below end the steps, which brings up the revive offer
		// asserted next.
		JellysData.instance.updateSteps(-25);
		LevelTests.Shoot(new Vector3(0, 0, -2));
		Assert.True(fuhuoInterface.instance.isShow());
		// Off Android the paid revive does not go through, so the loss panel follows and the steps
		// stay at 0.
		Click(UI + "fuhuoInterface/yesb");
		PlayerLoop.Run(1);
		Assert.True(loseInterface.instance.isShow());
		Assert.Equal(0, JellysData.instance.gameSteps);
		Assert.Equal(0, Debug.exceptionCount);
	}
}
