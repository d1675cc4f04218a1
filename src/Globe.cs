
/// <summary>
/// Values carried from one scene to the next.
/// </summary>
public static class Globe
{
	public static string loadName;								// Scene the Loading scene goes on to
}
