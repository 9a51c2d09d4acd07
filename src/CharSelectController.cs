/*
 * Drives a character-customization menu in Unity. On Start it reads progress from the global save
 * to decide which characters, trombones and sound sets are unlocked, hides lock or content
 * children to match, and restores the stored choices from GlobalVariables. Click and hover
 * handlers, mostly thin public wrappers meant to be wired to UI events by index, route into shared
 * private methods. Those methods rewrite GlobalVariables and its "_mp[0]" slots and restyle the
 * buttons with LeanTween, using the bool arrays for selection and unlocks as shared state. Leaving
 * goes through navAway, which fades out and loads the next scene after a delay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CharSelectController : MonoBehaviour
{
	[Header("For Testing")]
	public bool dev_mode;

	/// <summary>
	/// Counts down in Update from half a second; clickTrombToggle plays its click only after it
	/// reaches zero, so the toggle states restored during Start stay silent.
	/// </summary>
	private float clicktimer = 0.5f;
	/// <summary>
	/// Set once navAway starts a transition; navAway and clickBack ignore further calls while it is
	/// true, so only one scene load gets scheduled.
	/// </summary>
	private bool navclicked;
	/// <summary>
	/// Scene name stored by navAway and read later by killAndLoad, because Invoke cannot pass
	/// arguments.
	/// </summary>
	private string navscene = "";

	[Header("------")]
	public CanvasGroup lockedred;

	//audio
	public GameObject audobj;
	private AudioSource sfx_obj;
	public AudioSource mus_obj;
	private AudioSource sfx_btnhover;
	private AudioSource sfx_charnames;
	public AudioClip[] allclips = new AudioClip[3];
	public AudioClip[] allcharnames = new AudioClip[8];


	public GameObject btn_hat;


	//stuff for portraits
	private string[] charnames = new string[] { "Appaloosa", "Beezerly", "Kaizyle II", "Trixiebell", "Meldor", "Jermajesty", "Horn Lord", "Soda" };
	/// <summary>
	/// Portraits 0 and 1 each show one of four color variants chosen by swatches; portraits 2 and 3
	/// correspond to chosen_character 8 and 9.
	/// </summary>
	public GameObject[] allcharacterportraits = new GameObject[4];
	public bool[] selectedportrait = new bool[4];
	/// <summary>
	/// Entries 0 and 1 are set true in Start in every mode, so clickColor's call into clickChr for
	/// those portraits always passes the unlock check.
	/// </summary>
	public bool[] unlockedchars = new bool[4];

	//stuff for trombones
	public GameObject[] alltrombones = new GameObject[8];
	/// <summary>
	/// After clickTmb runs, exactly one entry is true; showTrombHover reads it to keep the selected
	/// button's hover icon from being hidden.
	/// </summary>
	public bool[] selectedtrombone = new bool[8];
	public bool[] unlockedtrombones = new bool[8];
	//stuff for colors
	public GameObject[] allcolors = new GameObject[8];

	//stuff for sounds
	public GameObject[] allsoundsets = new GameObject[6];
	public bool[] selectedsoundset = new bool[6];
	public bool[] unlockedsoundsets = new bool[6];

	public GameObject title;
	public GameObject bgdots;
	public GameObject bgdots2;
	public GameObject bgwave1;
	public GameObject bgwave2;
	public GameObject nextbtn;
	public GameObject backbtn;
	public GameObject fullpanel;
	/// <summary>
	/// Variant offset within each portrait's group of four: selectedcolor1 for swatches 0-3, and
	/// selectedcolor2 as the swatch minus 4 for swatches 4-7. clickChr adds them back to rebuild
	/// the chosen_character value.
	/// </summary>
	private int selectedcolor1;
	private int selectedcolor2;

	public Toggle check_show_toot_rainbow;
	public Toggle check_long_trombone;

	public CanvasGroup flash;
	public CanvasGroup fade;

	public GameObject pagetitle;

	public GameObject[] allvibes = new GameObject[2];

	void Awake()
	{
		// Awake runs before Start, so with dev_mode on, the save slot and settings are loaded into
		// the globals before Start reads GlobalVariables.localsave.
		if (dev_mode)
		{
			SaverLoader.global_saveindex = 1;
            SaverLoader.tryToLoadSettings(false);
			SaverLoader.loadSavedGame();
		}
	}

	void Start()
	{
		navclicked = false;
		// The sources are picked by their position in audobj's component list: 0 plays general
		// effects, 2 plays hover sounds and 3 plays the character name clips.
		AudioSource[] allaudclips = audobj.transform.GetComponents<AudioSource>();
		sfx_obj = allaudclips[0];
		sfx_btnhover = allaudclips[2];
        sfx_charnames = allaudclips[3];

		//page title bounce
		LeanTween.scale(pagetitle.transform.GetChild(0).gameObject, new Vector3(1.09f, 1.09f, 1.0f), 1f).setLoopPingPong().setEaseInBounce();
		LeanTween.scale(pagetitle.transform.GetChild(1).gameObject, new Vector3(1.09f, 1.09f, 1.0f), 1f).setLoopPingPong().setEaseInBounce().setDelay(0.5f);
		if (GlobalVariables.classroom_mode)
		{
			pagetitle.transform.GetChild(1).GetComponent<Text>().text = "YOUR CHARACTER";
			pagetitle.transform.GetChild(1).GetComponent<Text>().fontSize = 48;
			pagetitle.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = "YOUR CHARACTER";
			pagetitle.transform.GetChild(1).GetChild(0).GetComponent<Text>().fontSize = 48;
		}

		Debug.Log(GlobalVariables.localsave.cardcollectionstatus[36]);
		// The rainbow toggle is offered only when this card collection entry reaches 10. When
		// shown, its stored state is reapplied through clickTrombToggle, which also writes the
		// same value back to GlobalVariables.
		if (GlobalVariables.localsave.cardcollectionstatus[36] >= 10)
		{
			check_show_toot_rainbow.gameObject.SetActive(true);
			check_show_toot_rainbow.isOn = GlobalVariables.show_toot_rainbow;
			clickTrombToggle(check_show_toot_rainbow, check_show_toot_rainbow.isOn);
		}
		else
		{
			check_show_toot_rainbow.gameObject.SetActive(false);
		}

		if (GlobalVariables.localsave.progression_trombone_champ)
		{
			check_long_trombone.gameObject.SetActive(true);
			check_long_trombone.isOn = GlobalVariables.show_long_trombone;
			clickTrombToggle(check_long_trombone, check_long_trombone.isOn);
		}
		else
		{
			check_long_trombone.gameObject.SetActive(false);
		}

		// The screen starts fully covered and fades in over 0.5 s; navAway reverses this on exit.
		fade.alpha = 1.0f;
		LeanTween.alphaCanvas(fade, 0f, 0.5f).setEaseInOutQuart();

		if (!GlobalVariables.localsettings.acc_reduceflashing)
		{
			// The opening stretch of the panel is skipped when reduced flashing is on, which
			// leaves the panel at its scene scale.
			fullpanel.transform.localScale = new Vector3(1, 0.001f, 1);
			LeanTween.scaleY(fullpanel, 1, 0.5f).setEaseInOutQuart();
		}

		// The title drops in over 1.5 s, from (-395, 820) at double size to (-600, 422) at normal
		// size. The background pieces loop with setLoopClamp, moving toward their target and
		// restarting from their start position each cycle.
		title.transform.localPosition = new Vector3(-395f, 820f, 0f);
		title.transform.localScale = new Vector3(2.0f, 2.0f, 1.0f);
		LeanTween.scale(title, new Vector3(1.0f, 1.0f, 1.0f), 1.5f).setEaseOutQuart();
		LeanTween.moveLocal(title, new Vector3(-600f, 422f, 0), 1.5f).setEaseOutQuart();
		LeanTween.moveLocal(bgdots, new Vector3(-736f, 387f, 0), 0.5f).setLoopClamp();
		LeanTween.moveLocal(bgdots2, new Vector3(789f, -171f, 0), 0.15f).setLoopClamp();
		LeanTween.moveLocal(bgwave1, new Vector3(-817f, -695f, 0), 2f).setLoopClamp();
		LeanTween.moveLocal(bgwave2, new Vector3(-798f, -790f, 0), 1.25f).setLoopClamp();

		SavedCardCollection s = GlobalVariables.localsave;

		//determine which trombones are unlocked

		unlockedtrombones[0] = true;	
		unlockedtrombones[1] = false;
		unlockedtrombones[2] = false;
		unlockedtrombones[3] = false;
		unlockedtrombones[4] = false;
		unlockedtrombones[5] = false;
		unlockedtrombones[6] = false;
		unlockedtrombones[7] = false;

		// Demon set progress unlocks trombones in order: with progression_demon_sets equal to 2,
		// the loop runs i = 0..2 and unlocks the first three.
		for (int i = 0; i < (s.progression_demon_sets + 1); i++)
		{
			unlockedtrombones[i] = true;
		}


		//determine which characters are unlocked (colors)
		unlockedchars[0] = true;
		unlockedchars[1] = true;
		unlockedchars[2] = false;
		unlockedchars[3] = false;

		if (s.progression_treble_awakenings > 0)
		{
			unlockedchars[2] = true;
		}

		if (s.progression_bass_awakenings > 2)
		{
			unlockedchars[3] = true;
		}


		//determine which soundsets are unlocked
		unlockedsoundsets[0] = true;
		unlockedsoundsets[1] = true;
		unlockedsoundsets[2] = false;
		unlockedsoundsets[3] = false;
		unlockedsoundsets[4] = false;
		unlockedsoundsets[5] = false;

		if (s.progression_treble_awakenings > 1)
		{
			unlockedsoundsets[2] = true;
		}
		if (s.progression_treble_awakenings > 2)
		{
			unlockedsoundsets[3] = true;
		}

		if (s.progression_bass_awakenings > 0)
		{
			unlockedsoundsets[4] = true;
		}
		if (s.progression_bass_awakenings > 1)
		{
			unlockedsoundsets[5] = true;
		}


		//classroom mode uses a fixed set of unlocks
		if (GlobalVariables.classroom_mode)
		{
			unlockedchars[0] = true;
			unlockedchars[1] = true;
			unlockedchars[2] = false;
			unlockedchars[3] = false;

			unlockedsoundsets[0] = true;
			unlockedsoundsets[1] = true;
			unlockedsoundsets[2] = true;
			unlockedsoundsets[3] = false;
			unlockedsoundsets[4] = false;
			unlockedsoundsets[5] = false;

			unlockedtrombones[0] = true;
			unlockedtrombones[1] = true;
			unlockedtrombones[2] = true;
			unlockedtrombones[3] = true;
			unlockedtrombones[4] = true;
			unlockedtrombones[5] = true;
			unlockedtrombones[6] = false;
			unlockedtrombones[7] = false;
		}

		if (GlobalVariables.menu_music)
		{
			mus_obj.Play();
		}

		// Called only after all unlock arrays are final, because it positions the lock children
		// from them.
		initializeLocks();

		// Clears every swatch checkmark and every portrait's selected look first, so only the
		// restored choice is highlighted afterwards.
		for (int i = 0; i < 8; i++)
		{
			selectColor(i, false);
		}

		for (int i = 0; i < 4; i++)
		{
			selectCharacter(i, false);
			showHover(i, false);
		}

		// Decodes chosen_character: 0-3 is portrait 0 with that swatch, 4-7 is portrait 1 with the
		// swatch minus 4, and 8 or 9 map to portraits 2 or 3 by subtracting 6. For
		// chosen_character 6, this selects portrait 1, sets selectedcolor2 to 2, and checks swatch
		// 6 plus swatch 0, so portrait 0 still shows a variant.
		if (GlobalVariables.chosen_character < 4)
		{
			selectedportrait[0] = true;
			selectedcolor1 = GlobalVariables.chosen_character;
			selectCharacter(0, true);
			showHover(0, true);
			selectColor(GlobalVariables.chosen_character, true);
			// Swatch 4 is checked so that portrait 1, though not selected, still shows its first
			// variant and name.
			selectColor(4, true);
		}
		else if (GlobalVariables.chosen_character < 8)
		{
			selectedportrait[1] = true;
			selectedcolor2 = GlobalVariables.chosen_character - 4;
			selectCharacter(1, true);
			showHover(1, true);
			selectColor(GlobalVariables.chosen_character, true);
			selectColor(0, true);
		}
		else
		{
			// For chosen_character 9 this selects portrait 3, and both color portraits get their
			// first swatch.
			selectedportrait[GlobalVariables.chosen_character - 6] = true;
			selectCharacter(GlobalVariables.chosen_character - 6, true);
			showHover(GlobalVariables.chosen_character - 6, true);
			selectColor(0, true);
			selectColor(4, true);
		}



		// Restores trombone, sound set, vibe and hat from GlobalVariables once the character state
		// is in place.
		initializeSelections();

	}

	/// <summary>
	/// Public hooks for the two toggles' value-changed events; each passes the toggle's current
	/// isOn, so the visuals follow the toggle.
	/// </summary>
	public void clickTogRainbow()
	{
		clickTrombToggle(check_show_toot_rainbow, check_show_toot_rainbow.isOn);
	}

	public void clickTogLongTromb()
	{
		clickTrombToggle(check_long_trombone, check_long_trombone.isOn);
	}

	/// <summary>
	/// Applies the on/off look to a toggle whose child 3 is the checkmark and child 2 the label. It
	/// gives a squash-and-recover bounce, pops the checkmark in from 1.85 scale, and shows the
	/// label at full or 30% opacity. The toggle's GameObject name decides which global flag is
	/// updated, so renaming either toggle in the scene stops it from saving.
	/// </summary>
	private void clickTrombToggle(Toggle trombtoggle, bool is_on)
	{
		GameObject checkmark = trombtoggle.transform.GetChild(3).gameObject;
		Text txt_onoff = trombtoggle.transform.GetChild(2).GetComponent<Text>();

		trombtoggle.transform.localScale = new Vector3(1.05f, 1.2f, 1);
		LeanTween.scale(trombtoggle.gameObject, new Vector3(1, 1, 1), 0.1f).setEaseOutQuint();

		if (is_on)
		{
			//turn ON
			checkmark.SetActive(true);
			checkmark.transform.localScale = new Vector3(1.85f, 1.85f, 1);
			LeanTween.scale(checkmark, new Vector3(1, 1, 1), 0.1f).setEaseOutQuint();
		}
		else
		{
			//turn OFF
			checkmark.SetActive(false);
		}


		if (is_on)
		{
			txt_onoff.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
		else
		{
			txt_onoff.color = new Color(1.0f, 1.0f, 1.0f, 0.3f);
		}



		// Silent during the first half second after load; see clicktimer.
		if (clicktimer <= 0)
		{
			playSFX(0);
		}

		if (trombtoggle.gameObject.name == "check_toot_rainbow")
		{
			GlobalVariables.show_toot_rainbow = check_show_toot_rainbow.isOn;
		}
		else if (trombtoggle.gameObject.name == "check_long_trombone")
		{
			GlobalVariables.show_long_trombone = check_long_trombone.isOn;
		}

		quickFlash();



	}

	private void logMessage(string msg)
	{
    }

    /// <summary>
    /// The freeplay and einefinal destinations go straight to gameplay and anything else goes to
    /// level select; both wait 0.6 s before loading.
    /// </summary>
    public void clickOk()
	{
		if (GlobalVariables.scene_destination == "freeplay" || GlobalVariables.scene_destination == "einefinal")
		{
			mus_obj.Stop();
			playSFX(2);
			navAway("gameplay", 0.6f);
		}
		else
		{
			mus_obj.Stop();
			playSFX(2);
			navAway("levelselect", 0.6f);
		}
	}

	/// <summary>
	/// Index 3 always uses the dedicated hover source, so hover sounds never cut off a click. Every
	/// other index swaps the clip on the shared effects source, where a new sound replaces the one
	/// playing.
	/// </summary>
	private void playSFX(int sfxindex)
	{
		if (sfxindex == 3)
		{
			sfx_btnhover.Play();
		}
		else
		{
			sfx_obj.clip = allclips[sfxindex];
			sfx_obj.Play();
		}
	}

	/// <summary>
	/// Also reached from the Escape key in Update. scene_destination is cleared only on the call
	/// that actually starts the transition.
	/// </summary>
	public void clickBack()
	{
		if (!navclicked)
		{
			mus_obj.Stop();
			playSFX(1);
			navAway("home", 0.35f);
			GlobalVariables.scene_destination = "";
		}
	}

	/// <summary>
	/// Starts the exit: fades the cover in, squashes the panel and schedules killAndLoad after
	/// load_delay seconds. With the 0.35 s and 0.6 s delays used here, the 0.3 s fade finishes
	/// before the load.
	/// </summary>
	void navAway(string navgoal, float load_delay)
	{
		if (!navclicked)
		{
			navscene = navgoal;
			navclicked = true;

			LeanTween.alphaCanvas(fade, 1.0f, 0.3f).setEaseInOutQuart();
			LeanTween.scaleY(fullpanel, 0.001f, 0.25f).setEaseInOutQuart();

			Invoke("killAndLoad", load_delay);
		}

	}
	void killAndLoad()
	{
		// Stops every running tween, including the endless title and background loops from Start,
		// before the scene is replaced.
		LeanTween.cancelAll();
		SceneManager.LoadScene(navscene);
	}

	/// <summary>
	/// Hover grows the back button to 1.05 and hover-out settles it at 0.95, so after its first
	/// hover its resting size is 0.95.
	/// </summary>
	public void backHoverOver()
	{
		playSFX(3);
		LeanTween.scale(backbtn, new Vector3(1.05f, 1.05f, 1), 0.1f).setEaseOutQuint();
	}

	public void backHoverOut()
	{
		LeanTween.scale(backbtn, new Vector3(0.95f, 0.95f, 1), 0.1f).setEaseOutQuint();
	}


	/// <summary>
	/// The next button rests at 0.75 after hover-out and grows to 0.81 on hover.
	/// </summary>
	public void nextHoverOver()
	{
		playSFX(3);
		LeanTween.scale(nextbtn, new Vector3(0.81f, 0.81f, 1), 0.1f).setEaseOutBounce();
	}

	public void nextHoverOut()
	{
		LeanTween.scale(nextbtn, new Vector3(0.75f, 0.75f, 1), 0.1f).setEaseOutQuint();
	}

	/// <summary>
	/// Squashes or stretches the panel vertically to amt and springs it back over 0.15 s; 1.02 is
	/// used for selection feedback and 1.1 for locked clicks.
	/// </summary>
	void screenShake(float amt)
	{
		fullpanel.transform.localScale = new Vector3(1, amt, 1);
		LeanTween.scale(fullpanel, new Vector3(1, 1, 1), 0.15f).setEaseOutQuart();
	}

	/// <summary>
	/// Hides children by moving them off screen to (9999, 999) for portraits and trombones, and by
	/// deactivating them for sound sets. Portraits start at 2 and trombones at 1 because the
	/// earlier entries are unlocked in every mode. Unlocked portraits move child 3 and locked ones
	/// move child 0; for trombones the children are 5 and 3, and for sound sets 3 and 4.
	/// </summary>
	void initializeLocks()
	{
		//portraits
		for (int i = 2; i < 4; i++)
		{
			GameObject portraiton = allcharacterportraits[i];
			if (unlockedchars[i])
			{
				logMessage(i + " is unlocked");
				portraiton.transform.GetChild(3).gameObject.transform.localPosition = new Vector3(9999.0f, 999f, 0f);
			}
			else
			{
				portraiton.transform.GetChild(0).gameObject.transform.localPosition = new Vector3(9999.0f, 999f, 0f);
			}
		}

		//trombones
		for (int i = 1; i < 8; i++)
		{
			GameObject tromboneon = alltrombones[i];
			if (unlockedtrombones[i])
			{
				logMessage("trombone " + i + " is unlocked");
				tromboneon.transform.GetChild(5).gameObject.transform.localPosition = new Vector3(9999.0f, 999f, 0f);
			}
			else
			{
				tromboneon.transform.GetChild(3).gameObject.transform.localPosition = new Vector3(9999.0f, 999f, 0f);
			}
		}

		//sounds
		for (int i = 0; i < allsoundsets.Length; i++)
		{
			GameObject soundset = allsoundsets[i];
			if (unlockedsoundsets[i])
			{
				logMessage("soundset " + i + " is unlocked");
				soundset.transform.GetChild(3).gameObject.SetActive(false); // lock

			}
			else if (unlockedsoundsets[i] == false)
			{
				soundset.transform.GetChild(4).gameObject.SetActive(false); // at
			}
		}


	}



	/// <summary>
	/// Does nothing when reduced flashing is on; otherwise it gives a small panel shake and a 5%
	/// flash that fades over 0.15 s.
	/// </summary>
	void quickFlash()
	{
		if (!GlobalVariables.localsettings.acc_reduceflashing)
		{
			screenShake(1.02f);
			flash.alpha = 0.05f;
			LeanTween.alphaCanvas(flash, 0, 0.15f);
		}
	}


	/// <summary>
	/// Only the index equal to the stored choice is marked and styled as selected; if the stored
	/// trombone or sound set lies outside the loop range, every button is drawn unselected.
	/// </summary>
	void initializeSelections()
	{
		//trombone
		for (int i = 0; i < 8; i++)
		{
			if (GlobalVariables.chosen_trombone == i)
			{
				selectedtrombone[i] = true;
				showTrombHover(i, true);
				selectTrombone(i, true, false);
			}
			else
			{
				showTrombHover(i, false);
				selectTrombone(i, false, false);
			}
		}

		//sfx
		for (int i = 0; i < allsoundsets.Length; i++)
		{
			if (GlobalVariables.chosen_soundset == i)
			{
				selectedsoundset[i] = true;
				showSoundHover(i, true);
				selectSound(i, true);
			}
			else
			{
				showSoundHover(i, false);
				selectSound(i, false);
			}
		}

		//vibes
		selectVibe(GlobalVariables.chosen_vibe, false);

		//forex hat
		selectHat(GlobalVariables.chosen_hat, false);
	}


	/// <summary>
	/// Any value above 0 counts as on. Child 0 is tinted pink or grey, child 2 shrinks in from full
	/// size to 0.3 only when on, and child 1 pops down from 2x in both cases.
	/// </summary>
	void selectHat(int hatchoice, bool sound)
	{
		if (hatchoice > 0)
		{
			//its ON
			btn_hat.transform.GetChild(0).GetComponent<Image>().color = new Color(0.953f, 0.22f, 0.35f, 1.0f);
			btn_hat.transform.GetChild(2).gameObject.SetActive(true);
			btn_hat.transform.GetChild(2).localScale = new Vector3(1, 1, 1);
			LeanTween.scale(btn_hat.transform.GetChild(2).gameObject, new Vector3(0.3f, 0.3f, 1), 0.12f).setEaseOutQuint();
			btn_hat.transform.GetChild(1).localScale = new Vector3(2, 2, 2);
			LeanTween.scale(btn_hat.transform.GetChild(1).gameObject, new Vector3(1, 1, 1), 0.12f).setEaseOutQuint();
		}
		else
		{
			//its off
			btn_hat.transform.GetChild(0).GetComponent<Image>().color = new Color(0.2f, 0.2f, 0.2f, 1.0f);
			btn_hat.transform.GetChild(2).gameObject.SetActive(false);
			btn_hat.transform.GetChild(1).localScale = new Vector3(2, 2, 2);
			LeanTween.scale(btn_hat.transform.GetChild(1).gameObject, new Vector3(1, 1, 1), 0.12f).setEaseOutQuint();
		}
		if (sound)
		{
			playSFX(0);
		}
	}

	/// <summary>
	/// The hat button rests at 0.75 and grows to 0.83 while hovered.
	/// </summary>
	public void hoverHat(bool hover_on)
	{
		if (hover_on)
		{
			//HOVER ON
			playSFX(3);
			LeanTween.scale(btn_hat, new Vector3(0.83f, 0.83f, 1), 0.12f).setEaseOutQuart();
		}
		else
		{
			//HOVER OFF
			LeanTween.scale(btn_hat, new Vector3(0.75f, 0.75f, 1), 0.12f).setEaseOutQuart();
		}
	}

	/// <summary>
	/// Flips chosen_hat between 0 and 1; any nonzero value becomes 0.
	/// </summary>
	public void clickHat()
	{
		//its on
		if (GlobalVariables.chosen_hat == 0)
		{
			GlobalVariables.chosen_hat = 1;
		}
		else
		{
			GlobalVariables.chosen_hat = 0;
		}
		quickFlash();
		selectHat(GlobalVariables.chosen_hat, true);
	}

	/// <summary>
	/// Restarts a small grow from 0.95 and shows child 1 while hovered. Only locked sets restyle
	/// child 3, making it brighter at 0.55 scale when hovered and dimmer at 0.45 otherwise; for
	/// unlocked sets, initializeLocks already deactivated child 3.
	/// </summary>
	void showSoundHover(int soundindex, bool selected)
	{
		if (selected)
		{
			playSFX(3);
		}

		GameObject soundbtn = allsoundsets[soundindex];
		soundbtn.transform.localScale = new Vector3(0.95f, 0.95f, 1);
		LeanTween.scale(soundbtn, new Vector3(1, 1, 1), 0.09f).setEaseOutQuad();
		soundbtn.transform.GetChild(1).gameObject.SetActive(selected);

		if (!unlockedsoundsets[soundindex])
		{
			GameObject soundicon = soundbtn.transform.GetChild(3).gameObject;
			Image soundiconimg = soundicon.GetComponent<Image>();
			if (selected)
			{
				soundiconimg.color = new Color(1, 1, 1, 1.0f);
				soundicon.transform.localScale = new Vector3(0.55f, 0.55f, 1);
			}
			else
			{
				soundiconimg.color = new Color(1, 1, 1, 0.5f);
				soundicon.transform.localScale = new Vector3(0.45f, 0.45f, 1);
			}
		}
	}

	/// <summary>
	/// Children 0 and 2 are shown only for the selected set, but the two inner bars of child 0 are
	/// re-animated for every set. Existing tweens are cancelled and scales reset first, so repeated
	/// calls do not stack ping-pong loops. The bars then move in opposite phase, one from 1.2
	/// toward 0.1 and the other from 0.1 toward 1.2.
	/// </summary>
	void selectSound(int soundindex, bool selected)
	{

		GameObject soundbtn = allsoundsets[soundindex];
		soundbtn.transform.GetChild(2).gameObject.SetActive(selected);
		soundbtn.transform.GetChild(0).gameObject.SetActive(selected);

		LeanTween.cancel(soundbtn.transform.GetChild(0).GetChild(0).gameObject);
		LeanTween.cancel(soundbtn.transform.GetChild(0).GetChild(1).gameObject);

		soundbtn.transform.GetChild(0).GetChild(0).transform.localScale = new Vector3(1, 1.2f, 1);
		soundbtn.transform.GetChild(0).GetChild(1).transform.localScale = new Vector3(-1, 0.1f, 1);

		LeanTween.scaleY(soundbtn.transform.GetChild(0).GetChild(0).gameObject, 0.1f, 0.15f).setEaseInOutQuad().setLoopPingPong();
		LeanTween.scaleY(soundbtn.transform.GetChild(0).GetChild(1).gameObject, 1.2f, 0.15f).setEaseInOutQuad().setLoopPingPong();

	}

	/// <summary>
	/// clicktimer stops changing once it reaches zero or just below.
	/// </summary>
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			clickBack();
		}

		if (clicktimer > 0)
		{
			clicktimer -= Time.deltaTime;
		}
	}

	/// <summary>
	/// Child 6 is turned off first and re-enabled only when selected. Unselected buttons fade child
	/// 3 to 15% opacity, selected ones pop from a 1.15 by 2 stretch back to normal, and children 4
	/// and 0 follow the selected flag.
	/// </summary>
	void selectTrombone(int btnindex, bool selected, bool playsound)
	{
		if (playsound)
		{
			playSFX(0);
		}

		GameObject btn = alltrombones[btnindex];
		GameObject selectthing = btn.transform.GetChild(4).gameObject;
		GameObject flagthing = btn.transform.GetChild(0).gameObject;
		CanvasGroup btncanvas = btn.transform.GetChild(3).gameObject.transform.GetComponent<CanvasGroup>();
		btn.transform.GetChild(6).gameObject.SetActive(false); //hover

		if (selected)
		{
			btn.transform.GetChild(6).gameObject.SetActive(true); //hover
			btncanvas.alpha = 1.0f;
			btn.transform.localScale = new Vector3(1.15f, 2.0f, 1);
			LeanTween.scale(btn, new Vector3(1, 1, 1), 0.13f).setEaseOutQuart();
		}
		else
		{
			btncanvas.alpha = 0.15f;
		}

		selectthing.SetActive(selected);
		flagthing.SetActive(selected);
	}

	/// <summary>
	/// The loop reduces to selectedtrombone[btnindex]; when that is true the icons are left as they
	/// are, so the selected button keeps its hover look. Trombone 0 has no child 5 to restyle, so
	/// iconicon stays null there. The hover sound plays whenever show is true, even on the selected
	/// button.
	/// </summary>
	void showTrombHover(int btnindex, bool show)
	{
		if (show)
		{
			playSFX(3);
		}

		bool alreadyselected = false;
		for (int i = 0; i < 8; i++)
		{
			if (selectedtrombone[i] && btnindex == i)
			{
				alreadyselected = true;
			}
		}

		GameObject btn = alltrombones[btnindex];
		GameObject icon = btn.transform.GetChild(1).gameObject;

		GameObject iconicon = null;
		Image iconiconimg = null;
		if (btnindex > 0)
		{
			iconicon = btn.transform.GetChild(5).gameObject;
			iconiconimg = iconicon.GetComponent<Image>();
		}

		if (!alreadyselected)
		{
			icon.SetActive(show);

			if (show)
			{
				icon.transform.localScale = new Vector3(0.92f, 0.92f, 0.92f);
				LeanTween.scale(icon, new Vector3(1, 1, 1), 0.15f).setEaseOutQuart();
				// Unity objects convert to bool, which is false for null, so this skips button 0.
				if (iconicon)
				{
					iconiconimg.color = new Color(1, 1, 1, 1.0f);
					iconicon.transform.localScale = new Vector3(0.55f, 0.55f, 1);
				}

			}
			else
			{
				if (iconicon)
				{
					iconiconimg.color = new Color(1, 1, 1, 0.5f);
					iconicon.transform.localScale = new Vector3(0.45f, 0.45f, 1);
				}
			}
		}
	}

	/// <summary>
	/// The check child always restarts from 0.01 scale, then grows to full size and fades in when
	/// selected, or stays tiny and fades out when not. Child 4 is hidden first and shown again only
	/// for the selected portrait.
	/// </summary>
	void selectCharacter(int btnindex, bool selected)
	{

		GameObject btn = allcharacterportraits[btnindex];
		CanvasGroup pic = btn.transform.GetChild(0).gameObject.GetComponent<CanvasGroup>();
		GameObject check = btn.transform.GetChild(2).gameObject;
		CanvasGroup checkc = check.GetComponent<CanvasGroup>();
		btn.transform.GetChild(4).gameObject.SetActive(false); //THE HOVER

		float finalCheckAlpha = 1.0f;
		Vector3 finalCheckScale = new Vector3(1, 1, 1);
		if (!selected)
		{
			pic.alpha = 0.14f;
			finalCheckScale = new Vector3(0.01f, 0.01f, 0.01f);
			finalCheckAlpha = 0;
		}

		if (selected)
		{
			pic.alpha = 1.0f;
			btn.transform.GetChild(4).gameObject.SetActive(true); //THE HOVER
			btn.transform.localScale = new Vector3(1, 1.35f, 1);
			LeanTween.scale(btn, new Vector3(1, 1, 1), 0.13f).setEaseOutQuart();
		}

		LeanTween.alphaCanvas(checkc, finalCheckAlpha, 0.2f).setEaseOutQuint();

		check.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		LeanTween.scale(check, finalCheckScale, 0.15f).setEaseOutQuint();
	}

	/// <summary>
	/// Only portraits 2 and 3 have the extra child 3, which enlarges while a locked portrait is
	/// hovered. Hover-out hides the icon unless the portrait is selected. clickChr clears
	/// selectedportrait before calling this with false, so unselected portraits do lose their icon.
	/// </summary>
	void showHover(int btnindex, bool show)
	{
		if (show)
		{
			playSFX(3);
		}

		GameObject btn = allcharacterportraits[btnindex];
		GameObject icon = btn.transform.GetChild(1).gameObject;
		CanvasGroup iconCanvas = icon.GetComponent<CanvasGroup>();
		GameObject iconicon = null;
		if (btnindex > 1)
		{
			iconicon = btn.transform.GetChild(3).gameObject;
		}

		if (show)
		{
			iconCanvas.alpha = 1.0f;
			icon.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			LeanTween.scale(icon, new Vector3(1, 1, 1), 0.1f).setEaseOutQuint();
			if (!unlockedchars[btnindex] && iconicon)
			{
				iconicon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			}
		}
		else
		{
			bool shouldhide = true;
			if (selectedportrait[btnindex])
			{
				shouldhide = false;
			}

			if (shouldhide)
			{
				iconCanvas.alpha = 0f;
				if (iconicon)
				{
					iconicon.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
				}
			}
		}
	}

	public void clickChr0()
	{
		clickChr(0);
	}

	public void clickChr1()
	{
		clickChr(1);
	}

	public void clickChr2()
	{
		clickChr(2);
	}

	public void clickChr3()
	{
		clickChr(3);
	}

	public void clickChr4()
	{
		clickChr(4);
	}

	public void clickColor0()
	{
		clickColor(0);
	}

	public void clickColor1()
	{
		clickColor(1);
	}

	public void clickColor2()
	{
		clickColor(2);
	}

	public void clickColor3()
	{
		clickColor(3);
	}

	public void clickColor4()
	{
		clickColor(4);
	}

	public void clickColor5()
	{
		clickColor(5);
	}

	public void clickColor6()
	{
		clickColor(6);
	}

	public void clickColor7()
	{
		clickColor(7);
	}

	public void clickTmb0()
	{
		clickTmb(0);
	}

	public void clickTmb1()
	{
		clickTmb(1);
	}

	public void clickTmb2()
	{
		clickTmb(2);
	}

	public void clickTmb3()
	{
		clickTmb(3);
	}

	public void clickTmb4()
	{
		clickTmb(4);
	}

	public void clickTmb5()
	{
		clickTmb(5);
	}

	public void clickTmb6()
	{
		clickTmb(6);
	}

	public void clickTmb7()
	{
		clickTmb(7);
	}

	public void clickSfx0()
	{
		clickSFX(0);
	}

	public void clickSfx1()
	{
		clickSFX(1);
	}

	public void clickSfx2()
	{
		clickSFX(2);
	}

	public void clickSfx3()
	{
		clickSFX(3);
	}

	public void clickSfx4()
	{
		clickSFX(4);
	}

	public void clickSfx5()
	{
		clickSFX(5);
	}

	public void hoverOverChr0()
	{
		hoverOverChr(0);
	}

	public void hoverOverChr1()
	{
		hoverOverChr(1);
	}

	public void hoverOverChr2()
	{
		hoverOverChr(2);
	}

	public void hoverOverChr3()
	{
		hoverOverChr(3);
	}

	public void hoverOverChr4()
	{
		hoverOverChr(4);
	}

	public void hoverOutChr0()
	{
		hoverOutChr(0);
	}

	public void hoverOutChr1()
	{
		hoverOutChr(1);
	}

	public void hoverOutChr2()
	{
		hoverOutChr(2);
	}

	public void hoverOutChr3()
	{
		hoverOutChr(3);
	}

	public void hoverOutChr4()
	{
		hoverOutChr(4);
	}

	public void hoverOverTmb0()
	{
		hoverOverTmb(0);
	}

	public void hoverOverTmb1()
	{
		hoverOverTmb(1);
	}

	public void hoverOverTmb2()
	{
		hoverOverTmb(2);
	}

	public void hoverOverTmb3()
	{
		hoverOverTmb(3);
	}

	public void hoverOverTmb4()
	{
		hoverOverTmb(4);
	}

	public void hoverOverTmb5()
	{
		hoverOverTmb(5);
	}

	public void hoverOverTmb6()
	{
		hoverOverTmb(6);
	}

	public void hoverOverTmb7()
	{
		hoverOverTmb(7);
	}

	public void hoverOutTmb0()
	{
		hoverOutTmb(0);
	}

	public void hoverOutTmb1()
	{
		hoverOutTmb(1);
	}

	public void hoverOutTmb2()
	{
		hoverOutTmb(2);
	}

	public void hoverOutTmb3()
	{
		hoverOutTmb(3);
	}

	public void hoverOutTmb4()
	{
		hoverOutTmb(4);
	}

	public void hoverOutTmb5()
	{
		hoverOutTmb(5);
	}

	public void hoverOutTmb6()
	{
		hoverOutTmb(6);
	}

	public void hoverOutTmb7()
	{
		hoverOutTmb(7);
	}

	public void hoverOverColor0()
	{
		hoverOverColor(0);
	}

	public void hoverOverColor1()
	{
		hoverOverColor(1);
	}

	public void hoverOverColor2()
	{
		hoverOverColor(2);
	}

	public void hoverOverColor3()
	{
		hoverOverColor(3);
	}

	public void hoverOverColor4()
	{
		hoverOverColor(4);
	}

	public void hoverOverColor5()
	{
		hoverOverColor(5);
	}

	public void hoverOverColor6()
	{
		hoverOverColor(6);
	}

	public void hoverOverColor7()
	{
		hoverOverColor(7);
	}

	public void hoverOutColor0()
	{
		hoverOutColor(0);
	}

	public void hoverOutColor1()
	{
		hoverOutColor(1);
	}

	public void hoverOutColor2()
	{
		hoverOutColor(2);
	}

	public void hoverOutColor3()
	{
		hoverOutColor(3);
	}

	public void hoverOutColor4()
	{
		hoverOutColor(4);
	}

	public void hoverOutColor5()
	{
		hoverOutColor(5);
	}

	public void hoverOutColor6()
	{
		hoverOutColor(6);
	}

	public void hoverOutColor7()
	{
		hoverOutColor(7);
	}

	public void hoverOverSound0()
	{
		hoverOverSound(0);
	}

	public void hoverOverSound1()
	{
		hoverOverSound(1);
	}

	public void hoverOverSound2()
	{
		hoverOverSound(2);
	}

	public void hoverOverSound3()
	{
		hoverOverSound(3);
	}

	public void hoverOverSound4()
	{
		hoverOverSound(4);
	}

	public void hoverOverSound5()
	{
		hoverOverSound(5);
	}

	public void hoverOutSound0()
	{
		hoverOutSound(0);
	}

	public void hoverOutSound1()
	{
		hoverOutSound(1);
	}

	public void hoverOutSound2()
	{
		hoverOutSound(2);
	}

	public void hoverOutSound3()
	{
		hoverOutSound(3);
	}

	public void hoverOutSound4()
	{
		hoverOutSound(4);
	}

	public void hoverOutSound5()
	{
		hoverOutSound(5);
	}

	public void hoverOverVibe1()
	{
		hoverVibe(true, 0);
	}
	public void hoverOutVibe1()
	{
		hoverVibe(false, 0);
	}
	public void clickVibe1()
	{
		selectVibe(0, true);
	}

	public void hoverOverVibe2()
	{
		hoverVibe(true, 1);
	}
	public void hoverOutVibe2()
	{
		hoverVibe(false, 1);
	}
	public void clickVibe2()
	{
		selectVibe(1, true);
	}


	/// <summary>
	/// Selected sets ignore hover, so their selected look is not overwritten.
	/// </summary>
	void hoverOverSound(int whichsound)
	{
		if (selectedsoundset[whichsound] == false)
		{
			showSoundHover(whichsound, true);
		}
	}

	void hoverOutSound(int whichsound)
	{
		if (selectedsoundset[whichsound] == false)
		{
			showSoundHover(whichsound, false);
		}
	}

	/// <summary>
	/// The chosen vibe ignores hover. Others get a half-opaque tint and a short shrink from 1.1,
	/// with any running tween cancelled first.
	/// </summary>
	void hoverVibe(bool over, int ind)
	{
		if (over)
		{
			if (ind != GlobalVariables.chosen_vibe)
			{
				playSFX(3);
				allvibes[ind].transform.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
				allvibes[ind].transform.localScale = new Vector3(1.1f, 1.1f, 1);
				LeanTween.cancel(allvibes[ind]);
				LeanTween.scale(allvibes[ind], new Vector3(1, 1, 1), 0.12f).setEaseOutQuart();

			}
		}
		else
		{
			if (ind != GlobalVariables.chosen_vibe)
			{
				allvibes[ind].transform.GetComponent<Image>().color = new Color(1, 1, 1, 0.0f);
			}
		}
	}

	/// <summary>
	/// Written for exactly two vibes: the other index is 1 when ind is 0 and 0 otherwise. It writes
	/// both the single value and the first multiplayer slot, then restyles the pair. For ind 1,
	/// button 1 gets the pink tint, child 0 and a white label, while button 0 is cleared and its
	/// label drops to 75%.
	/// </summary>
	void selectVibe(int ind, bool makesound)
	{
		if (makesound)
		{
			playSFX(0);
			quickFlash();
		}

		GlobalVariables.chosen_vibe = ind;
		GlobalVariables.chosen_vibe_mp[0] = ind;

		int unselect_ind = 0;
		if (ind == 0)
		{
			unselect_ind = 1;
		}

		GameObject selectedbtn = allvibes[ind];
		selectedbtn.transform.GetComponent<Image>().color = new Color(0.95f, 0.2f, 0.33f, 1); //hot pink
		selectedbtn.transform.GetChild(0).gameObject.SetActive(true);
		selectedbtn.transform.GetChild(1).GetComponent<Text>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		selectedbtn.transform.localScale = new Vector3(1, 1.5f, 1);
		LeanTween.cancel(selectedbtn);
		LeanTween.scaleY(selectedbtn, 1, 0.15f).setEaseOutQuart();

		GameObject unselectedbtn = allvibes[unselect_ind];
		unselectedbtn.transform.GetComponent<Image>().color = new Color(1, 1, 1, 0.0f);
		unselectedbtn.transform.GetChild(0).gameObject.SetActive(false);
		unselectedbtn.transform.GetChild(1).GetComponent<Text>().color = new Color(1.0f, 1.0f, 1.0f, 0.75f);
	}


	/// <summary>
	/// Saves the swatch index directly as chosen_character. If the swatch's portrait was not
	/// already selected, clickChr selects it and saves the same value again; for example, swatch 6
	/// sets selectedcolor2 to 2 and clickChr(1) saves 1 + 2 + 3 = 6. newchar is then cleared, so
	/// the extra portrait squash below is skipped.
	/// </summary>
	void clickColor(int colorindex)
	{
		saveCharacterChoice(colorindex);

		GameObject charportrait = allcharacterportraits[0];
		quickFlash();
		bool newchar = true;
		if (colorindex < 4)
		{
			selectedcolor1 = colorindex;
			if (!selectedportrait[0])
			{
				showHover(0, true);
				newchar = false;
				clickChr(0);
			}

			//unselect color swatches above
			for (int i = 0; i < 4; i++)
			{
				if (i == colorindex)
				{
					selectColor(i, true);
				}
				else
				{
					selectColor(i, false);
				}
			}
		}
		else if (colorindex > 3)
		{
			selectedcolor2 = colorindex - 4;
			if (!selectedportrait[1])
			{
				showHover(1, true);
				newchar = false;
				clickChr(1);
			}
			charportrait = allcharacterportraits[1];

			//unselect color swatches above
			for (int i = 4; i < 8; i++)
			{
				if (i == colorindex)
				{
					selectColor(i, true);
				}
				else
				{
					selectColor(i, false);
				}
			}
		}

		playSFX(0);

		if (newchar)
		{
			charportrait.transform.localScale = new Vector3(1.0f, 1.05f, 1.0f);
			LeanTween.scale(charportrait, new Vector3(1.0f, 1.0f, 1.0f), 0.13f).setEaseOutQuart();
		}

	}

	/// <summary>
	/// Keeps the single-player value and the first multiplayer slot equal.
	/// </summary>
	void saveCharacterChoice(int charchoice)
	{
		GlobalVariables.chosen_character = charchoice;
		GlobalVariables.chosen_characters_mp[0] = charchoice;
		logMessage("SAVED CHARACTER: " + GlobalVariables.chosen_character);
	}

	void hoverOverColor(int colorindex)
	{
		playSFX(3);
		allcolors[colorindex].transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
	}

	void hoverOutColor(int colorindex)
	{
		allcolors[colorindex].transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
	}

	/// <summary>
	/// Swatches 0-3 drive portrait 0 and swatches 4-7 drive portrait 1, with whichchar as the
	/// variant within that portrait. When shown, the name at the swatch index goes into child 4 and
	/// its shadow, and only variant whichchar of the portrait picture is active, bouncing in from
	/// 0.8. Hiding only clears the swatch checkmark.
	/// </summary>
	void selectColor(int colorindex, bool show)
	{
		allcolors[colorindex].transform.GetChild(0).gameObject.SetActive(show);

		int whichchar = colorindex;

		GameObject charportrait = allcharacterportraits[0];
		if (colorindex > 3)
		{
			whichchar -= 4;
			charportrait = allcharacterportraits[1];
		}

		if (show)
		{
			string thecardname = charnames[colorindex];
			GameObject nametxt = charportrait.transform.GetChild(4).gameObject;
			Text nametext = nametxt.GetComponent<Text>();
			Text ashadow = nametxt.transform.GetChild(0).GetComponent<Text>();

			nametext.text = charnames[colorindex];
			ashadow.text = charnames[colorindex];
		}

		if (show)
		{
			for (int i = 0; i < 4; i++)
			{
				if (i == whichchar)
				{
					charportrait.transform.GetChild(0).transform.GetChild(i).gameObject.SetActive(true);
					charportrait.transform.GetChild(0).transform.GetChild(i).gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
					LeanTween.scale(charportrait.transform.GetChild(0).transform.GetChild(i).gameObject, new Vector3(1, 1, 1), 0.25f).setEaseOutBounce();
				}
				else
				{
					charportrait.transform.GetChild(0).transform.GetChild(i).gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// A locked trombone triggers the locked feedback and changes nothing. An unlocked one becomes
	/// the only selected entry, is saved to both global slots and gets both selection and hover
	/// styling, while all others are unselected.
	/// </summary>
	void clickTmb(int tmbnum)
	{
		bool clickgood = false;

		if (unlockedtrombones[tmbnum])
		{
			clickgood = true;
			playSFX(0);
		}
		else
		{
			clickedLockedThing();
		}

		if (clickgood)
		{
			//unselect everything else
			quickFlash();
			for (int i = 0; i < 8; i++)
			{
				if (tmbnum == i)
				{
					logMessage("CLICKED TROMBONE " + i);
					GlobalVariables.chosen_trombone = i;
					GlobalVariables.chosen_trombone_mp[0] = i;
					selectedtrombone[i] = true;
					selectTrombone(i, true, true);
					showTrombHover(i, true);
				}
				else
				{
					selectedtrombone[i] = false;
					selectTrombone(i, false, false);
					showTrombHover(i, false);
				}
			}
		}

	}

	/// <summary>
	/// Follows the same flow as clickTmb for sound sets, except that the click sound plays before
	/// the loop.
	/// </summary>
	void clickSFX(int tmbnum)
	{
		bool clickgood = false;

		if (unlockedsoundsets[tmbnum])
		{
			clickgood = true;
		}
		else
		{
			clickedLockedThing();
		}

		if (clickgood)
		{
			//unselect everything else
			quickFlash();
			playSFX(0);
			for (int i = 0; i < allsoundsets.Length; i++)
			{
				if (tmbnum == i)
				{
					logMessage("CLICKED SOUND_SET " + i);
					GlobalVariables.chosen_soundset = i;
					GlobalVariables.chosen_soundset_mp[0] = i;
					selectedsoundset[i] = true;
					selectSound(i, true);
					showSoundHover(i, true);
				}
				else
				{
					selectedsoundset[i] = false;
					selectSound(i, false);
					showSoundHover(i, false);
				}
			}
		}

	}

	void hoverOverTmb(int tmbnum)
	{
		showTrombHover(tmbnum, true);
	}

	void hoverOutTmb(int tmbnum)
	{
		showTrombHover(tmbnum, false);
	}

	/// <summary>
	/// Rebuilds chosen_character from the portrait and its variant offset: portrait 0 gives
	/// selectedcolor1, portrait 1 gives selectedcolor2 + 4, and portraits 2 and 3 give 8 and 9,
	/// matching how Start decodes it. The name clip uses the same index for portraits 0 and 1;
	/// portraits 2 and 3 do not play it.
	/// </summary>
	void clickChr(int charnum)
	{
		bool clickgood = false;

		if (unlockedchars[charnum])
		{
			clickgood = true;
		}
		else
		{
			clickedLockedThing();
		}

		if (clickgood)
		{
			//unselect everything else
			quickFlash();
			for (int i = 0; i < 4; i++)
			{
				if (charnum == i)
				{
					if (charnum == 0)
					{
						sfx_charnames.clip = allcharnames[i + selectedcolor1];
						saveCharacterChoice(i + selectedcolor1);
					}
					else if (charnum == 1)
					{
						sfx_charnames.clip = allcharnames[i + selectedcolor2 + 3];
						saveCharacterChoice(i + selectedcolor2 + 3);
					}
					else
					{
						saveCharacterChoice(i + 6);
					}

					if (charnum == 0 || charnum == 1)
					{
						sfx_charnames.Play();
					}

					playSFX(0);
					selectedportrait[i] = true;
					selectCharacter(i, true);
					showHover(i, true);
				}
				else
				{
					selectedportrait[i] = false;
					selectCharacter(i, false);
					showHover(i, false);
				}
			}
		}
	}

	void hoverOverChr(int charnum)
	{
		showHover(charnum, true);
	}

	void hoverOutChr(int charnum)
	{
		showHover(charnum, false);
	}

	/// <summary>
	/// Gives a strong shake, then a red overlay at 35% that fades out over 0.1 s. Cancelling first
	/// lets rapid clicks restart the fade. Sound 4 is the cue for a locked item.
	/// </summary>
	void clickedLockedThing()
	{
		screenShake(1.1f);
		lockedred.alpha = 0.35f;
		LeanTween.cancel(lockedred.gameObject);
		LeanTween.alphaCanvas(lockedred, 0f, 0.1f);
		playSFX(4);
	}
}
