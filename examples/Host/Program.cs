// The host: Unity's part for these scripts. It registers the scene table, loads the first scene, runs frames and
// reads commands from standard input, one a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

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
		{ "gameplay", new[] { "GameController", "BGController", "ConfettiMaker", "CurtainController", "PauseCanvasController", "HumanPuppetController", "RainbowEffect", "CustomCursorGameplay" } },
		{ "gameplay_switch", new[] { "GameControllerSwitch", "PlayerController", "CurtainController", "HumanPuppetController", "AudioClipsTromb" } },
		{ "points", new[] { "PointSceneController", "ConfettiMaker", "LeaderboardManager", "ScoreGraph", "PointScenePuppetController", "SaveIconAnimator" } },
		{ "cards", new[] { "CardSceneController", "ConfettiMaker", "DemonDialogue", "DemonController", "PentagramEffect", "UnlockableBall", "ChestOpening", "MuteBtn", "SaveIconAnimator" } },
		{ "lock", new[] { "LockController" } },
		{ "tootvessel", new[] { "TootVesselPostGameScript", "NewBaboonController", "BabbleController", "ChestOpening", "SaveIconAnimator", "TootVesselSceneScript", "LatchController", "TootSceneButton" } },
		{ "playtest", new string[0] },
		{ "finallevel_fail", new string[0] }
	};

	/// <summary>Arrays whose length the scene file sets where the code counts on it (the others get 64 placeholders).</summary>
	public static readonly Dictionary<string, int> arrayLengths = new Dictionary<string, int>
	{
		{ "HomeController.keyboard_buttons", 51 },
		{ "CharSelectController.alltrombones", 8 },
		{ "CharSelectController.allsoundsets", 6 }
	};

	static readonly Assembly game = typeof(GlobalVariables).Assembly;

	/// <summary>Registers the scene table with the engine and loads the first scene.</summary>
	public static void start()
	{
		Engine.reset();
		Engine.scenes.Clear();
		Engine.arrayLengths = arrayLengths;
		foreach (KeyValuePair<string, string[]> scene in sceneTable)
		{
			Engine.scenes[scene.Key] = scene.Value.Select(gameType).Where(t => t != null).ToArray();
		}
		Engine.buildScene("branding");
	}

	static Type gameType(string name) { return game.GetTypes().FirstOrDefault(t => t.Name == name); }

	static Type buildType(string name) { return gameType(name) ?? throw new ArgumentException("no component " + name + " in the build"); }

	static Component instance(string typeName)
	{
		Type t = buildType(typeName);
		return Engine.sceneComponent(t) ?? throw new ArgumentException("no " + typeName + " in scene " + Engine.activeScene);
	}

	static object convert(string text, Type t)
	{
		if (t == typeof(string)) return text;
		if (t.IsEnum) return Enum.Parse(t, text);
		return Convert.ChangeType(text, t, CultureInfo.InvariantCulture);
	}

	/// <summary>Carries out one command line; false when the run should end.</summary>
	public static bool command(string line)
	{
		string[] words = line.Trim().Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return true;
		string[] target = words.Length > 1 ? words[1].Split('.') : new string[0];
		switch (words[0])
		{
		case "wait":
			Engine.run(float.Parse(words[1], CultureInfo.InvariantCulture));
			break;
		case "call":
			Component c = instance(target[0]);
			string[] args = words.Length > 2 ? words[2].Split(' ') : new string[0];
			MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(mi => mi.Name == target[1] && mi.GetParameters().Length >= args.Length).OrderBy(mi => mi.GetParameters().Length).First();
			object[] values = m.GetParameters().Select((p, i) => i < args.Length ? convert(args[i], p.ParameterType) : Activator.CreateInstance(p.ParameterType)).ToArray();
			try
			{
				if (m.Invoke(c, values) is System.Collections.IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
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
			object owner = instance(target[0]);
			string value = words.Length > 2 ? words[2] : "";
			for (int i = 1; i < target.Length; i++)
			{
				const BindingFlags members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
				FieldInfo f = owner.GetType().GetField(target[i], members);
				PropertyInfo p = f == null ? owner.GetType().GetProperty(target[i], members) : null;
				if (f == null && p == null) throw new ArgumentException("no " + target[i] + " in " + owner.GetType().Name);
				if (i < target.Length - 1) owner = f != null ? f.GetValue(owner) : p.GetValue(owner);
				else if (f != null) f.SetValue(owner, convert(value, f.FieldType));
				else p.SetValue(owner, convert(value, p.PropertyType));
			}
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
			catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidOperationException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("? " + e.Message);
			}
		}
		return 0;
	}
}
