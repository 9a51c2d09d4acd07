/*
 * Runs a two-phase post-game scene, either an orb room or a baby room, picked in Start from the
 * saved post-game story index. Start prepares the UI and fade, and setUpScene starts the
 * background tweens and schedules a timed opening dialogue with Invoke. Dialogue works as a chain
 * keyed by diagindex: playDiag shows the line for the current key, dtxt reveals it word by word,
 * stores the next key and schedules the continue button, and each continue click calls playDiag
 * again until key 999 ends the chain. One shared clicktimer throttles every click handler;
 * choosing a floor card and then the matching grid card reveals a boulder and starts a follow-up
 * chain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;
using UnityEngine.UI;

public class TootVesselPostGameScript : MonoBehaviour
{
    /// <summary>
    /// When ticked, Awake loads save slot 1 and forces the story index to 5, so Start picks the
    /// baby room and setUpScene plays its first-visit dialogue.
    /// </summary>
    [SerializeField] private bool dev_mode;

    [Header("Scene Phase")]
    private string scene_phase = "orb_room";

    /// <summary>
    /// Only read by Update, where it gates the Escape key.
    /// </summary>
    private bool user_can_leave = true;

    /// <summary>
    /// Seconds of input lockout: readyForClick accepts clicks only at zero or below, Update counts
    /// it down, and some steps assign it directly (999 on a first visit) instead of adding to it.
    /// </summary>
    private float clicktimer;

    /// <summary>
    /// Key of the dialogue line playDiag shows next; dtxt overwrites it with the following key, and
    /// 999 ends the chain.
    /// </summary>
    private int diagindex = 14;
    /// <summary>
    /// Words revealed so far by the addWord coroutines; dtxt resets it for each line.
    /// </summary>
    private string fulld = "";

    /// <summary>
    /// Indices used below: 0 and 1 spin, 2 and 3 are the unlockable boulders, 4 and 5 are plain
    /// rocks hidden once their boulder shows, and 6 to 8 are swapped for the baby room.
    /// </summary>
    [Header("Background Elements")]
    public GameObject[] bgelements_initial;
    [SerializeField] private GameObject orb;
    [SerializeField] private CanvasGroup orb_cracks;

    public GameObject backbtn;
    public GameObject fadepanel;

    public ChestOpening chestscript;
    public GameObject chestobj;

    public GameObject fxobj;

    public GameObject bg1;
    public GameObject bg2;

    public CanvasGroup lightning;

    public Sprite turdsprite;
    public Image currency_icon;

    public GameObject sfx_obj;
    /// <summary>
    /// Filled from sfx_obj in component order, so the hard-coded indices up to 13 rely on that
    /// order.
    /// </summary>
    private AudioSource[] sfx;

    /// <summary>
    /// 999 means no floor card chosen; clickFloorCardButton stores the button index plus one, which
    /// clickGridCard compares against.
    /// </summary>
    [Header("Grid Card Panel")]
    private int clicked_floor_card = 999;

    [Header("Baboons")]
    // baboon stuff:
    [SerializeField] private GameObject[] baboon_gameobjects;
    [SerializeField] private NewBaboonController[] baboon_controllers;
    [SerializeField] private BabbleController[] babble_controllers;

    //basic dialogue box
    public Text popuptxt;
    public Text btn1txt;
    public Text btn2txt;
    /// <summary>
    /// Dialogue keys that the yes and no popup buttons jump to.
    /// </summary>
    private int btn1i;
    private int btn2i;

    public CanvasGroup dialogueGradient;
    public GameObject dialogueBGBlocker;

    public GameObject card_grid_panel;

    public Text diagsub;
    public CanvasGroup diagsubcanvas;
    public GameObject btn_cont_dialogue;

    /// <summary>
    /// Set on the first popup answer so that a second click is ignored until popUpYesNo clears it.
    /// </summary>
    private bool clickedpopupbtn;
    public GameObject popupobj;

    public CanvasGroup rainbowcg;

    // make save icon on scene load:
    [Header("Save Animation")]
    public SaveIconAnimator saveanim;

    [SerializeField] private GameObject gridcard_panel;
    [SerializeField] private CanvasGroup gridcard_canvasgroup;
    void Awake()
    {
        // Dev setup marks the first two cards gold and sets story index 5, which sends the scene
        // to the baby room.
        if (dev_mode)
        {
            SaverLoader.global_saveindex = 1;
            SaverLoader.loadSavedGame();

            GlobalVariables.localsave.cardcollectionstatus_gold[0] = 1;
            GlobalVariables.localsave.cardcollectionstatus_gold[1] = 1;

            GlobalVariables.localsave.progression_postgame_story_index = 5;

            SaverLoader.tryToLoadSettings(false);
        }
    }
    void Start()
    {
        // Must run before setUpScene, which plays entries of sfx.
        sfx = sfx_obj.GetComponents<AudioSource>();

        // Parks the grid panel at -1200, the same spot showGridPanel(false) moves it to.
        gridcard_panel.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -1200, 0);
        gridcard_canvasgroup.alpha = 0;

        // pop up dialogue box
        popupobj.transform.GetChild(0).gameObject.SetActive(false);

        // A zero-length tween snaps the popup to its hidden height of -350, matching hideYesNo.
        LeanTween.moveLocalY(popupobj, -350f, 0f);

        // The fade panel covers the screen, squashes away over 0.5s after a 0.1s delay, and is
        // turned off at 0.61s, just after the tween ends; while it is active, returnToHome does
        // nothing.
        fadepanel.SetActive(true);
        fadepanel.transform.localScale = new Vector3(2, 2, 1);
        LeanTween.scaleY(fadepanel, 0.001f, 0.5f).setDelay(0.1f).setEaseInOutQuart();
        Invoke("hideFadePanel", 0.61f);

        // what stuff to enable?
        showDialogueGUI(false);

        diagsub.text = "";

        btn_cont_dialogue.SetActive(false);

        // make sure we are in the right phase...
        if (GlobalVariables.localsave.progression_postgame_story_index < 5)
        {
            scene_phase = "orb_room";
        }
        else
        {
            scene_phase = "baby_room";
        }

        setUpScene();
    }

    // per phase basic background stuff..
    private void setUpScene()
    {
        if(scene_phase == "orb_room")
        {
            // Element 0 turns once every 5s and element 1 once a second, both looping forever.
            LeanTween.rotateAround(bgelements_initial[0], new Vector3(0, 0, 1), -360, 5f).setLoopClamp().setEaseLinear();
            LeanTween.rotateAround(bgelements_initial[1], new Vector3(0, 0, 1), -360, 1f).setLoopClamp().setEaseLinear();
            LeanTween.scale       (bgelements_initial[1], new Vector3(1.6f, 1.6f, 1), 0.05f).setLoopPingPong().setEaseLinear();

            // make card premium and card levelup boulders invisible until unlocked:
            bgelements_initial[2].SetActive(false);
            bgelements_initial[3].SetActive(false);

            // Index 0 marks the first visit. It is moved to 1 so that later visits take the else
            // branch, and clicktimer 999 blocks all clicks until dialogue key 70 sets it to 1.
            if (GlobalVariables.localsave.progression_postgame_story_index == 0)
            {
                // move everything around, show everything initially, vs standard load..
                GlobalVariables.localsave.progression_postgame_story_index = 1;

                clicktimer = 999f;

                // Baboons start off-screen at x = ±22; doInitialDialogue slides them in to ±9.8.
                baboon_gameobjects[0].transform.localPosition = new Vector3(-22f,4.52f, 0f);
                baboon_gameobjects[1].transform.localPosition = new Vector3(22f, 4.52f, 0f);

                // jumpscare!
                if (GlobalVariables.localsettings.jumpscare == true)
                {
                    Invoke("doInitialDialogue", 7f);
                }
                else
                {
                    Invoke("doInitialDialogue", 2f);
                }

                // sfx[8] plays centred at 0.4 volume here; startFirstDiag later stops it and
                // re-pans it for the grid card reveal.
                sfx[8].Play();
                sfx[8].panStereo = 0;
                sfx[8].volume = 0.4f;
            }
            else
            {
                sfx[0].Play();
            }
        }
        else if (scene_phase == "baby_room")
        {
            // we just need to show the right BG / NPCs..
            bgelements_initial[6].SetActive(false);
            bgelements_initial[7].SetActive(false);
            bgelements_initial[8].SetActive(true);

            // Index 5 is the first baby-room visit; raising it to 6 keeps the dialogue from
            // repeating, and returnToHome later writes the save.
            if (GlobalVariables.localsave.progression_postgame_story_index == 5)
            {
                // first time in baby room... DO DIALOGUE!
                GlobalVariables.localsave.progression_postgame_story_index = 6;

                Invoke("doInitialTrombabyDialogue", 2f);
            }
        }
    }

    private void doInitialTrombabyDialogue()
    {
        diagindex = 500;
        playDiag();
    }

    private void doInitialDialogue()
    {
        // The scare stops the ambient sfx[8], plays two sounds, and stretches element 6 to seven
        // times its height before easing it back over 0.5s.
        if (GlobalVariables.localsettings.jumpscare == true)
        {
            sfx[8].Stop();
            sfx[10].Play();
            sfx[11].Play();

            bgelements_initial[6].transform.localScale = new Vector3(1, 7, 1);
            LeanTween.scaleY(bgelements_initial[6], 1f, 0.5f).setEaseInOutQuart();
        }
        else
        {
            sfx[12].Play();
        }

        LeanTween.moveLocalX(baboon_gameobjects[0], -9.8f, 1f).setEaseOutQuint();
        LeanTween.moveLocalX(baboon_gameobjects[1], 9.8f, 1f).setEaseOutQuint();

        baboon_controllers[0].makeBaboonFace("BabFaceEyesOpen");
        baboon_controllers[0].mouthopen();
        baboon_controllers[1].makeBaboonFace("BabFaceEyesOpen");
        baboon_controllers[1].mouthopen();

        // Waits 3s so the 1s slide-in has finished before the first line appears.
        Invoke("startFirstDiag", 3f);
    }

    private void startFirstDiag()
    {
        // Starts the intro chain at key 1, then resets sfx[8] to a left pan and full volume for
        // later reuse and starts the music loop sfx[0].
        diagindex = 1;
        playDiag();

        sfx[8].Stop();
        sfx[8].panStereo = -0.6f;
        sfx[8].volume = 1f;
        sfx[0].Play();
    }

    private void stopMusic()
    {
        sfx[0].Stop();
    }

    // CLICK ORB
    public void clickOrb()
    {
        // A ready click while either boulder is still hidden only wiggles the orb; Random.Range
        // with ints gives -10 to 9.
        if((readyForClick() && bgelements_initial[2].activeSelf == false) || (readyForClick() && bgelements_initial[3].activeSelf == false))
        {
            // make sound and wiggle orb wiggle
            addClickTime(0.2f);

            sfx[6].pitch = Random.Range(0.8f, 1f);
            sfx[6].Play();

            LeanTween.rotateZ(orb, Random.Range(-10, 10), 0.04f).setEaseOutQuart();
            LeanTween.rotateZ(orb, 0f, 0.15f).setDelay(0.05f).setEaseOutQuart();
            
        }
        else if (readyForClick() && bgelements_initial[2].activeSelf == true && bgelements_initial[2].activeSelf == true)
        {
            // click bonus orb
            addClickTime(0.2f);

            sfx[6].Play();
            sfx[1].Play();

            // Squashes the orb tall and lets it bounce back to normal size over 0.15s.
            orb.transform.localScale = new Vector3(1.2f, 2f, 1);
            LeanTween.scale(orb, new Vector3(1f, 1f, 1), 0.15f).setEaseOutBounce();

            // wiggle orb wiggle
            LeanTween.rotateZ(orb, Random.Range(-40, 40), 0.04f).setEaseOutQuart();
            LeanTween.rotateZ(orb, 0f, 0.05f).setDelay(0.05f).setEaseOutQuart();

            // flash cracks
            orb_cracks.alpha = 1f;
            LeanTween.alphaCanvas(orb_cracks, 0f, 0.2f).setEaseOutQuad();
        }
    }

    public void clickGridCard(int whichcard)
    {
        if (readyForClick() == true)
        {
            addClickTime(0.2f);

            // first, which button did we click?
            if(whichcard == 0 && clicked_floor_card == 1 && bgelements_initial[2].activeSelf == false)
            {
                // scale up and appear
                stopMusic();

                // Hiding the panel adds 0.4s to clicktimer, but the assignment of 5 below replaces
                // that.
                showGridPanel(false);

                sfx[2].Play();
                sfx[8].Play();

                bgelements_initial[2].transform.localScale = new Vector3(0.5f, 0.0001f, 1);
                LeanTween.scale(bgelements_initial[2], new Vector3(1, 1, 1), 0.1f).setEaseOutQuad();
                bgelements_initial[2].SetActive(true);

                // A 0.05s ping-pong rotation keeps the boulder shaking.
                LeanTween.rotateZ(bgelements_initial[2], -74f, 0.05f).setLoopPingPong();

                // hide generic rock:
                bgelements_initial[4].SetActive(false);

                // With the other boulder still hidden this is the first unlock, so it runs
                // 80→90→999; with both shown it runs 100→110→120→130, which walks the baboons off.
                if(bgelements_initial[3].activeSelf == false)
                {
                    diagindex = 80;
                }
                else
                {
                    diagindex = 100;
                }

                // Locks clicks for 5s, covering the 2.5s wait before the dialogue starts.
                clicktimer = 5f;
                Invoke("playDiag", 2.5f);
            }
            else if (whichcard == 1 && clicked_floor_card == 2 && bgelements_initial[3].activeSelf == false)
            {
                // scale up and appear
                stopMusic();

                showGridPanel(false);

                sfx[3].Play();
                sfx[9].Play();

                bgelements_initial[3].transform.localScale = new Vector3(0.5f, 0.0001f, 1);
                LeanTween.scale(bgelements_initial[3], new Vector3(1, 1, 1), 0.1f).setEaseOutQuad();

                LeanTween.rotateZ(bgelements_initial[3], -14f, 0.05f).setLoopPingPong();
                bgelements_initial[3].SetActive(true);

                bgelements_initial[5].SetActive(false);

                if (bgelements_initial[2].activeSelf == false)
                {
                    diagindex = 80;
                }
                else
                {
                    diagindex = 100;
                }

                clicktimer = 5f;

                Invoke("playDiag", 2.5f);
            }
            else
            {
                // Miss sound, with the pitch varied between 0.9 and 1.1.
                sfx[13].pitch = Random.Range(0.9f, 1.1f);
                sfx[13].Play();
            }
        }
    }

    public void showGridPanel(bool show)
    {
        // Each way adds 0.4s of lockout and moves the panel between 0 and -1200 while fading it.
        if(show == true)
        {
            // show instead
            addClickTime(0.4f);

            sfx[4].Play();

            LeanTween.moveLocalY(gridcard_panel, 0f, 0.22f).setEaseOutQuart();
            LeanTween.alphaCanvas(gridcard_canvasgroup, 1f, 0.25f).setEaseOutQuart();
        }
        else if (show == false)
        {
            // hide
            addClickTime(0.4f);

            sfx[5].Play();

            LeanTween.moveLocalY(gridcard_panel, -1200f, 0.22f).setEaseInQuart();
            LeanTween.alphaCanvas(gridcard_canvasgroup, 0f, 0.25f).setEaseInQuart();
        }
    }

    public void playSfx(int sfx_index)
    {
        // An index outside the sfx array throws.
        sfx[sfx_index].Play();
    }

    private void hideFadePanel()
    {
        fadepanel.SetActive(false);
    }

    private void showDialogueGUI(bool s)
    {
        // The blocker panel stops clicks from reaching the scene behind the dialogue.
        if (s == true)
        {
            // shows gradient on and blocking panel
            dialogueBGBlocker.SetActive(true);
            LeanTween.alphaCanvas(dialogueGradient, 1f, 0.2f).setEaseInOutQuart();
        }
        else
        {
            // shows gradient off and blocking panel off to stop clicks
            dialogueBGBlocker.SetActive(false);
            LeanTween.alphaCanvas(dialogueGradient, 0f, 0.2f).setEaseInOutQuart();
        }
    }

    private void playDiag()
    {
        // hide previous dialogue and show new:
        diagsub.text = "";
        diagsubcanvas.alpha = 0;

        LeanTween.alphaCanvas(diagsubcanvas, 1f, 0.35f).setEaseInOutQuart();

        // end of dialogue crap
        if(diagindex == 999)
        {
            // end dialogue stuff:
            doneWithDiag();
            return;
        }

        // DIALOGUE 1: 1st entry squence!
        if(diagindex == 1)
        {
            dtxt("Hark! The Champ doth return'eth! And with timing most fortuitous...", 0, 10);
            baboon_controllers[0].makeBaboonFace("BabFaceEyesOpen");
        }
        else if (diagindex == 10)
        {
            dtxt("An orb has appeared where once the Tootvessel sat.", 1, 20);
            baboon_controllers[1].makeBaboonFace("BabFaceEyesOpen");
        }
        else if (diagindex == 20)
        {
            dtxt("Tom knows not where it came from... nor do I. It is a mystery true.", 1, 25);
            baboon_controllers[1].makeBaboonFace("BabFaceSkeptical");
        }
        else if (diagindex == 25)
        {
            dtxt("I, for one, am excited by this orb business!", 1, 27);
            baboon_controllers[1].makeBaboonFace("BabFaceShocked");
        }
        else if (diagindex == 27)
        {
            dtxt("An orb is like a ball... except of consequence.", 1, 30);
            baboon_controllers[1].makeBaboonFace("BabFaceSkeptical");
        }
        else if (diagindex == 30)
        {
            dtxt("The legends speak not of orbs! The path before us is shrouded...", 0, 40);
            baboon_controllers[0].makeBaboonFace("BabFaceShocked");
        }
        else if (diagindex == 40)
        {
            dtxt("Huh! ''Orb'' is ''bro'' backwards! Is this because they are our friends?...", 1, 50);
            baboon_controllers[1].makeBaboonFace("BabFaceEyesOpen");
        }
        else if (diagindex == 50)
        {
            dtxt("Hmm... I sense something else as well...", 0, 55);
            baboon_controllers[0].makeBaboonFace("BabFaceEyesOpen");
        }
        else if (diagindex == 55)
        {
            dtxt("A new potential, perhaps? Hidden within the Tromboner Cards?...", 0, 60);
            baboon_controllers[0].makeBaboonFace("BabFaceAngry");
        }
        else if (diagindex == 60)
        {
            dtxt("Be this Babi's will?... We know not...", 0, 65);
            baboon_controllers[0].makeBaboonFace("BabFaceSkeptical");
        }
        else if (diagindex == 65)
        {
            dtxt("...But once again, Champ, your time has come.", 0, 70);
            baboon_controllers[0].makeBaboonFace("BabFaceEyesOpen");
        }
        else if (diagindex == 70)
        {
            // Releases the 999 lockout set on the first visit, so the orb can be clicked a second
            // after the chain ends.
            clicktimer = 1f;

            dtxt("Toot carefully, noble Tromboner... And act with intent!", 1, 999);
            baboon_controllers[1].makeBaboonFace("BabFaceSkeptical");
        }
        // ORB DIALOGUE: 1st GOLDMedal check...
        else if (diagindex == 80)
        {
            dtxt("Ahh! The engoldenated card hath effected the orb!", 0, 90);
            baboon_controllers[1].makeBaboonFace("BabFaceEyesOpen");
            baboon_controllers[0].makeBaboonFace("BabFaceEyesOpen");
        }
        else if (diagindex == 90)
        {
            dtxt("Perhaps the engoldenated cards are the key...", 1, 999);
            baboon_controllers[1].makeBaboonFace("BabFaceEyesOpen");
            baboon_controllers[0].makeBaboonFace("BabFaceEyesOpen");
        }
        else if (diagindex == 100)
        {
            dtxt("I feel an energy moving within the orb...", 0, 110);
            baboon_controllers[1].makeBaboonFace("BabFaceEyesOpen");
            baboon_controllers[0].makeBaboonFace("BabFaceEyesOpen");
        }
        else if (diagindex == 110)
        {
            dtxt("These events are beyond our understanding... we cannot interfere.", 1, 120);
            baboon_controllers[1].makeBaboonFace("BabFaceEyesOpen");
            baboon_controllers[0].makeBaboonFace("BabFaceEyesOpen");
        }
        else if (diagindex == 120)
        {
            dtxt("You must act alone from this point forth.", 1, 130);
            baboon_controllers[1].makeBaboonFace("BabFaceAngry");
            baboon_controllers[0].makeBaboonFace("BabFaceEyesOpen");
        }
        else if (diagindex == 130)
        {
            // baboons walk away and leave you alone
            LeanTween.moveLocalX(baboon_gameobjects[0], -22, 2f).setEaseInQuad();
            LeanTween.moveLocalX(baboon_gameobjects[1], 22, 2f).setEaseInQuad();

            doneWithDiag();

            clicktimer = 1f;
        }

        // DIALOGUE 2: 2nd entry sequence! - talk about trombaby room
        if (diagindex == 500)
        {
            dtxt("We made some changes to the chamber of the Tootvessel...", 0, 510);
            baboon_controllers[0].makeBaboonFace("BabFaceEyesOpen");
            baboon_controllers[1].makeBaboonFace("BabFaceAngry");
        }
        else if (diagindex == 510)
        {
            dtxt("Now it's more suitable for raising these beautiful Trombabies!", 0, 520);
            baboon_controllers[0].makeBaboonFace("BabFaceEyesOpen");
            baboon_controllers[1].makeBaboonFace("BabFaceAngry");
        }
        else if (diagindex == 520)
        {
            dtxt("These are your children now. You must give them all of the love and care that they deserve.", 1, 999);
            baboon_controllers[0].makeBaboonFace("BabFaceSkeptical");
            baboon_controllers[1].makeBaboonFace("BabFaceEyesOpen");
        }
    }

    private string randomPhrase(string[] phrasearray)
    {
        // chose random greeting from list:
        int randphrase = Mathf.FloorToInt(Random.Range(0, phrasearray.Length));
        return phrasearray[randphrase];
    }

    private void contDiag()
    {
        // Pops the continue button in from near-zero scale with a bounce.
        btn_cont_dialogue.SetActive(true);
        btn_cont_dialogue.transform.localScale = new Vector3(0.001f, 0.001f, 1);
        LeanTween.scale(btn_cont_dialogue, new Vector3(1f, 1f, 1f), 0.21f).setEaseOutBounce();
    }

    public void click_btn_cont_diag()
    {
        // check for popup active first...
        if (popupobj.transform.GetChild(0).gameObject.activeSelf == false)
        {
            btn_cont_dialogue.SetActive(false);
            playDiag();
        }
    }

    private void popUpYesNo(string prompt, string b1txt, string b2txt, int btn1ind, int btn2ind)
    {
        // pop up a dialogue m,enu
        popuptxt.text = prompt;
        btn1txt.text = b1txt;
        btn2txt.text = b2txt;
        btn1i = btn1ind;
        btn2i = btn2ind;

        popupobj.transform.GetChild(0).gameObject.SetActive(true);

        LeanTween.alphaCanvas(diagsubcanvas, 0f, 0.25f).setEaseInOutQuart();

        // Clearing the flag lets exactly one yes or no answer through.
        clickedpopupbtn = false;
        LeanTween.moveLocalY(popupobj, 0f, 0.5f).setEaseOutQuint();
    }

    private void hideYesNo()
    {
        // hide pop up dialogue box
        popupobj.transform.GetChild(0).gameObject.SetActive(false);
        LeanTween.moveLocalY(popupobj, -350f, 0.15f).setEaseInQuint();
    }

    public void clickPopUpYes()
    {
        if(clickedpopupbtn == false)
        {
            clickedpopupbtn = true;
            sfx[3].Play();

            diagindex = btn1i;
            hideYesNo();
            // The 0.8s delay lets the 0.15s slide-out of the popup finish before the chosen line
            // appears.
            Invoke("playDiag", 0.8f);
        }
    }

    public void clickPopUpNo()
    {
        if (clickedpopupbtn == false)
        {
            clickedpopupbtn = true;
            sfx[3].Play();

            diagindex = btn2i;
            hideYesNo();
            Invoke("playDiag", 0.8f);
        }
    }

    public void returnToHome()
    {

        // close any popups if need be...
        if(fadepanel.activeSelf == false)
        {
            fadepanel.SetActive(true);

            // save this scene state first before loading back to home...
            SaverLoader.updateSavedGame();

            // update save anim first...
            saveanim.animateSave();

            sfx[3].Play();
            sfx[6].Play();
            sfx[4].Stop();
            sfx[7].Stop();
            sfx[8].Stop();

            // The panel grows from flat to full cover over 0.35s, and the home scene loads 3s
            // later.
            fadepanel.transform.localScale = new Vector3(2, 0.001f, 1);
            LeanTween.scaleY(fadepanel, 2f, 0.35f).setEaseInQuart();
            Invoke("loadHome", 3f);
        }        
    }

    private void loadHome()
    {
        // load home!
        LeanTween.cancelAll();
        SceneManager.LoadScene("home");
    }

    private void logMessage(string msg)
    {
    }

    // click a floor card button..
    public void clickFloorCardButton(int whichbutton)
    {
        if (readyForClick())
        {
            // Stored one-based, so button 0 becomes 1, the value clickGridCard expects for card 0.
            clicked_floor_card = whichbutton + 1;

            // Combined with the 0.4s added by showGridPanel, this gives 0.9s of lockout.
            addClickTime(0.5f);
            showGridPanel(true);
        }
    }

    private void addClickTime(float time_to_add)
    {
        clicktimer += time_to_add;
    }

    private bool readyForClick()
    {
        // Zero and negative values both count as ready, since Update stops subtracting once the
        // timer reaches zero or below.
        if (clicktimer <= 0)
        {
            return true;
        }

        return false;
    }

    private void dtxt(string dtext, int whichbaboon, int nextaction)
    {
        // setup text...
        diagsub.text = dtext;
        Canvas.ForceUpdateCanvases();

        int numlines = diagsub.cachedTextGenerator.lines.Count;

        RectTransform rt = diagsub.gameObject.GetComponent<RectTransform>();
        float thexpos = 0f;
        // y = -46 + 29 × lines, so one line sits at -17 and two lines at 12.
        rt.anchoredPosition3D = new Vector3(thexpos, (-27 - 19) + (numlines * (27 + 2)), 0f);

        // reset for animating..
        diagsub.text = "";
        showDialogueGUI(true);

        // start babbles!
        babble_controllers[whichbaboon].doBabbles(Mathf.FloorToInt(dtext.Length * 0.12f));

        // start text go
        fulld = "";
        // Each word gets its own coroutine, delayed by its position × 0.03s, so with 10 words the
        // last appears at 0.27s.
        string[] picsearch = dtext.Split(' '); // split text up for multi line;
        int textct = 0;

        foreach (string thing in picsearch)
        {
            StartCoroutine(addWord(thing, textct));

            textct++;
        }

        // queue up function that shows continue:
        diagindex = nextaction;
        // A 60-character line shows continue after 1.44s and lets the baboon talk for 1.26s.
        Invoke("contDiag", dtext.Length * 0.024f);

        float randtime = dtext.Length * 0.021f;
        baboon_controllers[whichbaboon].talk(randtime);
    }

    private IEnumerator addWord(string word, int delayTime)
    {
        float thetime = delayTime * 0.03f;
        yield return new WaitForSeconds(thetime);

        // Rewrites the whole subtitle with every word so far, each followed by a space.
        fulld += word + " ";
        diagsub.text = fulld;
    }

    private void doneWithDiag()
    {
        // animation back..
        baboon_controllers[0].makeBaboonFace("BabFaceBored");
        baboon_controllers[1].makeBaboonFace("BabFaceBored");

        showDialogueGUI(false);
        logMessage("DONE with dialogue chain.");
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && user_can_leave == true)
        {
            returnToHome();
        }

        //cooldown the clicker
        if (clicktimer > 0)
        {
            // Counts down by frame time and can end slightly below zero.
            clicktimer -= Time.deltaTime;
        }
    }

    public void doneWithChestScene()
    {
        // One second after the chest scene ends, the line at the current diagindex is played.
        Invoke("babTalkAfterChest", 1f);
    }

    private void babTalkAfterChest()
    {
        playDiag();
    }

    private void openChestCanvas()
    {
        // Hands off to the chest script's unlock animation.
        chestscript.startUnlockAnim();
    }
}
