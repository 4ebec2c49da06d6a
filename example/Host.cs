// The host: does what Unity's player does for this game (load a scene, run frames, pass on touches,
// axes and buttons) and reads commands, one a line, printing what the game prints as it goes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class Host
{
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	static void Print(string line) { StandIn.Out(line); }

	/// <summary>A fresh run: new world, the game's statics as at launch, the persistent ad and billing object, LoadingScene.</summary>
	public static void Start()
	{
		StandIn.Reset();
		ResetGameStatics();
		StandIn.Register("LoadingScene", Scenes.LoadingScene);
		StandIn.Register("MenuScene", Scenes.MenuScene);
		StandIn.Register("Snow_Theme", Scenes.Snow_Theme);
		StandIn.Register("Water_Theme", Scenes.Water_Theme);
		StandIn.Build(() =>
		{
			GameObject ads = new GameObject("IntegerAdsManager");
			IntegerAdsManager manager = ads.AddComponent<IntegerAdsManager>();
			manager.AdmobXmlData.AddRange(new[] { "1", "3", "4" });
			manager.CurrentIDPopupInfo.AddRange(new[] { "1", "3", "4" });
			manager.CurrentIDLeftPopupInfo.AddRange(new[] { "1", "3" });
			manager.CurrentIDRightPopupInfo.AddRange(new[] { "1", "4" });
			manager.AppodealData.Add("2");
			manager.MoreGamesPackageName = "Example+Games";
			// In the order IntegerInApps.purchaseSucessEvent reads them (Buy1, Buy2, Buy3, the level page's unlock); [4] and [5] are unused placeholders.
			ads.AddComponent<IntegerInApps>().allSkus = new[] {
				"com.example.wolfsimulatorextreme.noads", "com.example.wolfsimulatorextreme.unlockallwolves",
				"com.example.wolfsimulatorextreme.unlockallwolvesandlevels", "com.example.wolfsimulatorextreme.unlockalllevels",
				"com.example.wolfsimulatorextreme.unused4", "com.example.wolfsimulatorextreme.unused5" };
		});
		StandIn.Load("LoadingScene");
	}

	static Dictionary<FieldInfo, object> launchStatics;

	/// <summary>The game keeps state in statics (GlobalVariables, singletons); each run starts them as at launch.</summary>
	static void ResetGameStatics()
	{
		if (launchStatics != null)
		{
			foreach (var f in launchStatics) f.Key.SetValue(null, f.Value);
			return;
		}
		launchStatics = new Dictionary<FieldInfo, object>();
		foreach (Type t in typeof(GamePlayManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
		{
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) launchStatics[f] = f.GetValue(null);
		}
	}

	public static void Run(TextReader input)
	{
		string line;
		while ((line = input.ReadLine()) != null)
		{
			int hash = line.IndexOf('#');
			string command = (hash >= 0 ? line.Substring(0, hash) : line).Trim();
			if (command.Length == 0) continue;
			if (command == "quit") return;
			Do(command);
		}
	}

	/// <summary>Runs one command line (see README).</summary>
	public static void Do(string commandLine)
	{
		string[] w = commandLine.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		Print("> " + commandLine.Trim());
		try
		{
			switch (w[0])
			{
				case "wait": StandIn.Run(Number(w[1])); break;
				case "tap": Touch(w[1], 0); break;
				case "hold": Touch(w[1], Number(w[2])); break;
				case "axis": StandIn.Axis(w[1], Number(w[2])); break;
				case "press": StandIn.Press(w[1]); StandIn.Frame(); break;
				case "send": Send(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); break;
				case "screen": Screen(); break;
				case "inspect": Inspect(w[1]); break;
				case "prefs":
					foreach (var p in StandIn.Prefs.OrderBy(p => p.Key, StringComparer.Ordinal)) Print(p.Key + "=" + Format(p.Value));
					break;
				case "quit": break;
				default: Print("unknown command " + w[0]); break;
			}
		}
		catch (IndexOutOfRangeException) { Print("missing argument: " + commandLine.Trim()); }
		catch (FormatException) { Print("not a number: " + commandLine.Trim()); }
	}

	static float Number(string s) { return float.Parse(s, Inv); }

	static GameObject Active(string name)
	{
		GameObject g = GameObject.Find(name);
		if (!g) Print("no active object " + name);
		return g;
	}

	/// <summary>A touch that begins on NAME (its GUITexture, else its collider as the camera sees it), held S seconds, then ended.</summary>
	static void Touch(string name, float seconds)
	{
		GameObject g = Active(name);
		if (!g) return;
		Vector2 point;
		GUITexture texture = g.GetComponent<GUITexture>();
		Collider collider = g.GetComponent<Collider>();
		if (texture && (texture.enabled || !collider)) point = texture.GetScreenRect().center;
		else if (collider && UnityEngine.Camera.main) point = UnityEngine.Camera.main.WorldToScreenPoint(collider.bounds.center);
		else { Print(name + " has no GUITexture or collider to touch (or no main camera)"); return; }
		StandIn.Touch(TouchPhase.Began, point);
		StandIn.Frame();
		for (int i = (int)Math.Round(seconds / StandIn.FrameLength); i > 0; i--)
		{
			StandIn.Touch(TouchPhase.Stationary, point);
			StandIn.Frame();
		}
		StandIn.Touch(TouchPhase.Ended, point);
		StandIn.Frame();
	}

	static void Send(string name, string method, string text)
	{
		GameObject g = Active(name);
		if (!g) return;
		if (text == null) g.SendMessage(method); else g.SendMessage(method, text);
	}

	static void Screen()
	{
		Print("scene: " + StandIn.Scene);
		foreach (GameObject g in StandIn.Objects.Where(g => g.activeInHierarchy))
		{
			GUITexture t = g.GetComponent<GUITexture>();
			if (t && t.enabled && t.color.a > 0)
			{
				Rect r = t.GetScreenRect();
				Print(string.Format(Inv, "  texture {0} [{1}] ({2:0}, {3:0}, {4:0}, {5:0}){6}", g.name, t.texture ? t.texture.name : "none",
					r.x, r.y, r.width, r.height, t.color.a != 0.5f ? string.Format(Inv, " alpha {0:0.##}", t.color.a) : ""));
			}
			GUIText text = g.GetComponent<GUIText>();
			if (text && text.enabled) Print("  text " + g.name + " \"" + text.text + "\"");
		}
		Camera cam = UnityEngine.Camera.main;
		Print(cam ? "camera: " + cam.name + " at " + cam.transform.position + " facing " + cam.transform.eulerAngles : "camera: none");
	}

	/// <summary>Each component with its values: a script's own fields, an engine component's properties.</summary>
	static void Inspect(string name)
	{
		GameObject g = Active(name);
		if (!g) return;
		Print(name + " (tag " + g.tag + ")");
		foreach (Component c in g.GetComponents<Component>())
		{
			Type type = c.GetType();
			Print("  " + type.Name);
			bool engine = type.Namespace == "UnityEngine";
			Type stop = engine ? typeof(Component) : typeof(MonoBehaviour);
			if (c is Behaviour && !engine) Print("    enabled = " + ((Behaviour)c).enabled);
			for (Type t = type; t != null && t != stop && t.IsSubclassOf(typeof(Component)); t = t.BaseType)
			{
				const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				if (engine)
				{
					foreach (FieldInfo f in t.GetFields(all).Where(f => f.IsPublic)) Print("    " + f.Name + " = " + Format(f.GetValue(c)));
					foreach (PropertyInfo p in t.GetProperties(all).Where(p => p.GetMethod != null && p.GetMethod.IsPublic && p.SetMethod != null && p.SetMethod.IsPublic && p.GetIndexParameters().Length == 0))
						Print("    " + p.Name + " = " + Format(p.GetValue(c)));
				}
				else
					foreach (FieldInfo f in t.GetFields(all)) Print("    " + f.Name.Replace("k__BackingField", "").Trim('<', '>') + " = " + Format(f.GetValue(c)));
			}
		}
	}

	static string Format(object v)
	{
		if (v is UnityEngine.Object) return (UnityEngine.Object)v ? v.ToString() : "null";
		if (v == null) return "null";
		if (v is string) return "\"" + v + "\"";
		if (v is IFormattable) return ((IFormattable)v).ToString(null, Inv);
		if (v is IEnumerable) return "[" + string.Join(", ", ((IEnumerable)v).Cast<object>().Select(Format)) + "]";
		return v.ToString();
	}
}
