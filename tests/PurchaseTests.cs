/*
 * Checks in-app purchases made through Unibiller, which each test sets up so that purchases
 * succeed or fail and the store is available or not. A purchase that does not go through leaves
 * counts and locks as they were. One that does go through adds twisters or unlocks the police car
 * and saves the result. Without a store, every buy button shows a message.
 */
using UnityEngine;
using Xunit;

public class PurchaseTests : GameTest
{
	[Fact]
	public void PaidTwistersAreAddedAndSaved()
	{
		// Purchases fail here, so clicking ten leaves the 3 twisters unchanged.
		Unibiller.SetUpForTest(false, true);
		GarageScene g = GarageScene.Load(0, 3, true);
		Player.Click(g.ten);
		Assert.Equal(3, Constants.numberOfTwisters);

		int twisters = 3;
		int[] amounts = { 10, 50, 100 };
		for (int k = 0; k < 3; k++)
		{
			// Set up for success before each reload; twisters grow by 10, 50 and 100 in turn, and
			// the slider has one stop per twister plus the first.
			Unibiller.SetUpForTest(true, true);
			g.Open();
			GameObject[] buttons = { g.ten, g.fifty, g.hundred };
			Player.Click(buttons[k]);
			twisters += amounts[k];
			Assert.Equal(twisters, Constants.numberOfTwisters);
			Assert.Equal(twisters, SecurePlayerPrefs.GetInt("twisters"));
			Assert.Equal(twisters + 1, g.slider.pos.Count);
		}
	}

	[Fact]
	public void APaidPoliceCarIsUnlockedAsCarEleven()
	{
		Unibiller.SetUpForTest(false, true);
		GarageScene g = GarageScene.Load(0, 3, true);
		Player.Click(g.tiles[3].gameObject);
		Player.Click(g.twister);
		Player.Click(g.police);
		Assert.True(g.cars[3].isCarLocked);

		Unibiller.SetUpForTest(true, true);
		g.Open();
		Player.Click(g.tiles[3].gameObject);
		Player.Click(g.twister);
		Assert.False(g.cars[3].isCarLocked);
		// The police car on tile 3 is saved under car number 11, not 3.
		Assert.Equal(20f, PlayerPrefs.GetFloat("carVelocity11"));
		Assert.Equal(0, SecurePlayerPrefs.GetInt("isCarLocked11"));
		Assert.True(g.paint.activeSelf);
		Assert.False(g.twister.activeSelf);
		Assert.False(g.police.activeSelf);
		Assert.True(g.policeOff.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("achievementSteps16"));
		// As with a coin purchase, Go shows only after some frames.
		Player.Frame(10);
		Assert.True(g.go.activeSelf);
	}

	[Fact]
	public void APoliceCarTheStoreCountsIsUnlockedOnStart()
	{
		// A police purchase made before the reload is found when the garage loads again, which
		// unlocks the car and shows bought.
		Unibiller.SetUpForTest(true, true);
		GarageScene g = GarageScene.Load(0, 3, true);
		Player.Click(g.police);
		g.Open();
		Assert.False(g.cars[3].isCarLocked);
		Assert.True(g.policeOff.activeSelf);
		Assert.True(g.bought.activeSelf);
	}

	[Fact]
	public void WithoutTheStoreEachBuyButtonSaysSo()
	{
		Unibiller.SetUpForTest(true, false);
		GarageScene g = GarageScene.Load(0, 3, true);
		Player.Click(g.tiles[3].gameObject);
		foreach (GameObject button in new[] { g.ten, g.fifty, g.hundred, g.police, g.twister })
		{
			g.notAvailable.SetActive(false);
			g.notText.text = "";
			// Each button is only pressed, not released, before the checks, so the message comes
			// from the press.
			GarageScene.Press(button);
			Assert.True(g.notAvailable.activeSelf);
			Assert.Equal("In app purchase not \navailable in your country.", g.notText.text);
			Assert.False(button.renderer.enabled);
			Player.Frame(10);
			// The store's own buttons come back up while held.
			Assert.Equal(button != g.twister, button.renderer.enabled);
			GarageScene.Release();
		}
		// None of the buttons bought anything.
		Assert.Equal(3, Constants.numberOfTwisters);
		Assert.True(g.cars[3].isCarLocked);
	}
}
