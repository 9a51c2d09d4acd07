// Stand-in for the Steamworks.NET plug-in and the Steam client behind it: an in-memory Steam for this process, with
// the player's persona name, achievements and leaderboards. Not Steam; nothing leaves the machine.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Steamworks
{
	public struct SteamAPICall_t
	{
		public ulong m_SteamAPICall;
	}

	public struct CSteamID
	{
		public ulong m_SteamID;
	}

	public struct SteamLeaderboard_t
	{
		public ulong m_SteamLeaderboard;
	}

	public struct SteamLeaderboardEntries_t
	{
		public ulong m_SteamLeaderboardEntries;
	}

	public struct LeaderboardFindResult_t
	{
		public SteamLeaderboard_t m_hSteamLeaderboard;

		public byte m_bLeaderboardFound;
	}

	public struct LeaderboardScoreUploaded_t
	{
		public byte m_bSuccess;

		public SteamLeaderboard_t m_hSteamLeaderboard;

		public int m_nScore;

		public byte m_bScoreChanged;

		public int m_nGlobalRankNew;

		public int m_nGlobalRankPrevious;
	}

	public struct LeaderboardScoresDownloaded_t
	{
		public SteamLeaderboard_t m_hSteamLeaderboard;

		public SteamLeaderboardEntries_t m_hSteamLeaderboardEntries;

		public int m_cEntryCount;
	}

	public struct LeaderboardEntry_t
	{
		public CSteamID m_steamIDUser;

		public int m_nGlobalRank;

		public int m_nScore;

		public int m_cDetails;
	}

	public enum ELeaderboardDataRequest
	{
		k_ELeaderboardDataRequestGlobal,
		k_ELeaderboardDataRequestGlobalAroundUser,
		k_ELeaderboardDataRequestFriends
	}

	public enum ELeaderboardUploadScoreMethod
	{
		k_ELeaderboardUploadScoreMethodNone,
		k_ELeaderboardUploadScoreMethodKeepBest,
		k_ELeaderboardUploadScoreMethodForceUpdate
	}

	/// <summary>A call's result, handed to its callback by SteamAPI.RunCallbacks on a later frame, as Steam delivers it.</summary>
	public class CallResult<T>
	{
		public delegate void APIDispatchDelegate(T result, bool failure);

		public static CallResult<T> Create() { return new CallResult<T>(); }

		public void Set(SteamAPICall_t handle, APIDispatchDelegate func)
		{
			// The failure flag is always false in this stub. Steamworks.NET passes true when the
			// call failed with an IO failure on Steam's side.
			SteamAPI.listen(handle.m_SteamAPICall, result => func((T)result, false));
		}
	}

	public static class SteamAPI
	{
		static bool running = true;

		static ulong nextcall;

		static Dictionary<ulong, KeyValuePair<int, object>> results = new Dictionary<ulong, KeyValuePair<int, object>>();

		static Dictionary<ulong, Action<object>> listeners = new Dictionary<ulong, Action<object>>();

		internal static bool IsRunning() { return running; }

		public static bool Init()
		{
			// Init always succeeds in this stub. The real SteamAPI.Init returns false when no
			// Steam client is running.
			running = true;
			return true;
		}

		public static void Shutdown() { running = false; }

		internal static SteamAPICall_t answer(object result)
		{
			results[++nextcall] = new KeyValuePair<int, object>(Time.frameCount, result);
			return new SteamAPICall_t { m_SteamAPICall = nextcall };
		}

		internal static void listen(ulong call, Action<object> listener) { listeners[call] = listener; }

		public static void RunCallbacks()
		{
			foreach (KeyValuePair<ulong, KeyValuePair<int, object>> r in new List<KeyValuePair<ulong, KeyValuePair<int, object>>>(results))
			{
				if (r.Value.Key >= Time.frameCount || !listeners.TryGetValue(r.Key, out Action<object> listener)) continue;
				results.Remove(r.Key);
				listeners.Remove(r.Key);
				listener(r.Value.Value);
			}
		}
	}

	public static class SteamFriends
	{
		internal static readonly CSteamID me = new CSteamID { m_SteamID = 76561197960265729UL };

		/// <summary>
		/// This stub gives the operating system's user name, where Steam gives the player's Steam
		/// persona name.
		/// </summary>
		public static string GetPersonaName() { return Environment.UserName; }

		public static string GetFriendPersonaName(CSteamID id) { return id.m_SteamID == me.m_SteamID ? GetPersonaName() : "[unknown]"; }
	}

	public static class SteamUserStats
	{
		static Dictionary<string, bool> achievements = new Dictionary<string, bool>();

		static HashSet<string> stored = new HashSet<string>();

		static List<string> boardnames;

		static Dictionary<ulong, Dictionary<ulong, int>> boards = new Dictionary<ulong, Dictionary<ulong, int>>();

		static List<LeaderboardEntry_t[]> downloads = new List<LeaderboardEntry_t[]>();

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
			// Here only achievements that have been through StoreStats count. In Steam,
			// GetAchievement reports an achievement as soon as SetAchievement has unlocked it in
			// memory, before StoreStats sends it.
			achieved = stored.Contains(name);
			return true;
		}

		/// <summary>The app's boards, as set up on Steam's side: the names in steam_leaderboards.txt beside the program.</summary>
		public static SteamAPICall_t FindLeaderboard(string name)
		{
			if (boardnames == null) boardnames = new List<string>(File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "steam_leaderboards.txt")));
			ulong handle = (ulong)boardnames.IndexOf(name) + 1;
			if (handle > 0 && !boards.ContainsKey(handle)) boards[handle] = new Dictionary<ulong, int>();
			return SteamAPI.answer(new LeaderboardFindResult_t { m_hSteamLeaderboard = new SteamLeaderboard_t { m_SteamLeaderboard = handle }, m_bLeaderboardFound = (byte)(handle > 0 ? 1 : 0) });
		}

		static List<KeyValuePair<ulong, int>> ranked(Dictionary<ulong, int> board)
		{
			List<KeyValuePair<ulong, int>> entries = new List<KeyValuePair<ulong, int>>(board);
			entries.Sort((a, b) => b.Value.CompareTo(a.Value));
			return entries;
		}

		static int rankOf(Dictionary<ulong, int> board, ulong user) { return ranked(board).FindIndex(e => e.Key == user) + 1; }

		public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t board, ELeaderboardUploadScoreMethod method, int score, int[] details, int detailCount)
		{
			if (!boards.TryGetValue(board.m_SteamLeaderboard, out Dictionary<ulong, int> entries)) return SteamAPI.answer(new LeaderboardScoreUploaded_t());
			ulong me = SteamFriends.me.m_SteamID;
			int previous = rankOf(entries, me);
			bool changed = !entries.TryGetValue(me, out int old) || method != ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest || score > old;
			if (changed) entries[me] = score;
			return SteamAPI.answer(new LeaderboardScoreUploaded_t { m_bSuccess = 1, m_hSteamLeaderboard = board, m_nScore = score, m_bScoreChanged = (byte)(changed ? 1 : 0), m_nGlobalRankNew = rankOf(entries, me), m_nGlobalRankPrevious = previous });
		}

		public static SteamAPICall_t DownloadLeaderboardEntries(SteamLeaderboard_t board, ELeaderboardDataRequest request, int start, int end)
		{
			boards.TryGetValue(board.m_SteamLeaderboard, out Dictionary<ulong, int> found);
			List<KeyValuePair<ulong, int>> all = ranked(found ?? new Dictionary<ulong, int>());
			int first = start, last = end;
			if (request == ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser)
			{
				int mine = all.FindIndex(e => e.Key == SteamFriends.me.m_SteamID) + 1;
				first = mine == 0 ? 1 : mine + start;
				last = mine == 0 ? 0 : mine + end;
			}
			List<LeaderboardEntry_t> entries = new List<LeaderboardEntry_t>();
			for (int rank = Math.Max(first, 1); rank <= Math.Min(last, all.Count); rank++)
			{
				if (request == ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends && all[rank - 1].Key != SteamFriends.me.m_SteamID) continue;
				entries.Add(new LeaderboardEntry_t { m_steamIDUser = new CSteamID { m_SteamID = all[rank - 1].Key }, m_nGlobalRank = rank, m_nScore = all[rank - 1].Value });
			}
			downloads.Add(entries.ToArray());
			return SteamAPI.answer(new LeaderboardScoresDownloaded_t { m_hSteamLeaderboard = board, m_hSteamLeaderboardEntries = new SteamLeaderboardEntries_t { m_SteamLeaderboardEntries = (ulong)downloads.Count }, m_cEntryCount = entries.Count });
		}

		public static bool GetDownloadedLeaderboardEntry(SteamLeaderboardEntries_t entries, int index, out LeaderboardEntry_t entry, int[] details, int detailsMax)
		{
			LeaderboardEntry_t[] downloaded = downloads[(int)entries.m_SteamLeaderboardEntries - 1];
			entry = index < downloaded.Length ? downloaded[index] : new LeaderboardEntry_t();
			return index < downloaded.Length;
		}
	}
}

public class SteamManager : MonoBehaviour
{
	static SteamManager instance;

	bool initialized;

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
			return instance.initialized && Steamworks.SteamAPI.IsRunning();
		}
	}

	private void Awake()
	{
		initialized = Steamworks.SteamAPI.Init();
	}

	private void Update()
	{
		Steamworks.SteamAPI.RunCallbacks();
	}
}
