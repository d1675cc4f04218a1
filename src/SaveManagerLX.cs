using UnityEngine;

/// <summary>
/// Keeps the last run's results.
/// </summary>
public static class SaveManagerLX
{
	public static void SetDistance(int distance)
	{
		PlayerPrefs.SetInt("Distance", distance);
	}

	public static void SetPowers(int powers)
	{
		PlayerPrefs.SetInt("Powers", powers);
	}
}
