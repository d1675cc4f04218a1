using UnityEngine;

/// <summary>
/// Moves the player up and down and handles what it runs into.
/// </summary>
public class PlayerManagerLX : SingletonLX<PlayerManagerLX>
{
	public enum PlayerState { Jump, DoubleJump, Fly, Drop }

	public PlayerState myState = PlayerState.Drop;
	public bool once;											// Set by a jump tap
	public bool SubEnabled;										// True while the player is in play
	public bool IsWin;
	public float speed = 4;										// Units per second, up or down
	public float ground = -2;
	public float top = 3.5f;

	private bool crashed;
	private bool rising;
	private Vector3 startPosition;

	void Awake ()
	{
		startPosition = transform.localPosition;
	}

	void Update ()
	{
		if (SubEnabled) {
			Vector3 position = transform.localPosition;
			position.y = Mathf.Clamp(position.y + (rising ? speed : -speed) * Time.deltaTime, ground, top);
			transform.localPosition = position;
			// Landing gives the first jump step back.
			if (!rising && position.y <= ground) {
				InputManagerLX.touchCount = 1;
			}
		}
	}

	// A crash or the finish ends the run; the finish wins from 150 powers, ShowWin's rule.
	void OnTriggerEnter (Collider other)
	{
		if (!SubEnabled) {
			return;
		}
		if (other.tag == "Power") {
			LevelManagerLX.Instance.AddPower();
			other.gameObject.SetActive(false);
		} else if (other.tag == "Obstacle" || other.tag == "Finish") {
			SubEnabled = false;
			LevelManagerLX.Instance.PauseGame();
			crashed = other.tag == "Obstacle";
			IsWin = !crashed && LevelManagerLX.Instance.Powers() >= 150;
			if (IsWin) {
				GUIManagerLX.Instance.ShowWin();
			} else {
				GUIManagerLX.Instance.ShowEnd();
			}
		}
	}

	public bool Crashed()
	{
		return crashed;
	}

	public void Pause()
	{
		SubEnabled = false;
	}

	public void Resume()
	{
		SubEnabled = true;
	}

	public void MoveUp()
	{
		rising = true;
	}

	public void MoveDown()
	{
		rising = false;
	}

	/// <summary>
	/// Puts the player back at its start, out of play.
	/// </summary>
	public void Restart()
	{
		transform.localPosition = startPosition;
		crashed = IsWin = SubEnabled = rising = false;
		InputManagerLX.touchCount = 1;
	}
}
