using UnityEngine;

/// <summary>
/// Scrolls the level, whose obstacles, powers and finish are its children, towards the player.
/// </summary>
public class LevelGeneratorLX : SingletonLX<LevelGeneratorLX>
{
	public float speed = 8;										// Units per second
	public float distance;										// Distance run so far
	private Vector3 startPosition;

	// Awake, as the level waits disabled until the run starts.
	void Awake ()
	{
		startPosition = transform.localPosition;
	}

	void Update ()
	{
		transform.Translate(Vector3.left * speed * Time.deltaTime);
		distance += speed * Time.deltaTime;
	}

	/// <summary>
	/// Puts the level back at its start, with every power again.
	/// </summary>
	public void Restart()
	{
		transform.localPosition = startPosition;
		distance = 0;
		foreach (Transform child in transform)
		{
			child.gameObject.SetActive(true);
		}
	}
}
