/*
 * Runs a single-player track: it sets up the background, curtain and controls, then on each
 * unpaused frame after the curtain finishes it advances track time, feeds the ScoreKeeper, ticks
 * the background on each beat and closes the curtain at the track's end. In freeplay no
 * ScoreKeeper exists and time never advances.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
	public bool track_is_pausable = true;

	public bool paused;

	public bool quitting;

	public bool retrying;

	public BGController bgcontroller;

	public CurtainController curtaincontroller;

	public PauseCanvasController pausecontroller;

	public TestControlScript controls;

	private ScoreKeeper score;

	private float tracktime;

	private float beattime;

	private bool beatless;

	private bool trackended;

	private bool freeplay;

	private void Start()
	{
		freeplay = GlobalVariables.scene_destination == "freeplay";
		bgcontroller.songname = freeplay ? "freeplay" : GlobalVariables.chosen_track;
		bgcontroller.setUpBGControllerRefs();
		curtaincontroller.doSpotLightAnim();
		controls.mousecontrolmode = GlobalVariables.localsettings.mousecontrolmode;
		controls.mouse_movementmode = GlobalVariables.localsettings.mouse_movementmode;
		controls.sensitivity = GlobalVariables.localsettings.sensitivity;
		controls.mouse_smoothing = GlobalVariables.localsettings.mouse_smoothing;
		controls.startControlTest();
		if (!freeplay)
		{
			// Publishing now writes zeroed results to the globals before play starts.
			score = new ScoreKeeper(GlobalVariables.chosen_track, GlobalVariables.chosen_track_data.tempo);
			score.publish();
		}
	}

	private void Update()
	{
		// Escape is ignored while already paused, while quitting or after the track ends.
		if (Input.GetKeyDown(KeyCode.Escape) && !paused && !quitting && !trackended)
		{
			paused = true;
			pausecontroller.transform.parent.gameObject.SetActive(true);
			pausecontroller.showPausePanel();
		}
		// freeplay must stay in this guard because score is null in freeplay.
		if (paused || quitting || trackended || freeplay || !curtaincontroller.doneanimating)
		{
			return;
		}
		tracktime += Time.deltaTime;
		score.sample(tracktime, Input.GetMouseButton(0) && !GlobalVariables.localsettings.disable_mouse_tooting, controls.pointer.transform.localPosition.y);
		beattime += Time.deltaTime;
		// For example, tempo 120 gives 0.5 s beats; subtracting rather than resetting keeps the
		// leftover so ticks don't drift, though at most one tick fires per frame.
		float beatlength = 60f / GlobalVariables.chosen_track_data.tempo;
		if (beattime >= beatlength)
		{
			beattime -= beatlength;
			if (!beatless)
			{
				// goBeatless only stops the ticks; beat timing keeps running.
				bgcontroller.tickbg();
			}
		}
		if (tracktime >= GlobalVariables.chosen_track_data.length)
		{
			trackended = true;
			score.publish();
			curtaincontroller.closeCurtain(true);
		}
	}

	public void resumeTrack()
	{
		paused = false;
	}

	public void pauseRetryLevel()
	{
		quitting = true;
		retrying = true;
		curtaincontroller.transitionOut();
	}

	public void pauseQuitLevel()
	{
		quitting = true;
		curtaincontroller.transitionOut();
	}

	public void goBeatless()
	{
		beatless = true;
	}

	public void unloadBundles()
	{
		LeanTween.cancel(bgcontroller.fullbgobject);
	}
}
