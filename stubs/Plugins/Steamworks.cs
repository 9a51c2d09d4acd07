// Stand-in for the Steamworks.NET plug-in and the Steam client behind it: an in-memory Steam for this process, with
// the player's persona name and achievements. Not Steam; nothing leaves the machine.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
	public static class SteamAPI
	{
		public static void RunCallbacks()
		{
		}

		public static void Shutdown()
		{
		}
	}

	public static class SteamFriends
	{
		public static string GetPersonaName() { return Environment.UserName; }
	}

	public static class SteamUserStats
	{
		static Dictionary<string, bool> achievements = new Dictionary<string, bool>();

		static HashSet<string> stored = new HashSet<string>();

		public static bool SetAchievement(string name)
		{
			achievements[name] = true;
			return true;
		}

		public static bool StoreStats()
		{
			foreach (KeyValuePair<string, bool> a in achievements)
			{
				if (a.Value) stored.Add(a.Key);
			}
			return true;
		}

		public static bool GetAchievement(string name, out bool achieved)
		{
			achieved = stored.Contains(name);
			return true;
		}

		public static bool ClearAchievement(string name)
		{
			achievements.Remove(name);
			stored.Remove(name);
			return true;
		}
	}
}

public class SteamManager : MonoBehaviour
{
	static SteamManager instance;

	public static bool Initialized
	{
		get
		{
			if (!instance)
			{
				GameObject holder = new GameObject("SteamManager");
				DontDestroyOnLoad(holder);
				instance = holder.AddComponent<SteamManager>();
			}
			return true;
		}
	}

	private void Update()
	{
		Steamworks.SteamAPI.RunCallbacks();
	}
}
