/*
 * Plays the game scene through clicks, presses, touches and engine steps, using Program's Find,
 * Click, Press, Release, Wait and Screen. It then checks the managers' public state and the menus'
 * heights. RunTo, Tap and Jump chain steps and waits so that menu slides finish before each check.
 * The last two tests rebuild the engine with the title scene instead.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;

// The game's jobs, through the example's scenes, engine frames and clicks on the named objects.
public class GameTests
{
	static PlayerManagerLX Player => PlayerManagerLX.Instance;
	static LevelGeneratorLX Level => LevelGeneratorLX.Instance;
	static GUIManagerLX Gui => GUIManagerLX.Instance;
	static int Powers => LevelManagerLX.Instance.Powers();

	public GameTests()
	{
		Engine.Clear();
		Scenes.Game();
		// This first wait lets Awake and Start run on every script before any click.
		Wait(0.1f);
	}

	static bool Active(params string[] names) => names.All(n => Find(n).activeInHierarchy);
	static float Y(string name) => Find(name).transform.localPosition.y;
	/// <summary>
	/// This pairs the player's state with InputManagerLX.touchCount, the jump step count that
	/// landing resets to 1.
	/// </summary>
	static (PlayerManagerLX.PlayerState, int) Step => (Player.myState, InputManagerLX.touchCount);

	// Runs until the distance or the end of the run, and waits for the menus.
	static void RunTo(float distance)
	{
		while (Level.distance < distance && Player.SubEnabled) Engine.Step(Frame);
		// The wait leaves time for a menu to finish sliding in after the run stops.
		Wait(0.7f);
	}

	static void Tap(params string[] names)
	{
		foreach (string name in names)
		{
			Click(name);
			Wait(0.7f);
		}
	}

	// Rises before the obstacle and falls again at the given distance, then runs to the end.
	static void Jump(float to)
	{
		RunTo(21.2f);
		Press();
		// Falling starts at distance to - 5.6. A later fall misses more of the powers past the
		// gap.
		RunTo(to - 5.6f);
		Release();
		RunTo(80);
	}

	[Fact]
	public void PlayStartsTheRunOnce()
	{
		Tap("PlayTriggerer", "PauseShowButton");
		Assert.True(!Active("MainMenu") && Active("HUD") && Level.distance > 3);
		// A second Play while paused must not restart the run.
		Gui.ButtonUp(Find("PlayTriggerer").transform);
		Assert.False(Player.SubEnabled || Level.enabled);
	}

	[Fact]
	public void PressesStepThroughJumpDoubleJumpAndFlyUntilLanding()
	{
		Tap("PlayTriggerer");
		Press();
		Assert.Equal((PlayerManagerLX.PlayerState.Jump, 2), Step);
		Wait(0.2f);
		Release();
		Press();
		// After the first press gives Jump and a count of 2, a second press gives DoubleJump and
		// 3. A third gives Fly but leaves the count at 3.
		Assert.Equal((PlayerManagerLX.PlayerState.DoubleJump, 3), Step);
		Press();
		Assert.Equal((PlayerManagerLX.PlayerState.Fly, 3), Step);
		Release();
		Wait(1);
		// A press on a button is expected not to jump. This leaves the landed state, Drop with
		// count 1, that PlayerManagerLX.Update sets on the ground.
		Engine.Press(Screen(Find("PauseShowButton")));
		Engine.Step(Frame);
		Assert.Equal((PlayerManagerLX.PlayerState.Drop, 1), Step);
	}

	[Fact]
	public void HudShowsZeroPaddedDistanceAndPowers()
	{
		Tap("PlayTriggerer", "PauseShowButton");
		// The distance is padded to five digits and the powers to three; for example 23 shows as
		// "00023" and 7 as "007".
		Assert.Equal(((int)Level.distance).ToString("00000"), Find("Distance").GetComponent<TextMesh>().text);
		Assert.Equal(Powers.ToString("000"), Find("Powers").GetComponent<TextMesh>().text);
		Assert.InRange(Powers, 1, 99);
	}

	[Fact]
	public void PauseAndResumeSlideTheMenu_NeitherAfterACrash()
	{
		Tap("PlayTriggerer", "PauseShowButton");
		// Pausing slides the pause menu from its hidden y -6.5 to -1.2.
		Assert.Equal(-1.2f, Y("PauseMenu"), 3);
		Assert.False(Player.SubEnabled || Level.enabled);
		Tap("Resume");
		Assert.Equal(-6.5f, Y("PauseMenu"), 3);
		Assert.True(Player.SubEnabled && Level.enabled);
		RunTo(40);
		// After the obstacle crash, the pause button and presses must neither move the pause menu
		// nor bring the player back into play.
		Gui.ButtonUp(Find("PauseShowButton").transform);
		Press();
		Release();
		Wait(1);
		Assert.Equal(-6.5f, Y("PauseMenu"), 3);
		Assert.False(Player.SubEnabled);
	}

	[Fact]
	public void RetryFromPauseAndDefeat_QuitAndStartAgain()
	{
		Tap("PlayTriggerer", "PauseShowButton", "Retry");
		// A retry from pause restarts the level, so the distance is near zero again.
		Assert.True(Player.SubEnabled && Level.distance < 5 && Active("PauseShowButton"));
		RunTo(40);
		Tap("Retry");
		// Retry after a defeat slides the finish menu back up to its hidden 3.5.
		Assert.Equal(3.5f, Y("FinishMenu"), 3);
		Assert.True(Player.SubEnabled && !Player.Crashed() && Powers < 10);
		Tap("PauseShowButton", "Quit");
		Assert.True(Active("MainMenu") && !Active("HUD") && !Player.SubEnabled && !Level.enabled);
		Tap("PlayTriggerer");
		Assert.True(Active("HUD") && Player.SubEnabled && Level.enabled);
	}

	[Fact]
	public void AudioButtonSwapsItsTextureAndMutesTheMusic()
	{
		// The first click is expected to show audioOff (index 3) and mute the music; the second
		// shows audioOn (index 2) and unmutes it.
		for (int texture = 3; texture > 1; texture--)
		{
			Click("AudioEnabler");
			Assert.Equal(Gui.menuTextures[texture], Find("AudioEnabler").GetComponent<Renderer>().material.mainTexture);
			Assert.Equal(texture == 3, Gui.music.mute);
		}
	}

	[Fact]
	public void ShareShowsTheShareMenuInTheGameAndOnTheTitle()
	{
		Click("Share");
		Assert.True(Active("ShareMenu"));
		Engine.Clear();
		Scenes.Title();
		Click("Share");
		Assert.True(Active("ShareMenu"));
	}

	[Fact]
	public void ObstacleEndsTheRunAndSavesItsResults()
	{
		Tap("PlayTriggerer");
		RunTo(40);
		Assert.True(Player.Crashed() && !Gui.music.isPlaying && !Level.enabled);
		Assert.Equal(-1.2f, Y("FinishMenu"), 3);
		// The saved distance is the run's distance cut to an int, saved with its powers.
		Assert.Equal(((int)Level.distance, Powers), (PlayerPrefs.GetInt("Distance"), PlayerPrefs.GetInt("Powers")));
	}

	[Fact]
	public void FinishWinsFrom150PowersWithItsWord_ElseItIsADefeat()
	{
		Tap("PlayTriggerer");
		Jump(33);
		// Falling at 33 collects every power, so the word is FinishWords[2].
		Assert.True(Player.IsWin && Powers == 160);
		Assert.Equal(Gui.FinishWords[2], Find("FinishWord").GetComponent<SpriteRenderer>().sprite);
		Wait(5);
		Tap("Retry");
		Assert.Equal(-4.5f, Y("WinMenu"), 3);
		Jump(45);
		// Falling at 45 reaches the finish with 101 to 149 powers, which is a defeat, so the
		// finish word is expected to stay invisible.
		Assert.True(!Player.IsWin && Active("FinishMenu") && Powers is > 100 and < 150);
		Assert.Equal(0, Find("FinishWord").GetComponent<SpriteRenderer>().color.a);
	}

	[Fact]
	public void TouchOnAButtonPressesIt()
	{
		Find("InputManager").GetComponent<InputManagerLX>().useTouch = true;
		// With touch input on, a touch that begins and ends on the play button counts as a click.
		Engine.Touch(Screen(Find("PlayTriggerer")), TouchPhase.Began);
		Engine.Step(Frame);
		Engine.Touch(Screen(Find("PlayTriggerer")), TouchPhase.Ended);
		Engine.Step(Frame);
		Assert.True(Player.SubEnabled);
	}

	[Fact]
	public void TitlePlaysTeamAndGivesPressFeedback()
	{
		Engine.Clear();
		Scenes.Title();
		MainMenu menu = Find("MainMenu").GetComponent<MainMenu>();
		Click("team");
		Assert.True(menu.Team.IsPlaying("titel") && menu.clickMusic.isPlaying && menu.clickMusicList.Contains(menu.clickMusic.clip));
		Click("team");
		Assert.True(menu.Team.IsPlaying("title2"));
		Engine.Press(Screen(Find("play")));
		Engine.Step(Frame);
		// Pressing play is expected to shrink it to 0.8, set the next scene name and load
		// "Loading". Releasing it brings the scale back to 1.
		Assert.Equal((0.8f, "Sakurascene", "Loading"), (Find("play").transform.localScale.x, Globe.loadName, Application.loadedLevelName));
		Engine.Release(Screen(Find("play")));
		Engine.Step(Frame);
		Assert.Equal(1, Find("play").transform.localScale.x, 3);
	}
}
