/*
 * Checks the garage's power-up shop: the button that swaps it with the car panel, the two
 * power-ups chosen for the race, buying power-ups with coins, and the slider that turns twisters
 * into coins. Each test loads a garage with a coin balance and a twister balance, then acts
 * through simulated clicks or a press and release. It reads both the balances in Constants and
 * what was saved.
 */
using UnityEngine;
using Xunit;

public class PowerUpShopTests : GameTest
{
	[Fact]
	public void PowerUpsButtonSwapsThePanelsAndSelectsTheCarAgain()
	{
		GarageScene g = GarageScene.Load(100, 3);
		// Tile 1 is picked first so the test can see the selection return when the car panel comes
		// back.
		Player.Click(g.tiles[1].gameObject);
		Player.Click(g.showPu);
		Assert.True(g.puPanel.activeSelf);
		Assert.False(g.carPanel.activeSelf);
		foreach (CarSelection tile in g.tiles) Assert.False(tile.btnOrangeBackground.activeSelf);

		Player.Click(g.showPu);
		Assert.False(g.puPanel.activeSelf);
		Assert.True(g.carPanel.activeSelf);
		Assert.True(g.tiles[1].btnOrangeBackground.activeSelf);
		Assert.Equal("Truck", g.carName.text);
	}

	static bool Picked(PuSelectBtn pick)
	{
		// A pick counts as taken when its sprite shows and its collider is off, so it cannot be
		// clicked again.
		return pick.GetComponent<SpriteRenderer>().enabled && !pick.collider.enabled;
	}

	[Fact]
	public void ANewPickPushesOutTheOldest()
	{
		GarageScene g = GarageScene.Load(100, 3);
		Player.Click(g.showPu);
		// Picks 0 and 4 are taken at the start.
		Assert.True(Picked(g.picks[0]) && Picked(g.picks[4]));
		Player.Click(g.picks[1].gameObject);
		Player.Click(g.picks[3].gameObject);
		// The newest pick becomes the first index and the older one the second; picks 0 and 4 are
		// released, as their colliders are on again.
		Assert.Equal(3, Constants.selectedFirstIndex);
		Assert.Equal(1, Constants.selectedSecondIndex);
		Assert.True(Picked(g.picks[1]) && Picked(g.picks[3]));
		Assert.False(g.picks[0].GetComponent<SpriteRenderer>().enabled || g.picks[4].GetComponent<SpriteRenderer>().enabled);
		Assert.True(g.picks[0].collider.enabled);

		Player.Click(g.showPu);
		Assert.True(g.shown[0].powerUps[3].activeSelf);
		Assert.False(g.shown[0].powerUps[0].activeSelf);
		Assert.True(g.shown[1].powerUps[1].activeSelf);
		Assert.False(g.shown[1].powerUps[4].activeSelf);
		Assert.True(g.lists[0].pus[3].activeSelf);
		Assert.False(g.lists[0].pus[0].activeSelf);
		// Counts show as "x" and a number: three of pick 3 and one of pick 1.
		Assert.Equal("x3", g.lists[0].pus[3].GetComponentInChildren<TextMesh>().text);
		Assert.Equal("x1", g.lists[1].pus[1].GetComponentInChildren<TextMesh>().text);
	}

	[Fact]
	public void BuyingPowerUpsAddsAndSavesThem()
	{
		GarageScene g = GarageScene.Load(450, 3);
		Player.Click(g.showPu);
		// buys[k] steps achievement ids[k], so the ids follow the order of the buttons, not their
		// own order.
		int[] ids = { 24, 26, 25, 27, 23 };
		for (int k = 0; k < 5; k++)
		{
			Player.Click(g.buys[k].gameObject);
			Assert.Equal(1, PlayerPrefs.GetInt("achievementSteps" + ids[k]));
		}
		Assert.Equal("x4", g.pus[0].countText[0].text);
		Assert.Equal("x2", g.pus[1].countText[0].text);
		// The five purchases cost 450 - 50 = 400 coins in all.
		Assert.Equal(50, Constants.coins);
		// With 50 coins left, buy 0 shows disabled and buy 1 does not, so their prices lie on
		// either side of 50.
		Assert.True(g.buys[0].btnDisabledReleased.activeSelf);
		Assert.False(g.buys[0].btnDefault.renderer.enabled);
		Assert.False(g.buys[1].btnDisabledReleased.activeSelf);

		g.Open();
		Assert.Equal(50, Constants.coins);
		// The bought counts survive loading the garage again, with one more of each power-up;
		// magnet stands at 2.
		Assert.Equal(new[] { 4, 2, 4, 4, 4 }, new[] { Bomb.count, Magneto.count, Nitro.count, Oil.count, Missle.count });
	}

