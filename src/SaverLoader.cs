/*
 * Persists save slots and settings as BinaryFormatter files under Application.persistentDataPath
 * and mirrors loaded values into GlobalVariables. The static global_saveindex picks which slot
 * file saveLocation names, and several methods set it as a side effect, so a later save goes to
 * whichever slot was last queried, loaded or deleted. Settings load through tryToLoadSettings,
 * which replaces zero fields with defaults and falls back to createNewSettings when the file is
 * missing or unreadable. Score rows are changed in memory and reach disk only when a save method
 * runs. loadLevelData must fill data_tracktitles before a new save is made or a track is looked
 * up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class SaverLoader : MonoBehaviour
{
	/// <summary>
	/// Builds the slot path from the prefix and the current global_saveindex, e.g. slot 2 gives
	/// persistentDataPath + "/tchamp_savev100_2.dat".
	/// </summary>
	private static string saveLocation()
	{
		return string.Concat(new object[]
		{
			Application.persistentDataPath,
			"/",
			SaverLoader.save_filename,
			SaverLoader.global_saveindex,
			".dat"
		});
	}

	/// <summary>
	/// Same path as saveLocation with a "_BACKUP" suffix, so each slot has exactly one backup file.
	/// </summary>
	private static string saveLocationBackup()
	{
		return string.Concat(new object[]
		{
			Application.persistentDataPath,
			"/",
			SaverLoader.save_filename,
			SaverLoader.global_saveindex,
			"_BACKUP.dat"
		});
	}

	/// <summary>
	/// Loads the slot at global_saveindex into GlobalVariables.localsave, copies the player's
	/// choices into globals, fills in data the file lacks, then writes a backup. When the file is
	/// missing, localsave keeps whatever object it already held, and the closing currency logs read
	/// from that object.
	/// </summary>
	public static void loadSavedGame()
	{
		SaverLoader.logMessage("--- Called 'loadSavedGame()' ---");
		if (File.Exists(SaverLoader.saveLocation()))
		{
			SaverLoader.logMessage(" --- FILE FOUND: " + SaverLoader.saveLocation());
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			FileStream fileStream = File.Open(SaverLoader.saveLocation(), FileMode.Open);
			SavedCardCollection localsave;
			// The finally closes the stream even when Deserialize throws; the exception still
			// reaches the caller, and no globals have been touched by then.
			try
			{
				localsave = (SavedCardCollection)binaryFormatter.Deserialize(fileStream);
			}
			finally
			{
				fileStream.Close();
			}
			GlobalVariables.localsave = localsave;
			if (GlobalVariables.localsave.mute_menu_music)
			{
				GlobalVariables.menu_music = false;
			}
			else
			{
				GlobalVariables.menu_music = true;
			}
			GlobalVariables.chosen_character = GlobalVariables.localsave.chosen_character;
			GlobalVariables.chosen_trombone = GlobalVariables.localsave.chosen_trombone;
			GlobalVariables.chosen_soundset = GlobalVariables.localsave.chosen_soundset;
			GlobalVariables.chosen_vibe = GlobalVariables.localsave.chosen_vibe;
			// A save whose gold array deserialized as null gets 100 zeroed entries.
			if (GlobalVariables.localsave.cardcollectionstatus_gold == null)
			{
				SaverLoader.logMessage(" --- INITIALIZING GOLD CARD DATA");
				GlobalVariables.localsave.cardcollectionstatus_gold = new int[100];
				for (int j = 0; j < 100; j++)
				{
					GlobalVariables.localsave.cardcollectionstatus_gold[j] = 0;
				}
			}
			// The flag marks that the custom trombone fields below have been given defaults. It is
			// set true here in memory, so this block is skipped on later loads once a save writes
			// the object back.
			if (!GlobalVariables.localsave.player_has_custom_tromb)
			{
				SaverLoader.logMessage(" --- INITIALIZING CUSTOM TROMB DATA");
				GlobalVariables.localsave.player_has_custom_tromb = true;
				GlobalVariables.localsave.custom_tromb_name = "custom";
				GlobalVariables.localsave.chosen_pattern = 0;
				GlobalVariables.localsave.chosen_pattern_color_r = 0f;
				GlobalVariables.localsave.chosen_pattern_color_g = 0f;
				GlobalVariables.localsave.chosen_pattern_color_b = 0f;
				GlobalVariables.localsave.chosen_pattern_color_a = 100f;
				GlobalVariables.localsave.chosen_pattern_color_met = 0f;
				GlobalVariables.localsave.chosen_pattern_color_gloss = 0f;
				GlobalVariables.localsave.chosen_pattern_color_scale = 5f;
				GlobalVariables.localsave.chosen_custom_color_r = 100f;
				GlobalVariables.localsave.chosen_custom_color_g = 0f;
				GlobalVariables.localsave.chosen_custom_color_b = 100f;
				GlobalVariables.localsave.chosen_custom_color_met = 0f;
				GlobalVariables.localsave.chosen_custom_color_gloss = 0f;
				GlobalVariables.localsave.chosen_custom_color2_r = 100f;
				GlobalVariables.localsave.chosen_custom_color2_g = 0f;
				GlobalVariables.localsave.chosen_custom_color2_b = 100f;
				GlobalVariables.localsave.chosen_custom_color2_met = 0f;
				GlobalVariables.localsave.chosen_custom_color2_gloss = 0f;
			}
			if (GlobalVariables.localsave.custom_tromb_name == "" || GlobalVariables.localsave.custom_tromb_name == null)
			{
				GlobalVariables.localsave.custom_tromb_name = "custom";
			}
			// localsave and GlobalVariables.localsave are the same object, so the backup already
			// carries the defaults filled in above. It overwrites the previous backup on every
			// successful load.
			SaverLoader.checkForAndCreateBackup(localsave);
		}
		else
		{
			SaverLoader.logMessage("--- Tried to load but no file exists at location: " + SaverLoader.saveLocation());
		}
		SaverLoader.logMessage("--- > toots: " + GlobalVariables.localsave.currency_toots);
		SaverLoader.logMessage("--- > turds: " + GlobalVariables.localsave.currency_turds);
	}

	private static void checkForAndCreateBackup(SavedCardCollection thesave)
	{
		SaverLoader.logMessage("Creating save backup at " + SaverLoader.saveLocationBackup());
		BinaryFormatter binaryFormatter = new BinaryFormatter();
		FileStream fileStream = File.Create(SaverLoader.saveLocationBackup());
		binaryFormatter.Serialize(fileStream, thesave);
		fileStream.Close();
	}

	public static void updateSavedGame()
	{
		SaverLoader.saveFile(GlobalVariables.localsave);
	}

	/// <summary>
	/// Reads songdata.tchamp from the streaming assets folder and keeps only data_tracktitles.
	/// playtest_mode decides which serialized type the file is read as. With no file,
	/// data_tracktitles is left unchanged.
	/// </summary>
	public static void loadLevelData()
	{
		string songdata_path = Application.streamingAssetsPath + "/leveldata/songdata.tchamp";
		if (File.Exists(songdata_path))
		{
			SaverLoader.logMessage("Found global song data file, loading...");
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			FileStream fileStream = File.Open(songdata_path, FileMode.Open);
			if (!GlobalVariables.playtest_mode)
			{
				SongData songData = (SongData)binaryFormatter.Deserialize(fileStream);
				fileStream.Close();
				GlobalVariables.data_tracktitles = songData.data_tracktitles;
				return;
			}
			SongDataPlaytest songDataPlaytest = (SongDataPlaytest)binaryFormatter.Deserialize(fileStream);
			fileStream.Close();
			GlobalVariables.data_tracktitles = songDataPlaytest.data_tracktitles;
			return;
		}
		else
		{
			SaverLoader.logMessage("could not find global data file");
		}
	}

	/// <summary>
	/// Also leaves global_saveindex set to whichindex, so a later saveFile writes to the slot that
	/// was just deleted.
	/// </summary>
	public static void deleteSavedGame(int whichindex)
	{
		SaverLoader.global_saveindex = whichindex;
		File.Delete(SaverLoader.saveLocation());
	}

	/// <summary>
	/// The body is empty, so every log call discards its message, although the string arguments are
	/// still built.
	/// </summary>
	private static void logMessage(string themsg)
	{
	}

	/// <summary>
	/// Reads a slot for preview without assigning GlobalVariables.localsave, returning null when
	/// the file is absent. It still leaves global_saveindex at i.
	/// </summary>
	public static SavedCardCollection tempLoad(int i)
	{
		SaverLoader.logMessage("--- Called 'tempLoad (for save slot screen only): slot " + i);
		SaverLoader.global_saveindex = i;
		if (File.Exists(SaverLoader.saveLocation()))
		{
			SaverLoader.logMessage("FILE FOUND: " + SaverLoader.saveLocation());
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			FileStream fileStream = File.Open(SaverLoader.saveLocation(), FileMode.Open);
			SavedCardCollection result;
			try
			{
				result = (SavedCardCollection)binaryFormatter.Deserialize(fileStream);
			}
			finally
			{
				fileStream.Close();
			}
			return result;
		}
		SaverLoader.logMessage("No file exists at location: " + SaverLoader.saveLocation());
		return null;
	}

	public static bool doSettingsExist()
	{
		if (File.Exists(Application.persistentDataPath + "/" + SaverLoader.settings_filename + ".dat"))
		{
			SaverLoader.logMessage("Called doSettingsExist: true");
			return true;
		}
		SaverLoader.logMessage("Called doSettingsExist: false");
		return false;
	}

	/// <summary>
	/// Returns the settings from disk after replacing zeroed fields, or freshly created settings
	/// when the file is missing or any step in the try throws. Both paths store the result in
	/// GlobalVariables.localsettings. With apply true, the display and audio settings are pushed to
	/// the engine.
	/// </summary>
	public static SavedSettings tryToLoadSettings(bool apply)
	{
		if (File.Exists(Application.persistentDataPath + "/" + SaverLoader.settings_filename + ".dat"))
		{
			SavedSettings result = null;
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			FileStream fileStream = File.Open(Application.persistentDataPath + "/" + SaverLoader.settings_filename + ".dat", FileMode.Open);
			try
			{
				SaverLoader.logMessage("Settings FOUND, LOADING: " + Application.persistentDataPath + "/" + SaverLoader.settings_filename + ".dat");
				result = (SavedSettings)binaryFormatter.Deserialize(fileStream);
				SaverLoader.logMessage("Settings loaded successfullly.");
				// Refreshes GlobalVariables.available_res_w/h for the settings screen; the loaded
				// resolution itself is not checked against the list.
				SaverLoader.checkResolutions();
				SaverLoader.logMessage("res_w: " + result.res_w);
				SaverLoader.logMessage("res_h: " + result.res_h);
				SaverLoader.logMessage("fulls: " + result.fullscreenmode);
				SaverLoader.logMessage("vsync: " + result.vsync.ToString());
				SaverLoader.logMessage("antialiasing: " + result.antialiasing);
				SaverLoader.logMessage("vol: " + result.maxvolume);
				SaverLoader.logMessage("vol_tromb: " + result.maxvolume_tromb);
				SaverLoader.logMessage("vol_airhorn: " + result.maxvolume_airhorn);
				SaverLoader.logMessage("vol_music: " + result.maxvolume_music);
				SaverLoader.logMessage("bab_qty: " + result.baboonqty);
				SaverLoader.logMessage("bab_pref: " + result.baboonpref);
				SaverLoader.logMessage("latency: " + result.latencyadjust);
				SaverLoader.logMessage("ACC jumpscares: " + result.jumpscare.ToString());
				SaverLoader.logMessage("ACC reduceflashing: " + result.acc_reduceflashing.ToString());
				SaverLoader.logMessage("ACC reducechestclicks: " + result.acc_reducechestclicks.ToString());
				SaverLoader.logMessage("ACC disablesongbgs: " + result.acc_disablesongbgs.ToString());
				SaverLoader.logMessage("ACC unlockhatches: " + result.acc_unlockhatches.ToString());
				SaverLoader.logMessage("ACC nochampbloom: " + result.acc_nochampbloom.ToString());
				SaverLoader.logMessage("ACC autotoot: " + result.acc_autotoot.ToString());
				SaverLoader.logMessage("MOUSE_controldir: " + result.mousecontrolmode);
				SaverLoader.logMessage("MOUSE_sensitivity: " + result.sensitivity);
				SaverLoader.logMessage("MOUSE_movement_mode: " + result.mouse_movementmode);
				SaverLoader.logMessage("MOUSE_smooth: " + result.mouse_smoothing);
				SaverLoader.logMessage("MOUSE_calibrationscreen: " + result.calibrationscreen.ToString());
				SaverLoader.logMessage("AUD_buffersize: " + result.aud_buffersize);
				// Zero is treated as "not set": for example, a file with smoothing 0 ends up with
				// 30, while any other value is kept.
				if (result.mouse_smoothing == 0f)
				{
					result.mouse_smoothing = 30f;
				}
				// Buffer rule: 0 becomes 320 on the "mac" build target and 512 elsewhere; values
				// from 1 to 255 are raised to 256; 256 and above pass through, e.g. 1024 stays
				// 1024.
				if (result.aud_buffersize == 0)
				{
					if (GlobalVariables.build_target == "mac")
					{
						result.aud_buffersize = 320;
					}
					else
					{
						result.aud_buffersize = 512;
					}
				}
				else if (result.aud_buffersize < 256)
				{
					result.aud_buffersize = 256;
				}
				if (result.maxvolume_tromb == 0f)
				{
					result.maxvolume_tromb = 1f;
				}
				if (result.maxvolume_airhorn == 0f)
				{
					result.maxvolume_airhorn = 1f;
				}
				if (result.maxvolume_music == 0f)
				{
					result.maxvolume_music = 1f;
				}
				if (result.targetframerate == 0)
				{
					if (GlobalVariables.build_target == "mac")
					{
						result.targetframerate = 60;
					}
					else
					{
						result.targetframerate = 144;
					}
				}
				// A file without key bindings gets the larger default set and turns on
				// show_keyboard_binding_message.
				if (result.keyboard_tooting_keys == null)
				{
					result.keyboard_tooting_keys = SaverLoader.createDefaultKeyboardBindings(true);
				}
				GlobalVariables.localsettings = result;
				GlobalVariables.jumpscares = result.jumpscare;
				GlobalVariables.bab_pref_loaded = result.baboonpref;
				GlobalVariables.bab_qty_loaded = result.baboonqty;
				GlobalVariables.mousecontrolmode = result.mousecontrolmode;
				// The stream is closed before saveUpdatedSettings below recreates the same file
				// with File.Create.
				fileStream.Close();
				if (apply)
				{
					SaverLoader.applySavedSettings(result);
					SaverLoader.setAudioBuffer(result.aud_buffersize);
				}
				// Of the corrections above, only a zero sensitivity triggers a write back to disk.
				// The other fixes live in memory unless this save, or a later saveUpdatedSettings,
				// stores them.
				if (result.sensitivity == 0f)
				{
					SaverLoader.logMessage("Player didn't have sensitivity setting... adding!");
					result.sensitivity = 1f;
					SaverLoader.saveUpdatedSettings(result);
				}
			}
			catch
			{
				// Any exception here, including one from applying settings, replaces the settings
				// file with defaults. createNewSettings also applies display settings even when
				// apply is false.
				SaverLoader.logMessage("<!> Tried to load settings but encountered an error. Making new settings file.");
				fileStream.Dispose();
				result = GlobalVariables.localsettings = SaverLoader.createNewSettings();
			}
			return result;
		}
		SaverLoader.logMessage("Tried to load settings but no file exists at:" + Application.persistentDataPath + "/" + SaverLoader.settings_filename + ".dat");
		// A missing file is handled the same way as an unreadable one: new defaults are written,
		// applied and returned.
		return GlobalVariables.localsettings = SaverLoader.createNewSettings();
	}

	/// <summary>
	/// Returns 51 flags. Ten slots are set when no save exists yet; those ten plus eleven more (21
	/// in all) are set when one does. Only the second case sets show_keyboard_binding_message to
	/// true. The else-if condition always holds once reached.
	/// </summary>
	public static bool[] createDefaultKeyboardBindings(bool save_file_already_exists)
	{
		bool[] keys = new bool[51];
		for (int i = 0; i < 51; i++)
		{
			keys[i] = false;
		}
		if (!save_file_already_exists)
		{
			keys[22] = true;
			keys[18] = true;
			keys[0] = true;
			keys[3] = true;
			keys[25] = true;
			keys[23] = true;
			keys[2] = true;
			keys[28] = true;
			keys[36] = true;
			keys[37] = true;
			GlobalVariables.show_keyboard_binding_message = false;
		}
		else if (save_file_already_exists)
		{
			keys[22] = true;
			keys[18] = true;
			keys[0] = true;
			keys[3] = true;
			keys[25] = true;
			keys[23] = true;
			keys[2] = true;
			keys[28] = true;
			keys[36] = true;
			keys[37] = true;
			keys[21] = true;
			keys[1] = true;
			keys[13] = true;
			keys[12] = true;
			keys[24] = true;
			keys[20] = true;
			keys[8] = true;
			keys[11] = true;
			keys[5] = true;
			keys[6] = true;
			keys[7] = true;
			GlobalVariables.show_keyboard_binding_message = true;
		}
		return keys;
	}

	public static void applySavedSettings(SavedSettings savesets)
	{
		SaverLoader.applySettings(savesets.res_w, savesets.res_h, savesets.fullscreenmode, savesets.vsync, savesets.targetframerate, savesets.antialiasing);
	}

	/// <summary>
	/// fsm values 0–3 choose fullscreen window, exclusive fullscreen, maximized window or windowed.
	/// Any other value skips SetResolution, leaving the current mode and size. The antialiasing
	/// index maps 1→2, 2→4 and 3→8 MSAA samples; any other value turns it off.
	/// </summary>
	public static void applySettings(int resw, int resh, int fsm, bool vsyncsetting, int framerate, int antialiasing)
	{
		SaverLoader.logMessage(string.Concat(new object[]
		{
			"applying settings: ",
			resw,
			"x",
			resh,
			" / ",
			fsm,
			" / vsync ",
			vsyncsetting,
			" / framerate ",
			framerate,
			" / antialiasing ",
			antialiasing
		}));
		if (fsm == 0)
		{
			Screen.SetResolution(resw, resh, FullScreenMode.FullScreenWindow);
		}
		else if (fsm == 1)
		{
			Screen.SetResolution(resw, resh, FullScreenMode.ExclusiveFullScreen);
		}
		else if (fsm == 2)
		{
			Screen.SetResolution(resw, resh, FullScreenMode.MaximizedWindow);
		}
		else if (fsm == 3)
		{
			Screen.SetResolution(resw, resh, FullScreenMode.Windowed);
		}
		if (vsyncsetting)
		{
			QualitySettings.vSyncCount = 1;
		}
		else
		{
			QualitySettings.vSyncCount = 0;
		}
		int aa_samples = 0;
		if (antialiasing == 1)
		{
			aa_samples = 2;
		}
		else if (antialiasing == 2)
		{
			aa_samples = 4;
		}
		else if (antialiasing == 3)
		{
			aa_samples = 8;
		}
		QualitySettings.antiAliasing = aa_samples;
		Application.targetFrameRate = framerate;
	}

	/// <summary>
	/// True only when some command-line argument exactly equals name (case-sensitive, whole
	/// string); the executable path is also among the values compared.
	/// </summary>
	public static bool GetArg(string name)
	{
		string[] commandLineArgs = Environment.GetCommandLineArgs();
		foreach (string arg in commandLineArgs)
		{
			if (arg == name)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Updates the mirrored globals first, then overwrites the settings file; File.Create truncates
	/// any existing content.
	/// </summary>
	public static void saveUpdatedSettings(SavedSettings updatedsettings)
	{
		SaverLoader.logMessage("Updating settings file.");
		GlobalVariables.localsettings = updatedsettings;
		GlobalVariables.bab_pref_loaded = updatedsettings.baboonpref;
		GlobalVariables.bab_qty_loaded = updatedsettings.baboonqty;
		GlobalVariables.mousecontrolmode = updatedsettings.mousecontrolmode;
		GlobalVariables.jumpscares = updatedsettings.jumpscare;
		BinaryFormatter binaryFormatter = new BinaryFormatter();
		FileStream fileStream = File.Create(Application.persistentDataPath + "/" + SaverLoader.settings_filename + ".dat");
		binaryFormatter.Serialize(fileStream, updatedsettings);
		fileStream.Close();
		SaverLoader.logMessage("Updated settings file saved at: " + Application.persistentDataPath + "/" + SaverLoader.settings_filename + ".dat");
	}

	/// <summary>
	/// Checking a slot also selects it, so a save made after this call targets saveindex.
	/// </summary>
	public static bool doesFileExist(int saveindex)
	{
		SaverLoader.global_saveindex = saveindex;
		return File.Exists(SaverLoader.saveLocation());
	}

	/// <summary>
	/// Stores the given arrays by reference in localsave and immediately writes the whole save to
	/// the current slot.
	/// </summary>
	public static void updateCardCollection(int[] newdemon, int[] newcards, int newtoots, int newturds)
	{
		GlobalVariables.localsave.cardcollectionstatus = newcards;
		GlobalVariables.localsave.demonask = newdemon;
		GlobalVariables.localsave.currency_toots = newtoots;
		GlobalVariables.localsave.currency_turds = newturds;
		SaverLoader.updateSavedGame();
	}

	/// <summary>
	/// Overwrites the slot at the current global_saveindex with the whole object.
	/// </summary>
	public static void saveFile(SavedCardCollection newsave)
	{
		SaverLoader.logMessage("Saving in slot #" + SaverLoader.global_saveindex);
		BinaryFormatter binaryFormatter = new BinaryFormatter();
		FileStream fileStream = File.Create(SaverLoader.saveLocation());
		binaryFormatter.Serialize(fileStream, newsave);
		fileStream.Close();
		SaverLoader.logMessage("Save completed.");
	}

	/// <summary>
	/// Writes a blank save to the current slot, then calls loadSavedGame, which makes it the live
	/// localsave and writes its backup. genBlankScores reads data_tracktitles.Length, so
	/// loadLevelData must have filled it. Both card arrays are indexed directly, so the new
	/// SavedCardCollection must already hold at least 100 entries in each.
	/// </summary>
	public static void createNewSave()
	{
		SaverLoader.logMessage("Creating blank new save.");
		SavedCardCollection savedCardCollection = new SavedCardCollection();
		savedCardCollection.demonask = SaverLoader.genDemonAsk();
		SaverLoader.logMessage(string.Concat(new object[]
		{
			"Saved demon ask: ",
			savedCardCollection.demonask[0],
			",",
			savedCardCollection.demonask[1],
			",",
			savedCardCollection.demonask[2]
		}));
		savedCardCollection.data_trackscores = SaverLoader.genBlankScores();
		for (int i = 0; i < 100; i++)
		{
			savedCardCollection.cardcollectionstatus[i] = 0;
		}
		for (int j = 0; j < 100; j++)
		{
			savedCardCollection.cardcollectionstatus_gold[j] = 0;
		}
		BinaryFormatter binaryFormatter = new BinaryFormatter();
		FileStream fileStream = File.Create(SaverLoader.saveLocation());
		binaryFormatter.Serialize(fileStream, savedCardCollection);
		fileStream.Close();
		SaverLoader.logMessage("New Collection Saved at: " + SaverLoader.saveLocation());
		SaverLoader.loadSavedGame();
	}

	/// <summary>
	/// AudioSettings.Reset reinitializes audio output with the new DSP buffer size.
	/// </summary>
	public static void setAudioBuffer(int buffsize)
	{
		SaverLoader.logMessage("Setting audio buffer to " + buffsize);
		AudioConfiguration configuration = AudioSettings.GetConfiguration();
		configuration.dspBufferSize = buffsize;
		AudioSettings.Reset(configuration);
	}

	/// <summary>
	/// Each data_trackscores row is [trackref, letter grade, five scores from best to worst], so
	/// index 2 is the best. Only the first 100 rows are scanned, and an unknown songtag returns 0.
	/// </summary>
	public static int grabHighestScore(string songtag)
	{
		int trackindex = 0;
		bool found = false;
		for (int i = 0; i < 100; i++)
		{
			if (GlobalVariables.localsave.data_trackscores[i][0] == songtag)
			{
				SaverLoader.logMessage("FOUND the song: index " + i);
				trackindex = i;
				found = true;
				break;
			}
		}
		if (!found)
		{
			SaverLoader.logMessage("ERROR: For some reason, could not find an entry in data_trackscores matching " + songtag);
			return 0;
		}
		return int.Parse(GlobalVariables.localsave.data_trackscores[trackindex][2]);
	}

	/// <summary>
	/// Merges a new result into the song's row in memory; nothing is written to disk here. The new
	/// score is inserted before the first stored score it strictly beats, and the last entry drops
	/// off. For example, [900,500,300,0,0] with 600 becomes [900,600,500,300,0], while a tie with
	/// every score changes nothing.
	/// </summary>
	public static void checkForUpdatedScore(string songtag, int newscore, string newletterscore)
	{
		SaverLoader.logMessage(string.Concat(new object[]
		{
			"Called checkForUpdatedScore(",
			songtag,
			",",
			newscore,
			",",
			newletterscore,
			")"
		}));
		SavedCardCollection localsave = GlobalVariables.localsave;
		int trackindex = 0;
		bool found = false;
		for (int i = 0; i < 100; i++)
		{
			if (localsave.data_trackscores[i][0] == songtag)
			{
				SaverLoader.logMessage("FOUND the song: index " + i);
				trackindex = i;
				found = true;
				break;
			}
		}
		if (!found)
		{
			SaverLoader.logMessage("ERROR: For some reason, could not find an entry in data_trackscores matching " + songtag);
			return;
		}
		List<int> scores = new List<int>();
		SaverLoader.logMessage("OLD SCORES:");
		for (int j = 2; j < 7; j++)
		{
			SaverLoader.logMessage(string.Concat(new object[]
			{
				"--> ",
				int.Parse(localsave.data_trackscores[trackindex][j]),
				" (",
				localsave.data_trackscores[trackindex][1],
				")"
			}));
			scores.Add(int.Parse(localsave.data_trackscores[trackindex][j]));
		}
		for (int k = 0; k < 5; k++)
		{
			if (newscore > scores[k])
			{
				scores.Insert(k, newscore);
				scores.RemoveAt(scores.Count - 1);
				break;
			}
		}
		localsave.data_trackscores[trackindex][2] = scores[0].ToString();
		localsave.data_trackscores[trackindex][3] = scores[1].ToString();
		localsave.data_trackscores[trackindex][4] = scores[2].ToString();
		localsave.data_trackscores[trackindex][5] = scores[3].ToString();
		localsave.data_trackscores[trackindex][6] = scores[4].ToString();
		string old_letterscore = localsave.data_trackscores[trackindex][1];
		SaverLoader.logMessage("old score: " + old_letterscore + " / new score: " + newletterscore);
		// Grades rank by position in this array. A grade not listed keeps rank 0, the same as "-".
		// For example, old "B" (4) and new "A" (5) store "A"; equal ranks keep the old grade.
		string[] letterscores = new string[]
		{
			"-",
			"F",
			"D",
			"C",
			"B",
			"A",
			"S"
		};
		int old_rank = 0;
		int new_rank = 0;
		for (int l = 0; l < 7; l++)
		{
			if (letterscores[l] == old_letterscore)
			{
				old_rank = l;
			}
			if (letterscores[l] == newletterscore)
			{
				new_rank = l;
			}
		}
		string best_letterscore = "";
		if (new_rank > old_rank)
		{
			SaverLoader.logMessage("new letter score is higher.");
			best_letterscore = letterscores[new_rank];
		}
		else
		{
			SaverLoader.logMessage("old letter score is higher.");
			best_letterscore = letterscores[old_rank];
		}
		SaverLoader.logMessage("letter score returned: " + best_letterscore);
		localsave.data_trackscores[trackindex][1] = best_letterscore;
	}

	/// <summary>
	/// Rebuilds the available lists as the preset sizes (all_res_w/all_res_h, read at the same
	/// index) that the display reports. It then reverses the collected order, so createNewSettings,
	/// which takes entry 0, picks the last match found.
	/// </summary>
	public static void checkResolutions()
	{
		GlobalVariables.available_res_w.Clear();
		GlobalVariables.available_res_h.Clear();
		foreach (Resolution resolution in Screen.resolutions)
		{
			for (int j = 0; j < GlobalVariables.all_res_w.Length; j++)
			{
				if (GlobalVariables.all_res_w[j] == resolution.width && GlobalVariables.all_res_h[j] == resolution.height)
				{
					SaverLoader.logMessage(string.Concat(new object[]
					{
						"FOUND an available resolution that matches presets: ",
						GlobalVariables.all_res_w[j],
						"x",
						GlobalVariables.all_res_h[j]
					}));
					GlobalVariables.available_res_w.Add(GlobalVariables.all_res_w[j]);
					GlobalVariables.available_res_h.Add(GlobalVariables.all_res_h[j]);
				}
			}
		}
		GlobalVariables.available_res_w.Reverse();
		GlobalVariables.available_res_h.Reverse();
	}

	/// <summary>
	/// Sets chosen_track, then copies the first data_tracktitles row whose column 2 equals
	/// trackref. Columns 7–9 are parsed as integers. When no row matches, chosen_track_data keeps
	/// its previous value.
	/// </summary>
	public static void loadTrackData(string trackref)
	{
		GlobalVariables.chosen_track = trackref;
		for (int i = 0; i < GlobalVariables.data_tracktitles.Length; i++)
		{
			if (GlobalVariables.data_tracktitles[i][2] == trackref)
			{
				string[] track = GlobalVariables.data_tracktitles[i];
				GlobalVariables.chosen_track_data = new SingleTrackData
				{
					trackname_long = track[0],
					trackname_short = track[1],
					trackref = track[2],
					year = track[3],
					artist = track[4],
					genre = track[5],
					desc = track[6],
					difficulty = int.Parse(track[7]),
					length = int.Parse(track[8]),
					tempo = int.Parse(track[9]),
					trackindex = i
				};
				return;
			}
		}
	}

	/// <summary>
	/// Builds default settings, writes them to the settings file and applies the display part. When
	/// no preset resolution matches, 1920x1080 is added to the available lists so entry 0 always
	/// exists. "windows" and "switch" take that entry; "mac" uses fixed windowed values; any other
	/// target keeps the class defaults.
	/// </summary>
	private static SavedSettings createNewSettings()
	{
		SaverLoader.logMessage("Creating blank new settings file.");
		SavedSettings savedSettings = new SavedSettings();
		SaverLoader.checkResolutions();
		if (GlobalVariables.available_res_w.Count == 0)
		{
			SaverLoader.logMessage("No resolutions matching 16:9 available. Just default to 1920x1080.");
			GlobalVariables.available_res_w.Add(1920);
			GlobalVariables.available_res_h.Add(1080);
		}
		else
		{
			SaverLoader.logMessage(string.Concat(new object[]
			{
				"resolutions available. Choosing ",
				GlobalVariables.available_res_w[0],
				"x",
				GlobalVariables.available_res_h[0]
			}));
		}
		if (GlobalVariables.build_target == "windows" || GlobalVariables.build_target == "switch")
		{
			savedSettings.res_w = GlobalVariables.available_res_w[0];
			savedSettings.res_h = GlobalVariables.available_res_h[0];
		}
		else if (GlobalVariables.build_target == "mac")
		{
			savedSettings.res_w = 1280;
			savedSettings.res_h = 800;
			savedSettings.fullscreenmode = 3;
			savedSettings.targetframerate = 120;
			savedSettings.aud_buffersize = 320;
		}
		savedSettings.keyboard_tooting_keys = SaverLoader.createDefaultKeyboardBindings(false);
		BinaryFormatter binaryFormatter = new BinaryFormatter();
		FileStream fileStream = File.Create(Application.persistentDataPath + "/" + SaverLoader.settings_filename + ".dat");
		binaryFormatter.Serialize(fileStream, savedSettings);
		fileStream.Close();
		SaverLoader.logMessage("New settings file saved at: " + Application.persistentDataPath + "/" + SaverLoader.settings_filename + ".dat");
		SaverLoader.applySavedSettings(savedSettings);
		return savedSettings;
	}

	/// <summary>
	/// Picks three distinct card indexes from 0–49 by taking the first three of a shuffled
	/// permutation.
	/// </summary>
	private static int[] genDemonAsk()
	{
		int[] demonask = new int[3];
		int[] cardindexes = new int[50];
		for (int i = 0; i < 50; i++)
		{
			cardindexes[i] = i;
		}
		cardindexes = SaverLoader.ShuffleArray(cardindexes);
		for (int j = 0; j < 3; j++)
		{
			demonask[j] = cardindexes[j];
			SaverLoader.logMessage(string.Concat(new object[]
			{
				"demon ask ",
				j + 1,
				": ",
				demonask[j]
			}));
		}
		return demonask;
	}

	/// <summary>
	/// Makes 100 rows of [trackref, "-", "0" ×5]. Rows past the number of known tracks get an empty
	/// trackref; e.g. with 30 titles, rows 30–99 have "".
	/// </summary>
	private static string[][] genBlankScores()
	{
		string[][] scores = new string[100][];
		for (int i = 0; i < 100; i++)
		{
			string trackref = "";
			if (i < GlobalVariables.data_tracktitles.Length)
			{
				trackref = GlobalVariables.data_tracktitles[i][2];
			}
			scores[i] = new string[]
			{
				trackref,
				"-",
				"0",
				"0",
				"0",
				"0",
				"0"
			};
			SaverLoader.logMessage(scores[i][0]);
		}
		return scores;
	}

	/// <summary>
	/// Shuffles in place and returns the same array. The int overload of Random.Range excludes its
	/// maximum, so each position i swaps with a random index from i to Length−1, possibly itself.
	/// </summary>
	private static int[] ShuffleArray(int[] intarray)
	{
		for (int i = 0; i < intarray.Length; i++)
		{
			int temp = intarray[i];
			int randomIndex = UnityEngine.Random.Range(i, intarray.Length);
			intarray[i] = intarray[randomIndex];
			intarray[randomIndex] = temp;
		}
		return intarray;
	}

	/// <summary>
	/// Current slot number, shared by every slot-path method and changed by deleteSavedGame,
	/// tempLoad and doesFileExist.
	/// </summary>
	public static int global_saveindex = 0;

	private static string save_filename = "tchamp_savev100_";

	private static string settings_filename = "tchamp_settingsv100";
}
