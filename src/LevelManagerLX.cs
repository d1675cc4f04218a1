using UnityEngine;

/// <summary>
/// Starts, pauses, restarts and leaves a run, and counts its powers.
/// </summary>
public class LevelManagerLX : SingletonLX<LevelManagerLX>
{
	private int powers;											// Powers picked up in this run

	public int Powers()
	{
		return powers;
	}

	public void AddPower()
	{
		powers ++;
	}

	public void StartLevel()
	{
		GUIManagerLX.Instance.DeactivateMainMenu();
		GUIManagerLX.Instance.ActivateMainGUI();
		GUIManagerLX.Instance.music.Play();
		PlayerManagerLX.Instance.Resume();
		LevelGeneratorLX.Instance.enabled = true;
	}

	public void PauseGame()
	{
		LevelGeneratorLX.Instance.enabled = false;
	}

	public void ResumeGame()
	{
		LevelGeneratorLX.Instance.enabled = true;
	}

	public void Restart()
	{
		ResetRun();
		StartLevel();
	}

	public void QuitToMain()
	{
		ResetRun();
		PauseGame();
		GUIManagerLX.Instance.DeactivateMainGUI();
		GUIManagerLX.Instance.ActivateMainMenu();
	}

	// Fades the overlays back and puts the player and the level at their start.
	private void ResetRun()
	{
		GUIManagerLX gui = GUIManagerLX.Instance;
		if (PlayerManagerLX.Instance.IsWin) {
			gui.StartCoroutine(gui.FadeScreenWhite(0.4f, 0));
			gui.StartCoroutine(gui.FadeScreenFinishWords(0.4f, 0));
		}
		gui.StartCoroutine(gui.FadeScreen(0.4f, 0));

		powers = 0;
		PlayerManagerLX.Instance.Restart();
		LevelGeneratorLX.Instance.Restart();
	}
}
