// The host: Unity's part for these scripts. It registers the scene table, loads the first scene, runs frames and
// reads commands from standard input, one a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game scripts from text. start fills Engine.scenes from sceneTable and hands sceneData
/// to the engine as sceneBuilt, command turns one input line into an engine, input or reflection
/// action, and Main feeds it standard input. The helpers walk and assign let commands and the
/// tables name members as dot-separated paths that start at a component or class name.
/// </summary>
public static class Host
{
	/// <summary>Every scene the code loads, with the project components it holds (those not in the build yet are left out).</summary>
	public static readonly Dictionary<string, string[]> sceneTable = new Dictionary<string, string[]>
	{
		{ "branding", new[] { "BrandingController", "SaveIconAnimator", "ExternalParameterFinder" } },
		{ "saveslot", new[] { "SaveSlotController" } },
		{ "first_time_story", new[] { "TextSlidesController", "IntroController" } },
		{ "titlescreen", new[] { "TitleScreenController", "TitleAnimController", "CustomCursor" } },
		{ "home", new[] { "HomeController", "LatencyController", "RadioButtonGroup", "TestControlScript", "SaveIconAnimator", "CustomCursor" } },
		{ "charselect", new[] { "CharSelectController_new", "TromboneCustomizer", "SaveIconAnimator" } },
		{ "charselect_mp", new[] { "CharSelectControllerMP" } },
		{ "levelselect", new[] { "LevelSelectClipPlayer" } },
		{ "tutorial", new[] { "TutorialController" } },
		{ "gameplay", new[] { "GameController", "BGController", "ConfettiMaker", "CurtainController", "PauseCanvasController", "HumanPuppetController", "RainbowEffect", "CustomCursorGameplay", "TestControlScript" } },
		{ "gameplay_switch", new[] { "GameControllerSwitch", "PlayerController", "CurtainController", "HumanPuppetController", "AudioClipsTromb" } },
		{ "points", new[] { "PointSceneController", "ConfettiMaker", "LeaderboardManager", "ScoreGraph", "PointScenePuppetController", "SaveIconAnimator" } },
		{ "cards", new[] { "CardSceneController", "ConfettiMaker", "DemonDialogue", "DemonController", "PentagramEffect", "UnlockableBall", "ChestOpening", "MuteBtn", "SaveIconAnimator" } },
		{ "lock", new[] { "LockController" } },
		{ "tootvessel", new[] { "TootVesselPostGameScript", "NewBaboonController", "BabbleController", "ChestOpening", "SaveIconAnimator", "TootVesselSceneScript", "LatchController", "TootSceneButton", "PostGameGridCard" } },
		{ "playtest", new string[0] },
		{ "finallevel_fail", new string[0] }
	};

	/// <summary>Arrays whose length the scene file sets where the code counts on it (the others get 64 placeholders).</summary>
	public static readonly Dictionary<string, int> arrayLengths = new Dictionary<string, int>
	{
		{ "HomeController.keyboard_buttons", 51 },
		{ "CharSelectController.alltrombones", 8 },
		{ "CharSelectController.allsoundsets", 6 },
		{ "CharSelectControllerMP.arrow_y_positions", 5 }
	};

	/// <summary>Objects whose children the code counts: path -> number of children.</summary>
	public static readonly Dictionary<string, int> childCounts = new Dictionary<string, int>
	{
		{ "HomeController.allpaneltxt", 8 }
	};

	/// <summary>Objects the scene holds inactive.</summary>
	public static readonly string[] inactiveObjects = { "HomeController.keyboardPopupPanel", "HomeController.controltest_camera" };

	/// <summary>One object under two fields: path -> the path whose object it is.</summary>
	public static readonly Dictionary<string, string> sameObjects = new Dictionary<string, string>
	{
		{ "TromboneCustomizer.full_window_gameobject", "CharSelectController_new.tromb_workshop" },
		{ "TootVesselSceneScript.postgame", "TootVesselPostGameScript.gameObject" }
	};

	/// <summary>Values the scene file sets on its objects: path -> value.</summary>
	public static readonly Dictionary<string, string> fieldValues = new Dictionary<string, string>
	{
		{ "CardSceneController.opencard2.CardOpeningScript.myindex", "1" },
		{ "CardSceneController.opencard3.CardOpeningScript.myindex", "2" },
		{ "CardSceneController.opencard4.CardOpeningScript.myindex", "3" }
	};

	static readonly Assembly game = typeof(GlobalVariables).Assembly;

	/// <summary>Registers the scene table with the engine and loads the first scene.</summary>
	public static void start()
	{
		// The engine is reset and its scene list cleared before the tables are registered, so only
		// sceneTable's scenes remain. Both hooks are set before the first scene is built below.
		Engine.reset();
		Engine.scenes.Clear();
		Engine.arrayLengths = arrayLengths;
		Engine.sceneBuilt = sceneData;
		foreach (KeyValuePair<string, string[]> scene in sceneTable)
		{
			// gameType gives null for any name not in the assembly, and the Where drops those. A
			// scene therefore keeps only the components the build has, and an empty entry such as
			// playtest yields an empty array.
			Engine.scenes[scene.Key] = scene.Value.Select(gameType).Where(t => t != null).ToArray();
		}
		Engine.buildScene("branding");
	}

