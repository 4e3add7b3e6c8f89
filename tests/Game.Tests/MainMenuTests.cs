using UnityEngine;
using Xunit;

public class MainMenuTests : Engine
{
	const string Start = "UI Root (2D)/Camera/Anchor/rankgamemodeb";

	[Fact]
	public void StartOpensTheLevelMapOnceTheFirstTutorialIsDone()
	{
		Load("animationscripts");
		// the first start shows tutorial 84 over the menu, and the menu takes no click meanwhile
		Assert.True(newTeaching.instance.isTeaching());
		GameObject.Find(Start).SendMessage("OnClick");
		PlayerLoop.Run(1);
		Assert.Equal("animationscripts", Application.loadedLevelName);

		GameObject.Find("UI Root (2D)/Camera/Anchor/newTeaching/teach84/finger").SendMessage("OnClick");
		PlayerLoop.Run(1);
		Assert.Equal("newSelecthurdles", Application.loadedLevelName);
		Assert.NotNull(RankSceneManager.instance);

		// a new start reads what the first saved: no tutorial, and the start button opens the map
		NewStart();
		Load("animationscripts");
		Assert.False(newTeaching.instance.isTeaching());
		GameObject.Find(Start).SendMessage("OnClick");
		PlayerLoop.Run(1);
		Assert.Equal("newSelecthurdles", Application.loadedLevelName);
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void ANewPlayerIsLedFromTheMenuToTheFirstLevelsReadyScreenByTheHostsCommands()
	{
		Load("animationscripts");
		Program.Command("click UI Root (2D)/Camera/Anchor/newTeaching/teach84/finger");
		Program.Command("wait 3");
		// the map's first tutorial (0) waits for an upward drag, the second (1) for its finger
		Assert.True(newTeaching.instance.isTeaching(0));
		Program.Command("drag 640 300 0 200");
		Assert.True(newTeaching.instance.isTeaching(1));
		Program.Command("click UI Root (2D)/Camera/Anchor/newTeaching/teach1/finger");
		Program.Command("wait 2");
		Assert.True(GameReady.instance.isShow());
		Assert.Equal("1", GameObject.Find("UI Root (2D)/Camera/Anchor/gameready/RankID/rank").GetComponent<UILabel>().text);
		Assert.Equal(0, Debug.exceptionCount);
	}
}
