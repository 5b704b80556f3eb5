/*
 * Drives race scenes built by RaceScene through whole frames and checks the racing rules. It
 * covers coin pickup and magnets, the missile, bomb, oil and nitro power-ups and their greyed-out
 * buttons, air turns that pay coins and a power-up, the place ranking and map pins, a mission's
 * rewards and the scenery scripts. Each test loads a fresh scene, steps it with Player.Frame and
 * drives input through keys, clicks and touches. It then reads back static counters in Constants
 * and the power-up classes, saved PlayerPrefs keys and the state of scene objects. Frame counts
 * are chosen to land just before or just after the moment a rule takes effect.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	/// <summary>
	/// True when any object is named with the given name plus the "(Clone)" suffix Unity gives
	/// instantiated copies, so it tells whether a prefab of that name has been spawned.
	/// </summary>
	static bool Shown(string name)
	{
		return Object.FindObjectsOfType<Transform>().Any(t => t.name == name + "(Clone)");
	}

	[Fact]
	public void DrivingIntoACoinPaysItOnceAndTakesItAway()
	{
		RaceScene s = RaceScene.Load(1, 0, 8);
		GameObject coin = s.Coin(51, 0);
		// The scene runs 52 frames before the arrow key is held, so the car only reaches the coin
		// at x 51 while driving.
		Player.Frame(52);
		Input.SetKey(KeyCode.RightArrow, true);
		Player.Frame(80);
		// A single coin from zero leaves coins, score and current score each at exactly one
		// coinValue, which shows it was paid only once.
		Assert.Equal(Constants.coinValue, Constants.coins);
		Assert.Equal(Constants.coinValue, Constants.score);
		Assert.Equal(Constants.coinValue, Constants.currentScoreValue);
		// Range(5, 7) gives ids 5 to 11, and each of those achievement step counters must read 1
		// after the one coin.
		Assert.All(Enumerable.Range(5, 7), id => Assert.Equal(1, PlayerPrefs.GetInt("achievementSteps" + id)));
		Assert.True(coin.audio.isPlaying);
		// The coin still plays its sound but is deactivated, so it cannot be picked up again.
		Assert.False(coin.activeSelf);
	}

	[Fact]
	public void AMagnetUsesOneSavedAndDrawsTheCoinsInItsRange()
	{
		RaceScene s = RaceScene.Load(1, 0, 8);
		// Two magnets are set so the saved count can be seen dropping to 1.
		Magneto.count = 2;
		GameObject near = s.Coin(54, 3), far = s.Coin(70, 3);
		Player.Frame(80);
		Assert.Equal(1, PlayerPrefs.GetInt("magnetoNumb"));
		Assert.False(near.activeSelf);
		Assert.Equal(Constants.coinValue, Constants.coins);
		// The far coin at x 70 is outside the magnet's range and stays where it was placed.
		Assert.Equal(70, far.transform.position.x);
	}

	[Fact]
	public void AMissileTapUsesOneWaitsItsCooldownAndKnocksTheNearestCarAhead()
	{
		RaceScene s = RaceScene.Race(0, 4);
		Caster missile = s.casters[0];
		Player.Frame(50);
		// The nearest rival is just behind car 4; the target is the nearest ahead.
		Car target = s.Rivals.Where(c => c.transform.position.x > 24).OrderBy(c => c.transform.position.x).First();
		Player.Click(missile.gameObject);
		Assert.Equal(2, Missle.count);
		// Only the missile key drops from 3 to 2; the other saved power-up counts stay at 3.
		Assert.Equal(new[] { 3, 2, 3, 3 }, new[] { "bombNumb", "missleNumb", "oilNumb", "nitroNumb" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Equal("x2", missile.countText.text);
		Assert.Equal(1, s.mission.progress);
		Player.Frame(25);
		// Twenty-five frames into the cooldown, the button's scroll bar is about half full.
		Assert.InRange(missile.scrollBar.localScale.x, 0.5f, 0.6f);
		// A click during the cooldown must not use another missile, so the count stays at 2.
		Player.Click(missile.gameObject);
		Assert.Equal(2, Missle.count);

		Player.Frame(50);
		Assert.True(Shown("Boom"));
		// Only the target car is knocked over, read as a non-zero roll angle; every other rival
		// stays flat.
		Assert.All(s.Rivals, c => Assert.Equal(c == target, c.transform.eulerAngles.z != 0));
	}

	[Fact]
	public void ABombGoesOffOnTheFirstRivalToReachItOnly()
	{
		RaceScene s = RaceScene.Race(0, 8);
		Player.Frame(50);
		// The first rival to reach the bomb is the furthest forward of those still behind x 47.
		Car first = s.Rivals.Where(c => c.transform.position.x < 47).OrderBy(c => -c.transform.position.x).First();
		Player.Click(s.casters[1].gameObject);
		Assert.Equal(2, Bomb.count);
		Player.Frame(300);
		// After 300 frames the bomb has gone off and removed itself.
		Assert.Empty(Object.FindObjectsOfType<Bomb>());
		Assert.True(Shown("Boom"));
		Assert.All(s.Rivals, c => Assert.Equal(c == first, c.transform.eulerAngles.z != 0));
	}

	[Fact]
	public void OilSlowsTheCarsInItUntilTheyLeaveOrItFades()
	{
		RaceScene s = RaceScene.Race(0, 8);
		Player.Frame(50);
		Player.Click(s.casters[2].gameObject);
		// Right after the drop the player's car reads acceleration 1 and top speed 2, one fifth of
		// the 5 and 10 it returns to at the end.
		Assert.Equal(1, s.Mine.acceleration, 4);
		Assert.Equal(2, s.Mine.maxVelocity, 4);
		bool slowed = false;
		for (int i = 0; i < 160; i++)
		{
			Player.Frame();
			// The rivals are checked every frame, because each one is slowed only while it crosses
			// the oil.
			slowed |= s.Rivals.Any(c => c.acceleration < 2);
		}
		Assert.True(slowed);
		Assert.Empty(Object.FindObjectsOfType<Oil>());
		// After 160 frames the oil has faded and every car is back to acceleration 5 and top speed
		// 10.
		Assert.All(s.cars, c => Assert.Equal(5, c.acceleration, 4));
		Assert.All(s.cars, c => Assert.Equal(10, c.maxVelocity, 4));
	}

	[Fact]
	public void NitroMultipliesItsOwnersSpeedForItsTime()
	{
		RaceScene s = RaceScene.Race();
		Player.Frame(50);
		// A finger kept on the button uses one.
		Input.SetTouches(Camera.main.WorldToScreenPoint(s.casters[3].transform.position));
		Player.Frame();
		Assert.Equal(2, Nitro.count);
		// Nitro doubles the owner's values, taking top speed from 10 to 20 and acceleration from 5
		// to 10.
		Assert.Equal(20, s.Mine.maxVelocity);
		Assert.Equal(10, s.Mine.acceleration);
		Player.Frame(60);
		// Sixty frames later the boost is over, the Nitro object is gone, and the count stays at
		// the 2 left after the one use.
		Assert.Equal(10, s.Mine.maxVelocity);
		Assert.Equal(5, s.Mine.acceleration);
		Assert.Empty(Object.FindObjectsOfType<Nitro>());
		Assert.Equal(2, Nitro.count);
	}

	[Fact]
	public void AButtonWithNoneLeftIsGreyedOutAndDoesNothing()
	{
		RaceScene s = RaceScene.Load(1);
		// With no missiles left, the first frames must grey out the button before it is clicked.
		Missle.count = 0;
		Player.Frame(102);
		Caster missile = s.casters[0];
		Player.Click(missile.gameObject);
		Assert.Equal(0, Missle.count);
		Assert.Empty(Object.FindObjectsOfType<Missle>());
		// The button is grey at 60 percent alpha, has no collider to click, no cooldown bar and no
		// count text.
		Assert.Equal(new Color(.5f, .5f, .5f, .6f), missile.GetComponent<SpriteRenderer>().color);
		Assert.False(missile.collider2D.enabled);
		Assert.False(missile.scrollBar.gameObject.activeSelf);
		Assert.Equal("", missile.countText.text);
		// No magnet saved: its button is greyed out and the car gets none.
		Assert.False(s.casters[4].collider2D.enabled);
		Assert.Null(s.Mine.GetComponent<Magneto>());
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(10, 2)]
	public void EachTurnInTheAirPaysMoreAndThreeInOneJumpGiveAPowerUp(int level, int turns)
	{
		RaceScene s = RaceScene.Race(level);
		Car car = s.Mine;
		// Thrown up spinning at 19 degrees a frame.
		System.Action<int> jump = frames =>
		{
			car.transform.localPosition = new Vector3(0, 5, 0);
			car.rigidbody2D.velocity = new Vector2(1, 15);
			car.rigidbody2D.angularVelocity = 950;
			Player.Frame(frames);
		};
		// Nineteen frames at 19 degrees make 361 degrees, just past one full turn, so 19 * turns +
		// 1 frames finish the given number of turns; the InlineData pairs level 10 with two turns
		// before the first 5 coins are paid.
		jump(19 * turns + 1);
		Assert.Equal(5, Constants.coins);
		// Landing starts the count again.
		car.transform.localPosition = Vector3.zero;
		car.rigidbody2D.angularVelocity = 0;
		Player.Frame(2);
		jump(19 * turns + 1);
		// The second jump pays 5 again rather than more, which shows that landing reset the count;
		// the four power-up counts, 3 each, still total 12.
		Assert.Equal(10, Constants.coins);
		Assert.Equal(12, Missle.count + Bomb.count + Oil.count + Nitro.count);
		Player.Frame(19 * turns);
		// Each further turn in the same jump pays double the last one, 10 and then 20, taking
		// coins from 10 to 20 and then to 40.
		Assert.Equal(20, Constants.coins);
		Player.Frame(19 * turns);
		Assert.Equal(40, Constants.coins);
		// The third turn in one jump adds one power-up: the total goes from 12 to 13, one saved
		// count reaches 4, and a Prize is spawned.
		Assert.Equal(13, Missle.count + Bomb.count + Oil.count + Nitro.count);
		Assert.Equal(4, new[] { "bombNumb", "missleNumb", "oilNumb", "nitroNumb" }.Max(k => PlayerPrefs.GetInt(k)));
		Assert.True(Shown("Prize"));
	}

	[Fact]
	public void ThePlayerIsRankedByDistanceToTheFinishAndThePinsFollowTheCars()
	{
		RaceScene s = RaceScene.Race(0, 8);
		// The overtake sounds sit on the grandparent of the player's car.
		AudioSource[] sounds = s.Mine.transform.parent.parent.GetComponents<AudioSource>();
		Assert.Equal("1", s.place.text);
		// The rivals come from behind and pass: the first pass is too soon for the sound.
		for (int i = 0; i < 300 && s.place.text == "1"; i++) Player.Frame();
		Assert.Equal("2", s.place.text);
		Assert.DoesNotContain(sounds, a => a.isPlaying);
		// Wait up to 300 frames for fifth place, by which time an overtake sound is playing.
		for (int i = 0; i < 300 && s.place.text != "5"; i++) Player.Frame();
		Assert.Contains(sounds, a => a.isPlaying);

		Assert.All(s.pins.Where(p => p.gameObject.activeSelf), p =>
		{
			// Each shown pin sits at -4 plus 0.008 times its car's x, so a car at x 500 puts its
			// pin at 0, always at height 3.4.
			Assert.Equal(-4 + 0.008f * p.car.transform.position.x, p.transform.position.x, 3);
			Assert.Equal(3.4f, p.transform.position.y, 4);
		});
	}

	[Fact]
	public void MissionTwoFillsItsBarAndPaysOneTwisterThatStays()
	{
		// Level 5 and 3 twisters are set before loading so the reward can be seen moving the count
		// to 4.
		Constants.currentLevel = 5;
		Constants.numberOfTwisters = 3;
		RaceScene s = RaceScene.Load(1, 2, 8);
		Transform t = s.race.transform;
		GameObject crate = RaceScene.Obj("Crate", t, 20);
		crate.AddComponent<Rigidbody2D>();
		crate.AddComponent<Collider2D>();
		// The crate is wired to the scene's mission, car selection and explosion the way a mission
		// object is.
		DestroyObjectsMissionControler crash = crate.AddComponent<DestroyObjectsMissionControler>();
		crash.mission = s.mission;
		crash.selectCar = s.sc;
		crash.particleObject = s.boom;
		GameObject enemy = RaceScene.Obj("Enemy", t, 51);
		enemy.AddComponent<Collider2D>().isTrigger = true;
		HitEnemyMissionControler hit = enemy.AddComponent<HitEnemyMissionControler>();
		hit.mission = s.mission;
		hit.lvl = 2;
		// The enemy at x 51 is the second of two objectives for mission level 2.
		hit.missionObjectivesCount = 2;
		Player.Frame(52);

		// The stand-in has no collisions, so the car's hit is the crate's speed.
		crate.rigidbody2D.velocity = new Vector2(5, 0);
		Player.Frame();
		// A hit at speed 5 is too soft and leaves the crate; speed 15 breaks it and fills half the
		// bar, one objective of two.
		Assert.True(crate.activeSelf);
		crate.rigidbody2D.velocity = new Vector2(15, 0);
		Player.Frame(2);
		Assert.False(crate.activeSelf);
		Assert.Equal(0.5f, s.mission.fillBar.localScale.x);

		Input.SetKey(KeyCode.RightArrow, true);
		Player.Frame(50);
		// Driving 50 frames reaches the enemy, which fills the bar, unlocks car 3 in the secure
		// save and pays one twister.
		Assert.Equal(1, s.mission.fillBar.localScale.x);
		Assert.True(s.cars[3].isBilable);
		Assert.Equal(1, SecurePlayerPrefs.GetInt("isBilable3"));
		Assert.Equal(4, Constants.numberOfTwisters);
		Input.SetKey(KeyCode.RightArrow, false);

		// R restarts the race. After 60 frames the new scene's bar is still full and the twister
		// count stays at 4 in memory and in the save, so the reward is paid only once.
		Input.SetKey(KeyCode.R, true);
		Player.Frame();
		Input.SetKey(KeyCode.R, false);
		Player.Frame(60);
		Assert.Equal(1, RaceScene.Now.mission.fillBar.localScale.x);
		Assert.Equal(4, Constants.numberOfTwisters);
		Assert.Equal(4, SecurePlayerPrefs.GetInt("twisters"));
	}

	[Fact]
	public void TheSceneryScrollsCyclesAndSounds()
	{
		RaceScene s = RaceScene.Load(1);
		Transform t = s.race.transform;
		Parallax sky = RaceScene.Obj("Sky", t).AddComponent<Parallax>();
		sky.gameObject.AddComponent<MeshRenderer>();
		sky.cam = s.cam.transform;
		PlayFramesInLoopSprite lights = RaceScene.Obj("Lights", t).AddComponent<PlayFramesInLoopSprite>();
		SpriteRenderer sprite = lights.gameObject.AddComponent<SpriteRenderer>();
		lights.frames = new[] { new Sprite(), new Sprite() };
		PlayPoliceSound police = RaceScene.Obj("Police", t).AddComponent<PlayPoliceSound>();
		police.source = police.gameObject.AddComponent<AudioSource>();
		MeshRenderer car = RaceScene.Obj("Police car", police.transform).AddComponent<MeshRenderer>();
		GameObject smoke = RaceScene.Obj("Smoke", t);
		smoke.AddComponent<ParticleSystem>();
		smoke.AddComponent<MeshRenderer>();
		smoke.AddComponent<ParticleFix>();
		RotationParticle award = RaceScene.Obj("Award", t).AddComponent<RotationParticle>();
		award.particleAward = RaceScene.Obj("Spark", null);
		award.isActive = true;
		Player.Frame(52);
		// After 52 frames the smoke's render queue is 3100, the award has spawned its spark and
		// the siren is playing.
		Assert.Equal(3100, smoke.renderer.sharedMaterial.renderQueue);
		Assert.True(Shown("Spark"));
		Assert.True(police.source.isPlaying);

		Input.SetKey(KeyCode.RightArrow, true);
		Player.Frame(50);
		// Driving moves the camera, and the sky scrolls its texture offset forward.
		Assert.True(sky.renderer.material.mainTextureOffset.x > 0);
		Sprite was = sprite.sprite;
		Player.Frame(4);
		// The two frames alternate every 4 frames, so after 8 frames the first sprite is back.
		Assert.NotSame(was, sprite.sprite);
		Player.Frame(4);
		Assert.Same(was, sprite.sprite);

		// The siren starts again while it is seen, not when it is not.
		police.source.Stop();
		Player.Frame();
		Assert.True(police.source.isPlaying);
		police.source.Stop();
		// Disabling the police car's renderer makes it unseen, so the stopped siren stays off.
		car.enabled = false;
		Player.Frame();
		Assert.False(police.source.isPlaying);
	}
}
