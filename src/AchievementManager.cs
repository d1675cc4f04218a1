using UnityEngine;

/// <summary>
/// Shows the share menu.
/// </summary>
public class AchievementManager : SingletonLX<AchievementManager>
{
	public GameObject shareMenu;

	public void ShowShareMenu()
	{
		shareMenu.SetActive(true);
	}
}
