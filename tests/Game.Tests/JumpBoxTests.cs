using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The jump mini-game. The stand-in's physics has no contact response: a body passes through the
// stage it lands on, so while a jump is charged the test holds the player up (kinematic), as the
// stage would, and a player left standing soon meets the ground below, as one who falls off.
public class JumpBoxTests : Engine, IDisposable
{
	GameObject player;
	ControlPanel panel;
	stageManager stages;
	Transform overPanel;

	public JumpBoxTests()
	{
		// Fine physics steps, so that a landing player has sunk little into the stage (the landing
		// check looks down from its centre one frame on, as it would from on top of the stage).
		Time.fixedDeltaTime = 0.002f;
	}

	void IDisposable.Dispose()
	{
		Time.fixedDeltaTime = 0.02f;
		Dispose();
	}

	static int Cache(string key) => GameCache.Instance.ReadIntDate(key, -1);

	// Loads the jump box and runs (by default until the player has come down on the first stage).
	void Start(float run = 0.15f)
	{
		if (PlayerLoop.Scenes.Count == 0) Scenes.Register();
		PlayerLoop.LoadNow("jumpBox");
		player = GameObject.FindGameObjectWithTag("Player");
		panel = UnityEngine.Object.FindObjectOfType<ControlPanel>();
		stages = UnityEngine.Object.FindObjectOfType<stageManager>();
		overPanel = GameObject.Find("Canvas").transform.Find("GameOverPanel");
		PlayerLoop.Run(run);
	}

	// Presses, holds and lets go (the event system hands the pointer to ControlPanel); the stage's
	// squash animation ends with its event stageBlendFinish, which sends the player off.
	void Jump(float hold)
	{
		player.GetComponent<Rigidbody>().isKinematic = true;
		panel.OnPointerDown(new PointerEventData());
		PlayerLoop.Run(hold);
		panel.OnPointerUp(new PointerEventData());
		player.GetComponent<Rigidbody>().isKinematic = false;
		stages.cur_stage.SendMessage("stageBlendFinish");
	}