	/// <summary>
	/// Scans every type on each call and compares the simple Name, so namespaces are ignored. The
	/// first match wins, and null means there was none.
	/// </summary>
	static Type gameType(string name) { return game.GetTypes().FirstOrDefault(t => t.Name == name); }

	static Type buildType(string name) { return gameType(name) ?? throw new ArgumentException("no component " + name + " in the build"); }

	static Component instance(string typeName)
	{
		Type t = buildType(typeName);
		// Needs a live component of that type in the active scene. A null from sceneComponent
		// becomes an error that names the scene.
		return Engine.sceneComponent(t) ?? throw new ArgumentException("no " + typeName + " in scene " + Engine.activeScene);
	}

	/// <summary>
	/// Instance and Static together let one lookup serve both an object owner and a Type owner.
	/// FlattenHierarchy adds public and protected statics declared on base classes.
	/// </summary>
	const BindingFlags members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;

	/// <summary>Follows a path from a scene component, or a class's static members, through fields, properties, indexes and a GameObject's components by type name, for its first steps.</summary>
	static object walk(string[] path, int steps)
	{
		// A first segment that names a Component type starts from its scene instance. Any other
		// type starts from the Type object itself, so later steps read its static members;
		// FieldInfo.GetValue ignores the object for statics.
		object owner = typeof(Component).IsAssignableFrom(buildType(path[0])) ? instance(path[0]) : buildType(path[0]);
		// steps counts segments including the first. For
		// CardSceneController.opencard2.CardOpeningScript.myindex with steps 3, the walk goes to
		// the component, then its field opencard2, then, if that is a GameObject, its
		// CardOpeningScript component.
		for (int i = 1; i < steps; i++)
		{
			if (owner == null) throw new ArgumentException(string.Join(".", path, 0, i) + " is null");
			Type holder = owner as Type ?? owner.GetType();
			FieldInfo f = holder.GetField(path[i], members);
			PropertyInfo p = f == null ? holder.GetProperty(path[i], members) : null;
			// The tests run in this order: a numeric segment on a list or array picks an element,
			// then a field is tried, then a property, and only a GameObject falls back to
			// GetComponent by type name. For example, HomeController.keyboard_buttons.3 reads
			// element 3.
			if (owner is System.Collections.IList list && int.TryParse(path[i], out int index)) owner = list[index];
			else if (f != null) owner = f.GetValue(owner);
			else if (p != null) owner = p.GetValue(owner);
			else if (owner is GameObject go) owner = go.GetComponent(buildType(path[i]));
			else throw new ArgumentException("no " + path[i] + " in " + owner.GetType().Name);
		}
		return owner;
	}

	/// <summary>Sets the field, property or element at the end of a path; value gives what goes there for its type.</summary>
	static void assign(string[] path, Func<Type, object> value)
	{
		object owner = walk(path, path.Length - 1) ?? throw new ArgumentException(string.Join(".", path, 0, path.Length - 1) + " is null");
		string last = path[path.Length - 1];
		Type holder = owner as Type ?? owner.GetType();
		FieldInfo f = holder.GetField(last, members);
		PropertyInfo p = f == null ? holder.GetProperty(last, members) : null;
		// The element type comes from the array's element type or the list's first generic
		// argument. value turns the text or object into that type before the element is replaced.
		if (owner is System.Collections.IList list && int.TryParse(last, out int index)) list[index] = value(owner.GetType().IsArray ? owner.GetType().GetElementType() : owner.GetType().GetGenericArguments()[0]);
		else if (f != null) f.SetValue(owner, value(f.FieldType));
		else if (p != null) p.SetValue(owner, value(p.PropertyType));
		else throw new ArgumentException("no " + last + " in " + owner.GetType().Name);
	}

	/// <summary>Applies the scene data of the tables above to the scene being built.</summary>
	static void sceneData()
	{
		// here keeps only table entries whose first segment names a component in the scene being
		// built, so each scene's entries apply only to it. A first segment that names no type in
		// the build throws from buildType.
		Func<string, bool> here = path => Engine.sceneComponent(buildType(path.Split('.')[0])) != null;
		Func<string, object> find = path => walk(path.Split('.'), path.Split('.').Length);
		// Child indexes start at 0, so a count of 8 for allpaneltxt asks for child 7, the last one
		// the count covers. The cast needs the path to end at a GameObject.
		foreach (KeyValuePair<string, int> c in childCounts.Where(c => here(c.Key))) ((GameObject)find(c.Key)).transform.GetChild(c.Value - 1);
		foreach (string path in inactiveObjects.Where(here)) ((GameObject)find(path)).SetActive(false);
		// Both paths must be in the scene. The lambda ignores the target type and stores the
		// object found, so TootVesselSceneScript.postgame receives what
		// TootVesselPostGameScript.gameObject returns.
		foreach (KeyValuePair<string, string> same in sameObjects.Where(s => here(s.Key) && here(s.Value))) assign(same.Key.Split('.'), t => find(same.Value));
		foreach (KeyValuePair<string, string> v in fieldValues.Where(v => here(v.Key))) assign(v.Key.Split('.'), t => convert(v.Value, t));
	}

