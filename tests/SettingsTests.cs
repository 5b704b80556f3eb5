/*
 * Builds a small menu level by hand with a settings screen and checks its behaviour. It covers the
 * mute buttons, dragging on and stepping the volume bars, saving the typed player name, the reset
 * prompt and data wipe, screen switching by button and Escape, and the rotating, wrapped tips.
 * Level registers a level whose builder captures the created components in locals, then returns
 * them once the level is loaded and has run a frame. The helpers press the mouse on world objects,
 * open the settings and compare the volume pins with the bar marks. Volumes map to the marks in
 * tenths, so mark 5 is 0.5 and mark 10 is 1.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
	/// <summary>
	/// The second tip, which replaces the opening one.
	/// </summary>
	const string Tip1 = "Like our page on Facebook and earn 250\nextra coins";

	// The menu (tip text, settings button) and the hidden settings: mute buttons, two volume bars of
	// eleven marks, name field, back button, and the reset button with its hidden prompt.
	static (ShowHideButton open, SettingsScript s, SettingsScreen reset, TextMesh tip) Level()
	{
		ShowHideButton open = null;
		SettingsScript s = null;
		SettingsScreen reset = null;
		TextMesh tip = null;
		// The builder runs when the level loads, so the locals are set only after LoadLevel.
		Application.AddLevel("menu", () =>
		{
			GameObject cam = Make("Main Camera");
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3(0, 0, -10);
			cam.AddComponent<Camera>();

			Constants c = Make("Constants").AddComponent<Constants>();
			c.txtNumberOfcoins = c.txtNumberOfcoinsChild = Make("Coins").AddComponent<TextMesh>();
			c.txtNumberOfTwisters = c.txtNumberOfTwistersChild = Make("Twisters").AddComponent<TextMesh>();
			c.music = new List<AudioSource> { Make("Music").AddComponent<AudioSource>() };
			GameObject cars = Make("Cars");
			// The cars object is inactive and holds no cars; it also serves as every achievement
			// group.
			cars.SetActive(false);
			c.sc = cars.AddComponent<SelectCar>();
			c.sc.cars = new Transform[0];
			c.groupOfAchievements0 = c.groupOfAchievements1 = c.groupOfAchievements2 = c.groupOfAchievements3 = cars;

			GameObject menu = Make("Menu");
			tip = Make("Tip", menu.transform).AddComponent<TextMesh>();
			menu.AddComponent<ChangeQuickTipText>().txtQuickTip = tip;
			tip.gameObject.AddComponent<TextMeshMultiline>();
			TextOutline outline = tip.gameObject.AddComponent<TextOutline>();
			outline.shadows = new List<GameObject>();
			for (int i = 0; i < 2; i++) outline.shadows.Add(Make("Shadow", tip.transform).AddComponent<TextMesh>().gameObject);

			GameObject set = Make("Settings");
			set.SetActive(false);
			s = set.AddComponent<SettingsScript>();
			s.c = c;
			s.txtPlayerName = Make("Name", set.transform).AddComponent<TextMesh>();
			open = Switch(Button(menu, -6, 4), set, menu);
			ShowHideButton back = Switch(Button(set, -6, 3), menu, set);
			back.backButton = true;
			s.btnDecreaseSound = Button(set, -4, 1);
			s.btnIncreaseSound = Button(set, 4, 1);
			s.btnDecreaseMusic = Button(set, -4, -1);
			s.btnIncreaseMusic = Button(set, 4, -1);
			// Each on and off pair shares one spot, so only the active button of a pair can be
			// clicked there.
			s.btnSoundOn = Button(set, 6, 1);
			s.btnSoundOff = Button(set, 6, 1);
			s.btnMusicOn = Button(set, 6, -1);
			s.btnMusicOff = Button(set, 6, -1);
			s.pinSoundPointer = Make("Sound pin", set.transform);
			s.pinMusicPointer = Make("Music pin", set.transform);
			s.soundPositions = Bar(s, set, 1, out s.positionsSound);
			s.soundPositions.soundOrMusic = true;
			s.musicPositions = Bar(s, set, -1, out s.positionsMusic);

			reset = Button(set, -6, -4).AddComponent<SettingsScreen>();
			reset.cont = c;
			// Pressed-state objects are placed at x 50, away from the buttons they belong to.
			reset.btnResetPressed = Button(set, 50, 0);
			GameObject q = reset.questionContainer = Make("Prompt", set.transform);
			q.SetActive(false);
			q.AddComponent<MoveInPopupWindow>();
			reset.txtQuestion = reset.txtQuestionChild = Make("Question", q.transform).AddComponent<TextMesh>();
			ClearData yes = Button(q, -2, -4).AddComponent<ClearData>();
			yes.cont = c;
			yes.pressedState = Button(q, 50, 0);
			CloseWindow no = Button(q, 2, -4).AddComponent<CloseWindow>();
			no.windowToClose = q;
			no.pressedState = Button(q, 50, 0);
		});
		Application.LoadLevel("menu");
		Player.Frame();
		return (open, s, reset, tip);
	}

	static GameObject Button(GameObject parent, float x, float y)
	{
		// Each button has a sprite, a 2D collider so it can be clicked, and an audio source whose
		// volume follows the sound setting.
		GameObject go = Make("Button", parent.transform);
		go.transform.position = new Vector3(x, y, 0);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<Collider2D>();
		go.AddComponent<AudioSource>();
		return go;
	}

	static ShowHideButton Switch(GameObject go, GameObject show, GameObject hide)
	{
		ShowHideButton b = go.AddComponent<ShowHideButton>();
		b.toShow = new[] { show };
		b.toHide = new[] { hide };
		b.btnPressedState = Button(go.transform.parent.gameObject, 50, 0);
		return b;
	}

	static OnSettingsBarClick Bar(SettingsScript s, GameObject parent, float y, out GameObject[] marks)
	{
		GameObject bar = Make("Bar", parent.transform);
		bar.transform.position = new Vector3(0, y, 0);
		bar.AddComponent<Collider>().size = new Vector2(6, 1);
		// Eleven marks half a unit apart, from -2.5 to 2.5 around the bar, give one mark per tenth
		// of volume.
		marks = new GameObject[11];
		for (int i = 0; i < 11; i++)
		{
			marks[i] = Make("Mark", bar.transform);
			marks[i].transform.localPosition = new Vector3((i - 5) * 0.5f, 0, 0);
		}
		OnSettingsBarClick b = bar.AddComponent<OnSettingsBarClick>();
		b.ss = s;
		return b;
	}

	static void Mouse(GameObject at, bool down)
	{
		// The mouse is placed on the object's screen point and the button is set before the frame,
		// so the press or release is seen in that frame.
		Input.mousePosition = Camera.main.WorldToScreenPoint(at.transform.position);
		Input.SetMouseButton(0, down);
		Player.Frame();
	}

	static void Open(ShowHideButton open)
	{
		Player.Click(open.gameObject);
		// Ten frames let the screen switch finish before the test goes on.
		Player.Frame(10);
	}

	static void AtMark(GameObject pin, GameObject[] marks, int mark)
	{
		Assert.Equal(marks[mark].transform.position, pin.transform.position);
	}

	[Fact]
	public void OpeningShowsTheVolumesAndTheButtonsMuteAndUnmute()
	{
		var (open, s, _, _) = Level();
		Open(open);
		// Music starts at 0.5, on mark 5, and sound starts at full, on mark 10.
		AtMark(s.pinMusicPointer, s.positionsMusic, 5);
		AtMark(s.pinSoundPointer, s.positionsSound, 10);
		Assert.True(s.btnSoundOn.activeSelf);
		Assert.False(s.btnMusicOff.activeSelf);

		Player.Click(s.btnSoundOn);
		// Muting sound sets it to 0 in the save and on the buttons' audio, leaves music at 0.5 and
		// swaps in the off button.
		Assert.Equal(0f, PlayerPrefs.GetFloat("soundVolume"));
		Assert.Equal(0f, open.audio.volume);
		Assert.Equal(0.5f, s.c.music[0].volume);
		Assert.True(s.btnSoundOff.activeSelf);
		AtMark(s.pinSoundPointer, s.positionsSound, 0);

		Player.Click(s.btnMusicOn);
		Assert.Equal(0f, s.c.music[0].volume);
		Assert.False(s.btnMusicOn.activeSelf);
		AtMark(s.pinMusicPointer, s.positionsMusic, 0);

		Player.Click(s.btnMusicOff);
		Player.Click(s.btnSoundOff);
		// Unmuting restores 0.5 for both, not the full sound volume from before.
		Assert.Equal(0.5f, s.c.music[0].volume);
		Assert.Equal(0.5f, open.audio.volume);
		Assert.True(s.btnMusicOn.activeSelf);
		Assert.True(s.btnSoundOn.activeSelf);
	}

	[Fact]
	public void DraggingOnABarSetsItsVolumeAndReleaseSetsTheButtons()
	{
		var (open, s, _, _) = Level();
		Open(open);
		Mouse(s.positionsSound[3], true);
		// Pressing on mark 3 sets sound to 0.3 and moves the pin there.
		Assert.Equal(0.3, PlayerPrefs.GetFloat("soundVolume"), 3);
		AtMark(s.pinSoundPointer, s.positionsSound, 3);
		Mouse(s.positionsSound[0], true);
		Assert.Equal(0f, open.audio.volume);
		Assert.True(s.btnSoundOn.activeSelf);
		// The mute buttons change only on release: while the press is held at 0, the on button
		// still shows.
		Mouse(s.positionsSound[0], false);
		Assert.True(s.btnSoundOff.activeSelf);

		Mouse(s.positionsMusic[10], true);
		Mouse(s.positionsMusic[10], false);
		Assert.Equal(1f, s.c.music[0].volume);
		AtMark(s.pinMusicPointer, s.positionsMusic, 10);
		// A new press on the mark applied last applies it again after a mute.
		Player.Click(s.btnMusicOn);
		Mouse(s.positionsMusic[10], true);
		Assert.Equal(1f, s.c.music[0].volume);
	}

	[Fact]
	public void StepButtonsMoveTheVolumesAndSetAllSounds()
	{
		var (open, s, _, _) = Level();
		Open(open);
		Player.Click(s.btnIncreaseSound);
		Player.Click(s.btnDecreaseSound);
		Player.Click(s.btnIncreaseMusic);
		// Sound 1 + 0.1 - 0.1 gives 0.9, so the rise stops at 1; music 0.5 + 0.1 gives 0.6, on
		// mark 6.
		Assert.Equal(0.9, open.audio.volume, 3);
		Assert.Equal(0.6, s.c.music[0].volume, 3);
		AtMark(s.pinMusicPointer, s.positionsMusic, 6);
		// Six steps down from 0.6 reach 0 and show the off button.
		for (int i = 0; i < 6; i++) Player.Click(s.btnDecreaseMusic);
		Assert.Equal(0, PlayerPrefs.GetFloat("musicVolume"), 3);
		Assert.True(s.btnMusicOff.activeSelf);
		AtMark(s.pinMusicPointer, s.positionsMusic, 0);
		// SetAllSounds gives music, the buttons' audio and the saved sound volume the same value.
		s.c.SetAllSounds(0.2f);
		Assert.Equal(0.2f, s.c.music[0].volume);
		Assert.Equal(0.2f, open.audio.volume);
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("soundVolume"));
	}

	[Fact]
	public void VolumesStopAtZero()
	{
		var (open, s, _, _) = Level();
		// Eleven steps down reach 0 and stay there, and both on buttons are hidden when the screen
		// opens.
		for (int i = 0; i < 11; i++)
		{
			s.c.DecreaseMusicVolume();
			s.c.DecreaseSoundVolume();
		}
		Assert.Equal(0f, PlayerPrefs.GetFloat("musicVolume"));
		Assert.Equal(0f, PlayerPrefs.GetFloat("soundVolume"));
		Open(open);
		AtMark(s.pinMusicPointer, s.positionsMusic, 0);
		Assert.False(s.btnMusicOn.activeSelf);
		Assert.False(s.btnSoundOn.activeSelf);
	}

	[Fact]
	public void TypedNameIsSavedWhenTheSettingsClose()
	{
		var (open, s, _, _) = Level();
		string name = PlayerPrefs.GetString("players_name");
		Open(open);
		// A backspace and a Z replace the last character of the name, and the change is saved only
		// when Escape closes the settings.
		Input.inputString = "\bZ";
		Player.Frame();
		Assert.Equal(name, PlayerPrefs.GetString("players_name"));
		Input.SetKey(KeyCode.Escape, true);
		Player.Frame();
		Assert.Equal(name.Remove(name.Length - 1) + "Z", PlayerPrefs.GetString("players_name"));
	}

	[Fact]
	public void ResetAsksThenDeletesTheSaveAndStartsAFirstRun()
	{
		var (open, _, reset, _) = Level();
		Open(open);
		Constants.coins = 700;
		Constants.currentLevel = 4;
		OpenScreensAfterRestart.openScreens = 2;
		ButtonMove.movement = new Vector3(12, 0, 0);
		Player.Click(reset.gameObject);
		Assert.Equal("All your game data will be deleted\npermamently. Proceed?", reset.txtQuestion.text);
		// The question shows, but nothing is deleted until the yes button is clicked.
		Assert.Equal(700, Constants.coins);

		Player.Click(reset.questionContainer.GetComponentInChildren<ClearData>().gameObject);
		// Confirming returns coins to the first-run 120 and resets level and open screens to 0,
		// while the button movement's x is flipped from 12 to -12.
		Assert.Equal(120, Constants.coins);
		Assert.Equal(0, Constants.currentLevel);
		Assert.Equal(0, OpenScreensAfterRestart.openScreens);
		Assert.Equal(-12, ButtonMove.movement.x);
	}

	[Fact]
	public void ShowHideButtonAndEscapeSwitchScreens()
	{
		var (open, s, _, _) = Level();
		GameObject menu = open.toHide[0];
		Mouse(open.gameObject, true);
		// Holding the mouse shows the pressed image and hides the button, but the screens switch
		// only after the release plus nine frames.
		Assert.True(open.btnPressedState.renderer.enabled);
		Assert.False(open.renderer.enabled);
		Assert.False(s.gameObject.activeSelf);
		Mouse(open.gameObject, false);
		Player.Frame(9);
		Assert.True(s.gameObject.activeSelf);
		Assert.False(menu.activeSelf);

		// Escape on the settings screen acts as the back button.
		Input.SetKey(KeyCode.Escape, true);
		Player.Frame();
		Assert.True(menu.activeSelf);
		Assert.False(s.gameObject.activeSelf);
	}

	[Fact]
	public void PromptPopsInAndClosesOnRelease()
	{
		var (open, _, reset, _) = Level();
		GameObject q = reset.questionContainer;
		Open(open);
		Player.Click(reset.gameObject);
		Player.Frame(23);
		// The prompt overshoots to about 1.2 after 23 frames and settles to 1 thirty frames later.
		Assert.Equal(1.2, q.transform.localScale.x, 1);
		Player.Frame(30);
		Assert.Equal(1, q.transform.localScale.x, 3);

		CloseWindow no = q.GetComponentInChildren<CloseWindow>();
		Mouse(no.gameObject, true);
		Assert.True(no.pressedState.renderer.enabled);
		Assert.True(q.activeSelf);
		// The no button closes the prompt on release, not on press.
		Mouse(no.gameObject, false);
		Assert.False(q.activeSelf);
	}

	[Fact]
	public void TipsChangeAfter3sThenEvery5sWrappedAndOutlined()
	{
		var (_, _, _, tip) = Level();
		TextOutline outline = tip.GetComponent<TextOutline>();
		Player.Frame(144);
		// After 145 frames the opening tip still shows; ten frames later the second tip shows on
		// the text and on its outline shadows.
		Assert.Equal("Ready to ride?", tip.text);
		Player.Frame(10);
		Assert.Equal(Tip1, tip.text);
		Assert.Equal(Tip1, outline.shadows[1].GetComponent<TextMesh>().text);
		Player.Frame(2000);
		// Another 2000 frames cycle through the tips and back to the opening one.
		Assert.Equal("Ready to ride?", tip.text);
	}

	[Fact]
	public void LongWordsStayWholeOnTheirOwnLines()
	{
		var (_, _, _, tip) = Level();
		// With a line size of 3, every word longer than that stays whole on a line of its own.
		tip.GetComponent<TextMeshMultiline>().lineSize = 3;
		tip.text = "abcdefgh ijklmn op";
		Player.Frame();
		Assert.Equal("abcdefgh\nijklmn\nop", tip.text);
	}
}
