/*
 * Drives animated backgrounds and foregrounds by starting LeanTween tweens on GameObject fields
 * the class holds (bgplane, img1fade, fg1 through fg8). Each do...Effect method runs one fixed
 * tween sequence for the integer index it receives; doBGEffect takes a string instead, and a value
 * that matches no branch does nothing. tickbg and manualTick share the bgtick flag, so calls to
 * either one keep a single fade-out, fade-in alternation on img1fade. Update runs frame-by-frame
 * motion for two song names, and a backslash key toggle, only while gamecontroller exists and is
 * not paused.
 */
using Rewired;
using System;
using System.Xml.Serialization;
using UnityEngine;

public partial class BGController : MonoBehaviour
{
    /// <summary>
    /// Public arrays are serialized by Unity, so inspector values can replace these initial sizes.
    /// </summary>
    public GameObject[] bgobjects = new GameObject[10];



    public Sprite[] bgimages = new Sprite[30];

    /// <summary>
    /// Update compares this against exact song names; any other value skips the per-frame song
    /// motion.
    /// </summary>
    public string songname="";

    /// <summary>
    /// Duration in seconds of each img1fade alpha tween in tickbg and manualTick.
    /// </summary>
    float tickspeed = 0.2f;
    /// <summary>
    /// Gates tickbg only; manualTick ignores it.
    /// </summary>
    bool tickontempo = true;
    /// <summary>
    /// A value of 1 means the next tick fades img1fade out to 0; any other value means it fades
    /// back in to 1.
    /// </summary>
    int bgtick = 1;

    /// <summary>
    /// Update reads only element 0, as a rotation rate in degrees per second that starts at 0.
    /// </summary>
    float[] bg_vars = new float[3]; //general use for tracking rotation

    private void doEineEffect(int effectind)
    {
        if (effectind == 1)
        {
            // Cancelling first makes a repeat trigger restart the flash instead of running
            // alongside earlier alpha tweens on the same object.
            LeanTween.cancel(fg4);
            LeanTween.alpha(fg4, 0.75f, 0.2f).setEaseInOutQuart();
            // The 0.25 s delay starts the 3 s fade-out just after the 0.2 s fade-in reaches 0.75.
            LeanTween.alpha(fg4, 0f, 3f).setDelay(0.25f).setEaseInOutQuart();
        }
        else if (effectind == 2)
        {
            LeanTween.cancel(fg5);
            // The scale is reset to 4 on every trigger, so the 0.6 s shrink to 3.8 replays from
            // the same size.
            fg5.transform.localScale = new Vector3(4f, 4f, 1f);
            LeanTween.alpha(fg5, 1f, 0.1f).setEaseInOutQuart();
            LeanTween.alpha(fg5, 0f, 0.6f).setDelay(0.12f).setEaseInQuart();
            LeanTween.scale(fg5, new Vector3(3.8f, 3.8f, 1f), 0.6f).setEaseLinear();
        }
        else if (effectind == 3)
        {
            // Effects 3 and 4 animate the first child of fg6 or fg7, so each must have at least
            // one child.
            LeanTween.cancel(fg6.transform.GetChild(0).gameObject);
            LeanTween.alpha(fg6.transform.GetChild(0).gameObject, 1f, 0.1f).setEaseInOutQuart();
            LeanTween.alpha(fg6.transform.GetChild(0).gameObject, 0f, 1f).setDelay(0.12f).setEaseInQuart();
        }
        else if (effectind == 4)
        {
            LeanTween.cancel(fg7.transform.GetChild(0).gameObject);
            LeanTween.alpha(fg7.transform.GetChild(0).gameObject, 1f, 0.1f).setEaseInOutQuart();
            LeanTween.alpha(fg7.transform.GetChild(0).gameObject, 0f, 1f).setDelay(0.12f).setEaseInQuart();
        }
        else if (effectind == 5)
        {
            confettimaker.startConfetti();
        }
        else if (effectind == 6)
        {
            // These tweens are not cancelled first, and the two on fg3 ping-pong without end.
            LeanTween.alpha(fg2, 0.5f, 5f).setEaseInOutQuart();
            LeanTween.alpha(fg3, 0.65f, 3f).setEaseInOutQuart().setLoopPingPong();
            LeanTween.scale(fg3, new Vector3(1.45f, 1.45f, 3.33f), 3f).setEaseInOutQuart().setLoopPingPong();
        }
    }

