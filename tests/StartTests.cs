/*
 * Checks that the loading level switches to the game level after one frame, and that the next
 * frame shows a first run's 120 coins and 3 twisters.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void LoadingBringsUpTheGameWithTheFirstRunsMoney()
	{
		Program.RegisterLevels();
		Application.LoadLevel("loading");

		Player.Frame();
		Assert.Equal("game", Application.loadedLevelName);

		Player.Frame();
		Constants constants = Object.FindObjectsOfType<Constants>()[0];
		Assert.Equal("120", constants.txtNumberOfcoins.text);
		Assert.Equal("3", constants.txtNumberOfTwisters.text);
	}
}
