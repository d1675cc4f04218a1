// Stand-in of the Unity engine, for running this project here: the frame loop (Engine, not in Unity),
// input, cameras, raycasts and triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public static class Engine
{
	record Routine(MonoBehaviour owner, IEnumerator body) { public int frame; public float until; }

	public static readonly List<GameObject> objects = new();
	internal static readonly List<GameObject> doomed = new();
	static readonly List<Routine> routines = new();
	static HashSet<(BoxCollider, BoxCollider)> touching = new();
	static int frame;

	// One frame in Unity's order: Awake and OnEnable, Start, Update, coroutines, triggers, destroys.
	public static void Step(float deltaTime)
	{
		frame++;
		Time.time += Time.deltaTime = deltaTime;
		List<Behaviour> all = objects.SelectMany(o => o.GetComponents<Behaviour>()).ToList();
		foreach (Behaviour b in all.Where(b => !b.awake && b.gameObject.activeInHierarchy))
		{
			b.awake = true;
			b.Send("Awake");
			if (b.enabled && b.gameObject.activeInHierarchy) b.Send("OnEnable");
		}
		for (int pass = 0; pass < 2; pass++)
		{
			foreach (Behaviour b in all.Where(b => b.awake && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed))
			{
				if (!b.started) { b.started = true; b.Send("Start"); }
				if (pass == 1) b.Send("Update");
			}
		}
		foreach (Routine r in routines.ToList())
		{
			if (routines.Contains(r) && r.frame < frame && Time.time >= r.until) Advance(r);
		}
		List<BoxCollider> boxes = Colliders();
		HashSet<(BoxCollider, BoxCollider)> now = new();
		for (int i = 0; i < boxes.Count; i++)
		{
			for (int j = i + 1; j < boxes.Count; j++)
			{
				// Any two overlapping boxes send OnTriggerEnter both ways, once per overlap. Unity
				// also needs a trigger collider and a Rigidbody, and it sends OnTriggerStay and
				// OnTriggerExit, which this stub never does.
				if (Overlap(boxes[i], boxes[j]) && now.Add((boxes[i], boxes[j])) && !touching.Contains((boxes[i], boxes[j])))
				{
					Trigger(boxes[i], boxes[j]);
					Trigger(boxes[j], boxes[i]);
				}
			}
		}
		touching = now;
		doomed.ToList().ForEach(Kill);
		doomed.Clear();
		Input.down = Input.up = false;
		Input.touches = new Touch[0];
	}

	// The mouse and touches are set for the next frame only.
	public static void Press(Vector3 screenPoint) { Input.mousePosition = screenPoint; Input.down = true; }
	public static void Release(Vector3 screenPoint) { Input.mousePosition = screenPoint; Input.up = true; }
	public static void Touch(Vector3 screenPoint, TouchPhase phase) => Input.touches = [.. Input.touches, new Touch { position = screenPoint, phase = phase }];

	// Removes every object and restarts the clock, for the next test.
	public static void Clear()
	{
		objects.ToList().ForEach(Kill);
		touching.Clear();
		Time.time = 0;
	}

	internal static List<BoxCollider> Colliders() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<BoxCollider>()).ToList();

	internal static void Run(MonoBehaviour owner, IEnumerator body)
	{
		routines.Add(new Routine(owner, body));
		Advance(routines[^1]);
	}

	// A deactivated or destroyed object's coroutines end.
	internal static void StopCoroutines() => routines.RemoveAll(r => r.owner.destroyed || !r.owner.gameObject.activeInHierarchy);

	// null or 0 waits a frame, WaitForSeconds its time.
	static void Advance(Routine r)
	{
		r.frame = frame;
		if (!r.body.MoveNext()) routines.Remove(r);
		else r.until = r.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
	}

	static bool Overlap(BoxCollider a, BoxCollider b)
	{
		Vector3 d = a.transform.position - b.transform.position, s = a.size + b.size;
		return Math.Abs(d.x) * 2 < s.x && Math.Abs(d.y) * 2 < s.y && Math.Abs(d.z) * 2 < s.z;
	}

	static void Trigger(BoxCollider self, BoxCollider other)
	{
		foreach (Behaviour b in self.gameObject.GetComponents<Behaviour>()) b.Send("OnTriggerEnter", other);
	}

	static void Kill(GameObject g)
	{
		g.transform.children.ToList().ForEach(c => Kill(c.gameObject));
		g.transform.parent = null;
		g.destroyed = true;
		g.components.ForEach(c => c.destroyed = true);
		objects.Remove(g);
		StopCoroutines();
	}
}

public static class Input
{
	internal static bool down, up;
	public static Vector3 mousePosition;
	public static Touch[] touches = new Touch[0];

	/// <summary>
	/// Only button 0 is reported here; Unity also reports buttons 1 and 2.
	/// </summary>
	public static bool GetMouseButtonDown(int button) => button == 0 && down;
	public static bool GetMouseButtonUp(int button) => button == 0 && up;
}

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
public struct Touch { public TouchPhase phase; public Vector2 position; }
// Along +z, as from an orthographic camera.
public struct Ray { public Vector3 origin; }
public struct RaycastHit { public Transform transform; }

// Orthographic, looking along +z.
public class Camera : Component
{
	public float orthographicSize = 5;
	/// <summary>
	/// The screen is a fixed 800 by 480 here; Unity takes these sizes from the screen or the target
	/// texture.
	/// </summary>
	public int pixelWidth = 800, pixelHeight = 480;

	public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault();

	float unit => orthographicSize * 2 / pixelHeight;

	public Ray ScreenPointToRay(Vector3 point) =>
		new Ray { origin = transform.position + new Vector3((point.x - pixelWidth / 2) * unit, (point.y - pixelHeight / 2) * unit, 0) };

	public Vector3 WorldToScreenPoint(Vector3 point)
	{
		Vector3 d = point - transform.position;
		return new Vector3(d.x / unit + pixelWidth / 2, d.y / unit + pixelHeight / 2, d.z);
	}
}

public static class Physics
{
	// The nearest active box under the ray's origin and ahead of it, on the mask's layers.
	public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask = -1)
	{
		hit = new RaycastHit();
		foreach (BoxCollider box in Engine.Colliders())
		{
			Vector3 c = box.transform.position, s = box.size;
			float distance = c.z - ray.origin.z;
			if ((layerMask & 1 << box.gameObject.layer) != 0 && Math.Abs(c.x - ray.origin.x) * 2 <= s.x
				&& Math.Abs(c.y - ray.origin.y) * 2 <= s.y && distance >= 0 && distance <= maxDistance)
			{
				maxDistance = distance;
				hit.transform = box.transform;
			}
		}
		return hit.transform != null;
	}
}