    /// <summary>
    /// Separate ifs rather than else-ifs, but the strings are distinct, so at most one branch runs.
    /// </summary>
    private void doBGEffect(string effect)
    {
        if (effect == "spiral")
        {
            // Resetting scale and position first makes the ping-pong swing between x 0.7 and -0.7
            // and between y 0.4 and -0.4.
            bgplane.transform.localScale = new Vector3(1.019f, 1.019f, 1f);
            bgplane.transform.localPosition = new Vector3(0.7f, 0.4f, 10f);
            LeanTween.moveLocalX(bgplane, -0.7f, 4f).setLoopPingPong().setEaseInOutQuad();
            // Y starts half a leg (2 s of 4 s) after X, which puts the axes out of step so the
            // plane travels a loop instead of a straight diagonal.
            LeanTween.moveLocalY(bgplane, -0.4f, 4f).setDelay(2f).setLoopPingPong().setEaseInOutQuad();
        }
        if (effect == "bouncefast")
        {
            bgplane.transform.localScale = new Vector3(1.019f, 1.019f, 1f);
            bgplane.transform.localPosition = new Vector3(0.7f, 0.4f, 10f);
            LeanTween.moveLocalX(bgplane, -0.7f, 3f).setLoopPingPong().setEaseInOutQuart();
            // Here Y lags X by one third of a 3 s leg.
            LeanTween.moveLocalY(bgplane, -0.4f, 3f).setDelay(1f).setLoopPingPong().setEaseInOutQuart();
        }
        if (effect == "bounceslow")
        {
            // No reset here, so the plane ping-pongs between its current y and -0.11.
            LeanTween.moveLocalY(bgplane, -0.11f, 8f).setLoopPingPong().setEaseInOutQuad();
        }
        if (effect == "spiralslower")
        {
            bgplane.transform.localScale = new Vector3(1.019f, 1.019f, 1f);
            bgplane.transform.localPosition = new Vector3(0.7f, 0.4f, 10f);
            LeanTween.moveLocalX(bgplane, -0.7f, 16f).setLoopPingPong().setEaseInOutQuad();
            // An 8 s lag on 16 s legs keeps the same half-leg offset as the spiral effect.
            LeanTween.moveLocalY(bgplane, -0.4f, 16f).setDelay(8f).setLoopPingPong().setEaseInOutQuad();
        }
        if (effect == "spiralslowest")
        {
            bgplane.transform.localScale = new Vector3(1.019f, 1.019f, 1f);
            bgplane.transform.localPosition = new Vector3(0.7f, 0.4f, 10f);
            LeanTween.moveLocalX(bgplane, -0.7f, 16f).setLoopPingPong().setEaseInOutQuad();
            LeanTween.moveLocalY(bgplane, -0.4f, 16f).setDelay(8f).setLoopPingPong().setEaseInOutQuad();
        }


    }

    public void tickbg()
    {
        if (tickontempo)
        {
            // Example: with bgtick 1 the call fades to 0 and sets 2; the next call fades back to 1
            // and sets 1.
            if (bgtick == 1)
            {
                LeanTween.alpha(img1fade, 0f, tickspeed).setEaseInOutQuad();
                bgtick = 2;
            }
            else
            {
                LeanTween.alpha(img1fade, 1f, tickspeed).setEaseInOutQuad();
                bgtick = 1;
            }
        }
    }

    /// <summary>
    /// The same toggle as tickbg without the tickontempo check.
    /// </summary>
    void manualTick()
    {
        if (bgtick == 1)
        {
            LeanTween.alpha(img1fade, 0f, tickspeed).setEaseInOutQuad();
            bgtick = 2;
        }
        else
        {
            LeanTween.alpha(img1fade, 1f, tickspeed).setEaseInOutQuad();
            bgtick = 1;
        }
    }

