/*
 * Drives the garage scene built by GarageScene through simulated clicks, presses and frames. After
 * each action it checks which buttons and panels show, the coin and twister balances in Constants,
 * and the keys written to PlayerPrefs and SecurePlayerPrefs. Every test starts by loading a garage
 * with a coin balance and a twister balance. Prices are read off the change in balance, as when
 * 1000 coins drop to 860 after one upgrade.
 */
using UnityEngine;
using Xunit;

public class GarageTests : GameTest
{
	// Points of a stat on show: part 1 the default points, part 0 the upgrade points.
	static int Shown(DrawStat stat, int part)
	{
		// Counts the slots under pointsHolder whose child at index part has a negative local z, so
		// the result runs from zero up to the number of slots.
		Transform slots = stat.pointsHolder.transform;
		int count = 0;
		for (int i = 0; i < slots.childCount; i++) if (slots.GetChild(i).GetChild(part).localPosition.z < 0) count++;
		return count;
	}

	[Fact]
	public void PickingATileShowsItsCarAndButtons()
	{
		// The garage starts with 100 coins and 3 twisters; tile 1 holds a locked car whose price
		// equals the whole balance.
		GarageScene g = GarageScene.Load(100, 3);
		Player.Click(g.tiles[1].gameObject);
		Assert.Equal("Truck", g.carName.transform.GetChild(0).GetComponent<TextMesh>().text);
		Assert.Equal("100", g.carPrice.text);
		Assert.Equal(4, Shown(g.stats[0], 1));
		Assert.Equal(7, Shown(g.stats[2], 1));
		Transform slots = g.stats[0].pointsHolder.transform;
		// Slot 7 is fully opaque and slot 8 is faded, so the opacity split falls between the
		// eighth and ninth slots.
		Assert.Equal(1f, slots.GetChild(7).GetComponent<SpriteRenderer>().color.a);
		Assert.True(slots.GetChild(8).GetComponent<SpriteRenderer>().color.a < 1);
		Assert.True(g.buyCar.activeSelf);
		Assert.False(g.go.activeSelf);
		Assert.True(g.tiles[1].btnOrangeBackground.activeSelf);
		Assert.False(g.tiles[0].btnOrangeBackground.activeSelf);
		// Picking the tile also writes the car's velocity under a key that ends in its car number.
		Assert.Equal(20f, PlayerPrefs.GetFloat("carVelocity1"));

		// Tile 3 offers the twister button in place of Buy, tile 2 shows only a mission text, and
		// tile 0, an unlocked car, shows Go.
		Player.Click(g.tiles[3].gameObject);
		Assert.True(g.twister.activeSelf);
		Assert.False(g.buyCar.activeSelf);

		Player.Click(g.tiles[2].gameObject);
		Assert.True(g.mission.gameObject.activeSelf);
		Assert.Equal("Win level 5", g.mission.text);
		Assert.False(g.buyCar.activeSelf || g.go.activeSelf || g.twister.activeSelf);

		// Going back to an unlocked car hides the mission text that tile 2 showed.
		Player.Click(g.tiles[0].gameObject);
		Assert.True(g.go.activeSelf);
		Assert.False(g.mission.gameObject.activeSelf);
	}

	[Fact]
	public void BuyingACarUnlocksItAndShowsGoLater()
	{
		GarageScene g = GarageScene.Load(150, 3);
		Player.Click(g.tiles[1].gameObject);
		// Buying at 100 leaves 150 - 100 = 50 coins, and the unlock is stored as 0 under
		// isCarLocked1 in SecurePlayerPrefs.
		Player.Click(g.buyCar);
		Assert.Equal(50, Constants.coins);
		Assert.False(g.cars[1].isCarLocked);
		Assert.Equal(0, SecurePlayerPrefs.GetInt("isCarLocked1"));
		Assert.True(g.paint.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("achievementSteps17"));
		// Go does not show at once; it appears within ten frames of the purchase.
		Assert.False(g.go.activeSelf);
		Player.Frame(10);
		Assert.True(g.go.activeSelf);
	}

