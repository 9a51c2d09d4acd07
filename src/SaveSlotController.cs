/*
 * Runs the three-slot save selection screen. Start caches each slot's UI pieces by fixed child
 * indexes, starts looping background tweens, loads the three slots and fills their panels.
 * Clicking an empty slot opens a yes/no popup for a new game, clicking a filled slot loads it, and
 * the delete buttons open the same popup in delete mode. popup_mode and save_popup_interacting
 * carry that choice to clickConfirmInPopUp. Loading or creating a save sets clickedasave, which
 * blocks further input, then plays the exit animation and changes scene after loadtime seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Rewired;

public class SaveSlotController : MonoBehaviour
{
    /// <summary>
    /// Each array below holds one entry per slot, indexed 0 to 2 in the same order as the children
    /// of boxes.
    /// </summary>
    GameObject[] saveboxes = new GameObject[3];
    GameObject[] allTextLabels = new GameObject[3];
    GameObject[] allTextData = new GameObject[3];
    GameObject[] allempties = new GameObject[3];
    GameObject[] allDeleteButtons = new GameObject[3];
    GameObject[] allPreChampStickerGroups = new GameObject[3];
    GameObject[] allChampStickerGroups = new GameObject[3];
    Image[] allChampStickerImages = new Image[3];
    /// <summary>
    /// Delay before the scene change. It also tells loadNextScene which path was taken, since only
    /// a new save raises it to 5.
    /// </summary>
    private float loadtime = 1.4f;
    /// <summary>
    /// Set once a slot is loaded or created; from then on hovers and slot clicks are ignored.
    /// </summary>
    private bool clickedasave = false;
    public GameObject sfxobj;
    /// <summary>
    /// All AudioSource components on sfxobj in component order; sfx plays one of them by index.
    /// </summary>
    AudioSource[] allsfx;

    public GameObject bgwaves;
    public GameObject titletext;

    public GameObject dots;
    public GameObject tri1;
    public GameObject tri2;
    public GameObject boxes;

    public CanvasGroup fadepanel;

    string popup_mode = "";//"newsave", "deletesave"
    public Text popup_prompt_text;
    public GameObject fullyesnoobj;
    public GameObject confirmwindow;

    private SavedCardCollection[] allsaves = new SavedCardCollection[3];

    /// <summary>
    /// Slot index the open popup acts on: set when the popup opens and read on confirm.
    /// </summary>
    int save_popup_interacting = 0;

    /// <summary>
    /// Starting hues for the three champion stickers, a third apart so that they show different
    /// colours at any moment.
    /// </summary>
    private float[] champstickerhues = new float[] {0,0.33f,0.66f};

    void Start()
    {
        fullyesnoobj.SetActive(false);
        fadepanel.alpha = 1f;
        clickedasave = false;
        allsfx = sfxobj.GetComponents<AudioSource>();

        saveboxes[0] = boxes.transform.GetChild(0).gameObject;    
        saveboxes[1] = boxes.transform.GetChild(1).gameObject;        
        saveboxes[2] = boxes.transform.GetChild(2).gameObject;

        // These paths depend on each slot's exact child order in the scene. Under the slot's third
        // child, index 0 is the empty marker, 1 holds the sticker groups, 2 the data texts, 3 the
        // labels and 7 the delete button.
        allempties[0] = boxes.transform.GetChild(0).GetChild(2).GetChild(0).gameObject;
        allempties[1] = boxes.transform.GetChild(1).GetChild(2).GetChild(0).gameObject;
        allempties[2] = boxes.transform.GetChild(2).GetChild(2).GetChild(0).gameObject;

        allTextLabels[0] = boxes.transform.GetChild(0).GetChild(2).GetChild(3).gameObject;
        allTextLabels[1] = boxes.transform.GetChild(1).GetChild(2).GetChild(3).gameObject;
        allTextLabels[2] = boxes.transform.GetChild(2).GetChild(2).GetChild(3).gameObject;

        allTextData[0] = boxes.transform.GetChild(0).GetChild(2).GetChild(2).gameObject;
        allTextData[1] = boxes.transform.GetChild(1).GetChild(2).GetChild(2).gameObject;
        allTextData[2] = boxes.transform.GetChild(2).GetChild(2).GetChild(2).gameObject;

        allDeleteButtons[0] = boxes.transform.GetChild(0).GetChild(2).GetChild(7).gameObject;
        allDeleteButtons[1] = boxes.transform.GetChild(1).GetChild(2).GetChild(7).gameObject;
        allDeleteButtons[2] = boxes.transform.GetChild(2).GetChild(2).GetChild(7).gameObject;

        allPreChampStickerGroups[0] = boxes.transform.GetChild(0).GetChild(2).GetChild(1).GetChild(0).gameObject;
        allPreChampStickerGroups[1] = boxes.transform.GetChild(1).GetChild(2).GetChild(1).GetChild(0).gameObject;
        allPreChampStickerGroups[2] = boxes.transform.GetChild(2).GetChild(2).GetChild(1).GetChild(0).gameObject;

        allChampStickerGroups[0] = boxes.transform.GetChild(0).GetChild(2).GetChild(1).GetChild(1).gameObject;
        allChampStickerGroups[1] = boxes.transform.GetChild(1).GetChild(2).GetChild(1).GetChild(1).gameObject;
        allChampStickerGroups[2] = boxes.transform.GetChild(2).GetChild(2).GetChild(1).GetChild(1).gameObject;

        allChampStickerImages[0] = allChampStickerGroups[0].transform.GetChild(3).GetComponent<Image>();
        allChampStickerImages[1] = allChampStickerGroups[1].transform.GetChild(3).GetComponent<Image>();
        allChampStickerImages[2] = allChampStickerGroups[2].transform.GetChild(3).GetComponent<Image>();

        // setLoopClamp restarts each move from its start, so the dots, waves and title scroll
        // endlessly, while tri2 rocks back and forth with a ping-pong loop.
        LeanTween.moveLocal(dots,new Vector3(-1266,564,0),1f).setLoopClamp();
        LeanTween.rotateAround(tri1,new Vector3(0,0,1),360,40).setLoopClamp();
        LeanTween.rotateZ(tri2,35,5).setEaseInOutQuad().setLoopPingPong();

        GameObject wave1 = bgwaves.transform.GetChild(0).gameObject;
        GameObject wave2 = bgwaves.transform.GetChild(1).gameObject;
        LeanTween.moveLocal(wave1,new Vector3(-133,-28,0),2f).setLoopClamp();
        LeanTween.moveLocal(wave2,new Vector3(-68,-28,0),0.65f).setLoopClamp();
        wave2 = null;

        LeanTween.moveLocal(titletext,new Vector3(-914,-9,0),8f).setLoopClamp();

        // The screen starts covered at alpha 1, and this delayed fade reveals it between 0.15 s
        // and 0.5 s.
        LeanTween.alphaCanvas(fadepanel,0f,0.35f).setDelay(0.15f).setEaseOutQuart();

        // initializeData shows a slot as empty when tempLoad gives null for it.
        allsaves[0] = SaverLoader.tempLoad(0);
        allsaves[1] = SaverLoader.tempLoad(1);
        allsaves[2] = SaverLoader.tempLoad(2);

        initializeData();

    }

    /// <summary>
    /// The filled branch never re-activates the labels, data texts or delete button, so it relies
    /// on them starting active. Redrawing after a delete works because it only turns a slot empty.
    /// </summary>
    void initializeData() {
        for (int i = 0;i<3;i++) {
            //no save data, so this is an empty slot
            if (allsaves[i] == null) {
                allTextLabels[i].SetActive(false);
                allTextData[i].SetActive(false);
                allempties[i].SetActive(true);
                allDeleteButtons[i].SetActive(false);
                allPreChampStickerGroups[i].SetActive(false);
                allChampStickerGroups[i].SetActive(false);
            }
            //SAVE DATA EXISTS
            else if (allsaves[i] != null) {

                allempties[i].SetActive(false);

                //stickers!
                if (allsaves[i].progression_trombone_champ == false) {
                    allPreChampStickerGroups[i].SetActive(true);
                    allChampStickerGroups[i].SetActive(false);
                    // Before champion status, the group's children 1 to 3 appear according to
                    // three separate progress flags.
                    allPreChampStickerGroups[i].transform.GetChild(1).gameObject.SetActive(allsaves[i].baboons_bass_tootvessel_seen);
                    allPreChampStickerGroups[i].transform.GetChild(2).gameObject.SetActive(allsaves[i].baboons_tootvessel_seen);
                    allPreChampStickerGroups[i].transform.GetChild(3).gameObject.SetActive(allsaves[i].progression_demon_met);
                }
                else if (allsaves[i].progression_trombone_champ == true) {
                    allPreChampStickerGroups[i].SetActive(false);
                    allChampStickerGroups[i].SetActive(true);

                    //colors hue shift happens in the update loop
                }

                Text tracksplayed = allTextData[i].transform.GetChild(0).GetComponent<Text>();
                Text toots = allTextData[i].transform.GetChild(1).GetComponent<Text>();
                Text turds = allTextData[i].transform.GetChild(2).GetComponent<Text>();
                Text cards = allTextData[i].transform.GetChild(3).GetComponent<Text>();
                Text awakens = allTextData[i].transform.GetChild(4).GetComponent<Text>();

                tracksplayed.text = allsaves[i].tracks_played.ToString();
                toots.text = allsaves[i].currency_toots.ToString("n0");
                turds.text = allsaves[i].currency_turds.ToString("n0");
                int num_collected = 0;
                // Only the first 50 card entries are counted, and an entry counts when it is
                // positive or exactly -1. For example, the values 2, 0 and -1 give 2 collected.
                for (int n = 0;n<50;n++) {
                    if (allsaves[i].cardcollectionstatus[n] > 0 || allsaves[i].cardcollectionstatus[n] == -1) {
                        num_collected++;
                    }
                }
                cards.text = num_collected.ToString() + " / 50";
                // The awakenings figure is the sum of demon sets and treble and bass awakenings.
                int num_awakenings = allsaves[i].progression_demon_sets + allsaves[i].progression_treble_awakenings + allsaves[i].progression_bass_awakenings;
                awakens.text = num_awakenings.ToString();

                tracksplayed = null;
                toots = null;
                turds= null;
                cards = null;
                awakens = null;
            }
        }
    }

    public void HoverOverBtn1() {

        hoverBtn(0);

    }

    public void HoverOverBtn2() {

        hoverBtn(1);
    }

    public void HoverOverBtn3() {

        hoverBtn(2);

    }

    public void clickBtn1() {
        clickBtn(0);
    }

    public void clickBtn2() {
        clickBtn(1);
    }

    public void clickBtn3() {
        clickBtn(2);
    }

    public void clickDel1() {
        clickDeleteSave(0);
    }


    public void clickDel2() {
        clickDeleteSave(1);
    }


    public void clickDel3() {
        clickDeleteSave(2);
    }

 

    /// <summary>
    /// Opens the shared confirm popup in delete mode for this slot, popping the window from 0.01
    /// scale to full size over 0.15 s.
    /// </summary>
    void clickDeleteSave(int whichsave) {
        sfx(1);
        popup_mode = "deletesave";
        popup_prompt_text.text = "Are you SURE you want to delete this save? This cannot be undone. for real... think about what you're doing...";
        save_popup_interacting = whichsave;
        fullyesnoobj.SetActive(true);
        fullyesnoobj.transform.localScale = new Vector3(1,1,1);
        LeanTween.cancel(confirmwindow);
        confirmwindow.transform.localScale = new Vector3(0.01f,0.01f,1);
        LeanTween.scale(confirmwindow,new Vector3(1,1,1),0.15f).setEaseOutQuint();
    }

    void clickNewSave(int whichsave) {
        popup_mode = "newsave";
        // The prompt numbers slots from 1, so slot index 0 reads as #1.
        popup_prompt_text.text = "Are you sure you want to start a new game in slot #" + (whichsave + 1) + "?";
        save_popup_interacting = whichsave;
        fullyesnoobj.SetActive(true);
        fullyesnoobj.transform.localScale = new Vector3(1,1,1);
        LeanTween.cancel(confirmwindow);
        confirmwindow.transform.localScale = new Vector3(0.01f,0.01f,1);
        LeanTween.scale(confirmwindow,new Vector3(1,1,1),0.15f).setEaseOutQuint();

    }

    public void clickConfirmInPopUp() {
        // Dispatch on popup_mode. With any other value, such as the initial empty string,
        // confirming does nothing.
        if (popup_mode == "deletesave") {
            confirmDeleteSave();
        }
        else if (popup_mode == "newsave") {
            confirmCreateNewSave();
        }
    }

    private void confirmCreateNewSave() {

        // Raising loadtime to 5 both lengthens the wait and makes loadNextScene take the new-game
        // route.
        loadtime = 5f;
        sfx(5);
        SaverLoader.global_saveindex = save_popup_interacting;
        SaverLoader.createNewSave();
        clickCancelPopUp();
        clickedasave = true;
        doEndingAnim(save_popup_interacting);
    }


    
    public void confirmDeleteSave() {
        sfx(4);
        SaverLoader.deleteSavedGame(save_popup_interacting);
        clickCancelPopUp();
        // Reloading the slot instead of clearing it lets initializeData show whatever tempLoad now
        // returns, which is an empty panel if it is null.
        allsaves[save_popup_interacting] = SaverLoader.tempLoad(save_popup_interacting);
        initializeData();
    }

    public void clickCancelPopUp() {
        sfx(2);
        LeanTween.cancel(fullyesnoobj);
        // The window shrinks over 0.15 s. hideWindow runs 0.16 s later, just after the tween,
        // restoring full scale and deactivating the window so the next popup opens at normal size.
        LeanTween.scale(fullyesnoobj,new Vector3(0.001f,0.0001f,1),0.15f).setEaseOutQuint();
        Invoke("hideWindow",0.16f);
    }

    void hideWindow() {
        fullyesnoobj.transform.localScale = new Vector3(1,1,1);
        fullyesnoobj.SetActive(false);
    }

    void doEndingAnim(int buttonindex) {
        // Example with buttonindex 1: box 0 flattens at 0 s and narrows at 0.15 s, box 2 does so
        // at 0.12 s and 0.27 s, and box 1 spins once. The fade to black runs from 0.65 s to 1.05
        // s, before the default 1.4 s load.
        allsfx[6].Stop();
        for (int i = 0;i<3;i++) {
            if (i != buttonindex) {
                GameObject temporg = saveboxes[i];
                LeanTween.scaleY(temporg,0.001f,0.2f).setEaseInQuad().setDelay(i*0.06f);
                LeanTween.scaleX(temporg,0.001f,0.2f).setEaseInQuad().setDelay(i*0.06f+0.15f);
            }
        }
        LeanTween.rotateAround(saveboxes[buttonindex],new Vector3(0,0,1),360,0.35f).setEaseOutQuart();
    
        LeanTween.alphaCanvas(fadepanel,1f,0.4f).setEaseInQuart().setDelay(0.65f);
        Invoke("loadNextScene",loadtime);
    }

    void loadNextScene() {
        // Only confirmCreateNewSave sets loadtime above 3, so this branch is the new-game path.
        // Loading an existing save keeps 1.4 and takes the else branch.
        if (loadtime > 3f) {
            if (!GlobalVariables.classroom_mode) {
                SceneManager.LoadScene("first_time_story");//always route to demon
            }
            else {
                SceneManager.LoadScene("home"); //unless its classroom mode
            }
        }
        else {
            if (GlobalVariables.skiptitlescreen || GlobalVariables.classroom_mode) {
                SceneManager.LoadScene("home");
            }
            else {
                SceneManager.LoadScene("titlescreen");
            }
        }
    }

    void clickBtn(int buttonindex) {
        // Both branches require clickedasave to be false, so once a slot is chosen every further
        // slot click is ignored.
        if (allsaves[buttonindex] == null && clickedasave == false) {
            //player wants to create a new save
            sfx(1);
            clickNewSave(buttonindex);
        }
        else {
            if (allsaves[buttonindex] != null && clickedasave == false) {
                clickedasave = true;
                sfx(3);
                SaverLoader.global_saveindex = buttonindex;
                SaverLoader.loadSavedGame();
                clickCancelPopUp(); //just in case
                checkScores();
                AchievementSetter.checkAllCheevos();
                doEndingAnim(buttonindex);
            }   
        }
        
    }

    /// <summary>
    /// Adds a default score row for each entry in data_tracktitles whose name (column 2) has no row
    /// in the loaded save, then saves. New rows go in at the first row whose name is empty or null,
    /// or at index 0 if there is none.
    /// </summary>
    void checkScores() {
        
        int startingindex = 0;
        //find the index when score is blank
        for (int i = 0;i<GlobalVariables.localsave.data_trackscores.Length;i++) {
            if ((GlobalVariables.localsave.data_trackscores[i][0] == "" || GlobalVariables.localsave.data_trackscores[i][0] == null)) {
                startingindex = i;
                break;
            }
        }

        List<string> tracks_needed_to_append = new List<string>();
        for (int i = 0;i<GlobalVariables.data_tracktitles.Length;i++) {
            string tracknameneeded = GlobalVariables.data_tracktitles[i][2];
            bool exists = false;
            for (int j = 0;j<GlobalVariables.localsave.data_trackscores.Length;j++) {
                string track_in_list = GlobalVariables.localsave.data_trackscores[j][0];
                if (track_in_list == tracknameneeded) {
                    exists = true;
                    break;
                }
            }
            if (exists == false) {
                tracks_needed_to_append.Add(tracknameneeded);
            }
        }

        //now insert everything in tracks to append into the score array
        if (tracks_needed_to_append.Count > 0) {
            List<string[]> full_new_array = new List<string[]>();
            // The first 100 existing rows are copied and each insert grows the list, so the stored
            // array becomes longer than 100 by the number of tracks added.
            for (int i = 0;i<100;i++) {
                full_new_array.Add(GlobalVariables.localsave.data_trackscores[i]);
            }
            for (int i = 0;i<tracks_needed_to_append.Count;i++) {
                string[] newscorestring = new string[] {tracks_needed_to_append[i],"-",
                "0","0","0","0","0"};
                //index 0 is track name
                //1 is letter grade
                //2 is % score earned
                //3 is num stars earned
                //4 is num times played
                //5 is misses
                //6 is hits
                full_new_array.Insert(startingindex,newscorestring);
            }

            string[][] newarr = full_new_array.ToArray();
            GlobalVariables.localsave.data_trackscores = newarr;
            SaverLoader.updateSavedGame();
        }



    }

    /// <summary>
    /// Indexes used in this class: 0 hover, 1 opening a popup, 2 closing it, 3 loading, 4 deleting,
    /// 5 new save. Index 6 is stopped when the exit animation starts.
    /// </summary>
    void sfx(int whichsfx) {
        allsfx[whichsfx].Play();
    }

    void hoverBtn(int buttonindex) {
        // The hovered box scales to full size and the other two to 0.95. Cancelling first stops a
        // half-finished hover scale from fighting the new one.
        if (!clickedasave) {
            sfx(0);
            for (int i = 0;i<3;i++) {
                GameObject temporg = saveboxes[i];
                LeanTween.cancel(temporg);
                if (i == buttonindex) {
                    LeanTween.scale(temporg,new Vector3(1,1,1),0.1f).setEaseOutQuart();
                }
                else {
                    LeanTween.scale(temporg,new Vector3(0.95f,0.95f,1),0.1f).setEaseOutQuart();
                }

                temporg = null;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0;i<3;i++) {
            //color each secret sticker
            champstickerhues[i] += Time.deltaTime*0.27f;
            if (champstickerhues[i] > 1) {
                champstickerhues[i] = 0;
            }
            if (allChampStickerGroups[i].activeSelf == true) {
                allChampStickerImages[i].color = Color.HSVToRGB(champstickerhues[i],0.5f,1f);
            }
        }
    }
}
