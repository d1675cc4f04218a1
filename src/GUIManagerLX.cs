/*
 * Runs the menus and in-game counters: presses found by InputManagerLX reach ButtonUp, which
 * dispatches by object name to pause, resume, restart, quit, audio, play and share actions. Panels
 * slide with MoveMenu and the screen darkens or clears with FadeScreen, each a per-frame
 * coroutine, and MoveMenu clears canClick until it finishes. The flags showPause and showDefeat
 * record which panel is up, so Restart and QuitToMain know which to slide away, with the win panel
 * as the fallback. ShowEnd and ShowWin open the end panels, and the first instance to Start
 * becomes the singleton behind Instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GUIManagerLX : MonoBehaviour {
	/// General Variables ///
	private static int instances;							// Count of game instances

	public SpriteRenderer overlay;							// Main menu overlay
	public TextMesh[] guiTexts;								// In-Game GUI texts
	public Texture2D[] menuTextures;						// Menu sprites withh rounded corners
	public GameObject[] mainMenuElements;					// All elements in the main menu
	public GameObject[] mainGUIElements;					// All elements of an in-game gui
	public GameObject[] pauseElements;						// Pause menu elements
	public GameObject finishMenu;							// Defeat menu elements

	private bool audioEnabled = true;						// To allow music
	private bool canClick = true;							// You can click anything
	private bool showMainGUI;								// Show in-game gui
	private bool showPause;									// Show Pause menu GUI
	private bool starting;									// When you run a game

	/// New Words ///
	public Sprite[] FinishWords;
	public bool showDefeat;
	public AudioSource music;
	public GameObject[] WinMenu;
	public SpriteRenderer OverlayFinish;


	/// Processing ///
	void Start () 
	{
		// instances is static, so it outlives this object; a second manager only logs and never
		// replaces myInstance.
		instances ++;										// Increase count of game instances

		if (instances > 1) {								// If there are more than one instance, show warrning
			Debug.Log ("Warning: There are more than one GUIManager at the level");
		} else {											// If not, go ahead! :)
			myInstance = this;
		}
	}

	void Update ()
	{
		// The in-game GUI shows the run's distance and powers.
		if (showMainGUI) {
			// Distance is truncated to an int and padded to five digits, powers to three; distance
			// 42.9 shows as 00042.
			DisplayStat(guiTexts[0], (int)LevelGeneratorLX.Instance.distance, 5);
			DisplayStat(guiTexts[1], LevelManagerLX.Instance.Powers(), 3);
		}
	}

	// Singleton System
	private static GUIManagerLX myInstance = null;
	public static GUIManagerLX Instance
	{
		get
		{
			// Falls back to a scene search when no manager has registered yet, for example if
			// Instance is read before any Start runs; the result is null if none exists.
			if (myInstance == null )
			{
				myInstance = FindObjectOfType(typeof(GUIManagerLX)) as GUIManagerLX;
			}
			return myInstance;
		}
	}

	// Now This would be more conveniant.
	private void EnableDisable( GameObject what, bool activate)
	{
		what.SetActive(activate);
	}
	
	/// <summary>
	/// Left-pads data with zeros to digitNumbers characters: data 7 with 3 digits runs the loop
	/// twice and gives 007, while 12345 at 3 digits is shown whole, neither padded nor cut.
	/// </summary>
	private void DisplayStat(TextMesh target, int data, int digitNumbers)
	{
		string zeros = string.Empty;						// String for replacing variable data
		for (int i = digitNumbers-data.ToString().Length; i>0; i--)
		{
			zeros += "0";
		}
		zeros += data;
		
		target.text = zeros;
	}

	/// Clicking Stuff ///

	public void ButtonDown(Transform button)
	{

		// Presses are only gated by canClick here; every action runs on release in ButtonUp.
		if (!canClick)
		{
			return;
		}

		
	}
	
	public void ButtonUp(Transform button)
	{

		if (!canClick)
		{
			return;
		}

		// Dispatch goes by the hit object's name, so a renamed scene button loses its action;
		// Resume, Restart and QuitToMain start as coroutines by method name.
		switch (button.name)
		{
			case ("PauseShowButton"		):	{ Pause(); 								break; }
			case ("Resume"				):	{ StartCoroutine("Resume"); 			break; }
			case ("Retry"				):	{ StartCoroutine("Restart"); 			break; }
			case ("Quit"				):	{ StartCoroutine("QuitToMain"); 		break; }
		    case ("MainArrow"           ):	{																			break;}
			// Passes the button's own material so its texture can be swapped in place.
			case ("AudioEnabler"		): 	{ AudioTriggerer (button.renderer.material);	break; }
			case ("PlayTriggerer"		): 	{ StartToPlay();						break; }
			case ("Share"				):	{ AchievementManager.Instance.ShowShareMenu();			break; }
				
			default : break;
		}

	}

	private void Pause() {
		// Ignored once the player has crashed or won, so the pause panel can't open over the end
		// panels.
		if (PlayerManagerLX.Instance.Crashed() || PlayerManagerLX.Instance.IsWin) {
			return;
		}

        EnableDisable(mainGUIElements[2],false);
        PlayerManagerLX.Instance.Pause();
        LevelManagerLX.Instance.PauseGame();


		// The overlay darkens to full alpha while the pause panel slides in to y -1.2.
		showPause = true;
        EnableDisable(pauseElements[0],true);
		StartCoroutine (FadeScreen(0.4f, 1)); 

        StartCoroutine(MoveMenu(pauseElements[0].transform, 0, -1.2f, 0.45f, false));
	}

	private void MainMenuArrowTrigger(Material arrow)
	{

	}

	/// <summary>
	/// Swaps the button texture between menuTextures[2] (on) and [3] (off) and mutes the music while
	/// it is off.
	/// </summary>
	private void AudioTriggerer(Material audioButton) {
		if (audioEnabled) { 
			audioEnabled = false; 
			audioButton.mainTexture = menuTextures[3];
		} else { 
			audioButton.mainTexture = menuTextures[2];
			audioEnabled = true;
		}
		// mute follows the new state, so the first press, with audioEnabled starting true, mutes
		// the music.
		music.mute = !audioEnabled;

	}

	public void StartToPlay()
	{
		// starting keeps repeated play presses from calling StartLevel twice; only QuitToMain
		// clears it.
		if (starting) 
		{
			return;
		}

		starting = true;
		LevelManagerLX.Instance.StartLevel ();
	}

	/// Secondary Coroutines ///
	///	If you can process a button directly, you must use Coroutines ///

	IEnumerator Resume()
	{
		// Reverses Pause, sliding the panel off to y -6.5; the 0.6 s wait outlasts the 0.45 s
		// slide and 0.4 s fade, so play resumes only after the panel is gone.
		EnableDisable(mainGUIElements[2],true);
		StartCoroutine (FadeScreen(0.4f, 0)); 

		StartCoroutine (MoveMenu(pauseElements[0].transform, 0, -6.5f, 0.45f, false));
		yield return new WaitForSeconds(0.6f);

		showPause = false; 
		PlayerManagerLX.Instance.Resume();
		LevelManagerLX.Instance.ResumeGame ();
	}

	IEnumerator Restart()
	{

		// Slides away whichever panel is up: pause to y -6.5, defeat back up to 3.5, otherwise the
		// win panel to -4.5.
		if (showPause) {
			showPause = false; 
			StartCoroutine (MoveMenu(pauseElements[0].transform, 0, -6.5f, 0.45f, false));
		} else if (showDefeat) {
			showDefeat = false;
			StartCoroutine(MoveMenu(finishMenu.transform, 0, 3.5f, 0.55f, false));
		}



		else { StartCoroutine(MoveMenu(WinMenu[0].transform, 0, -4.5f, 0.55f, false)); }



		yield return new WaitForSeconds(0.5f);
		LevelManagerLX.Instance.Restart();
	}

	IEnumerator QuitToMain()
    {
		// Clears starting so the play button works again, then darkens the screen, slides off the
		// open panel as Restart does, and after 0.5 s fades back before LevelManagerLX takes over.
		starting = false;
		StartCoroutine (FadeScreen(0.4f, 1)); 

		if (showPause) {
            showPause = false; 
            StartCoroutine(MoveMenu(pauseElements[0].transform, 0, -6.5f, 0.45f, false));
        }
        else if (showDefeat) {
            showDefeat = false;
            StartCoroutine(MoveMenu(finishMenu.transform, 0, 3.5f, 0.55f, false));
        }
        else {
            StartCoroutine(MoveMenu(WinMenu[0].transform, 0, -4.5f, 0.55f, false)); print("StartCoroutine (MoveMenu (WinMenu[0].transform, 0, 0.0f, 0.55f, false));");
        }

		yield return new WaitForSeconds(0.5f);
		StartCoroutine (FadeScreen(0.4f, 0)); 
		print("QuitToMain");
		LevelManagerLX.Instance.QuitToMain ();
	}

    

	public void ShowEnd()
	{
        // Stops music, shows the defeat menu, saves distance and powers through SaveManagerLX,
        // darkens the overlay and slides the menu in to y -1.2; showDefeat lets Restart and
        // QuitToMain slide it away again.
        EnableDisable(mainGUIElements[2], false);
        music.Stop ();
		EnableDisable (mainGUIElements [2], false);
		
		EnableDisable(finishMenu, true);
		showDefeat = true;

		int finalDistance = (int)LevelGeneratorLX.Instance.distance;
		int finalPowers = LevelManagerLX.Instance.Powers();
		SaveManagerLX.SetDistance(finalDistance);
		SaveManagerLX.SetPowers(finalPowers);

		
		StartCoroutine (FadeScreen(0.4f, 1)); 


		StartCoroutine (MoveMenu(finishMenu.transform, 0, -1.2f, 0.55f, false));
	}


	public void ShowWin()
	{
        // The word index is (powers - 150) / 5 with integer division truncating toward zero, so
        // 146 to 154 pick FinishWords[0] and 162 picks [2]; indexes stay valid only for powers
        // from 146 up to 149 + 5 × FinishWords.Length.
        WinMenu[1].GetComponent<SpriteRenderer>().sprite = FinishWords[(LevelManagerLX.Instance.Powers() - 150) / 5];
        
        EnableDisable(mainGUIElements[2], false);
		// The white overlay fades over 2.5 s while the win panel slides to y -2.5 over 2 s; the
		// finish word waits 2.75 s, so it appears after both.
		StartCoroutine (FadeScreenWhite(2.5f, 1)); 

		StartCoroutine (MoveMenu(WinMenu[0].transform, 0, -2.5f, 2.0f, false));
        StartCoroutine(FadeScreenFinishWords(2.5f, 1));
  
	}



	public IEnumerator FadeScreenFinishWords(float time, float to)
	{
        yield return new WaitForSeconds(2.75f);
       
        float i = 0.0f;
		float rate = 1.0f / time;

		// Only alpha moves toward to; RGB stays as the sprite had it.
		Color start = WinMenu[1].GetComponent<SpriteRenderer>().color;
		Color end = new Color(start.r, start.g, start.b, to);

		while (i < 1) 
		{
			i += Time.deltaTime * rate;
            WinMenu[1].GetComponent<SpriteRenderer>().color = Color.Lerp(start, end, i);

			yield return 0;
		}
	}



	public IEnumerator FadeScreen(float time, float to)
	{
		// i grows by deltaTime / time each frame, so time 0.4 at 60 fps takes about 24 frames;
		// Lerp clamps i above 1, so the last step lands exactly on to.
		float i = 0.0f;
		float rate = 1.0f / time;

		Color start = overlay.color;
		Color end = new Color(start.r, start.g, start.b, to);
		
		while (i < 1) 
		{
			i += Time.deltaTime * rate;
			overlay.color = Color.Lerp(start, end, i);

			yield return 0;
		}
	}

    public IEnumerator FadeScreenWhite(float time, float to)
    {
        float i = 0.0f;
        float rate = 1.0f / time;

        // Same alpha lerp as FadeScreen, applied to OverlayFinish.
        Color start = OverlayFinish.color;
        Color end = new Color(start.r, start.g, start.b, to);

        while (i < 1)
        {
            i += Time.deltaTime * rate;
            OverlayFinish.color = Color.Lerp(start, end, i);

            yield return 0;
        }
    }

	private IEnumerator MoveMenu(Transform menuTransform, float endPosX, float endPosY, float time, bool hide)
	{
		// canClick is one flag, so with overlapping slides the first to finish re-enables clicks.
		canClick = false;

		float i = 0.0f;
		float rate = 1.0f / time;

		Vector3 startPos = menuTransform.localPosition;
		// z is kept; only x and y move, using the same i ramp as the fades.
		Vector3 endPos = new Vector3 (endPosX, endPosY, menuTransform.localPosition.z);

		while (i < 1) 
		{
			i += Time.deltaTime * rate;

			menuTransform.localPosition = Vector3.Lerp(startPos, endPos, i);

			yield return 0;
		}
		// Every call here passes false, so panels stay active after sliding off screen.
		if (hide) {
		EnableDisable(menuTransform.gameObject, false);
		}
		canClick = true;
	}

	public void ActivateMainGUI()
	{
		showMainGUI = true;
		EnableDisable(mainGUIElements[0], true);
		// Also restores mainGUIElements[2], which Pause, ShowEnd and ShowWin hide.
		EnableDisable(mainGUIElements[2], true);
	}

	public void DeactivateMainGUI()
	{
		showMainGUI = false;
		// mainGUIElements[2] is left as it is.
		EnableDisable(mainGUIElements[0], false);
	}

	public void ActivateMainMenu()
	{
		// Resets element [4]'s texture each time the menu opens, though only element [1] is
		// toggled.
		mainMenuElements[4].renderer.material.mainTexture = menuTextures[0];		// Arrow Active

		EnableDisable(mainMenuElements[1], true);
	}

	public void DeactivateMainMenu()
	{
		EnableDisable(mainMenuElements[1], false);
	}
}