	[Fact]
	public void UpgradingAStatTakesItsPriceAndAddsAPoint()
	{
		GarageScene g = GarageScene.Load(1000, 3);
		Upgrade speed = g.ups[0];
		// The button acts on release: a press only shows btnPressed, and the price is taken when
		// Release runs.
		GarageScene.Press(speed.gameObject);
		Assert.True(speed.btnPressed.activeSelf);
		GarageScene.Release();
		Assert.True(speed.btnDefault.activeSelf);
		Assert.False(speed.btnPressed.activeSelf);
		// With four points on show, the rule in the comment below gives (4*3/2+1)*20 = 140, and
		// 1000 - 140 = 860.
		Assert.Equal(860, Constants.coins);
		Assert.Equal(4, Shown(g.stats[0], 1));
		Assert.Equal(1, Shown(g.stats[0], 0));

		// Five points: the next price is (5*4/2+1)*20.
		Player.Click(speed.gameObject);
		// 860 - 220 = 640, and the balance is saved to SecurePlayerPrefs as well as held in
		// Constants.
		Assert.Equal(640, Constants.coins);
		Assert.Equal(640, SecurePlayerPrefs.GetInt("coins"));
		// Two upgrades raise car 0's saved velocity from the 20 it has before any upgrade to 30.
		Assert.Equal(30f, PlayerPrefs.GetFloat("carVelocity0"));
	}

	[Fact]
	public void AStatAtItsMaximumHasNoButtonsAndOpensMaximumUpgraded()
	{
		GarageScene g = GarageScene.Load(1000, 3);
		Upgrade turn = g.ups[2];
		Player.Click(turn.gameObject);
		// 440 fits the price rule with seven points on show, (7*6/2+1)*20 = 440, and this one
		// purchase takes the turn stat to its maximum.
		Assert.Equal(560, Constants.coins);
		Assert.False(turn.btnDefault.activeSelf || turn.btnPressed.activeSelf || turn.btnDisabled.activeSelf);
		// Neither saving nor switching the root off and on brings a button back for a stat at its
		// maximum.
		Player.Click(g.save);
		Assert.False(turn.btnDefault.activeSelf || turn.btnDisabled.activeSelf);
		g.root.SetActive(false);
		g.root.SetActive(true);
		Assert.False(turn.btnDefault.activeSelf);

		// Clicking a maxed stat opens the max panel and charges nothing, and rotate_speed reads
		// 40.
		Player.Click(turn.gameObject);
		Assert.True(g.max.activeSelf);
		Assert.Equal(560, Constants.coins);
		Assert.Equal(40f, g.cars[0].rotate_speed);
		Player.Click(g.ok);
		Assert.False(g.max.activeSelf);
	}

	[Fact]
	public void SkinsAreBoughtPickedAndPutOnTheCar()
	{
		GarageScene g = GarageScene.Load(100, 3);
		// As with upgrades, the paint screen opens on release, not on press.
		GarageScene.Press(g.paint);
		Assert.False(g.paintScreen.activeSelf);
		GarageScene.Release();
		Assert.True(g.paintScreen.activeSelf);

		// Skin keys count from 1 and end in the car number, so skins[1] on car 0 is saved as
		// isSkin2Unlocked0.
		Player.Click(g.skins[1].gameObject);
		Assert.True(g.skins[1].btnPressed.renderer.enabled);
		Assert.False(g.skins[0].btnPressed.renderer.enabled);
		Assert.Equal("50", g.price.text);
		// The skin costs 50 coins, which leaves 100 - 50 = 50.
		Player.Click(g.skinBuy);
		Assert.Equal(50, Constants.coins);
		Assert.False(g.skins[1].lockImage.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("isSkin2Unlocked0"));
		Assert.Equal(1, PlayerPrefs.GetInt("achievementSteps18"));
		Assert.Equal(1, PlayerPrefs.GetInt("achievementSteps19"));

		// skins[2] is priced in twisters: 2 of the 3 are spent, leaving 1.
		Player.Click(g.skins[2].gameObject);
		Assert.Equal("2", g.price.text);
		Player.Click(g.skinTwister);
		Assert.Equal(1, Constants.numberOfTwisters);
		Assert.Equal(1, PlayerPrefs.GetInt("isSkin3Unlocked0"));
		foreach (int id in new[] { 20, 21, 22 }) Assert.Equal(1, PlayerPrefs.GetInt("achievementSteps" + id));

		// Go applies the chosen skin everywhere: the car's flags, the saved isSkin3Set0, the tile
		// image at index 2 and the preview child at index 2.
		Player.Click(g.skinGo);
		Assert.False(g.paintScreen.activeSelf);
		Assert.True(g.cars[0].setSkin3);
		Assert.False(g.cars[0].setSkin1);
		Assert.Equal(1, PlayerPrefs.GetInt("isSkin3Set0"));
		Assert.True(g.tiles[0].arrayOfImages[2].activeSelf);
		Assert.False(g.tiles[0].arrayOfImages[0].activeSelf);
		Assert.True(g.preview.images[0].GetChild(2).gameObject.activeSelf);
		Assert.False(g.preview.images[0].GetChild(0).gameObject.activeSelf);

		Player.Click(g.paint);
		Player.Click(g.back);
		Assert.False(g.paintScreen.activeSelf);
	}

