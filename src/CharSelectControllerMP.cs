/*
 * Runs a multiplayer setup screen where each player picks a character, vibe, trombone color,
 * soundpack and control mode from five stacked panels in their own box. Start turns save
 * progression into lists of unlocked values, shows and sizes one box per player, and restores each
 * player's earlier picks from GlobalVariables. Update sends keyboard input to one player at a
 * time: selectPanel moves that player's cursor between panels, and changePanelOption cycles the
 * value and writes it straight back to GlobalVariables. Confirm and back share a guard flag, fade
 * the screen out, and load the next scene after a short delay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

using System.Collections.Generic;

public class CharSelectControllerMP : MonoBehaviour {


    [Header("For Developing")]
    public bool dev_mode = false;
    /// <summary>
    /// Set as soon as confirm or back begins; after that, Update ignores input and a second
    /// navigation can't start during the fade.
    /// </summary>
    bool navigating_away_from_scene = false;
    /// <summary>
    /// navAway stores the target here so that killAndLoad, run later through Invoke, knows which
    /// scene to load.
    /// </summary>
    string navscene = "";

    [Header("--------")]
    public GameObject sfx_audiosources_obj;
    /// <summary>
    /// Filled in Start from the AudioSources on sfx_audiosources_obj, in component order; playSFX
    /// uses 0 for an option change, 1 for a panel move and 2 for leaving, so at least three are
    /// needed.
    /// </summary>
    AudioSource[] sfx_audiosources;
    public AudioSource mus_obj;

    /// <summary>
    /// A struct, so local variables hold copies; a changed copy has to be assigned back into
    /// charselectboxes_all, as selectPanel and changePanelOption do.
    /// </summary>
    struct charselectbox
    {
        public GameObject fullbody;
        public GameObject arrow;
        /// <summary>
        /// Cursor position, 0 to 4, wrapping at both ends.
        /// </summary>
        public int selected_panel;

        /// <summary>
        /// An array, so it is shared between a copied box and the stored one.
        /// </summary>
        public charselectbox_panel[] allpanels;
    }
    struct charselectbox_panel
    {
        public GameObject fullpanel;

        public int panelindex;
        /// <summary>
        /// A position in the panel's unlocked-values list, not the label index; with trombones
        /// {0,1,2} unlocked, selection 2 means value 2, "red".
        /// </summary>
        public int selection;//chosen value
        public Image panelimage;
        public GameObject wave;
        public GameObject starburst;
        public Text paneltextFG;
        public Text paneltextBG;
    }

    /// <summary>
    /// Indexed by panel number; each list holds labels indexed by raw value.
    /// </summary>
    List<string>[] all_slot_names = new List<string>[5];

    List<string> all_labels_chars = new List<string> { "Appaloosa", "Beezerly", "Kaizyle II", "Trixiebell", "Meldor", "Jermajesty", "Horn Lord", "Soda", "Polygon", "Servant of Babi" };
    List<string> all_labels_vibes = new List<string> { "jubilant", "estudious" };
    List<string> all_labels_trombone_colors = new List<string> { "brass", "silver", "red", "blue", "green", "pink", "polygon", "champ" };
    List<string> all_labels_soundpacks = new List<string> { "Trombone", "Bass Trombone", "Muted", "8-Bit", "In The Club", "Gassy" };
    List<string> all_labels_controlmode = new List<string> { "motion", "gyro", "loremipsum" };

    /// <summary>
    /// Per panel, the raw values a player can cycle through, in cycling order; Start appends
    /// unlocks to the base lists below.
    /// </summary>
    List<int>[] all_panel_values = new List<int>[5];

    List<int> unlocked_values_chars = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7 };
    List<int> unlocked_values_vibes = new List<int> { 0, 1 };
    /// <summary>
    /// Only brass is unlocked at first; Start adds one color per demon set.
    /// </summary>
    List<int> unlocked_values_trombones = new List<int> { 0 };
    List<int> unlocked_values_soundpacks = new List<int> { 0, 1 };
    List<int> unlocked_values_controlmode = new List<int> { 0, 1, 2 };

    /// <summary>
    /// Local Y of the arrow, indexed by selected_panel.
    /// </summary>
    public float[] arrow_y_positions = new float[4];

    /// <summary>
    /// Indexed by raw value, like the label lists. Vibes and control mode have no sprite array, so
    /// their panel image is never changed.
    /// </summary>
    public Sprite[] all_slotimages_chars = new Sprite[10];
    public Sprite[] all_slotimages_trombonecolors = new Sprite[8];
    public Sprite[] all_slotimages_soundpacks = new Sprite[6];

    [Header("BG Elements")]
    public GameObject title;
    public GameObject bgdots;
    public GameObject bgwave1;
    public GameObject bgwave2;
    public GameObject bgdotsquare_left;
    public GameObject bgdotsquare_right;
    public GameObject bgrainbow;
    public GameObject nextbtn;
    public GameObject backbtn;
    public CanvasGroup fade;

    /// <summary>
    /// One slot per possible player; Start fills only the first numplayers entries.
    /// </summary>
    charselectbox[] charselectboxes_all = new charselectbox[4] ;

    public GameObject charselectboxes_holder;

    void Start ()
    {

        // Loads save slot 0 directly, so the scene works when played on its own without the menus
        // that usually load the save.
        if (dev_mode)
        {
            SaverLoader.global_saveindex = 0;
            SaverLoader.tryToLoadSettings(false);
            SaverLoader.loadSavedGame();
        }

        navigating_away_from_scene = false;


        // Unlock thresholds: one or more treble awakenings adds Polygon, and three or more bass
        // awakenings adds Servant of Babi.
        if (GlobalVariables.localsave.progression_treble_awakenings > 0)
        {
            unlocked_values_chars.Add(8);//polygon
        }
        if (GlobalVariables.localsave.progression_bass_awakenings > 2)
        {
            unlocked_values_chars.Add(9);//servant of babi
        }

        // Adds values 1 up to at most 7; 3 demon sets add silver, red and blue, and 9 sets still
        // stop at champ.
        for (int g = 0; g < GlobalVariables.localsave.progression_demon_sets; g++)
        {
            if (g + 1<=7)
            {
                unlocked_values_trombones.Add(g + 1);
            }
        }

        // Each soundpack beyond the first two needs its own threshold, and they are appended in
        // value order; one bass awakening with no treble gives {0,1,4}.
        if (GlobalVariables.localsave.progression_treble_awakenings > 1)
        {
            unlocked_values_soundpacks.Add(2);
        }
        if (GlobalVariables.localsave.progression_treble_awakenings > 2)
        {
            unlocked_values_soundpacks.Add(3);
        }
        if (GlobalVariables.localsave.progression_bass_awakenings > 0)
        {
            unlocked_values_soundpacks.Add(4);
        }
        if (GlobalVariables.localsave.progression_bass_awakenings > 1)
        {
            unlocked_values_soundpacks.Add(5);
        }

        //Done with that part first. Now we build each charselect box

        all_slot_names[0] = all_labels_chars;
        // Panel indices are fixed as 0 characters, 1 vibes, 2 trombone, 3 soundpacks and 4
        // controls; every if-chain in this class uses the same order.
        all_slot_names[1] = all_labels_vibes;
        all_slot_names[2] = all_labels_trombone_colors;
        all_slot_names[3] = all_labels_soundpacks;
        all_slot_names[4] = all_labels_controlmode;

        all_panel_values[0] = unlocked_values_chars;
        all_panel_values[1] = unlocked_values_vibes;
        all_panel_values[2] = unlocked_values_trombones;
        all_panel_values[3] = unlocked_values_soundpacks;
        all_panel_values[4] = unlocked_values_controlmode;

        sfx_audiosources = sfx_audiosources_obj.GetComponents<AudioSource>();


        // Box width depends on player count: 410, 500 or 590. With one player no width is set, so
        // that box keeps its layout size. Boxes past the player count are hidden.
        for (int p = 0; p < 4; p++)
        {
            if (p<GlobalVariables.numplayers)
            {
                if (GlobalVariables.numplayers == 4)
                {
                    charselectboxes_holder.transform.GetChild(p).GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 410);
                }
                if (GlobalVariables.numplayers == 3)
                {
                    charselectboxes_holder.transform.GetChild(p).GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 500);
                }
                if (GlobalVariables.numplayers == 2)
                {
                    charselectboxes_holder.transform.GetChild(p).GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 590);
                }

                charselectboxes_holder.transform.GetChild(p).gameObject.SetActive(true);
            }
            else
            {
                charselectboxes_holder.transform.GetChild(p).gameObject.SetActive(false);
            }
        }

        // Reads each player's box from its fixed child layout: child 1 holds the five panels and
        // child 2 is the arrow. Each panel's children are image, starburst, wave, and background
        // text, whose own child 0 is the foreground text.
        for (int i = 0; i< GlobalVariables.numplayers; i++)
        {
            charselectbox thebox = new charselectbox();
            thebox.selected_panel = 0;
            thebox.fullbody = charselectboxes_holder.transform.GetChild(i).gameObject;
            thebox.arrow = thebox.fullbody.transform.GetChild(2).gameObject;

            charselectbox_panel[] thepanels = new charselectbox_panel[5];

            for (int p = 0; p < 5; p++)
            {
                charselectbox_panel thepanel = new charselectbox_panel();
                thepanel.panelindex = p;
                thepanel.fullpanel = thebox.fullbody.transform.GetChild(1).GetChild(p).gameObject;
                //selection = the actual index in the list
                if (p == 0)
                {
                    thepanel.selection = GlobalVariables.chosen_characters_mp[i];
                }
                else if (p == 1)
                {
                    thepanel.selection = GlobalVariables.chosen_vibe_mp[i];
                }
                else if (p == 2)
                {
                    thepanel.selection = GlobalVariables.chosen_trombone_mp[i];
                }
                else if (p == 3)
                {
                    thepanel.selection = GlobalVariables.chosen_soundset_mp[i];
                }
                else if (p == 4)
                {
                    thepanel.selection = GlobalVariables.chosen_controls_mp[i];
                }
                // Turns the saved raw value into a position in the unlocked list. A value that
                // isn't unlocked gives IndexOf -1 and falls back to position 0: saved trombone 5
                // with {0,1,2} unlocked shows brass. GlobalVariables keeps 5 until the player
                // changes that panel.
                thepanel.selection = Math.Max(0, all_panel_values[p].IndexOf(thepanel.selection));



                thepanel.panelimage = thepanel.fullpanel.transform.GetChild(0).GetComponent<Image>();
                thepanel.starburst = thepanel.fullpanel.transform.GetChild(1).gameObject;
                thepanel.wave = thepanel.fullpanel.transform.GetChild(2).gameObject;
                thepanel.paneltextBG = thepanel.fullpanel.transform.GetChild(3).GetComponent<Text>();
                thepanel.paneltextFG = thepanel.fullpanel.transform.GetChild(3).GetChild(0).GetComponent<Text>();

                thepanels[p] = thepanel;
                // Works on a copy, but the text and image fields refer to scene components, so the
                // change shows on screen.
                setPanelTextAndArt(thepanel);
            }

            thebox.allpanels = thepanels;

            charselectboxes_all[i] = thebox;
        }

        // Fades in from black while the boxes grow from a flat line.
        fade.alpha = 1;
        LeanTween.alphaCanvas(fade, 0, 0.5f).setEaseInOutQuart();

        charselectboxes_holder.transform.localScale = new Vector3(1, 0.0001f, 1);
        LeanTween.scaleY(charselectboxes_holder, 1, 0.5f).setEaseOutQuart();

        LeanTween.moveLocal(bgdots, new Vector3(-736, 387, 0), 0.5f).setLoopClamp();
        LeanTween.moveLocal(bgwave1, new Vector3(-817, -695, 0), 2f).setLoopClamp();
        LeanTween.moveLocal(bgwave2, new Vector3(-798, -790, 0), 1.25f).setLoopClamp();

        LeanTween.rotateZ(bgdotsquare_left, 30f, 5).setEaseInOutQuad().setLoopPingPong();
        LeanTween.rotateZ(bgdotsquare_right, 55f, 9).setEaseInOutQuad().setLoopPingPong();

        title.transform.localScale = new Vector3(2f, 0.15f, 1);
        LeanTween.scale(title, new Vector3(1, 1, 1), 1.5f).setEaseOutBounce();
        // The 1.55 s delay starts the pulse just after the 1.5 s bounce ends.
        LeanTween.scale(title, new Vector3(1.03f, 1.03f, 1), 1).setDelay(1.55f).setEaseInOutQuad().setLoopPingPong();

        LeanTween.rotateAroundLocal(bgrainbow, Vector3.forward, 360, 10).setEaseLinear().setLoopClamp();

        if (GlobalVariables.menu_music)
        {
            mus_obj.Play();
        }

        // Direction 0 leaves each cursor on panel 0 but runs the highlight, so the first panel
        // shows its wave and starburst; it also plays the move sound once per player.
        for (int i =0;i < GlobalVariables.numplayers; i++)
        {
            selectPanel(i, 0);
        }
    }

    void initializeBox(charselectbox box)
    {
        LeanTween.moveLocalY(box.arrow, arrow_y_positions[box.selected_panel], 0.25f);
    }

    /// <summary>
    /// Index of the player whose box the keyboard drives; P cycles it through 0 to numplayers - 1.
    /// </summary>
    int which_player_controlling;


    private void Update()
    {
        if (!navigating_away_from_scene)
        {

            if (Input.GetKeyDown(KeyCode.P))
            {
                which_player_controlling++;
                if (which_player_controlling >= GlobalVariables.numplayers)
                {
                    which_player_controlling = 0;
                }
            }


            // One action per frame at most, because this is an else-if chain; navigation keys take
            // precedence over confirm and back.
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                selectPanel(which_player_controlling, 1);
            }
            else if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                selectPanel(which_player_controlling, -1);
            }
            else if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                changePanelOption(which_player_controlling, 1);
            }
            else if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                changePanelOption(which_player_controlling, -1);
            }
            else if (Input.GetKeyDown(KeyCode.Return)
            || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                confirmSelections();
            }
            else if (Input.GetKeyDown(KeyCode.Escape))
            {
                clickBack();
            }

        }
        

    }
    /// <summary>
    /// Steps the current panel's selection by direction, wrapping over its unlocked list, stores
    /// the struct back, redraws the panel with a squash animation, and saves the chosen raw value
    /// for that player.
    /// </summary>
    void changePanelOption(int playernum, int direction)
    {
        playSFX(0);

        charselectboxes_all[playernum].fullbody.transform.localScale = new Vector3(1.1f, 1, 1);
        LeanTween.scaleX(charselectboxes_all[playernum].fullbody, 1, 0.1f).setEaseOutQuart();

        charselectbox box = charselectboxes_all[playernum];

        // A copy; the change takes effect only once it is assigned back into box.allpanels below.
        charselectbox_panel thepanel = box.allpanels[box.selected_panel];
        thepanel.selection += direction;

        // Wrap example: with 3 unlocked values, selection 0 and direction -1 give -1, which
        // becomes 2.
        if (thepanel.selection < 0)
        {
            thepanel.selection = all_panel_values[box.selected_panel].Count - 1;
        }
        else if (thepanel.selection >= all_panel_values[box.selected_panel].Count)
        {
            thepanel.selection = 0;
        }

        box.allpanels[box.selected_panel] = thepanel;

        charselectboxes_all[playernum] = box;

        // Cancels the arrow's running tweens so the new move and scale don't fight them.
        LeanTween.cancel(box.arrow);
        LeanTween.moveLocalY(box.arrow, arrow_y_positions[box.selected_panel], 0.2f).setEaseOutQuint();
        box.arrow.transform.localScale = new Vector3(1.5f, 0.9f, 1);
        LeanTween.scale(box.arrow, new Vector3(0.75f, 0.75f, 1), 0.15f).setEaseOutQuart();

        setPanelTextAndArt(box.allpanels[box.selected_panel]);

        box.allpanels[box.selected_panel].fullpanel.transform.localScale = new Vector3(0.001f, 1, 1);
        LeanTween.scaleX(box.allpanels[box.selected_panel].fullpanel, 1, 0.1f).setEaseOutQuint();

        // thepanel is a copy, but these are component references, so the scaling reaches the scene
        // objects.
        thepanel.paneltextFG.transform.localScale = new Vector3(0.0001f, 1, 1);
        thepanel.paneltextBG.transform.localScale = new Vector3(0.0001f, 1, 1);

        LeanTween.scaleX(thepanel.paneltextBG.gameObject, 1, 0.1f).setEaseOutQuart();
        LeanTween.scaleX(thepanel.paneltextFG.gameObject, 1, 0.1f).setEaseOutQuart();

        //Save new value to the actual variable:
        int thevalue = all_panel_values[thepanel.panelindex][thepanel.selection];
        if (thepanel.panelindex == 0)//char
        {
            GlobalVariables.chosen_characters_mp[playernum] = thevalue;
        }
        else if (thepanel.panelindex == 1)//vibe
        {
            GlobalVariables.chosen_vibe_mp[playernum] = thevalue;
        }
        else if (thepanel.panelindex == 2)//trombone
        {
            GlobalVariables.chosen_trombone_mp[playernum] = thevalue;
        }
        else if (thepanel.panelindex == 3)//soundset
        {
            GlobalVariables.chosen_soundset_mp[playernum] = thevalue;
        }
        else if (thepanel.panelindex == 4)//controls
        {
            GlobalVariables.chosen_controls_mp[playernum] = thevalue;
        }
    }

    /// <summary>
    /// Finds the panel's raw value from its selection, then uses it to index both the label list
    /// and that panel's sprite array.
    /// </summary>
    void setPanelTextAndArt(charselectbox_panel thepanel)
    {
        int index_in_text_slot_array = all_panel_values[thepanel.panelindex][thepanel.selection];

        thepanel.paneltextFG.text = all_slot_names[thepanel.panelindex][index_in_text_slot_array];
        thepanel.paneltextBG.text = all_slot_names[thepanel.panelindex][index_in_text_slot_array];

        if (thepanel.panelindex == 0)
        {
            thepanel.panelimage.sprite = all_slotimages_chars[index_in_text_slot_array];
        }
        else if (thepanel.panelindex == 2)
        {
            thepanel.panelimage.sprite = all_slotimages_trombonecolors[index_in_text_slot_array];
        }
        else if (thepanel.panelindex == 3)
        {
            thepanel.panelimage.sprite = all_slotimages_soundpacks[index_in_text_slot_array];
        }
    }

    /// <summary>
    /// Moves the player's cursor by direction, wrapping from 4 to 0 and back, then highlights only
    /// the chosen panel; direction 0 just refreshes the highlight.
    /// </summary>
    void selectPanel(int playernum, int direction)
    {
        playSFX(1);

        charselectboxes_all[playernum].fullbody.transform.localScale = new Vector3(1, 1.02f, 1);
        LeanTween.scaleY(charselectboxes_all[playernum].fullbody, 1, 0.1f).setEaseOutQuart();

        charselectbox box = charselectboxes_all[playernum];
        box.selected_panel += direction;

        if (box.selected_panel < 0)
        {
            box.selected_panel = 4;
        }
        else if (box.selected_panel > 4)
        {
            box.selected_panel = 0;
        }

        LeanTween.cancel(box.arrow);

        LeanTween.moveLocalY(box.arrow, arrow_y_positions[box.selected_panel], 0.2f).setEaseOutQuint();

        // Only the selected panel shows its wave and a spinning starburst. Each other panel's
        // starburst tweens are cancelled before it is hidden, so spins don't pile up as the cursor
        // moves.
        for (int i=0; i<5;i++)
        {
            if (i==box.selected_panel)
            {
                box.allpanels[i].wave.SetActive(true);
                box.allpanels[i].starburst.SetActive(true);
                box.allpanels[i].fullpanel.transform.localScale = new Vector3(1.2f, 1, 1);
                LeanTween.scaleX(box.allpanels[i].fullpanel, 1, 0.15f).setEaseOutQuart();
                LeanTween.rotateAroundLocal(box.allpanels[i].starburst, Vector3.forward, 360, 10).setEaseLinear().setLoopClamp();
            }
            else
            {
                box.allpanels[i].wave.SetActive(false);
                LeanTween.cancel(box.allpanels[i].starburst);
                box.allpanels[i].starburst.SetActive(false);
            }
        }

        // Assigns the changed box back, because box is a copy and selected_panel would otherwise
        // be lost.
        charselectboxes_all[playernum] = box;

    }

    void logMessage(string msg)
    {
    }

    void playSFX(int sfxindex)
    {
        sfx_audiosources[sfxindex].Play();
    }

    /// <summary>
    /// Public, so a UI button can call it as well as the Enter key; the guard flag makes repeated
    /// presses during the fade do nothing.
    /// </summary>
    public void confirmSelections()
    {
        if (!navigating_away_from_scene)
        {
            navigating_away_from_scene = true;

            mus_obj.Stop();
            playSFX(2);
            navAway("levelselect", 0.45f);

            // Cleared here, while the actual scene target goes to navAway.
            GlobalVariables.scene_destination = "";
        }
    }
    public void clickBack()
    {
        if (!navigating_away_from_scene)
        {
            navigating_away_from_scene = true;
            mus_obj.Stop();
            playSFX(2);
            navAway("home", 0.45f);

            GlobalVariables.scene_destination = "";
        }
    }


    /// <summary>
    /// Fades to black and flattens and stretches the boxes over about 0.4 s, then loads the scene
    /// after load_delay (0.45 here), once the fade has finished.
    /// </summary>
    void navAway(string navgoal, float load_delay)
    {
        navscene = navgoal;
        LeanTween.alphaCanvas(fade, 1, 0.4f).setEaseInOutQuart();
        LeanTween.scaleY(charselectboxes_holder, 0.001f, 0.3f).setEaseInOutQuart();
        LeanTween.scaleX(charselectboxes_holder, 10f, 0.3f).setEaseInQuart();
        Invoke("killAndLoad", load_delay);
    }

    /// <summary>
    /// Stops all tweens, including the looping background and title ones, before the scene is
    /// swapped.
    /// </summary>
    void killAndLoad()
    {
        LeanTween.cancelAll();
        SceneManager.LoadScene(navscene);
    }
}
