// Stand-in of the Unity engine, for running this project here: objects and components. Nothing is drawn
// or heard: the parts only keep their state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
	internal bool destroyed;

	public virtual string name { get; set; }

	// As in Unity, a destroyed object compares equal to null.
	static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
	public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
	public static bool operator !=(Object a, Object b) => !(a == b);
	public override string ToString() => name;

	// At the end of the frame.
	public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);

	public static Object FindObjectOfType(Type type) =>
		Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
}

public class GameObject : Object
{
	internal List<Component> components = new();
	public Transform transform;
	/// <summary>
	/// Any string is accepted as a tag here; Unity throws when a tag is not defined in the project.
	/// </summary>
	public string tag = "Untagged";
	public int layer;

	public GameObject(string name)
	{
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.objects.Add(this);
	}

	public bool activeSelf { get; private set; } = true;
	public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
	public Renderer renderer => GetComponent<Renderer>();

	public T AddComponent<T>() where T : Component, new()
	{
		// Awake waits for the next Engine.Step here, while Unity calls Awake inside AddComponent
		// when the object is active.
		T component = new T { gameObject = this };
		components.Add(component);
		return component;
	}

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	public T[] GetComponents<T>() => components.OfType<T>().ToArray();

	// OnEnable or OnDisable go at once to each woken behaviour whose state changes.
	public void SetActive(bool value)
	{
		// A behaviour that has never woken gets no message here until the next Engine.Step. Unity
		// sends Awake at once when SetActive activates it.
		Behaviour[] all = transform.GetComponentsInChildren<Behaviour>();
		bool[] was = all.Select(b => b.gameObject.activeInHierarchy).ToArray();
		activeSelf = value;
		for (int i = 0; i < all.Length; i++)
		{
			if (was[i] != all[i].gameObject.activeInHierarchy && all[i].awake && all[i].enabled) all[i].Send(value ? "OnEnable" : "OnDisable");
		}
		Engine.StopCoroutines();
	}
}

public class Component : Object
{
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public override string name { get => gameObject.name; set => gameObject.name = value; }
	public string tag => gameObject.tag;
	public Renderer renderer => gameObject.renderer;
	public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

	public T GetComponent<T>() => gameObject.GetComponent<T>();
	// This object's and every child's, inactive ones too.
	public T[] GetComponentsInChildren<T>() => transform.Walk().SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
}

public class Behaviour : Component
{
	bool isEnabled = true;
	internal bool awake, started;

	public bool enabled
	{
		get => isEnabled;
		set
		{
			if (isEnabled == value) return;
			isEnabled = value;
			if (awake && gameObject.activeInHierarchy) Send(value ? "OnEnable" : "OnDisable");
		}
	}

	// A message, called by name whatever its access, as Unity does.
	internal object Send(string method, params object[] args) =>
		GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class MonoBehaviour : Behaviour
{
	// Runs at once up to the first yield.
	public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
	public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Send(methodName));
	public static void print(object message) => Debug.Log(message);
}

// The world position is the parent's plus the local one: parents neither turn nor scale.
public class Transform : Component, IEnumerable
{
	Transform parentTransform;
	internal List<Transform> children = new();
	internal Quaternion rotation = new Quaternion(0, 0, 0, 1);
	public Vector3 localPosition, localScale = Vector3.one;

	// Keeps the world position, as Unity does.
	public Transform parent
	{
		get => parentTransform;
		set
		{
			Vector3 world = position;
			parentTransform?.children.Remove(this);
			(parentTransform = value)?.children.Add(this);
			position = world;
		}
	}

	public Vector3 position
	{
		get => parent == null ? localPosition : parent.position + localPosition;
		set => localPosition = parent == null ? value : value - parent.position;
	}

	public Vector3 localEulerAngles { set => rotation = Quaternion.Euler(value); }

	public void Translate(Vector3 translation, Space relativeTo = Space.Self) => position += relativeTo == Space.Self ? rotation * translation : translation;

	public void RotateAround(Vector3 point, Vector3 axis, float angle)
	{
		Quaternion turn = Quaternion.AngleAxis(angle, axis);
		position = point + turn * (position - point);
		rotation = turn * rotation;
	}

	public int GetChildCount() => children.Count;
	public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	internal IEnumerable<Transform> Walk() => children.SelectMany(c => c.Walk()).Prepend(this);
}

public class Texture : Object { }
public class Texture2D : Texture { }
public class Sprite : Object { }
public class AudioClip : Object { }
public class Collider : Component { }
public class Material : Object { public Texture mainTexture; }
public class Renderer : Component { public Material material = new Material(); }
public class TextMesh : Component { public string text; }

public class SpriteRenderer : Renderer { public Color color = new Color(1, 1, 1, 1); public Sprite sprite; }
// Centred on its object.
public class BoxCollider : Collider { public Vector3 size = Vector3.one; }

public class AudioSource : Component
{
	public AudioClip clip;
	public bool mute, isPlaying;
	public void Play() => isPlaying = true;
	public void Stop() => isPlaying = false;
}

public class Animation : Component
{
	public string playing;
	public void Play(string animation) => playing = animation;
	/// <summary>
	/// An animation counts as playing until another is played. In Unity it stops when its clip
	/// ends, and Play gives false for a clip the component lacks.
	/// </summary>
	public bool IsPlaying(string animation) => playing == animation;
}

// Plays from the start, and is alive while it plays.
public class ParticleSystem : Component
{
	public bool enableEmission = true, isPlaying = true;
	public void Play(bool withChildren = true) => Array.ForEach(Systems(withChildren), p => p.isPlaying = true);
	public void Stop(bool withChildren = true) => Array.ForEach(Systems(withChildren), p => p.isPlaying = false);
	public bool IsAlive(bool withChildren = true) => Systems(withChildren).Any(p => p.isPlaying);
	ParticleSystem[] Systems(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
}
