/*
 * Runs the card collection scene. It builds a 50-card grid from the save, opens a zoomed view of a
 * clicked card, and handles buying sacks of four random cards, turning copies into turds, building
 * cards with turds, making cards gold and the candle-summoned demon trade. An integer screenstate
 * gates every click handler and Update: 1 is browsing, 2 is the zoomed card, 4 lets opened cards
 * be flipped, 5 lets the sack be clicked, and 99 and 999 mark animations. Most multi-step flows
 * are chained through LeanTween callbacks and Invoke calls that name private methods by string, so
 * those method names must keep matching the strings. Card counts and currencies reach the save
 * through tryToSaveCollection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.EventSystems;

/// <summary>
/// Holds all scene state in Inspector-wired or Start-fetched fields. Start must run before any
/// click handler, because the audio arrays, opening-card scripts, grid arrays and large-card
/// children are only filled there.
/// </summary>
public class CardSceneController : MonoBehaviour {
	/// <summary>
	/// When true, Awake loads save slot 1 and the settings before Start reads
	/// GlobalVariables.localsave.
	/// </summary>
	public bool dev_mode = false; //set this to true for easier testing in the editor.

	/// <summary>
	/// Besides the listed values, 4 lets opened cards be flipped, 5 lets the sack be clicked, and
	/// 999 blocks both while cards fly in or the sack fades in. Update only does per-frame work in
	/// 1, 2 and 99.
	/// </summary>
	public int screenstate = 1; // 1: browsing card collection. 2: large card view. 99: transition ongoing.
	/// <summary>
	/// Set once by clickBack, so repeated Escape presses or clicks cannot queue more than one
	/// home-scene load.
	/// </summary>
	private bool clicked_back = false;

	//Card selection:
	private float maxmousepos = 0.5f; //max mouse pos on screen clamped to 0.5 - absolute maximum.
	/// <summary>
	/// Index 0–49 of the card shown in the large view. clickCard sets it, and the turd, build, gold
	/// and secret-knock actions read it after later confirmation clicks.
	/// </summary>
	public int zoomedcard = 1;

	//SFX
	private AudioSource[] bagsfx = new AudioSource[9];
	/// <summary>
	/// Index 0 plays on a candle click that does not summon and index 1 when the demon appears.
	/// Start replaces this array.
	/// </summary>
	private AudioSource[] candlesfx = new AudioSource[2];
	/// <summary>
	/// Start replaces this array with the AudioSource components on sfxobj's third child, so the
	/// component order on that object must match the index list.
	/// </summary>
	public AudioSource[] sfx_buttons = new AudioSource[7]; //0 is menu button, 1 is retreat, 2 is forward, 3 is build card, 4 is destroy card, 5 is purchase cards, 6 is gold flip end.
	/// <summary>
	/// One of these two is picked at roughly even odds, with a random pitch, whenever a secret card
	/// shakes in the grid.
	/// </summary>
	private AudioSource[] sfx_shakecard = new AudioSource[2];

	//---
	public MuteBtn mutescript;

	[SerializeField] EventSystem event_system;

	public ChestOpening unlockwindowscript;
	public GameObject fadeoutpanel;
	public SaveIconAnimator saveanim;

	public GameObject sfxobj;
	/// <summary>
	/// bgmus1 is the main loop faded by fadeMus track 0. bgmus2 is a second layer that starts
	/// silent and is faded to 0.3 by track 1. bgmus3 is the demon loop started and stopped by track
	/// 2.
	/// </summary>
	private AudioSource bgmus1, bgmus2, bgmus3, sfx_summoning;

	/// <summary>
	/// Loaded from the save. A sack purchase tweens this field down frame by frame, so it only
	/// holds the final amount once that 1.5 second tween ends.
	/// </summary>
	public int currency_toots;
	/// <summary>
	/// addTurds sets the final value at once and only animates the label, while buildCard tweens
	/// the field itself over five seconds.
	/// </summary>
	public int currency_turds;
	public GameObject cardflash;
	public SpriteRenderer cardflashsprite;
	public ParticleSystem turdparts1, turdparts2, turdparts3, turdbuildparts1, turdbuildparts2;
	public SpriteRenderer turdbrownglow;

	public GameObject scenetitle;
	public CanvasGroup currencycanvasgroup;

	public Text tootcounter, turdcounter, num_sacks_afford;

	public GameObject secretbutton;
	/// <summary>
	/// Counts clicks on zoomed card 22 or 45 and is reset by each clickCard. Setting it to 11 after
	/// the tenth click stops any further knocks.
	/// </summary>
	private int secretknocks = 0;

	//confirmation window
	private bool confirmcanvasopen = false;
	public Text confirmwarningtext;
	public GameObject confirmcanvasobj;
	public CanvasGroup confirmcanvasgrp;
	public GameObject confirmpanel;
	public RectTransform confirmok, confirmcancel;

	//Purchase multiple packs window
	private int[] cardstatus = new int[50];

	/// <summary>
	/// Three card indices the demon asks for. After loading, this shares the save's array, so
	/// genDemonAsk and switchDemonAsk write straight into the save data.
	/// </summary>
	public int[] demonask = new int[3];
	/// <summary>
	/// Number of copies removed by the pending turd operation. addTurds multiplies the per-card
	/// payout by it.
	/// </summary>
	private int numcards_turded = 1;

	//secret - unlockable 1 - "mustard card". showing tootvessel level.
	//secret - unlockable 2 - "mozart card". showing lock screen.
	private AudioSource[] secretsfx = new AudioSource[5];

	//confirmation dialog contents
	private string confirmationaction = ""; //turdfinal, buildcard, buypack
	/// <summary>
	/// Index 0 is OK or "Just one", 1 is "All duplicates" and 2 is CANCEL. showConfirmationCanvas
	/// toggles each button through the text's parent object.
	/// </summary>
	public Text[] confirmationbuttons = new Text[2];

	[SerializeField] CanvasGroup multipurchase_btn_plus, multipurchase_btn_minus;
	[SerializeField] GenericButtonSelector[] multipurchase_btnselectors;
	public Text multipurchase_hero_text;
	/// <summary>
	/// showMultiPurchaseCanvas picks one of these at random to start the multi-purchase message.
	/// </summary>
	private string[] multipurchase_exclamations = {"yow!","wow!","amazing!","congrats!","WHOA!","ahh!","holy crap!","incredible!","Huh!"};
	public GameObject purchasemultiplecanvasobj;
	public CanvasGroup purchasemultiplecanvasgrp;
	public GameObject purchasemultiplepanel;
	/// <summary>
	/// Upper bound of the sack counter, capped at 20 by showMultiPurchaseCanvas, and the wrap
	/// target when the minus button goes below 1.
	/// </summary>
	private int multipurchase_maxpacks = 2;
	/// <summary>
	/// Number of sacks paid for and opened in one purchase. The single-sack path in buyPack sets it
	/// to 1.
	/// </summary>
	private int multipurchase_chosenpacks = 1;
	/// <summary>
	/// Counts sacks emptied during the current purchase. showSackCanvas resets it and
	/// moveAwayOpenedCards compares it with multipurchase_chosenpacks.
	/// </summary>
	private int multipurchase_opened_sacks = 0;
	public Text multipurchase_text;
	private Text multipurchase_textshadow;
	/// <summary>
	/// When true, every sack after the first skips the sack-clicking phase, cards flip themselves,
	/// and the bobbing animation is left out.
	/// </summary>
	private bool fast_multipurchase = false;
	/// <summary>
	/// Shown together with the candle button only once the player owns 12 or more cards.
	/// </summary>
	public GameObject btn_fast_multipurchase;

	////Demon Summon Sequence.
	public ParticleSystem demonappearpuff;
	public GameObject demonbutton;
	public Image[] demoncardimages = new Image[3];
	public GameObject demoncanvas;
	public CanvasGroup demoncanvasgroup;
	public GameObject demonbody;
	public GameObject demonsummonbody;
	public PentagramEffect demonsummonscript;
	public DemonDialogue ddiag;
	public GameObject demonbg;
	public GameObject candlespark;
	/// <summary>
	/// Charge built up by candle clicks and drained by one unit per second in Update. The demon
	/// appears when it exceeds num_demon_summon.
	/// </summary>
	public float demonsummon = 0f;
	/// <summary>
	/// Summon threshold, rerolled to a value from 5 to 9 at start and after each summon.
	/// </summary>
	private int num_demon_summon = 0;

	public bool talkedalready = false;

	//card materials!
	public Material[] card_materials = new Material[2]; //0 is standard, 1 is gold

	//grid stuff
	public GameObject gridparent, smallgridcard;
	private GameObject[] allgridcards = new GameObject[50];
	private SpriteRenderer[] allgridsprites = new SpriteRenderer[50];
	private GridCardScript[] allgridcardscripts = new GridCardScript[50];
	public Sprite[] allgridspriterefs = new Sprite[50];
	public Sprite[] alllargespriterefs = new Sprite[50];
	/// <summary>
	/// With 50 cards, 10 per row lays the grid out as 5 rows.
	/// </summary>
	private int cardsperrow = 10;
	/// <summary>
	/// Horizontal and vertical gaps between grid cards in world units. makeCardGrid shrinks them on
	/// 16:10 screens.
	/// </summary>
	private float cardxspacing = 1.2f;
	private float cardyspacing = 1.68f;
	/// <summary>
	/// Seconds until the next secret-card shake in browse mode. Update counts it down and rerolls
	/// it.
	/// </summary>
	private float shakecount = 0f;
	/// <summary>
	/// Phase in radians of the wobble on the large card 36. Update advances it by 50 per second and
	/// wraps it near 2π.
	/// </summary>
	private float cardshake = 0f;

	//particle effects
	public ParticleSystem cardparticles;
	public ParticleSystem cardparticles2;

	public ParticleSystem hotdog_rainbow_particles, goldcard_particles;

	//big central card stuff
	public GameObject largecard;
	public GameObject largecardshine;
	public SpriteRenderer largecardimg;
	public GameObject cardbg1, cardbg2, blackbg;
	private TextMesh largecardnum;
	/// <summary>
	/// Indices of the four cards pulled from the current sack, filled by pickRandomCards.
	/// </summary>
	public int[] boughtcards = new int[4];
	/// <summary>
	/// Face sprites of the four opening cards, in the same order as oscs_all and opcnums.
	/// </summary>
	private SpriteRenderer[] opcsprs = new SpriteRenderer[4];
	public TextMesh[] opcnums = new TextMesh[4];
	private GameObject card_gold_overlay;
	public GameObject card_gold_fgeffect, btn_engoldenate;
	public GameObject largecardcanvasobj;
	public Canvas largecardcanvas;
	public Text popupbtncounter;

	//temp vars
	private int pack_cost = 499;
	/// <summary>
	/// Turds needed to build one copy of a card. Checked in clickGenericBtn and deducted in
	/// buildCard.
	/// </summary>
	private int card_cost = 399;
	/// <summary>
	/// Grid slot index used only while makeCardGrid runs; it rises in step with the loop index.
	/// </summary>
	private int cardcounter = 0;
	public Sprite blankgridsprite, blanklargecardsprite;

	/// <summary>
	/// Flips made in the current sack. clickOpeningCard resets it after the fourth flip.
	/// </summary>
	private int numflippedcards = 0;
	/// <summary>
	/// Column and row of the next card placed by makeCardGrid. These fields are never reset, so the
	/// grid can only be built once.
	/// </summary>
	private int cardxcounter, cardycounter;
	public GameObject openingcardsparent;
	private float opencardsrotatetimer = 0f;
	public GameObject flippybg, flippybgdots;
	public GameObject opencard1, opencard2, opencard3, opencard4;
	public SpriteRenderer opcspr1, opcspr2, opcspr3, opcspr4;
	private CardOpeningScript ocs1, ocs2, ocs3, ocs4;
	/// <summary>
	/// The four opening-card scripts, indexed 0–3 like opcsprs. Filled in Start.
	/// </summary>
	private CardOpeningScript[] oscs_all = new CardOpeningScript[4];

	public GameObject opencardscontinue;
	/// <summary>
	/// Fetched in Start so showContinueButton can fade in the continue button.
	/// </summary>
	private CanvasGroup opencardscontinuecg;

	//main bg particles
	public GameObject bgdots, bgwave, bgredwave;

	//sack stuff
	public ParticleSystem sackp;
	public GameObject sackcanvas, thesack;
	public CanvasGroup sackcg;
	public ParticleSystem coinp, cointp;
	public Text clicksacktext;
	/// <summary>
	/// Clicks on the current sack. Values 0–4 pick the bag sound to play, and the fifth click opens
	/// the sack.
	/// </summary>
	private int sackclickcount = 0;

	/// <summary>
	/// Objects hidden in Start when classroom mode is on.
	/// </summary>
	public GameObject[] educator_mode_hidden_tems;

	public ConfettiMaker confetti;

	/// <summary>
	/// Awake runs before Start, so in dev mode the save slot is loaded before tryToLoadCollection
	/// reads it.
	/// </summary>
	void Awake() {
		if (dev_mode) {
			//only to test in-editor, dont use in builds
			SaverLoader.global_saveindex = 1;
			SaverLoader.loadSavedGame();
			SaverLoader.tryToLoadSettings(false);
		}
	}

	void Start () {
		confetti.setUpConfetti();
		// Random.Range with int arguments excludes the maximum, so the first shake comes after 4
		// to 9 seconds.
		shakecount = Random.Range(4,10); //ready to randomize/animate one card every 4-10 seconds

		//Fade into card scene:
		fadeoutpanel.SetActive(true);
		// The panel starts stretched over the screen and collapses vertically over 0.5 seconds.
		// hideFadePanel then disables it at the same moment.
		fadeoutpanel.transform.localScale = new Vector3(2f,2f,1f);
		LeanTween.scaleY(fadeoutpanel,0.001f,0.5f).setEaseInQuart();
		Invoke("hideFadePanel",0.5f);

		//bg particle pans
		LeanTween.moveLocalY(bgdots,-352,0.5f).setEaseLinear().setLoopClamp();
		// These background tweens loop indefinitely, clamped back to their start each cycle, until
		// the scene changes and cancelAll runs.
		LeanTween.moveLocalY(bgwave,6f,2f).setEaseLinear().setLoopClamp();
		LeanTween.moveLocal(bgredwave, new Vector3(377f, 218f, 0), 4f).setEaseLinear().setLoopClamp();

		flippybgdots.SetActive(false);
		opencardscontinue.SetActive(false);

		//pulse title.
		LeanTween.scale(scenetitle,new Vector3(1.03f,1.03f,1f),1f).setEaseInBounce().setLoopPingPong();
		// The int Random.Range(1,6) yields 1–5, so the first summon threshold is 5 to 9.
		num_demon_summon = 4+Mathf.FloorToInt(Random.Range(1,6));

		openingcardsparent.SetActive(true); //must be enabled first before startWindowFlip who wants to access children!

		//Set up dem sfx
		if (GlobalVariables.classroom_mode) {
			foreach (GameObject item in educator_mode_hidden_tems) {
				item.SetActive(false);
			}
		}


		// sfxobj's children are read by position: 0 bag sounds, 1 music, 2 buttons, 3 summoning, 4
		// candle, 5 secret knocks, 6 card shakes. Reordering them changes which sound each index
		// plays.
		bagsfx = sfxobj.transform.GetChild(0).gameObject.GetComponents<AudioSource>();
		sfx_buttons = sfxobj.transform.GetChild(2).gameObject.GetComponents<AudioSource>();
		AudioSource[] musicsources = sfxobj.transform.GetChild(1).gameObject.GetComponents<AudioSource>();
		bgmus1 = musicsources[0];
		bgmus2 = musicsources[1];
		bgmus3 = musicsources[2]; //demon music.
		mutescript.musicsources = new AudioSource[] {bgmus1,bgmus2}; //tells the mute script what music to turn on and off.
		musicsources = null;

		if (GlobalVariables.menu_music) {
			bgmus1.Play();
			bgmus2.Play();
		}
		// bgmus2 starts in sync with bgmus1 but silent, so fadeMus(1,true) can raise it without
		// restarting the loop.
		bgmus2.volume = 0f;

		sfx_shakecard = sfxobj.transform.GetChild(6).gameObject.GetComponents<AudioSource>();
		sfx_summoning = sfxobj.transform.GetChild(3).GetComponent<AudioSource>();
		candlesfx = sfxobj.transform.GetChild(4).GetComponents<AudioSource>();
		secretsfx = sfxobj.transform.GetChild(5).GetComponents<AudioSource>();

		//Set up openable card scripts
		ocs1 = opencard1.GetComponent<CardOpeningScript>();
		ocs2 = opencard2.GetComponent<CardOpeningScript>();
		ocs3 = opencard3.GetComponent<CardOpeningScript>();
		ocs4 = opencard4.GetComponent<CardOpeningScript>();
		// Kept in the same 0–3 order as opcsprs and opcnums, so one index addresses all three
		// arrays for a given card.
		oscs_all = new CardOpeningScript[] {ocs1,ocs2,ocs3,ocs4};

		opcsprs[0] = opcspr1;
		opcsprs[1] = opcspr2;
		opcsprs[2] = opcspr3;
		opcsprs[3] = opcspr4;

		//setup large card stuff.
		largecardnum = largecard.transform.GetChild(3).GetComponent<TextMesh>();
		// Large card children are read by position: child 2 is the gold overlay and child 3 is the
		// number text.
		card_gold_overlay = largecard.transform.GetChild(2).gameObject;

		multipurchase_textshadow = multipurchase_text.gameObject.transform.GetChild(0).GetComponent<Text>();

		opencardscontinuecg = opencardscontinue.transform.GetComponent<CanvasGroup>();

		//pre animate the sack
		sackcanvas.SetActive(false);

		//clear pin-up cards.
		flippybg.transform.localPosition = new Vector3(0f,-999f,6f);
		// The flip background is parked far below view and faded out until showFlippyCards moves
		// it back.
		LeanTween.alpha(flippybg, 0f, 0.1f).setDelay(0.1f);
		//set openable cards positions & rotations
		opencard1.transform.localPosition = new Vector3(-8.5f,15f,0f);
		// The opening cards wait above the view, turned 180 degrees so their backs face the
		// camera.
		opencard2.transform.localPosition = new Vector3(-4.25f,15f,0f);
		opencard3.transform.localPosition = new Vector3(0f,15f,0f);
		opencard4.transform.localPosition = new Vector3(4.25f,15f,0f);
		opencard1.transform.eulerAngles = new Vector3(-8f,180f,0f);
		opencard2.transform.eulerAngles = new Vector3(-8f,180f,0f);
		opencard3.transform.eulerAngles = new Vector3(-8f,180f,0f);
		opencard4.transform.eulerAngles = new Vector3(-8f,180f,0f);

		largecardshine.SetActive(false);
		largecardimg.color = new Color(1f,1f,1f,0f);
		largecardcanvasobj.SetActive(false);

		confirmcanvasobj.SetActive(false);

		purchasemultiplecanvasobj.SetActive(false);

		//clean up large card animation if not done already
		largecard.transform.localScale = new Vector3(0.0001f,0.0001f,0.0001f);

		//demon body animation
		demonbody.transform.localPosition = new Vector3(15f,-4.35f,10f);
		// A ratio result of 1610 marks 16:10 screens. The demon gets a smaller scale, which
		// popDemonBody also uses.
		if (GlobalVariables.testScreenRatio() == 1610) {
			//16:10 resize
			demonbody.transform.localScale = new Vector3(0.615f,0.615f,1f);
		}
		demoncanvasgroup.alpha = 0f;
		demoncanvas.SetActive(false);

		// This must follow the setup above, because it builds the grid and writes to the counters
		// and buttons prepared there.
		tryToLoadCollection();

		// The flag is cleared and saved before the welcome box opens, so the message shows only on
		// the first visit.
		if (GlobalVariables.localsave.first_time_in_cards) {
			GlobalVariables.localsave.first_time_in_cards = false;
			SaverLoader.updateSavedGame();
			saveanim.animateSave();
			showConfirmationCanvas("Welcome to your collection! Play the main game to earn toots, and then spend them on Tromboner Cards! Can you collect all 50?","",1);
		}
	}


//Timers and click reactions//

	void hideFadePanel() {
		fadeoutpanel.SetActive(false);
	}

	/// <summary>
	/// Works only while browsing. It stops all music, plays the exit sounds, grows the fade panel
	/// over the screen, and loads the home scene one second later.
	/// </summary>
	public void clickBack()
	{
		if(screenstate == 1 && clicked_back == false)
		{
			clicked_back = true;
			LeanTween.moveLocalX(scenetitle,-810f,0.25f).setEaseInQuart();
			bgmus1.Stop();
			bgmus2.Stop();
			bgmus3.Stop();

			sfx_buttons[1].Play();
			sfx_buttons[5].Play();
			fadeoutpanel.SetActive(true);
			fadeoutpanel.transform.localScale = new Vector3(2f, 0.001f, 1f);
			LeanTween.scaleY(fadeoutpanel, 2f, 0.35f).setEaseInQuart();
			Invoke("loadHomeScene", 1);
		}
	}

	/// <summary>
	/// Saves before leaving. Only the names "tootvessel" and "lock" schedule a load; any other
	/// string just fades the screen.
	/// </summary>
	private void goToSecretScene(string scenename) {

		saveanim.animateSave();
		SaverLoader.updateSavedGame();

		bgmus1.Stop();
		bgmus2.Stop();
		bgmus3.Stop();
		fadeoutpanel.SetActive(true);
		fadeoutpanel.transform.localScale = new Vector3(2f, 0.001f, 1f);
		LeanTween.scaleY(fadeoutpanel, 2f, 0.35f).setEaseInQuart();
		// The 4.5 second wait leaves the fade and save animation time to finish before the scene
		// switches.
		if (scenename == "tootvessel") {
			Invoke("loadTurdvessel",4.5f);
		} else if (scenename == "lock") {
			Invoke("loadLockScene",4.5f);
		}
	}

	void loadTurdvessel() {
		GlobalVariables.tootscene = "bass";
		// cancelAll runs before every scene load, so the looping tweens started here do not keep
		// running on destroyed objects.
		LeanTween.cancelAll();
		SceneManager.LoadScene("tootvessel");
	}

	void loadLockScene() {
		LeanTween.cancelAll();
		SceneManager.LoadScene("lock");
	}

	void loadHomeScene()
	{
		LeanTween.cancelAll();
		SceneManager.LoadScene("home");
	}

	void testChest()
	{
		unlockwindowscript.startUnlockAnim();
	}

	//Card Collection functions:
	private void tryToLoadCollection() {
		//read from the local save.
		cardstatus = GlobalVariables.localsave.cardcollectionstatus;
		// The line above shares the save's array rather than copying it, so edits to cardstatus
		// change the save data directly. The currencies are copied ints and only reach the save
		// through tryToSaveCollection.
		currency_toots = GlobalVariables.localsave.currency_toots;
		currency_turds = GlobalVariables.localsave.currency_turds;
		demonask = GlobalVariables.localsave.demonask;

		//check if we have any cards yet
		int cardsowned = 0;
		// Any nonzero status counts, so formerly owned cards at -1 count toward the 12-card
		// threshold as well.
		for (int i = 0; i < 50; i++) {
			if (cardstatus[i] != 0) {
				cardsowned++;
			}
		}

		// At 12 or more counted cards, the candle and fast-purchase buttons appear.
		if (cardsowned >= 12) {
			logMessage("Player has "+cardsowned+" cards (>=12). SHOWING candle button.");
			demonbutton.SetActive(true);
			btn_fast_multipurchase.SetActive(true);
		} else {
			logMessage("Player has "+cardsowned+" cards (<12). Hiding candle button.");
			demonbutton.SetActive(false);
			btn_fast_multipurchase.SetActive(false);
		}

		if (GlobalVariables.classroom_mode == true) {
			demonbutton.SetActive(false); //if in classroom mode, always *hide* the candle button. forget preparing last minute for enemies!
		}

		makeCardGrid();
		setGridSprites();
		setTootsAndTurds();
	}

	/// <summary>
	/// Shuffles the indices 0–49 and takes the first three, so the three asks are always different
	/// cards. The result is written into demonask.
	/// </summary>
	private void genDemonAsk() {
		int[] cardindexes = new int[50];
		for (int i = 0; i < 50; i++) {
			cardindexes[i] = i;
		}
		cardindexes = ShuffleArray(cardindexes);
		for (int i = 0; i < 3; i++) {
			demonask[i] = cardindexes[i];
			logMessage("demon ask "+ (i+1) + ": "+demonask[i]);
		}
	}

	/// <summary>
	/// True only when every asked card has a positive count. For example, counts of 2, 1 and -1
	/// return false.
	/// </summary>
	public bool checkDemonAsk() {
		//check the local save - the demon can only get the card if the player doesnt have it.
		bool demon_will_take_cards = false;
		int one = cardstatus[demonask[0]];
		int two = cardstatus[demonask[1]];
		int three = cardstatus[demonask[2]];
		if (one > 0 && two > 0 && three > 0) {
			demon_will_take_cards = true;
		}
		logMessage("DOES PLAYER HAVE THE 3 DEMON CARDS?: "+demon_will_take_cards);
		return demon_will_take_cards;
	}

	/// <summary>
	/// True only when all 50 cards have a count of at least 1; the first miss stops the scan.
	/// </summary>
	public bool checkDemonAskFinal() {
		bool demon_will_take_cards = true;
		for (int i = 0; i < 50; i++) {
			if (cardstatus[i] < 1) {
				demon_will_take_cards = false;
				break;
			}
		}
		logMessage("DOES PLAYER HAVE ALLLLL 50 CARDS?: "+demon_will_take_cards);
		return demon_will_take_cards;
	}

	/// <summary>
	/// Below six completed sets, takes one copy of each of the three asked cards; from six on,
	/// takes one copy of every card. The grid is then redrawn.
	/// </summary>
	public void giveDemonCards() {
		//begins with a single set, but then increases per completed set (max of 6)
		if (GlobalVariables.localsave.progression_demon_sets < 6) {
			// For example, an asked card at 3 drops to 2 and keeps its status. One at 1 drops to
			// 0, which the checks below turn into -1 and which also clears its gold flag.
			cardstatus[demonask[0]] = cardstatus[demonask[0]] - 1;
			cardstatus[demonask[1]] = cardstatus[demonask[1]] - 1;
			cardstatus[demonask[2]] = cardstatus[demonask[2]] - 1;

			//set status to -1 if 0 after loosing a card.
			if (cardstatus[demonask[0]] == 0) {
				cardstatus[demonask[0]] = -1;
				GlobalVariables.localsave.cardcollectionstatus_gold[demonask[0]] = 0;
			}
			if (cardstatus[demonask[1]] == 0) {
				cardstatus[demonask[1]] = -1;
				GlobalVariables.localsave.cardcollectionstatus_gold[demonask[1]] = 0;
			}
			if (cardstatus[demonask[2]] == 0) {
				cardstatus[demonask[2]] = -1;
				GlobalVariables.localsave.cardcollectionstatus_gold[demonask[2]] = 0;
			}
		} else {
			// Each card loses one copy. A card held once becomes -1 and loses its gold flag, while
			// a card held four times drops to 3.
			for (int i = 0; i < 50; i++) {
				cardstatus[i] = cardstatus[i] - 1;
				//set status to -1 if 0 after loosing a card.
				if (cardstatus[i] == 0) {
					cardstatus[i] = -1;
					GlobalVariables.localsave.cardcollectionstatus_gold[i] = 0;
				}
			}

		}
		setGridSprites();
	}

	/// <summary>
	/// Collects every index except the three current asks, shuffles them, and takes three, so the
	/// new asks never repeat an old one. The 47 slots fit when the old asks are three different
	/// cards.
	/// </summary>
	public void switchDemonAsk() {
		int[] cardindexes = new int[47];
		int counter = 0;
		for (int i = 0; i < 50; i++) {
			if (i != demonask[0] && i != demonask[1] && i != demonask[2]) {
				cardindexes[counter] = i;
				counter++;
			}
		}
		cardindexes = ShuffleArray(cardindexes);
		for (int i = 0; i < 3; i++) {
			demonask[i] = cardindexes[i];
			logMessage("*NEW* demon ask "+ (i+1) + ": "+demonask[i]);
		}
		// The demon images update at once, the save is written, and the grid refreshes two seconds
		// later.
		setDemonCardImages();
		tryToSaveCollection();
		Invoke("setGridSprites",2f);
	}

	/// <summary>
	/// Integer division already floors, so 1,200 toots with a 499 cost gives 2 sacks. The "n0"
	/// format adds group separators to the counters.
	/// </summary>
	public void setTootsAndTurds() {
		int numsacks = Mathf.FloorToInt(currency_toots/pack_cost);
		if (numsacks == 0) {
			num_sacks_afford.text = "(You can't afford any sacks!)";
		} else if (numsacks == 1) {
			num_sacks_afford.text = "(You can afford one sack)";
		} else {
			num_sacks_afford.text = "(You can afford "+Mathf.FloorToInt(currency_toots/pack_cost).ToString("n0")+" sacks)";
		}
		tootcounter.text = currency_toots.ToString("n0")+" Toots";
		turdcounter.text = currency_turds.ToString("n0")+" Turds";
	}

	/// <summary>
	/// Stores clickaction for clickConfirmationOK and clickConfirmationOkSecond to dispatch on, and
	/// fills the message. It then shows one, two or three buttons and pops the panel in.
	/// </summary>
	private void showConfirmationCanvas(string warningtext, string clickaction, int num_buttons) {
		//set up buttons based on number.
		if (clickaction == "multiturd") {
			confirmationbuttons[0].text = "Just one";
			confirmationbuttons[1].text = "All duplicates";
			confirmationbuttons[2].text = "CANCEL";
		} else {
			confirmationbuttons[0].text = "OK";
			confirmationbuttons[2].text = "CANCEL";
		}
		sfx_buttons[0].Play();
		confirmcanvasopen = true;
		confirmationaction = clickaction;
		confirmwarningtext.text = warningtext;
		confirmcanvasobj.SetActive(true); //or any other animation!
		confirmcanvasgrp.alpha = 0f;
		// With one button only OK shows, with two OK and CANCEL show, and with three all show. The
		// panel shifts down as buttons are removed so it stays visually centred.
		if (num_buttons == 1) {
			confirmpanel.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f,-40f,0f);
			confirmationbuttons[0].transform.parent.gameObject.SetActive(true);
			confirmationbuttons[1].transform.parent.gameObject.SetActive(false);
			confirmationbuttons[2].transform.parent.gameObject.SetActive(false);
		} else if (num_buttons == 2) {
			confirmpanel.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f,-10f,0f);
			confirmationbuttons[0].transform.parent.gameObject.SetActive(true);
			confirmationbuttons[1].transform.parent.gameObject.SetActive(false);
			confirmationbuttons[2].transform.parent.gameObject.SetActive(true);
		} else if (num_buttons == 3) {
			confirmpanel.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f,0f,0f);
			confirmationbuttons[0].transform.parent.gameObject.SetActive(true);
			confirmationbuttons[1].transform.parent.gameObject.SetActive(true);
			confirmationbuttons[2].transform.parent.gameObject.SetActive(true);
		}
		// All three buttons are deselected so no highlight from an earlier dialog carries over.
		confirmationbuttons[0].transform.parent.GetComponent<GenericButtonSelector>().selectButton(false);
		confirmationbuttons[1].transform.parent.GetComponent<GenericButtonSelector>().selectButton(false);
		confirmationbuttons[2].transform.parent.GetComponent<GenericButtonSelector>().selectButton(false);

		confirmpanel.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
		LeanTween.alphaCanvas(confirmcanvasgrp,1f,0.15f).setEaseOutQuint();
		LeanTween.scale(confirmpanel,new Vector3(1f,1f,1f),0.2f).setEaseOutQuint();
	}

	private void showMultiPurchaseCanvas(int maxpacks) {
		//the sack VALUES are set at the buypack phase.
		multipurchase_hero_text.text = multipurchase_exclamations[Mathf.FloorToInt(Random.Range(0,multipurchase_exclamations.Length))]+" You can afford "+maxpacks+" packs.\nHow many would you like to buy?";
		// The message above is built before this cap, so with 35 affordable sacks it says 35 while
		// the counter stops at 20.
		if (maxpacks > 20) { //cap the selectable number of packs at 20.
			maxpacks = 20;
		}
		// The counter display and the chosen count both restart at 1 each time the window opens.
		setMultiPurchaseCounter(1);
		multipurchase_maxpacks = maxpacks;
		multipurchase_chosenpacks = 1;
		sfx_buttons[0].Play();
		confirmcanvasopen = true;
		purchasemultiplecanvasobj.SetActive(true); //or any other animation!
		foreach (GenericButtonSelector btnselector in multipurchase_btnselectors) {
			btnselector.selectButton(false);
		}
		purchasemultiplecanvasgrp.alpha = 0f;
		purchasemultiplepanel.transform.localScale = new Vector3(1.2f,1.2f,1f);
		LeanTween.alphaCanvas(purchasemultiplecanvasgrp,1f,0.15f).setEaseOutQuint();
		LeanTween.scale(purchasemultiplepanel,new Vector3(1f,1f,1f),0.2f).setEaseOutQuint();
	}

	public void clickMultiPurchaseMinus() {
		clickMultiPurchase(-1);
	}
	public void clickMultiPurchasePlus() {
		clickMultiPurchase(1);
	}
	/// <summary>
	/// Steps the chosen count and wraps at both ends. For example, with a maximum of 5, pressing
	/// plus at 5 gives 1 and pressing minus at 1 gives 5.
	/// </summary>
	private void clickMultiPurchase(int dir) {
		multipurchase_chosenpacks += dir;
		if (multipurchase_chosenpacks < 1) {
			multipurchase_chosenpacks = multipurchase_maxpacks; //wrap-around
		} else if (multipurchase_chosenpacks > multipurchase_maxpacks) {
			multipurchase_chosenpacks = 1; //wrap-around
		}
		sfx_buttons[0].Play();
		setMultiPurchaseCounter(multipurchase_chosenpacks);
		// Earlier pulses on the panel are cancelled before restarting, so rapid clicks do not
		// stack scale tweens.
		LeanTween.cancel(purchasemultiplepanel);
		purchasemultiplepanel.transform.localScale = new Vector3(1.01f,1.05f,1f);
		LeanTween.scale(purchasemultiplepanel,new Vector3(1f,1f,1f),0.2f).setEaseOutQuint();
	}
	/// <summary>
	/// Sets the number and its shadow copy to the same value, with a stretch-and-settle pop.
	/// </summary>
	private void setMultiPurchaseCounter(int num) {
		LeanTween.cancel(multipurchase_text.gameObject);
		multipurchase_text.gameObject.transform.localScale = new Vector3(2f,3f,1f);
		LeanTween.scale(multipurchase_text.gameObject,new Vector3(1f,1f,1f), 0.12f).setEaseOutQuint();
		multipurchase_text.text = num.ToString();
		multipurchase_textshadow.text = num.ToString();
	}

	/// <summary>
	/// Cancelling the purchase swaps the music back from the purchase layer to the main loop.
	/// </summary>
	public void clickMultiPurchaseCancel() {
		sfx_buttons[0].Play();
		fadeMus(1,false);
		fadeMus(0,true);
		hideMultiPurchasePanel();
	}
	/// <summary>
	/// The button that calls this passes fast_mode, which decides whether later sacks skip the
	/// sack-clicking phase.
	/// </summary>
	public void clickMultiPurchaseOK(bool fast_mode) {
		fast_multipurchase = fast_mode;
		sfx_buttons[2].Play();
		hideMultiPurchasePanel();
		showSackCanvas();
	}
	private void hideMultiPurchasePanel() {
		confirmcanvasopen = false;
		purchasemultiplecanvasobj.SetActive(false);
		purchasemultiplecanvasgrp.alpha = 0f;
	}


	/// <summary>
	/// Writes the asks, card counts and both currencies through SaverLoader, shows the save icon,
	/// and checks for the full-collection achievement one second later.
	/// </summary>
	public void tryToSaveCollection () {
		logMessage("---Called tryToSaveCollection---");
		SaverLoader.updateCardCollection(demonask, cardstatus, currency_toots, currency_turds);
		saveanim.animateSave();
		Invoke("checkCheevos",1f);
	}

	/// <summary>
	/// Reads the save's array and counts any nonzero status. At 50, it sets the collection
	/// achievement.
	/// </summary>
	private void checkCheevos() {
		int cardsowned = 0;
		for (int i = 0; i < 50; i++) {
			if (GlobalVariables.localsave.cardcollectionstatus[i] != 0) {
				cardsowned++;
			}
		}
		if (cardsowned >= 50) {
			AchievementSetter.setAchievement("CARD_CHAMP");
		}
	}

	/// <summary>
	/// Instantiates the 50 grid cards once, row by row, and stores each object, sprite renderer and
	/// script by index for later lookups.
	/// </summary>
	private void makeCardGrid() {
		//if playing on 16:10 aspect ratio, resize and reposition some stuff:
		if (GlobalVariables.testScreenRatio() == 1610) {
			//smaller spacing
			cardxspacing = 1.09f;
			cardyspacing = 1.6f;
		}

		for (int i = 0; i < 50; i++) {
			// The position is column times x spacing and row times negative y spacing. For
			// example, index 23 sits at column 3, row 2, which is (3.6, -3.36) with the default
			// spacing.
			GameObject newcard = Instantiate(smallgridcard, new Vector3(cardxspacing * cardxcounter,cardyspacing * -cardycounter,0), Quaternion.identity, gridparent.transform) as GameObject;
			allgridcards[cardcounter] = newcard;
			newcard.name = "card"+i;
			newcard.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
			// Each card grows in after a delay of 0.015 seconds per index, so the last card starts
			// about 0.74 seconds in.
			LeanTween.scale(newcard,new Vector3(1f,1f,1f),0.25f).setDelay(i*0.015f).setEaseOutQuad();
			SpriteRenderer sprref = newcard.GetComponent<SpriteRenderer>();
			GridCardScript gcs = newcard.GetComponent<GridCardScript>();
			// Each card script gets its index and this controller, so it can report hovers and
			// clicks back by index.
			gcs.myindex = i;
			gcs.csc = this;
			allgridcardscripts[cardcounter] = gcs;
			allgridsprites[cardcounter] = sprref;

			newcard = null;
			sprref = null;
			cardcounter++;
			cardxcounter++;
			if (cardxcounter > cardsperrow-1) {
				cardxcounter = 0;
				cardycounter++;
			}
		}

		//Optionally center grid for playback.
		if (GlobalVariables.testScreenRatio() == 1610) {
			// The grid parent is moved after filling so the rows sit centred for the current
			// aspect ratio.
			gridparent.transform.position = new Vector3(-7.00f,2.85f,0f);
		} else {
			gridparent.transform.position = new Vector3(-7.79f,2.85f,0f);
		}
	}

	/// <summary>
	/// Called by the grid card scripts. It is ignored unless browsing with no confirmation box or
	/// unlock window open. Hover enlarges the card to 1.1 and tilts it 5 degrees; leaving undoes
	/// both.
	/// </summary>
	public void mouseOverGridCard(int cardindex, bool over) {
		//called by card scripts
		if (screenstate == 1 && confirmcanvasopen == false && unlockwindowscript.screenopen == false) {
			GameObject cardref = allgridcards[cardindex];
			if (over) {
				LeanTween.scale(cardref,new Vector3(1.1f,1.1f,1.1f),0.06f).setEaseOutQuad();

				LeanTween.rotateZ(cardref,5f,0.06f).setEaseOutQuad();
			} else if (!over) {
				LeanTween.scale(cardref,new Vector3(1f,1f,1f),0.06f).setEaseOutQuad();

				LeanTween.rotateZ(cardref,0f,0.06f).setEaseOutQuad();
			}
			cardref = null;
		}
	}

	/// <summary>
	/// On an owned card 22 or 45 outside classroom mode, each click grows the card further and
	/// raises the knock sound. The tenth click leads to a secret scene. Any other card just
	/// bounces.
	/// </summary>
	public void clickSecretButton() {
		if ((zoomedcard == 22 && cardstatus[22] > 0) || (zoomedcard == 45 && cardstatus[45] > 0)) { //mustard's card or mozart's card
			if (GlobalVariables.classroom_mode == false) { //we saw what you're trying to do >:(
				if (secretknocks < 10) {
					secretknocks++;
					LeanTween.cancel(largecard);
					if (GlobalVariables.localsettings.acc_reduceflashing == false) {
						// For example, the fifth knock sets the scale to 1.1 + 5 × 0.03 = 1.25, or
						// 1.08 with reduced flashing.
						largecard.transform.localScale = new Vector3(1.1f+(secretknocks*0.03f),1.1f+(secretknocks*0.03f),0.01f);
					} else {
						largecard.transform.localScale = new Vector3(1.03f+(secretknocks*0.01f),1.03f+(secretknocks*0.01f),0.01f);
					}

					LeanTween.scale(largecard,new Vector3(1.0f,1.0f,1.0f),0.25f).setEaseOutBounce();
					// At the fifth knock, volume is (5 + 3) × 0.04 = 0.32 and pitch is 1.25.
					secretsfx[0].volume = (secretknocks+3)*0.04f;
					secretsfx[0].pitch = 1f + (secretknocks/20f);
					secretsfx[0].Play();
				}
				// After the tenth knock, screenstate 99 stops Update input and card clicks, and
				// the counter moves to 11 so no further knock is counted.
				if (secretknocks == 10) {
					screenstate = 99;
					secretknocks = 11; //stop counter
					if (zoomedcard == 22) {
						goToSecretScene("tootvessel");
					} else if (zoomedcard == 45) {
						goToSecretScene("lock");
					}
				}
			}
		} else {
			sfx_buttons[0].Play();
			LeanTween.cancel(largecard);
			largecard.transform.localScale = new Vector3(1.05f,1.05f,1f);
			LeanTween.scale(largecard,new Vector3(1.0f,1.0f,1.0f),0.25f).setEaseOutBounce();
		}
	}

	/// <summary>
	/// Opens the large view for a grid card when browsing with no dialog, demon or unlock window
	/// open. It swaps to the purchase music layer, shows the art by ownership, and starts the
	/// particles.
	/// </summary>
	public void clickCard(int cardindex) {
		if (screenstate == 1 && confirmcanvasopen == false && demoncanvas.activeSelf == false && unlockwindowscript.screenopen == false) {
			sfx_buttons[2].Play();
			fadeMus(0,false);
			fadeMus(1,true);
			screenstate = 2;
			largecard.SetActive(true);
			GameObject cardref = allgridcards[cardindex];
			LeanTween.scale(cardref,new Vector3(1f,1f,1f),0.06f).setEaseOutQuad();
			LeanTween.rotateZ(cardref,0f,0.06f).setEaseOutQuad();
			zoomedcard = cardindex;
			int numowned = cardstatus[cardindex]; //set it to this so it stays during turding/building operations
			mouseOverGridCard(cardindex,false);
			largecardshine.SetActive(true);
			//setup all the particle stuff
			setCardTexture(GlobalVariables.localsave.cardcollectionstatus_gold[cardindex]);
			largecardcanvasobj.SetActive(true);
			// An unowned card shows the blank sprite, dimmed, with no number or shine.
			if (numowned == 0) {
				largecardshine.SetActive(false);
				largecardnum.text = "";
				largecardimg.sprite = blanklargecardsprite;
				largecardimg.color = new Color(0f,0f,0f,0.15f);
			} else {
				largecardnum.text = (cardindex+1).ToString();
				largecardimg.sprite = alllargespriterefs[cardindex];
				largecardimg.color = new Color(1f,1f,1f,1f);
			}

			checkEngoldenateButton(zoomedcard);
			secretknocks = 0;

			if (GlobalVariables.localsettings.acc_reduceflashing == false) {
				cardparticles.Play();
			}
			checkCardParticles(zoomedcard);//also plays the other two particle types if needed.

			// cardparticles2 is cleared and restarted at 60 particles per second. The close button
			// later drops the rate to 0 so the existing particles fade out.
			cardparticles2.Clear();
			var emission = cardparticles2.emission;
			emission.rateOverTime = 60f;
			cardparticles2.Play();

			// With reduced flashing, the card grows from 0.9 instead of from nearly zero.
			if (GlobalVariables.localsettings.acc_reduceflashing == false) {
				largecard.transform.localScale = new Vector3(0.001f,0.001f,0.001f);
			} else {
				largecard.transform.localScale = new Vector3(0.9f,0.9f,0.9f); //quick resize
			}
			LeanTween.scale(largecard,new Vector3(1f,1f,1f),0.5f).setEaseOutQuint();
			// Card opacity follows ownership: 1 when owned, 0.75 when never owned, and 0.1 when
			// formerly owned.
			if (numowned < 0) {
				largecardshine.SetActive(false);
				LeanTween.alpha(largecard,0.1f,0.01f).setEaseOutQuint();
			} else if (numowned > 0) {
				LeanTween.alpha(largecard,1f,0.01f).setEaseOutQuint();
			} else if (numowned == 0) {
				LeanTween.alpha(largecard,0.75f,0.01f).setEaseOutQuint();
			}
			LeanTween.alpha(cardbg1,0.5f,0.5f).setEaseOutQuint();
			LeanTween.alpha(cardbg2,0.5f,0.5f).setEaseOutQuint();
			LeanTween.alpha(blackbg,1f,0.5f).setEaseOutQuint();

			setLargeCardText(numowned);
		}
	}

	/// <summary>
	/// When switching on, the emission rate per second is set to the system's maxParticles. When
	/// switching off, the emission stops and particles already on screen are cleared.
	/// </summary>
	private void activateCardParticles(ParticleSystem the_particles, bool on) {
		var emission = the_particles.emission;
		if (on == true) {
			//turn on!
		 	emission.rateOverTime = the_particles.main.maxParticles;
			the_particles.Play();
		} else {
			emission.rateOverTime = 0f;
			the_particles.Stop();
			the_particles.Clear();
		}
	}

	/// <summary>
	/// Redraws the large card after a build. Unlike clickCard, a formerly owned card fades to 0.25
	/// and an unowned one shows the blank sprite in solid black.
	/// </summary>
	private void setLargeCardArt(int cardindex) {
		int numowned = cardstatus[cardindex];
		if (numowned == 0) {
			largecardimg.sprite = blanklargecardsprite;
			largecardimg.color = new Color(0f,0f,0f,1f);
		} else {
			largecardimg.sprite = alllargespriterefs[cardindex];
			largecardimg.color = new Color(1f,1f,1f,1f);
		}
		LeanTween.cancel(largecard);
		LeanTween.scale(largecard,new Vector3(1f,1f,1f),0.5f).setEaseOutQuint();
		if (numowned < 0) {
			LeanTween.alpha(largecard,0.25f,0.01f).setEaseOutQuint();
		} else if (numowned > 0) {
			LeanTween.alpha(largecard,1f,0.01f).setEaseOutQuint();
		} else if (numowned == 0) {
			LeanTween.alpha(largecard,0.75f,0.01f).setEaseOutQuint();
		}
	}

	/// <summary>
	/// Picks the ownership line under the large card. For example, 3 gives "You own 3 copies", and
	/// -1 gives the formerly owned line.
	/// </summary>
	private void setLargeCardText(int owned) {
		if (owned > 1) {
			popupbtncounter.text = "You own "+owned.ToString()+" copies of this card.";
		} else if (owned == 1) {
			popupbtncounter.text = "You own 1 copy of this card.";
		} else if (owned == 0) {
			popupbtncounter.text = "You do not own this card.";
		} else if (owned < 0) {
			popupbtncounter.text = "You used to own this card.";
		}
	}

	/// <summary>
	/// The index selects the shine material, 0 standard and 1 gold. Any nonzero index also shows
	/// the gold overlay.
	/// </summary>
	private void setCardTexture(int material_index) {
		largecardshine.transform.GetComponent<SpriteRenderer>().material = card_materials[material_index];
		if (material_index == 0) {
			card_gold_overlay.SetActive(false);
		} else {
			card_gold_overlay.SetActive(true);
		}
	}

	/// <summary>
	/// Rebuilds every grid card from cardstatus. Counter circles and pentagrams are reset first, so
	/// badges from earlier states do not linger.
	/// </summary>
	public void setGridSprites() {
		//check save file, set all sprites
		for (int i = 0; i < 50; i++){
			//set from save
			SpriteRenderer thissr = allgridsprites[i];
			GridCardScript gcs = allgridcardscripts[i];
			gcs.setCircle(0);
			if (GlobalVariables.classroom_mode) {
				gcs.penta.SetActive(false);
			} else {
				gcs.setPenta();
			}
			// A count of 0 shows the blank sprite half-transparent. A positive count shows the
			// art, plus a circle with the count when above 1. A count of -1 shows the art at 0.2
			// opacity.
			if (cardstatus[i] == 0) {
				thissr.sprite = blankgridsprite;
				thissr.color = new Color(0f,0f,0f,0.5f);
			} else if (cardstatus[i] > 0) {
				thissr.sprite = allgridspriterefs[i];
				thissr.color = new Color(1f,1f,1f,1f);
				//check for extra copies!
				if (cardstatus[i] > 1) {
					gcs.setCircle(cardstatus[i]);
				}
			} else if (cardstatus[i] == -1) {
				thissr.sprite = allgridspriterefs[i];
				thissr.color = new Color(1f,1f,1f,0.2f);
			}
			thissr = null;
			gcs = null;
		}
	}

	/// <summary>
	/// Opens a two-button box whose OK leads to engoldenateCard.
	/// </summary>
	public void clickGoldCard() {
		showConfirmationCanvas("Are you sure you want to engoldenate\nthis card? 10 copies will be sacrificed.", "engoldenate",2);
	}

	/// <summary>
	/// Marks the zoomed card gold and removes 10 copies, keeping at least one, then plays about
	/// four seconds of spin animation before restoring the view. For example, 12 copies leave 2,
	/// and exactly 10 leave 1.
	/// </summary>
	private void engoldenateCard() {
		fadeMus(1,false);
		sfx_buttons[7].PlayDelayed(0.9f);
		GlobalVariables.localsave.cardcollectionstatus_gold[zoomedcard] = 1;
		GlobalVariables.localsave.cardcollectionstatus[zoomedcard] -= 10;
		if (GlobalVariables.localsave.cardcollectionstatus[zoomedcard] < 1) {
			GlobalVariables.localsave.cardcollectionstatus[zoomedcard] = 1; //keep 1 at least!
		}
		// The result is saved before the animation, so leaving mid-animation keeps the gold card.
		SaverLoader.updateSavedGame();
		saveanim.animateSave();

		//Do FLASHING GOLD animation before effectively changing the card outline to gold!

		screenstate = 99;
		largecardcanvasobj.SetActive(false);
		//gold overlay
		if (GlobalVariables.localsettings.acc_reduceflashing == false) {
			// The foreground effect spins 15 full turns over 4 seconds while fading to 0.35 and
			// back out.
			LeanTween.rotateAroundLocal(card_gold_fgeffect, new Vector3(0,0,1), -5400f, 4f).setEaseInOutQuad();
			LeanTween.alpha(card_gold_fgeffect,0.35f,2f);
			LeanTween.alpha(card_gold_fgeffect,0f,2f).setEaseInOutQuad().setDelay(2.05f);
		}

		//centre, spin (cw), shrink a bit
		LeanTween.rotate(largecard,new Vector3(0,0,0),0.95f).setEaseInOutQuart();
		// Timeline: centre and shrink over 0.95 s, spin from 1 s to 3 s, switch the texture at 2
		// s, and grow back from 3.1 s to 4.1 s, which calls onGoldAnimationDone.
		LeanTween.scale(largecard,new Vector3(0.7f,0.7f,1f),0.95f).setEaseInOutQuart();

		//spin (ccw), and enlarge
		LeanTween.rotateAroundLocal(largecard, new Vector3(0,0,1), 3240f, 2f).setDelay(1f).setEaseInOutQuint();

		//set texture
		Invoke("applygoldtex",2f);

		//shrink to orig size
		LeanTween.scale(largecard,new Vector3(1f,1f,1f),1f).setDelay(3.1f).setEaseInOutQuart().setOnComplete(onGoldAnimationDone);
	}

	/// <summary>
	/// Runs at the midpoint of the spin so the switch to the gold material happens while the card
	/// is turning fast.
	/// </summary>
	void applygoldtex() {
		if (GlobalVariables.localsettings.acc_reduceflashing == false) {
			sackp.emission.SetBursts(new ParticleSystem.Burst[]{
				new ParticleSystem.Burst(0, 30)
			});
			sackp.Play();
		}
		setCardTexture(1);
	}
	/// <summary>
	/// Fires confetti and the ending sound, then waits 1.5 seconds before restoring controls.
	/// </summary>
	void onGoldAnimationDone() {
		confetti.doConfettiBurst();
		sfx_buttons[6].Play();
		Invoke("finishGoldAnimation",1.5f);
	}
	/// <summary>
	/// Restores the purchase music, gold particles, grid and text, and returns screenstate to 2 so
	/// the large view takes input again.
	/// </summary>
	void finishGoldAnimation() {
		fadeMus(1,true);

		//set gold sprites/new texture, re place the card positions.
		activateCardParticles(goldcard_particles, true);

		//pop large card
		largecard.transform.localScale = new Vector3(0.7f,0.7f,1f);
		LeanTween.scale(largecard,new Vector3(1f,1f,1f),0.2f).setEaseOutBounce();

		//show popup window and hide build/turd button.
		largecardcanvasobj.transform.GetComponent<CanvasGroup>().alpha = 0f;
		largecardcanvasobj.SetActive(true);
		btn_engoldenate.SetActive(false);

		//update sprites in grid:
		setGridSprites();

		// The count is read from the save's array, which cardstatus shares after loading.
		setLargeCardText(GlobalVariables.localsave.cardcollectionstatus[zoomedcard]);
		LeanTween.alphaCanvas(largecardcanvasobj.transform.GetComponent<CanvasGroup>(),1f,0.1f);
		screenstate = 2;
	}

	/// <summary>
	/// Only while screenstate is 4, reveals one opening card (0–3) and its gold overlay if that
	/// card rolled or already was gold. The fourth reveal locks input and shows the continue
	/// button.
	/// </summary>
	public void clickOpeningCard(int whichcard) {
		if(screenstate == 4)
		{
			SpriteRenderer ocspr = opcsprs[whichcard];
			ocspr.color = new Color(1f,1f,1f,0);
			LeanTween.alpha(ocspr.gameObject,1f,0.5f);
			if (oscs_all[whichcard].golden) {

				oscs_all[whichcard].gold_overlay.color = new Color(1f,1f,1f,0);
				oscs_all[whichcard].gold_overlay.gameObject.SetActive(true);
				LeanTween.alpha(oscs_all[whichcard].gold_overlay.gameObject,1f,0.5f);
				oscs_all[whichcard].backing_material.material = card_materials[1];
			} else {
				oscs_all[whichcard].gold_overlay.gameObject.SetActive(false);
				oscs_all[whichcard].backing_material.material = card_materials[0];
			}
			opcnums[whichcard].color = new Color(0f,0f,0f,1f);
			bagsfx[5].Play();
			numflippedcards++;
			logMessage(numflippedcards+" flipped");
			// After the fourth flip, 999 blocks further flips and the counter resets for the next
			// sack.
			if (numflippedcards >= 4)
			{
				screenstate = 999;
				numflippedcards = 0;
				Invoke("showContinueButton",0.1f);
			}
		}
	}

	/// <summary>
	/// Checks the demo limit first, then affordability. One affordable sack gets a yes/no box,
	/// several open the counter window, and none shows a message.
	/// </summary>
	public void buyPack()
	{
		//limit the free demo's card collection.
		int numcardsowned = 0;
		// Owned cards are counted only in playtest mode, so elsewhere the count stays 0 and the
		// demo limit cannot trigger.
		if (GlobalVariables.playtest_mode) {
			for (int i = 0; i < 50; i++) {
				if (cardstatus[i] != 0) {
					numcardsowned++;
				}
			}
		}

		if (screenstate == 1 && GlobalVariables.playtest_mode == true && numcardsowned >= 8) { //within the 8 card collection.
			showConfirmationCanvas("Sorry, you can't purchase more cards in the free demo!\nPlay the full game to experience more story content!","",1);
		}
		else if(screenstate == 1 && currency_toots >= pack_cost)
		{

			// For example, 1,600 toots at 499 each affords 3 sacks and opens the counter window.
			int num_sacks_can_afford = Mathf.FloorToInt(currency_toots/pack_cost);
			logMessage("Player can afford "+num_sacks_can_afford+" packs");
			fadeMus(0,false);
			fadeMus(1,true);
			// The single-sack path sets the chosen count to 1 itself, because showSackCanvas
			// charges pack_cost times this count.
			if (num_sacks_can_afford == 1) {
				multipurchase_chosenpacks = 1;
				showConfirmationCanvas("Are you sure you want to spend "+pack_cost.ToString("n0")+" toots to purchase a sack of cards?","buypack",2);
			} else if (num_sacks_can_afford > 1) {
				//which window to show?
				showMultiPurchaseCanvas(num_sacks_can_afford);
			}
		}
		else if(screenstate == 1 && currency_toots < pack_cost)
		{
			showConfirmationCanvas("You don't have enough toots to buy a sack.\nPlay the main game to earn toots!","",1);
		}
	}

	/// <summary>
	/// Each click adds 1 or 2 (the int range excludes 3), while Update drains one unit per second.
	/// Crossing the threshold summons the demon and rerolls the threshold.
	/// </summary>
	public void clickSummonDemon() {
		if (screenstate == 1) {
			demonsummon = demonsummon + Random.Range(1,3);
			LeanTween.cancel(candlespark);
			// For example, with a threshold of 7, four quick clicks adding 2 each reach 8 minus
			// the drain, which summons if the clicks are fast enough.
			if (demonsummon > num_demon_summon) {
				candlesfx[1].Play();
				LeanTween.scale(candlespark,new Vector3(2,2,1),0.02f);
				LeanTween.scale(candlespark,new Vector3(0.01f,0.01f,1),0.4f).setEaseInQuart().setDelay(0.02f);
				num_demon_summon = 4+Mathf.FloorToInt(Random.Range(1,6));
				demonsummon = 0f;
				openDemonCanvas();
			} else {
				candlesfx[0].Play();
				LeanTween.scale(candlespark,new Vector3(0.03f,0.03f,1),0.02f);
				LeanTween.scale(candlespark,new Vector3(0.01f,0.01f,1),0.2f).setDelay(0.02f);
			}
		}
	}

	/// <summary>
	/// Refreshes the grid, then pops the three asked cards in at 0.15 second intervals.
	/// </summary>
	public void showDemonCards() {
		setGridSprites();
		//currently dont have them and asking for cards > show their sprites.
		demoncardimages[0].gameObject.SetActive(true);
		demoncardimages[1].gameObject.SetActive(true);
		demoncardimages[2].gameObject.SetActive(true);
		demoncardimages[0].gameObject.transform.localScale = new Vector3(0.001f,0.001f,1f);
		demoncardimages[1].gameObject.transform.localScale = new Vector3(0.001f,0.001f,1f);
		demoncardimages[2].gameObject.transform.localScale = new Vector3(0.001f,0.001f,1f);
		LeanTween.scale(demoncardimages[0].gameObject,new Vector3(1f,1f,1f),0.2f).setEaseOutBounce();
		LeanTween.scale(demoncardimages[1].gameObject,new Vector3(1f,1f,1f),0.2f).setDelay(0.15f).setEaseOutBounce();
		LeanTween.scale(demoncardimages[2].gameObject,new Vector3(1f,1f,1f),0.2f).setDelay(0.3f).setEaseOutBounce();
	}

	/// <summary>
	/// Shrinks the three cards at 0.1 second intervals and deactivates them 0.4 seconds later,
	/// after the last shrink ends at 0.35 seconds.
	/// </summary>
	public void hideDemonCards() {
		LeanTween.scale(demoncardimages[0].gameObject,new Vector3(0.001f,0.001f,1f),0.15f).setEaseInQuart();
		LeanTween.scale(demoncardimages[1].gameObject,new Vector3(0.001f,0.001f,1f),0.15f).setDelay(0.1f).setEaseInQuart();
		LeanTween.scale(demoncardimages[2].gameObject,new Vector3(0.001f,0.001f,1f),0.15f).setDelay(0.2f).setEaseInQuart();
		Invoke("killDemonCards",0.4f);
	}
	private void killDemonCards() {
		demoncardimages[0].gameObject.SetActive(false);
		demoncardimages[1].gameObject.SetActive(false);
		demoncardimages[2].gameObject.SetActive(false);
	}
	/// <summary>
	/// Writes an owned count under each asked card, clamped to 0 for unowned or lost cards. Owned
	/// and unowned counts get different colour tags. The images stay hidden until showDemonCards.
	/// </summary>
	private void setDemonCardImages() {
		Text count1 = demoncardimages[0].gameObject.transform.GetChild(0).GetComponent<Text>();
		Text count2 = demoncardimages[1].gameObject.transform.GetChild(0).GetComponent<Text>();
		Text count3 = demoncardimages[2].gameObject.transform.GetChild(0).GetComponent<Text>();

		int pone = cardstatus[demonask[0]];
		int ptwo = cardstatus[demonask[1]];
		int pthree = cardstatus[demonask[2]];
		string c1 = "<color=#7DE86D>";
		string c2 = "<color=#7DE86D>";
		string c3 = "<color=#7DE86D>";
		if (pone <= 0) {
			pone = 0;
			c1 = "<color=#F3385A>";
		}
		if (ptwo <= 0) {
			ptwo = 0;
			c2 = "<color=#F3385A>";
		}
		if (pthree <= 0) {
			pthree = 0;
			c3 = "<color=#F3385A>";
		}
		count1.text = c1+"(you own "+pone+")</color>";
		count2.text = c2+"(you own "+ptwo+")</color>";
		count3.text = c3+"(you own "+pthree+")</color>";
		count1 = null;
		count2 = null;
		demoncardimages[0].sprite = alllargespriterefs[demonask[0]];
		demoncardimages[1].sprite = alllargespriterefs[demonask[1]];
		demoncardimages[2].sprite = alllargespriterefs[demonask[2]];
		demoncardimages[0].gameObject.SetActive(false);
		demoncardimages[1].gameObject.SetActive(false);
		demoncardimages[2].gameObject.SetActive(false);
	}

	/// <summary>
	/// Swaps the main music for the demon loop, shows the demon canvas, and starts the matching
	/// dialogue after two seconds.
	/// </summary>
	private void openDemonCanvas() {
		fadeMus(0,false);
		fadeMus(2,true);
		demoncanvas.SetActive(true);
		demonappearpuff.Play();
		setDemonCardImages();
		LeanTween.alphaCanvas(demoncanvasgroup,1f,0.25f);
		LeanTween.moveLocalX(demonbody,5.75f,0.65f).setEaseOutQuint();
		LeanTween.moveLocal(demonbg,new Vector3(-100,-22,0),0.01f).setEaseInOutQuart();
		LeanTween.rotateZ(demonbg,7f,0.01f).setEaseInOutQuart();
		ddiag.initiateDemonDialogue();
		Invoke("startDemonDiag",2f);
	}

	/// <summary>
	/// Chooses the dialogue from progression_demon_sets: 0 for the first or repeat meeting, 1–5 for
	/// trades, 6 after the full set, and 7 for the final states. The numbers passed are dialogue
	/// ids for DemonDialogue.
	/// </summary>
	void startDemonDiag() {
		if (GlobalVariables.localsave.progression_demon_sets == 0) {
			//First demon dialogue and initial card exchange
			if (GlobalVariables.localsave.progression_demon_met == false) {
				// The met flag and achievement are saved before the dialogue starts, so the
				// first-meeting dialogue plays once.
				GlobalVariables.localsave.progression_demon_met = true;
				AchievementSetter.setAchievement("CARD_FRIEND");
				SaverLoader.updateSavedGame(); //save with met flag.
				saveanim.animateSave();
				ddiag.startDiag(1);
			} else {
				//repeated visits to the demon, in stage 0
				ddiag.startDiag(2);
			}
		} else if (GlobalVariables.localsave.progression_demon_sets > 0 && GlobalVariables.localsave.progression_demon_sets < 6) {
			//repeated trades in stages 1-5
			if (GlobalVariables.localsave.lore_dump_demon == true && GlobalVariables.localsave.progression_demon_sets == 2) {
				// The lore flag is cleared and saved first, so these special dialogues play only
				// while the flag is true, at set counts 2 and 4.
				GlobalVariables.localsave.lore_dump_demon = false;
				SaverLoader.updateSavedGame();
				saveanim.animateSave();
				ddiag.startDiag(4561230); //game lore dump.
			} else if (GlobalVariables.localsave.lore_dump_demon == true && GlobalVariables.localsave.progression_demon_sets == 4) {
				GlobalVariables.localsave.lore_dump_demon = false;
				SaverLoader.updateSavedGame();
				saveanim.animateSave();
				ddiag.startDiag(65432650); //tootvessel tease
			} else {
				ddiag.startDiag(200);
			}
		} else if (GlobalVariables.localsave.progression_demon_sets == 6) {
			//semi-final state, after full set collection AND prior to earning "final cutscene"
			ddiag.startDiag(300);
		} else if (GlobalVariables.localsave.progression_demon_sets == 7) {
			//final and post-final state

			if (GlobalVariables.localsave.lore_dump_demon == true && GlobalVariables.localsave.progression_trombone_champ == true) { //super special
				//only show a thanks if we just finished the game.

				GlobalVariables.localsave.lore_dump_demon = false;
				// At set count 7, the lore flag and the champion flag together pick among three
				// dialogues. A true lore flag is consumed and saved each time it is used.
				SaverLoader.updateSavedGame();
				saveanim.animateSave();
				ddiag.startDiag(7341852); //final thanks message
			} else if (GlobalVariables.localsave.lore_dump_demon == false && GlobalVariables.localsave.progression_trombone_champ == true) {
				ddiag.startDiag(11215); //The generic polite thanks
			} else {
				if (GlobalVariables.localsave.lore_dump_demon == true && GlobalVariables.localsave.progression_trombone_champ == false) {
					GlobalVariables.localsave.lore_dump_demon = false;
					SaverLoader.updateSavedGame();
					saveanim.animateSave();
					ddiag.startDiag(98745661); //preview next game
				} else {
					ddiag.startDiag(400);//game might not be released yet
				}
			}
		}
	}
	/// <summary>
	/// Pops the demon from 0.25 to 0.65 scale. On 16:10 screens, a second tween aims at the 0.615
	/// scale that Start uses there.
	/// </summary>
	public void popDemonBody() {
		demonbody.transform.localScale = new Vector3(0.25f,0.25f,1);
		LeanTween.scale(demonbody,new Vector3(0.65f,0.65f,1),0.2f).setEaseOutBack();
		if (GlobalVariables.testScreenRatio() == 1610) {
			//16:10 resize
			LeanTween.scale(demonbody,new Vector3(0.615f,0.615f,1),0.2f).setEaseOutBack();
		}
	}

	/// <summary>
	/// Restores the main music, stops the demon loop, and slides the demon off to the right while
	/// the canvas closes.
	/// </summary>
	public void hideDemonCanvas() {
		fadeMus(0,true);
		fadeMus(2,false);
		LeanTween.alphaCanvas(demoncanvasgroup,0f,0.25f);
		LeanTween.moveLocalX(demonbody,15f,0.15f).setEaseInQuint();
		demoncanvas.SetActive(false);
	}

	public void showUnlockable() {
		//call the chest opener - only opens if eligible.
		unlockwindowscript.startUnlockAnim();
	}

	/// <summary>
	/// Stops the demon music, plays the summoning sound, raises the summoned body from below, and
	/// hands off to the pentagram effect.
	/// </summary>
	public void doSummonAnim() {
		fadeMus(2,false);
		sfx_summoning.Play();
		LeanTween.moveLocal(demonbg,new Vector3(-350,80,0),0.5f).setEaseInOutQuart();
		LeanTween.rotateZ(demonbg,0,0.5f).setEaseInOutQuart();
		demonsummonbody.transform.localPosition = new Vector3(0f,-10,10f);
		LeanTween.moveLocalY(demonsummonbody,-3.92f,0.75f).setDelay(0.25f).setEaseOutBack();
		LeanTween.moveLocalX(demonbody,15,0.5f).setEaseInQuint();
		demonsummonscript.doAnim();
	}

	/// <summary>
	/// Fades the currency display. showSackCanvas's flow hides it with 0 during flips, and it is
	/// brought back with 1 afterwards.
	/// </summary>
	private void fadeCurrencyCanvas(float fadeval) {
		LeanTween.alphaCanvas(currencycanvasgroup,fadeval,0.2f).setEaseInOutQuart();
	}

	//openable card functions
	private void pickRandomCards() {
		// Shuffles the indices 0–49 and takes the first four, so a sack holds four different
		// cards. Each card gets a gold roll and one added copy, and the opening cards are loaded
		// with its art and number.
		int[] cardindexes = new int[50];
		for (int i = 0; i < 50; i++) {
			cardindexes[i] = i;
		}
		cardindexes = ShuffleArray(cardindexes);
		for (int i = 0; i < 4; i++) {
			boughtcards[i] = cardindexes[i];
			logMessage("Player got card #"+(boughtcards[i]+1)+" from sack!");
			// The int range gives 0–499, so matching 1 is a 1 in 500 chance per card. A hit writes
			// the gold flag straight into the save.
			int rolled = UnityEngine.Random.Range(0, 500);
			bool goldenate = false;
			if (rolled == 1) { //1/500 chance
				logMessage("Golden card! Player rolled a "+rolled);
				GlobalVariables.localsave.cardcollectionstatus_gold[boughtcards[i]] = 1;
				goldenate = true;
			} else { //check if already golden
				if (GlobalVariables.localsave.cardcollectionstatus_gold[boughtcards[i]] > 0) {
					goldenate = true;
				}
			}
			oscs_all[i].golden = goldenate;
			opcsprs[i].sprite = alllargespriterefs[boughtcards[i]];
			// cardindexes[i] is the same value as boughtcards[i], so the label shows the one-based
			// card number.
			opcnums[i].text = (cardindexes[i]+1).ToString();
			// A formerly owned card at -1 would land on 0 here, so it is bumped to 1; otherwise
			// the count just rises, such as 3 to 4.
			cardstatus[boughtcards[i]]++;
			if (cardstatus[boughtcards[i]] == 0) { //roll over
				cardstatus[boughtcards[i]] = 1; //always get a card!!!
			}
		}
	}

	/// <summary>
	/// Shuffles in place by swapping each position with a random one from itself to the end
	/// (Fisher–Yates), and returns the same array.
	/// </summary>
	int[] ShuffleArray(int[] intarray)
	{
		for(int i = 0; i < intarray.Length; i++) {
			int temp = intarray[i];
			int randomIndex = Random.Range(i, intarray.Length);
			intarray[i] = intarray[randomIndex];
			intarray[randomIndex] = temp;
		}
		return intarray;
	}

	/// <summary>
	/// Resets the four opening cards, flies them into a row from a random roll, and shows the flip
	/// background. In manual mode, flipping is allowed after 0.5 seconds; in fast mode, the cards
	/// flip themselves.
	/// </summary>
	private void showFlippyCards() {
		screenstate = 999;
		if (!fast_multipurchase) {
			Invoke("enableflippedclicks",0.5f);
		}
		ocs1.resetFlippyCard();
		ocs2.resetFlippyCard();
		ocs3.resetFlippyCard();
		ocs4.resetFlippyCard();

		flippybg.transform.localPosition = new Vector3(0f,-999f,6f);
		Color clearit = new Color(0f,0f,0f,0f);
		opcspr1.color = clearit;
		opcspr2.color = clearit;
		opcspr3.color = clearit;
		opcspr4.color = clearit;
		opcnums[0].color = clearit;
		opcnums[1].color = clearit;
		opcnums[2].color = clearit;
		opcnums[3].color = clearit;

		//roll and fly cards in
		opencard1.transform.localPosition = new Vector3(0,0,0);
		opencard2.transform.localPosition = new Vector3(0,0,0);
		opencard3.transform.localPosition = new Vector3(0,0,0);
		opencard4.transform.localPosition = new Vector3(0,0,0);
		opencard1.transform.localScale = new Vector3(0.25f,0.25f,1f);
		opencard2.transform.localScale = new Vector3(0.25f,0.25f,1f);
		opencard3.transform.localScale = new Vector3(0.25f,0.25f,1f);
		opencard4.transform.localScale = new Vector3(0.25f,0.25f,1f);
		// Each card starts with a random roll of up to about ±179 degrees, then unwinds to a 4
		// degree tilt.
		opencard1.transform.eulerAngles = new Vector3(0,180,Random.Range(-179,179));
		opencard2.transform.eulerAngles = new Vector3(0,180,Random.Range(-179,179));
		opencard3.transform.eulerAngles = new Vector3(0,180,Random.Range(-179,179));
		opencard4.transform.eulerAngles = new Vector3(0,180,Random.Range(-179,179));
		LeanTween.scale(opencard1,new Vector3(1f,1f,1f),0.5f).setEaseOutQuint();
		LeanTween.scale(opencard2,new Vector3(1f,1f,1f),0.6f).setEaseOutQuint();
		LeanTween.scale(opencard3,new Vector3(1f,1f,1f),0.7f).setEaseOutQuint();
		LeanTween.scale(opencard4,new Vector3(1f,1f,1f),0.8f).setEaseOutQuint();
		// With int arguments, Random.Range(1,2) returns 1, so each card settles over one second.
		LeanTween.rotateLocal(opencard1,new Vector3(0,180,-4),Random.Range(1,2)).setEaseOutQuint();
		LeanTween.rotateLocal(opencard2,new Vector3(0,180,-4),Random.Range(1,2)).setEaseOutQuint();
		LeanTween.rotateLocal(opencard3,new Vector3(0,180,-4),Random.Range(1,2)).setEaseOutQuint();
		LeanTween.rotateLocal(opencard4,new Vector3(0,180,-4),Random.Range(1,2)).setEaseOutQuint();
		// Arrival times are staggered by 0.1 seconds. Fast mode halves them.
		float[] timings = {0.5f, 0.6f, 0.7f, 0.8f};
		if (fast_multipurchase) {
			timings = new float[] {0.25f, 0.3f, 0.35f, 0.4f};
		}
		// Only the 1609 and 1610 ratio results move the cards into their row. The last card's
		// arrival calls enableFlippyClicks.
		if (GlobalVariables.testScreenRatio() == 1609) {
			LeanTween.moveLocal(opencard1,new Vector3(-6.6f,0f,0f),timings[0]).setEaseOutQuint();
			LeanTween.moveLocal(opencard2,new Vector3(-2.2f,0.333f,0f),timings[1]).setEaseOutQuint();
			LeanTween.moveLocal(opencard3,new Vector3(2.2f,0.666f,0f),timings[2]).setEaseOutQuint();
			LeanTween.moveLocal(opencard4,new Vector3(6.6f,1f,0f),timings[3]).setEaseOutQuint().setOnComplete(enableFlippyClicks);
		} else if (GlobalVariables.testScreenRatio() == 1610) {
			LeanTween.moveLocal(opencard1,new Vector3(-6f,0f,0f),timings[0]).setEaseOutQuint();
			LeanTween.moveLocal(opencard2,new Vector3(-2f,0.333f,0f),timings[1]).setEaseOutQuint();
			LeanTween.moveLocal(opencard3,new Vector3(2f,0.666f,0f),timings[2]).setEaseOutQuint();
			LeanTween.moveLocal(opencard4,new Vector3(6f,1f,0f),timings[3]).setEaseOutQuint().setOnComplete(enableFlippyClicks);
		}

		// In manual mode, each card bobs up and down from its resting height, starting just after
		// it arrives.
		if (!fast_multipurchase) {
			LeanTween.moveLocalY(opencard1,0.1f,1f).setEaseInOutQuart().setDelay(0.81f).setLoopPingPong();
			LeanTween.moveLocalY(opencard2,0.4333f,1f).setEaseInOutQuart().setDelay(0.91f).setLoopPingPong();
			LeanTween.moveLocalY(opencard3,0.766f,1f).setEaseInOutQuart().setDelay(1.01f).setLoopPingPong();
			LeanTween.moveLocalY(opencard4,1.1f,1f).setEaseInOutQuart().setDelay(1.11f).setLoopPingPong();
		}
		//fade in background
		flippybg.transform.localPosition = new Vector3(0f,0f,6f);
		LeanTween.alpha(flippybg,1f,0.01f).setEaseInOutQuart();

		LeanTween.cancel(flippybgdots);
		flippybgdots.SetActive(true);
		flippybgdots.transform.localPosition = new Vector3(9f,0,4f);
		LeanTween.moveLocal(flippybgdots, new Vector3(5.03f,0.08f,4), 6f).setEaseLinear().setLoopClamp();
		// Fast mode opens flipping at once and flips the cards at 0.25 second intervals from 0.5
		// seconds.
		if (fast_multipurchase) {
			screenstate = 4;
			Invoke("autoflip1",0.5f);
			Invoke("autoflip2",0.75f);
			Invoke("autoflip3",1f);
			Invoke("autoflip4",1.25f);
		}
	}

	void autoflip1() {
		ocs1.flipCard();
	}
	void autoflip2() {
		ocs2.flipCard();
	}
	void autoflip3() {
		ocs3.flipCard();
	}
	void autoflip4() {
		ocs4.flipCard();
	}


	/// <summary>
	/// Marks each opening card as ready for clicks, but only in manual mode.
	/// </summary>
	private void enableFlippyClicks() {
		if (!fast_multipurchase) {
			ocs1.ready_for_interaction = true;
			ocs2.ready_for_interaction = true;
			ocs3.ready_for_interaction = true;
			ocs4.ready_for_interaction = true;
		}
	}
	/// <summary>
	/// Invoked 0.5 seconds after the cards start flying in, so flip clicks are accepted from then
	/// on.
	/// </summary>
	private void enableflippedclicks() {
		screenstate = 4;
	}

	/// <summary>
	/// Fades in the continue button; clickedContinue hides it again.
	/// </summary>
	private void showContinueButton() {
		opencardscontinuecg.alpha = 0f;
		opencardscontinue.SetActive(true);
		LeanTween.alphaCanvas(opencardscontinuecg,1f,0.1f);
	}
	/// <summary>
	/// Acts only while the button is visible, so a repeat press cannot send the cards away twice.
	/// </summary>
	public void clickedContinue() { //from button in editor
		if(opencardscontinue.activeSelf)
		{
			opencardscontinue.SetActive(false);
			moveAwayOpenedCards();
		}
	}


	/// <summary>
	/// Flies the four cards up and out, then either ends the purchase or moves to the next sack. In
	/// manual mode the flip background fades at once; in fast mode it fades only after the last
	/// sack.
	/// </summary>
	private void moveAwayOpenedCards() {
		bagsfx[6].Play();
		LeanTween.moveLocalY(opencard1,13f,0.35f).setEaseInQuint();
		LeanTween.moveLocalY(opencard2,13f,0.45f).setEaseInQuint();
		LeanTween.moveLocalY(opencard3,13f,0.55f).setEaseInQuint();
		LeanTween.moveLocalY(opencard4,13f,0.65f).setEaseInQuint();
		LeanTween.rotateY(opencard1,120,0.35f).setEaseInQuint();
		LeanTween.rotateY(opencard2,120,0.45f).setEaseInQuint();
		LeanTween.rotateY(opencard3,120,0.55f).setEaseInQuint();
		LeanTween.rotateY(opencard4,120,0.65f).setEaseInQuint();
		if (!fast_multipurchase) {
			LeanTween.alpha(flippybg,0f,0.4f).setDelay(0.65f).setEaseInOutQuart();
			LeanTween.cancel(flippybgdots);
			LeanTween.moveLocalY(flippybgdots, -12, 0.65f).setEaseInQuart();
		}

		multipurchase_opened_sacks++;
		// For example, with 3 sacks chosen, the third dismissal returns to browsing after 0.65
		// seconds and redraws the grid. The first two lead to another sack.
		if (multipurchase_opened_sacks >= multipurchase_chosenpacks) {
			Invoke("enablebrowseclicks",0.65f);
			setGridSprites();
			if (fast_multipurchase) { //fix issue with bg effects being hidden due to enableclicks not being called, causing the filter to persist.
				LeanTween.alpha(flippybg,0f,0.4f).setDelay(0.65f).setEaseInOutQuart();
				LeanTween.cancel(flippybgdots);
				LeanTween.moveLocalY(flippybgdots, -12, 0.65f).setEaseInQuart();
			}
		} else {
			// Manual mode shows the next sack quickly, while fast mode goes straight to the next
			// four cards.
			if (!fast_multipurchase) { //fix issue with rogue additional cards appearing over time.
				Invoke("openNextSack",0.6f);
			} else if (fast_multipurchase) {
				Invoke("fastflippies",0.7f);
			}
		}
	}
	/// <summary>
	/// Draws, shows and saves the next sack's cards without the sack-clicking phase.
	/// </summary>
	private void fastflippies() {
		pickRandomCards();
		showFlippyCards();
		tryToSaveCollection();
	}

	/// <summary>
	/// Stops the previous cards' bobbing loops before the next sack shows, then drops the sack
	/// after a short delay.
	/// </summary>
	private void openNextSack() {
		//cancel opened card animations:
		LeanTween.cancel(opencard1);
		LeanTween.cancel(opencard2);
		LeanTween.cancel(opencard3);
		LeanTween.cancel(opencard4);
		fadeCurrencyCanvas(1f);
		beginSackPhase(true);
	}

	/// <summary>
	/// Stops the bobbing loops, restores the main music and currency display, and returns to
	/// browsing.
	/// </summary>
	private void enablebrowseclicks() {
		//cancel opened card animations (float up and down anim):
		LeanTween.cancel(opencard1);
		LeanTween.cancel(opencard2);
		LeanTween.cancel(opencard3);
		LeanTween.cancel(opencard4);

		fadeMus(0,true);
		fadeCurrencyCanvas(1f);
		screenstate = 1;
	}


	//Big card buttons
	public void clickCloseButton() {
		// Routes the close button to clickGenericBtn(0).
		clickGenericBtn(0); //close large card window
	}

	public void clickTurdButton() {
		clickGenericBtn(1); //do turd opeation or maybe window confirm
	}

	public void clickBuyCard() {
		clickGenericBtn(2);
	}

	/// <summary>
	/// Index 0 closes the large view, 1 starts the turd flow and 2 the build flow. Each acts only
	/// while screenstate is 2.
	/// </summary>
	public void clickGenericBtn(int whichbtn) {
		if (whichbtn == 0) { //a big close button
			if(screenstate == 2)
			{
				sfx_buttons[1].Play();
				fadeMus(0,true);
				fadeMus(1,false);
				popupbtncounter.text = "";
				// Dropping the emission rate lets the existing particles fade out instead of
				// vanishing.
				var emission = cardparticles2.emission;
				emission.rateOverTime = 0f;
				screenstate = 1;
				largecardcanvasobj.SetActive(false);
				LeanTween.cancel(largecard);
				LeanTween.scale(largecard,new Vector3(0.0001f,0.0001f,0.0001f),0.15f).setEaseInQuint();
				LeanTween.alpha(largecard, 0f, 0.15f);
				LeanTween.alpha(cardbg1,0f,0.5f).setEaseOutQuint();
				LeanTween.alpha(cardbg2,0f,0.5f).setEaseOutQuint();
				LeanTween.alpha(blackbg,0f,0.5f).setEaseOutQuint();
				activateCardParticles(hotdog_rainbow_particles, false);
				activateCardParticles(goldcard_particles, false);
			}
		} else if (whichbtn == 1) { //turd button
			if(screenstate == 2)
			{

				// More than two copies offers "Just one" or "All duplicates". Two copies ask a
				// plain yes/no. A single copy warns about losing it, or its gold if it has gold.
				// Zero or less just informs.
				if (cardstatus[zoomedcard] > 2) {
					showConfirmationCanvas("You have more than one duplicate of this card.\nHow many would you like to turd?","multiturd",3);
				} else if (cardstatus[zoomedcard] > 1) {
					showConfirmationCanvas("Are you sure you want to turn this card into turds?","turdfinal",2);
				} else if (cardstatus[zoomedcard] == 1 && GlobalVariables.localsave.cardcollectionstatus_gold[zoomedcard] == 0) {
					showConfirmationCanvas("You only have one copy of this card!\nAre you sure you want to turd it?","turdfinal",2);
				} else if (cardstatus[zoomedcard] == 1 && GlobalVariables.localsave.cardcollectionstatus_gold[zoomedcard] > 0) {
					//golden support
					showConfirmationCanvas("Turding this card will remove engoldenation!\nAre you sure you want to continue?","turdfinal",2);
				} else if (cardstatus[zoomedcard] <= 0) {
					//cant turd because this card is not owned
					showConfirmationCanvas("Buddy! You don't own this card,\nso you can't turn it into turds.","",1);
				}
			}
		} else if (whichbtn == 2) { //buy button
			if(screenstate == 2)
			{
				logMessage("attempting to buy "+zoomedcard);
				// Building needs at least card_cost turds; otherwise a one-button notice explains
				// how to earn them.
				if (currency_turds >= card_cost) {
					showConfirmationCanvas("Are you sure you want to spend "+card_cost+" turds\nto build this card?","buildcard",2);
				} else if (currency_turds < card_cost) {
					showConfirmationCanvas("Sadly, you don't have enough turds.\nEarn turds by ''turding'' cards you own.","",1);
				}
			}
		}
	}

	/// <summary>
	/// Captured before the count changes, so a gold card turded down to -1 still earns the fivefold
	/// payout in addTurds.
	/// </summary>
	private bool turded_card_was_gold = false;
	/// <summary>
	/// Removes one copy, or all copies but one, locks input, and animates the card toward the turd
	/// effect. The payout, save and grid update happen in doTurdAnim one second later.
	/// </summary>
	private void turdCard(bool multiturd) {
		numcards_turded = 1; //set number of cards to turd-value.
		if(GlobalVariables.localsave.cardcollectionstatus_gold[zoomedcard] > 0) {
			turded_card_was_gold = true; //used to calculate bonus later
		} else {
			turded_card_was_gold = false;
		}
		screenstate = 99;
		largecardcanvasobj.SetActive(false);
		LeanTween.rotate(largecard,new Vector3(0,0,0),1f).setEaseInOutQuart();
		LeanTween.scale(largecard,new Vector3(0.9f,0.9f,0.9f),0.9f).setEaseInOutQuart();
		// For example, with 5 copies a single turd leaves 4. Turding all duplicates sets the count
		// to 1 and records 4 copies turded.
		if (!multiturd) {
			cardstatus[zoomedcard] = cardstatus[zoomedcard] - 1;
		} else {
			//turd all duplicates, keep one copy
			numcards_turded = cardstatus[zoomedcard] - 1;
			cardstatus[zoomedcard] = 1;
		}

		// The achievement fires when card 45's count drops below 1 from turding.
		if (zoomedcard == 45 && cardstatus[zoomedcard] < 1) { //no more Mozart card >:(
			AchievementSetter.setAchievement("TURD_MOZART");
		}
		sfx_buttons[4].Play();

		//set status to -1 if 0 after loosing a card.
		if (cardstatus[zoomedcard] == 0) {
			GlobalVariables.localsave.cardcollectionstatus_gold[zoomedcard] = 0;
			cardstatus[zoomedcard] = -1;
		}

		//activate card particles off
		activateCardParticles(hotdog_rainbow_particles, false);
		activateCardParticles(goldcard_particles, false);

		// doTurdAnim runs after the one-second rotate and scale settle.
		Invoke("doTurdAnim",1f);
	}

	/// <summary>
	/// Flashes the screen, moves the card to the turd effect, pays out, saves, redraws the grid,
	/// and returns control through endTurdAnimation after 2.2 seconds.
	/// </summary>
	private void doTurdAnim() {
		//flash the screen
		if (GlobalVariables.localsettings.acc_reduceflashing == false) {
			cardflashsprite.color = new Color(1f,1f,1f,1f);
			LeanTween.alpha(cardflash,0f,0.75f).setEaseInQuart();
		}

		//move steaming turd center and do the cool turd part effect.
		largecard.transform.position = new Vector3(-80f,15f,8.5f);
		largecard.transform.localScale = new Vector3(1f,1f,1f);
		turdparts1.Play();
		turdparts2.Play();
		turdparts3.Play();
		// A card turded down to -1 stays faded with no shine.
		if(cardstatus[zoomedcard] == -1)
		{
			largecardshine.SetActive(false);
			LeanTween.alpha(largecard,0.1f,0.01f);
		} else {
			LeanTween.alpha(largecard,1f,0.01f);
		}
		LeanTween.move(largecard,new Vector3(-80,0,8.5f),0.75f).setDelay(1.5f).setEaseOutQuint();
		// The payout is added before tryToSaveCollection, so the saved turd total includes it.
		addTurds(numcards_turded);
		setGridSprites();
		setLargeCardText(cardstatus[zoomedcard]);
		tryToSaveCollection();
		Invoke("endTurdAnimation",2.2f);
	}

	/// <summary>
	/// Re-applies particles and the gold button for the new count, fades the buttons back in, and
	/// returns to screenstate 2.
	/// </summary>
	private void endTurdAnimation() {
		//do all the particles
		checkCardParticles(zoomedcard);
		checkEngoldenateButton(zoomedcard);

		largecardcanvasobj.transform.GetComponent<CanvasGroup>().alpha = 0f;
		LeanTween.alphaCanvas(largecardcanvasobj.transform.GetComponent<CanvasGroup>(),1f,0.12f);
		largecardcanvasobj.SetActive(true);
		screenstate = 2;
	}

	/// <summary>
	/// Shows the gold button only when the save holds at least 10 copies, the card is not already
	/// gold, and the champion flag is set.
	/// </summary>
	private void checkEngoldenateButton(int cardindex) {

		//check if eligeable for gold and show button if this card isnt already gold + chapter 6 needs beat.
		if (GlobalVariables.localsave.cardcollectionstatus[cardindex] > 9 && GlobalVariables.localsave.cardcollectionstatus_gold[cardindex] == 0 && GlobalVariables.localsave.progression_trombone_champ) {
			btn_engoldenate.SetActive(true);
		} else {
			btn_engoldenate.SetActive(false);
		}
	}

	/// <summary>
	/// Card 36 with 10 or more copies, or gold, plays the rainbow particles. Any other gold, owned
	/// card plays the gold particles. Otherwise both systems are switched off.
	/// </summary>
	private void checkCardParticles(int cardindex) {
		//check which card
		if ((cardindex == 36 && cardstatus[36] >= 10) || (cardindex == 36 && GlobalVariables.localsave.cardcollectionstatus_gold[36] > 0)) { //hot dog dog turd
			//play rainbow disco ball
			if (GlobalVariables.localsettings.acc_reduceflashing == false) {
				activateCardParticles(hotdog_rainbow_particles, true);
			}
		//check if golden AND owned.
		} else if (GlobalVariables.localsave.cardcollectionstatus_gold[cardindex] > 0 && GlobalVariables.localsave.cardcollectionstatus[cardindex] > 0) {
			if (GlobalVariables.localsettings.acc_reduceflashing == false) {
				activateCardParticles(goldcard_particles, true);
			}
		} else {
			//turn both off in case we are transitioning between ones.
			activateCardParticles(hotdog_rainbow_particles, false);
			activateCardParticles(goldcard_particles, false);
		}
	}

	/// <summary>
	/// Deducts the cost, adds one copy and saves immediately, while a five-second build effect
	/// runs. stopturdparts then reveals the result.
	/// </summary>
	private void buildCard() {

		sfx_buttons[3].Play();
		LeanTween.moveY(largecard,-15f,0.5f).setEaseInOutQuart();
		screenstate = 99;
		largecardcanvasobj.SetActive(false);
		// The counter tweens from the old total to the new one over 5 seconds. For example, 1,000
		// turds count down to 601.
		LeanTween.value(currency_turds,currency_turds-card_cost, 5f).setOnUpdate(
		(float val) =>
		{
			currency_turds = Mathf.FloorToInt(val);
			setTootsAndTurds();
		}
		);
		var turdeffect1emission = turdbuildparts1.emission;
		var turdeffect2emission = turdbuildparts2.emission;
		var cointpemission = cointp.emission;
		if (GlobalVariables.testScreenRatio() == 1610) {
			cointp.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-25,0,0);
		}
		cointpemission.rateOverTime = 10f;
		// The effect ramps over 5 seconds to 20 and 60 particles per second, with the glow
		// reaching 0.75 opacity.
		LeanTween.value(0f,1f, 5f).setOnUpdate(
		(float val) =>
		{
			turdeffect1emission.rateOverTime = (val*20f);
			turdeffect2emission.rateOverTime = (val*60f);
			turdbrownglow.color = new Color(0.5f,0.25f,0f,val*0.75f);
		}
		);
		activateCardParticles(hotdog_rainbow_particles, false);
		activateCardParticles(goldcard_particles, false);
		Invoke("stopturdparts",5.1f);
		// The field is set to its final value here so the save below stores it, even while the
		// tween above keeps rewriting it each frame.
		currency_turds = currency_turds - card_cost;
		// A formerly owned card at -1 would reach 0, so it is bumped to 1.
		cardstatus[zoomedcard] = cardstatus[zoomedcard] + 1;
		if (cardstatus[zoomedcard] == 0)
		{
			logMessage("skipped 0 state");
			cardstatus[zoomedcard] = 1;
		}
		setGridSprites();
		tryToSaveCollection();
	}

	/// <summary>
	/// Runs 5.1 seconds into a build. It stops the effects, pops the card back with its new art and
	/// count, and restores the buttons one second later.
	/// </summary>
	public void stopturdparts() {
		var cointpemission = cointp.emission;
		cointpemission.rateOverTime = 0f;
		largecard.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
		largecard.transform.position = new Vector3(-80f,0f,8.5f);
		if (GlobalVariables.localsettings.acc_reduceflashing == false) {
			cardflashsprite.color = new Color(1f,1f,1f,1f);
			LeanTween.alpha(cardflash,0f,0.75f).setEaseInQuart();
		}
		turdparts1.Play();
		setLargeCardArt(zoomedcard);
		setLargeCardText(cardstatus[zoomedcard]);
		largecardshine.SetActive(true);
		LeanTween.scale(largecard,new Vector3(1f,1f,1f),0.75f).setEaseOutQuart();
		var turdeffect1emission = turdbuildparts1.emission;
		var turdeffect2emission = turdbuildparts2.emission;
		turdeffect1emission.rateOverTime = 0f;
		turdeffect2emission.rateOverTime = 0f;
		turdbrownglow.color = new Color(0.5f,0.25f,0f,0f);
		Invoke("reactivateGUI",1f);
	}
	private void reactivateGUI () {
		checkCardParticles(zoomedcard);
		checkEngoldenateButton(zoomedcard);
		largecardcanvasobj.transform.GetComponent<CanvasGroup>().alpha = 0f;
		LeanTween.alphaCanvas(largecardcanvasobj.transform.GetComponent<CanvasGroup>(),1f,0.2f);
		largecardcanvasobj.SetActive(true);
		screenstate = 2;
	}

	/// <summary>
	/// Handles the first button. For "multiturd", that button is "Just one", so it turds a single
	/// copy. An empty action just closes the box.
	/// </summary>
	public void clickConfirmationOK() {
		hideConfirmationCanvas();
		if (confirmationaction == "turdfinal" || confirmationaction == "multiturd") {
			sfx_buttons[2].Play();
			turdCard(false);
		} else if (confirmationaction == "buildcard") {
			sfx_buttons[2].Play();
			buildCard();
		} else if (confirmationaction == "buypack") {
			sfx_buttons[2].Play();
			showSackCanvas();
		} else if (confirmationaction == "engoldenate") {
			sfx_buttons[2].Play();
			bagsfx[5].Play();
			engoldenateCard();
		} else {
			sfx_buttons[1].Play();
		}
	}

	/// <summary>
	/// The middle button exists only in the three-button layout, so only "multiturd" acts here,
	/// turding all duplicates.
	/// </summary>
	public void clickConfirmationOkSecond() {
		if (confirmationaction == "multiturd") {
			sfx_buttons[2].Play();
			turdCard(true);
		}
		hideConfirmationCanvas();
	}

	/// <summary>
	/// Only a cancelled sack purchase needs the music swapped back, because only buyPack faded it.
	/// </summary>
	public void clickConfirmationCancel() {
		sfx_buttons[0].Play();
		if (confirmationaction == "buypack") {
			fadeMus(1,false);
			fadeMus(0,true);
		}
		hideConfirmationCanvas();
	}

	//sack stuff
	private void showSackCanvas() {
		// Starts a purchase. It resets the opened-sack count, tweens toots down by pack_cost ×
		// chosen sacks (for example 3 × 499 = 1,497), and begins the first sack phase.
		AchievementSetter.setAchievement("CARD_SACK");
		multipurchase_opened_sacks = 0; //spawn new cards.
		bagsfx[8].Play();
		var coinpemission = coinp.emission;
		if (GlobalVariables.testScreenRatio() == 1610) {
			coinp.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-25,0,0);
		}
		coinpemission.rateOverTime = 10f;
		LeanTween.value(currency_toots,currency_toots - (pack_cost*multipurchase_chosenpacks), 1.5f).setOnUpdate(
		(float val) =>
		{
			currency_toots = Mathf.FloorToInt(val);
			setTootsAndTurds();
		});
		Invoke("stopcoinparts",1.5f);
		fadeMus(1,false);
		// The purchase music layer fades out before the sack appears.
		beginSackPhase(false);
	}
	/// <summary>
	/// Shows the sack canvas and locks input with 999, then drops the sack after 1.5 seconds, or
	/// after 0.25 seconds for the next sack in a multi-purchase.
	/// </summary>
	private void beginSackPhase(bool fastdrop) {
		sackclickcount = 0;
		screenstate = 999;
		sackcanvas.SetActive(true);
		clicksacktext.color = new Color(1,1,1,0);
		sackcg.alpha = 0f;
		thesack.transform.localPosition = new Vector3(-40,245,-75f);
		LeanTween.alphaCanvas(sackcg,1f,0.25f).setEaseInOutQuart();
		if (fastdrop == false) {
			Invoke("startSackDrop",1.5f);
		} else {
			Invoke("startSackDrop",0.25f);
		}
	}
	/// <summary>
	/// Drops the sack with a bounce and opens it to clicks with screenstate 5.
	/// </summary>
	private void startSackDrop() {
		screenstate = 5;
		LeanTween.alphaText(clicksacktext.rectTransform,0.5f,1f).setEaseInOutQuart();
		LeanTween.moveLocalY(thesack,-140f,0.75f).setEaseOutBounce();
		bagsfx[7].Play();
	}
	/// <summary>
	/// Invoked when the 1.5 second toot tween ends, to stop the coin particles.
	/// </summary>
	private void stopcoinparts() {
		var sackcoinep = coinp.emission;
		sackcoinep.rateOverTime = 0f;
	}
	/// <summary>
	/// Each click in screenstate 5 plays the next bag sound and jolts the sack with a random tilt
	/// and stretch. The fifth click opens the sack, draws four cards, shows them, and saves.
	/// </summary>
	public void clickTheSack() {
		if (screenstate == 5) {
			bagsfx[sackclickcount].Play();
			sackclickcount++;
			float randomrot1 = Random.Range(0,40);
			float randomrot2 = Random.Range(0,40);
			float randomrot3 = Random.Range(-40,40);
			// Reduced flashing cuts the random tilt to a tenth and uses a gentler fixed scale.
			if (GlobalVariables.localsettings.acc_reduceflashing) {
				randomrot1 *= 0.1f;
				randomrot2 *= 0.1f;
				randomrot3 *= 0.1f;
				thesack.transform.localScale = new Vector3(9.25f,9.25f,9.25f);
			} else {
				thesack.transform.localScale = new Vector3(Random.Range(10f,24f),9f,9f);
			}
			thesack.transform.localEulerAngles = new Vector3(randomrot1,160+randomrot2,randomrot3);
			LeanTween.rotateLocal(thesack,new Vector3(0,180,0),0.25f).setEaseOutQuart();
			LeanTween.scale(thesack,new Vector3(9f,9f,9f),0.1f).setEaseOutQuart();
		}
		// The count only rises inside the screenstate 5 branch, so reaching 5 needs five accepted
		// clicks.
		if (sackclickcount > 4) {
			if (GlobalVariables.localsettings.acc_reduceflashing == false) {
				sackp.emission.SetBursts(new ParticleSystem.Burst[]{
					new ParticleSystem.Burst(0, 30)
				});
				sackp.Play();
			}
			screenstate = 4;
			sackclickcount = 0;
			sackcg.alpha = 0f;
			sackcanvas.SetActive(false);
			fadeCurrencyCanvas(0f);
			pickRandomCards();
			showFlippyCards();
			tryToSaveCollection();
		}
	}


	/// <summary>
	/// Clears the open flag that hover, card clicks and the multi-purchase flow check, then hides
	/// the box at once.
	/// </summary>
	private void hideConfirmationCanvas() {
		confirmcanvasopen = false;
		confirmcanvasobj.SetActive(false); //or any other animation!
		confirmcanvasgrp.alpha = 0f;
	}

	/// <summary>
	/// Each turded copy pays one random value from 100 to 199. Gold cards pay five times that. For
	/// example, 3 copies at 150 give 450, or 2,250 when gold.
	/// </summary>
	private void addTurds(int numcards) {
		int bonus = 100+Random.Range(0,100);
		int totalturds = bonus*numcards;
		if(turded_card_was_gold)
		{
			totalturds = totalturds * 5; //5x bonus!
		}
		logMessage("turding "+numcards+" cards for "+totalturds+" turds.");
		int startturds = currency_turds;
		currency_turds = currency_turds + totalturds;
		int endturds = currency_turds;
		// The field already holds the new total; only the label counts up to it.
		tweenTurdVal(startturds,endturds);
	}

	/// <summary>
	/// Drains the summon charge, then runs state-specific work: secret-card shakes and Escape to
	/// exit while browsing, or the background spin, mouse-driven tilt and Escape to close in the
	/// large view.
	/// </summary>
	void Update() {

		// The charge drops by elapsed seconds and is clamped at 0, so slow candle clicks never
		// reach the threshold.
		if (demonsummon > 0) {
			demonsummon -= Time.deltaTime;
		} else if (demonsummon < 0) {
			demonsummon = 0;
		}

		if (screenstate == 1 && demoncanvas.activeSelf == false) {
			if (Input.GetKeyDown(KeyCode.Escape)) {
				clickBack();
			}
			shakecount -= Time.deltaTime;
			if (shakecount <= 0) {
				shakecount = Random.Range(7,13);
				// Only owned copies of cards 22 and 45 can shake. One of them is picked at random
				// every 7 to 12 seconds.
				if (cardstatus[22] > 0 || cardstatus[45] > 0) {
					List<int> options = new List<int>();
					if (cardstatus[22] > 0) {
						options.Add(22);
					}
					if (cardstatus[45] > 0) {
						options.Add(45);
					}
					int choice = Random.Range(0,options.Count);
					GameObject cardref = allgridcards[options[choice]];
					LeanTween.moveLocalY(cardref,cardref.transform.localPosition.y+0.05f,0.04f).setEaseOutQuart().setLoopCount(4).setLoopPingPong();
					LeanTween.rotateX(cardref,Random.Range(-20,20),0.05f).setEaseOutQuart().setLoopCount(4).setLoopPingPong();
					LeanTween.rotateY(cardref,Random.Range(-20,20),0.05f).setEaseOutQuart().setLoopCount(4).setDelay(0.1f).setLoopPingPong();
					AudioSource shakeaudio = sfx_shakecard[0];
					// The int range gives 0–99, so the second sound plays for 51–99, 49 times in
					// 100.
					if(Random.Range(0,100) > 50) {
						shakeaudio = sfx_shakecard[1];
					}
					shakeaudio.pitch = 1f+Random.Range(-0.2f,0.2f);
					shakeaudio.Play();
					shakeaudio = null;
					options = null;
				}
			}
		} else if (screenstate == 2) {
			// Escape closes the large view only when no confirmation box is showing.
			if (Input.GetKeyDown(KeyCode.Escape) && confirmcanvasobj.activeSelf == false) {
				clickCloseButton();
			}

			//Move card bgs
			cardbg1.transform.Rotate(new Vector3(0f,0f,-20f*Time.deltaTime));
			cardbg2.transform.Rotate(new Vector3(0f,0f,-20f*Time.deltaTime));

			//Screen pos to rot:
			float rot_x = Input.mousePosition.x/Screen.width - 0.5f;
			if (rot_x < -maxmousepos) {rot_x = -maxmousepos;}
			else if (rot_x > maxmousepos) {rot_x = maxmousepos;}
			float rot_y = Input.mousePosition.y/Screen.height - 0.5f;

			//rotate large card
			if ((zoomedcard == 36 && cardstatus[zoomedcard] >= 10) || (zoomedcard == 36 && GlobalVariables.localsave.cardcollectionstatus_gold[36] > 0)) { //rainbow shaky rot
				largecard.transform.eulerAngles = new Vector3(rot_y*25+(Mathf.Sin(cardshake+0.3f)*0.1f),rot_x*(-90)+(Mathf.Sin(cardshake+0.6f)*0.1f),(Mathf.Sin(cardshake)*0.1f));
				cardshake += Time.deltaTime*50f;
				if (cardshake > 6.282) { //2pi rads
					cardshake = 0;
				}
			} else {
				//Card normal rot
				largecard.transform.eulerAngles = new Vector3(rot_y*25,rot_x*(-90),0f);
			}
		} else if (screenstate == 99) {
			//Move card bgs
			cardbg1.transform.Rotate(new Vector3(0f,0f,-20f*Time.deltaTime));
			cardbg2.transform.Rotate(new Vector3(0f,0f,-20f*Time.deltaTime));
		}
	}

	/// <summary>
	/// The body is empty, so every logMessage call in this class has no effect.
	/// </summary>
	private void logMessage(string msg) {
	}

	/// <summary>
	/// For track 2, starts the demon loop from the beginning (if menu music is on) or stops it.
	/// Other tracks fade their volume over 0.25 seconds.
	/// </summary>
	private void fadeMus(int track, bool fadein) {
		if (track == 2) { //the demon
			if (fadein == true) {
				if (GlobalVariables.menu_music) {
					bgmus3.time = 0f;
					bgmus3.Play();
				}
			} else {
				bgmus3.Stop();
			}
		}
		// Track 0 fades bgmus1 to or from full volume, and track 1 fades bgmus2 to or from 0.3.
		// Track 2 skips the volume tween below.
		float trackvol = 1f;
		AudioSource thetrack = new AudioSource();
		if (track == 0) {
			thetrack = bgmus1;
		} else if (track == 1) {
			trackvol = 0.3f;
			thetrack = bgmus2;
		}
		float startvol = trackvol;
		float endvol = 0f;
		if (fadein == true) {
			startvol = 0f;
			endvol = trackvol;
		}
		if (track != 2) {
			LeanTween.value(startvol,endvol,0.25f).setOnUpdate(
			(float val) =>
			{
				thetrack.volume = val;
			}
			);
		}
	}

	/// <summary>
	/// Counts only the turd label from the old to the new total over 0.75 seconds, floored and
	/// grouped for display; currency_turds itself is untouched.
	/// </summary>
	private void tweenTurdVal(int startval, int endval) {
		LeanTween.value(startval,endval, 0.75f).setEaseInOutQuad().setOnUpdate(
		(float val) =>
		{
			turdcounter.text=Mathf.Floor(val).ToString("n0")+" Turds"; //increaseing coin count - no font needed anymore! PHEW
		}
		);
	}
}
