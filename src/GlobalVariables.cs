/*
 * Holds static state shared across scenes: the loaded save and settings, launch flags, the
 * player's selections, per-player selection arrays for up to four players, the chosen track, and
 * the last play's score results. ScoreKeeper.publish and the multiplayer controller write those
 * results for later screens to read.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GlobalVariables
{
	public static SavedCardCollection localsave = new SavedCardCollection();

	public static SavedSettings localsettings = new SavedSettings();

	public static string build_target = "windows";

	public static bool menu_music = true;

	/// <summary>
	/// ExternalParameterFinder can override this flag along with skiptitlescreen and
	/// lockcardscreen.
	/// </summary>
	public static bool classroom_mode;

	public static bool playtest_mode;

	public static bool skiptitlescreen;

	public static bool lockcardscreen;

	public static bool turbomode;

	public static bool show_long_trombone;

	public static bool show_toot_rainbow;

	public static bool show_keyboard_binding_message;

	public static bool jumpscares;

	public static string scene_destination = "";

	public static string chosen_track = "";

	public static string tootscene = "";

	public static string playtest_origin = "";

	public static int chosen_character;

	public static int chosen_trombone;

	public static int chosen_soundset;

	public static int chosen_vibe;

	public static int chosen_hat;

	public static int numplayers = 1;

	public static int bab_pref_loaded;

	public static int bab_qty_loaded;

	public static int mousecontrolmode;

	/// <summary>
	/// Multiplayer arrays are indexed by player slot, 0 to 3.
	/// </summary>
	public static int[] chosen_characters_mp = new int[4];

	public static int[] chosen_trombone_mp = new int[4];

	public static int[] chosen_soundset_mp = new int[4];

	public static int[] chosen_vibe_mp = new int[4];

	public static int[] chosen_controls_mp = new int[4];

	public static string[][] data_tracktitles;

	public static SingleTrackData chosen_track_data;

	public static List<SongDataCustom> trackdata_custom = new List<SongDataCustom>();

	public static List<SingleTrackData> alltrackslist_custom = new List<SingleTrackData>();

	/// <summary>
	/// Widths pair with all_res_h by index; for example, index 6 is 1280 by 800.
	/// </summary>
	public static int[] all_res_w = new int[] { 1280, 1366, 1600, 1920, 2560, 3840, 1280, 1440, 1680, 1920, 2560 };

	public static int[] all_res_h = new int[] { 720, 768, 900, 1080, 1440, 2160, 800, 900, 1050, 1200, 1600 };

	public static List<int> available_res_w = new List<int>();

	public static List<int> available_res_h = new List<int>();

	public static Material custom_material_01;

	public static Material custom_material_02;

	public static Material custom_material_03;

	public static float practicemode = 1f;

	public static int gameplay_scoretotal;

	public static float gameplay_scoreperc;

	/// <summary>
	/// Five note-grade counts, replaced by ScoreKeeper.publish with its own array.
	/// </summary>
	public static int[] gameplay_notescores = new int[5];

	public static List<float[]> gameplay_allnotescores = new List<float[]>();

	public static float[] gameplay_scoreperc_multiplayer = new float[4];

	public static int[] gameplay_scoretotals_multiplayer = new int[4];

	/// <summary>
	/// Compares the screen's width-to-height ratio against 1.6 and 16/9 and returns 1610 when it is
	/// nearer 1.6, else 1609. For example, 1920x1200 gives 1610, 1920x1080 gives 1609, and an exact
	/// tie returns 1609.
	/// </summary>
	public static int testScreenRatio()
	{
		float ratio = (float)Screen.width / (float)Screen.height;
		if (Mathf.Abs(ratio - 1.6f) < Mathf.Abs(ratio - 16f / 9f))
		{
			return 1610;
		}
		return 1609;
	}
}
