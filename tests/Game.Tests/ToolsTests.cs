/*
 * Tests for the development tools and other scene pieces. Most tests load the playtest scene, add
 * a component by name through the Run's steps, and check globals, the run's log or private fields
 * read by name with Run.get. Some tests first write input files into the run's streaming-assets
 * folder: a binary chart, a JSON custom track or a sample clip. The last test adds a long list of
 * components only to check that they run together in a scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using UnityEngine;
using Xunit;

public class ToolsTests
{
	[Fact]
	public void catalogueToolWritesTheFullOrPlaytestTableThatTheLoaderReadsBack()
	{
		using Run run = new Run();
		string folder = run.streamingAssets();
		// Deleting the table first means the loader below can only read what the tool writes in
		// this test.
		File.Delete(Path.Combine(folder, "leveldata", "songdata.tchamp"));
		run.does("load playtest", "add TESTbuildtrackdata", "wait 0.1");
		SaverLoader.loadLevelData();
		// The full table has 50 rows, and row 1 has 11 fields.
		Assert.Equal(50, GlobalVariables.data_tracktitles.Length);
		Assert.Equal(11, GlobalVariables.data_tracktitles[1].Length);
		Assert.Equal("einefinal", GlobalVariables.data_tracktitles[49][2]);
		// With playtest_mode set, a second run of the same tool writes a shorter table of 7 rows.
		GlobalVariables.playtest_mode = true;
		run.does("add TESTbuildtrackdata", "wait 0.1");
		SaverLoader.loadLevelData();
		Assert.Equal(7, GlobalVariables.data_tracktitles.Length);
		Assert.Equal("bluedanube", GlobalVariables.data_tracktitles[1][2]);
	}

	[Fact]
	public void maxScoreToolLogsAChartsMaximumByItsRule()
	{
		using Run run = new Run();
		string folder = run.streamingAssets();
		SavedLevel chart = new SavedLevel();
		// Thirty notes that differ only in their first value, i, so they are spaced one unit
		// apart.
		for (int i = 0; i < 30; i++) chart.savedleveldata.Add(new[] { i * 1f, 0.5f, 1f, 0f, 0f });
		using (FileStream file = File.Create(Path.Combine(folder, "leveldata", "warmup.tmb"))) new BinaryFormatter().Serialize(file, chart);
		float expected = 0f, streak = 0f;
		for (int i = 0; i < 30; i++)
		{
			// Each note scores floor(500 × (streak × 0.1 + 1)) × 10; the first note, at streak 0,
			// gives 5000 and the second 5500. The streak stops rising at 10, where a note gives
			// 10000. After note 25 it is set to 11.5, so notes 26 to 29 give floor(1075) × 10 =
			// 10750.
			expected += Mathf.Floor(5f * 100f * (streak * 0.1f + 1f)) * 10f;
			if (streak < 10f) streak++;
			if (i > 24) streak = 11.5f;
		}
		run.does("load playtest", "add TESTfindmaxscores", "set TESTfindmaxscores.track_tag warmup", "wait 0.5");
		// The log line can arrive after the scripted wait, so the log is polled up to 40 times at
		// 50 ms, about two more seconds.
		for (int i = 0; i < 40 && !run.log.Contains("warmup / " + expected); i++) Thread.Sleep(50);
		Assert.Contains("warmup / " + expected, run.log);
	}

	[Fact]
	public void customTracksLoadIntoTheCustomLists()
	{
		using Run run = new Run();
		string folder = Path.Combine(run.streamingAssets(), "customtracks");
		Directory.CreateDirectory(Path.Combine(folder, "MyChart"));
		// Empty folders named NoChart0, NoChart1 and so on are added until MyChart is no longer
		// the first folder listed. Because folders without a chart yield no track, exactly one
		// custom track is still expected.
		for (int i = 0; Path.GetFileName(Directory.GetDirectories(folder)[0]) == "MyChart"; i++) Directory.CreateDirectory(Path.Combine(folder, "NoChart" + i));
		File.WriteAllText(Path.Combine(folder, "MyChart", "song.tmb"), "{\"name\":\"My Chart\",\"shortName\":\"Mine\",\"trackref\":\"mychart\",\"author\":\"Me\",\"year\":\"2024\",\"genre\":\"Ska\",\"description\":\"d\",\"difficulty\":4,\"tempo\":120,\"endpoint\":95.5,\"notes\":[[0,1,0,0,0]]}");
		// A one-byte bg.jpg is enough for bg_hasimage; with no movie file, bg_hasmovie stays
		// false.
		File.WriteAllBytes(Path.Combine(folder, "MyChart", "bg.jpg"), new byte[] { 1 });
		run.does("load playtest", "add TESTLoadExternalTrack", "wait 0.5");
		SongDataCustom custom = Assert.Single(GlobalVariables.trackdata_custom);
		// Both paths are changed to forward slashes, and doubled slashes are collapsed, so
		// separator differences don't fail the comparison.
		Assert.Equal(Path.Combine(folder, "MyChart").Replace('\\', '/'), custom.folder.Replace('\\', '/').Replace("//", "/"));
		Assert.True(custom.bg_hasimage);
		Assert.False(custom.bg_hasmovie);
		SingleTrackData track = Assert.Single(GlobalVariables.alltrackslist_custom);
		Assert.Equal("mychart", track.trackref);
		// The chart's endpoint of 95.5 is expected to become a length of 95.
		Assert.Equal(95, track.length);
		Assert.Equal(120, track.tempo);
		Assert.Equal(0, track.trackindex);
		Assert.Contains("All external songs loaded (1 tracks total)", run.log);
	}

	[Fact]
	public void clipPreviewCrossfadesWithTheMenuMusicAndFadesBack()
	{
		using Run run = new Run();
		string folder = run.streamingAssets();
		Directory.CreateDirectory(Path.Combine(folder, "trackclips"));
		// The sample is named after the trackref, so checkForClip warmup finds it and checkForClip
		// taps doesn't.
		File.Copy(Path.Combine(AppContext.BaseDirectory, "data", "sample.ogg"), Path.Combine(folder, "trackclips", "warmup-sample.ogg"));
		run.does("load levelselect", "wait 0.1", "call LevelSelectClipPlayer.checkForClip warmup", "wait 0.9");
		AudioSource clip = Run.get<AudioSource>(run.scene<LevelSelectClipPlayer>(), "clipPlayer");
		AudioSource music = Run.get<AudioSource>(run.scene<LevelSelectClipPlayer>(), "bgMusPlayer");
		// One second after the call, no clip is set yet; 0.8 seconds later the clip is playing.
		Assert.Null(clip.clip);
		run.does("wait 0.8");
		Assert.True(clip.isPlaying);
		AudioClip played = clip.clip;
		Assert.Equal(2f, clip.clip.length, 1);
		Assert.Equal(0.9f, clip.volume, 2);
		// While the preview plays, the clip's volume is 0.9 and the menu music's volume is 0.
		Assert.Equal(0f, music.volume, 2);
		run.does("wait 2.5");
		Assert.Null(clip.clip);
		// Unity's overloaded == reports a destroyed object as null, so this checks that the played
		// clip was destroyed, which Assert.Null on the reference would not.
		Assert.True(played == null);
		Assert.Equal(1f, music.volume, 2);

		run.does("call LevelSelectClipPlayer.checkForClip taps", "wait 2");
		Assert.Null(clip.clip);
		Assert.Equal(1f, music.volume, 2);
		// Muting previews keeps the clip unset even though a sample file exists; the reloaded
		// scene's player is fetched again.
		GlobalVariables.localsettings.mute_previews = true;
		run.does("load levelselect", "wait 0.1", "call LevelSelectClipPlayer.checkForClip warmup", "wait 2");
		Assert.Null(Run.get<AudioSource>(run.scene<LevelSelectClipPlayer>(), "clipPlayer").clip);
	}

	[Fact]
	public void improvZonesPairTheirTimes()
	{
		using Run run = new Run();
		// Times 1.5 and 4 pair into one zone, [1.5, 4]. The third time, 9, has no closing time, so
		// no second zone is added.
		run.does("load playtest", "add LevelEditor", "call LevelEditor.enterImprovZone 1.5", "call LevelEditor.enterImprovZone 4", "call LevelEditor.enterImprovZone 9");
		float[] zone = Assert.Single(run.scene<LevelEditor>().improv_zones);
		Assert.Equal(new[] { 1.5f, 4f }, zone);
	}

	[Fact]
	public void inputFixCountsAChordAsItsFirstTootKeyAndVoidsSwitches()
	{
		using Run run = new Run();
		run.does("load playtest", "add TESTinputfixes", "hold C", "wait 0.05");
		Assert.Equal((int)KeyCode.C, Run.get<int>(run.scene<TESTinputfixes>(), "last_input_hash"));
		// Holding X while C is held leaves the value at C, so a chord counts as its first toot
		// key.
		run.does("hold X", "wait 0.05");
		Assert.Equal((int)KeyCode.C, Run.get<int>(run.scene<TESTinputfixes>(), "last_input_hash"));
		// Switching from C to V gives 9999 after the first short wait; after a second wait of the
		// same length, the value becomes V.
		run.does("release X", "wait 0.05", "release C", "hold V", "wait 0.0167");
		Assert.Equal(9999, Run.get<int>(run.scene<TESTinputfixes>(), "last_input_hash"));
		run.does("wait 0.0167");
		Assert.Equal((int)KeyCode.V, Run.get<int>(run.scene<TESTinputfixes>(), "last_input_hash"));
	}

	[Fact]
	public void leaderboardToolUploadsToTheNamedBoardAndLogsTheRank()
	{
		using Run run = new Run();
		run.does("load playtest", "add TESTLeaderboards", "call TESTLeaderboards.setScore warmup 1234", "wait 0.5");
		Assert.Contains("New high score! Global rank #1.", run.log);
		// A lower score for the same board logs that the earlier score was better; a name with no
		// board logs an error.
		run.does("call TESTLeaderboards.setScore warmup 1000", "wait 0.5");
		Assert.Contains("A previous score was better. Global rank #1.", run.log);
		run.does("call TESTLeaderboards.setScore a_custom_chart 1000", "wait 0.5");
		Assert.Contains("Error finding a_custom_chart leaderboard", run.log);
	}

	[Fact]
	public void remainingPiecesRunInAScene()
	{
		using Run run = new Run();
		run.does("load playtest");
		foreach (string piece in new[] { "MalePuppetController", "TrombonePuppetController", "puppetcontroller_mk22", "BabPuppetController", "WaveController", "BGObjectMover", "AutoRotate", "SFXRefs", "SongDataSortable", "TESTsavericon", "DELETEME_cinematic_tromb", "TestBGScript", "TESTSubclass", "TESTBGScriptSecond", "CheckboxFeedback", "CustomTrombSliderScript", "GenericButtonSelector", "SettingsKeyboardButtonSelector", "CustomCursor", "CustomCursorGameplay", "RainbowEffect", "WavySprite", "UnlockableBall", "PostGameGridCard", "GridCardScript", "CardOpeningScript", "GenericBtnScript", "PauseButtonScript", "TromboneTextureRefs", "TitleAnimController" })
		{
			run.does("add " + piece);
		}
		run.does("wait 12");
		Transform bell = Run.get<GameObject>(run.scene<puppetcontroller_mk22>(), "p_bbone").transform;
		run.does("load playtest");
		// The rotation is taken after the scene is replaced, and the test expects it to stay the
		// same for one more second.
		Quaternion left = bell.localRotation;
		run.does("wait 1");
		Assert.Equal(left, bell.localRotation);
	}
}