    void doBallGameEffect(int effectind)
    {
        if (effectind == 1)
        {
            // The background jumps to 1.17 and settles in 0.1 s at 1.019, the resting scale that
            // doBGEffect also uses.
            bgplane.transform.localScale = new Vector3(1.17f, 1.17f, 1f);
            LeanTween.scale(bgplane, new Vector3(1.019f, 1.019f, 1f), 0.1f).setEaseOutQuint();

            LeanTween.cancel(fg1);
            LeanTween.cancel(fg2);
            fg1.transform.localScale = new Vector3(1f, 1f, 1f);
            LeanTween.alpha(fg1, 1f, 0.02f);
            // fg1 shrinks from 1 to 0.01 over 0.2 s, then fades over 0.1 s once the shrink ends.
            LeanTween.scale(fg1, new Vector3(0.01f, 0.01f, 0.01f), 0.2f).setEaseInQuint();
            LeanTween.alpha(fg1, 0f, 0.1f).setDelay(0.2f);

            // fg2 is reset to the centre, rises to y 4.5 in 0.3 s, then falls to -8 from 0.3 s to
            // 0.6 s, spinning and drifting sideways as it goes.
            fg2.transform.localPosition = new Vector3(0f, 0f, -0.21f);
            fg2.transform.localScale = new Vector3(0.05f, 0.05f, 1f);
            LeanTween.moveLocalY(fg2, 4.5f, 0.3f).setEaseOutQuad();
            // The integer overload of Random.Range excludes its maximum, so the spin is -720 to
            // 719 degrees and the x target is -3 to 2.
            LeanTween.rotateAroundLocal(fg2, new Vector3(0f, 0f, 1f), UnityEngine.Random.Range(-720, 720), 0.6f);
            LeanTween.moveLocalX(fg2, UnityEngine.Random.Range(-3, 3), 0.6f).setEaseOutQuad();
            LeanTween.moveLocalY(fg2, -8f, 0.3f).setDelay(0.3f).setEaseInQuad();
            LeanTween.scale(fg2, new Vector3(1f, 1f, 1f), 0.6f).setEaseInQuad();
        }
        else if (effectind == 2)
        {
            confettimaker.startConfetti();
        }
        else if (effectind == 3)
        {
            // Each call reveals the next child of fg3, indices 0 to 8, so fg3 needs at least nine
            // children; the tenth call clears them all and resets the index.
            if (bballphotoindex <= 8)
            {
                GameObject a = fg3.transform.GetChild(bballphotoindex).gameObject;
                float alphatarget = 1f;
                // Child 0 starts from a tinted colour at alpha 0 and only fades up to 0.625.
                if (bballphotoindex == 0)
                {
                    alphatarget = 0.625f;
                    SpriteRenderer sr = a.GetComponent<SpriteRenderer>();
                    sr.color = new Color(0.41f, 0.35f, 0.30f, 0f);
                }
                LeanTween.alpha(a, alphatarget, 0.5f).setEaseInOutQuint();
                bballphotoindex++;
            }
            else
            {
                if (bballphotoindex > 8)
                {
                    float b = 0f; 
                    // Fades are staggered by 0.1 s per child; for example the ninth child starts
                    // at 0.8 s and ends at 2.05 s.
                    foreach (Transform child in fg3.transform)
                    {
                        LeanTween.alpha(child.gameObject, 0f, 1.25f).setDelay(b).setEaseInOutQuint();
                        b = b + 0.1f;
                    }
                    bballphotoindex = 0;
                }
            }
        }
    }

