/*
 * Plays a short audio preview of the highlighted track after a delay, crossfading it against the
 * background music. checkForClip restarts a countdown, and when Update runs it out,
 * beginClipSearch looks for an ogg sample under the streaming assets. PlayAudioClip loads and
 * starts the sample, then fades toward it. A missing file, or the end of the clip, fades back to
 * the music. fade_amount runs from 0 (music only) to 1 (preview only).
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

public class LevelSelectClipPlayer : MonoBehaviour
{
    private string current_trackref = "";
    [Header("Delay before searching for clip")]
    [SerializeField] private float wait_time = 1.0f;
    [SerializeField] private float crossfade_speed = 1.5f;
    [SerializeField] private float clip_volume = 0.9f; // overall loudness of audio previews
    [Header("---")]
    [SerializeField] private AudioSource clipPlayer;
    [SerializeField] private AudioSource bgMusPlayer;
    private float clipcounter, fade_amount, fade_direction;
    /// <summary>
    /// Read once in Awake; later changes to the setting have no effect on this instance.
    /// </summary>
    private bool do_not_search_for_clips;

    void Awake()
    {
        do_not_search_for_clips = GlobalVariables.localsettings.mute_previews;
    }

    public void checkForClip(string trackref)
    {
        current_trackref = trackref;
        // Each call resets the countdown, so moving quickly between tracks only searches for the
        // last one.
        clipcounter = wait_time;
    }

    void Update()
    {
        if (do_not_search_for_clips) { return; }

        if (clipcounter > 0f)
        {
            clipcounter -= Time.deltaTime;
            if (clipcounter <= 0f && GlobalVariables.menu_music)
            {
                beginClipSearch();
            }
        }

        // The fade advances only while fade_amount lies in 0 to 1, and clamping keeps it there. At
        // a speed of 1.5, a full crossfade takes about 0.67s.
        if (fade_direction != 0 && fade_amount >= 0f && fade_amount <= 1f)
        {
            fade_amount = fade_amount + fade_direction * crossfade_speed * Time.deltaTime;

            if (fade_amount < 0f) { fade_amount = 0f; }
            else if (fade_amount > 1f) { fade_amount = 1f; }

            // directionality doesnt matter because signs will flip the fade value properly
            clipPlayer.volume = Mathf.Lerp(0f, 1f * clip_volume, fade_amount);
            bgMusPlayer.volume = Mathf.Lerp(0f, 1f             , 1f - fade_amount);
        }
    
        // Stops 0.05s before the clip ends, frees the clip and fades the music back in.
        if (clipPlayer.clip != null
        && clipPlayer.time > (clipPlayer.clip.length - 0.05f)) // built-in clip end detection didnt work for some reason
        {
            clipPlayer.Stop();
            Destroy(clipPlayer.clip);
            clipPlayer.clip = null;
            startCrossFade(-1f);
        }
    }

    private void beginClipSearch()
    {
        string fullpath = Application.streamingAssetsPath + "/trackclips/" + current_trackref + "-sample.ogg";
        if (File.Exists(fullpath))
        {
            StartCoroutine(PlayAudioClip(fullpath));
        }
        else
        {
            doDefaultClipNotFoundEvent();
        }
    }

    private void doDefaultClipNotFoundEvent()
    {
        // any functionality that we need to do when clips aren't found
        startCrossFade(-1f);
    }

    IEnumerator PlayAudioClip(string path)
    {
        // The using block disposes of the request once the clip has been handed over or the error
        // has been logged.
        using (UnityWebRequest www = UnityWebRequestMultimedia.GetAudioClip(path, AudioType.OGGVORBIS))
        {
            yield return www.SendWebRequest();
            if (www.error != null)
            {
                Debug.Log("error streaming clip: " + www.error);
            }
            else
            {
                AudioClip streamingClip = DownloadHandlerAudioClip.GetContent(www);
                Destroy(clipPlayer.clip);
                clipPlayer.clip = streamingClip;
                clipPlayer.volume = 0f;
                startCrossFade(1f);
                clipPlayer.Play();
            }
        }
    }

    /// <summary>
    /// Stops and frees any preview and halts both the countdown and the fade, leaving the volumes
    /// where they are.
    /// </summary>
    public void cancelCrossfades()
    {
        if (clipPlayer.clip != null)
        {
            clipPlayer.Stop();
            Destroy(clipPlayer.clip);
            clipPlayer.clip = null;
        }
        clipcounter = 0f;
        fade_direction = 0f;
    }

    private void startCrossFade(float direction)
    {
        fade_direction = direction;
    }
    
}
