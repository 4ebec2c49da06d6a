// The shared fixture: every test starts from a fresh world (billing unpaid, output collected, Host.Start,
// which also puts the game's statics back as at launch), driven through Host.Do; small helpers read results.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game's state is static and shared, so test parallelization is disabled for the assembly.
/// xUnit creates a new instance per test, so the constructor runs before every test.
/// </summary>
public abstract class World
{
	/// <summary>
	/// DeclaredOnly limits the lookup to fields declared on GoogleIAB itself.
	/// </summary>
	const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
	protected readonly List<string> Lines = new List<string>();

	protected World()
	{
		// Billing's static state would otherwise carry over from one test to the next, so paid and
		// purchaseSucceeded are cleared first.
		GoogleIAB.paid = false;
		typeof(GoogleIAB).GetField("purchaseSucceeded", All).SetValue(null, null);
		// Output goes to this instance's Lines, so each test reads only its own run.
		StandIn.Out = Lines.Add;
		// Host.Start runs last, after billing and output are set, so the lines written at launch
		// are captured.
		Host.Start();
	}

	// ---------------- driving ----------------

	protected static void Do(params string[] commands) { foreach (string c in commands) Host.Do(c); }
	/// <summary>
	/// Waits of zero or less are skipped, so ToMenu does nothing once 16 s has passed.
	/// InvariantCulture keeps the decimal point in the command.
	/// </summary>
	protected static void Wait(double seconds) { if (seconds > 0) Host.Do("wait " + seconds.ToString(CultureInfo.InvariantCulture)); }
	/// <summary>
	/// One frame is 0.034 s.
	/// </summary>
	protected static void Frame() { Host.Do("wait 0.034"); }
	/// <summary>
	/// Every tap is followed by 0.5 s unless another wait is given.
	/// </summary>
	protected static void Tap(string name, double then = 0.5) { Host.Do("tap " + name); Wait(then); }

	/// <summary>Past the first menu load's intro (touch comes on at 15.3 s).</summary>
	protected static void ToMenu() { Wait(16 - Time.time); }

	/// <summary>
	/// Each step waits 1 s so the page change finishes before the next tap.
	/// </summary>
	protected static void ToLevelPage(string theme)
	{
		Tap("Play", 1);
		Tap("TimeTrail", 1);
		Tap(theme, 1);
	}

	protected static void ToWolfPage(bool freeRoam = false, string theme = "Snow", int level = 1)
	{
		// Free roam returns right after the mode page, because that path has no theme or level
		// step.
		if (freeRoam) { Tap("Play", 1); Tap("FreeRoam", 3); return; }
		ToLevelPage(theme);
		// The level button is named by its number.
		Tap(level.ToString(), 3);
	}

	/// <summary>From launch to play with wolf 1 (help page already seen unless asked for).</summary>
	protected static void StartGame(bool freeRoam = false, string theme = "Snow", int level = 1)
	{
		PlayerPrefs.SetString("ShowInstruction", "true");
		ToMenu();
		ToWolfPage(freeRoam, theme, level);
		Tap("SelectWolfCollider", 2.6);
		// Only a time-trial start has the instruction page to close with OkButton.
		if (!freeRoam) Tap("OkButton");
		Assert.Equal(eGAME_STATE.Play, Game.mGameState);
	}

	// ---------------- the game ----------------

	protected static MenuHandlerScript Menu { get { return MenuHandlerScript.Instance; } }
	protected static GamePlayManager Game { get { return GamePlayManager.Instance; } }
	protected static CharacterControllerScript Wolf { get { return CharacterControllerScript.Instance; } }
	protected static IntegerAdsManager Ads { get { return IntegerAdsManager.Instance; } }
	/// <summary>
	/// Level is looked up by name on each call, so it follows whichever scene is loaded.
	/// </summary>
	protected static LevelDataManager Level { get { return Obj("Level").GetComponent<LevelDataManager>(); } }
	protected static List<EnemyAI> Enemies() { return Level._EnemyObjects.Select(o => o.GetComponent<EnemyAI>()).ToList(); }
	protected static List<EnemyAI> FreeRoamAnimals() { return EnemyPlacementHandler.Instance.getEnemyDatas().Select(o => o.GetComponent<EnemyAI>()).ToList(); }
	protected static GameObject Spawn(eENEMY_TYPE type, Vector3 at)
	{
		// The copy is made from the prefab the placement handler returns for that enemy type.
		GameObject g = (GameObject)UnityEngine.Object.Instantiate(EnemyPlacementHandler.Instance.getObjectToBeInstantiated(type));
		g.transform.position = at;
		return g;
	}

	/// <summary>What the engine sends when the wolf's attack collider touches the animal.</summary>
	protected static void Hit(EnemyAI e) { e.gameObject.SendMessage("OnTriggerEnter", F<Collider>(Wolf, "mc_StandAttack")); }
	/// <summary>
	/// Three hits 0.6 s apart stay outside the 0.5 s window in which a second touch counts once, so
	/// each hit lands.
	/// </summary>
	protected static void Kill(EnemyAI e) { for (int i = 0; i < 3; i++) { Hit(e); Wait(0.6); } }

	// ---------------- reading ----------------

	protected static GameObject Obj(string name) { return GameObject.Find(name); }
	/// <summary>
	/// GameObject.Find returns only active objects, so a hidden page converts to false.
	/// </summary>
	protected static bool Shown(string name) { return GameObject.Find(name); }
	protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
	protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }
	protected static string Text(string name) { return Obj(name).guiText.text; }
	protected static float Bar(string name) { return Obj(name).GetComponent<GUIProgressBar>().mf_Percentage; }

	/// <summary>
	/// F reads a field by name through Scenes.Field and casts it to T.
	/// </summary>
	protected static T F<T>(object o, string field) { return (T)Scenes.Field(o, field).GetValue(o); }

	/// <summary>
	/// from skips the lines before a recorded mark.
	/// </summary>
	protected bool Saw(string text, int from = 0) { return Lines.Skip(from).Any(l => l.Contains(text)); }
	protected int Count(string text, int from = 0) { return Lines.Skip(from).Count(l => l.Contains(text)); }
	/// <summary>
	/// Requested searches every line, with no mark, and matches only a line that ends with the full
	/// product id.
	/// </summary>
	protected bool Requested(string product) { return Lines.Any(l => l.EndsWith("purchase requested com.example.wolfsimulatorextreme." + product)); }

	/// <summary>The signed turn from one angle to another, in -180..180.</summary>
	protected static float Turn(float from, float to) { return ((to - from) % 360 + 540) % 360 - 180; }

	/// <summary>
	/// The tolerance check is inclusive, and the default tolerance is 0.01.
	/// </summary>
	protected static void Near(double expected, double actual, double tolerance = 0.01)
	{
		Assert.True(Math.Abs(expected - actual) <= tolerance, "expected " + expected + " ± " + tolerance + ", got " + actual);
	}
	/// <summary>
	/// The vector form compares the Euclidean distance between the two points against the
	/// tolerance.
	/// </summary>
	protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		Assert.True((expected - actual).magnitude <= tolerance, "expected " + expected + ", got " + actual);
	}
}
