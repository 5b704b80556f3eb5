/*
 * Builds the level scene with RaceScene and checks both of its screens. The level screen shows a
 * level's saved records and locks levels past the saved one. The race hands the chosen car to the
 * player and takes it back on leaving. Records are set in PlayerPrefs before loading, and a screen
 * opens only at frame 51, so each test runs at least that many frames before it checks anything.
 * Driving is checked by simulated keys and touches against ranges of velocity and pitch.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void TheLevelScreenOpensOnTheCurrentLevelAndShowsAnotherOnAClick()
	{
		// Level 9 is saved with a rank, a time, 40 coins, two stars and mission one done; level 3
		// has only a time.
		PlayerPrefs.SetInt("level", 9);
		PlayerPrefs.SetInt("bestRank9", 2);
		PlayerPrefs.SetInt("bestTime9", 75);
		PlayerPrefs.SetInt("coinsPicked9", 40);
		PlayerPrefs.SetInt("numberOfStars9", 2);
		PlayerPrefs.SetInt("isMissionOneDone9", 1);
		PlayerPrefs.SetInt("bestTime3", 50);
		RaceScene s = RaceScene.Load(0);
		Player.Frame(51);

		// The title is the levelTitle "track 9" shown in capitals, and the coins read 40/80.
		Assert.Equal(new[] { "2", "75 s", "40/80", "TRACK 9" }, s.texts.Take(4).Select(t => t.text));
		Assert.Equal(new[] { true, false, false, true }, s.marks.Select(m => m.activeSelf));
		Assert.Equal(new[] { true, true, false }, s.buttons[9].starsArray.Select(m => m.activeSelf));
		Assert.False(s.buttons[9].imgLock.activeSelf);
		Assert.True(s.go.activeSelf);
		// Level 9 is on the second page; the page button turns back to the first.
		Assert.Equal(-12, s.buttons[0].levelC1.position.x);
		// Each click shifts both pages by 12 along x: page 1 goes back to 0 and page 2 back to 12.
		Player.Click(s.page);
		Assert.Equal(0, s.buttons[0].levelC1.position.x);
		Assert.Equal(12, s.buttons[0].levelC2.position.x);
		Player.Click(s.page);
		Assert.Equal(0, s.buttons[0].levelC2.position.x);
		// Opened again, it stays on the second page and the page button still turns back.
		s.levelScreen.SetActive(false);
		s.levelScreen.SetActive(true);
		Assert.Equal(0, s.buttons[0].levelC2.position.x);
		Player.Click(s.page);
		Assert.Equal(12, s.buttons[0].levelC2.position.x);

		// Reached through the saved level, level 3 can be played.
		Player.Click(s.buttons[3].gameObject);
		Assert.Equal("50 s", s.texts[1].text);
		Assert.True(s.go.activeSelf);
		Assert.True(s.buttons[3].btnLevelActive.activeSelf);
		Assert.False(s.buttons[9].btnLevelActive.activeSelf);
		Assert.True(s.buttons[3].audio.isPlaying);
		Assert.Equal(3, Constants.currentPlayingLevel);
	}

	[Fact]
	public void ALockedLevelHidesGoAndLevelZeroIsAlwaysPlayable()
	{
		// With no saved progress, only level 0 is open.
		RaceScene s = RaceScene.Load(0);
		Player.Frame(52);
		Assert.True(s.go.activeSelf);

		Player.Click(s.buttons[3].gameObject);
		Assert.False(s.go.activeSelf);
		Assert.True(s.buttons[3].imgLock.activeSelf);

		Player.Click(s.buttons[0].gameObject);
		Assert.True(s.go.activeSelf);
	}

	[Fact]
	public void TheRaceGivesTheChosenCarToThePlayerAndLeavingHandsItBack()
	{
		// Opens the race screen on level 2 with car 1.
		RaceScene s = RaceScene.Load(1, 2, 1);
		Car car = s.Mine;
		// The garage leaves the wheels still.
		car.frontWheel.rigidbody2D.isKinematic = true;
		// Once the race opens, the wheels move freely again, the car is on layer 9, and Score has
		// replaced EnemyAI.
		Player.Frame(52);
		Assert.False(car.frontWheel.rigidbody2D.isKinematic);
		Assert.Equal(9, car.gameObject.layer);
		Assert.NotNull(car.GetComponent<Score>());
		Assert.Null(car.GetComponent<EnemyAI>());
		Assert.False(car.isAi);
		// The race camera follows the car: car 1's holder is built at x 6*2 - 6 = 6.
		Assert.Equal(new Vector3(6, 0, -10), s.cam.transform.position);
		Assert.Same(car, s.pins[0].car);
		Assert.Same(car, s.left.ctrl);
		Assert.Same(car, s.right.ctrl);
		// pins[2] is car 1's own pin, hidden because the player uses pins[0].
		Assert.False(s.pins[2].gameObject.activeSelf);
		// Four others are taken out, with their pins.
		Assert.Equal(4, s.cars.Count(c => !c.transform.parent.gameObject.activeSelf));
		// Car i is shown exactly when its pin pins[i+1] is, except car 1, whose pin is off while
		// the car races.
		Assert.All(Enumerable.Range(0, 9), i => Assert.Equal(s.cars[i].gameObject.activeInHierarchy, s.pins[i + 1].gameObject.activeSelf || i == 1));
		// Only the second start sound plays.
		Assert.Equal(new[] { false, true, false }, s.starts.Select(a => a.isPlaying));
		Assert.True(s.tracks[2].gameObject.activeSelf);
		Assert.True(s.backs[2].gameObject.activeSelf);
		Assert.False(s.levelScreen.activeSelf);

		// Closing gives the car back to the AI and loads the scene again, so RaceScene.Now is a
		// new scene that opens on the race after 51 frames.
		Player.Click(s.close);
		Assert.True(car.isAi);
		Assert.Null(car.GetComponent<Score>());
		Assert.NotNull(car.GetComponent<EnemyAI>());
		Assert.NotSame(s, RaceScene.Now);
		s = RaceScene.Now;
		Player.Frame(51);
		Assert.True(s.race.activeSelf);

		// Pressing R restarts the level, which builds yet another scene.
		Input.SetKey(KeyCode.R, true);
		Player.Frame();
		Assert.NotSame(s, RaceScene.Now);
	}

	[Fact]
	public void TheArrowsAndTheGasButtonDriveTheCar()
	{
		RaceScene s = RaceScene.Race();
		Rigidbody2D body = s.Mine.rigidbody2D;
		AudioSource engine = s.Mine.transform.parent.audio;
		// The touch lands on the gas button's screen position.
		Input.SetTouches(Camera.main.WorldToScreenPoint(s.right.transform.position));
		Player.Frame(50);
		Assert.InRange(body.velocity.x, 4.8f, 5);
		Assert.InRange(engine.pitch, 1.45f, 1.5f);
		Input.SetTouches();

		// The left arrow brakes at half the force, then backs up to half the top speed.
		Input.SetKey(KeyCode.LeftArrow, true);
		Player.Frame(50);
		Assert.InRange(body.velocity.x, 2.4f, 2.6f);
		Player.Frame(200);
		Assert.InRange(body.velocity.x, -5.1f, -5);
		Input.SetKey(KeyCode.LeftArrow, false);

		Input.SetKey(KeyCode.RightArrow, true);
		Player.Frame(200);
		// Held for 200 frames, the right arrow reaches the top speed of 10, twice what the touch
		// reached in 50 frames, with the engine pitch at 2.
		Assert.InRange(body.velocity.x, 10, 10.1f);
		Assert.InRange(engine.pitch, 2, 2.01f);

		// Each press of P toggles the pause, so the key is released for a frame before the second
		// press resumes the game.
		Input.SetKey(KeyCode.P, true);
		Player.Frame();
		Input.SetKey(KeyCode.P, false);
		Player.Frame();
		Assert.Equal(0, Time.timeScale);
		Input.SetKey(KeyCode.P, true);
		Player.Frame();
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void BothArrowsJumpTheAirTurnsTheCarAndAStuckCarIsTurnedBack()
	{
		RaceScene s = RaceScene.Race();
		Car car = s.Mine;
		Rigidbody2D body = car.rigidbody2D;
		// Holding both arrows together shows both rotate arrows.
		Input.SetKey(KeyCode.LeftArrow, true);
		Input.SetKey(KeyCode.RightArrow, true);
		Player.Frame(2);
		Assert.True(car.rotateArrowLeft.activeSelf && car.rotateArrowRight.activeSelf);
		Input.SetKey(KeyCode.RightArrow, false);
		Input.SetKey(KeyCode.LeftArrow, false);
		Player.Frame(10);

		// Off a ramp: left turns it one way, right the other.
		car.transform.position += Vector3.up * 3;
		// Lifted 3 units and moving up, the car is in the air when the arrows act.
		body.velocity = new Vector2(1, 5);
		Input.SetKey(KeyCode.LeftArrow, true);
		Player.Frame(10);
		// Positive angular velocity is counter-clockwise, so left turns the car counter-clockwise
		// and right turns it clockwise.
		Assert.True(body.angularVelocity > 0);
		Input.SetKey(KeyCode.LeftArrow, false);
		Input.SetKey(KeyCode.RightArrow, true);
		Player.Frame(20);
		Assert.True(body.angularVelocity < 0);
		Input.SetKey(KeyCode.RightArrow, false);

		// On its roof and still.
		car.transform.localPosition = Vector3.zero;
		car.transform.eulerAngles = new Vector3(0, 0, 180);
		body.velocity = Vector2.zero;
		body.angularVelocity = 0;
		Player.Frame(50);
		// After 50 frames the angle has moved off 180 toward upright, landing between 90 and
		// 179.9.
		Assert.InRange(car.transform.eulerAngles.z, 90, 179.9f);
	}

	[Fact]
	public void LowGravityLightensTheCarsAndJumperDoublesItsCarsJump()
	{
		RaceScene s = RaceScene.Load(1, 3);
		// Both components are added before the race opens, so they are present when it starts.
		s.tracks[3].gameObject.AddComponent<LowGravity>();
		s.Mine.gameObject.AddComponent<Jumper>();
		Player.Frame(52);
		// Low gravity sets every car's gravity scale to 0.2 and its reset force to -200; only the
		// player's car carries Jumper, and its jump_power reads 20.
		Assert.All(s.cars, c => Assert.Equal(0.2f, c.rigidbody2D.gravityScale, 4));
		Assert.All(s.cars, c => Assert.Equal(-200, c.resetForce));
		Assert.Equal(20, s.Mine.jump_power);
	}
}
