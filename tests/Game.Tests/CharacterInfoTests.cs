/*
 * Opens the character panel on the map scene, checks that it shows the character saved as in use,
 * steps the right arrow round past the end, and closes the panel.
 */
using UnityEngine;
using Xunit;

public class CharacterInfoTests : Engine
{
	[Fact]
	public void ShowsTheCharacterInUseAndTheArrowGoesRound()
	{
		Load("newSelecthurdles");
		PlayerPrefs.SetInt("use_juese", 4);
		Assert.False(jueseInfo.instance.isShow());

		jueseInfo.instance.toShow();
		Transform panel = jueseInfo.instance.transform;
		Assert.True(panel.Find("juese4").gameObject.activeSelf);
		Assert.False(panel.Find("juese1").gameObject.activeSelf);

		// From 4, one click shows 5 and the next wraps round to 1.
		panel.Find("right_arrow").gameObject.SendMessage("OnClick");
		panel.Find("right_arrow").gameObject.SendMessage("OnClick");
		Assert.True(panel.Find("juese1").gameObject.activeSelf);
		Assert.False(panel.Find("juese5").gameObject.activeSelf);

		panel.Find("closeb").gameObject.SendMessage("OnClick");
		Assert.False(jueseInfo.instance.isShow());
	}
}
