/*
 * Runs the curtain transitions that open and close a scene, using fades, a moving spotlight, two
 * swinging curtain sprites and sounds. Start puts everything in the closed, blacked-out state.
 * Either doTutAnimation, which shows the controller panel and is finished by openCurtains, or
 * doSpotLightAnim opens the curtains; the delayed hideEverything call then deactivates the curtain
 * objects and sets doneanimating. closeCurtain tweens back to the closed look, and with loadscene
 * true (or through transitionOut) fades out, unloads bundles through whichever game controller is
 * assigned, and picks the next scene from the quit and retry flags and GlobalVariables.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;

public class CurtainController : MonoBehaviour
{
    public GameObject spotobj;
    public GameObject curtainl;
    public GameObject curtainr;
    public CanvasGroup fullfadeblack;
    public CanvasGroup fullfadewhite;
    public CanvasGroup fullspotfadeout;
    public GameController gamec;
    public GameControllerSwitch gamec_switch;
    public GameObject controllerpanel;
    public GameObject tromb_body;
    public GameObject tromb_slide;
    public GameObject tromb_burst;
    /// <summary>
    /// Cached in Start; littleBurst rewrites its colour on every update of its alpha tween.
    /// </summary>
    Image tromb_burst_img;
    public GameObject tromb_arrows;
    /// <summary>
    /// Index 0 belongs to curtainl and index 1 to curtainr; hideEverything disables them and
    /// closeCurtain enables them again.
    /// </summary>
    WavySprite[] wavyspritescripts = new WavySprite[2];

    public GameObject curtainsfxobj;
    /// <summary>
    /// Index 0 plays when an intro starts, 1 when the curtains open (opencurtainsfx), and 2 when
    /// they close, so the object needs at least three sources.
    /// </summary>
    public AudioSource[] curtainsounds;

    /// <summary>
    /// Only hideEverything sets this true, after the opening tweens have run; Start resets it to
    /// false.
    /// </summary>
    public bool doneanimating;

    //Controller tutorial
    public bool doing_controller_anim;
    /// <summary>
    /// Stays 0 until littleBurst sets it to 1 during the tutorial intro; openCurtains sets it to 2.
    /// </summary>
    public int controller_ready_state;


    void Start()
    {

        curtainsounds = curtainsfxobj.transform.GetComponents<AudioSource>(); //Yoinks all the AudioSources in the object

        tromb_burst_img = tromb_burst.transform.GetComponent<Image>();

        doneanimating = false;

        // Closed starting state: the black overlay is opaque, the white one is clear, and the
        // spotlight dimming layer is partly visible.
        fullfadeblack.alpha = 1;
        fullfadewhite.alpha = 0;

        spotobj.SetActive(true);
        curtainl.SetActive(true);
        curtainr.SetActive(true);

        wavyspritescripts[0] = curtainl.transform.GetComponent <WavySprite>();
        wavyspritescripts[1] = curtainr.transform.GetComponent <WavySprite>();

        // The spotlight starts offset, and the ping-pong tweens in the spotlight animations swing
        // it toward 20 on each axis.
        spotobj.transform.localPosition = new Vector3(-20,-20,0);
        fullspotfadeout.alpha = 0.75f;
    }

    public void doTutAnimation()
    {
        StartCoroutine(startTutAnim());
    }
    IEnumerator startTutAnim()
    {
        // Resumes one frame later, so the tweens start after the frame that called doTutAnimation.
        yield return 0;
        doing_controller_anim = true;
        controllerpanel.SetActive(true);
        
        curtainsounds[0].PlayDelayed(0.1f);
        LeanTween.alphaCanvas(fullfadeblack, 0, 1.5f).setEaseInOutQuint();

        // Snaps the dimming layer to opaque and then eases it to 0.85 while the black overlay
        // fades away.
        fullspotfadeout.alpha = 1;
        LeanTween.alphaCanvas(fullspotfadeout, 0.85f, 1).setEaseInOutQuint();
        
        // Both tweens wait 0.95 s, near the end of the 1.5 s black fade.
        LeanTween.moveLocal(tromb_slide, new Vector3(130,-4,0), 0.75f).setDelay(0.95f).setEaseOutBounce();
        LeanTween.moveLocal(tromb_arrows, new Vector3(55,-81,0), 0.65f).setDelay(0.95f).setEaseInOutBack();

        // At 1.45 s the burst plays and controller_ready_state becomes 1, while the slide is still
        // bouncing.
        Invoke("littleBurst", 1.45f);
    }
    public void openCurtains()
    {
        // The panel drops off screen while the curtains open, using the same tween values as the
        // delayed opening in startAnim.
        controller_ready_state = 2;
        Invoke("opencurtainsfx", 0.1f);
        LeanTween.moveLocalY(controllerpanel, -900, 1).setEaseInQuint();
        // The curtains slide out to ±16 and tilt ±6 degrees over 1 s; closeCurtain tweens them
        // back to ±4.9 and 0 degrees.
        LeanTween.moveLocalX(curtainl, -16, 1).setEaseInQuint();
        LeanTween.moveLocalX(curtainr, 16, 1).setEaseInQuint();
        LeanTween.rotateZ(curtainl, -6, 1).setEaseInOutQuint();
        LeanTween.rotateZ(curtainr, 6, 1).setEaseInOutQuint();
        LeanTween.scale(spotobj, new Vector3(4.5f,4.50f,1), 0.75f).setEaseInQuint();
        LeanTween.alphaCanvas(fullspotfadeout, 0, 1).setEaseInQuint();
        // 1.01 s is just after the 1 s tweens end, so the objects are deactivated only after their
        // last frame of movement.
        Invoke("hideEverything", 1.01f);
    }

    void littleBurst()
    {
        controller_ready_state = 1;
        // Scale and opacity are reset first, so each call starts from a full-size, opaque burst.
        tromb_burst.transform.localScale = new Vector3(1,1,1);
        tromb_burst_img.color = new Color(1,1,1,1);

        LeanTween.rotateZ(tromb_burst, 10, 1).setEaseOutQuart();
        LeanTween.scale(tromb_burst, new Vector3(1.5f,1.5f,1), 1).setEaseOutQuint();
        // A 1→0 value tween over 1 s drives the image alpha, fading the burst as it grows to 1.5x
        // and rotates.
        LeanTween.value(1,0,1).setOnUpdate((float val)=>
        {
            tromb_burst_img.color = new Color(1,1,1,val);
        });
    }
    public void doLoopingSpotlightAnim()
    {
        // No loop count is set, so the spotlight keeps ping-ponging until its tweens are
        // cancelled, which closeCurtain does. The Y tween starts 0.5 s later, so the path curves
        // rather than running along a diagonal.
        LeanTween.moveLocalX(spotobj, 20, 1).setEaseInOutQuad().setLoopPingPong();
        LeanTween.moveLocalY(spotobj, 20, 1).setDelay(0.5f).setEaseInOutQuad().setLoopPingPong();
    }
    public void doSpotLightAnim()
    {
        StartCoroutine(startAnim());
    }
    IEnumerator startAnim()
    {
        yield return 0;
        //Curtain open sounds
        curtainsounds[0].PlayDelayed(0.1f);
        LeanTween.alphaCanvas(fullfadeblack, 0, 1.5f).setEaseInOutQuint();
        // This path skips the tutorial, so the controller panel is hidden.
        controllerpanel.SetActive(false);
                
        fullspotfadeout.alpha = 1;

        LeanTween.alphaCanvas(fullspotfadeout, 0.85f, 1).setEaseInOutQuint();
        // Two ping-pong loops per axis, with Y started 0.5 s late so the spotlight wanders before
        // the 1.5 s reveal.
        LeanTween.moveLocalX(spotobj, 20, 1).setLoopCount(2).setEaseInOutQuad().setLoopPingPong();
        LeanTween.moveLocalY(spotobj, 20, 1).setDelay(0.5f).setLoopCount(2).setEaseInOutQuad().setLoopPingPong();

        // At 1.5 s the spotlight grows to 4.5x, the dimming layer fades and the curtains open,
        // which is openCurtains' timing shifted by 1.5 s.
        LeanTween.scale(spotobj, new Vector3(4.5f,4.50f,1), 0.75f).setDelay(1.5f).setEaseInQuint();
        LeanTween.alphaCanvas(fullspotfadeout, 0, 1).setDelay(1.5f).setEaseInQuint();

        Invoke("opencurtainsfx", 1.5f);
        LeanTween.moveLocalX(curtainl, -16, 1).setDelay(1.5f).setEaseInQuint();
        LeanTween.moveLocalX(curtainr, 16, 1).setDelay(1.5f).setEaseInQuint();
        LeanTween.rotateZ(curtainl, -6, 1).setDelay(1.5f).setEaseInOutQuint();
        LeanTween.rotateZ(curtainr, 6, 1).setDelay(1.5f).setEaseInOutQuint();

        // The 1.5 s delay plus the 1 s tweens plus 0.01 s, as in openCurtains.
        Invoke("hideEverything", 2.51f);
    }

    void opencurtainsfx()
    {
        curtainsounds[1].Play();
    }
    public void closeCurtain(bool loadscene)
    {
        //Curtain close sound
        curtainsounds[2].Play();
        // Running tweens on these objects are cancelled first, so a looping spotlight or an
        // unfinished opening cannot fight the closing tweens.
        LeanTween.cancel(fullspotfadeout.gameObject);
        LeanTween.cancel(spotobj);
        LeanTween.cancel(curtainl);
        LeanTween.cancel(curtainr);

        // hideEverything may have deactivated these objects, so they are reactivated before being
        // tweened back.
        curtainl.SetActive(true);
        curtainr.SetActive(true);
        wavyspritescripts[0].enabled = true;
        wavyspritescripts[1].enabled = true;
        spotobj.SetActive(true);

        // Returns to the look Start set up: the spotlight at scale 1 and centred, the dimming
        // layer at 0.85, and the curtains at ±4.9 with no tilt.
        LeanTween.scale(spotobj, new Vector3(1,1,1), 1).setEaseInOutQuint();
        LeanTween.alphaCanvas(fullspotfadeout, 0.85f, 1).setEaseInOutQuint();

        LeanTween.moveLocalX(curtainl, -4.9f, 1).setEaseInOutQuint();
        LeanTween.moveLocalX(curtainr, 4.9f, 1).setEaseInOutQuint();
        LeanTween.rotateZ(curtainl, 0, 1).setEaseInOutQuint();
        LeanTween.rotateZ(curtainr, 0, 1).setEaseInOutQuint();

        LeanTween.moveLocal(spotobj, new Vector3(0,0,0), 1f).setEaseInOutQuad();

        if (loadscene)
        {
            // With reduced flashing on, the screen fades to black instead of white.
            if (GlobalVariables.localsettings.acc_reduceflashing == false)
            {
                LeanTween.alphaCanvas(fullfadewhite, 1, 0.5f).setDelay(0.6f).setEaseInOutQuint();
            }
            else
            {
                LeanTween.alphaCanvas(fullfadeblack, 1, 0.5f).setDelay(0.6f).setEaseInOutQuint();
            }

            // Bundles unload at 1.1 s, after the 0.6 + 0.5 s fade has covered the screen, and the
            // scene loads 0.1 s later.
            Invoke("unloadAssets", 1.1f);
            Invoke("loadNextScene", 1.2f);
        }

    }

    public void transitionOut()
    {
        // The same fade-and-load timing as closeCurtain(true) with reduced flashing, but the
        // curtains do not move.
        LeanTween.alphaCanvas(fullfadeblack, 1, 0.5f).setDelay(0.6f).setEaseInOutQuint();

        Invoke("unloadAssets", 1.1f);
        Invoke("loadNextScene", 1.2f);
    }

    void unloadAssets()
    {
        // Falls back to gamec_switch whenever gamec is null, so one of the two must be assigned.
        if (gamec != null)
        {
            gamec.unloadBundles();
        }
        else
        {
            gamec_switch.unloadBundles();
        }
    }

    void loadNextScene()
    {
        // Stops every active tween, including looping ones, before the scene changes.
        LeanTween.cancelAll();
        Cursor.lockState = CursorLockMode.None;

        //Retry level:
        bool allclear = false;
        bool resetlevel = false;

        //Loading the level select scene if we quit out/failed out and if we are not retrying a level
        if (gamec != null)
        {

            // The quit and retry flags are read from whichever controller is present.
            allclear = gamec.quitting;
            resetlevel = gamec.retrying;
        }
        else
        {
            allclear = gamec_switch.quitting;
            resetlevel = gamec_switch.retrying;
        }

        // A quit without a retry goes to level select, except in freeplay.
        if (allclear == true && resetlevel == false && GlobalVariables.scene_destination != "freeplay")
        {
            SceneManager.LoadScene("levelselect");
            return;
        }

        //Loading the gameplay scene and retrying the level if we quit out/failed out and if we are retrying a level
        if (allclear == true && resetlevel == true)
        {

            // A retry reloads the gameplay scene that matches the controller in use; if neither
            // controller is set, no scene loads.
            if (gamec != null)
            {
                SceneManager.LoadScene("gameplay");
            }
            else if (gamec_switch != null)
            {
                SceneManager.LoadScene("gameplay_switch");
            }
        }
        else
        {
            // A freeplay quit without a retry also reaches this branch and goes home.
            if (GlobalVariables.scene_destination == "freeplay")
            {
                SceneManager.LoadScene("home");
            }
            else
            {
                // The "einefinal" track, reached with destination "einefinal" while
                // progression_trombone_champ is false, loads finallevel_fail instead of points.
                if (GlobalVariables.chosen_track == "einefinal" && GlobalVariables.localsave.progression_trombone_champ == false && GlobalVariables.scene_destination == "einefinal")
                {
                    SceneManager.LoadScene("finallevel_fail");
                    return;
                }
                SceneManager.LoadScene("points");
            }
        }
    }
    void hideEverything()
    {
        // The last step of both opening paths.
        doneanimating = true;
        spotobj.SetActive(false);
        wavyspritescripts[0].enabled = false;
        wavyspritescripts[1].enabled = false;

        curtainl.SetActive(false);
        curtainr.SetActive(false);
    }
    
}
