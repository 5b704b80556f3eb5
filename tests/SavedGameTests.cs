/*
 * Checks how the game level saves and restores progress across runs. It covers the starting values
 * on a first run, then coins, twisters, power-up counts, volumes, cars, level results,
 * achievements and the user id kept after a quit. It also checks that secure entries are hidden in
 * the prefs file and read as zero when changed by hand. Game makes a first run by clearing solved
 * achievements and registering the levels. Start loads the game level and returns its Constants
 * after one frame, and Restart quits first so the save is written before the reload.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SavedGameTests : GameTest
{
	/// <summary>The first start of the game level.</summary>
	static Constants Game()
	{
		Constants.solvedAchievements = new AchievementStaticObject[3];
		Program.RegisterLevels();
		return Start();
	}

	static Constants Start()
	{
		Application.LoadLevel("game");
		Player.Frame();
		// The frame lets the level's start-up code run before the first Constants found is
		// returned.
		return Object.FindObjectsOfType<Constants>()[0];
	}

	/// <summary>Quit, which saves, and start again.</summary>
	static Constants Restart()
	{
		Application.Quit();
		return Start();
	}

	static Car CarOf(Constants c, int i)
	{
		// Each car slot holds its Car on its first child.
		return c.sc.cars[i].GetChild(0).GetComponent<Car>();
	}

	[Fact]
	public void FirstStartGivesTheStartingGameAndTheSecondKeepsTheSave()
	{
		Constants c = Game();
		Assert.Equal("120", c.txtNumberOfcoins.text);
		Assert.Equal("3", c.txtNumberOfTwistersChild.text);
		Assert.Equal(new[] { 3, 3, 3, 3, 1 }, new[] { Bomb.count, Missle.count, Oil.count, Nitro.count, Magneto.count });
		Assert.Equal(0.5f, c.music[0].volume);
		// Cars 0 and 1 are unlocked on a first run and car 2 is not.
		Assert.Equal(new[] { 1, 1, 0 }, new[] { 0, 1, 2 }.Select(i => SecurePlayerPrefs.GetInt("isBilable" + i)));
		Assert.Equal(new[] { 0, 10, 20 }, Constants.achievementsToSolve.Select(a => a.id));

		Constants.coins = 77;
		Constants.numberOfTwisters = 9;
		PlayerPrefs.SetInt("bombNumb", 1);
		SecurePlayerPrefs.SetInt("isBilable2", 1);
		// The volume of 0.2 set here must reach each car's audio after the restart.
		c.SetSoundsVolume(0.2f);
		c = Restart();
		Assert.Equal("77", c.txtNumberOfcoins.text);
		Assert.Equal("9", c.txtNumberOfTwisters.text);
		Assert.Equal(1, Bomb.count);
		Assert.Equal(3, Missle.count);
		Assert.Equal(1, SecurePlayerPrefs.GetInt("isBilable2"));
		Assert.Equal(0.2f, CarOf(c, 0).audio.volume);
	}

	[Fact]
	public void FirstStartNamesThePlayerFromAllFour()
	{
		Game();
		var seen = new System.Collections.Generic.HashSet<string>();
		// The name is cleared and the level restarted, up to 80 times, until all four starting
		// names have been picked.
		for (int i = 0; i < 80 && seen.Count < 4; i++)
		{
			seen.Add(PlayerPrefs.GetString("players_name"));
			PlayerPrefs.SetString("players_name", "");
			Start();
		}
		Assert.Equal(new[] { "Player 1", "Player 2", "Player 3", "Player 4" }, seen.OrderBy(n => n));
	}

	[Fact]
	public void MoneyIsStoredAndShown()
	{
		Constants c = Game();
		Constants.IncreaseAmountOfCoins(30);
		Constants.DecreaseAmountOfCoins(50);
		Constants.IncreaseAmountOfTwisters(4);
		Constants.DecreaseAmountOfTwisters(2);
		// 120 + 30 - 50 gives 100 coins and 3 + 4 - 2 gives 5 twisters, each change saved at once.
		Assert.Equal(100, SecurePlayerPrefs.GetInt("coins"));
		Assert.Equal(5, SecurePlayerPrefs.GetInt("twisters"));

		Constants.coins = 60;
		Constants.numberOfTwisters = 1;
		Constants.SaveCoinsValue();
		Assert.Equal(60, SecurePlayerPrefs.GetInt("coins"));
		Assert.Equal(1, SecurePlayerPrefs.GetInt("twisters"));
		Player.Frame();
		Assert.Equal("60", c.txtNumberOfcoinsChild.text);
		Assert.Equal("1", c.txtNumberOfTwisters.text);

		// A shop screen enabled after the change shows the saved amounts in its own texts.
		GameObject shop = Make("Shop");
		shop.SetActive(false);
		StateClass state = shop.AddComponent<StateClass>();
		state.txtNumberOfCoins = Make("Coins", shop.transform).AddComponent<TextMesh>();
		state.txtNumberOfTwisters = Make("Twisters", shop.transform).AddComponent<TextMesh>();
		shop.SetActive(true);
		Assert.Equal("60", state.txtNumberOfCoins.text);
		Assert.Equal("1", state.txtNumberOfTwisters.text);
	}

	[Fact]
	public void SavedCarIsPaintedOnTheNextStart()
	{
		Constants c = Game();
		Car car = CarOf(c, 1);
		car.maxVelocity = 450;
		car.isCarLocked = false;
		car.isSkin2Unlocked = true;
		car.setSkin2 = true;
		c.SaveCar(car, 1);

		c = Restart();
		car = CarOf(c, 1);
		// The saved top speed comes back as 450 while the default stays 400; skin 1 is unlocked as
		// well, and car 2 stays locked.
		Assert.Equal(new[] { 450f, 400f }, new[] { car.maxVelocity, car.velocityDefault });
		Assert.False(car.isCarLocked);
		Assert.True(car.isSkin1Unlocked && car.isSkin2Unlocked && !car.isSkin3Unlocked);
		Assert.True(car.setSkin2 && !car.setSkin1);
		Assert.True(CarOf(c, 2).isCarLocked);
		Assert.Equal(400f, CarOf(c, 2).velocityDefault);
	}

	[Fact]
	public void FinishedLevelKeepsTheBestAndUnlocksTheNext()
	{
		Game();
		Constants.coins = 130;
		Constants.SaveLevelProperties(50, 2, 10, 3, false, false, 1);
		// A result without the two flags saves the coins but neither unlocks level 4 nor solves an
		// achievement.
		Assert.Equal(130, SecurePlayerPrefs.GetInt("coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("isLevelUnlocked4"));
		Assert.All(Constants.solvedAchievements, a => Assert.Null(a));

		Constants.SaveLevelProperties(60, 1, 5, 3, true, true, 3);
		string[] keys = { "bestTime3", "bestRank3", "coinsPicked3", "numberOfStars3", "isLevelUnlocked4", "isMissionTwoDone3" };
		// The second result for level 3 keeps the better of each value: time 50 over 60, rank 1
		// over 2, coins 10 over 5. It also sets the unlock of level 4 and mission two as done.
		Assert.Equal(new[] { 50, 1, 10, 3, 1, 1 }, keys.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Equal(0, Constants.solvedAchievements[0].id);

		Constants.SaveLevelProperties(60, 3, 5, 17, true, false, 1);
		// Finishing level 17 does not unlock an 18th.
		Assert.Equal(0, PlayerPrefs.GetInt("isLevelUnlocked18"));
	}

	[Fact]
	public void SecureValuesComeBackAndTheFileHidesThem()
	{
		SecurePlayerPrefs.SetInt("coins", 98765);
		Application.Quit();
		// Once the quit has written the file, the plain number must not appear in it, yet reading
		// it back gives 98765 and an unknown key gives 0.
		Assert.DoesNotContain("98765", File.ReadAllText(Path.Combine(Application.persistentDataPath, "prefs")));
		Assert.Equal(98765, SecurePlayerPrefs.GetInt("coins"));
		Assert.Equal(0, SecurePlayerPrefs.GetInt("missing"));

		Application.AddLevel("secure", () => Make("Test").AddComponent<TestSecure>());
		Application.LoadLevel("secure");
		TextWriter console = System.Console.Out;
		var log = new StringWriter();
		// Console output is captured for two frames and the default writer is put back, so the
		// lines TestSecure prints can be compared.
		System.Console.SetOut(log);
		Player.Frame(2);
		System.Console.SetOut(console);
		Assert.Equal(new[] { "0", "0", Application.persistentDataPath }, log.ToString().Split('\n').Select(l => l.Trim()).Where(l => l != ""));
	}

	[Fact]
	public void AnEntryChangedByHandReadsZero()
	{
		Game();
		Application.Quit();
		byte[] coins = System.Convert.FromBase64String(PlayerPrefs.GetString("coins"));
		coins[16] ^= 8; // the first byte of the IV, after the 16-byte salt: "120" would read as "920"
		PlayerPrefs.SetString("coins", System.Convert.ToBase64String(coins));
		// The twisters entry is overwritten with a plain int, and both changed entries must read
		// as 0 on the next start.
		PlayerPrefs.SetInt("twisters", 9);

		Constants c = Start();
		Assert.Equal("0", c.txtNumberOfcoins.text);
		Assert.Equal("0", c.txtNumberOfTwisters.text);
	}

	[Fact]
	public void AchievementsUnlockAfterTheirStepsAndStaySolved()
	{
		Game();
		// Achievement 0 is solved with one step, while achievement 20 needs more than two.
		AchievementUnlock.achievementUnlock.SetProgress(0);
		Assert.Contains(Constants.solvedAchievements, a => a != null && a.id == 0 && a.isUnlocked);
		AchievementUnlock.achievementUnlock.SetProgress(20);
		AchievementUnlock.achievementUnlock.SetProgress(20);
		Assert.DoesNotContain(Constants.solvedAchievements, a => a != null && a.id == 20);

		Restart();
		Assert.DoesNotContain(Constants.achievementsToSolve, a => a.id == 0);
		// The steps toward 20 survive the restart, so one more step solves it, and the solved 0 is
		// no longer offered.
		AchievementUnlock.achievementUnlock.SetProgress(20);
		Assert.Contains(Constants.solvedAchievements, a => a != null && a.id == 20 && a.isUnlocked);
	}

	[Fact]
	public void UserIdIsMadeOnceAndKept()
	{
		Application.AddLevel("id", () => Make("Id").AddComponent<SetUniqueUserID>());
		Application.LoadLevel("id");
		Player.Frame();
		string id = PlayerPrefs.GetString("unique_id");
		// The id made on the first run is 20 characters long and stays unchanged after a quit and
		// reload.
		Assert.Equal(20, id.Length);

		Application.Quit();
		Application.LoadLevel("id");
		Player.Frame();
		Assert.Equal(id, PlayerPrefs.GetString("unique_id"));
	}
}
