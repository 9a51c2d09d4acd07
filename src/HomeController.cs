/*
 * Runs the home screen menu: it loads the saved settings and save state into the menu's controls,
 * animates the menu, and sends each main button to a scene load, a slide-in panel or a popup.
 * Start fills every dropdown, slider and toggle from GlobalVariables.localsettings and records the
 * graphics choices as the revert point. It then parks the full-screen panels off screen at x 1920
 * and starts the looping LeanTween animations. Update counts down the shared click cooldown
 * waitforclick and the 8-second graphics confirmation, turns the trombone wheel toward the mouse
 * and scrolls the hover description. Panel handlers write the control values back into
 * localsettings when they close. A scene change goes through fadeAndLoadScene, which stores
 * loadsceneindex, and then loadscene, which reads it once the fade completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using UnityEngine.UI;
using Steamworks;
using UnityEngine.Audio;
using Rewired;

/// <summary>
/// Menu controller for the home scene; many public methods here are meant to be called by UI
/// buttons, sliders and toggles, and most of them use waitforclick as a shared cooldown.
/// </summary>
public class HomeController : MonoBehaviour
{
	/// <summary>
	/// When set, Awake loads the save, the settings and the level data itself, so the scene can be
	/// started without passing through whatever scene normally loads them first.
	/// </summary>
	public bool dev_mode = false;
	/// <summary>
	/// Written by fadeAndLoadScene and read by loadscene when the fade finishes; 0, 1, 3, 4 and 6
	/// map to named scenes and any other value is used as a build index.
	/// </summary>
	private int loadsceneindex;

	/// <summary>
	/// Counts clicks on the hidden button; only the tenth click acts, so clicks after that do
	/// nothing until a new controller instance starts from zero.
	/// </summary>
	private int secretbuttoncounter;
	/// <summary>
	/// Seconds left before another guarded click is accepted. Handlers test it with == 0, which
	/// works because Update clamps it to exactly 0 rather than leaving a small negative number.
	/// </summary>
	private float waitforclick;

	public GameObject bgsphere;
	public GameObject champsticker;
	/// <summary>
	/// Stays null unless the champion sticker is shown, and Update only colour-cycles the sticker
	/// when it is not null.
	/// </summary>
	private Image champstickerimg;
	public GameObject playtest_stamp;

	public AudioSource sfxobj;
	public AudioSource musobj;
	public AudioSource mushowto;
	public AudioSource sfxhoverobj;
	public AudioClip[] allsfx = new AudioClip[3]; //0 = close panel, 1 = open panel, 2 = hover button

	public CanvasGroup screenfade; //fade the scene in with this white divider
	public CanvasGroup screenflash; //this white screen will flash once or twice
	public GameObject fullcanvas; //for animating, zooming in
	private RectTransform fullcanvasr;

	public GameObject canvasyesno; //this check if user wants to keep graphic settings they clicked
	/// <summary>
	/// Seconds left for the player to confirm new graphics settings; while it is above 0, Update
	/// shows its floor in countdowntext, and it reverts the settings when it reaches 0.
	/// </summary>
	private float countdowntimer;
	public Text countdowntext;

	//--------------button panel vars
	public GameObject[] btncontainers = new GameObject[8]; //the parent objects for our button assets; we'll flip it to scale up
	public GameObject[] alltexcontainers = new GameObject[8]; //texture container to scale with LeanTween
	private GameObject[] allbtnoutlines = new GameObject[8]; //all button outlines in an array for showing hover status
	private CanvasGroup[] alldotc = new CanvasGroup[8]; //opacity of the texture containers

	private GameObject[] paneltxts = new GameObject[8]; //text container to bounce the text

	//this one sets the text in the description box that appears in the bottom left when hovering over a button

	private string[] buttonstrings = new string[] {
		"play the trombone along with a collection of amazing songs!",   //also never translate this one - it's all translated in the levelselect controller!
		"Collect all 50 tromboner cards!",
		"Scared? No shame in being a coward and quitting the fun game!",
		"Freely practice playing the trombone without backing tracks!",
		"Explore the forgotten chamber that houses the treble clef tootvessel!",
		"See some names!",
		"It's just some settings!",
		"Learn how the game works in excruciating detail!"
	};

	/// <summary>
	/// Scroll limits for the hover description, in the same order as buttonstrings. setDescText
	/// negates each value and adds 40 to get the x position the text must pass before it wraps. For
	/// example, index 5 gives 550, a limit of -510 and a 1040-unit trip from 530, which takes 2.6
	/// seconds at 400 units per second.
	/// </summary>
	private int[] buttonstringlengths = new int[] {
		1860,
		1000,
		2060,
		1900,  
		2200,
		550,
		760,
		1650,
	};
	//--------------END button panel vars

	//------------------scrolling text vars
	public GameObject allpaneltxt;
	public GameObject desctextobj;
	private RectTransform desctextrect;
	/// <summary>
	/// Left-most x of the scrolling description before Update wraps it back to 530; set by
	/// setDescText.
	/// </summary>
	private int desctxtlimit;
	/// <summary>
	/// True while a main button is hovered; Update moves the description text only while this is
	/// set.
	/// </summary>
	private bool descscrolling;
	private Text desctext;
	public CanvasGroup desctextcanvas;
	//------------------end scrolling text vars

	public GameObject trombonewheel;
	public GameObject text_tromb;
	public GameObject text_champ;

	public GameObject firsttime_obj;

	//----------------------credits panel variables
	public GameObject fullcreditspanel;
	public GameObject allcredits; //contains the names, we want to animate it
	public GameObject creditwave;
	public GameObject creditdots;
	public GameObject creditdots2;
	//------------------------end credits panel variables

	public AudioMixer mastervol; //access the master volume

	//settings variables
	public GameObject fullsettingspanel; //the entire panel

	public GameObject settingswave;
	public GameObject settingsdots;
	public GameObject settingsdots2;

	public GameObject graphicspanel;

	[SerializeField] private Text cur_res;
	[SerializeField] private Text cur_fs;
	[SerializeField] private Text cur_vsync;
	[SerializeField] private Text cur_latency;
	[SerializeField] private Text cur_levelscrolling;
	[SerializeField] private Text cur_acc_settings;
	public int homescreen_latency; //takes a default value from global variables to start

	//------------ basic controls settings
	public GameObject controlspanel;
	public GameObject controlspanel_keyboard;
	public GameObject setting_tog_abs;
	public GameObject setting_tog_rel;
	public GameObject setting_tog_calibrate;
	public Text label_sens;
	public Text label_smooth;
	[SerializeField] private Toggle set_tog_disable_mouse;

	public Text cur_controltext1;
	public Text cur_controltext2;
	public Text cur_controltext3;

	public Text label_buffer;
	public GameObject bufferpanel;

	//testing zone vars
	[Header("Testing Zone")]
	public GameObject controltest_camera;
	public GameObject controltest_panel;
	public TestControlScript controltest_script;

	public Text testing_zone_mouse_text;

	/// <summary>
	/// The popup most recently opened by openPopupPanel (or set by keyboardFirstTimeOK).
	/// killOpenPopup deactivates whatever this names when a close fade ends, so closing relies on
	/// it still pointing at the panel being closed.
	/// </summary>
	private GameObject currentpopup;

	public GameObject latencypanel;

	public GameObject popup_accessibility;
	//------------

	//------------------how to play panel
	private int howto_currentpage;
	public GameObject howtoplaypanel; //we'll want to animate this
	public GameObject howtowave;
	public GameObject howtodots1;
	public GameObject howtodots2;
	public RectTransform arrowrect; //movable arrow
	public GameObject howtocontent; //we'll access the individual pages through this
	private RectTransform howtocontentr; //rect transform for howtocontent
	/// <summary>
	/// Off-screen y where setPagePos places the new how-to page before it slides in;
	/// activateHowToPage sets it to +1250 or -1250 depending on the scroll direction.
	/// </summary>
	private float pageyval;
	//------------------END how to play panel


	//---------quit panel
	public GameObject fullquitpanel;

	//---------number of players popup
	public GameObject popup_numplayers;

	//settings variables
	public Text confirm_setting_headline;

	public Dropdown set_drp_fullscreenmode;
	public Dropdown set_drp_resolution;
	public Dropdown set_drp_framerate;
	public Dropdown set_drp_antialiasing;

	/// <summary>
	/// Graphics choices from the last confirmed (or startup) state; cancelResChange restores the
	/// dropdowns and toggle to these, and confirmResChange replaces them.
	/// </summary>
	private int last_chosen_resolution;
	private int last_chosen_screenmode;
	private bool last_chosen_vsync;
	private int last_chosen_framerate;
	private int last_chosen_antialiasing;

	public Toggle set_tog_vsync;
	public Slider set_sld_volume;
	public Slider set_sld_volume_tromb;
	public Slider set_sld_volume_airhorn;
	public Slider set_sld_volume_music;
	public Dropdown set_drp_baboon_qty;
	public Dropdown set_drp_baboon_pref;
	public Dropdown set_drp_mousecontrol;
	public Slider set_sld_mousespeed;
	public Slider set_sld_mousesmooth;
	public Text vol_label_master;
	public Text vol_label_tromb;
	public Text vol_label_airhorn;
	public Text vol_label_music;
	public Slider set_sld_buffer;

	[Header("Accessibility Settings")]
	[SerializeField] private Toggle set_tog_accessb_jumpscare;
	[SerializeField] private Toggle set_tog_accessb_flashing;
	[SerializeField] private Toggle set_tog_accessb_songbgs;
	[SerializeField] private Toggle set_tog_accessb_chestclicks;
	[SerializeField] private Toggle set_tog_accessb_hatches;
	[SerializeField] private Toggle set_tog_accessb_nobloom;
	[SerializeField] private Toggle set_tog_accessb_autotoot;
	[SerializeField] private Toggle set_tog_mute_song_previews;

	public SaveIconAnimator saveanim;
	//settings end variables

	//----------------------------------stuff for extended credits
	private int credits_page;
	public GameObject credits_prev_button;
	public GameObject credits_next_button;
	/// <summary>
	/// Must hold at least one page, because activateExtendedCreditsPage indexes element 0 from
	/// Start onward.
	/// </summary>
	public GameObject[] credits_pages = new GameObject[0];


	public CanvasGroup ext_credits_cg;
	public GameObject ext_credits_go;
	//----------------------------------end stuff for extended credits

	//aspect ratio shit
	public UnityEngine.UI.CanvasScaler maincanscale;

	//keyboard stuff
	public SettingsKeyboardButtonSelector[] keyboard_buttons;
	[SerializeField] private GameObject keyboardPopupPanel;
	[SerializeField] private CanvasGroup keyboardPopupPanelCanvas;


	/// <summary>
	/// Awake runs before any Start, so in dev mode the globals are filled before Start reads
	/// localsave and localsettings.
	/// </summary>
	void Awake () {
		//for testing
		if(dev_mode){
			SaverLoader.loadSavedGame();
			SaverLoader.tryToLoadSettings(false); //we want to load the settings if we have
			SaverLoader.loadLevelData();
		}
		//end for testing
	}

	/// <summary>
	/// The order matters: panels are parked and deactivated before the saved values go into the
	/// controls, and the last_chosen snapshot is taken after those values are set.
	/// </summary>
	void Start () {


		// CanvasScaler matchWidthOrHeight 0 scales the UI by screen width and 1 by height; width
		// is used only when testScreenRatio returns 1610.
		if(GlobalVariables.testScreenRatio() == 1610)
		{
			maincanscale.matchWidthOrHeight = 0.0f;
		}
		else
		{
			maincanscale.matchWidthOrHeight = 1.0f;
		}

		popup_numplayers.SetActive(false);
		graphicspanel.SetActive(false);
		latencypanel.SetActive(false);

		//check if the player has -already- identified the champion! If so, turn on the trombone champ sticker. otherwise don't have it be obvious!
		if(!GlobalVariables.localsave.progression_trombone_champ){
			champsticker.SetActive(false);
			// Left null so the colour cycling in Update is skipped for players who have not
			// reached the champion progression.
			champstickerimg = null;
		}
		else
		{
			champsticker.SetActive(true);
			champstickerimg = champsticker.transform.GetComponent<Image>();
		}



		playtest_stamp.SetActive(false);
		// Both locked labels start hidden; the lock checks below turn one back on and blank that
		// button's image when its mode flag is set.
		allpaneltxt.transform.GetChild(4).GetChild(0).gameObject.SetActive(false); //playtest locked text
		allpaneltxt.transform.GetChild(1).GetChild(0).gameObject.SetActive(false); //cards locked text

		//check if any homescreen locking is active
		if(GlobalVariables.classroom_mode){
			// Index 4 is the playtest button and index 1 the cards button, in both buttonstrings
			// and the allpaneltxt children.
			buttonstrings[4] = "Sorry! This feature is locked in this mode!"; //update playtest description to tell player why it's locked
			allpaneltxt.transform.GetChild(4).GetComponent<Image>().color = new Color(1,1,1,0);
			allpaneltxt.transform.GetChild(4).GetChild(0).gameObject.SetActive(true); //turn on the playtest locked text
		}
		if(GlobalVariables.lockcardscreen){
			buttonstrings[1] = "Sorry! This feature is locked in this mode!"; //update cards description to tell player why it's locked
			allpaneltxt.transform.GetChild(1).GetComponent<Image>().color = new Color(1,1,1,0);
			allpaneltxt.transform.GetChild(1).GetChild(0).gameObject.SetActive(true); //turn on the cards locked text
		}
		//end homescreen locking checks


		howtoplaypanel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1920,0,0);
		// Each full-screen panel starts 1920 units to the right and inactive; creditPanel,
		// settingPanel, quitPanel and howToPlayPanel slide them to x 0 and back.
		howtoplaypanel.SetActive(false);

		//----------------------credits
		fullcreditspanel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1920,0,0);
		fullcreditspanel.SetActive(false);

		//settings
		fullsettingspanel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1920,0,0);
		fullsettingspanel.SetActive(false);

		//quit panel
		fullquitpanel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1920,0,0);
		fullquitpanel.SetActive(false);

		// Makes sure the graphics confirmation dialog is hidden on entry, so it does not show at
		// startup.
		if(canvasyesno.activeInHierarchy){
			canvasyesno.SetActive(false);
		}

		//we should load the current settings and display it
		logMessage("INITIALIZE SETTINGS MENU!!");
		set_tog_vsync.isOn = GlobalVariables.localsettings.vsync;
		set_sld_volume.value = GlobalVariables.localsettings.maxvolume;
		set_sld_volume_tromb.value = GlobalVariables.localsettings.maxvolume_tromb;
		set_sld_volume_airhorn.value = GlobalVariables.localsettings.maxvolume_airhorn;
		set_sld_volume_music.value = GlobalVariables.localsettings.maxvolume_music;

		// The toggle shows whether previews play, so it is the inverse of the stored mute flag;
		// tryToSaveSettings inverts it back.
		set_tog_mute_song_previews.isOn = !GlobalVariables.localsettings.mute_previews;
		
		set_drp_baboon_qty.value = GlobalVariables.localsettings.baboonqty;
		set_drp_baboon_pref.value = GlobalVariables.localsettings.baboonpref;

		set_drp_fullscreenmode.value = GlobalVariables.localsettings.fullscreenmode;
		set_drp_antialiasing.value = GlobalVariables.localsettings.antialiasing;

		// Maps the stored frame rate to dropdown indices (0=144, 1=60, 2=30, 3=120), the inverse
		// of getFramerateFromDropdown. Any other stored value shows as index 0, so it is saved
		// back as 144.
		if(GlobalVariables.localsettings.targetframerate == 30){
			set_drp_framerate.value = 2;
		}
		else if (GlobalVariables.localsettings.targetframerate == 60){
			set_drp_framerate.value = 1;
		}
		else if(GlobalVariables.localsettings.targetframerate == 120){
			set_drp_framerate.value = 3;
		}
		else{
			set_drp_framerate.value = 0;
		}

		// Snapshot used as the revert point if the first graphics change is not confirmed.
		last_chosen_framerate = set_drp_framerate.value;
		last_chosen_screenmode = set_drp_fullscreenmode.value;
		last_chosen_vsync = set_tog_vsync.isOn;
		last_chosen_antialiasing = set_drp_antialiasing.value;

		homescreen_latency = GlobalVariables.localsettings.latencyadjust;

		// The toggle means jumpscares are switched off, so it holds the inverse of the jumpscare
		// setting.
		set_tog_accessb_jumpscare.isOn = !GlobalVariables.localsettings.jumpscare;
		set_tog_accessb_flashing.isOn = GlobalVariables.localsettings.acc_reduceflashing;
		set_tog_accessb_songbgs.isOn = GlobalVariables.localsettings.acc_disablesongbgs;
		set_tog_accessb_chestclicks.isOn = GlobalVariables.localsettings.acc_reducechestclicks;
		set_tog_accessb_hatches.isOn = GlobalVariables.localsettings.acc_unlockhatches;
		set_tog_accessb_nobloom.isOn = GlobalVariables.localsettings.acc_nochampbloom;
		set_tog_accessb_autotoot.isOn = GlobalVariables.localsettings.acc_autotoot;

		// Loads the stored audio buffer size into its slider and label.
		setBufferValues();
		

		setControlPanelSettings();

		// Pushes the loaded slider values into the mixer and percentage labels once, without
		// waiting for a slider change.
		changeVol();
		changeTrombVol();
		changeAirhornVol();
		changeMusicVol();

		// Both menu tracks start together; fadeHowToMus then crossfades between them by volume
		// instead of starting or stopping either one.
		if(GlobalVariables.menu_music){
			musobj.Play();
			mushowto.Play();
		}

		//clear dropdown first!
		set_drp_resolution.ClearOptions();
		// Builds one label per entry in all_res_w/all_res_h, so dropdown index i always refers to
		// array index i in the rest of this class.
		List<string> all_drp_res = new List<string>();
		all_drp_res.Clear();

		for(int i = 0; i < GlobalVariables.all_res_w.Length; i++){
			string aspectstr = "";

			// Sizes with a width/height ratio under 1.61 are labelled 16:10: 1920x1200 gives 1.6
			// and is tagged, while 1920x1080 gives about 1.78 and is not.
			if(((float)GlobalVariables.all_res_w[i] / GlobalVariables.all_res_h[i]) < 1.61f)
			{
				aspectstr = " (16:10)";
			}

			all_drp_res.Add(GlobalVariables.all_res_w[i].ToString() + " x " + GlobalVariables.all_res_h[i].ToString() + aspectstr);
		}

		set_drp_resolution.AddOptions(all_drp_res);
		all_drp_res = null; //clean up our strings

		//now we can set current option
		for(int i = 0; i < GlobalVariables.all_res_w.Length; i++){
			// Selects the entry equal to the saved size. If none matches, the dropdown keeps its
			// default index and last_chosen_resolution stays 0.
			if(GlobalVariables.all_res_w[i] == GlobalVariables.localsettings.res_w && GlobalVariables.all_res_h[i] == GlobalVariables.localsettings.res_h){
				logMessage("found a matching res! index: " + i);
				set_drp_resolution.value = i;
				last_chosen_resolution = i;
				break;
			}
		}

		// Runs after every dropdown holds its saved value, because the summary text is read from
		// the dropdowns.
		setSettingsText();

		//hide description box bounds
		desctextcanvas.alpha = 0.1f;




		// Cached here for doFastScreenShake, which offsets this RectTransform on every hover.
		fullcanvasr = fullcanvas.GetComponent<RectTransform>();

		desctext = desctextobj.GetComponent<Text>();
		desctextrect = desctextobj.GetComponent<RectTransform>();


		// Eight menu buttons: hover dots start hidden, outlines at half scale and labels at 0.8.
		// These are the same rest values hoverbtn returns them to on hover-out, and null slots are
		// skipped.
		for (int i = 0; i < 8; i++) {
			if(alltexcontainers[i]){
				alldotc[i] = alltexcontainers[i].GetComponent<CanvasGroup>();
				alldotc[i].alpha = 0.0f;
			}
			if(btncontainers[i]){
				allbtnoutlines[i] = btncontainers[i].transform.GetChild(0).gameObject;
				allbtnoutlines[i].transform.localScale = new Vector3(0.5f,0.5f,1);
			}
			// Guards against allpaneltxt having fewer than eight children.
			if(allpaneltxt.transform.childCount > i){
				paneltxts[i] = allpaneltxt.transform.GetChild(i).gameObject;
				allpaneltxt.transform.GetChild(i).gameObject.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			}
		}

		//turn on our animations
		LeanTween.scale(trombonewheel, new Vector3(0.86f,0.86f,1f), 0.5f).setLoopPingPong().setEaseInOutQuad();

		// Endless linear drift of the hover textures; index 2 gets no drift tween.
		LeanTween.moveLocal(alltexcontainers[0], new Vector3(98f,-227f,0f), 2.5f).setEaseLinear().setLoopClamp();
		LeanTween.moveLocal(alltexcontainers[1], new Vector3(53f,122f,0f), 2.5f).setEaseLinear().setLoopClamp();
		LeanTween.moveLocal(alltexcontainers[3], new Vector3(0f,110f,0f), 2.5f).setEaseLinear().setLoopClamp();
		LeanTween.moveLocal(alltexcontainers[4], new Vector3(0f,110f,0f), 2.5f).setEaseLinear().setLoopClamp();
		LeanTween.moveLocal(alltexcontainers[5], new Vector3(0f,110f,0f), 2.5f).setEaseLinear().setLoopClamp();
		LeanTween.moveLocal(alltexcontainers[6], new Vector3(0f,110f,0f), 2.5f).setEaseLinear().setLoopClamp();
		LeanTween.moveLocal(alltexcontainers[7], new Vector3(0f,110f,0f), 2.5f).setEaseLinear().setLoopClamp();

		// The screen starts fully covered and fades to clear over half a second.
		screenfade.alpha = 1f; //always fade in from black to start
		LeanTween.alphaCanvas(screenfade, 0f, 0.5f).setEaseInOutQuart();

		doMainMenuLogoAnim();
		quickFlash(1);

		//start up our credits
		doCreditsAnim();

		//start pop up info if first time
		if(GlobalVariables.localsave.first_time_in_homescreen){
			// The first-time popup is shown only while the save flag is set; hideFirstTimePopUp
			// clears it.
			firstTimePopUpShow();
		}
		else{
			//the pop up first time object should be turned on ALREADY via unity so it's active.
			//then this if it's not first time, we turn it off again
			if(GlobalVariables.show_keyboard_binding_message)
			{
				// Clears the flag so the keyboard binding notice appears only once, and shows the
				// notice fully opaque.
				GlobalVariables.show_keyboard_binding_message = false;
				firsttime_obj.SetActive(false);
				keyboardPopupPanel.SetActive(true);
				keyboardPopupPanelCanvas.alpha = 1f;
			}
			else{
				firsttime_obj.SetActive(false);
			}
			
		}


		//setup how to play section
		activateHowToPage(0, false);

		//setup extended credits section
		activateExtendedCreditsPage(0, false);
		// Page 0 is selected first, then both the extended credits object and its parent canvas
		// are switched off.
		ext_credits_go.SetActive(false);
		ext_credits_go.transform.parent.gameObject.SetActive(false); //turn off the menu's entire canvas to prevent input

	}

	/// <summary>
	/// The body is empty, so every logMessage call in this class produces no output.
	/// </summary>
	void logMessage(string msg)
	{
	}


	//----------------bool toggle inputs
	public void toggleAbs(){
		// Absolute and relative are exclusive, and choosing absolute also clears calibration. The
		// toggle state lives in whether child 2 of the toggle panel is active.
		toggleOn(setting_tog_abs, true);
		toggleOn(setting_tog_rel, false);
		toggleOn(setting_tog_calibrate, false);

		playSfx(4);
		setSensLabel();
	}

	public void toggleRel(){
		// Leaves the calibration toggle as it is; only the absolute/relative pair changes.
		toggleOn(setting_tog_abs, false);
		toggleOn(setting_tog_rel, true);
	
		playSfx(4);
		setSensLabel();
	}

	public void toggleCalibrate(){
		// Flips calibration based on its current checkmark child and always moves to relative
		// mode, because calibration is kept only together with relative movement.
		toggleOn(setting_tog_calibrate, !setting_tog_calibrate.transform.GetChild(2).gameObject.activeSelf);
		toggleOn(setting_tog_abs, false);
		toggleOn(setting_tog_rel, true);

		playSfx(4);
		setSensLabel();
	}

	/// <summary>
	/// Draws a toggle as on or off: the checkmark is child 2 and the panel image dims to 35% alpha
	/// when off. Other methods read the toggle's state back from that child's activeSelf.
	/// </summary>
	public void toggleOn(GameObject togpanel, bool onoff){
		if(!onoff){
			togpanel.transform.GetChild(2).gameObject.SetActive(false);
			togpanel.transform.GetComponent<Image>().color = new Color(1f,1f,1f,0.35f);
		}
		else{
			if(onoff){
				// Cancels running tweens first so that repeated clicks do not stack scale and
				// rotation tweens on the same panel.
				LeanTween.cancel(togpanel);
				togpanel.transform.localScale = new Vector3(1.02f,1.02f,1f);
				togpanel.transform.localEulerAngles = new Vector3(0f,0f,3f);
				LeanTween.scale(togpanel, new Vector3(1f,1f,1f), 0.1f).setEaseOutQuart();
				LeanTween.rotateLocal(togpanel, new Vector3(0f,0f,0f), 0.1f).setEaseOutQuart();

				togpanel.transform.GetChild(2).gameObject.SetActive(true);
				togpanel.transform.GetComponent<Image>().color = new Color(1f,1f,0.9f,1f);
			}
		}
	}

	public void clickSecretButton(){
		secretbuttoncounter += 1;

		// Uses == rather than >= so the currency grant happens only on the tenth click.
		if(secretbuttoncounter == 10){
			saveanim.animateSave();
			GlobalVariables.localsave.currency_toots = 999999;
			GlobalVariables.localsave.currency_turds = 999999;
		}
	}

	/// <summary>
	/// Gives TestControlScript the values currently in the controls panel, which may not be saved
	/// yet, so the player can try them before saving. Movement mode comes from the absolute
	/// toggle's checkmark (0 absolute, 1 relative).
	/// </summary>
	public void startControlTest()
	{
		playSfx(1);
		fadeHowToMus(true);

		if(setting_tog_abs.transform.GetChild(2).gameObject.activeSelf)
		{
			controltest_script.mouse_movementmode = 0;
		}
		else
		{
			controltest_script.mouse_movementmode = 1;
		}

		controltest_script.mousecontrolmode = set_drp_mousecontrol.value;

		controltest_script.sensitivity = set_sld_mousespeed.value;
		controltest_script.mouse_smoothing = set_sld_mousesmooth.value;

		controltest_camera.SetActive(true);
		// Opens the panel by scaling its width from almost zero to full over 0.3 seconds.
		controltest_panel.transform.localScale = new Vector3(0.001f,1,1);
		LeanTween.scaleX(controltest_panel, 1,0.3f).setEaseOutQuart();

		controltest_script.startControlTest();

		//AFTER the script starts, we can pull all the data and setup our testing bar strings
		string mouseStr1 = "default (up/down inverted)";

		// The strip text is built after startControlTest runs and reads the values back from the
		// test script. Smoothing is shown as a tenth of the slider value, so 5 reads as 0.50.
		if(controltest_script.mousecontrolmode == 1){
			mouseStr1 = "up/down (not inverted)";
		}
		else if (controltest_script.mousecontrolmode == 2){
			mouseStr1 = "left to right";
		}
		else if (controltest_script.mousecontrolmode == 3){
			mouseStr1 = "right to left";
		}

		string mouseStr2 = "sensitivity: " + controltest_script.sensitivity.ToString("0.00");
		string mouseStr3 = "smoothing: " + (controltest_script.mouse_smoothing * 0.1f).ToString("0.00");

		testing_zone_mouse_text.text = mouseStr1 + "  |  " + mouseStr2 + "  |  " + mouseStr3;
	}

	/// <summary>
	/// Reverses startControlTest: it crossfades back to the main music, stops the test script and
	/// hides the test camera. Update also calls this on Escape or Return.
	/// </summary>
	public void endControlTest(){
		fadeHowToMus(false);
		playSfx(0);

		controltest_script.endControlTest();
		controltest_camera.SetActive(false);
	}

	/// <summary>
	/// Always reopens on page 0. The object starts at scale 1.2 and zero alpha and settles to 1
	/// over 0.15 seconds.
	/// </summary>
	public void clickOpenExtendedCreditsPage(){
		if(waitforclick == 0){
			waitforclick = 0.15f;
			fadeHowToMus(true);
			activateExtendedCreditsPage (0, false);

			playSfx(1);

			ext_credits_cg.alpha = 0;
			ext_credits_go.SetActive(true);
			ext_credits_go.transform.parent.gameObject.SetActive(true);

			ext_credits_go.transform.localScale = new Vector3(1.2f,1.2f,1f);
			LeanTween.scale(ext_credits_go, new Vector3(1f,1f,1f), 0.15f).setEaseOutQuart();
			LeanTween.alphaCanvas (ext_credits_cg, 1f, 0.15f).setEaseOutQuart();
		}
	}
	//--------------------basic control settings-----------------------
	private void setControlPanelSettings(){

		//set our ABS or TRELATIVE toggle
		if(GlobalVariables.localsettings.mouse_movementmode == 0)
		{
			// Movement modes other than 0 or 1 leave both toggles as they were.
			toggleOn (setting_tog_abs, true);
			toggleOn (setting_tog_rel, false);
		}
		else if(GlobalVariables.localsettings.mouse_movementmode == 1)
		{
			toggleOn(setting_tog_abs, false);
			toggleOn(setting_tog_rel, true);
		}

		// Loads the saved control values into the widgets, then refreshes both labels so they
		// match.
		toggleOn(setting_tog_calibrate, GlobalVariables.localsettings.calibrationscreen);

		set_drp_mousecontrol.value = GlobalVariables.localsettings.mousecontrolmode;
		set_sld_mousespeed.value = GlobalVariables.localsettings.sensitivity;
		set_sld_mousesmooth.value = GlobalVariables.localsettings.mouse_smoothing;
		set_tog_disable_mouse.isOn = GlobalVariables.localsettings.disable_mouse_tooting;
		setSensLabel();
		setSmoothLabel();
	}

	//--------------------------------------------------extended credits panel stuff -------------------------------------------------
	//for the extended credits (accessibility, shaders, etc)
	private void activateExtendedCreditsPage(int dir, bool anim)
	{
		// Without animation the view resets to page 0 and hides all others. With animation it
		// steps credits_page by dir (+1 or -1) and slides the new page in from 200*dir to x 0.
		if(!anim)
		{
			credits_page = 0;

			for(int i = 0; i < credits_pages.Length; i++)
			{
				credits_pages[i].SetActive(false);
			}

			credits_pages[credits_page].SetActive(true);
			credits_pages[credits_page].transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -75, 0); //reset to default spot
		}
		else
		{
			// Sets a short cooldown so a quick second click cannot step again while the slide
			// runs.
			waitforclick = 0.15f;

			playSfx(4);
			credits_pages[credits_page].SetActive(false);
			// No clamp is applied here; the index stays in range because the prev and next buttons
			// are hidden on the first and last pages.
			credits_page += dir;
			credits_pages[credits_page].gameObject.SetActive(true);
			credits_pages[credits_page].transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(200*dir, -75, 0);

			LeanTween.moveLocalX(credits_pages[credits_page], 0, 0.2f).setEaseOutQuart();
		}



		// Shows the prev button only after page 0 and the next button only before the last page;
		// with a single page, both are hidden.
		if(credits_page == 0){
			credits_prev_button.SetActive(false);
		}
		else{
			credits_prev_button.SetActive(true);
		}

		if(credits_page == (credits_pages.Length - 1)){
			credits_next_button.SetActive(false);
		}
		else{
			credits_next_button.SetActive(true);
		}

	}

	/// <summary>
	/// Shrinks the credits to 0.9 and fades them out; disableExtCanvas runs when the fade
	/// completes, which turns input back off.
	/// </summary>
	public void clickCloseExtendedCreditsPage(){
		if(waitforclick == 0){
			fadeHowToMus(false);
			playSfx (0);

			waitforclick = 0.2f;


			LeanTween.scale(ext_credits_go, new Vector3 (0.9f, 0.9f, 1f), 0.15f).setEaseOutQuart();

			LeanTween.alphaCanvas (ext_credits_cg, 0f, 0.15f).setEaseOutQuart ().setOnComplete (disableExtCanvas);
		}
	}

	/// <summary>
	/// Deactivates the parent canvas as well, restoring the input block that Start set up.
	/// </summary>
	private void disableExtCanvas(){
		ext_credits_go.SetActive(false);
		ext_credits_go.transform.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// Forward steps go through the same cooldown check as every other guarded click.
	/// </summary>
	public void clickCreditsNext(){
		if(waitforclick == 0){
			activateExtendedCreditsPage(1, true);
		}
	}

	public void clickCreditsPrev(){
		if(waitforclick == 0){
			activateExtendedCreditsPage(-1, true);
		}
	}
	//--------------------------------------end extended credits stuff----------------------------------

	private void setSettingsText(){
		//will call this whenver we open the settings window to display our current settings

		cur_res.text = GlobalVariables.all_res_w[set_drp_resolution.value] + " x " + GlobalVariables.all_res_h[set_drp_resolution.value] + " / " +
		getFramerateFromDropdown ().ToString () + "FPS";

		// Rebuilds every summary line on the settings page from the dropdowns and toggle (for
		// graphics) and from localsettings (for the rest), so changes show only after they are
		// written there. The four modes map 0 to 3 in dropdown order.
		if(set_drp_fullscreenmode.value == 0){
			cur_fs.text = "Fullscreen Window";
		}
		else if(set_drp_fullscreenmode.value == 1){
			cur_fs.text = "Exclusive Fullscreen";
		}
		else if (set_drp_fullscreenmode.value == 2){
			cur_fs.text = "Maximized Window";
		}
		else if (set_drp_fullscreenmode.value == 3){
			cur_fs.text = "Windowed";
		}

		if(set_tog_vsync.isOn){
			cur_vsync.text = "vsync: on / " + getAntiAliasingText ();
		}
		else{
			cur_vsync.text = "vsync: off / " + getAntiAliasingText ();
		}

		cur_latency.text = "timing adjust: " + Mathf.Floor(GlobalVariables.localsettings.latencyadjust).ToString() + "ms";

		if(GlobalVariables.localsettings.scroll_mode == 0){
			cur_levelscrolling.text = "level scrolling: smooth";
		}
		else{
			cur_levelscrolling.text = "level scrolling: time-locked";
		}

		// Counts the active accessibility options; jumpscare counts when it is off, to match its
		// inverted toggle. The count switches between the singular and plural label.
		int acc_setcount = 0;
		if(!GlobalVariables.localsettings.jumpscare){
			acc_setcount++;
		}
		if(GlobalVariables.localsettings.acc_reduceflashing){
			acc_setcount++;
		}
		if(GlobalVariables.localsettings.acc_reducechestclicks){
			acc_setcount++;
		}
		if(GlobalVariables.localsettings.acc_disablesongbgs){
			acc_setcount++;
		}
		if(GlobalVariables.localsettings.acc_unlockhatches){
			acc_setcount++;
		}
		if(GlobalVariables.localsettings.acc_nochampbloom){
			acc_setcount++;
		}
		if(GlobalVariables.localsettings.acc_autotoot){
			acc_setcount++;
		}

		if(acc_setcount == 1){
			cur_acc_settings.text = acc_setcount.ToString() + " setting active";
		}
		else{
			cur_acc_settings.text = acc_setcount.ToString() + " settings active";
		}

		//set text for the contropanel mouse settings too

		string mouseStr1 = "default (up/down inverted)";

		if(GlobalVariables.localsettings.mousecontrolmode == 1){
			mouseStr1 = "up/down (not inverted)";
		}
		else if (GlobalVariables.localsettings.mousecontrolmode == 2){
			mouseStr1 = "left to right";
		}
		else if (GlobalVariables.localsettings.mousecontrolmode == 3){
			mouseStr1 = "right to left";
		}

		cur_controltext1.text = mouseStr1;

		// Sets the sensitivity slider range for the saved movement mode: 1 to 10 (shown with an x)
		// for absolute and 0.01 to 10 for relative, the same ranges setSensLabel uses.
		if(GlobalVariables.localsettings.mouse_movementmode == 0){
			cur_controltext2.text = "sensitivity: " + GlobalVariables.localsettings.sensitivity.ToString("0.00") + "x";
			set_sld_mousespeed.minValue = 1f;
			set_sld_mousespeed.maxValue = 10f;
		}
		else{
			cur_controltext2.text = "sensitivity: " + GlobalVariables.localsettings.sensitivity.ToString("0.00");
			set_sld_mousespeed.minValue = 0.01f;
			set_sld_mousespeed.maxValue = 10f;
		}

		// Smoothing is shown at a tenth of its stored value, e.g. 7 becomes 0.70.
		cur_controltext3.text = "smoothing: " + (GlobalVariables.localsettings.mouse_smoothing * 0.1f).ToString("0.00");


		// The testing zone strip is rebuilt from the same three lines so it matches the saved
		// settings.
		testing_zone_mouse_text.text = cur_controltext1.text + "  |  " + cur_controltext2.text + "  |  " + cur_controltext3.text;

	}

	/// <summary>
	/// Reloads the widgets from the saved settings each time the panel opens, which drops any edits
	/// made when the panel was last closed without saving.
	/// </summary>
	public void openControlsPanel(){
		openPopupPanel(controlspanel);
		setControlPanelSettings ();
	}

	/// <summary>
	/// Reads the current mode from the absolute toggle's checkmark. Changing the slider range makes
	/// the Unity slider clamp its value, so 0.5 becomes 1 when switching to absolute mode.
	/// </summary>
	public void setSensLabel(){

		if(setting_tog_abs.transform.GetChild(2).gameObject.activeSelf)
		{
			label_sens.text = "mouse sensitivity: " + set_sld_mousespeed.value.ToString("0.00") + "x";
			set_sld_mousespeed.minValue = 1f;
			set_sld_mousespeed.maxValue = 10f;
		}
		else
		{
			label_sens.text = "mouse sensitivity: " + set_sld_mousespeed.value.ToString("0.00");
			set_sld_mousespeed.minValue = 0.01f;
			set_sld_mousespeed.maxValue = 10f;
		}
	}

	/// <summary>
	/// The smoothing label shows a tenth of the slider value with two decimals.
	/// </summary>
	public void setSmoothLabel(){
		label_smooth.text = "smoothing: " + (set_sld_mousesmooth.value * 0.1f).ToString("0.00");
	}

	public void setBufferLabelWithSound(){
		setBufferLabel (true);
	}

	private void setBufferLabel(bool dosfx){
		// Slider step s maps to 64*s + 192 samples: step 0 is 192, and step 13 is 1024.
		label_buffer.text = "buffer size: " + (set_sld_buffer.value * 64 + 192);

		if(dosfx){
			sfxhoverobj.Play();
		}
	}

	private void setBufferValues(){
		// Inverse of the label formula: 1024 / 64 - 3 gives step 13.
		set_sld_buffer.value = (GlobalVariables.localsettings.aud_buffersize/ 64) - 3;

		setBufferLabel(false);
	}

	/// <summary>
	/// Stores the buffer size from the slider and hands it to SaverLoader.setAudioBuffer, then
	/// stops both menu tracks and plays them again only if menu music is enabled.
	/// </summary>
	public void applyBufferValues(){
		logMessage("SETTING BUFFER TO " + (set_sld_buffer.value * 64 + 192));
		GlobalVariables.localsettings.aud_buffersize = (int)(set_sld_buffer.value * 64 + 192);

		SaverLoader.setAudioBuffer(GlobalVariables.localsettings.aud_buffersize);

		//turn off our audio sources and restart them
		musobj.Stop();
		if(GlobalVariables.menu_music){
			musobj.Play();
		}

		mushowto.Stop();
		if(GlobalVariables.menu_music){
			mushowto.Play();
		}

		closeBufferPanel();
	}

	/// <summary>
	/// Reloads the slider from the stored size first, so any unapplied change from the last visit
	/// is dropped.
	/// </summary>
	public void openBufferPanel(){
		setBufferValues ();
		openPopupPanel(bufferpanel);
	}

	public void closeBufferPanel(){
		closePopupPanel(bufferpanel);
	}

	/// <summary>
	/// Copies the widgets into localsettings; movement mode and calibration are read from the
	/// checkmark children, not from a Toggle component. Nothing is written to disk here.
	/// </summary>
	public void saveCloseControlsPanel(){
		if(setting_tog_abs.transform.GetChild(2).gameObject.activeSelf)
		{
			GlobalVariables.localsettings.mouse_movementmode = 0;
		}
		else
		{
			GlobalVariables.localsettings.mouse_movementmode = 1;
		}

		GlobalVariables.localsettings.mousecontrolmode = set_drp_mousecontrol.value;
		GlobalVariables.localsettings.sensitivity = set_sld_mousespeed.value;
		GlobalVariables.localsettings.mouse_smoothing = set_sld_mousesmooth.value;
		GlobalVariables.localsettings.disable_mouse_tooting = set_tog_disable_mouse.isOn;

		GlobalVariables.localsettings.calibrationscreen = setting_tog_calibrate.transform.GetChild(2).gameObject.activeSelf;

		setSettingsText();
		closePopupPanel(controlspanel);
	}

	public void closeControlsPanel(){
		closePopupPanel(controlspanel);
	}
	//---------------------GRAPHICS panel ----------------------

	public void openGraphicsPanel(){
		openPopupPanel(graphicspanel);
	}

	public void closeGraphicsPanel(){
		closePopupPanel(graphicspanel);
	}

	//-----------------accessibility panel ---------------------

	public void openAccessibilityPanel(){
		openPopupPanel(popup_accessibility);
	}

	/// <summary>
	/// Writes the toggles into localsettings on every close (jumpscare inverted), then refreshes
	/// the summary line with the new count.
	/// </summary>
	public void closeAccessibilityPanel(){
		//also save on close here

		GlobalVariables.localsettings.jumpscare = !set_tog_accessb_jumpscare.isOn;
		GlobalVariables.localsettings.acc_reduceflashing = set_tog_accessb_flashing.isOn;
		GlobalVariables.localsettings.acc_disablesongbgs = set_tog_accessb_songbgs.isOn;
		GlobalVariables.localsettings.acc_reducechestclicks = set_tog_accessb_chestclicks.isOn;
		GlobalVariables.localsettings.acc_unlockhatches = set_tog_accessb_hatches.isOn;
		GlobalVariables.localsettings.acc_nochampbloom = set_tog_accessb_nobloom.isOn;
		GlobalVariables.localsettings.acc_autotoot = set_tog_accessb_autotoot.isOn;

		closePopupPanel(popup_accessibility);
		setSettingsText();
	}
	//-------end graphics panel --------------------------------
	//-------------------------------stuff for opening popup windows------------------
	private void openPopupPanel(GameObject pan){
		// Each popup needs a CanvasGroup on its root, because the fade is driven by that
		// component.
		playSfx(1); //open

		// Remembered so killOpenPopup knows which panel to deactivate once its close fade ends.
		currentpopup = pan;
		pan.transform.GetComponent<CanvasGroup>().alpha = 0;
		pan.SetActive(true); //turn our object on

		// With reduced flashing the popup opens at full size and only fades in; otherwise it grows
		// from 0.85 to 1 over 0.2 seconds.
		if(!GlobalVariables.localsettings.acc_reduceflashing){
			pan.transform.localScale = new Vector3(0.85f,0.85f,1f);
		}
		else{
			pan.transform.localScale = new Vector3(1f,1f,1f);
		}
		LeanTween.scale(pan, new Vector3(1f,1f,1f), 0.2f).setEaseOutQuint();
		LeanTween.alphaCanvas(pan.transform.GetComponent<CanvasGroup>(), 1f, 0.1f);
	}

	/// <summary>
	/// Cancels any open tween on the panel and snaps it to full alpha, so the close always fades
	/// from 1 to 0 over 0.1 seconds.
	/// </summary>
	private void closePopupPanel(GameObject pan){
		playSfx (0); //close

		LeanTween.cancel(pan);
		pan.transform.GetComponent<CanvasGroup>().alpha = 1;

		if(!GlobalVariables.localsettings.acc_reduceflashing){
			LeanTween.scale(pan, new Vector3(0.9f,0.9f,1f), 0.08f).setEaseOutQuint();
		}
		// Deactivation waits until the fade completes, through killOpenPopup.
		LeanTween.alphaCanvas(pan.transform.GetComponent<CanvasGroup>(), 0f, 0.1f).setOnComplete(killOpenPopup);
	}

	/// <summary>
	/// Deactivates currentpopup, not a panel passed in, so it relies on currentpopup still naming
	/// the panel that was closing.
	/// </summary>
	private void killOpenPopup(){
		currentpopup.SetActive(false);
	}

	//------------------latency panel -----------

	public void openLatencyPanel()
	{
		//initalize latency window BEFORE opening anything
		latencypanel.transform.parent.GetComponent<LatencyController> ().initializeLatencyWindow(GlobalVariables.localsettings.latencyadjust);

		//turn off the music before opening this window
		LeanTween.value (1f, 0f, 0.2f).setEaseLinear().setOnUpdate(
			(float val) => {
				musobj.volume = val;
			}
		);
			
		// The latency window's parent must be active before openPopupPanel shows the panel; the
		// window is initialised with the saved offset before either step.
		latencypanel.transform.parent.gameObject.SetActive(true);


		openPopupPanel (latencypanel);
	}

	/// <summary>
	/// The offset goes straight into localsettings and the summary line, then the panel closes.
	/// </summary>
	public void applyLatency(int newlatency)
	{
		playSfx (5);

		GlobalVariables.localsettings.latencyadjust = newlatency;

		setSettingsText();
		closeLatencyPanel ();
	}

	public void closeLatencyPanel()
	{
		playSfx (4);

		// Brings the menu music back to full volume over 0.2 seconds and hides the latency parent
		// only after that. The popup itself fades out over 0.1 seconds through closePopupPanel.
		LeanTween.value (0f, 1f, 0.2f).setEaseLinear ().setOnComplete (turnofflatencypanel).setOnUpdate(
			(float val) => {
				musobj.volume = val;
			}
		);

		closePopupPanel (latencypanel);
	}

	/// <summary>
	/// Runs when the music tween completes and turns off both the panel and its parent.
	/// </summary>
	private void turnofflatencypanel()
	{
		latencypanel.SetActive(false);
		latencypanel.transform.parent.gameObject.SetActive(false);
	}

	//---------------------------------------------number of players popup stuff

	private void showNumPlayersPopup(){
		// Animates the first child of the popup: it fades in and shrinks from 1.3 to 1.
		CanvasGroup c = popup_numplayers.transform.GetChild(0).GetComponent<CanvasGroup>();
		c.alpha = 0f;
		LeanTween.alphaCanvas(c, 1f, 0.2f).setEaseOutQuart();

		popup_numplayers.transform.GetChild(0).transform.localScale = new Vector3(1.3f,1.3f,1f);
		popup_numplayers.SetActive(true);
		LeanTween.scale (popup_numplayers.transform.GetChild (0).gameObject, new Vector3 (1f, 1f, 1f), 0.18f).setEaseOutQuint();
	}

	/// <summary>
	/// One player loads the single-player character select (index 0); any other count loads the
	/// co-op one (index 1). The count is stored in GlobalVariables first.
	/// </summary>
	public void clickNumPlayersButton(int numplayers_chosen){
		if(waitforclick == 0f){
			addWaitForClick();

			playSfx(3);
			musobj.Stop();
			quickFlash(2);

			GlobalVariables.numplayers = numplayers_chosen;

			LeanTween.alphaCanvas(popup_numplayers.transform.GetChild(0).GetComponent<CanvasGroup>(), 0f, 0.18f).setEaseOutQuart();
			LeanTween.scale (popup_numplayers.transform.GetChild (0).gameObject, new Vector3 (1.3f, 1.3f, 1f), 0.18f).setEaseOutQuint();

			if(numplayers_chosen == 1)
			{
				fadeAndLoadScene(0);
			}
			else
			{
				fadeAndLoadScene(1);
			}
		}
	}

	//--------------------------------------------------------------------------------- end numplayers popup



	private void firstTimePopUpShow(){
		//only show the pop up of this is the first time they have entered the homescreen!
		//we can save whether they've visited the homescreen in the local save

		GameObject go = firsttime_obj.transform.GetChild (0).gameObject;
		// Bounces the popup's first child from 1.2 down to normal size.
		firsttime_obj.SetActive (true);
		go.transform.localScale = new Vector3 (1.2f, 1.2f, 1f);
		LeanTween.scale (go, new Vector3 (1f, 1f, 1f), 0.3f).setEaseOutBounce ();
	}

	//for the main waves, any slider being changed should call playsfx(int) with 2 as the arg
	public void changeVol(){
		//0 to 100 is the range with the the settings slider

		mastervol.SetFloat("mastervol", Mathf.Log10(set_sld_volume.value) * 40); //note log10(0) is negative infinity >:-0

		// The master parameter is 40*log10(v) dB: 1 gives 0 dB, 0.5 about -12 dB, and 0 gives
		// negative infinity.
		setVolLabel(vol_label_master, set_sld_volume.value);
	}

	public void changeTrombVol(){
		// Trombone volume uses a steeper curve with 12 dB added: 1 gives +12 dB, 0.1 gives -48 dB.
		mastervol.SetFloat("trombvol", Mathf.Log10(set_sld_volume_tromb.value) * 60f + 12f); //note log10(0) is negative infinity >:-0
		setVolLabel(vol_label_tromb, set_sld_volume_tromb.value);
	}

	public void changeAirhornVol(){
		// Airhorn volume is linear in decibels: 1 gives 0 dB and 0 gives -80 dB.
		mastervol.SetFloat("airhornvol", (set_sld_volume_airhorn.value - 1f) * 80f);
		setVolLabel(vol_label_airhorn, set_sld_volume_airhorn.value);
	}

	public void changeMusicVol(){
		// Music volume changes only its label in this class; the stored value is saved by
		// tryToSaveSettings.
		setVolLabel(vol_label_music, set_sld_volume_music.value);
	}

	/// <summary>
	/// Shows the floored percentage; anything over 100 turns the label red, e.g. 1.25 shows a red
	/// 125%.
	/// </summary>
	private void setVolLabel(Text l, float v){
		l.text = (Mathf.Floor(v * 100f)).ToString() + "%";

		if(Mathf.Floor(v * 100f) > 100){
			l.color = new Color(242f/255f, 56f/255f,90f/255f,1f);
		}
		else{
			l.color = new Color(0.3f,0.3f,0.3f,1f);
		}
	}
		

	/// <summary>
	/// Acts only while the first-time flag is set, so repeated clicks do nothing. The cleared flag
	/// is saved right away before the popup collapses vertically and is deactivated.
	/// </summary>
	public void hideFirstTimePopUp(){
		//do it on the first click, so when we get to main menu - it wont show up here
		if(GlobalVariables.localsave.first_time_in_homescreen){ 
			//set first time's been done
			GlobalVariables.localsave.first_time_in_homescreen = false;
			playSfx(1);

			SaverLoader.updateSavedGame();

			LeanTween.scale(firsttime_obj.transform.GetChild(0).gameObject, new Vector3(1f,0.0001f,1f), 0.18f).setEaseInQuad().setOnComplete(firstTimeSetActiveFalse);
		}
	}

	private void firstTimeSetActiveFalse(){
		firsttime_obj.SetActive(false);
	}

	//resolution is set when confirm button is hit -- triggers canvas yes/no (needs to be reset every so often, when they launch game again)

	public void changeGraphicSetting(){
		//only if panel is snown
		if(fullsettingspanel.activeInHierarchy){
			// Applies the chosen graphics immediately, then opens the confirmation dialog with an
			// 8-second countdown. Nothing happens while the settings panel is inactive, and Start
			// deactivates that panel before it loads the saved values into these dropdowns.
			SaverLoader.applySettings(GlobalVariables.all_res_w[set_drp_resolution.value], GlobalVariables.all_res_h[set_drp_resolution.value], set_drp_fullscreenmode.value, set_tog_vsync.isOn, getFramerateFromDropdown(),set_drp_antialiasing.value);

			canvasyesno.SetActive(true);
			startCountdown();
		}
	}

	/// <summary>
	/// Update counts this timer down and calls cancelResChange when it reaches 0.
	/// </summary>
	private void startCountdown(){
		playSfx (2); //done
		countdowntimer = 8f; //seconds
	}

	/// <summary>
	/// Dropdown index to frames per second: 0 or any unknown index gives 144, 1 gives 60, 2 gives
	/// 30, 3 gives 120.
	/// </summary>
	private int getFramerateFromDropdown(){
		int newvsync = 144;

		if(set_drp_framerate.value == 0){
			newvsync = 144;
		}
		else if(set_drp_framerate.value == 1){
			newvsync = 60;
		}
		else if(set_drp_framerate.value == 2){
			newvsync = 30;
		}
		else if (set_drp_framerate.value == 3){
			newvsync = 120;
		}

		return newvsync;
	}

	/// <summary>
	/// Index 0 or any unknown index reads NO AA; 1, 2 and 3 read 2x, 4x and 8x MSAA.
	/// </summary>
	private string getAntiAliasingText ()
	{
		string aastr = "NO AA";

		if (set_drp_antialiasing.value == 1) {
			aastr = "2x MSAA";
		} else if (set_drp_antialiasing.value == 2) {
			aastr = "4x MSAA";
		} else if (set_drp_antialiasing.value == 3) {
			aastr = "8x MSAA";
		}

		return aastr;
	}

	//----------------------------------RESOLUTION CHANGE (or some graphics settings) section

	public void cancelResChange(){
		// Called by the cancel button and by Update when the countdown runs out. It puts the last
		// confirmed values back in the controls, reapplies them and closes the dialog.
		playSfx(0); //close
		//reset to last chosen
		set_drp_resolution.value = last_chosen_resolution;
		set_drp_fullscreenmode.value = last_chosen_screenmode;
		set_tog_vsync.isOn = last_chosen_vsync;
		set_drp_framerate.value = last_chosen_framerate;
		set_drp_antialiasing.value = last_chosen_antialiasing;

		logMessage("reverting to last res: " + GlobalVariables.all_res_w[last_chosen_resolution] + "x" + GlobalVariables.all_res_h[last_chosen_resolution]);
		// Reapplies using the restored dropdown values, so the display goes back to the last
		// confirmed state.
		SaverLoader.applySettings(GlobalVariables.all_res_w[set_drp_resolution.value], GlobalVariables.all_res_h[set_drp_resolution.value], set_drp_fullscreenmode.value, set_tog_vsync.isOn, getFramerateFromDropdown(),set_drp_antialiasing.value);

		//cancel countdown first
		logMessage("resolution countdown CANCELED!");
		// Zeroing the timer stops Update from calling this again.
		countdowntimer = 0f;

		//now close
		canvasyesno.SetActive(false);
	}

	/// <summary>
	/// The canvas scaler mode is worked out again for the new screen ratio.
	/// </summary>
	public void confirmResChange(){

		if(GlobalVariables.testScreenRatio() == 1610)
		{
			maincanscale.matchWidthOrHeight = 0.0f;
		}
		else
		{
			maincanscale.matchWidthOrHeight = 1.0f;
		}

		playSfx(1);

		// The current choices become the new revert point for later cancels.
		last_chosen_resolution = set_drp_resolution.value;
		last_chosen_screenmode = set_drp_fullscreenmode.value;
		last_chosen_framerate = set_drp_framerate.value;
		last_chosen_antialiasing = set_drp_antialiasing.value;

		last_chosen_vsync = set_tog_vsync.isOn;

		logMessage("resolution countdown CONFIRMED!");
		countdowntimer = 0f;

		//now close
		canvasyesno.SetActive(false);

		setSettingsText();
	}

	/// <summary>
	/// Vsync stays on only with fullscreen mode 1 (exclusive fullscreen); any other mode clears it.
	/// </summary>
	public void checkfullscreenvsync(){
		if (set_drp_fullscreenmode.value != 1 && set_tog_vsync.isOn) {
			set_tog_vsync.isOn = false;
		}
	}

	//for the vsync button
	public void changeboolvsync(){
		//change the text and settings
		playSfx(2);

		// Turning vsync on forces exclusive fullscreen, matching checkfullscreenvsync, and the
		// toggle's child 1 shows on or off.
		string vstxt = "on";

		if(!set_tog_vsync.isOn){
			vstxt = "off";
		}
		else{
			set_drp_fullscreenmode.value = 1; //exclusive fullscreen is required for vsync
		}

		set_tog_vsync.gameObject.transform.GetChild(1).GetComponent<Text>().text = vstxt;
	}

	//for the jumpscare button
	public void changebooljumpscare(){
		//change the text and settings
		playSfx(2);
	}

	//-----------------------HOW TO PLAY LOAD THROUGH PAGES

	public GameObject[] howtobuttons = new GameObject[0];

	/// <summary>
	/// Each how-to button passes its zero-based page index.
	/// </summary>
	public void clickhtbtn1(){
		clickedHowToButton(0);
	}

	public void clickhtbtn2(){
		clickedHowToButton(1);
	}

	public void clickhtbtn3(){
		clickedHowToButton(2);
	}

	public void clickhtbtn4(){
		clickedHowToButton(3);
	}

	public void clickhtbtn5(){
		clickedHowToButton(4);
	}

	public void clickhtbtn6(){
		clickedHowToButton(5);
	}

	private void clickedHowToButton(int btnindex){
		// Ignores a click on the page already shown and blocks clicks for 0.35 seconds, long
		// enough for the page swap animation to finish.
		if(waitforclick == 0f && howto_currentpage != btnindex){
			waitforclick = 0.35f;

			activateHowToPage(btnindex, true);

			playSfx(4);
		}
	}

	/// <summary>
	/// Index 5 unlocks the SCHOLAR achievement each time it is opened. Start calls this with page 0
	/// while the current page is 0, so it scrolls forward.
	/// </summary>
	private void activateHowToPage(int pagenum, bool makesound){
		if(pagenum == 5){ //scholar - timestamping page
			AchievementSetter.setAchievement("SCHOLAR"); //would've unlocked this about a third of the way through LOL
		}

		// Pages with a lower index scroll back; equal or higher indexes scroll forward.
		int scrolldir = 1;

		if(pagenum < howto_currentpage){
			scrolldir = -1;
		}

		howto_currentpage = pagenum;

		//clear all buttons first
		for(int i = 0; i < howtobuttons.Length; i++){
			// Resets every button: child 1 is its label (white, 0.75 scale) and child 0 is a
			// highlight CanvasGroup (hidden).
			GameObject go = howtobuttons[i];

			go.transform.GetChild (1).GetComponent<Text> ().color = new Color (1f, 1f, 1f);
			LeanTween.scale(go.transform.GetChild(1).gameObject, new Vector3(0.75f,0.75f,0.75f), 0.01f);

			go.transform.GetChild (0).GetComponent<CanvasGroup> ().alpha = 0;
		}

		//activate this one

		GameObject selectgo = howtobuttons[pagenum];

		//animate our arrow tho
		LeanTween.cancel (selectgo);
		// Cancels earlier arrow tweens so that quick switches do not fight over the arrow
		// position.
		LeanTween.cancel (arrowrect.gameObject);

		// Slides the arrow to 7 units above the selected button, with x fixed at 6.
		LeanTween.value(arrowrect.anchoredPosition3D.y, selectgo.transform.GetComponent<RectTransform>().anchoredPosition3D.y + 7f, 0.16f).setEaseOutQuint().setOnUpdate(
			(float val) => {
				arrowrect.anchoredPosition3D = new Vector3(6, val, 0f);
			}
		);

		selectgo.transform.GetChild (1).GetComponent<Text> ().color = new Color (0f, 0f, 0f);
		LeanTween.scale(selectgo.transform.GetChild (1).gameObject, new Vector3(1f,1f,1f), 0.2f).setEaseOutBounce();

		LeanTween.alphaCanvas(selectgo.transform.GetChild (0).GetComponent<CanvasGroup> (), 1f, 0.2f).setEaseOutQuart();

		// Fetched lazily because Start reaches this method before any other code sets it.
		if(howtocontentr == null){
			howtocontentr = howtocontent.GetComponent<RectTransform>();
		}

		float f1 = -1250f; //off screen value (if going down)
		float f2 = 1250f;  //off screen value (if going up)

		// Going forward, the old page leaves toward +1250 and the new one arrives from -1250;
		// going back reverses both.
		if(scrolldir == 1){
			//switch them around since we're going up
			f1 = f1 * -1f;
			f2 = f2 * -1f;
		}

		// Stored for setPagePos, which runs between the two tweens.
		pageyval = f2;

		// The old page leaves over 0.12 seconds, then setPagePos swaps the visible child. The
		// 0.16-second delay on the second tween makes sure the swap happens before the new page
		// starts sliding in.
		LeanTween.value(0f,f1,0.12f).setEaseInQuint().setOnUpdate(
			(float val) => {
				howtocontentr.anchoredPosition = new Vector3(820f, val, 0);
			}
		).setOnComplete(setPagePos);

		LeanTween.value(f2, 0f,0.13f).setDelay(0.16f).setEaseOutQuart().setOnUpdate(
			(float val) => {
				howtocontentr.anchoredPosition = new Vector3(820f, val, 0);
			}
		);
	}

	/// <summary>
	/// Shows only the current page's child, so howtocontent's children must be in the same order as
	/// the how-to buttons, then parks it at the entry position.
	/// </summary>
	private void setPagePos(){
		for(int i = 0; i < howtocontent.transform.childCount; i++){
			howtocontent.transform.GetChild(i).gameObject.SetActive(false);
		}

		howtocontent.transform.GetChild(howto_currentpage).gameObject.SetActive(true);
		howtocontentr.anchoredPosition = new Vector3(820f, pageyval, 0);
	}
	//----------------------------END HOW TO PLAY PAGES

	private void doCreditsAnim(){
		// Endless vertical drift for the wave and dot strips of the credits, settings and how-to
		// panels.
		LeanTween.moveLocalY(creditwave, 39f, 2f).setEaseLinear().setLoopClamp();
		LeanTween.moveLocalY(creditdots, -17f, 2f).setEaseLinear().setLoopClamp();
		LeanTween.moveLocalY(creditdots2, 36f, 2f).setEaseLinear().setLoopClamp();

		LeanTween.moveLocalY(settingswave, 39f, 2f).setEaseLinear().setLoopClamp();
		LeanTween.moveLocalY(settingsdots, -17f, 2f).setEaseLinear().setLoopClamp();
		LeanTween.moveLocalY(settingsdots2, 36f, 2f).setEaseLinear().setLoopClamp();

		LeanTween.moveLocalY(howtowave, 39f, 2f).setEaseLinear().setLoopClamp();
		LeanTween.moveLocalY(howtodots1, 17f, 2f).setEaseLinear().setLoopClamp(); //down, no vertical flip
		LeanTween.moveLocalY(howtodots2, -36f, 2f).setEaseLinear().setLoopClamp(); //up, with vertical flip

		// Needs at least nine children under allcredits. Each name sways 4 units right in
		// ping-pong, staggered by 0.3 seconds so they move out of step.
		for(int n = 0; n < 9; n++){
			GameObject currentname = allcredits.transform.GetChild(n).gameObject;
			float ogx = currentname.GetComponent<RectTransform>().transform.localPosition.x;
			LeanTween.moveLocalX(currentname, ogx + 4f, 0.75f).setEaseOutBack().setDelay(n * 0.3f).setLoopPingPong();
		}
	}

	//-------------------------------- LOAD TO ANOTHER CHARACTER SELECT SCENE
	public void LoadBaboonSceneTwo(){
		// Loads the single-player character select without the button sound, flash or cooldown.
		fadeAndLoadScene(0);
	}

	/// <summary>
	/// The canvas shrinks over 0.5 seconds while the white cover fades in after a 0.25-second delay
	/// over 0.45 seconds. The scene therefore loads about 0.7 seconds after the call.
	/// </summary>
	private void fadeAndLoadScene(int scenenum){
		LeanTween.scale(fullcanvas, new Vector3(0.001f,0.001f,1f), 0.5f).setEaseInQuart();
		loadsceneindex = scenenum;

		screenfade.alpha = 0f;
		LeanTween.alphaCanvas(screenfade, 1f, 0.45f).setDelay(0.25f).setOnComplete(loadscene);
	}
	//-------------------------------- END LOAD SCENES
	private void loadscene(){
		// Stops every LeanTween first, including the endless loops started in Start, before this
		// scene unloads.
		LeanTween.cancelAll();

		// Indexes 0, 1 and 4 set scene_destination before loading a character select; index 3 sets
		// tootscene instead.
		if(loadsceneindex == 0){
			//load character select, in "levelselect" mode to select music (this is for 1P mode)
			GlobalVariables.scene_destination = "levelselect";
			SceneManager.LoadScene("charselect");
		}
		else if(loadsceneindex == 1){
			//load character select, in "levelselect" mode to select music (this is for 2P co-op mode)
			GlobalVariables.scene_destination = "levelselect";
			SceneManager.LoadScene("charselect_mp");
		}
		else if (loadsceneindex == 3){
			GlobalVariables.tootscene = "treble";
			SceneManager.LoadScene("tootvessel");
		}
		else if(loadsceneindex == 4){ //free play
			GlobalVariables.scene_destination = "freeplay";
			SceneManager.LoadScene("charselect");
		}
		else if(loadsceneindex == 6){ //cards
			SceneManager.LoadScene("cards");
		}
		else{
			// Any other index loads by build index.
			SceneManager.LoadScene(loadsceneindex);
		}


	}

	/// <summary>
	/// Both paths run the same 1-second move and scale to the logo's resting place. Only the
	/// starting pose differs: a wide fly-in from off screen, or, with reduced flashing, a flat
	/// start at the centre.
	/// </summary>
	private void doMainMenuLogoAnim(){
		if(!GlobalVariables.localsettings.acc_reduceflashing){
			text_tromb.transform.localScale = new Vector3(3f,1f,1f);
			text_champ.transform.localScale = new Vector3(3f,1f,1f);

			text_tromb.transform.localPosition = new Vector3(0,800,0);
			text_champ.transform.localPosition = new Vector3(0,-800,0);

			LeanTween.moveLocalY(text_tromb, 57f, 1f).setEaseInOutQuart();
			LeanTween.moveLocalY(text_champ, -39.3f, 1f).setEaseInOutQuart();

			LeanTween.scale(text_champ, new Vector3(0.3f,0.3f,1f), 1f).setEaseOutBounce();
			LeanTween.scale(text_tromb, new Vector3(0.19f,0.19f,1f), 1f).setEaseOutBounce();
		}
		else{
			text_tromb.transform.localScale = new Vector3(1f,0.01f,1f);
			text_champ.transform.localScale = new Vector3(1f,0.01f,1f);

			text_tromb.transform.localPosition = new Vector3(0,0,0);
			text_champ.transform.localPosition = new Vector3(0,0,0);

			LeanTween.moveLocalY(text_tromb, 57f, 1f).setEaseInOutQuart();
			LeanTween.moveLocalY(text_champ, -39.3f, 1f).setEaseInOutQuart();

			LeanTween.scale(text_champ, new Vector3(0.3f,0.3f,1f), 1f).setEaseOutBounce();
			LeanTween.scale(text_tromb, new Vector3(0.19f,0.19f,1f), 1f).setEaseOutBounce();
		}


		// Invoked after 1 second, when the intro tweens have finished, so the idle pulse does not
		// overlap them.
		Invoke("startTextAnim", 1f);
	}

	/// <summary>
	/// Pulses each logo word a little above its resting scale, with the second word half a second
	/// behind the first.
	/// </summary>
	private void startTextAnim(){
		LeanTween.scale(text_tromb, new Vector3(0.21f,0.21f,1f), 1f).setLoopPingPong().setEaseInOutQuart();
		LeanTween.scale(text_champ, new Vector3(0.32f,0.32f,1f), 1f).setDelay(0.5f).setLoopPingPong().setEaseInOutQuart();
	}

	/// <summary>
	/// Runs every frame. Both timers are clamped to 0, so the == 0 checks elsewhere match exactly.
	/// </summary>
	void Update () {
		if(waitforclick > 0){
			waitforclick -= Time.deltaTime;

			if(waitforclick < 0){
				waitforclick = 0;
			}
		}

		// When the confirmation timer runs out without a confirm, the graphics change is reverted.
		if(countdowntimer > 0){
			countdowntimer -= Time.deltaTime;

			countdowntext.text = Mathf.FloorToInt(countdowntimer).ToString();

			if(countdowntimer <= 0){
				countdowntimer = 0;
				cancelResChange(); //cancel res change automatically
			}
		}

		bgsphere.transform.Rotate(new Vector3(0,0.5f,0) * Time.deltaTime);
		Vector3 dir = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// ScreenToWorldPoint gives the mouse position in the world, and LookRotation with that
		// offset as the up vector points the wheel's up axis at the cursor.
		trombonewheel.transform.rotation = Quaternion.LookRotation(Vector3.forward, dir - trombonewheel.transform.position); //face towards the mouse position

		//base color shift on the trombone rotation
		if(champstickerimg != null){
			// Uses the rotation quaternion's z component (between -1 and 1), so the hue input runs
			// from 0 to 1.1 as the wheel turns.
			champstickerimg.color = Color.HSVToRGB((trombonewheel.transform.rotation.z + 1f) * 0.55f,0.5f,1f);
		}

		//scroll text if description is scrolling
		if(descscrolling){
			// Despite its name this holds the text's x position. It moves left 400 units per
			// second and jumps back to 530 once it passes desctxtlimit.
			float ypos = desctextrect.anchoredPosition3D.x;
			ypos -= Time.deltaTime * 400f;

			if(ypos < desctxtlimit){
				ypos = 530f;
			}

			desctextrect.anchoredPosition3D = new Vector3(ypos, -4f, 0f);

		}

		//check for play test esc or enter key presses
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Return))
        {
            // Either key closes the control test, but only while its camera is active.
            if (controltest_camera.activeSelf)
            {
                endControlTest();
            }
        }
	}

	//play the sfx based on the index, relative to this array: 
	//	allsfx = 0 - panelclose, 1 - panelopen, 2 - done, 3 - done_game, 4 - small_panelclose, 5 - small_panelopen, 6 - locked
	public void playSfx(int sfxindex){
		// Index 2 uses its own source, so hover sounds do not cut off panel sounds; every other
		// index swaps the clip on the shared source, which interrupts whatever it was playing.
		if(sfxindex == 2){
			sfxhoverobj.Play();
		}
		else{
			sfxobj.clip = allsfx [sfxindex];
			sfxobj.Play();
		}
	}

	/// <summary>
	/// Crossfades over 0.4 seconds: opening raises the how-to track to 0.6 and lowers the main
	/// track to 0; closing does the reverse.
	/// </summary>
	private void fadeHowToMus(bool opening){
		if(opening){
			LeanTween.value(0f,0.6f,0.4f).setEaseLinear().setOnUpdate(
				(float val) => {
					mushowto.volume = val;
				}
			);

			LeanTween.value(1f,0f,0.4f).setEaseLinear().setOnUpdate(
				(float val) => {
					musobj.volume = val;
				}
			);
		}
		else{
			LeanTween.value(0.6f,0f,0.4f).setEaseLinear().setOnUpdate(
				(float val) => {
					mushowto.volume = val;
				}
			);

			LeanTween.value(0f,1f,0.4f).setEaseLinear().setOnUpdate(
				(float val) => {
					musobj.volume = val;
				}
			);
		}
	}



	//-----for button hovers, sets all up
	//--------------------------hovers for each button -----------------
	public void mainmenu_button_hover(int button_index)
	{
		// Hover-in and hover-out share hoverbtn and pass the button's index from 0 to 7.
		hoverbtn (button_index, true);
	}

	public void mainmenu_button_hoverout(int button_index)
	{
		hoverbtn (button_index, false);
	}
	//------------------------end button click animations


	//-------------stuff for changing the keyboard bindings panel


	public void openKeyboardBindingPanel(bool showpanel)
	{
		// Any cooldown still running drops the click, and each slide sets a new 0.15-second
		// cooldown.
		if(waitforclick > 0)
		{
			return; //if we're on cool down, return right away
		}

		waitforclick = 0.15f;

		//showpanel is true if now we're showing that panel
		if(showpanel)
		{
			playSfx(1);

			controlspanel_keyboard.SetActive(true);

			// The two panels trade places 2120 units apart: opening sends the controls panel left
			// and brings the keyboard panel to 0, and closing does the reverse. Each panel is
			// deactivated only when its slide ends.
			LeanTween.moveLocalX(controlspanel, -2120, 0.25f).setEaseInOutQuart().setOnComplete(() => {
				controlspanel.SetActive(false);
			});

			LeanTween.moveLocalX(controlspanel_keyboard, 0, 0.25f).setEaseInOutQuart();
			
			// Shows the saved key selections on the keyboard buttons once the panel is active.
			StartCoroutine(selectKeyButtons());

		}
		else
		{
			controlspanel.SetActive(true);

			LeanTween.moveLocalX(controlspanel, 0, 0.25f).setEaseInOutQuart();

			LeanTween.moveLocalX(controlspanel_keyboard, 2120, 0.25f).setEaseInOutQuart().setOnComplete(() => {
				controlspanel_keyboard.SetActive(false);
			});
		}
	}

	/// <summary>
	/// Copies keyboard_buttons.Length entries, so keyboard_tooting_keys must be at least that long.
	/// It then slides back to the controls panel without writing to disk.
	/// </summary>
	public void saveKeyboardBindings()
	{
		for(int i = 0; i < keyboard_buttons.Length; i++)
		{
			GlobalVariables.localsettings.keyboard_tooting_keys[i] = keyboard_buttons[i].selected;
		}

		playSfx(1);

		openKeyboardBindingPanel(false);
	}

	/// <summary>
	/// Leaves the stored keys unchanged; reopening reloads them through selectKeyButtons.
	/// </summary>
	public void cancelKeyboardBindings()
	{
		playSfx(0);

		openKeyboardBindingPanel(false);
	}


	/// <summary>
	/// Opens the settings screen straight onto the keyboard panel. It places both panels at the
	/// positions openKeyboardBindingPanel(true) would leave them, so the back slide works as usual.
	/// </summary>
	public void keyboardFirstTimeOK()
	{
		playSfx(4);

		addWaitForClick();
		quickFlash(1);

		closeKeyboardWindow();

		settingPanel(true);

		// Set by hand because openPopupPanel is skipped here, so a later
		// closePopupPanel(controlspanel) still deactivates the right object.
		currentpopup = controlspanel;

		controlspanel.SetActive(true);

		setControlPanelSettings();

		controlspanel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-2120,0,0);


		controlspanel_keyboard.SetActive(true);
		controlspanel_keyboard.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,0,0);


		StartCoroutine(selectKeyButtons());
	}
		
	/// <summary>
	/// Closes the notice and writes the current settings to disk, with the save icon animation.
	/// </summary>
	public void keyboardFirstTimeCancel()
	{
		addWaitForClick();

		playSfx(0);

		quickFlash(1);

		closeKeyboardWindow();

		saveanim.animateSave();

		//save the settings into memory
		SaverLoader.saveUpdatedSettings (GlobalVariables.localsettings);
	}


	/// <summary>
	/// Fades the notice out over 0.1 seconds and deactivates it when the fade ends.
	/// </summary>
	private void closeKeyboardWindow()
	{
		LeanTween.alphaCanvas(keyboardPopupPanelCanvas, 0f, 0.1f).setOnComplete(() => {
			keyboardPopupPanel.SetActive(false);
		});
	}

	/// <summary>
	/// Needs keyboard_buttons to be at least as long as keyboard_tooting_keys and to have an
	/// element at index 17.
	/// </summary>
	private IEnumerator selectKeyButtons()
	{
		// Waits one frame after the panel was activated before the buttons are set.
		yield return null; //wait one frame

		for(int t = 0; t < GlobalVariables.localsettings.keyboard_tooting_keys.Length; t++)
		{
			keyboard_buttons[t].selectButton(GlobalVariables.localsettings.keyboard_tooting_keys[t]);
		}

		keyboard_buttons[17].disableButton(); //always disable escape key
	}


	//------------end keyboard settings stuff ------------------

	//-------------------------------------------button clicks start scene------------------
	public void btnclick1(){
		// Every main button goes through the same 0.4-second cooldown via addWaitForClick.
		if(waitforclick == 0f){
			addWaitForClick();

			//check if switch - show num player options before loading scene
			if(GlobalVariables.build_target == "switch"){
				// On the switch build target, the player count is asked for first and the scene
				// load is left to clickNumPlayersButton.
				showNumPlayersPopup();

				playSfx(4);
			}
			else{
				playSfx(3);
				musobj.Stop();
				quickFlash(2);

				fadeAndLoadScene(0);
			}
		}
	}

	public void btnclick2(){
		//cards
		if(GlobalVariables.lockcardscreen){
			// The locked cards button plays the locked sound and flashes; it takes no cooldown.
			playSfx (6);
			quickFlash(2);
		}
		else{
			if(waitforclick == 0f){
				addWaitForClick();

				playSfx(3);
				musobj.Stop();
				quickFlash(2);

				fadeAndLoadScene(6);
			}
		}
	}

	public void btnclick3(){
		//quit game
		if(waitforclick == 0f){
			// Opens the quit confirmation panel; quitApp and hideQuit are its two exits.
			addWaitForClick();

			playSfx(0);
			quickFlash(1);
			quitPanel(true);
		}
	}

	public void btnclick4(){
		//free play
		if(waitforclick == 0f){
			addWaitForClick();

			// Free play goes through loadscene index 4, the character select with a freeplay
			// destination.
			playSfx(3);
			musobj.Stop();
			quickFlash(1);

			fadeAndLoadScene(4);
		}
	}

	public void btnclick5(){
		//play test fight
		if(!GlobalVariables.playtest_mode && !GlobalVariables.classroom_mode){
			if(waitforclick == 0f){
				addWaitForClick();

				playSfx(3);
				musobj.Stop();
				quickFlash(2);

				fadeAndLoadScene(3);
			}
		}
		else if(GlobalVariables.playtest_mode || GlobalVariables.classroom_mode){
			// Locked when either playtest or classroom mode is on, with the same feedback as the
			// locked cards button.
			playSfx(6);
			quickFlash(2);
		}
	}

	public void btnclick6(){
		//credits
		if(waitforclick == 0f){
			addWaitForClick();

			playSfx(1);
			quickFlash(1);
			// All three panel buttons share this pattern: cooldown, open sound, one flash, slide
			// the panel in.
			creditPanel(true);
		}
	}

	public void btnclick7(){
		//settings
		if(waitforclick == 0f){
			addWaitForClick();

			playSfx(1);
			quickFlash(1);
			settingPanel(true);
		}
	}

	public void btnclick8(){
		//how to play
		if(waitforclick == 0f){
			addWaitForClick();

			playSfx(1);
			quickFlash(1);
			howToPlayPanel(true);
		}
	}

	//hide buttons
	public void hideCredits(){
		if(waitforclick == 0f){
			addWaitForClick();

			playSfx(0);
			creditPanel(false);
		}
	}

	//hide buttons
	public void hideSettings(){
		if(waitforclick == 0f){
			addWaitForClick();

			// Closing settings saves every settings control to disk before the panel slides out.
			tryToSaveSettings();

			playSfx(0);
			settingPanel(false);
		}
	}

	//hide buttons
	public void hideHowToPlay(){
		if(waitforclick == 0f){
			addWaitForClick();

			playSfx(0);
			howToPlayPanel(false);
		}
	}

	//hide buttons
	public void hideQuit(){
		if(waitforclick == 0f){
			addWaitForClick();

			playSfx(1);
			quitPanel(false);
		}
	}

	//-------------------------------end button clicks start scene --------------------------

	private void addWaitForClick(){
		// The longest cooldown here; panel slides take 0.4 seconds, so a panel cannot be reopened
		// or closed while one is still moving.
		waitforclick = 0.4f;
	}

	/// <summary>
	/// Shuts down the Steam API before asking the application to quit.
	/// </summary>
	public void quitApp(){
		playSfx(0);

		SteamAPI.Shutdown(); //end task
		Application.Quit(); //close app
	}

	private void loadPlaytestWindow(){
		SceneManager.LoadScene("playtest");
	}




	//-----------------for settings button to be saved upon OK press
	public void tryToSaveSettings(){
		// When localsettings is null nothing is written; otherwise every control is copied in and
		// saved.
		if(GlobalVariables.localsettings != null){
			saveanim.animateSave();

			//apply the changes to globalvars first
			GlobalVariables.localsettings.res_w = GlobalVariables.all_res_w[set_drp_resolution.value];
			GlobalVariables.localsettings.res_h = GlobalVariables.all_res_h[set_drp_resolution.value];
			GlobalVariables.localsettings.fullscreenmode = set_drp_fullscreenmode.value;
			GlobalVariables.localsettings.vsync = set_tog_vsync.isOn;
			GlobalVariables.localsettings.targetframerate = getFramerateFromDropdown();
			GlobalVariables.localsettings.antialiasing = set_drp_antialiasing.value;
			GlobalVariables.localsettings.maxvolume = set_sld_volume.value;
			GlobalVariables.localsettings.maxvolume_tromb = set_sld_volume_tromb.value;
			GlobalVariables.localsettings.maxvolume_airhorn = set_sld_volume_airhorn.value;
			GlobalVariables.localsettings.maxvolume_music = set_sld_volume_music.value;

			GlobalVariables.localsettings.baboonpref = set_drp_baboon_pref.value;
			GlobalVariables.localsettings.baboonqty = set_drp_baboon_qty.value;
			// Inverted again because the toggle means previews play.
			GlobalVariables.localsettings.mute_previews = !set_tog_mute_song_previews.isOn;

			GlobalVariables.localsettings.latencyadjust = homescreen_latency;

			GlobalVariables.localsettings.jumpscare = !set_tog_accessb_jumpscare.isOn;
			GlobalVariables.localsettings.acc_reduceflashing = set_tog_accessb_flashing.isOn;
			GlobalVariables.localsettings.acc_disablesongbgs = set_tog_accessb_songbgs.isOn;
			GlobalVariables.localsettings.acc_reducechestclicks = set_tog_accessb_chestclicks.isOn;
			GlobalVariables.localsettings.acc_unlockhatches = set_tog_accessb_hatches.isOn;
			GlobalVariables.localsettings.acc_nochampbloom = set_tog_accessb_nobloom.isOn;
			GlobalVariables.localsettings.acc_autotoot = set_tog_accessb_autotoot.isOn;

			//now save wherever we are, cuz they pressed OK
			SaverLoader.saveUpdatedSettings(GlobalVariables.localsettings);

			// The volume achievement needs the master slider under 0.02 at save time.
			if(set_sld_volume.value < 0.02f){ //you need to set the volume all the way down :'o
				AchievementSetter.setAchievement("VOLUME");
			}

			// Unlocks an achievement when baboon quantity index 2 and preference index 3 are saved
			// together.
			if(GlobalVariables.localsettings.baboonqty == 2 && GlobalVariables.localsettings.baboonpref == 3){
				AchievementSetter.setAchievement("CHOOSE_BABOON");
			}
		}
		else{
			logMessage("for some reason could not load settings, so couldn't save :-(");
		}
	}

	//-----------------end settings button to be saved when OK is pressed

	//animates both sides in the wings when scrolling a panel in / out
	private void creditPanel(bool show){
		// Slides in from x 1920 over 0.4 seconds; closing slides back, flashes once and
		// deactivates the panel at 0.41 seconds, just after the slide ends.
		if(show){
			fullcreditspanel.SetActive(true);
			LeanTween.moveLocalX(fullcreditspanel, 0, 0.4f).setEaseInOutQuint();
		}
		else{
			quickFlash(1);
			LeanTween.moveLocalX(fullcreditspanel, 1920, 0.4f).setEaseInOutQuint();
			Invoke ("setCreditPanelActiveFalse", 0.41f);
		}
	}

	/// <summary>
	/// Same slide-in and slide-out pattern as creditPanel, for the quit panel.
	/// </summary>
	private void quitPanel(bool show){
		if(show){
			fullquitpanel.SetActive(true);
			LeanTween.moveLocalX(fullquitpanel, 0, 0.4f).setEaseInOutQuint();
		}
		else{
			quickFlash(1);
			LeanTween.moveLocalX(fullquitpanel, 1920, 0.4f).setEaseInOutQuint();
			Invoke ("setQuitPanelActiveFalse", 0.41f);
		}
	}

	/// <summary>
	/// Same slide pattern as creditPanel; keyboardFirstTimeOK also opens settings through here.
	/// </summary>
	private void settingPanel(bool show){
		if(show){
			fullsettingspanel.SetActive(true);
			LeanTween.moveLocalX(fullsettingspanel, 0, 0.4f).setEaseInOutQuint();
		}
		else{
			quickFlash(1);
			LeanTween.moveLocalX(fullsettingspanel, 1920, 0.4f).setEaseInOutQuint();
			Invoke ("setSettingPanelActiveFalse", 0.41f);
		}
	}

	/// <summary>
	/// Starts the music crossfade in both directions along with the slide.
	/// </summary>
	private void howToPlayPanel(bool show){
		fadeHowToMus (show);
		if(show){
			howtoplaypanel.SetActive(true);
			LeanTween.moveLocalX(howtoplaypanel, 0, 0.4f).setEaseInOutQuint();
		}
		else{
			quickFlash(1);
			LeanTween.moveLocalX(howtoplaypanel, 1920, 0.4f).setEaseInOutQuint();
			Invoke ("setHowToPlayPanelActiveFalse", 0.41f);
		}
	}

	/// <summary>
	/// These four deactivators are called through Invoke by name, so renaming one means changing
	/// its Invoke string too.
	/// </summary>
	private void setHowToPlayPanelActiveFalse(){
		howtoplaypanel.SetActive(false);
	}

	private void setCreditPanelActiveFalse(){
		fullcreditspanel.SetActive(false);
	}

	private void setSettingPanelActiveFalse(){
		fullsettingspanel.SetActive(false);
	}

	private void setQuitPanelActiveFalse(){
		fullquitpanel.SetActive(false);
	}

	//for now this will be the main screen flash, tho easy to script
	private void quickFlash(int count){
		//flash count times
		//midflash
		if(!GlobalVariables.localsettings.acc_reduceflashing){
			// Jumps the flash overlay to half opacity, then fades it out over 0.09 seconds,
			// looping count times. With reduced flashing, nothing happens.
			LeanTween.alphaCanvas(screenflash, 0.5f, 0f);

			//flash black out
			LeanTween.alphaCanvas(screenflash, 0f, 0.09f).setEaseInQuint().setLoopClamp().setLoopCount(count);
		}
	}

	/// <summary>
	/// Fades the description box in, loads the hovered button's text, puts it at x 530 and sets the
	/// wrap limit from buttonstringlengths.
	/// </summary>
	private void setDescText(int btnindex){
		//this will set the text that appears in the bottom left corner of the main menu when hovering over certain buttons


		desctextcanvas.alpha = 0;
		LeanTween.alphaCanvas(desctextcanvas, 1f, 0.18f);

		descscrolling = true; //update text within this bounding box

		desctext.text = buttonstrings[btnindex];

		desctextrect.anchoredPosition3D = new Vector3(530f, -4f, 0f);
		// Example: index 0 gives -1860 + 40 = -1820, so the text travels 2350 units (about 5.9
		// seconds) before it wraps.
		desctxtlimit = buttonstringlengths[btnindex] * -1 + 40;

	}

	/// <summary>
	/// Stops scrolling and resets the position, but leaves the text and the box alpha as they are.
	/// </summary>
	private void clearDescText(){
		descscrolling = false;

		desctextrect.anchoredPosition3D = new Vector3(530f, -4f, 0f);
	}

	/// <summary>
	/// Hover-in grows the outline to 1.01, the container to 1.01, the label to 1 and fades in the
	/// dots. Hover-out returns them to 0.5, 1, 0.8 and alpha 0, the rest values Start sets.
	/// </summary>
	private void hoverbtn(int btnindex, bool zoom){
		//this will play the animation for the hover, if true = hover / if false = no hover

		Vector3 btnstart = new Vector3(0.5f,0.5f,1);
		Vector3 txtinit = new Vector3(0.8f,0.8f,0.8f);
		Vector3 btnhover = new Vector3(1f,1f,1f);
		float l = 0f;

		if(zoom){
			playSfx(2); //sound on hover

			doFastScreenShake();
			l = 1f;

			btnhover = new Vector3(1.01f,1.01f,1.01f);
			txtinit = new Vector3(1f,1f,1f);

			// Each element cancels its running tween before the new scale, so quick hover in and
			// out does not stack tweens.
			LeanTween.cancel(allbtnoutlines[btnindex]);
			LeanTween.scale(allbtnoutlines[btnindex], btnhover, 0.2f).setEaseOutBack();
			//activate the text for the bottom left description box
			setDescText(btnindex);
		}
		else{
			LeanTween.cancel(allbtnoutlines[btnindex]);
			LeanTween.scale(allbtnoutlines[btnindex], btnstart, 0.2f).setEaseInQuart();
			//deactivate the text for the bottom left description box
			clearDescText();
		}

		// The container uses btnhover, which stays 1 on hover-out and becomes 1.01 on hover-in.
		GameObject g = btncontainers[btnindex];
		LeanTween.cancel(g);
		LeanTween.scale(g, btnhover, 0.15f).setEaseInOutQuart();

		LeanTween.cancel(paneltxts[btnindex]);
		LeanTween.scale(paneltxts[btnindex], txtinit, 0.3f).setEaseOutBounce();

		// Index 2 may have no dots CanvasGroup if its texture slot was left empty, since Start
		// skips null containers.
		LeanTween.alphaCanvas(alldotc[btnindex], l, 0.15f);
	}

	/// <summary>
	/// Nudges the whole canvas 2 units right and 1 unit up, then eases it back over 0.05 seconds;
	/// skipped with reduced flashing.
	/// </summary>
	private void doFastScreenShake()
	{
		//don't wanna hurt people with this stuff!
		if (!GlobalVariables.localsettings.acc_reduceflashing) {
			fullcanvasr.anchoredPosition3D = new Vector3(2, 1, 0);

			LeanTween.moveLocal(fullcanvas, new Vector3(0, 0, 0), 0.05f).setEaseInOutQuart();
		}
	}
}
