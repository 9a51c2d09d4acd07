/*
 * Serializable per-slot save record holding progress, currencies, the card collection, track
 * scores and cosmetic choices. Its field initializers give a fresh save its defaults.
 */
using System;

[System.Serializable]
public class SavedCardCollection
{
    /// <summary>
    /// The slot screen counts a card as collected when its entry here is positive or -1, and it
    /// reads only the first 50 entries.
    /// </summary>
    public int[] cardcollectionstatus = new int[100];
    public int[] cardcollectionstatus_gold = new int[100];

    public int currency_toots;
    public int currency_turds;
    public int tracks_played;

    public int progression_demon_sets;
    public bool progression_demon_met;
    public int baboons_treble_tootsdonated;
    public int baboons_bass_turdsdonated;
    public bool baboons_latch_unlocked;
    public bool baboons_tootvessel_seen;
    public bool baboons_bass_tootvessel_seen;

    public int[] demonask = new int[3];
    public int progression_bass_awakenings;
    public int progression_treble_awakenings;
    /// <summary>
    /// When true, the slot screen shows the colour-cycling champion sticker instead of the
    /// pre-champion set.
    /// </summary>
    public bool progression_trombone_champ;

    public int loading_fact;

    //INFOTEXT BOOLS BELOW
    public bool first_time_in_tracklist = true;
    public bool first_time_in_homescreen = true;
    public bool first_time_in_cards = true;
    public bool lore_dump_demon = false;
    public bool lore_dump_baboon_treble = false;
    public bool lore_dump_baboon_bass = false;

    /// <summary>
    /// One row per track, all strings: name, letter grade, percent, stars, times played, misses and
    /// hits. Rows start null, and the first row with an empty or null name marks where newly found
    /// tracks are inserted.
    /// </summary>
    public string[][] data_trackscores = new string[100][];

    public bool mute_menu_music;

    public int chosen_character = 0;
    public int chosen_vibe = 0;
    public int chosen_trombone = 0;
    public int chosen_soundset = 0;
    public int chosen_pattern;

    public float chosen_pattern_color_r;
    public float chosen_pattern_color_g;
    public float chosen_pattern_color_b;
    public float chosen_pattern_color_a;
    public float chosen_pattern_color_met;
    public float chosen_pattern_color_gloss;
    public float chosen_pattern_color_scale;

    public float chosen_custom_color_r;
    public float chosen_custom_color_g;
    public float chosen_custom_color_b;
    public float chosen_custom_color_met;
    public float chosen_custom_color_gloss;

    public float chosen_custom_color2_r;
    public float chosen_custom_color2_g;
    public float chosen_custom_color2_b;
    public float chosen_custom_color2_met;
    public float chosen_custom_color2_gloss;

    public bool player_has_custom_tromb = false;
    public string custom_tromb_name = "custom";

    public int chosen_hat_player;
    public int chosen_hat_trombone;

    public int progression_postgame_story_index;

}
