/*
 * Plays tracks through the gameplay scenes and checks scoring, scene changes, pause, accessibility
 * settings, the two-player switch scene and the tutorial. Each test builds a Run, which resets the
 * game's statics and starts a new save in slot one. The test then sends text commands to the host,
 * and the wait commands before each assertion fix when it is checked. The helpers here hold the
 * steps that most of these tests share. Disposing a Run fails the test if the engine recorded an
 * exception, and for some tests that is the only check.
 */
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests
{
	/// <summary>
	/// The destination and track data are set before the scene loads so that the loaded gameplay
	/// scene sees them. A null track skips loading; the freeplay test relies on this. The closing
	/// three-second wait is the settling time the tests count their later waits from.
	/// </summary>
	static Run gameplay(string track, string destination = "levelselect")
	{
		Run run = new Run();
		run.newGame();
		GlobalVariables.scene_destination = destination;
		if (track != null) SaverLoader.loadTrackData(track);
		run.does("load gameplay", "wait 3");
		return run;
	}

	/// <summary>
	/// Steps the host in 0.0167-second waits until the active scene differs from the one it started
	/// in, or until seconds*60 steps have passed; 5 seconds allows at most 300 steps. It returns
	/// quietly on timeout, so callers assert the scene themselves.
	/// </summary>
	static void untilScene(Run run, float seconds)
	{
		string start = Engine.activeScene;
		for (int i = 0; i < seconds * 60 && Engine.activeScene == start; i++) run.does("wait 0.0167");
	}

	[Fact]
	public void aTrackOpensTheCurtainBuildsItsBackgroundTicksAndEndsAtPoints()
	{
		using Run run = gameplay("ballgame");
		BGController bg = run.scene<BGController>();
		Assert.True(run.scene<CurtainController>().doneanimating);
		Assert.Equal("ballgame", bg.songname);
		// The private field is read through Run's reflection helper, as are bgtick and the other
		// non-public fields below.
		Assert.True(Run.get<bool>(bg, "fullyloaded"));
		int tick = Run.get<int>(bg, "bgtick");
		run.does("wait 1");
		Assert.NotEqual(tick, Run.get<int>(bg, "bgtick"));
		// By now 3 + 1 + (length − 5) seconds have passed, one second short of the chart's length.
		// So the scene must still be gameplay here and must reach points within five more seconds.
		run.does("wait " + (GlobalVariables.chosen_track_data.length - 5));
		Assert.Equal("gameplay", Engine.activeScene);
		untilScene(run, 5);
		Assert.Equal("points", Engine.activeScene);
	}

	[Fact]
	public void aPerfectRunScoresTheChartsMaximumShowsItAtPointsAndRetryPlaysItAgain()
	{
		using Run run = gameplay("warmup");
		// Holding the button at screen centre for the whole track toots every note on pitch. The
		// five counts are grade buckets, and all eight notes land in the last one.
		run.does("mouse 960 540", "hold Mouse0");
		untilScene(run, 80);
		Assert.Equal("points", Engine.activeScene);
		Assert.Equal(new[] { 0, 0, 0, 0, 8 }, GlobalVariables.gameplay_notescores);
		Assert.Equal(1f, GlobalVariables.gameplay_scoreperc);
		run.does("wait 5");
		Assert.Contains(GlobalVariables.gameplay_scoretotal.ToString("n0"), run.texts());
		Assert.Contains("S", run.texts());
		// The added component writes a line of the form "warmup / score" to the run's log, and a
		// perfect run's total must match that figure.
		run.does("add TESTfindmaxscores", "set TESTfindmaxscores.track_tag warmup", "wait 0.5");
		// Polls in real time rather than with game waits, for at most 40 × 50 ms = 2 s.
		for (int i = 0; i < 40 && !run.log.Contains("warmup / " + GlobalVariables.gameplay_scoretotal); i++) Thread.Sleep(50);
		Assert.Contains("warmup / " + GlobalVariables.gameplay_scoretotal, run.log);
		// Retry starts the new run with its total back at 0, and holding on pitch scores 1.0
		// again.
		run.does("wait 1", "call PointSceneController.clickRetry", "wait 3");
		Assert.Equal("gameplay", Engine.activeScene);
		Assert.Equal(0, GlobalVariables.gameplay_scoretotal);
		untilScene(run, 80);
		Assert.Equal(1f, GlobalVariables.gameplay_scoreperc);
	}

	[Fact]
	public void aMissedNoteEndsTheStreakAndARunWithoutTootingIsAllNasties()
	{
		using Run run = gameplay("warmup");
		// Hold for 6.2 s, let go for 2.2 s, then hold again. The gap covers exactly one of the
		// eight notes, which gives one note in the lowest bucket and seven in the top.
		run.does("mouse 960 540", "hold Mouse0", "wait 6.2", "release Mouse0", "wait 2.2", "hold Mouse0");
		untilScene(run, 80);
		Assert.Equal(new[] { 1, 0, 0, 0, 7 }, GlobalVariables.gameplay_notescores);
		// The second entry of each note record climbs 0, 1, 2. It drops back to 0 at the missed
		// fourth note, then climbs 1 to 4.
		Assert.Equal(new[] { 0f, 1f, 2f, 0f, 1f, 2f, 3f, 4f }, GlobalVariables.gameplay_allnotescores.ConvertAll(n => n[1]));
		// With the button released for the whole retried run, every note falls in the lowest
		// bucket and the grade shown is F.
		run.does("release Mouse0", "wait 3", "call PointSceneController.clickRetry", "wait 3");
		untilScene(run, 80);
		run.does("wait 5");
		Assert.Equal(new[] { 8, 0, 0, 0, 0 }, GlobalVariables.gameplay_notescores);
		Assert.Contains("F", run.texts());
	}

	[Fact]
	public void offPitchNotesGradeLowerAndTheSettingsDecideWhatToots()
	{
		using Run run = gameplay("warmup");
		// Thirty pixels off centre puts all eight notes in bucket 2.
		run.does("mouse 960 570", "hold Mouse0");
		untilScene(run, 80);
		Assert.Equal(new[] { 0, 0, 8, 0, 0 }, GlobalVariables.gameplay_notescores);
		// The button is still held from the first run, but with mouse tooting disabled it makes no
		// sound. Every note drops to bucket 0 even though the mouse is back on pitch.
		GlobalVariables.localsettings.disable_mouse_tooting = true;
		run.does("mouse 960 540", "wait 1", "call PointSceneController.clickRetry", "wait 3");
		untilScene(run, 80);
		Assert.Equal(new[] { 8, 0, 0, 0, 0 }, GlobalVariables.gameplay_notescores);
		// Auto-toot scores all eight notes in the top bucket while mouse tooting is still
		// disabled.
		GlobalVariables.localsettings.acc_autotoot = true;
		run.does("wait 1", "call PointSceneController.clickRetry", "wait 3");
		untilScene(run, 80);
		Assert.Equal(new[] { 0, 0, 0, 0, 8 }, GlobalVariables.gameplay_notescores);
	}

	[Fact]
	public void theFinalTrackWithoutTheTitleEndsInTheFailScene()
	{
		using Run run = gameplay("einefinal", "einefinal");
		// Here the destination is the track itself. On a fresh save, once the track has had its
		// length plus five seconds, the game is in finallevel_fail rather than points.
		untilScene(run, GlobalVariables.chosen_track_data.length + 5);
		Assert.Equal("finallevel_fail", Engine.activeScene);
	}

	[Fact]
	public void freeplayNeverEndsAndQuittingFromPauseGoesHome()
	{
		using Run run = gameplay(null, "freeplay");
		// No track data is loaded. With destination freeplay, the background reports the song name
		// freeplay, and the scene is still gameplay after 200 s.
		Assert.Equal("freeplay", run.scene<BGController>().songname);
		run.does("wait 200");
		Assert.Equal("gameplay", Engine.activeScene);
		run.does("key Escape", "wait 1", "call PauseCanvasController.clickButton2", "wait 2");
		Assert.Equal("home", Engine.activeScene);
	}

	[Fact]
	public void pauseAndResumeCountsDownThreeTwoOneWithFourTicks()
	{
		using Run run = gameplay("warmup");
		run.does("key Escape", "wait 1");
		Assert.True(run.scene<GameController>().paused);
		Assert.True(run.scene<PauseCanvasController>().gameObject.activeInHierarchy);
		PauseCanvasController pause = run.scene<PauseCanvasController>();
		Text countdown = Run.get<Text>(pause, "unpause_countdown_text");
		// Timings count from the resume click. At 0.35 s the countdown shows 3, at 1.15 s it shows
		// 2, and at 1.85 s it shows 1 with the game still paused. At 2.35 s it shows 0, the game
		// is unpaused and resume_clip reads 4.
		run.does("call PauseCanvasController.clickResume", "wait 0.35");
		Assert.Equal("3", countdown.text);
		run.does("wait 0.8");
		Assert.Equal("2", countdown.text);
		run.does("wait 0.7");
		Assert.Equal("1", countdown.text);
		Assert.True(run.scene<GameController>().paused);
		run.does("wait 0.5");
		Assert.Equal("0", countdown.text);
		Assert.Equal(4, Run.get<int>(pause, "resume_clip"));
		Assert.False(run.scene<GameController>().paused);
	}

	[Fact]
	public void retryReloadsGameplayAndQuitGoesToLevelSelect()
	{
		using Run run = gameplay("warmup");
		GameController first = run.scene<GameController>();
		// Button 1 reloads gameplay, which the test detects as a different GameController
		// instance.
		run.does("key Escape", "wait 1", "call PauseCanvasController.clickButton1", "wait 2");
		Assert.Equal("gameplay", Engine.activeScene);
		Assert.NotSame(first, run.scene<GameController>());
		run.does("wait 2", "key Escape", "wait 1", "call PauseCanvasController.clickButton2", "wait 2");
		Assert.Equal("levelselect", Engine.activeScene);
		// A PauseCanvasController is added by command before its buttons are called in the switch
		// scene. Button 1 there reloads gameplay_switch and button 2 leaves for levelselect, as in
		// single-player gameplay.
		run.does("load gameplay_switch", "wait 3", "add PauseCanvasController", "call PauseCanvasController.clickButton1", "wait 2");
		Assert.Equal("gameplay_switch", Engine.activeScene);
		run.does("wait 3", "add PauseCanvasController", "call PauseCanvasController.clickButton2", "wait 2");
		Assert.Equal("levelselect", Engine.activeScene);
	}

	[Fact]
	public void everySongsBackgroundEventsRun()
	{
		using Run run = new Run();
		run.newGame();
		// Entry 2 of each title row is the track reference that is loaded and checked against the
		// background's song name. Events 0 to 11 each run with a tick 0.3 s later. Nothing about
		// them is asserted, so a failure shows only as an engine exception when the Run is
		// disposed.
		foreach (string[] row in GlobalVariables.data_tracktitles)
		{
			SaverLoader.loadTrackData(row[2]);
			run.does("load gameplay", "wait 3");
			Assert.Equal(row[2], run.scene<BGController>().songname);
			for (int i = 0; i < 12; i++) run.does("call BGController.bgMove " + i, "wait 0.3", "call BGController.tickbg");
			run.does("wait 2");
		}
	}

	[Fact]
	public void accessibilityOptionsHoldBackgroundsAndTheirEvents()
	{
		using Run run = new Run();
		run.newGame();
		GlobalVariables.localsettings.acc_disablesongbgs = true;
		SaverLoader.loadTrackData("eine");
		run.does("load gameplay", "wait 3");
		// Disabling song backgrounds leaves the first child of the full background object
		// inactive.
		Assert.False(run.scene<BGController>().fullbgobject.transform.GetChild(0).gameObject.activeSelf);
		GlobalVariables.localsettings.acc_disablesongbgs = false;
		GlobalVariables.localsettings.acc_reduceflashing = true;
		// With reduced flashing on, background event 5 of this track spawns no confetti.
		run.does("load gameplay", "wait 3", "call BGController.bgMove 5", "wait 0.1");
		Assert.Empty(run.scene<ConfettiMaker>().confholder.GetComponentsInChildren<ConfettiController>());
		GlobalVariables.localsettings.acc_reduceflashing = false;
		// The flag is cleared without reloading the scene, and the same event now spawns confetti.
		// So the setting is read when the event fires, not when the scene loads.
		run.does("call BGController.bgMove 5", "wait 0.1");
		Assert.NotEmpty(run.scene<ConfettiMaker>().confholder.GetComponentsInChildren<ConfettiController>());
	}

	[Fact]
	public void switchTromboneFollowsTheMouseTootsTheNearestLineAndBreathes()
	{
		using Run run = new Run();
		run.newGame();
		SaverLoader.loadTrackData("warmup");
		// With the mouse at the top edge of a 1080-pixel screen, the player dot settles at local y
		// −190, compared to one decimal place.
		run.does("load gameplay_switch", "mouse 960 1080", "wait 1");
		PlayerController player = run.scene<GameControllerSwitch>().players[0];
		Assert.Equal(-190f, player.my_playerdot.transform.localPosition.y, 1);
		// After one second of holding at the top, the first trombone clip is playing and the
		// breath counter sits between 0.2 and 0.24.
		run.does("hold Mouse0", "wait 1");
		Assert.Same(player.all_trombone_soundclips.tclips[0], player.trombone_audiosource.clip);
		Assert.True(player.playing_note);
		Assert.InRange(player.breathcounter, 0.2f, 0.24f);
		float pitchOnLine = player.trombone_audiosource.pitch;
		// Moving down to y 960 while holding changes the pitch and sets the puppet shaking.
		run.does("mouse 960 960", "wait 0.5");
		Assert.NotEqual(pitchOnLine, player.trombone_audiosource.pitch);
		Assert.True(run.scene<HumanPuppetController>().shaking);
		// Releasing stops the note and resets the breath counter to exactly 0.
		run.does("release Mouse0", "wait 0.2");
		Assert.False(player.playing_note);
		Assert.Equal(0f, player.breathcounter);
		// At the bottom edge a new toot picks clip 14.
		run.does("mouse 960 0", "wait 1", "hold Mouse0", "wait 0.1");
		Assert.Same(player.all_trombone_soundclips.tclips[14], player.trombone_audiosource.clip);
	}

	[Fact]
	public void switchScoresEachPlayerFromWhenTheCurtainOpens()
	{
		using Run run = new Run();
		run.newGame();
		SaverLoader.loadTrackData("warmup");
		GlobalVariables.numplayers = 2;
		// Player one uses control scheme 0 and player two uses scheme 1. Only the mouse is driven,
		// so player two never plays.
		GlobalVariables.chosen_controls_mp = new[] { 0, 1, 0, 0 };
		// The first note is held 4.7 s after load. Each of the eight notes takes a 1.6 s hold and
		// a 0.8 s release, 19.2 s in all. After the 49.1 s wait, 73.0 s have passed and the track
		// has not ended; two seconds later it has.
		run.does("load gameplay_switch", "mouse 960 540", "wait 4.7");
		for (int note = 0; note < 8; note++) run.does("hold Mouse0", "wait 1.6", "release Mouse0", "wait 0.8");
		run.does("wait 49.1");
		GameControllerSwitch game = run.scene<GameControllerSwitch>();
		Assert.False(Run.get<bool>(game, "trackended"));
		run.does("wait 2");
		Assert.True(Run.get<bool>(game, "trackended"));
		// Player one scores 216000 and 1.0, while player two scores 0. The single-player score
		// globals show player one's perfect result.
		Assert.Equal(new[] { 1f, 0f }, GlobalVariables.gameplay_scoreperc_multiplayer[..2]);
		Assert.Equal(new[] { 216000, 0 }, GlobalVariables.gameplay_scoretotals_multiplayer[..2]);
		Assert.Equal(216000f, game.players[0].score_totalscore);
		Assert.Equal(1f, game.players[0].score_totalpercentagescore);
		Assert.Equal(new[] { 0, 0, 0, 0, 8 }, GlobalVariables.gameplay_notescores);
		Assert.Equal(1f, GlobalVariables.gameplay_scoreperc);
	}

	[Fact]
	public void tutorialSlidesStepAndStartLoadsGameplay()
	{
		using Run run = new Run();
		run.newGame();
		SaverLoader.loadTrackData("warmup");
		run.does("load tutorial", "wait 1");
		TutorialController tutorial = run.scene<TutorialController>();
		string first = tutorial.tutorial_textfield.text;
		// Stepping forward changes the slide text, and stepping back restores the first slide's
		// text.
		run.does("call TutorialController.nextSlide", "wait 1");
		Assert.NotEqual(first, tutorial.tutorial_textfield.text);
		run.does("call TutorialController.prevSlide", "wait 1");
		Assert.Equal(first, tutorial.tutorial_textfield.text);
		// From the first slide, five more steps and a two-second wait end in the gameplay scene.
		for (int i = 0; i < 5; i++) run.does("call TutorialController.nextSlide", "wait 1");
		run.does("wait 2");
		Assert.Equal("gameplay", Engine.activeScene);
	}
}
