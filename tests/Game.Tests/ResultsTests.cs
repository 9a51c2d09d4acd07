/*
 * Loads the points scene with a result written straight into the globals. It checks the score
 * count-up, letter grade, saved score row, toots earned, achievements, audience reactions, popups,
 * navigation and leaderboard. The points helper builds a new game, lets a setup callback edit the
 * save, loads the track and sets the results, then loads points. Saved state is read back from
 * slot 0 on disk. Achievements are read from the Steam stats, which Run clears on every launch.
 */
using System;
using System.Collections.Generic;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ResultsTests
{
	/// <summary>
	/// Setup runs on the save before the track data and results are set, so it can seed score rows
	/// or replace the chosen track data. The note-score arrays are the same for every test; only
	/// percentage, total, practice and track vary.
	/// </summary>
	static Run points(float perc, int total, float practice = 1f, string track = "warmup", Action<SavedCardCollection> setup = null)
	{
		Run run = new Run();
		run.newGame();
		setup?.Invoke(GlobalVariables.localsave);
		SaverLoader.loadTrackData(track);
		GlobalVariables.practicemode = practice;
		GlobalVariables.gameplay_scoreperc = perc;
		GlobalVariables.gameplay_scoretotal = total;
		GlobalVariables.gameplay_notescores = new[] { 1, 2, 3, 4, 5 };
		GlobalVariables.gameplay_allnotescores = new List<float[]> { new[] { 10f, 1f, 0.5f }, new[] { 20f, 2f, 1.5f } };
		run.does("load points", "wait 1");
		return run;
	}

	/// <summary>
	/// A score row holds the track, a letter and five scores, best first. Array.Find gives null
	/// when the track has no row.
	/// </summary>
	static string[] row(SavedCardCollection save, string track) { return Array.Find(save.data_trackscores, r => r[0] == track); }

	[Fact]
	public void scoredRunCountsUpGradesAndSavesScoreLetterAndToots()
	{
		using Run run = points(0.85f, 50000);
		run.does("wait 3.5");
		// At 0.85 the grade is A. The run earns 276 toots, is recorded as the first track played,
		// and writes its score first with the other four still 0.
		Assert.Equal(50000.ToString("n0"), run.scene<PointSceneController>().txt_score.text);
		Assert.Contains("A", run.texts());
		run.does("wait 1");
		SavedCardCollection saved = SaverLoader.tempLoad(0);
		Assert.Equal(new[] { "warmup", "A", "50000", "0", "0", "0", "0" }, row(saved, "warmup"));
		Assert.Equal(276, saved.currency_toots);
		Assert.Equal(1, saved.tracks_played);
		Assert.Contains("EARNED 276 TOOTS", run.texts());
	}

	[Fact]
	public void topFiveKeepsItsOrderAndTheBetterLetterStays()
	{
		using Run run = points(0.85f, 85000, setup: s => Array.Copy(new[] { "S", "90000", "80000", "70000", "60000", "50000" }, 0, row(s, "warmup"), 1, 6));
		// The row starts as S with 90000 down to 50000. 85000 goes in second, 50000 drops off, and
		// the better letter S stays over A.
		run.does("wait 4.5");
		Assert.Equal(new[] { "warmup", "S", "90000", "85000", "80000", "70000", "60000" }, row(SaverLoader.tempLoad(0), "warmup"));
	}

	[Fact]
	public void aTrackWithoutASavedRowLeavesTheOtherRowsAlone()
	{
		using Run run = points(0.85f, 50000, track: "mychart", setup: s => GlobalVariables.chosen_track_data = new SingleTrackData { trackref = "mychart", trackname_long = "My Chart" });
		// The chart has no saved row, so the warmup row is left unchanged. The toots earned are
		// still 276.
		run.does("wait 4.5");
		SavedCardCollection saved = SaverLoader.tempLoad(0);
		Assert.Equal(new[] { "warmup", "-", "0", "0", "0", "0", "0" }, row(saved, "warmup"));
		Assert.Equal(276, saved.currency_toots);
	}

	[Fact]
	public void practiceRunEarnsScaledTootsAndRecordsNoScore()
	{
		using Run run = points(0.85f, 50000, 0.5f);
		// A practice factor of 0.5 halves the toots, 276 to 138, and writes no score row.
		run.does("wait 4.5");
		SavedCardCollection saved = SaverLoader.tempLoad(0);
		Assert.Equal(new[] { "warmup", "-", "0", "0", "0", "0", "0" }, row(saved, "warmup"));
		Assert.Equal(138, saved.currency_toots);
		Assert.Contains("(PRACTICE MODE) NEW HIGH SCORE!", run.texts());
	}

	[Fact]
	public void achievementsFollowTheSaveAndTheScore()
	{
		using Run run = points(1f, 90000, setup: s => { foreach (string[] r in s.data_trackscores) if (r[0] != "" && r[0] != "warmup") r[1] = "F"; });
		// Every other non-empty row is marked F, so playing warmup completes the list. The full
		// 1.0 score earns S_RANK as well.
		run.does("wait 5");
		Assert.True(Run.achieved("PLAY_ALL_SONGS"));
		Assert.True(Run.achieved("S_RANK"));
		Assert.False(Run.achieved("LOW_SCORE"));
		Assert.False(Run.achieved("CARD_CHAMP"));
		// Relaunching clears the Steam stats. PLAY_ALL_SONGS is set again after slot 1 loads, so
		// loading the slot earns it again from the save.
		run.start();
		run.does("wait 12.1", "call SaveSlotController.clickBtn1", "wait 2");
		Assert.True(Run.achieved("PLAY_ALL_SONGS"));
		Assert.False(Run.achieved("CARD_FRIEND"));
	}

	[Fact]
	public void aZeroScoreAndAPartPlayedListEarnOnlyTheLowScore()
	{
		using Run run = points(0f, 0);
		// Other rows are untouched, so only LOW_SCORE is earned.
		run.does("wait 5");
		Assert.True(Run.achieved("LOW_SCORE"));
		Assert.False(Run.achieved("PLAY_ALL_SONGS"));
		Assert.False(Run.achieved("S_RANK"));
	}

	[Fact]
	public void savedCollectionAndDemonEarnTheirAchievementsWhenTheSlotLoads()
	{
		using Run run = new Run();
		run.newGame();
		// Fifty cards marked and the demon met are written to disk before the relaunch. Loading
		// the slot then earns both card achievements but not S_RANK.
		for (int i = 0; i < 50; i++) GlobalVariables.localsave.cardcollectionstatus[i] = 1;
		GlobalVariables.localsave.progression_demon_met = true;
		SaverLoader.updateSavedGame();
		run.start();
		run.does("wait 12.1", "call SaveSlotController.clickBtn1", "wait 2");
		Assert.True(Run.achieved("CARD_CHAMP"));
		Assert.True(Run.achieved("CARD_FRIEND"));
		Assert.False(Run.achieved("S_RANK"));
	}

	[Fact]
	public void audienceReactsByScore()
	{
		using Run run = points(0.65f, 40000);
		run.does("wait 3.5");
		Assert.Equal("Clapping", reaction(run, 0));
		GlobalVariables.numplayers = 2;
		// Two players at 0.1 and 0.65 get different reactions; the point scene is reloaded to pick
		// them up.
		GlobalVariables.gameplay_scoreperc_multiplayer = new[] { 0.1f, 0.65f, 0f, 0f };
		run.does("load points", "wait 4.5");
		Assert.Equal("Rejected", reaction(run, 0));
		Assert.Equal("Clapping", reaction(run, 1));
	}

	/// <summary>
	/// Reads the first playing entry of a puppet's animator, taken through the private puppet
	/// array.
	/// </summary>
	static string reaction(Run run, int player) { return Run.get<Animator>(Run.get<PointScenePuppetController[]>(run.scene<PointSceneController>(), "puppetcontrollers")[player], "my_animator").playing[0]; }

	[Fact]
	public void graphPopupOpensAndCloses()
	{
		using Run run = points(0.5f, 20000);
		run.does("wait 6", "call PointSceneController.openGraphPopup", "wait 0.6");
		Assert.True(run.scene<PointSceneController>().scorepopupcamera.activeSelf);
		run.does("call PointSceneController.closeGraphPopup", "wait 0.6");
		Assert.False(run.scene<PointSceneController>().scorepopupcamera.activeSelf);
	}

	[Fact]
	public void continueCardsBaboonAndRetryLeaveForTheirScenes()
	{
		using Run run = points(0.5f, 20000);
		// Each row pairs a button method with the scene it should load. Points is reloaded each
		// time because every click leaves it.
		foreach (string[] nav in new[] { new[] { "clickCont", "levelselect" }, new[] { "clickedCards", "cards" }, new[] { "clickedBaboon", "tootvessel" }, new[] { "clickRetry", "gameplay" } })
		{
			run.does("load points", "wait 6", "call PointSceneController." + nav[0], "wait 1");
			Assert.Equal(nav[1], Engine.activeScene);
		}
	}

	[Fact]
	public void leaderboardUploadsTheBestScoreAndListsEachTab()
	{
		using Run run = points(0.85f, 50000);
		// After upload, the board lists the user's name, the 50000 score and a 1. The other two
		// tabs list the name too, and the third shows no error.
		run.does("wait 6", "call PointSceneController.clickLeaderboard", "wait 0.5");
		string name = Environment.UserName;
		Assert.Contains(name, run.texts());
		Assert.Contains(50000.ToString("n0"), run.texts());
		Assert.Contains("1", run.texts());
		run.does("call LeaderboardManager.clickTab 1", "wait 0.6");
		Assert.Contains(name, run.texts());
		run.does("call LeaderboardManager.clickTab 2", "wait 0.6");
		Assert.Contains(name, run.texts());
		Assert.False(run.scene<LeaderboardManager>().errors[2].activeSelf);
		run.does("call LeaderboardManager.closeWindow", "wait 0.5");
		Assert.False(run.scene<LeaderboardManager>().window_open);
	}

	[Fact]
	public void leaderboardShowsItsThreeErrorStates()
	{
		using Run run = points(0.85f, 50000, 0.5f, "ballgame");
		// On a practice run, error panel 2 shows.
		run.does("wait 6", "call PointSceneController.clickLeaderboard", "wait 0.5");
		Assert.True(run.scene<LeaderboardManager>().errors[2].activeSelf);
		// A track reference the board does not know shows error panel 1.
		GlobalVariables.chosen_track_data.trackref = "a_custom_chart";
		run.does("call LeaderboardManager.closeWindow", "wait 0.5", "call PointSceneController.clickLeaderboard", "wait 0.5");
		Assert.True(run.scene<LeaderboardManager>().errors[1].activeSelf);
		// With Steam shut down, error panel 0 shows.
		SteamAPI.Shutdown();
		run.does("call LeaderboardManager.closeWindow", "wait 0.5", "call PointSceneController.clickLeaderboard", "wait 0.5");
		Assert.True(run.scene<LeaderboardManager>().errors[0].activeSelf);
	}
}