    /// <summary>
    /// Effects 1 to 4 pull fg1 to fg4 down to y -4.5 and effects 5 to 8 push fg5 to fg8 up to 4.5,
    /// each in 0.15 s.
    /// </summary>
    void doMareMove(int effectind)
    {
        if (effectind == 1)
        {
            LeanTween.moveLocalY(fg1, -4.5f, 0.15f).setEaseInOutQuart();
        }
        else if (effectind == 2)
        {
            LeanTween.moveLocalY(fg2, -4.5f, 0.15f).setEaseInOutQuart();
        }
        else if (effectind == 3)
        {
            LeanTween.moveLocalY(fg3, -4.5f, 0.15f).setEaseInOutQuart();
        }
        else if (effectind == 4)
        {
            LeanTween.moveLocalY(fg4, -4.5f, 0.15f).setEaseInOutQuart();
        }
        else if (effectind == 5)
        {
            LeanTween.moveLocalY(fg5, 4.5f, 0.15f).setEaseInOutQuart();
        }
        else if (effectind == 6)
        {
            LeanTween.moveLocalY(fg6, 4.5f, 0.15f).setEaseInOutQuart();
        }
        else if (effectind == 7)
        {
            LeanTween.moveLocalY(fg7, 4.5f, 0.15f).setEaseInOutQuart();
        }
        else if (effectind == 8)
        {
            LeanTween.moveLocalY(fg8, 4.5f, 0.15f).setEaseInOutQuart();
        }

        else if (effectind == 9)
        {
            // Effect 9 sends all eight to y -8 or 8 and resets the lower group's rotation to 0 and
            // the upper group's to 180.
            LeanTween.moveLocalY(fg1, -8f, 0.15f).setEaseInOutQuart();
            LeanTween.moveLocalY(fg2, -8f, 0.15f).setEaseInOutQuart();
            LeanTween.moveLocalY(fg3, -8f, 0.15f).setEaseInOutQuart();
            LeanTween.moveLocalY(fg4, -8f, 0.15f).setEaseInOutQuart();
            LeanTween.moveLocalY(fg5, 8f, 0.15f).setEaseInOutQuart();
            LeanTween.moveLocalY(fg6, 8f, 0.15f).setEaseInOutQuart();
            LeanTween.moveLocalY(fg7, 8f, 0.15f).setEaseInOutQuart();
            LeanTween.moveLocalY(fg8, 8f, 0.15f).setEaseInOutQuart();
            LeanTween.rotateZ(fg1, 0f, 0.15f).setEaseInOutQuart();
            LeanTween.rotateZ(fg2, 0f, 0.15f).setEaseInOutQuart();
            LeanTween.rotateZ(fg3, 0f, 0.15f).setEaseInOutQuart();
            LeanTween.rotateZ(fg4, 0f, 0.15f).setEaseInOutQuart();
            LeanTween.rotateZ(fg5, 180f, 0.15f).setEaseInOutQuart();
            LeanTween.rotateZ(fg6, 180f, 0.15f).setEaseInOutQuart();
            LeanTween.rotateZ(fg7, 180f, 0.15f).setEaseInOutQuart();
            LeanTween.rotateZ(fg8, 180f, 0.15f).setEaseInOutQuart();
        }
        else if (effectind == 10)
        {
            // Effects 10 and 11 tilt both groups 10 degrees either way from their 0 or 180 base.
            LeanTween.rotateZ(fg1, 10f, 0.15f).setEaseInOutQuart();
            LeanTween.rotateZ(fg2, 10f, 0.15f).setEaseInOutQuart();
            LeanTween.rotateZ(fg3, 10f, 0.15f).setEaseInOutQuart();
            LeanTween.rotateZ(fg4, 10f, 0.15f).setEaseInOutQuart();
            LeanTween.rotateZ(fg5, 190f, 0.15f).setEaseInOutQuart();
            LeanTween.rotateZ(fg6, 190f, 0.15f).setEaseInOutQuart();
            LeanTween.rotateZ(fg7, 190f, 0.15f).setEaseInOutQuart();
            LeanTween.rotateZ(fg8, 190f, 0.15f).setEaseInOutQuart();
        }
        else if (effectind == 11)
        {
            LeanTween.rotateZ(fg1, -10f, 0.15f).setEaseInOutQuart();
            LeanTween.rotateZ(fg2, -10f, 0.15f).setEaseInOutQuart();
            LeanTween.rotateZ(fg3, -10f, 0.15f).setEaseInOutQuart();
            LeanTween.rotateZ(fg4, -10f, 0.15f).setEaseInOutQuart();
            LeanTween.rotateZ(fg5, 170f, 0.15f).setEaseInOutQuart();
            LeanTween.rotateZ(fg6, 170f, 0.15f).setEaseInOutQuart();
            LeanTween.rotateZ(fg7, 170f, 0.15f).setEaseInOutQuart();
            LeanTween.rotateZ(fg8, 170f, 0.15f).setEaseInOutQuart();
        }
        else if (effectind == 12)
        {
            // Effect 12 brings all eight back to their 4.5 offsets at once.
            LeanTween.moveLocalY(fg1, -4.5f, 0.15f).setEaseInOutQuart();
            LeanTween.moveLocalY(fg2, -4.5f, 0.15f).setEaseInOutQuart();
            LeanTween.moveLocalY(fg3, -4.5f, 0.15f).setEaseInOutQuart();
            LeanTween.moveLocalY(fg4, -4.5f, 0.15f).setEaseInOutQuart();
            LeanTween.moveLocalY(fg5, 4.5f, 0.15f).setEaseInOutQuart();
            LeanTween.moveLocalY(fg6, 4.5f, 0.15f).setEaseInOutQuart();
            LeanTween.moveLocalY(fg7, 4.5f, 0.15f).setEaseInOutQuart();
            LeanTween.moveLocalY(fg8, 4.5f, 0.15f).setEaseInOutQuart();
        }
        else if (effectind == 13)
        {
            confettimaker.startConfetti();
        }
    }