	[Fact]
	public void TooFewCoinsOrTwistersOpenOnlyTheOutOfMoneyPanel()
	{
		// With 10 coins and no twisters, every purchase below fails the same way, and nothing is
		// spent or unlocked.
		GarageScene g = GarageScene.Load(10, 0);
		Player.Click(g.tiles[1].gameObject);
		Player.Click(g.buyCar);
		Assert.True(g.noMoney.activeSelf);
		Assert.True(g.cars[1].isCarLocked);

		// The panel is closed by hand between attempts, so each check sees only the latest
		// attempt.
		g.noMoney.SetActive(false);
		Player.Click(g.tiles[0].gameObject);
		Player.Click(g.ups[0].gameObject);
		Assert.True(g.noMoney.activeSelf);
		Assert.Equal(20f, g.cars[0].maxVelocity);

		g.noMoney.SetActive(false);
		Player.Click(g.paint);
		Player.Click(g.skins[1].gameObject);
		Player.Click(g.skinBuy);
		Assert.True(g.noMoney.activeSelf);
		Assert.False(g.cars[0].isSkin2Unlocked);

		g.noMoney.SetActive(false);
		Player.Click(g.skins[2].gameObject);
		Player.Click(g.skinTwister);
		Assert.True(g.noMoney.activeSelf);
		Assert.False(g.cars[0].isSkin3Unlocked);
		Assert.Equal(10, Constants.coins);
	}

	static bool At(GameObject pointer, GameObject spot)
	{
		// The pointer counts as on the spot within 0.01 world units, so a pointer still moving
		// toward it fails.
		return (pointer.transform.position - spot.transform.position).magnitude < 0.01f;
	}

	[Fact]
	public void HintsLeadToTheFirstPowerUpAndNeverShowAgain()
	{
		// The frame counts give each pointer move time to finish: 320 frames after opening paint
		// and 110 after going back.
		GarageScene g = GarageScene.Load(100, 3);
		Player.Click(g.paint);
		Player.Frame(320);
		Assert.True(At(g.pointer, g.spots[2]));
		Assert.EndsWith("Select this skin", g.tipLeft.text);

		Player.Click(g.back);
		Player.Frame(110);
		Assert.True(At(g.pointer, g.spots[4]));
		Assert.Equal("To buy powerups\nclick on this button", g.tipRight.text);

		// A pick within half a second moves the pointer on from ShowPowerups' slower move.
		Player.Click(g.showPu);
		Player.Frame(20);
		Player.Click(g.picks[2].gameObject);
		Player.Frame(80);
		Assert.True(At(g.pointer, g.spots[6]));

		// Buying the picked power-up ends the hints: after 500 frames the pointer rests on the
		// last spot, hidden along with the skip button.
		Player.Click(g.buys[2].gameObject);
		Player.Frame(500);
		Assert.True(At(g.pointer, g.spots[9]));
		Assert.False(g.pointer.activeSelf);
		Assert.False(g.skip.gameObject.activeSelf);

		// After g.Open() the same steps show no hint: the pointer stays at the origin and both
		// tips stay blank, so finished hints are kept across loads.
		g.Open();
		Player.Click(g.paint);
		Player.Frame(320);
		Player.Click(g.back);
		Player.Click(g.showPu);
		Player.Frame(110);
		Assert.Equal(Vector3.zero, g.pointer.transform.position);
		Assert.Equal("", g.tipLeft.text + g.tipRight.text);
	}
}
