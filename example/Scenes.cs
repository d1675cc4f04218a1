// The scenes that Unity would load, built in code. Art is blank: empty named placeholders.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Buttons go on this layer, and the input manager's mask is 1 &lt;&lt; 5 = 32, so its raycasts
	/// hit only objects on this layer.
	/// </summary>
	const int ButtonLayer = 5;

	/// <summary>
	/// Builds every object before any script runs, because Engine.Step sends Awake and Start only
	/// on the next frame. This is why every field can be set here first.
	/// </summary>
	public static void Game()
	{
		MainCamera();
		GUIManagerLX gui = Make("GUIManager").AddComponent<GUIManagerLX>();
		gui.music = gui.gameObject.AddComponent<AudioSource>();
		gui.music.clip = new AudioClip { name = "music" };
		// Both overlays start with alpha 0, so they are invisible until the GUI fades them in.
		gui.overlay = Sprite("Overlay", 0, new Color(0, 0, 0, 0));
		gui.OverlayFinish = Sprite("OverlayFinish", 0, new Color(1, 1, 1, 0));
		// The order sets the indices: 0 arrowOn, 1 arrowOff, 2 audioOn, 3 audioOff. The audio test
		// reads index 3 after the first click and index 2 after the second.
		gui.menuTextures = new[] { "arrowOn", "arrowOff", "audioOn", "audioOff" }.Select(n => new Texture2D { name = n }).ToArray();
		// Index 2, "perfect", is the word the tests expect for a run that gets all 160 powers.
		gui.FinishWords = new[] { "good", "great", "perfect" }.Select(n => new Sprite { name = n }).ToArray();
		// The main menu's three buttons sit at x -2, 0 and 2 at its height 1, as laid out by Menu.
		gui.mainMenuElements = new[] { Make("Background"), Menu("MainMenu", 1, 0, "PlayTriggerer", "AudioEnabler", "Share"),
			Make("Logo", 0, 3), Make("Frame"), Button("MainArrow", 7, 4) };
		GameObject hud = Make("HUD");
		gui.guiTexts = new[] { Make("Distance", -6, 4, hud).AddComponent<TextMesh>(), Make("Powers", 5, 4, hud).AddComponent<TextMesh>() };
		gui.mainGUIElements = new[] { hud, Make("PowerIcon", 4, 4, hud), Button("PauseShowButton", 7.5f, 4) };
		// Each menu waits where the GUI code slides it away to.
		gui.pauseElements = new[] { Menu("PauseMenu", -6.5f, 0, "Resume", "Retry", "Quit") };
		gui.finishMenu = Menu("FinishMenu", 3.5f, 2, "Retry", "Quit");
		gui.WinMenu = new[] { Menu("WinMenu", -4.5f, -1, "Retry", "Quit"), Sprite("FinishWord", 1, new Color(1, 1, 1, 0)).gameObject };
		// Only the main menu and the win pieces start visible. The win pieces are hidden by alpha
		// 0 instead.
		foreach (GameObject hidden in new[] { hud, gui.mainGUIElements[2], gui.pauseElements[0], gui.finishMenu }) hidden.SetActive(false);

		Make("InputManager").AddComponent<InputManagerLX>().mask = 1 << ButtonLayer;
		// The player starts on y -2, which matches PlayerManagerLX's ground, and has a 1×1×1 box
		// for the trigger overlap test.
		Make("Player", -4, -2).AddComponent<PlayerManagerLX>().gameObject.AddComponent<BoxCollider>();
		Make("LevelManager").AddComponent<LevelManagerLX>();
		// 160 powers on the ground, with a gap for the obstacle: rising only over it gets them all.
		GameObject level = Make("LevelGenerator");
		// The level starts disabled so it does not scroll yet. Engine.Step still sends it Awake,
		// so its start position is recorded. LevelManagerLX.StartLevel enables it.
		level.AddComponent<LevelGeneratorLX>().enabled = false;
		// The first 80 powers run from x -2 to 21.7 and the rest from 40 (i = 80) to 63.7 (i =
		// 159). This leaves the obstacle at 27 inside the gap.
		for (int i = 0; i < 160; i++) Thing("Power", i < 80 ? -2 + i * 0.3f : 16 + i * 0.3f, -2, level);
		Thing("Obstacle", 27, -2, level).size = new Vector3(1, 1, 1);
		// The finish is 10 tall around y 0, spanning y -5 to 5, so the player reaches it at any
		// height.
		Thing("Finish", 67, 0, level).size = new Vector3(1, 10, 1);
		Share();

		MountainScript mountain = Make("Mountain", 0, 1).AddComponent<MountainScript>();
		mountain.scrollSpeed = 0.5f;
		mountain.tileSizeX = 16;
		Make("Road", 0, -2.4f).AddComponent<RoadMovescript>();
		Make("Road2", 7.9f, -2.4f).AddComponent<Road2Movescript>();
		GameObject effect = Make("Effect", 0, 2), sparks = Make("Sparks", 0, 0, effect);
		sparks.AddComponent<ParticleSystem>();
		sparks.AddComponent<CFX3_AutoStopLoopedEffect>();
		sparks.AddComponent<CFX3_Demo_Translate>();
		sparks.AddComponent<CFX_AutoDestructShuriken>();
		effect.AddComponent<CFX_AutodestructWhenNoChildren>();
		effect.AddComponent<CFX_ShurikenThreadFix>();
		// The effect camera sits 10 in front of the effect it orbits, at z -10 against the
		// effect's z 0.
		GameObject effectCamera = Make("EffectCamera", 0, 2, null, -10);
		effectCamera.AddComponent<Camera>();
		effectCamera.AddComponent<CFX_Demo_RotateCamera>().rotationCenter = effect.transform;
	}

	public static void Title()
	{
		MainCamera();
		MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
		menu.Team = Make("TeamPanel").AddComponent<Animation>();
		menu.clickMusic = menu.gameObject.AddComponent<AudioSource>();
		menu.clickMusicList = new[] { new AudioClip { name = "click1" }, new AudioClip { name = "click2" } };
		menu.title = Make("title", 0, 3);
		// All three title buttons get the tag "GUI". They have no parent menu, so their positions
		// are world positions.
		Button("play", 0, 0).tag = Button("team", -3, -2).tag = Button("Share", 3, -2).tag = "GUI";
		Share();
	}

	static void MainCamera()
	{
		// At z -10 the camera is 9 from the buttons at z -1 and 10 from the level at z 0, so a
		// raycast meets buttons first.
		GameObject camera = Make("Main Camera", 0, 0, null, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
	}

	static void Share()
	{
		AchievementManager share = Make("AchievementManager").AddComponent<AchievementManager>();
		share.shareMenu = Make("ShareMenu");
		// The share menu stays hidden until AchievementManager.ShowShareMenu activates it.
		share.shareMenu.SetActive(false);
	}

	static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, float z = 0)
	{
		GameObject made = new GameObject(name);
		// The parent is set before the position. Setting a parent keeps the world position, so the
		// local position written next would otherwise be offset.
		made.transform.parent = parent?.transform;
		made.transform.localPosition = new Vector3(x, y, z);
		return made;
	}

	static SpriteRenderer Sprite(string name, float y, Color color)
	{
		SpriteRenderer sprite = Make(name, 0, y).AddComponent<SpriteRenderer>();
		sprite.color = color;
		return sprite;
	}

	// On the button layer, in front of the level.
	static GameObject Button(string name, float x, float y, GameObject menu = null)
	{
		// z -1 puts the button nearer the camera than anything at z 0, so Physics.Raycast picks
		// the button.
		GameObject button = Make(name, x, y, menu, -1);
		button.layer = ButtonLayer;
		button.AddComponent<BoxCollider>();
		button.AddComponent<SpriteRenderer>();
		return button;
	}

	// A row of buttons 2 apart, at the given height in the menu.
	static GameObject Menu(string name, float y, float row, params string[] buttons)
	{
		GameObject menu = Make(name, 0, y);
		// For n buttons, x = (i - (n - 1) / 2) × 2. Three buttons give -2, 0 and 2; two give -1
		// and 1.
		for (int i = 0; i < buttons.Length; i++) Button(buttons[i], (i - (buttons.Length - 1) / 2f) * 2, row, menu);
		return menu;
	}

	static BoxCollider Thing(string tag, float x, float y, GameObject level)
	{
		GameObject thing = Make(tag, x, y, level);
		// The tag is what PlayerManagerLX.OnTriggerEnter tests, so the name given here also
		// decides whether the object is a power, obstacle or finish.
		thing.tag = tag;
		BoxCollider box = thing.AddComponent<BoxCollider>();
		// A 0.3 box against the player's 1 box touches when the centres are closer than 0.65 on x
		// and y.
		box.size = new Vector3(0.3f, 0.3f, 1);
		return box;
	}
}
