using UnityEngine;

/// <summary>
/// The managers' singleton system, as GUIManagerLX has it.
/// </summary>
public class SingletonLX<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T myInstance = null;
	/// <summary>
	/// Searches the scene while no live manager is set.
	/// </summary>
	public static T Instance
	{
		get
		{
			if (myInstance == null)
			{
				myInstance = FindObjectOfType(typeof(T)) as T;
			}
			return myInstance;
		}
	}
}