	[Fact]
	public void BuyingWithTooFewCoinsOpensTheOutOfMoneyPanel()
	{
		GarageScene g = GarageScene.Load(30, 3);
		Player.Click(g.showPu);
		Player.Click(g.buys[1].gameObject);
		Assert.True(g.noMoney.activeSelf);
		// Magneto stays at 1 and the 30 coins stay, so buy 1 costs more than 30.
		Assert.Equal(1, Magneto.count);
		Assert.Equal(30, Constants.coins);
	}

	[Fact]
	public void TwistersTurnIntoCoinsOnTheSlider()
	{
		// The garage starts with 0 coins and 2 twisters.
		GarageScene g = GarageScene.Load(0, 2);
		// Saved with nothing moved: the upgrades judge the balance of 0.
		Player.Click(g.save);
		Assert.True(g.ups[0].btnDisabled.activeSelf);

		Player.Click(g.showPu);
		Assert.True(g.buys[0].btnDisabledReleased.activeSelf);
		// Three clicks offer both twisters: 1000 coins for 2, which is 500 a twister.
		for (int i = 0; i < 3; i++) Player.Click(g.convert);
		Assert.Equal("1000", g.slider.txtNumberOfCoins.text);
		Assert.Equal("0", g.slider.txtNumberOfTwisters.text);

		Vector3 stop = g.slider.pos[1];
		// Released half a unit right of stop 1, the handle snaps to that stop: 500 coins for 1
		// twister.
		GarageScene.Press(stop + Vector3.right * 0.5f);
		GarageScene.Release();
		Assert.Equal(stop, g.slider.slider.position);
		Assert.Equal("500", g.slider.txtNumberOfCoins.text);
		Assert.Equal("1", g.slider.txtNumberOfTwisters.text);

		// Saving applies the slider, giving 0 + 500 coins and 2 - 1 twisters, saves both and sets
		// the slider back to index 0; 500 coins is enough to enable buy 0.
		Player.Click(g.save);
		Assert.Equal(500, Constants.coins);
		Assert.Equal(1, Constants.numberOfTwisters);
		Assert.Equal(500, SecurePlayerPrefs.GetInt("coins"));
		Assert.Equal(1, SecurePlayerPrefs.GetInt("twisters"));
		Assert.Equal(0, g.slider.index);
		Assert.True(g.buys[0].btnDefault.renderer.enabled);
		Assert.False(g.buys[0].btnDisabledReleased.activeSelf);

		// A button of negative price steps back to the first stop.
		ConvertTwister convert = g.convert.GetComponent<ConvertTwister>();
		// One click moves the slider off the first stop, so the negative price has a stop to step
		// back from.
		Player.Click(g.convert);
		convert.price = -1;
		Player.Click(g.convert);
		Assert.Equal(g.slider.pos[0], g.slider.slider.position);
		Assert.Equal("500", g.slider.txtNumberOfCoins.text);
		convert.price = 1;

		// The last twister goes; then the handle stays at rest, whatever is dragged.
		Player.Click(g.convert);
		Player.Click(g.save);
		GarageScene.Press(stop);
		GarageScene.Release();
		// 500 + 500 = 1000 coins, and with no twisters left the handle stays 3.6 left of the
		// slider.
		Assert.Equal(1000, Constants.coins);
		Assert.Equal(-3.6f, g.slider.slider.position.x - g.slider.transform.position.x, 3);
	}
}
