// The host: plays the Unity engine's part for the game's scripts. It builds each scene's objects in code when
// the scene loads (as the scene files would), runs the frames and takes a player's typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Host
{
	static List<(GameObject go, bool active)> built = new List<(GameObject, bool)>();

	/// <summary>Resets the engine and loads the menu scene, as the game's first start does.</summary>
	public static void Start(string scene = "GameMenu")
	{
		Engine.Reset();
		SceneManager.sceneLoaded += Build;
		SceneManager.LoadScene(scene);
		Engine.Frame();
		Engine.Frame(); // the scene's Start calls run before the player's first command
	}

	static void Build(Scene scene, LoadSceneMode mode)
	{
		built.Clear();
		if (scene.name == "GameMenu") BuildMenu();
		else if (scene.name == "Upgrade") BuildShop();
		else if (scene.name.StartsWith("Level")) BuildLevel(int.Parse(scene.name.Substring(5)));
		// As a scene's objects wake: each object in the order it was made, with its inspector values set.
		foreach (var (go, active) in built) if (active) go.SetActive(true);
		built.Clear();
	}

	// ---- scene-building helpers ----

	/// <summary>A scene object, awake once the whole scene is built (or never, when inactive).</summary>
	public static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0)
	{
		var go = new GameObject(name, typeof(RectTransform));
		go.SetActive(false);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		built.Add((go, active));
		return go;
	}

	public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	public static Text Txt(string name, GameObject parent = null, string text = "", bool active = true)
	{
		var t = Add<Text>(name, parent, active);
		t.text = text;
		return t;
	}

	/// <summary>A button, wired as the scene would wire it when a call is given.</summary>
	public static Button Btn(string name, GameObject parent = null, UnityAction call = null, bool active = true)
	{
		var b = Add<Button>(name, parent, active);
		if (call != null) b.onClick.AddListener(call);
		return b;
	}

	/// <summary>Fills a component's empty sound fields with blank placeholder clips and sources.</summary>
	public static T Sounds<T>(T c) where T : Component
	{
		for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.GetValue(c) != null) continue;
				if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip(f.Name));
				else if (f.FieldType == typeof(AudioClip[])) f.SetValue(c, new[] { new AudioClip(f.Name) });
				else if (f.FieldType == typeof(AudioSource)) f.SetValue(c, c.gameObject.AddComponent<AudioSource>());
			}
		return c;
	}

	/// <summary>Gives each empty Button and Text field of c a new one under parent, named after the field.</summary>
	static void Fill(Component c, GameObject parent)
	{
		foreach (var f in c.GetType().GetFields())
			if (f.GetValue(c) == null && f.FieldType == typeof(Button)) f.SetValue(c, Btn(f.Name, parent));
			else if (f.GetValue(c) == null && f.FieldType == typeof(Text)) f.SetValue(c, Txt(f.Name, parent));
	}

	/// <summary>Sets an inspector field by its name.</summary>
	static void Set(object c, string field, object value) => c.GetType().GetField(field).SetValue(c, value);

	/// <summary>The settings panel (MainSetting) with its reset warning, as the menu and the levels have it.</summary>
	static MainSetting Settings(GameObject parent)
	{
		var set = Add<MainSetting>("panel_Setting", parent, false);
		(set.panel_Setting, set.panel_Button) = (set.gameObject, Obj("panel_Button", set.gameObject));
		Fill(set, set.panel_Button);
		var warn = Add<Warning>("panel_Reset", set.gameObject, false);
		set.panel_Reset = warn.Panel_Warning = warn.gameObject;
		(warn.GameObject_parent, warn.Panel_DialogWarning) = (set.gameObject, Obj("Panel_DialogWarning", warn.gameObject));
		Fill(warn, warn.Panel_DialogWarning);
		return set;
	}

	// ---- the player's commands ----

	public static string Do(string line)
	{
		var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		switch (w[0])
		{
			case "click" when w.Length == 2: return Click(w[1]);
			case "drag" when w.Length == 3: return Drag(w[1], w[2]);
			case "key" when w.Length == 2 && w[1] == "escape": Engine.PressKey(KeyCode.Escape); Engine.Frame(); return "";
			case "wait" when w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var s): Engine.Run(s); return "";
			case "show": return Show();
			case "prefs": return PlayerPrefs.Dump();
		}
		return "unknown command: " + line + " (click NAME, drag ITEM SLOT, key escape, wait SECONDS, show, prefs)";
	}

	static string Click(string name)
	{
		var b = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(x => x.name == name);
		if (b == null) return "no active button " + name;
		if (!b.interactable) return name + " is not interactable";
		b.onClick.Invoke();
		Engine.Frame();
		return "";
	}

	static string Drag(string item, string slot)
	{
		var drag = UnityEngine.Object.FindObjectsOfType<DragHandeler>().FirstOrDefault(x => x.name == item);
		var target = GameObject.Find(slot);
		if (drag == null) return "no active build icon " + item;
		if (target == null) return "no active slot " + slot;
		var e = new PointerEventData(null);
		drag.OnBeginDrag(e);
		Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
		drag.OnDrag(e);
		target.GetComponent<Slot>()?.OnDrop(e);
		drag.OnEndDrag(e);
		Engine.Frame();
		return "";
	}

	/// <summary>The active scene, every active text and the buttons a player can click.</summary>
	public static string Show()
	{
		var s = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
		foreach (var t in UnityEngine.Object.FindObjectsOfType<Text>()) s.Append(t.name).Append(": ").Append(t.text).Append('\n');
		s.Append("buttons: ").Append(string.Join(" ", UnityEngine.Object.FindObjectsOfType<Button>().Select(b => b.name)));
		return s.ToString();
	}
}
