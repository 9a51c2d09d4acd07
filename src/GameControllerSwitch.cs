/*
 * Runs a local multiplayer track for up to four players: each frame it runs every player's
 * movement and tooting, and once the curtain finishes it advances shared track time, scores each
 * player with their own ScoreKeeper and copies the results onto that player. At the track's end it
 * stores each player's percentage and total in the multiplayer globals and publishes player one's
 * results as the single-player ones.
 */
using UnityEngine;

public class GameControllerSwitch : MonoBehaviour
{
	public RectTransform breathglow;

	public int numplayers = 1;

	public float zeroxpos;

	public float dotsize = 40f;

	public float vbounds = 175f;

	public float outerbuffer = 15f;

	public float[] notelinepos = new float[15];

	public bool quitting;

	public bool retrying;

	public PlayerController[] players = new PlayerController[4];

	public CurtainController curtaincontroller;

	private float tracktime;

	private ScoreKeeper[] scores = new ScoreKeeper[4];

	private bool trackended;

	private void Start()
	{
		numplayers = GlobalVariables.numplayers;
		for (int i = 0; i < 15; i++)
		{
			// Fifteen evenly spaced lines run from vbounds down to -vbounds; with 175 the step is
			// 25, giving 175, 150, ... -175.
			notelinepos[i] = vbounds - i * (vbounds * 2f / 14f);
		}
		// numplayers must be between 1 and 4: the arrays hold four slots and scores[0] is used
		// below.
		for (int i = 0; i < numplayers; i++)
		{
			players[i].player_index = i;
			players[i].controller_choice = GlobalVariables.chosen_controls_mp[i];
			players[i].initializeTromboneAudio(GlobalVariables.chosen_soundset_mp[i]);
			players[i].readytoplay = true;
			scores[i] = new ScoreKeeper(GlobalVariables.chosen_track, GlobalVariables.chosen_track_data.tempo);
		}
		scores[0].publish();
		curtaincontroller.doSpotLightAnim();
	}

	private void Update()
	{
		if (quitting || trackended)
		{
			return;
		}
		for (int i = 0; i < numplayers; i++)
		{
			// Controls run even while the curtain animates, unlike scoring.
			players[i].doMovementControl();
			players[i].doTootingControl();
		}
		if (!curtaincontroller.doneanimating)
		{
			return;
		}
		tracktime += Time.deltaTime;
		for (int i = 0; i < numplayers; i++)
		{
			scores[i].sample(tracktime, players[i].playing_note, players[i].my_playerdot.transform.localPosition.y);
			// These are copied every frame so the player's own fields mirror the live score.
			players[i].score_totalscore = scores[i].totalscore;
			players[i].score_multiplier = scores[i].multiplier;
			players[i].score_singlenotescore_average = scores[i].singlenotescore_average;
			players[i].score_singlenotescore_numsamples = scores[i].singlenotescore_numsamples;
			players[i].score_singlenotescore_total = scores[i].singlenotescore_total;
		}
		if (tracktime >= GlobalVariables.chosen_track_data.length)
		{
			trackended = true;
			for (int i = 0; i < numplayers; i++)
			{
				players[i].score_totalpercentagescore = scores[i].percentage();
				GlobalVariables.gameplay_scoreperc_multiplayer[i] = scores[i].percentage();
				GlobalVariables.gameplay_scoretotals_multiplayer[i] = (int)scores[i].totalscore;
			}
			scores[0].publish();
			curtaincontroller.closeCurtain(true);
		}
	}

	public bool isNoteButtonPressed(int controller)
	{
		// Controller 0 uses the left mouse button; any other value uses Space.
		if (controller == 0)
		{
			return Input.GetMouseButton(0);
		}
		return Input.GetKey(KeyCode.Space);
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

	public void unloadBundles()
	{
		for (int i = 0; i < numplayers; i++)
		{
			players[i].readytoplay = false;
			players[i].trombone_audiosource.Stop();
		}
	}
}