	static object convert(string text, Type t)
	{
		// Strings pass through unchanged, and enums parse by member name, case-sensitively. Other
		// types go through Convert.ChangeType with the invariant culture, so "0.5" reads the same
		// on any locale. The empty text that set gives with no value suits string members; numeric
		// and enum members reject it.
		if (t == typeof(string)) return text;
		if (t.IsEnum) return Enum.Parse(t, text);
		return Convert.ChangeType(text, t, CultureInfo.InvariantCulture);
	}

	/// <summary>Carries out one command line; false when the run should end.</summary>
	public static bool command(string line)
	{
		// Splitting on whitespace into at most three words keeps the rest of the line in the
		// third: "call X.m 1 2" gives call, X.m and "1 2".
		string[] words = line.Trim().Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return true;
		string[] target = words.Length > 1 ? words[1].Split('.') : new string[0];
		switch (words[0])
		{
		case "wait":
			Engine.run(float.Parse(words[1], CultureInfo.InvariantCulture));
			break;
		case "call":
			Type statics = buildType(target[0]);
			// The target is walked to when the path has more than two segments or the scene holds
			// the first segment's component. Otherwise c stays null, and the method is sought
			// among the type's statics.
			object c = target.Length > 2 || Engine.sceneComponent(statics) ? walk(target, target.Length - 1) : null;
			string[] args = words.Length > 2 ? words[2].Split(' ') : new string[0];
			// Among methods with this name and at least as many parameters as arguments, the one
			// with the fewest parameters wins. With one argument and overloads of 0, 1 and 2
			// parameters, the 1-parameter overload is chosen. Without FlattenHierarchy, statics of
			// base classes are not listed.
			MethodInfo m = (c?.GetType() ?? statics).GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(mi => mi.Name == target[target.Length - 1] && mi.GetParameters().Length >= args.Length).OrderBy(mi => mi.GetParameters().Length).FirstOrDefault() ?? throw new ArgumentException("no method " + words[1]);
			// This is reached only when the scene has no instance, so instance throws here with
			// its scene message rather than letting Invoke fail on a null target.
			if (c == null && !m.IsStatic) instance(target[0]);
			// Parameters past the given arguments get Activator.CreateInstance of their type,
			// which is the zero value for value types such as 0 or false.
			object[] values = m.GetParameters().Select((p, i) => i < args.Length ? convert(args[i], p.ParameterType) : Activator.CreateInstance(p.ParameterType)).ToArray();
			try
			{
				// Calling an iterator method only builds its enumerator, so a returned IEnumerator
				// must be handed to StartCoroutine on the target for its body to run at all.
				if (m.Invoke(c, values) is System.Collections.IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				// Exceptions thrown inside the invoked method arrive wrapped in
				// TargetInvocationException and are only logged. Lookup and argument errors above
				// reach Main instead.
				Debug.LogException(e);
			}
			break;
		case "key":
			Input.press((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
			break;
		case "hold":
		case "release":
			Input.hold((KeyCode)Enum.Parse(typeof(KeyCode), words[1]), words[0] == "hold");
			break;
		case "mouse":
			Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0f);
			break;
		case "load":
			Engine.buildScene(words[1]);
			break;
		case "add":
			Engine.addToScene(buildType(words[1]));
			break;
		case "set":
			string value = words.Length > 2 ? words[2] : "";
			assign(target, t => convert(value, t));
			break;
		case "sleep":
			System.Threading.Thread.Sleep(TimeSpan.FromSeconds(double.Parse(words[1], CultureInfo.InvariantCulture)));
			break;
		case "texts":
			foreach (Text text in Engine.findAll<Text>())
			{
				if (!string.IsNullOrEmpty(text.text)) Console.WriteLine(text.name + ": " + text.text);
			}
			foreach (TextMesh mesh in Engine.findAll<TextMesh>())
			{
				if (!string.IsNullOrEmpty(mesh.text)) Console.WriteLine(mesh.name + ": " + mesh.text);
			}
			break;
		default:
			throw new ArgumentException("unknown command: " + words[0]);
		}
		return !Engine.quitRequested;
	}

	public static int Main()
	{
		start();
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
		{
			try
			{
				if (!command(line)) break;
			}
			catch (Exception e)
			{
				// Any exception from a line is printed after "? " and the next line is read, so
				// one bad command never ends the run.
				Console.WriteLine("? " + e.Message);
			}
		}
		return 0;
	}
}
