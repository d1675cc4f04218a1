// The start: plays the engine's part for a scene built in code, running frames of 1/60 s on the commands
// read from standard input.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Main builds the scene named by the first argument and then reads standard input until it ends,
/// treating each line as a verb plus the rest of the line as its argument. Every command becomes
/// simulated mouse presses or releases at a screen point, each followed by one Engine.Step of
/// Frame, or a run of such steps for wait. Click locates its target through Find, which ranks
/// same-named objects, and projects the target into screen space with the main camera. Show
/// inspects through reflection and only prints.
/// </summary>
public static class Program
{
	public const float Frame = 1 / 60f;

	public static void Main(string[] args)
	{
		if (args.FirstOrDefault() == "game") Scenes.Game();
		else if (args.FirstOrDefault() == "title") Scenes.Title();
		else { Console.WriteLine("usage: dotnet run --project example -- game|title"); return; }
		for (string line; (line = Console.ReadLine()) != null; )
		{
			// The limit of 2 keeps inner spaces, so "click Play Button" gives the name "Play
			// Button".
			string[] words = line.Trim().Split(' ', 2);
			// With no argument the name is empty, so a bare "wait" fails TryParse and is reported
			// as unknown.
			string name = words.Length > 1 ? words[1].Trim() : "";
			if (words[0] == "click") Click(name);
			else if (words[0] == "press") Press();
			else if (words[0] == "release") Release();
			else if (words[0] == "wait" && float.TryParse(name, out float seconds)) Wait(seconds);
			else if (words[0] == "show") Show(name);
			else Console.WriteLine("unknown command: " + line);
		}
	}

	// Active and on screen first.
	public static GameObject Find(string name) =>
		Engine.objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).ThenBy(o => !OnScreen(Screen(o))).FirstOrDefault();

	public static Vector3 Screen(GameObject o) => Camera.main.WorldToScreenPoint(o.transform.position);
	static bool OnScreen(Vector3 p) => p.x >= 0 && p.y >= 0 && p.x <= Camera.main.pixelWidth && p.y <= Camera.main.pixelHeight;

	// The mouse pressed on the object for a frame, released the next.
	public static void Click(string name)
	{
		GameObject target = Find(name);
		if (target == null) { Console.WriteLine("no object named " + name); return; }
		Engine.Press(Screen(target));
		Engine.Step(Frame);
		// Recomputed after the step, so the release lands where the object is by then.
		Engine.Release(Screen(target));
		Engine.Step(Frame);
	}

	// On empty space, left of every button.
	public static void Press() { Engine.Press(new Vector3(200, 240, 0)); Engine.Step(Frame); }
	public static void Release() { Engine.Release(new Vector3(200, 240, 0)); Engine.Step(Frame); }

	public static void Wait(float seconds)
	{
		// For example, 0.5 s gives 30 steps; anything under half a frame gives none.
		for (int i = (int)Math.Round(seconds / Frame); i > 0; i--) Engine.Step(Frame);
	}

	// What the Inspector would show; for a type with no such object, its public statics.
	static void Show(string name)
	{
		GameObject shown = Find(name);
		// Looks in the game's own assembly first, then under the UnityEngine namespace.
		Type type = typeof(GUIManagerLX).Assembly.GetType(name) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + name);
		if (shown != null)
		{
			Console.WriteLine($"{name}: active {shown.activeInHierarchy}, position {shown.transform.position}");
			foreach (Component c in shown.GetComponents<Component>()) Members(c.GetType(), c, BindingFlags.Instance);
		}
		else if (type != null) Members(type, null, BindingFlags.Static);
		else Console.WriteLine("no object or type named " + name);
	}

	static void Members(Type type, object target, BindingFlags flags)
	{
		Console.WriteLine("  " + type.Name);
		// Leaves out what Component and UnityEngine.Object declare, so only the component's own
		// members are listed.
		foreach (MemberInfo m in type.GetMembers(flags | BindingFlags.Public).Where(m => m.DeclaringType != typeof(Component) && m.DeclaringType != typeof(UnityEngine.Object)))
		{
			// Methods, events and write-only properties get "" and are skipped below.
			object value = m is FieldInfo f ? f.GetValue(target) : m is PropertyInfo p && p.CanRead ? p.GetValue(target) : "";
			// Strings and Unity objects are excluded because a string would list its characters
			// and a Transform its children.
			if (value is IEnumerable list && value is not string && value is not UnityEngine.Object) value = "[" + string.Join(", ", list.Cast<object>()) + "]";
			if (value is not "") Console.WriteLine($"    {m.Name} = {value ?? "null"}");
		}
	}
}
