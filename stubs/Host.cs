// Not a Unity class: the host's part of the Unity stand-in. It registers scene builders, loads
// scenes, runs frames and feeds touches and keys in GUI coordinates (origin top-left), and lists
// what the last frame drew.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Host
{
	public static readonly List<string> Log = new List<string>();
	public static bool Echo = true;
	const int StepFrames = 10;

	internal static void Write(string line)
	{
		Log.Add(line);
		if (Echo) Console.WriteLine(line);
	}

	public static bool Quit { get { return Engine.quit; } }
	public static IReadOnlyList<GUIItem> Drawn { get { return GUI.drawn; } }

	public static void Register(string scene, Action build) { Engine.scenes[scene] = build; }

	public static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Frame();
	}

	/// <summary>Forgets every object, the clock, the log and the sign-in service's records (for tests).</summary>
	public static void Reset()
	{
		Engine.Clear();
		Engine.scenes.Clear();
		Time.timeAsDouble = Time.levelLoadTime = 0;
		Time.timeScale = 1;
		Input.touches = new Touch[0];
		Social.achievements.Clear();
		Social.scores.Clear();
		Everyplay.Reset();
		FB.IsLoggedIn = false;
		PlayerPrefs.Reload();
		Log.Clear();
	}

	/// <summary>Runs one frame with the given touches (GUI coordinates) and keys pressed.</summary>
	public static void Frame(Touch[] touches = null, KeyCode down = KeyCode.None, KeyCode up = KeyCode.None)
	{
		Input.touches = (touches ?? new Touch[0]).Select(t => { t.position.y = Screen.height - t.position.y; t.deltaPosition.y = -t.deltaPosition.y; return t; }).ToArray();
		if (Input.touches.Length > 0) Input.mousePosition = Input.touches[0].position;
		Input.keysDown = new HashSet<KeyCode> { down };
		Input.keysUp = new HashSet<KeyCode> { up };
		Engine.Frame();
		Input.touches = new Touch[0];
		Input.keysDown.Clear();
		Input.keysUp.Clear();
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count && !Quit; i++) Frame();
	}

	public static void Wait(float seconds) { Frames(Mathf.RoundToInt(seconds / Time.fixedDeltaTime)); }

	static Touch At(float x, float y, TouchPhase phase, int finger = 0, float dx = 0, float dy = 0)
	{
		return new Touch { fingerId = finger, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), phase = phase };
	}

	public static void Tap(float x, float y)
	{
		Frame(new[] { At(x, y, TouchPhase.Began) });
		Frame(new[] { At(x, y, TouchPhase.Ended) });
	}

	public static void Hold(float x, float y, float seconds)
	{
		Frame(new[] { At(x, y, TouchPhase.Began) });
		for (int i = 0; i < Mathf.RoundToInt(seconds / Time.fixedDeltaTime); i++) Frame(new[] { At(x, y, TouchPhase.Stationary) });
		Frame(new[] { At(x, y, TouchPhase.Ended) });
	}

	public static void Drag(float x1, float y1, float x2, float y2)
	{
		float dx = (x2 - x1) / StepFrames, dy = (y2 - y1) / StepFrames;
		Frame(new[] { At(x1, y1, TouchPhase.Began) });
		for (int i = 1; i <= StepFrames; i++) Frame(new[] { At(x1 + dx * i, y1 + dy * i, TouchPhase.Moved, 0, dx, dy) });
		Frame(new[] { At(x2, y2, TouchPhase.Ended) });
	}

	/// <summary>Two fingers either side of (x, y), their distance going from one value to the other.</summary>
	public static void Pinch(float x, float y, float from, float to)
	{
		float step = (to - from) / StepFrames / 2;
		Frame(new[] { At(x - from / 2, y, TouchPhase.Began), At(x + from / 2, y, TouchPhase.Began, 1) });
		for (int i = 1; i <= StepFrames; i++)
		{
			float half = from / 2 + step * i;
			Frame(new[] { At(x - half, y, TouchPhase.Moved, 0, -step), At(x + half, y, TouchPhase.Moved, 1, step) });
		}
		Frame(new[] { At(x - to / 2, y, TouchPhase.Ended), At(x + to / 2, y, TouchPhase.Ended, 1) });
	}

	public static void Key(KeyCode key)
	{
		Frame(null, key);
		Frame(null, KeyCode.None, key);
	}

	/// <summary>The main camera, what the last frame drew, then each active object on screen with a sprite or text and its screen point.</summary>
	public static List<string> Shown()
	{
		List<string> lines = new List<string>();
		Camera cam = Camera.main;
		if (cam != null) lines.Add("camera " + cam.transform.position + " size " + cam.orthographicSize);
		lines.AddRange(GUI.drawn.Select(item => item.ToString()));
		if (cam == null) return lines;
		foreach (GameObject go in Engine.objects.Where(o => o.activeInHierarchy))
		{
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
			TextMesh text = go.GetComponent<TextMesh>();
			string shown = sprite != null && sprite.sprite != null ? "sprite " + sprite.sprite.name : text != null && text.text != "" ? "text \"" + text.text + "\"" : null;
			Vector3 p = cam.WorldToScreenPoint(go.transform.position);
			if (shown != null && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height)
				lines.Add("object " + go.name + " " + shown + " at " + Mathf.RoundToInt(p.x) + " " + Mathf.RoundToInt(Screen.height - p.y));
		}
		return lines;
	}
}