	[Fact]
	public void AFullChargeJumpLandsOnTheNextStageScoresAndANewStageIsMadeFurtherOn()
	{
		Start();
		GameObject next = stages.end_stage;
		// held 3 s the pressure stops at its maximum (10): about 4.9 on, off the stage's centre (4)
		Jump(3);
		PlayerLoop.Run(0.6f);
		Assert.Equal(next, stages.cur_stage);
		Assert.Equal(1, Cache("tmp_game_score"));
		Assert.Equal(1, Cache("tmp_jump"));
		Assert.Equal(0, Cache("tmp_jumpState"));
		// the new stage: 3 to 6 further along x, made at height 6, carrying the first tutorial item
		Vector3 p = stages.end_stage.transform.position;
		Assert.InRange(p.x, 7f, 10f);
		Assert.Equal(new Vector3(p.x, 6, 0), p);
		Assert.NotNull(stages.end_stage.transform.Find("prop/putao(Clone)"));
		Assert.True(GameObject.Find("CameraRoot").transform.position.x > 0);
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void ACoinOnTheStageLandedOnIsPickedUpAndPaidIntoTheGoldWhenTheRoundEnds()
	{
		PlayerPrefs.SetInt("Teach_XiaoYouXi", 4);
		PlayerPrefs.SetInt("gold", 50);
		Start();
		GameObject next = stages.end_stage;
		next.BroadcastMessage("setPropType", stages.prop_prefab_list[0]);
		Jump(3);
		PlayerLoop.Run(0.6f);
		Assert.Equal(1, Cache("base_jinbi_jishu"));
		Assert.False(next.transform.Find("prop").gameObject.activeSelf);
		// the player goes on down to the ground: the round ends and the coin is paid in
		PlayerLoop.Run(1.5f);
		Assert.True(overPanel.gameObject.activeSelf);
		Assert.Equal(51, PlayerPrefs.GetInt("gold"));
		Assert.Equal("1", overPanel.GetComponent<GameOverPanel>().jinbiCount_text.text);
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void LandingWithTheCentreOverTheGapEndsTheRound()
	{
		Start();
		// pressure 4.8 carries the player about 2.3 on: its box touches the next stage (from 2.5),
		// its centre is over the gap
		Jump(0.95f);
		PlayerLoop.Run(0.6f);
		Assert.Equal(2, Cache("tmp_jumpState"));
		Assert.Equal(2, Cache("tmp_life_count"));
		Assert.Equal(0, Cache("tmp_jump"));
		Assert.False(overPanel.gameObject.activeSelf);
		PlayerLoop.Run(1);
		Assert.True(overPanel.gameObject.activeSelf);
		Assert.False(panel.gameObject.activeSelf);
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void ItemsPickedUpAndTheFirstRoundsGiftsGoToTheLevelsItemsCrosswise()
	{
		// the three tutorial items were met; the round's end has not yet been taught
		PlayerPrefs.SetInt("Teach_XiaoYouXi", 3);
		Start();
		stages.end_stage.BroadcastMessage("setPropType", stages.prop_prefab_list[2]);
		Jump(3);
		PlayerLoop.Run(0.6f);
		Assert.Equal(1, Cache("base_tieqiu_jishu"));
		// on down to the ground: the round's end teaches (103) and gives a grape, an iron ball and a
		// bomb more; iron balls go to lb, grapes to magic, bombs to flame
		PlayerLoop.Run(1.5f);
		Assert.True(overPanel.gameObject.activeSelf);
		Assert.Equal(4, PlayerPrefs.GetInt("Teach_XiaoYouXi"));
		Assert.Equal(2, PlayerPrefs.GetInt("itemnum_lb"));
		Assert.Equal(1, PlayerPrefs.GetInt("itemnum_magic"));
		Assert.Equal(1, PlayerPrefs.GetInt("itemnum_flame"));
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void AfterTheRoundPlayAgainRestartsTheJumpBoxAndTheOtherButtonGoesBackToTheMap()
	{
		Start();
		PlayerLoop.Run(1.5f);
		Assert.True(overPanel.gameObject.activeSelf);
		overPanel.GetComponent<GameOverPanel>().playeAgainClick();
		PlayerLoop.Run(0.15f);
		Assert.Equal("jumpBox", Application.loadedLevelName);
		overPanel = GameObject.Find("Canvas").transform.Find("GameOverPanel");
		Assert.False(overPanel.gameObject.activeSelf);
		Assert.Equal(0, Cache("tmp_jumpState"));
		Assert.Equal(0, Cache("tmp_game_score"));

		// the second round's end gives no more tutorial items
		PlayerLoop.Run(1.5f);
		Assert.True(overPanel.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("itemnum_magic"));
		overPanel.GetComponent<GameOverPanel>().MeumBackClick();
		PlayerLoop.Run(1);
		Assert.Equal("newSelecthurdles", Application.loadedLevelName);
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void PressesChargeOnlyWhileStandingAndATapHopsBackOntoTheSameStage()
	{
		Start(0);
		// still falling onto the first stage: a press is not taken
		panel.OnPointerDown(new PointerEventData());
		Assert.Equal(2, Cache("tmp_jumpState"));
		PlayerLoop.Run(0.15f);
		Assert.Equal(0, Cache("tmp_jumpState"));
		// a release with no press does nothing
		panel.OnPointerUp(new PointerEventData());
		Assert.Equal(0, Cache("tmp_jumpState"));

		GameObject first = stages.cur_stage, last = stages.end_stage;
		Jump(0);
		Assert.Equal(2, Cache("tmp_jumpState"));
		// in the air a press is not taken
		panel.OnPointerDown(new PointerEventData());
		Assert.Equal(2, Cache("tmp_jumpState"));
		// the least pressure (1) lands back on the same stage: ready again, no score, no new stage
		PlayerLoop.Run(0.6f);
		Assert.Equal(0, Cache("tmp_jumpState"));
		Assert.Equal(0, Cache("tmp_jump"));
		Assert.Equal(first, stages.cur_stage);
		Assert.InRange(player.transform.position.x, 0.3f, 1);
		Assert.Equal(last, stages.end_stage);
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void DuringTheTutorialAnItemTeachesInsteadOfCountingAndPressesWaitForTheTutorial()
	{
		Start();
		GameObject next = stages.end_stage;
		next.BroadcastMessage("setPropType", stages.prop_prefab_list[1]);
		Jump(3);
		PlayerLoop.Run(0.6f);
		Assert.Equal(1, Cache("tmp_jump"));
		Assert.Equal(0, Cache("base_putao_jishu"));
		Assert.False(next.transform.Find("prop").gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Teach_XiaoYouXi"));
		Assert.True(newTeaching.instance.transform.Find("teach100").gameObject.activeSelf);
		// standing, but the tutorial shows: a press is not taken
		Assert.Equal(0, Cache("tmp_jumpState"));
		panel.OnPointerDown(new PointerEventData());
		Assert.Equal(0, Cache("tmp_jumpState"));
		Assert.Equal(0, Debug.exceptionCount);
	}
}
