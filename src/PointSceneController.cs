/*
 * Runs the results screen after a song ends. Start spawns one puppet per player under the puppet
 * camera, reads the run's totals and percentages from GlobalVariables, picks a letter grade,
 * caches the progress track's bar, arrow and six milestone dots, and then schedules everything
 * else with timed Invoke calls. startCountUp animates every number and the track over three
 * seconds, calling popScoreAnim each time the leading percentage crosses a grade threshold.
 * doneWithCountUp and doCoins follow, and doCoins calls showContinue, which reveals the buttons
 * and finally enables the Enter key. Any leave button fades the screen and loads its target scene
 * 0.65 seconds later, and clickedleave keeps it to a single departure.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Rewired;

/// <summary>
/// Most private state is only valid after Start has run: the track RectTransforms and the dot, text
/// and particle arrays are filled there, and every Invoke-scheduled method depends on them.
/// </summary>
public class PointSceneController : MonoBehaviour {
  // This class is sort of a catch-all class for all aspects of the scene following the completion of a song.  
  // It shows the player their score, generates their toots, 

  // Scene / player-related stuff
  private int numplayers = 1;
  /// <summary>
  /// Set by clickCont, clickedCards, clickedBaboon or clickRetry just before loadNewScene is
  /// scheduled, and read when loadNewScene fires.
  /// </summary>
  private string scenetarget = "levelselect";  // Name of the scene to go to once we've done the fade transition.
  public GameObject[] playermodels = new GameObject[10];  // (there may never be multiple characters completing a song in this scene, but easy to keep)
  /// <summary>
  /// Start indexes this by player number, so at most four players fit; a fifth would throw
  /// IndexOutOfRangeException.
  /// </summary>
  private PointScenePuppetController[] puppetcontrollers = new PointScenePuppetController[4];
  /// <summary>
  /// Start replaces this array with the holder's own components. Indices 7 through 12 are also
  /// played in this class, so sfxholder needs at least 13 AudioSource components, in that order.
  /// </summary>
  private AudioSource[] sfx = new AudioSource[10];  // 0-4 are the score click sounds, 5 is the sound of the character coming up, 6 is the "big click" button click sound.

  // Score-related things
  private float scorepercentage = 0.82f;
  private int totalscore = 200000;  // We start with some default values to prevent division by 0.
  /// <summary>
  /// Derived in Start from scorepercentage and passed to SaverLoader when the score is saved.
  /// </summary>
  private string letterscore = "";
  /// <summary>
  /// -1 means no grade has popped yet. The count-up lambda raises it one step per threshold
  /// crossed, up to 6, and values 0 to 5 index the six dot arrays through popScoreAnim.
  /// </summary>
  private int scoreindex = -1;
  private float arrowxshift = 1f;
  private float trackdotspacing = 89.5f;  // Space in between the track dots, in px.
  private float trackypos = 99f;  // Y pos of track bar in pixels (top left to bottom left calculation)
  private float trackxpos = 179f;  // X pos of track bar in pixels (top left to bottom left calculation)
  private float trackdotsize = 20f;  // Size of diameter of track dot, in pixels
  private float trackbarheight = 6f;  // Height of track bar bg, in pixels  
  /// <summary>
  /// These three arrays run parallel, one entry per milestone dot, and are filled in Start from
  /// track_dot0 to track_dot5 so that popScoreAnim can address a dot by grade index.
  /// </summary>
  private Image[] track_dotimages = new Image[6];
  private Text[] track_dottxts = new Text[6];
  private ParticleSystem[] track_ps = new ParticleSystem[6];
  public GameObject[] track_arrows_objs = new GameObject[4];
  /// <summary>
  /// Filled in Start from track_arrows_objs; these are the per-player markers used only with more
  /// than one player.
  /// </summary>
  private RectTransform[] track_arrows_rects = new RectTransform[4];

  // Save-related stuff
  public SaveIconAnimator saveanimation;

  // UI elements
  private bool clickedleave = false;
  /// <summary>
  /// Stays false until allowKeyPresses runs, 1.25 seconds after showContinue. Update clears it
  /// before calling clickCont, so one Enter press triggers at most one departure.
  /// </summary>
  private bool allow_navigatewithkeys = false;
  /// <summary>
  /// The graph popup methods set this to 0.5, and Update counts it down and clamps it at exactly
  /// zero; the popup methods only act when it equals 0.
  /// </summary>
  private float clicktimer = 0f;  // Used to prevent people spamming clicking and doing a lot of confetti
  public ConfettiMaker confettic;
  public GameObject sfxholder;
  public CanvasGroup screenflashc;
  public GameObject screenfade;
  public ParticleSystem screenflashp;
  public GameObject fullpanel;  // The panel we shake up top.  

  public CanvasGroup btn_cont_flash;
  public CanvasGroup btn_cont_hover;
  public CanvasGroup btn_cont_canvas;
  public GameObject btn_cont_obj;
  public RectTransform btn_cont_rect;
  public CanvasGroup btn_graph_canvasgroup;
  public GameObject btn_graph_obj;

  public GameObject btn_retry_obj;
  public CanvasGroup btn_retry_canvas;
  public CanvasGroup btn_retry_hover;

  public GameObject btn_nav_cards;
  public GameObject btn_nav_baboon;

  public GameObject bigscoreobj;
  public GameObject bigscoreshd;
  public GameObject yellowwave;
  public GameObject orangewave;
  public GameObject tootsobj;
  public CanvasGroup tootscanvas;
  public Text tootstext;
  public Text totaltootstext;
  public Text txt_score;
  public Text[] txt_scores_mp;  // Score individual text boxes for multipler. (up to four)
  public Text[] txt_scorelabels_mp;
  public GameObject giantscorediamond;
  public RectTransform giantscoretextr;
  public Text giantscoretext;
  public Text giantscoretextshad;

  private float trackarrowyoffset;
  /// <summary>
  /// setTrackPositions sets this to 89.5 * 5 = 447.5 px. Percentages multiply it, so 1.0 reaches
  /// dot 5 exactly and anything above 1 runs past it.
  /// </summary>
  private float trackfullwidth = 0f;  // How wide the bar can be (will set based on track length)
  public GameObject trackobj;
  public GameObject arrowobj;
  private RectTransform track_barempty;  // Very bottom back white bar
  private RectTransform track_barfill;  // Fully fillable orange in-progress bar
  /// <summary>
  /// Dot n stands for the grade reached at n * 0.2 of the percentage: 0 is F, 1 is D and so on up
  /// to 5 for S.
  /// </summary>
  private RectTransform track_dot0;  // 6 little circles that mark the scoring milestones.
  private RectTransform track_dot1;
  private RectTransform track_dot2;
  private RectTransform track_dot3;
  private RectTransform track_dot4;
  private RectTransform track_dot5;
  /// <summary>
  /// In single player this follows the percentage. With more players it is hidden, and
  /// track_arrows_rects are moved instead.
  /// </summary>
  private RectTransform track_arrow; // The little white tooting man that says how well we did

  private Image track_dot0img;
  private Image track_dot1img;
  private Image track_dot2img;
  private Image track_dot3img;
  private Image track_dot4img;
  private Image track_dot5img;
  private Text track_dot0txt;
  private Text track_dot1txt;
  private Text track_dot2txt;
  private Text track_dot3txt;
  private Text track_dot4txt;
  private Text track_dot5txt;
  private ParticleSystem track_p0;
  private ParticleSystem track_p1;
  private ParticleSystem track_p2;
  private ParticleSystem track_p3;
  private ParticleSystem track_p4;
  private ParticleSystem track_p5;

  public Text txt_trackname;
  public Text txt_prevhigh;
  /// <summary>
  /// Read in Start, which is before updateSave runs at 4 seconds, so it holds the best score from
  /// before this run; doneWithCountUp compares against it.
  /// </summary>
  public int prevhigh = 0;
  public Text txt_nasties;
  public Text txt_mehs;
  public Text txt_okays;
  public Text txt_nices;
  public Text txt_perfectos;
  public GameObject txt_highscore;

  public GameObject wallbreak;

  public GameObject scorepopup;  // The leaderboard graph popup window thingy
  public GameObject scorepopupcamera;  // The actual game camera pointing at it.
  public LeaderboardManager leaderboardmanager;
  public GameObject btn_leaderboard;
  public GameObject puppetcamera;  // camera facing the puppet.

  // Start is called before the first frame update
  void Start() {
    numplayers = GlobalVariables.numplayers;  // Yes, we'll also do multiple character spawns, so it's possible for there to be multiple characters even in a 1-player game.

    // Spawn the characters, make them pop up.

    for (int tt = 0; tt < numplayers; tt++) {
      // Each player's chosen character index picks a prefab. The puppet is parented to the puppet
      // camera, so the localPosition values below are relative to that camera.
      GameObject newplayermodel = Instantiate(playermodels[GlobalVariables.chosen_characters_mp[tt]], new Vector3(0f, 0f, 0f), Quaternion.identity,puppetcamera.transform) as GameObject;

      // Fixed layouts for one to four players. Each player slot gets its own hard-coded local
      // offset.
      if (numplayers == 1) {
        newplayermodel.transform.localPosition = new Vector3(-0.1f, -1.3f, 1.4f);
      } else if (numplayers == 2) {
        if (tt == 0) {
          newplayermodel.transform.localPosition = new Vector3(-0.3f, -1.25f, 1.4f);
        } else if (tt == 1) {
          newplayermodel.transform.localPosition = new Vector3(0.2f, -1.35f, 1.8f);
        }
      } else if (numplayers == 3) {
        if (tt == 0) {
          newplayermodel.transform.localPosition = new Vector3(-0.4f, -1.25f, 1.4f);
        } else if (tt == 1) {
          newplayermodel.transform.localPosition = new Vector3(0.0f, -1.35f, 1.8f);
        } else if (tt == 2) {
          newplayermodel.transform.localPosition = new Vector3(0.3f, -1.25f, 1.4f);
        }
      } else if (numplayers == 4) {
        if (tt == 0) {
          newplayermodel.transform.localPosition = new Vector3(-0.46f, -1.25f, 1.4f);
        } else if (tt == 1) {
          newplayermodel.transform.localPosition = new Vector3(-0.1f, -1.35f, 1.72f);
        } else if (tt == 2) {
          newplayermodel.transform.localPosition = new Vector3(0.2f, -1.25f, 1.4f);
        } else if (tt == 3) {
          newplayermodel.transform.localPosition = new Vector3(0.7f, -1.35f, 1.72f);
        }
      }
      
      // Each puppet gets its own percentage, taken from the multiplayer array when there is more
      // than one player.
      puppetcontrollers[tt] = newplayermodel.GetComponent<PointScenePuppetController>();
      if (numplayers > 1) {
        puppetcontrollers[tt].score_percentage = GlobalVariables.gameplay_scoreperc_multiplayer[tt];
      } else if (numplayers == 1) {
        puppetcontrollers[0].score_percentage = GlobalVariables.gameplay_scoreperc;
      }
    }

    // Handling wallbreak
    wallbreak.SetActive(false);

    // Check score data

    for (int ab = 0; ab < GlobalVariables.gameplay_allnotescores.Count; ab++) {
      logMessage(GlobalVariables.gameplay_allnotescores[ab][0] + " / " + GlobalVariables.gameplay_allnotescores[ab][1]);
    }

    // These are the single-run globals. Even in multiplayer they drive the letter grade, the
    // toots, the saved score and the achievements.
    totalscore = GlobalVariables.gameplay_scoretotal;
    scorepercentage = GlobalVariables.gameplay_scoreperc;
    
    // Only the in-memory save changes here; it is written to disk by SaverLoader.updateSavedGame
    // in updateSave.
    GlobalVariables.localsave.tracks_played++;

    // Each grade's lower bound is inclusive. For example, 0.65 gives B, exactly 0.8 gives A, and
    // anything at or above 1.0 gives S.
    if (scorepercentage >= 1.0f) {
      letterscore = "S";
    } else if (scorepercentage >= 0.8f) {
      letterscore = "A";
    } else if (scorepercentage >= 0.6f) {
      letterscore = "B";
    } else if (scorepercentage >= 0.4f) {
      letterscore = "C";
    } else if (scorepercentage >= 0.2f) {
      letterscore = "D";
    } else {
      letterscore = "F";
    }

    // If the game stops the scorecounted flag mid-song, it'll end with a null recorded in the scoretotal, I think.  Probably some division by zero.
    // I don't know why I didn't do this before.  Null checks are pretty important.
    // 5/11/21 Okay yeah that's definitely a thing it does now because I made it do that on purpose lol.  I forgot about it.
    //         We actually have it frequently to force somebody to get 0's on all notes.  Still don't know why this wasn't done before.
    if (totalscore == null) {
      totalscore = 0;
    }

    // We also don't want to calc a score of 0%, because it never visually appears, and the SBEs don't start up.
    if (scorepercentage == 0f) {
      // This bump also feeds getTootsNum. 0.01 * 325 = 3.25, so a zero-percent run still earns 3
      // toots when every multiplier is 1.
      scorepercentage = 0.01f;
    }

    // The panel starts at 1.75x and bounces down to normal size over 0.4 seconds.
    fullpanel.transform.localScale = new Vector3(1.75f, 1.75f, 1f);
    LeanTween.scale(fullpanel,new Vector3(1f,1f,1f),0.4f).setEaseOutBounce();

    // This replaces the preallocated array, so the sound indices below follow the order of the
    // components on sfxholder.
    sfx = sfxholder.GetComponents<AudioSource>();

    sfx[6].Play();  // Click noise

    if (!GlobalVariables.localsettings.acc_reduceflashing) {
      screenflashc.alpha = 0.75f;  // Start out pretty bright
      LeanTween.alphaCanvas(screenflashc,0f,0.35f).setEaseInOutQuart();  // Fade down to invisible
    }

    // These stay hidden until showContinue turns them on after the count-up.
    btn_cont_obj.SetActive(false);
    btn_retry_obj.SetActive(false);
    
    btn_graph_obj.SetActive(false);
    btn_nav_cards.SetActive(false);
    btn_nav_baboon.SetActive(false);
    btn_leaderboard.SetActive(false);

    // A near-zero scale keeps the total hidden. doCoins scales it back to 1 after a 1.25 second
    // delay.
    totaltootstext.transform.localScale = new Vector3(0.0001f,0.0001f,1f);

    // All four multiplayer labels are hidden first, then only the first numplayers of them are
    // shown again.
    for (int kk = 0; kk < 4; kk++) {
      txt_scores_mp[kk].gameObject.SetActive(false);
      txt_scorelabels_mp[kk].gameObject.SetActive(false);
    }

    if (numplayers > 1) {
      txt_score.gameObject.SetActive(false);

      for (int kk = 0; kk < numplayers; kk++) {
        txt_scores_mp[kk].gameObject.SetActive(true);
        txt_scorelabels_mp[kk].gameObject.SetActive(true);
      }

      // Two players get a smaller font, 20 for scores and 12 for labels, and each RectTransform's
      // height is set to match its font size.
      if (numplayers == 2) {
        txt_scores_mp[0].fontSize = 20;
        txt_scores_mp[0].transform.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 20f);
        txt_scores_mp[1].fontSize = 20;
        txt_scores_mp[1].transform.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 20f);
        txt_scorelabels_mp[0].fontSize = 12;
        txt_scorelabels_mp[0].transform.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 12f);
        txt_scorelabels_mp[1].fontSize = 12;
        txt_scorelabels_mp[1].transform.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 12f);
      }
    }

    // Without reduced flashing the fade panel just vanishes. With it, the panel shrinks
    // horizontally over 1 second and deacfade turns it off when done.
    if (!GlobalVariables.localsettings.acc_reduceflashing) {
      screenfade.SetActive(false);
    } else {
      screenfade.transform.localScale = new Vector3(1.5f,2.5f,1f);
      LeanTween.scaleX(screenfade,0.0001f,1f).setEaseInOutQuart().setOnComplete(deacfade);
    }

    tootscanvas.alpha = 0f;

    txt_trackname.text = GlobalVariables.chosen_track_data.trackname_long;

    // This must be read before updateSave can store this run's score, so that the new-high-score
    // check compares against the old best.
    prevhigh = SaverLoader.grabHighestScore(GlobalVariables.chosen_track_data.trackref);
    txt_prevhigh.text = prevhigh.ToString("n0");

    // The text is blanked before the first grade pops, and popScoreAnim later fills in the letter.
    giantscoretext.text = "";  // So we don't see "A" on the first frame on Baboon's victory screen.
    giantscoretextshad.text = "";

    // The looping background tweens and the repeating button flash start here, before the buttons
    // are active.
    startAnims();

    for (int ll = 0; ll < 4; ll++) {
      track_arrows_rects[ll] = track_arrows_objs[ll].transform.GetComponent<RectTransform>();
    }

    // These rely on trackobj's child order: 0 is the empty bar, 1 the fill, 2 the arrow and 3 to 8
    // the six dots. Each dot's child 0 is its Text and child 1 its ParticleSystem.
    track_barempty = trackobj.transform.GetChild(0).gameObject.GetComponent<RectTransform>();

    track_barfill = trackobj.transform.GetChild(1).gameObject.GetComponent<RectTransform>();

    track_arrow = trackobj.transform.GetChild(2).gameObject.GetComponent<RectTransform>();

    track_dot0 = trackobj.transform.GetChild(3).gameObject.GetComponent<RectTransform>();
    track_dot1 = trackobj.transform.GetChild(4).gameObject.GetComponent<RectTransform>();
    track_dot2 = trackobj.transform.GetChild(5).gameObject.GetComponent<RectTransform>();
    track_dot3 = trackobj.transform.GetChild(6).gameObject.GetComponent<RectTransform>();
    track_dot4 = trackobj.transform.GetChild(7).gameObject.GetComponent<RectTransform>();
    track_dot5 = trackobj.transform.GetChild(8).gameObject.GetComponent<RectTransform>();

    track_dot0img = trackobj.transform.GetChild(3).gameObject.GetComponent<Image>();
    track_dot1img = trackobj.transform.GetChild(4).gameObject.GetComponent<Image>();
    track_dot2img = trackobj.transform.GetChild(5).gameObject.GetComponent<Image>();
    track_dot3img = trackobj.transform.GetChild(6).gameObject.GetComponent<Image>();
    track_dot4img = trackobj.transform.GetChild(7).gameObject.GetComponent<Image>();
    track_dot5img = trackobj.transform.GetChild(8).gameObject.GetComponent<Image>();

    track_dotimages[0] = track_dot0img;
    track_dotimages[1] = track_dot1img;
    track_dotimages[2] = track_dot2img;
    track_dotimages[3] = track_dot3img;
    track_dotimages[4] = track_dot4img;
    track_dotimages[5] = track_dot5img;

    track_dot0txt = track_dot0.transform.GetChild(0).gameObject.GetComponent<Text>();
    track_dot1txt = track_dot1.transform.GetChild(0).gameObject.GetComponent<Text>();
    track_dot2txt = track_dot2.transform.GetChild(0).gameObject.GetComponent<Text>();
    track_dot3txt = track_dot3.transform.GetChild(0).gameObject.GetComponent<Text>();
    track_dot4txt = track_dot4.transform.GetChild(0).gameObject.GetComponent<Text>();
    track_dot5txt = track_dot5.transform.GetChild(0).gameObject.GetComponent<Text>();

    track_dottxts[0] = track_dot0txt;
    track_dottxts[1] = track_dot1txt;
    track_dottxts[2] = track_dot2txt;
    track_dottxts[3] = track_dot3txt;
    track_dottxts[4] = track_dot4txt;
    track_dottxts[5] = track_dot5txt;

    track_p0 = track_dot0.transform.GetChild(1).gameObject.GetComponent<ParticleSystem>();
    track_p1 = track_dot1.transform.GetChild(1).gameObject.GetComponent<ParticleSystem>();
    track_p2 = track_dot2.transform.GetChild(1).gameObject.GetComponent<ParticleSystem>();
    track_p3 = track_dot3.transform.GetChild(1).gameObject.GetComponent<ParticleSystem>();
    track_p4 = track_dot4.transform.GetChild(1).gameObject.GetComponent<ParticleSystem>();
    track_p5 = track_dot5.transform.GetChild(1).gameObject.GetComponent<ParticleSystem>();

    track_ps[0] = track_p0;
    track_ps[1] = track_p1;
    track_ps[2] = track_p2;
    track_ps[3] = track_p3;
    track_ps[4] = track_p4;
    track_ps[5] = track_p5;



    // The four multiplayer markers are not used in single player. With more players they are
    // hidden in setTrackPositions, and startCountUp shows only the ones in use.
    if (numplayers == 1) {
      foreach (GameObject gameObj in track_arrows_objs) {
        gameObj.SetActive(false);
      }
    }

    giantscoretext.text = "";


    // This must run after the track references above are cached, because it positions them.
    setTrackPositions();

    for (int hh = 0; hh < numplayers; hh++) {
      puppetcontrollers[hh].popUp();
    }

    // Timeline: the count-up starts at 1 s and lasts 3 s. doneWithCountUp runs at 4 s and doCoins
    // at 5 s, showContinue at 5.75 s and Enter is allowed at 7 s. The save is written at 4 s and
    // achievements are checked at 4.75 s.
    Invoke("startCountUp",1f);
    Invoke("updateSave",4f);
    Invoke("checkScoreCheevos",4.75f);

    // The graph popup is parked off screen at y 1480, tilted 5 degrees. openGraphPopup slides it
    // to 0 and closeGraphPopup sends it back.
    scorepopup.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 1480f, 1100f);
    scorepopup.transform.localEulerAngles = new Vector3(0f, 0f, 5f);

    scorepopupcamera.SetActive(false);
    
    // The colors must be assigned before setUpConfetti is called.
    confettic.confcolors = new Color[4];
    confettic.confcolors[0] = new Color(1f, 1f, 1f, 1f);
    confettic.confcolors[1] = new Color(0.95f, 0.22f, 0.35f, 1f);
    confettic.confcolors[2] = new Color(1f, 1f, 0f, 1f);
    confettic.confcolors[3] = new Color(0.15f, 1f, 1f, 1f);

    confettic.setUpConfetti();
  }

  /// <summary>
  /// Completion callback for the reduced-flashing fade-in in Start.
  /// </summary>
  private void deacfade() {
    screenfade.SetActive(false);
  }

  /// <summary>
  /// This reverses openGraphPopup. The popup tilts back and slides up to 1480, and its camera is
  /// turned off only once the 0.4 second slide ends.
  /// </summary>
  public void closeGraphPopup() {
    if (clicktimer == 0f) {
      sfx[6].Play();
      clicktimer = 0.5f;

      LeanTween.rotateZ(scorepopup, 5f, 0.25f).setEaseInQuart();
      LeanTween.moveLocalY(scorepopup,1480f,0.4f).setEaseInQuart().setOnComplete(turnoffscorecam);
    }
  }

  private void turnoffscorecam() {
    scorepopupcamera.SetActive(false);
  }

  /// <summary>
  /// The camera is enabled before the slide starts so the popup is rendered while it moves in. The
  /// tilt starts 0.1 seconds after the slide.
  /// </summary>
  public void openGraphPopup() {
    if (clicktimer == 0f) {
      sfx[6].Play();
      scorepopupcamera.SetActive(true);
      clicktimer = 0.5f;

      LeanTween.rotateZ(scorepopup, 0f, 0.45f).setEaseOutQuart().setDelay(0.1f);
      LeanTween.moveLocalY(scorepopup, 0f, 0.45f).setEaseOutQuart();
    }
  }

  // Update is called once per frame
  void Update() {
    // The clamp matters because the popup methods test for exactly 0f; a small negative leftover
    // would block them for good.
    if (clicktimer > 0f) {
      clicktimer -= Time.deltaTime;
      if (clicktimer < 0f) {
        clicktimer = 0f;
      }
    }

    if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) {
      // Enter counts only after the buttons are revealed, while no departure is under way and
      // while the leaderboard window is closed.
      if (clickedleave == false && allow_navigatewithkeys && leaderboardmanager.window_open == false) {
        allow_navigatewithkeys = false;
        clickCont();
      }
    }
  }

  /// <summary>
  /// A score is recorded only when practicemode equals 1, the same value that doneWithCountUp
  /// treats as not practice. Toots are always added, and then the save is written and the save icon
  /// animates.
  /// </summary>
  private void updateSave() {
    // We know the status of the track ref and score, and we know how many new toots to add
    if (GlobalVariables.practicemode == 1f) {
      SaverLoader.checkForUpdatedScore(GlobalVariables.chosen_track_data.trackref, totalscore, letterscore);
    }
    
    // getTootsNum is computed again in doCoins. Its inputs don't change between the two calls, so
    // the shown and saved amounts match.
    GlobalVariables.localsave.currency_toots = GlobalVariables.localsave.currency_toots + getTootsNum();
    logMessage("new toots: " + GlobalVariables.localsave.currency_toots);

    SaverLoader.updateSavedGame();
    saveanimation.animateSave();
  }

  public void clickLeaderboard() {
    if (leaderboardmanager.window_open == false) {
      // The high score is read fresh here. After updateSave has run at 4 seconds, it already
      // includes this run.
      int highscore = SaverLoader.grabHighestScore(GlobalVariables.chosen_track_data.trackref);
      leaderboardmanager.openWindow(GlobalVariables.chosen_track_data.trackref,GlobalVariables.chosen_track_data.trackname_long,highscore);
    }
  }

  /// <summary>
  /// Scheduled 0.75 seconds after updateSave, so the save has already been updated when these
  /// checks run. A total of exactly 0 sets LOW_SCORE.
  /// </summary>
  private void checkScoreCheevos() {
    AchievementSetter.checkCheevo("PLAY_ALL_SONGS");
    AchievementSetter.checkSRankAchievement();

    if (totalscore == 0) {
      AchievementSetter.setAchievement("LOW_SCORE");
    }
  }

  public void hoverCont() {
    // Alpha is set to the start value before each 0.2 second fade, so the hover highlight always
    // fades across the full 0 to 1 range; the retry button works the same way.
    btn_cont_hover.alpha = 0f;
    LeanTween.alphaCanvas(btn_cont_hover,1f,0.2f).setEaseOutQuart();
  }

  public void unHoverCont() {
    btn_cont_hover.alpha = 1f;
    LeanTween.alphaCanvas(btn_cont_hover,0f,0.2f).setEaseOutQuart();
  }

  public void hoverRetry() {
    btn_retry_hover.alpha = 0f;
    LeanTween.alphaCanvas(btn_retry_hover,1f,0.2f).setEaseOutQuart();
  }

  public void unHoverRetry() {
    btn_retry_hover.alpha = 1f;
    LeanTween.alphaCanvas(btn_retry_hover,0f,0.2f).setEaseOutQuart();
  }

  /// <summary>
  /// clickedleave makes this a one-time action. The 0.65 second delay lets doFadeOut's 0.5 second
  /// cover finish before the scene changes.
  /// </summary>
  public void clickCont() {
    if (clickedleave == false) {
      logMessage("CLICKED CONTINUE");

      doFadeOut();
      
      clickedleave = true;
      scenetarget = "levelselect";
      Invoke("loadNewScene",0.65f);
    }
  }

  /// <summary>
  /// Same flow as clickCont, but the cards button first pops from a stretched 2x4 scale back to
  /// normal, and the target is the cards scene.
  /// </summary>
  public void clickedCards() {
    if (clickedleave == false) {
      logMessage("CLICKED CONTINUE");

      doFadeOut();
      
      clickedleave = true;

      // I added this part later so they could see this effect muahaha
      btn_nav_cards.transform.localScale = new Vector3(2f, 4f, 1f);
      LeanTween.scale(btn_nav_cards, new Vector3(1f,1f,1f),0.2f).setEaseOutQuart();

      scenetarget = "cards";
      Invoke("loadNewScene", 0.65f);
    }
  }

  /// <summary>
  /// The fade panel starts almost zero wide and grows to 1.75 over 0.5 seconds, covering the screen
  /// before loadNewScene fires at 0.65 seconds. sfx[9] is the leave sound.
  /// </summary>
  private void doFadeOut() {
    screenfade.transform.localScale = new Vector3(0.0001f, 3f, 1f);
    screenfade.gameObject.SetActive(true);
    LeanTween.scaleX(screenfade,1.75f,0.5f).setEaseInQuad();
    sfx[9].Play();
  }

  /// <summary>
  /// Same flow as clickedCards, but it pops the baboon button and targets the tootvessel scene.
  /// </summary>
  public void clickedBaboon() {
    if (clickedleave == false) {
      logMessage("CLICKED CONTINUE");

      doFadeOut();
      
      clickedleave = true;

      btn_nav_baboon.transform.localScale = new Vector3(2f, 4f, 1f);
      LeanTween.scale(btn_nav_baboon, new Vector3(1f,1f,1f),0.2f).setEaseOutQuart();

      scenetarget = "tootvessel";
      Invoke("loadNewScene",0.65f);
    }
  }

  /// <summary>
  /// Same flow as clickCont, but it returns to the gameplay scene.
  /// </summary>
  public void clickRetry() {
    if (clickedleave == false) {
      logMessage("CLICKED RETRY");

      doFadeOut();
      
      clickedleave = true;
      scenetarget = "gameplay";
      Invoke("loadNewScene",0.65f);
    }
  }

  private void loadNewScene() {
    // Every active tween is stopped before the scene is replaced, including the endless loops from
    // startAnims and the high-score pulse.
    LeanTween.cancelAll();
    SceneManager.LoadScene(scenetarget);
  }

  private void startAnims() {
    // The continue-button flash repeats every 1.25 seconds from 1 second in, whether or not the
    // button is visible yet. It is not cancelled here, so it runs until the scene unloads.
    InvokeRepeating("flashContButton",1f,1.25f);
    // setLoopClamp restarts each move from its start position when it ends, which makes these
    // objects scroll endlessly.
    LeanTween.moveLocal(bigscoreshd,new Vector3(68f,-138f,0f),0.5f).setEaseLinear().setLoopClamp();
    LeanTween.moveLocal(bigscoreobj,new Vector3(-228f,-334f,0f),2.5f).setEaseLinear().setLoopClamp();
    LeanTween.moveLocal(yellowwave,new Vector3(-133f,-28f,0f),0.5f).setEaseLinear().setLoopClamp();
    LeanTween.moveLocal(orangewave,new Vector3(-73f,-28f,0f),0.35f).setEaseLinear().setLoopClamp();
  }

  private void flashContButton() {
    btn_cont_flash.alpha = 0.6f;
    LeanTween.alphaCanvas(btn_cont_flash,0f,0.6f).setEaseOutQuart();
  }

  /// <summary>
  /// Worked numbers: dothalf is 10. Dot 0 sits at x 169 and dot 5 at 169 + 447.5 = 616.5, both at y
  /// -89. The bar is at y -96, so it is centred on the 6 px bar height, and the fill starts at zero
  /// width.
  /// </summary>
  private void setTrackPositions() {
    trackfullwidth = trackdotspacing * 5f;  // The difference between each dot, times 5 dots.  Not including the BONUS dot.
    float dothalf = trackdotsize * 0.5f;  // Half of a dot, used so we can define dot placement by their center point.
    
    track_barempty.anchoredPosition3D = new Vector3(trackxpos, -trackypos + (trackbarheight * 0.5f), 0f);
    track_barfill.anchoredPosition3D = new Vector3(trackxpos, -trackypos + (trackbarheight * 0.5f), 0f);

    track_barempty.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,trackfullwidth);
    track_barfill.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,0f);

    track_dot0.anchoredPosition3D = new Vector3(trackxpos - dothalf, -trackypos + dothalf, 0f);
    track_dot1.anchoredPosition3D = new Vector3((trackxpos - dothalf) + (trackdotspacing * 1f), -trackypos + dothalf, 0f);
    track_dot2.anchoredPosition3D = new Vector3((trackxpos - dothalf) + (trackdotspacing * 2f), -trackypos + dothalf, 0f);
    track_dot3.anchoredPosition3D = new Vector3((trackxpos - dothalf) + (trackdotspacing * 3f), -trackypos + dothalf, 0f);
    track_dot4.anchoredPosition3D = new Vector3((trackxpos - dothalf) + (trackdotspacing * 4f), -trackypos + dothalf, 0f);
    track_dot5.anchoredPosition3D = new Vector3((trackxpos - dothalf) + (trackdotspacing * 5f), -trackypos + dothalf, 0f);

    // The single arrow starts at the bar's left end. The count-up later adds trackfullwidth * val
    // to its x.
    if (numplayers == 1) {
      track_arrow.anchoredPosition3D = new Vector3(
          trackxpos - arrowxshift,
          -trackypos + trackarrowyoffset,
          0f
        );
    } else if (numplayers > 1) {
      track_arrow.gameObject.SetActive(false);

      // All four markers are placed at the start of the bar and hidden, whatever numplayers is.
      // startCountUp shows only the ones for players in the game.
      for (int vv = 0; vv < 4; vv++) {
        track_arrows_rects[vv].anchoredPosition3D = new Vector3(
          trackxpos - arrowxshift,
          -trackypos + trackarrowyoffset,
          0f
        );
        track_arrows_objs[vv].SetActive(false);
      }
    }
  }

  /// <summary>
  /// The panel shake tilts to 3 degrees at 0.2 seconds and snaps back at 0.25 seconds. showContinue
  /// repeats this same shake.
  /// </summary>
  private void doCoins() {
    sfx[6].Play();
    sfx[8].Play();

    LeanTween.rotateZ(fullpanel, 3f, 0.04f).setDelay(0.2f);
    LeanTween.rotateZ(fullpanel, 0f, 0.04f).setDelay(0.25f);

    tootstext.text = "EARNED " + getTootsNum() + " TOOTS";
    tootsobj.transform.localScale = new Vector3(2f, 2f, 2f);
    LeanTween.scale(tootsobj,new Vector3(1f, 1f, 1f), 0.5f).setEaseOutBounce();
    LeanTween.alphaCanvas(tootscanvas,1f,0.25f);

    // doCoins runs at 5 seconds, after updateSave at 4 seconds, so this total already includes the
    // toots just earned.
    totaltootstext.text = GlobalVariables.localsave.currency_toots.ToString("n0");
    LeanTween.scale(totaltootstext.gameObject,new Vector3(1f,1f,1f),0.35f).setEaseOutBounce().setDelay(1.25f);

    Invoke("showContinue",0.75f);
  }

  /// <summary>
  /// Worked example: percentage 0.8, difficulty 6, length 120, practicemode 1 and no turbo. 0.8 *
  /// 325 = 260, then 260 * 1.24 = 322.4, then 322.4 * 1.21 = 390.104, and the result is 390.
  /// </summary>
  private int getTootsNum() {
    float toots_f = scorepercentage * 325f;
    int local_diff = GlobalVariables.chosen_track_data.difficulty;
    int local_len = GlobalVariables.chosen_track_data.length;

    // Difficulty multiplier - Linear.  5 gives us 120%.  Every point above 5, 4% more (this used to be 2% more)
    float diffmult = 1f;
    // At difficulty 4 or below the multiplier stays 1. From 5 up, the whole difficulty value
    // counts, so it jumps straight from 1.0 to 1.2.
    if (local_diff > 4) {
      diffmult += (local_diff + 0.0f) * 0.04f;
    }

    // Length multiplier - Linear.  90 seconds gives us 100%.  Every additional second, we get 7/10ths percent more (this used to be 6/10ths percent more)
    float lenmult = 1f;
    // For example, a length of 120 gives 1 + 30 * 0.007 = 1.21. Lengths of 90 or less give exactly
    // 1.
    if (local_len > 90) {
      lenmult += (local_len - 90) * 0.007f;
    }
    logMessage("Would have returned " + toots_f + " toots. Length mult = " + lenmult + " and diff mult = " + diffmult);

    // Apply multipliers
    toots_f *= diffmult;
    toots_f *= lenmult;

    // practicemode is used directly as a multiplier, so 1 leaves the total unchanged and smaller
    // values scale it down by the same factor.
    toots_f *= GlobalVariables.practicemode;

    // Turbo mode is 150%
    if (GlobalVariables.turbomode) {
      toots_f *= 1.5f;
    }

    logMessage("Getting " + toots_f + " toots.");



    // The result is floored, so fractions are dropped: 390.104 becomes 390 and 3.25 becomes 3.
    return Mathf.FloorToInt(toots_f);
  }

  /// <summary>
  /// Reveals the buttons in a stagger. Continue appears at once, retry at 0.4 s and graph at 0.6 s,
  /// then cards, baboon and leaderboard at 0.8 s, 1.0 s and 1.2 s unless classroom mode is on.
  /// </summary>
  private void showContinue() {
    btn_cont_canvas.alpha = 0f;
    btn_retry_canvas.alpha = 0f;
    btn_graph_canvasgroup.alpha = 0f;

    btn_cont_obj.SetActive(true);
    btn_retry_obj.SetActive(true);
    btn_graph_obj.SetActive(true);
    sfx[7].Play();  // Save

    LeanTween.rotateZ(fullpanel, 3f, 0.04f).setDelay(0.2f);
    LeanTween.rotateZ(fullpanel, 0f, 0.04f).setDelay(0.25f);

    btn_cont_obj.transform.localScale = new Vector3(2f, 2f, 2f);
    LeanTween.scale(btn_cont_obj,new Vector3(1f, 1f, 1f), 0.5f).setEaseOutBounce();
    LeanTween.alphaCanvas(btn_cont_canvas,1f,0.25f);

    LeanTween.alphaCanvas(btn_retry_canvas,1f,0.25f).setDelay(0.4f);
    btn_retry_obj.transform.localScale = new Vector3(2f, 2f, 2f);
    LeanTween.scale(btn_retry_obj,new Vector3(1f, 1f, 1f), 0.5f).setEaseOutBounce().setDelay(0.4f);

    LeanTween.alphaCanvas(btn_graph_canvasgroup,1f,0.25f).setDelay(0.6f);
    btn_graph_obj.transform.localScale = new Vector3(2f, 2f, 2f);
    LeanTween.scale(btn_graph_obj,new Vector3(1f, 1f, 1f), 0.5f).setDelay(0.6f).setEaseOutBounce();

    // These are shrunk even in classroom mode, where they stay inactive.
    btn_nav_cards.transform.localScale = new Vector3(0.0001f, 0.0001f, 1f);
    btn_nav_baboon.transform.localScale = new Vector3(0.0001f, 0.0001f, 1f);
    btn_leaderboard.transform.localScale = new Vector3(0.0001f, 0.0001f, 1f);

    // Navigation and score leaderboard are not available in classroom mode.  Sorry!
    if (GlobalVariables.classroom_mode == false) {
      btn_nav_cards.SetActive(true);
      btn_nav_baboon.SetActive(true);
      btn_leaderboard.SetActive(true);
      LeanTween.scale(btn_nav_cards, new Vector3(1f, 1f, 1f), 0.25f).setEaseOutBounce().setDelay(0.8f);
      LeanTween.scale(btn_nav_baboon, new Vector3(1f, 1f, 1f), 0.25f).setEaseOutBounce().setDelay(1.0f);
      // The leaderboard button settles at 1.1 scale, not 1.
      LeanTween.scale(btn_leaderboard, new Vector3(1.1f, 1.1f, 1f), 0.25f).setEaseOutBounce().setDelay(1.2f);
    }

    // Enter becomes usable at 1.25 seconds, just after the last staggered button tween starts at
    // 1.2 seconds.
    Invoke("allowKeyPresses", 1.25f);
  }

  private void allowKeyPresses() {
    allow_navigatewithkeys = true;
  }

  /// <summary>
  /// Scheduled for the end of the count-up, together with doneWithCountUp.
  /// </summary>
  private void screenFlash() {
    if (!GlobalVariables.localsettings.acc_reduceflashing) {
      fullpanel.transform.localEulerAngles = new Vector3(0f, 0f, 2.5f);
      LeanTween.rotateZ(fullpanel, 0f, 0.25f);

      screenflashp.Play();
      screenflashc.alpha = 1f;  // Start out pretty bright
      LeanTween.alphaCanvas(screenflashc, 0f, 0.25f).setEaseInQuart();  // Fade down to invisible
    }
  }

  private void doneWithCountUp() {
    if (!GlobalVariables.localsettings.acc_reduceflashing) {
      // Any running alpha tween on the flash is cancelled, including screenFlash's, which is due
      // at the same moment. The flash then restarts with a slower 1 second fade.
      LeanTween.cancel(screenflashc.gameObject);
      screenflashc.alpha = 1f;
      LeanTween.alphaCanvas(screenflashc, 0f, 1f).setEaseInQuint();
    }

    // This compares the global total, not the local totalscore, against the best from before this
    // run.
    if (GlobalVariables.gameplay_scoretotal > prevhigh) {
      // In single player the score text moves up to make room for the label. With more players the
      // label itself is moved to a fixed spot.
      if (numplayers == 1) {
        txt_score.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(191f, -20f, 0f);
      } else {
        txt_highscore.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(374f, -25f);
      }
      txt_highscore.SetActive(true);
      LeanTween.scale(txt_highscore, new Vector3(1.03f, 1.03f, 1f), 0.75f).setEaseInOutQuart().setLoopPingPong();
    }

    // In practice mode the label is always shown, and its text replaces the plain high-score
    // wording.
    if (GlobalVariables.practicemode != 1f) {
      // Was on practice mode, move the score up so the message fits better
      txt_score.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(191f, -20f, 0f);

      // Adding the line describing new highscore, and always if practiced
      txt_highscore.SetActive(true);
      if (GlobalVariables.gameplay_scoretotal > prevhigh) {
        txt_highscore.transform.GetComponent<Text>().text = "(PRACTICE MODE) NEW HIGH SCORE!";
      } else {
        txt_highscore.transform.GetComponent<Text>().text = "PRACTICE MODE";
      }
    }

    // A scoreindex above 3 means the leading percentage reached at least A (0.8).
    if (scoreindex > 3) {  // Not bad
      confettic.startConfetti();
    }

    // This uses scorepercentage, the single-run value, and not the multiplayer leader's.
    if (scorepercentage >= 0.4f) {  // Not bad
      sfx[5].Play();
    } else {
      sfx[11].Play();  // pu-tooey (bad)
    }

    sfx[10].Play(); // Applause
    sfx[6].Play(); // Click noise
  }

  private void logMessage(string msg) {
  }

  /// <summary>
  /// Every animation here, and each follow-up scheduled here, is keyed to countlength.
  /// runFurtherTrackAnimations and doMultiplayerScoreCountUp hard-code 3 seconds instead, so
  /// changing countlength alone would put them out of step.
  /// </summary>
  private void startCountUp() {
    float countlength = 3f;

    Invoke("screenFlash",countlength);
    Invoke("doneWithCountUp",countlength);
    Invoke("doCoins", countlength + 1f);

    // Little "looking around excited" routine for the player's character
    for (int aa = 0; aa < numplayers; aa++) {
      puppetcontrollers[aa].doLookAnimation(countlength);
    }

    if (numplayers == 1) {
      // The tween runs a float from 0 to the total, and each update floors it and formats it with
      // group separators.
      LeanTween.value(0f, totalscore, countlength).setEaseLinear().setOnUpdate(
        (float val) => {
          txt_score.text = Mathf.FloorToInt(val).ToString("n0");
        }
      );
    } else if (numplayers > 1) {
      for (int oo = 0; oo < numplayers; oo ++) {
        doMultiplayerScoreCountUp(oo);
      }
    }

    // gameplay_notescores entries 0 to 4 feed the nasty, meh, okay, nice and perfecto counters in
    // that order.
    LeanTween.value(0f, GlobalVariables.gameplay_notescores[0], countlength).setEaseLinear().setOnUpdate(
      (float val) => {
        txt_nasties.text = Mathf.FloorToInt(val).ToString("n0");
      }
    );
    LeanTween.value(0f, GlobalVariables.gameplay_notescores[1], countlength).setEaseLinear().setOnUpdate(
      (float val) => {
        txt_mehs.text = Mathf.FloorToInt(val).ToString("n0");
      }
    );
    LeanTween.value(0f, GlobalVariables.gameplay_notescores[2], countlength).setEaseLinear().setOnUpdate(
      (float val) => {
        txt_okays.text = Mathf.FloorToInt(val).ToString("n0");
      }
    );
    LeanTween.value(0f, GlobalVariables.gameplay_notescores[3], countlength).setEaseLinear().setOnUpdate(
      (float val) => {
        txt_nices.text = Mathf.FloorToInt(val).ToString("n0");
      }
    );
    LeanTween.value(0f, GlobalVariables.gameplay_notescores[4], countlength).setEaseLinear().setOnUpdate(
      (float val) => {
        txt_perfectos.text = Mathf.FloorToInt(val).ToString("n0");
      }
    );

    // In multiplayer, we'll want the leader's track point/arrow thing to match their score percentage.
    RectTransform leading_track_arrow = track_arrow;
    float leading_scoreperc = scorepercentage;
    if (numplayers > 1) {
      int playerindex = 0;
      float playerscoreperc = 0f;

      // A strict greater-than means ties go to the lower player index. If every percentage is 0,
      // player 0 is the leader.
      for (int ii = 0; ii < numplayers; ii++) {
        if (GlobalVariables.gameplay_scoreperc_multiplayer[ii] > playerscoreperc) {
          playerindex = ii;
          playerscoreperc = GlobalVariables.gameplay_scoreperc_multiplayer[ii];
        }
      }

      leading_track_arrow = track_arrows_rects[playerindex];
      leading_scoreperc = GlobalVariables.gameplay_scoreperc_multiplayer[playerindex];

      for (int jj = 0; jj < numplayers; jj++) {
        track_arrows_objs[jj].SetActive(true);
      }
    }

    // Each update fires at most one grade, because of the else-if chain and because each branch
    // needs the exact current scoreindex. If val jumps from 0.19 to 0.41 in one frame, D pops on
    // that frame and C on the next.
    LeanTween.value(0f, leading_scoreperc, countlength).setEaseLinear().setOnUpdate(
      (float val) => {
        // Arbitrary values
        if (val > 0 && scoreindex == -1) {
          sfx[10].Play();
          logMessage("F");
          scoreindex++;
          popScoreAnim(scoreindex);
        } else if (val >= 0.2 && scoreindex == 0) {
          sfx[0].Play();
          logMessage("D");
          scoreindex++;
          popScoreAnim(scoreindex);
        } else if (val >= 0.4 && scoreindex == 1 ) {
          sfx[1].Play();
          logMessage("C");
          scoreindex++;
          popScoreAnim(scoreindex);
        } else if (val >= 0.6 && scoreindex == 2 ) {
          sfx[2].Play();
          logMessage("B");
          scoreindex++;
          popScoreAnim(scoreindex);
        } else if (val >= 0.8 && scoreindex == 3 ) {
          sfx[3].Play();
          logMessage("A");
          scoreindex++;
          popScoreAnim(scoreindex);
        } else if (val >= 1.0 && scoreindex == 4 ) {
          sfx[4].Play();
          logMessage("S");
          scoreindex++;
          popScoreAnim(scoreindex);
        } else if (val >= 1.35 && scoreindex == 5) {
          scoreindex++;

          sfx[12].Play();
          if (!GlobalVariables.localsettings.acc_reduceflashing) {
            fullpanel.transform.localEulerAngles = new Vector3(0f, 0f, -5.5f);
            LeanTween.rotateZ(fullpanel, 0f, 0.1f);
          }

          arrowobj.transform.localScale = new Vector3(1.5f,1.5f,1f);
          LeanTween.scale(arrowobj,new Vector3(1f,1f,1f),0.2f).setEaseOutQuart();

          // THE SUPERSTAR WALL!
          wallbreak.transform.localScale = new Vector3(0.21f,0.001f,1f);
          wallbreak.SetActive(true);
          LeanTween.scaleY(wallbreak,0.22f,0.17f).setEaseOutBounce();
        }

        // The fill width is proportional to val; for example, 0.5 gives 223.75 of the 447.5 px
        // bar.
        track_barfill.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, trackfullwidth * val);
        // The leader's marker moves with the fill's right edge, shifted left by arrowxshift.
        leading_track_arrow.anchoredPosition3D = new Vector3(
          trackxpos - arrowxshift + (trackfullwidth * val),
          -trackypos + trackarrowyoffset,
          0f
        );

      }
    );

    if (numplayers > 1) {
      for (int mm = 0; mm < numplayers; mm++) {
        // The leader's marker is moved by the main tween above; every other active player's marker
        // gets its own tween here.
        if (leading_track_arrow != track_arrows_rects[mm]) {
          runFurtherTrackAnimations(track_arrows_rects[mm], GlobalVariables.gameplay_scoreperc_multiplayer[mm]);
        }
      }
    }
  }

  /// <summary>
  /// Moves one non-leading marker along the bar over the same span. It has no grade effects.
  /// </summary>
  private void runFurtherTrackAnimations(RectTransform thisplayerdot, float thisplayerscoreperc) {
    // Moving dots on the bar
    LeanTween.value(0f, thisplayerscoreperc, 3f).setEaseLinear().setOnUpdate(
    (float val) => {
      thisplayerdot.anchoredPosition3D = new Vector3(
        trackxpos - arrowxshift + (trackfullwidth * val),
        -trackypos + trackarrowyoffset,
        0f
      );
    }
  );
  }

  /// <summary>
  /// The lambda captures player_index, so each player's tween writes only to that player's label.
  /// </summary>
  private void doMultiplayerScoreCountUp(int player_index) { 
    LeanTween.value(0f, GlobalVariables.gameplay_scoretotals_multiplayer[player_index], 3f).setEaseLinear().setOnUpdate(
      (float val) => {
        txt_scores_mp[player_index].text = Mathf.FloorToInt(val).ToString("n0");
      }
    );
  }

  /// <summary>
  /// The parameter has the same name as the field; callers pass values 0 to 5, and dot 5 stands for
  /// S.
  /// </summary>
  private void popScoreAnim(int scoreindex) {
    if (!GlobalVariables.localsettings.acc_reduceflashing) {
      fullpanel.transform.localEulerAngles = new Vector3(0f, 0f, 1.5f);
      LeanTween.rotateZ(fullpanel,0f,0.1f);
    }

    // Solo mode has a point/arrow thing that moves along the bar that we animate in from above, in multiplayer the points are static so we do not.
    if (numplayers == 1) {
      arrowobj.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
      LeanTween.scale(arrowobj, new Vector3(1f, 1f, 1f), 0.2f).setEaseOutQuart();
    }

    // Letter grade throb
    giantscorediamond.transform.localScale = new Vector3(1.5f,1.5f,1f);
    LeanTween.scale(giantscorediamond,new Vector3(1f,1f,1f),0.1f).setEaseInOutQuart();

    if (scoreindex == 0) {
      // Each letter uses its own hand-set position offset.
      giantscoretextr.anchoredPosition3D = new Vector3(-170f,136f,0f);
      giantscoretext.text = "F";
      giantscoretextshad.text = "F";
    } else if (scoreindex == 1) {
      giantscoretextr.anchoredPosition3D = new Vector3(-170f, 136f, 0f);
      giantscoretext.text = "D";
      giantscoretextshad.text = "D";
    } else if (scoreindex == 2) {
      giantscoretextr.anchoredPosition3D = new Vector3(-174f, 136f, 0f);
      giantscoretext.text = "C";
      giantscoretextshad.text = "C";
    } else if (scoreindex == 3) {
      giantscoretextr.anchoredPosition3D = new Vector3(-170f, 138f, 0f);
      giantscoretext.text = "B";
      giantscoretextshad.text = "B";
    } else if (scoreindex == 4) {
      giantscoretextr.anchoredPosition3D = new Vector3(-170f, 141f, 0f);
      giantscoretext.text = "A";
      giantscoretextshad.text = "A";
    } else if (scoreindex == 5 || scoreindex == 6) {  // s score is two score indexes
      giantscoretextr.anchoredPosition3D = new Vector3(-170f, 137f, 0f);
      giantscoretext.text = "S";
      giantscoretextshad.text = "S";
    }

    if (!GlobalVariables.localsettings.acc_reduceflashing) {
      // Screen flash
      screenflashc.alpha = 0.5f;
      LeanTween.alphaCanvas(screenflashc,0f,0.15f).setEaseOutQuart();
    }

    // Circle glowy color
    track_dotimages[scoreindex].color = new Color32(255, 255, 0, 255);
    track_dottxts[scoreindex].color = new Color32(255, 255, 255, 255);

    track_ps[scoreindex].Play();
  }
}