    void doTundraEffect(int effectind)
    {
        if (effectind == 1)
        {
            LeanTween.alpha(fg1, 0.5f, 2f);
            LeanTween.alpha(fg2, 0.5f, 2f);
            // Twelve-second ping-pong legs move fg1 and fg2 in opposite vertical directions.
            LeanTween.moveLocalY(fg1, -4f, 12f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.moveLocalY(fg2, 4f, 12f).setEaseInOutQuad().setLoopPingPong();
        }
        else if (effectind == 2)
        {
            LeanTween.alpha(fg3.gameObject.transform.GetChild(0).gameObject, 0.8f, 2f);
            LeanTween.alpha(fg3.gameObject.transform.GetChild(1).gameObject, 0.8f, 2f);
            // A clamp loop restarts from the starting x every 4 s, so fg3 scrolls toward -20 and
            // snaps back.
            LeanTween.moveLocalX(fg3, -20f, 4f).setEaseLinear().setLoopClamp();
        }
        else if (effectind == 3)
        {

            LeanTween.alpha(fg4.gameObject.transform.GetChild(0).gameObject, 0.5f, 1f);
            LeanTween.alpha(fg4.gameObject.transform.GetChild(1).gameObject, 0.5f, 1f);
            // Each child of fg4 ping-pongs on X and Y, with Y starting 2.5 s (half a 5 s leg)
            // later.
            LeanTween.moveLocalX(fg4.gameObject.transform.GetChild(0).gameObject, 0f, 5f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.moveLocalY(fg4.gameObject.transform.GetChild(0).gameObject, 1.5f, 5f).setDelay(2.5f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.moveLocalX(fg4.gameObject.transform.GetChild(1).gameObject, -1.25f, 5f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.moveLocalY(fg4.gameObject.transform.GetChild(1).gameObject, -1.1f, 5f).setDelay(2.5f).setEaseInOutQuad().setLoopPingPong();
        }
        else if (effectind == 4)
        {
            // Only x is replaced, so fg5 keeps its y and z while it slides from -18 to 18 in 2 s.
            Vector3 fgpos = fg5.transform.localPosition;
            fgpos.x = -18f;
            fg5.transform.localPosition = fgpos;
            LeanTween.moveLocalX(fg5.gameObject, 18f, 2f).setEaseOutQuint();
        }
        else if (effectind == 5)
        {
            // fg6 is activated before tweening and drifts linearly to (9, 6, -0.15) while turning
            // to -45 degrees over 11 s.
            fg6.SetActive(true);
            LeanTween.rotateZ(fg6, -45f, 11f).setEaseInOutQuad();
            LeanTween.moveLocal(fg6, new Vector3(9f, 6f, -0.15f), 11f).setEaseLinear();
        }
    }

    void doGladiatorEffect(int effectind)
    {
        if (effectind == 1)
        {
            // Clamp loops repeat each turn: bgplane turns 360 degrees every 30 s and fg1 turns
            // -180 every 4 s.
            LeanTween.rotateAroundLocal(bgplane, new Vector3(0f, 0f, 360f), 360f, 30f).setLoopClamp();
            LeanTween.rotateAroundLocal(fg1, new Vector3(0f, 0f, -180f), -180f, 4f).setLoopClamp();
            LeanTween.moveLocalY(fg2, -2.85f, 0.35f).setLoopPingPong().setEaseInOutQuart();
        }
        else if (effectind == 2)
        {
            // The 20 s slide ends, but the 0.15 s ping-pong hop on Y keeps running.
            LeanTween.moveLocalX(fg3, -11f, 20f).setEaseLinear();
            LeanTween.moveLocalY(fg3, 1.95f, 0.15f).setEaseOutQuart().setLoopPingPong();
        }
        else if (effectind == 3)
        {
            LeanTween.moveLocalX(fg4, 14f, 25f).setEaseLinear();
            LeanTween.rotateZ(fg4, -4f, 0.5f).setEaseInOutQuart().setLoopPingPong();
            LeanTween.moveLocalY(fg4, -0.95f, 0.25f).setEaseOutQuart().setLoopPingPong();
        }
        else if (effectind == 4)
        {
            confettimaker.startConfetti();
        }
    }

    void doAnthemEffect(int effectind)
    {
        if (effectind == 1)
        {
            LeanTween.cancel(fg1);
            // The scale is reset before each flash, so fg1 grows from 1.75 to 2.2 over 1.5 s while
            // fading out after 0.065 s.
            fg1.transform.localScale = new Vector3(1.75f, 1.75f, 1f);
            LeanTween.alpha(fg1, 1f, 0.05f);
            LeanTween.alpha(fg1, 0f, 1f).setDelay(0.065f);
            LeanTween.scale(fg1, new Vector3(2.2f, 2.2f, 1f), 1.5f).setEaseOutQuint();
        }
        else if (effectind == 2)
        {
            fg2.SetActive(true);
            // fg2 needs at least seven children; each fades to 0.3 over 3 s.
            for (int i = 0; i < 7; i++)
            {
                LeanTween.alpha(fg2.transform.GetChild(i).gameObject, 0.3f, 3f);
            }
        }
        else if (effectind == 3)
        {
            confettimaker.startConfetti();
        }
        else if (effectind == 4)
        {
            LeanTween.alpha(fg3, 1f, 4f);
        }
        else if (effectind == 5)
        {
            // fg4 is made nearly zero-sized before it is activated, so it grows to 1.65 over 8 s
            // from almost nothing.
            fg4.transform.localScale = new Vector3(0.0001f, 0.0001f, 1f);
            fg4.SetActive(true);
            LeanTween.scale(fg4, new Vector3(1.65f, 1.65f, 1f), 8f).setEaseInOutQuart();
        }
    }

    void doSprachEffect(int effectind)
    {
        if (effectind == 1)
        {
            LeanTween.alpha(fg1, 0.85f, 0.4f).setEaseInOutQuart();
        }
        else if (effectind == 2)
        {
            LeanTween.alpha(fg2, 0.85f, 0.4f).setEaseInOutQuart();
        }
        else if (effectind == 3)
        {
            LeanTween.alpha(fg3, 0.75f, 0.4f).setEaseInOutQuart();
        }
        else if (effectind == 4)
        {
            // fg4 starts as a thin strip 0.05 high and stretches to 2 over 10 s while fading to
            // 0.75.
            fg4.transform.localScale = new Vector3(2f, 0.05f, 1f);
            LeanTween.scaleY(fg4, 2f, 10f).setEaseInOutQuad();
            LeanTween.alpha(fg4, 0.75f, 10f);
        }
        else if (effectind == 5)
        {
            // Effect 5 fades out the four objects from effects 1 to 4 together.
            LeanTween.alpha(fg1, 0f, 0.75f).setEaseInQuad();
            LeanTween.alpha(fg2, 0f, 0.75f).setEaseInQuad();
            LeanTween.alpha(fg3, 0f, 0.75f).setEaseInQuad();
            LeanTween.alpha(fg4, 0f, 0.75f).setEaseInQuad();
        }
    }

    void doEntertainerEffect(int effectind)
    {
        if (effectind == 1)
        {
            // fg2 snaps to y -5.23 in 0.05 s, then climbs to 5.2 over 20 s from the moment the
            // snap ends.
            LeanTween.moveLocalY(fg2, -5.23f, 0.05f);
            LeanTween.moveLocalY(fg2, 5.2f, 20f).setDelay(0.05f).setEaseInOutQuart();
            LeanTween.alpha(fg2, 0.65f, 1f).setDelay(0.05f);
        }
        else if (effectind == 2)
        {
            LeanTween.alpha(fg2, 0f, 2f).setEaseInOutQuart();
        }
        else if (effectind == 3)
        {
            LeanTween.alpha(fg1, 1f, 4f).setEaseInOutQuart();
        }
        else if (effectind == 4)
        {
            confettimaker.startConfetti();
        }
    }

    void doOCanadaEffect(int effectind)
    {
        if (effectind == 1)
        {
            LeanTween.alpha(fg3, 1f, 1f).setEaseInOutQuart();
        }
        else if (effectind == 2)
        {
            LeanTween.alpha(fg4, 1f, 1f).setEaseInOutQuart();
        }
        else if (effectind == 3)
        {
            LeanTween.alpha(fg5, 1f, 1f).setEaseInOutQuart();
        }
        else if (effectind == 4)
        {
            confettimaker.startConfetti();
        }
    }

    GameObject[] allconfs = new GameObject[100];
    ConfettiController[] allconfcs = new ConfettiController[100];

    private void Update()
    {
        if (gamecontroller != null)
        {
            if (!gamecontroller.paused)
            {
                // The bool tests on bgplane and fg1 use Unity's object check, so destroyed or
                // unassigned objects skip the branch.
                if (songname == "williamtell" && !GlobalVariables.localsettings.acc_disablesongbgs && bgplane && fg1)
                {
                    // bgplane moves left by wtspeed units per second, with y pinned at 0 and z at
                    // 11.
                    bgplane.transform.localPosition = new Vector3(bgplane.transform.localPosition.x + (-wtspeed * Time.deltaTime), 0f, 11f);
                    // Past x -12.64 the plane jumps back to 0, so the scroll repeats.
                    if (bgplane.transform.localPosition.x < -12.64)
                    {
                        bgplane.transform.localPosition = new Vector3(0f, 0f, 11f);
                    }
                    // fg1 spins at seven times wtspeed, in degrees per second.
                    fg1.transform.localEulerAngles = new Vector3(0f, 0f, fg1.transform.localEulerAngles.z + (wtspeed * 7 * Time.deltaTime));

                    // wtspeed grows by 0.1 per second, so after 10 s it is 1.0 higher; scrolling
                    // and spinning both speed up.
                    wtspeed = wtspeed + 0.1f * Time.deltaTime;
                }
                else if (songname=="flightofthebumblebee" && fg1)
                {
                    // Only fg1 is checked, but fg2 and fg3 are also read here; they turn at 1.5
                    // and 3 times fg1's rate.
                    fg1.transform.localEulerAngles = new Vector3(0f, 0f, fg1.transform.localEulerAngles.z + (bg_vars[0] * Time.deltaTime));
                    fg2.transform.localEulerAngles = new Vector3(0f, 0f, fg2.transform.localEulerAngles.z + (bg_vars[0] * Time.deltaTime * 1.5f));
                    fg3.transform.localEulerAngles = new Vector3(0f, 0f, fg3.transform.localEulerAngles.z + (bg_vars[0] * Time.deltaTime * 3f));


                    // Example: after 60 s the rate is 10.2 degrees per second, so fg3 turns at
                    // 30.6.
                    bg_vars[0] = bg_vars[0] + 0.17f * Time.deltaTime;
                }
                // The pause check above also blocks this toggle.
                if (fullyloaded)
                {
                    if (!testing_animations)
                    {
                        // toggle freeplay test
                        if (Input.GetKeyDown(KeyCode.Backslash))
                        {
                            toggleFreeplayBG();
                        }

                    }

                }
            }
        }
    }

}
