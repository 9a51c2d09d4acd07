/*
 * Runs one player's trombone. doMovementControl turns mouse or keyboard input into a smoothed
 * vertical position for the player's dot, and doTootingControl starts a note while the note button
 * is held. Starting a note picks the nearest of 15 note lines, plays that line's clip and stores
 * the line's height, and Update then bends the pitch by how far the dot has moved from it. Update
 * also fills breathcounter while a note plays and drains it otherwise, forcing a slow recovery
 * when it tops out. initializeTromboneAudio must run before any note, since it loads the clip set
 * and the volume.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	[Header("Gamecontroller Script")]
	public GameControllerSwitch scenevariables;
	[Header("Player Attributes")]
	public int player_index;
	public int controller_choice;
	[Header("Trombone Audio")]
	public AudioSource trombone_audiosource;
	public AudioClipsTromb all_trombone_soundclips;
	[HideInInspector]
	public float trombone_volume_current;
	[HideInInspector]
	public float trombone_volume_default;

	[Header("Score: Totals")]
	public float score_totalscore;
	public float score_totalpercentagescore;
	public float score_multiplier;
	[HideInInspector]
	public bool released_button_between_notes;

	[Header("Score: Current Note")]
	public float score_singlenotescore_average;
	public float score_singlenotescore_numsamples;
	public float score_singlenotescore_total;

	[Header("More")]
	public AudioSource sfx_out_of_breath;
	[HideInInspector]
	public bool toot_button_pressed;
	[HideInInspector]
	public bool playing_note;
	/// <summary>
	/// doTootingControl starts a note only while this is true; nothing in this class sets it.
	/// </summary>
	[HideInInspector]
	public bool readytoplay;
	private bool outofbreath;
	[HideInInspector]
	public float breathcounter;
	public HumanPuppetController my_puppet;
	public GameObject my_playerdot;
	[HideInInspector]
	public RectTransform my_playerdot_recttransform;

	/// <summary>
	/// Only index 0 is used; it keeps the keyboard position between frames.
	/// </summary>
	float[] my_controlvars = new float[5];
	//experimental
	float dot_movement_amount = -350f;
	/// <summary>
	/// Used only in relative mouse mode, kept between 0 and 1 and centered to -0.5 to 0.5 before
	/// use.
	/// </summary>
	float mouse_relative_position = 0.5f;
	float default_mouse_movement_multiplier = 1.3f;
	CanvasGroup my_playerdot_glow;

	//playing speed
	float note_starting_position;
	
	void Start()
    {
    	my_playerdot_glow = my_playerdot.transform.GetChild(1).GetComponent<CanvasGroup>();
    	my_playerdot_recttransform = my_playerdot.transform.GetComponent<RectTransform>();
    	score_totalscore = 0f;
    	score_totalpercentagescore = 0f;

		// On the calibration screen, each control mode starts at the value that becomes -0.5 after
		// centering and the inversion for modes 1 and 2. For mode 1, 1 - 0.5 = 0.5 is negated to
		// -0.5. So in relative mode every mode starts with the dot target at y = +175.
		if (GlobalVariables.localsettings != null && 
			GlobalVariables.localsettings.calibrationscreen) {
			if (GlobalVariables.localsettings.mousecontrolmode == 0) {
				mouse_relative_position = 0f;
			} else if (GlobalVariables.localsettings.mousecontrolmode == 1) {
				mouse_relative_position = 1f;
			} else if (GlobalVariables.localsettings.mousecontrolmode == 2) {
				mouse_relative_position = 1f;
			} else if (GlobalVariables.localsettings.mousecontrolmode == 3) {

				mouse_relative_position = 0f;
			}
		}
    }

    void Update()
    {
    	if (playing_note) { //tooting active, let's hurt your lung capacity


	    	//loop back to beginning to extend note (we dont have sustain at home)
	    	if (trombone_audiosource.time > trombone_audiosource.clip.length - 1.25f) {
	    		// Whenever playback passes into the clip's last 1.25 s it jumps back to 1 s, so a
	    		// held note loops its middle section.
	    		trombone_audiosource.time = 1f;
	    	}

	    	//change playspeed based on position
			float distancefromtarget = Mathf.Pow(note_starting_position - my_playerdot.transform.localPosition.y, 2f) * 0.0000068f;
			// The offset d is the start line height minus the dot height, so it is positive below
			// the line. Above the line d is boosted by 1 + d² × 0.0000068; below it d is scaled by
			// 0.696. Pitch is 1 - offset × 0.00501, clamped to 0.5 to 2. For example, 100 units
			// above gives offset -106.8 and pitch about 1.54, and 100 below gives 69.6 and about
			// 0.65.
			float playspeedcurvemath = (note_starting_position - my_playerdot.transform.localPosition.y) * (1f + distancefromtarget);
			if (playspeedcurvemath > 0) {
				playspeedcurvemath = (note_starting_position - my_playerdot.transform.localPosition.y) * 1.392f;
				playspeedcurvemath *= 0.5f;
			}
			float final_playspeed_mod = 1f - playspeedcurvemath * 0.00501f;
			if (final_playspeed_mod > 2f) {
				final_playspeed_mod = 2f;
			} else if (final_playspeed_mod < 0.5f) {
				final_playspeed_mod = 0.5f;
			}
			trombone_audiosource.pitch = final_playspeed_mod;

			// Fills at 0.22 per second, so a full breath lasts about 4.5 s of playing. At 1 the
			// note is cut, the out-of-breath sound plays and the puppet switches to its breath
			// face.
			if (breathcounter < 1f) {
				breathcounter += Time.deltaTime * 0.22f;
				if (breathcounter > 1f) {
					breathcounter = 1f;
					sfx_out_of_breath.time = 0f;
					sfx_out_of_breath.Play();
					if (player_index == 0) {
						// Only player 0 moves the shared breath glow bar.
						scenevariables.breathglow.anchoredPosition3D = new Vector3(-400f, 0f, 0f);
					}
					outofbreath = true;
					playing_note = false;
					setPuppetShake(false);
					setPuppetBreath(true);
					trombone_audiosource.Stop();
					
					trombone_audiosource.time = 0f;
				}
			}

		} else if (!playing_note && breathcounter > 0f) {
			// After a normal release, breath empties at 8.5 per second, a full counter in about
			// 0.12 s. When out of breath it drains at 0.29 per second, about 3.4 s, while the glow
			// bar slides from x -400 toward -500 (-450 at 0.5).
			if (!outofbreath) {
				breathcounter -= Time.deltaTime * 8.5f;
			} else if (outofbreath) {
				breathcounter -= Time.deltaTime * 0.29f;
				if (player_index == 0) {
					scenevariables.breathglow.anchoredPosition3D = new Vector3(-400f + (breathcounter - 1f) * 100f, 0f, 0f);
				}
				
			}
			if (breathcounter < 0f) {
				breathcounter = 0f;
				// outofbreath blocks new notes in doTootingControl, and it clears only once the
				// counter reaches 0.
				if (outofbreath) {
					outofbreath = false;
					setPuppetBreath(false);
					
					
				}
			}
		}

    }

    public void initializeTromboneAudio(int trombone_soundpack_choice) {
		all_trombone_soundclips = transform.GetChild(0).gameObject.GetComponent<AudioClipsTromb>();
    	// The soundpack index picks the base volume, and an index outside 0 to 5 leaves the
    	// previous default in place. Player count then scales it: 2, 3 or 4 players multiply by
    	// 0.7, 0.6 or 0.5, so pack 0 with 3 players gives 0.6, and any other count leaves it
    	// unchanged.
    	if (trombone_soundpack_choice == 0) {
    		trombone_volume_default = 1f;
    	} else if (trombone_soundpack_choice == 1) { //Yeahyeahyeahaudioclips
    		trombone_volume_default = 0.72f;
    	} else if (trombone_soundpack_choice == 2) { //star wars trombone audioclips
    		trombone_volume_default = 0.34f;
    	} else if (trombone_soundpack_choice == 3) { //industrial revolution burger
    		trombone_volume_default = 0.25f;
    	} else if (trombone_soundpack_choice == 4) { //fnf audioclips
    		trombone_volume_default = 0.25f;
    	} else if (trombone_soundpack_choice == 5) { //squeakyclips
    		trombone_volume_default = 0.75f;
    	}
    	//modifier only applied with more than 1 player
    	if (scenevariables.numplayers == 2) {
    		trombone_volume_default *= 0.7f;
    	} else if (scenevariables.numplayers == 3) {
    		trombone_volume_default *= 0.6f;
    	} else if (scenevariables.numplayers == 4) {
    		trombone_volume_default *= 0.5f;
    	}
		trombone_volume_current = trombone_volume_default;
		trombone_audiosource.volume = trombone_volume_default;
    }

	public void doMovementControl() {
    	float moveability = 0f;
    	if (controller_choice == 0) { //set control equal to mouse
    		moveability = getMovementFromMouse();
    	} else if (controller_choice == 1) { //set control equal to keyboard
    		moveability = getMovementFromKeyboard();
    	}

    	// The puppet gets twice the raw input, while the dot target is input × -350. Positive
    	// input therefore moves the dot down, and the keyboard's ±0.5 maps to y +175 to -175.
    	my_puppet.doPuppetControl(moveability * 2);

    	Vector3 mover = new Vector3(scenevariables.zeroxpos - (scenevariables.dotsize / 2f), moveability * dot_movement_amount, 0f);
    	
		if (mover.y > (scenevariables.vbounds + scenevariables.outerbuffer)) {
			mover.y = scenevariables.vbounds + scenevariables.outerbuffer;
		} else if (mover.y < (0f - scenevariables.vbounds - scenevariables.outerbuffer)) {
			mover.y = 0f - scenevariables.vbounds - scenevariables.outerbuffer;
		}

		//smooth
		Vector3 currpos = my_playerdot.transform.localPosition;
		// Each call covers a fixed fraction of the remaining distance, 0.7 minus mouse_smoothing ×
		// 0.0066; smoothing 50 gives 0.37.
		float smooth_fraction = 0.7f - GlobalVariables.localsettings.mouse_smoothing * 0.0066f;
		Vector3 smoothvec = (mover - currpos) * (smooth_fraction);
		my_playerdot.transform.localPosition = currpos + smoothvec;
    }

    public void doTootingControl() {
    	//begin tooting
    	toot_button_pressed = scenevariables.isNoteButtonPressed(controller_choice);
    	//do something on toit
    	if (toot_button_pressed && !playing_note && !outofbreath && readytoplay) {
    		// Only the held state is checked, so keeping the button down through an out-of-breath
    		// cut restarts the note once breath has fully recovered.
    		setPuppetShake(true);
    		playing_note = true;

    		setAndPlayTromboneClip();
    	} else if (!toot_button_pressed && playing_note) {
    		// Release only stops the shake; the clip keeps playing and the volume fade below
    		// silences it.
    		setPuppetShake(false);
    		playing_note = false;
    	}
    	if (!playing_note) {
    		// With no note playing the volume drops by 18 per second, so from 1 it reaches 0 in
    		// about 0.06 s; a step past 0 is clamped on the next call.
    		if (trombone_volume_current < 0f) {
    			trombone_volume_current = 0f;
    		} else if (trombone_volume_current > 0f) {
				trombone_volume_current -= Time.deltaTime * 18f;
    		}
    		trombone_audiosource.volume = trombone_volume_current;
    	}
    }

    void setAndPlayTromboneClip() {
    	//find line that the player is closest to	
    	float closest_next_note = 9999f;
    	// Linear search over the 15 note line heights for the one nearest the dot, so notelinepos
    	// needs at least 15 entries. On a tie the lower index wins, because only a strictly
    	// smaller distance replaces the current best.
    	int closest_index = 0;
    	for (int i = 0; i < 15; i++) {
    		float newvalue = Mathf.Abs(scenevariables.notelinepos[i] - my_playerdot.transform.localPosition.y);
    		if (newvalue < closest_next_note) {
    			closest_next_note = newvalue;
    			closest_index = i;
    		}
    	}
    	note_starting_position = scenevariables.notelinepos[closest_index];

    	//selects fretboard clip
    	trombone_audiosource.clip = all_trombone_soundclips.tclips[Mathf.Abs(closest_index - 14)];
    	trombone_audiosource.time = 0f;
    	// Resetting the volume here cuts off any release fade still in progress.
    	trombone_volume_current = trombone_volume_default;
		trombone_audiosource.volume = trombone_volume_current;

    	trombone_audiosource.Play();
    }

    void setPuppetShake(bool shake) {
    	if (shake) {
    		LeanTween.alphaCanvas(my_playerdot_glow, 0.97f, 0.04f);
    	} else {
			LeanTween.alphaCanvas(my_playerdot_glow, 0f, 0.04f);
    	}
    	my_puppet.shaking = shake;
    	my_puppet.applyFaceTex();
    }


    float getMovementFromKeyboard() {
    	// Down adds elapsed time and Up subtracts it, with Down winning when both are held. The
    	// value is clamped to ±0.5, so crossing the full range takes 1 s.
    	float keyval = my_controlvars[0];
    	if (Input.GetKey(KeyCode.DownArrow)) {
    		keyval += Time.deltaTime;
    	} else if (Input.GetKey(KeyCode.UpArrow)) {
    		keyval -= Time.deltaTime;
    	}
    	if (keyval > 0.5f) {
    		keyval = 0.5f;
    	} else if (keyval < -0.5f) {
    		keyval = -0.5f;
    	}
    	my_controlvars[0] = keyval;
    	return keyval;
    }

    void setPuppetBreath(bool isoutofbreath) {
    	// Copies the argument straight into the puppet's outofbreath flag, so true shows the
    	// out-of-breath face.
    	my_puppet.outofbreath = isoutofbreath;
    	my_puppet.applyFaceTex();
    }

    float getMovementFromMouse() {
    	float move_var = 0f;

    	//0: movement with mouse
    	if (GlobalVariables.localsettings.mouse_movementmode == 0) {
    		// In absolute mode the pointer's height (control modes 0 and 1) or width (2 and 3)
    		// becomes a 0 to 1 fraction. It is then centered and scaled by 1.3 × (sensitivity ×
    		// 0.2 + 0.8); with sensitivity 1, the pointer at the far edge gives 0.65.
    		Vector3 mouse_status = Input.mousePosition;
    		if (GlobalVariables.localsettings.mousecontrolmode == 0 || GlobalVariables.localsettings.mousecontrolmode == 1) {
    			move_var = mouse_status.y / Screen.height;
    		} else if (GlobalVariables.localsettings.mousecontrolmode == 2 || GlobalVariables.localsettings.mousecontrolmode == 3) {
    			move_var = mouse_status.x / Screen.width;
    		}
    		if (move_var < 0f) {
    			move_var = 0f;
    		} else if (move_var > 1f) {
    			move_var = 1f;
    		}
    		move_var -= 0.5f;
    		move_var *= default_mouse_movement_multiplier * (GlobalVariables.localsettings.sensitivity * 0.2f + 0.8f);

    	//1: movement with relative mouse changes    		
    	} else if (GlobalVariables.localsettings.mouse_movementmode == 1) {
    		// Relative mode adds mouse deltas × 0.01 × sensitivity into a position clamped to 0 to
    		// 1, so the dot stays put when the mouse stops.
    		if (GlobalVariables.localsettings.mousecontrolmode == 0 || GlobalVariables.localsettings.mousecontrolmode == 1) {
    			mouse_relative_position += Input.GetAxis("Mouse Y") * 0.01f * GlobalVariables.localsettings.sensitivity;
    		} else if (GlobalVariables.localsettings.mousecontrolmode == 2 || GlobalVariables.localsettings.mousecontrolmode == 3) {
    			mouse_relative_position += Input.GetAxis("Mouse X") * 0.01f * GlobalVariables.localsettings.sensitivity;
    		}
    		if (mouse_relative_position < 0f) {
    			mouse_relative_position = 0f;
    		} else if (mouse_relative_position > 1f) {
    			mouse_relative_position = 1f;
    		}
    		move_var = mouse_relative_position;
    		move_var -= 0.5f;

    	}

    	// Control modes 1 and 2 reverse the direction for both absolute and relative movement.
    	if (GlobalVariables.localsettings.mousecontrolmode == 1 || GlobalVariables.localsettings.mousecontrolmode == 2) {
    		move_var *= -1f;
    	}

    	return move_var;
    }
}
