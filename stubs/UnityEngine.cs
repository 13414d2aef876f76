// A plain stand-in for the Unity engine, with only what this project calls. A sound prints its name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
	public static List<GameObject> Scene = new();
	internal static List<Routine> Routines = new();

	public static void Reset() { Scene.Clear(); Routines.Clear(); PlayerPrefs.Values.Clear(); }

	public static void Update(float deltaTime)
	{
		Time.time += Time.deltaTime = deltaTime;
		foreach (var routine in Routines.ToList().Where(Routines.Contains))
			routine.Step();
	}
}

internal record Routine(MonoBehaviour Owner, IEnumerator Steps)
{
	public void Step()
	{
		if (!(Steps.Current is WaitForSeconds wait && Time.time < wait.until) && !Steps.MoveNext())
			Engine.Routines.Remove(this);
	}
}

public static class Time { public static float time, deltaTime; }

public static class PlayerPrefs
{
	internal static Dictionary<string, int> Values = new();
	public static int GetInt(string key) => Values.GetValueOrDefault(key);
	public static void SetInt(string key, int value) => Values[key] = value;
}

public class Object
{
	public string name;

	/// <summary>
	/// Removes a GameObject at once, while Unity destroys it after the current update. A component
	/// passed here is left in place and keeps its routines, unlike Unity, which removes the
	/// component.
	/// </summary>
	public static void Destroy(Object obj)
	{
		Engine.Scene.Remove(obj as GameObject);
		Engine.Routines.RemoveAll(r => r.Owner.gameObject == obj);
	}
}

public class GameObject : Object
{
	private List<Component> Components = new();
	public string tag = "Untagged";
	public Transform transform;
	public bool activeSelf = true;

	public GameObject(string name)
	{
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.Scene.Add(this);
	}

	public void SetActive(bool value) => activeSelf = value;
	public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

	public T AddComponent<T>() where T : Component, new()
	{
		var component = new T { gameObject = this };
		Components.Add(component);
		// A script's Start runs once, in the next frame.
		(component as MonoBehaviour)?.InvokeRepeating("Start", 0, float.PositiveInfinity);
		return component;
	}

	/// <summary>
	/// A method that no script defines is skipped silently, while Unity by default logs an error
	/// when nothing receives the message.
	/// </summary>
	public void SendMessage(string methodName, object value)
	{
		foreach (var script in Components.OfType<MonoBehaviour>())
			script.Call(methodName, value);
	}
}

public class Component : Object
{
	public GameObject gameObject;
	public bool enabled = true;
	public Transform transform => gameObject.transform;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
	public List<Transform> children = new();
	public Vector3 position;
	public Transform GetChild(int index) => children[index];
}

public class MonoBehaviour : Component
{
	internal void Call(string methodName, params object[] args) =>
		GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

	public void StartCoroutine(IEnumerator steps)
	{
		var routine = new Routine(this, steps);
		Engine.Routines.Add(routine);
		routine.Step();
	}

	// This stops the repeating calls too.
	public void StopAllCoroutines() => Engine.Routines.RemoveAll(r => r.Owner == this);
	public void InvokeRepeating(string methodName, float time, float repeatRate) => StartCoroutine(Repeat(methodName, time, repeatRate));

	private IEnumerator Repeat(string methodName, float time, float repeatRate)
	{
		yield return new WaitForSeconds(time);
		while (true)
		{
			Call(methodName);
			yield return new WaitForSeconds(repeatRate);
		}
	}
}

public class WaitForSeconds(float seconds) { internal float until = Time.time + seconds; }
public record struct Vector2(float x, float y) { public float sqrMagnitude => x * x + y * y; }
public record struct Vector3(float x, float y, float z);
public record struct Color(float a);
public class AudioClip : Object { }
public class AudioSource : Component { public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine(clip.name); }
public class SpriteRenderer : Component { public Color color = new(1); }
public class TrailRenderer : Component { }
public class PolygonCollider2D : Component { }
public class Rigidbody2D : Component { public Vector2 velocity; }
public class Collision2D { public GameObject gameObject; }
public class RequireComponentAttribute : Attribute { public RequireComponentAttribute(Type type) { } }
