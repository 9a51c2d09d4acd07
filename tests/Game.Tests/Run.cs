using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh run of the game through the host, on an empty persistent folder of its own.</summary>
public class Run : IDisposable
{
	public readonly string persistent = Path.Combine(Path.GetTempPath(), "tchamp-test-" + Guid.NewGuid().ToString("N"));

	public readonly List<string> log = new List<string>();

	public Run()
	{
		Engine.log = log.Add;
		Directory.CreateDirectory(persistent);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", persistent);
		start();
	}

	static readonly List<KeyValuePair<FieldInfo, object>> initialStatics = snapshot(typeof(GlobalVariables), typeof(SaverLoader));

	static List<KeyValuePair<FieldInfo, object>> snapshot(params Type[] types)
	{
		List<KeyValuePair<FieldInfo, object>> values = new List<KeyValuePair<FieldInfo, object>>();
		foreach (Type t in types)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) values.Add(new KeyValuePair<FieldInfo, object>(f, copy(f.GetValue(null))));
		}
		return values;
	}

	static object copy(object value)
	{
		if (value is Array array) return array.Clone();
		if (value is IList list) return Activator.CreateInstance(value.GetType(), list);
		if (value == null || value is string || value.GetType().IsValueType) return value;
		return Activator.CreateInstance(value.GetType());
	}

	/// <summary>Starts the program again, as a new launch: statics as at load, the first scene loaded.</summary>
	public void start()
	{
		foreach (KeyValuePair<FieldInfo, object> f in initialStatics) f.Key.SetValue(null, copy(f.Value));
		resetSteam();
		Host.start();
	}

	public void does(params string[] commands)
	{
		foreach (string c in commands) Host.command(c);
	}

	public string file(string name) { return Path.Combine(persistent, name); }

	/// <summary>A streaming-assets folder of this run's own, with the shipped catalogue in it.</summary>
	public string streamingAssets()
	{
		string folder = Path.Combine(persistent, "StreamingAssets");
		Directory.CreateDirectory(Path.Combine(folder, "leveldata"));
		File.Copy(Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "leveldata", "songdata.tchamp"), Path.Combine(folder, "leveldata", "songdata.tchamp"));
		Environment.SetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH", folder);
		return folder;
	}

	/// <summary>A new game in the first slot, from the boot to the story, as a player starts one.</summary>
	public void newGame()
	{
		does("wait 12.1", "call SaveSlotController.clickBtn1", "wait 1", "call SaveSlotController.clickConfirmInPopUp", "wait 6");
	}

	/// <summary>A field of a scene object, as the scene file would have set it.</summary>
	public static T get<T>(object owner, string field)
	{
		return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
	}

	public static void put(object owner, string field, object value)
	{
		owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(owner, value);
	}

	public static bool achieved(string name)
	{
		Steamworks.SteamUserStats.GetAchievement(name, out bool done);
		return done;
	}

	static void resetSteam()
	{
		foreach (string field in new[] { "achievements", "stored", "boards" })
		{
			object set = typeof(Steamworks.SteamUserStats).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			set.GetType().GetMethod("Clear").Invoke(set, null);
		}
	}

	public T scene<T>() where T : Component { return (T)Engine.sceneComponent(typeof(T)); }

	public List<string> texts() { return Engine.findAll<Text>().ConvertAll(t => t.text); }

	public void Dispose()
	{
		int exceptions = Engine.exceptionCount;
		Engine.reset();
		Environment.SetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH", null);
		Directory.Delete(persistent, true);
		Assert.True(exceptions == 0, string.Join("\n", log));
	}
}
