/*
 * Drives cue-based background animation: each effect method takes a cue number and checks it
 * against a chain of independent if blocks, and the block that matches starts LeanTween tweens on
 * the shared fg1 to fg8 objects or their children. The methods keep no state of their own. The
 * objects' current transforms and sprite colours are the only state, so a later cue builds on
 * whatever earlier cues left running. For example, LaMars cue 3 fades out the object that cue 2
 * set drifting forever, then stops it once it is invisible. Many branches cancel an object's
 * tweens and reset its transform first, so a cue fired again restarts from a known pose.
 */
using UnityEngine.UI;
using UnityEngine;

public partial class BGController : MonoBehaviour
{
    /// <summary>
    /// Unlike the other methods, takes no cue number. Each call re-flashes fg8 and the first child
    /// of fg6, then makes fg6's second child flash, fade and stretch while it jitters.
    /// </summary>
    void cmdrTokyoBurst()
    {
        //burst
        fg8.transform.localEulerAngles = new Vector3(0,0,0);
        // The colour is forced to opaque white first because LeanTween.alpha tweens from the
        // current alpha, so fg8 always fades from 1 to 0 over 2 s.
        fg8.transform.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
        LeanTween.alpha(fg8,0,2f);
        
        //cmdr VAs
        LeanTween.cancel(fg6.transform.GetChild(0).gameObject);
        // The cancel just above stops any fade an earlier burst left on this child, so this reset
        // to opaque is not overwritten straight away.
        fg6.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
        LeanTween.alpha(fg6.transform.GetChild(0).gameObject, 0f, 2f);

        LeanTween.alpha(fg6.transform.GetChild(1).gameObject, 1f, 0.05f);
        // The 0.1 s delay is longer than the 0.05 s flash above, so the 4 s fade to 0 takes over
        // only after the child has reached full alpha.
        LeanTween.alpha(fg6.transform.GetChild(1).gameObject, 0f, 4f).setEaseInOutQuad().setDelay(0.1f);
        LeanTween.scaleY(fg6.transform.GetChild(1).gameObject, 1f, 4f).setEaseInOutQuad();
        // Ping-pongs between the current angle and 95 degrees every 0.03 s with no end. Nothing in
        // this method cancels it.
        LeanTween.rotateZ(fg6.transform.GetChild(1).gameObject, 95f, 0.03f).setLoopPingPong();
    }
    /// <summary>
    /// Only one block matches per call. Cue values without a block, such as 6 and 7, do nothing.
    /// </summary>
    void doLaMarsEffect(int i)
    {
        if (i == 1) //celestial body
        {
            LeanTween.alpha(fg3, 1f, 1f);
            // setLoopClamp restarts the 360 degree turn from its start angle every 20 s, which
            // gives a continuous linear spin.
            LeanTween.rotateAroundLocal(fg3, new Vector3(0f, 0f, 1f), 360, 20f).setEaseLinear().setLoopClamp();
        }
        if (i == 2) //stripes
        {
            LeanTween.alpha(fg4, 0.85f, 5f);
            // Moves between the current local position and (-1, 0.13, -0.15) at 20 s per leg, and
            // keeps doing so until fg4's tweens are cancelled.
            LeanTween.moveLocal(fg4, new Vector3(-1, 0.13f, -0.15f), 20f).setEaseInOutQuad().setLoopPingPong();
        }
        if (i == 3) //stripes fade
        {
            // When this 5 s fade reaches 0, stoplibertyanim cancels every tween on fg4, including
            // the endless drift from cue 2. fg4 therefore stops moving only once it can no longer
            // be seen.
            LeanTween.alpha(fg4, 0f, 5f).setOnComplete(stoplibertyanim);
        }
        if (i == 4) //stars fade-in
        {
            LeanTween.alpha(fg5, 0.5f, 5f);
        }
        if (i == 5) //cmdr fade in, rotate, scale
        {
            LeanTween.alpha(fg5, 0.85f, 2f);

            // The scale is set almost to zero before activation, so no full-size frame is ever
            // shown. LeanTween.scale then grows fg6 from this value to 1 over 5 s.
            fg6.transform.localScale = new Vector3(0.0001f,0.0001f,1f);
            fg6.gameObject.SetActive(true);
            LeanTween.scale(fg6,new Vector3(1, 1, 1), 5f).setEaseOutQuart();
            // 360 + 360 * 2 = 1080 degrees, three full turns in 5 s. It uses the same ease-out as
            // the scale, so the spin and the growth settle together.
            LeanTween.rotateAroundLocal(fg6, new Vector3(0f, 0f, 1), 360 + (360 * 2), 5f).setEaseOutQuart();
        }

        if (i == 8)
        {
            confettimaker.startConfetti();
        }

    }

    /// <summary>
    /// Completion callback of the cue 3 fade. Cancelling all fg4 tweens here is what ends the
    /// looping move started by cue 2.
    /// </summary>
    void stoplibertyanim()
    {
        LeanTween.cancel(fg4);
    }
    void doSilentNightEffect(int i)
    {
        if (i == 1)
        {
            // A single 30 s linear glide with no loop, so fg4 stays where it ends up.
            LeanTween.moveLocal(fg4,new Vector3(21.67f,10.19f,-0.15f),30f).setEaseLinear();
        }
        if (i == 3) //whiteout
        {
            // Cancelling first lets a whiteout fired while the previous one is still fading
            // restart at its peak instead of competing with the old tween.
            LeanTween.cancel(fg7);
            LeanTween.alpha(fg7,0.65f,0.1f).setEaseOutQuart();
            // The 0.11 s delay just exceeds the 0.1 s rise, so the fade-out begins after fg7 peaks
            // at 0.65.
            LeanTween.alpha(fg7,0f,2f).setEaseInQuart().setDelay(0.11f);

            // A staggered wave over fg5's first six children. Child i2 rises from i2*0.07 s and
            // falls from i2*0.07+0.76 s. For example, child 2 rises from 0.14 s to 0.89 s and
            // starts falling at 0.90 s. fg5 needs at least six children or GetChild throws.
            for (int i2 = 0; i2 < 6; i2++)
            {
                LeanTween.alpha(fg5.transform.GetChild(i2).gameObject,0.75f,0.75f).setEaseInOutQuint().setDelay(i2 * 0.07f);
                LeanTween.alpha(fg5.transform.GetChild(i2).gameObject,0f,0.75f).setEaseInOutQuint().setDelay(i2 * 0.07f + 0.76f);
            }
            // Same wave on fg6's first four children, with a 0.11 s stagger and 0.85 s legs; child
            // 3 starts at 0.33 s and falls from 1.19 s.
            for(int i2 = 0; i2 < 4; i2++)
            {
                LeanTween.alpha(fg6.transform.GetChild(i2).gameObject,0.5f,0.85f).setEaseInOutQuint().setDelay(i2 * 0.11f);
                LeanTween.alpha(fg6.transform.GetChild(i2).gameObject,0f,0.85f).setEaseInOutQuint().setDelay(i2 * 0.11f + 0.86f);
            }


        }

        if (i == 5)//chant
        {
            // Unity's object truth test is false when gamecontroller is unassigned or destroyed,
            // so the visual part of the chant still runs without it.
            if(gamecontroller)
            {
                gamecontroller.goBeatless();
            }

            // 60/258 is about 0.233 s per leg. fg1 bobs down to y = -3.05 and squashes to 0.92
            // height in step, and both loops run without end.
            LeanTween.moveLocalY(fg1,-3.05f,60f/258f).setLoopPingPong().setEaseInQuad();
            LeanTween.scaleY(fg1, 0.92f, 60f/258f).setLoopPingPong().setEaseInQuad();
            LeanTween.alpha(fg2.transform.GetChild(0).gameObject,0.55f,1f);
            LeanTween.alpha(fg2.transform.GetChild(1).gameObject,0.55f,1f);


            LeanTween.alpha(fg3,0.35f,1f);
            // One turn every 1.25 s, far quicker than the 20 s spin the LaMars cue 1 gives fg3.
            LeanTween.rotateAroundLocal(fg3, new Vector3(0f, 0f, 1f), 360f, 1.25f).setLoopClamp().setEaseLinear();
            // Each child flickers in an endless ping-pong. The 0.3 s stagger starts the sixth
            // child 1.5 s after the first.
            for (int i2 = 0; i2 < 6; i2++)
            {
                LeanTween.alpha(fg5.transform.GetChild(i2).gameObject, 0.75f, 0.25f).setEaseInOutQuint().setLoopPingPong().setDelay(i2 * 0.3f);
            }
            for(int i2 = 0; i2 < 4; i2++)
            {
                LeanTween.alpha(fg6.transform.GetChild(i2).gameObject, 0.5f, 0.4f).setEaseInOutQuint().setLoopPingPong().setDelay(i2 * 0.2f);
            }

            // Cancelling stops any cue 3 whiteout still fading on fg7 before the looping pulse at
            // the same 0.233 s leg takes over.
            LeanTween.cancel(fg7);
            LeanTween.alpha(fg7, 0.8f, 60f/258f).setEaseOutQuart().setLoopPingPong();
        }

        if (i == 7) //finale
        {
            // Both children pulse toward 0.8 scale with 2 s legs. The second child starts 1 s
            // later, half a leg, so their pulses overlap out of step.
            LeanTween.scale(fg8.transform.GetChild(0).gameObject,new Vector3(0.8f,0.8f,1),2f).setLoopPingPong().setEaseInOutQuart();
            LeanTween.scale(fg8.transform.GetChild(1).gameObject,new Vector3(0.8f,0.8f,1),2f).setDelay(1f).setLoopPingPong().setEaseInOutQuart();
            // fg8 climbs 10 units in 15 s while turning once every 13 s.
            LeanTween.moveLocalY(fg8,10f,15f).setEaseLinear();
            LeanTween.rotateAroundLocal(fg8, new Vector3(0f, 0f, 1f), 360f, 13f).setLoopClamp().setEaseLinear();
        }

        if (i == 8)
        {
            confettimaker.startConfetti();
        }

    }
    void doJingleBellsEffect(int i)
    {
        if (i == 1)
        {
            // The two children start off-screen at y = 7.5 and -7.5 and slide in to 1.15 and
            // -1.15, mirroring each other.
            fg1.transform.GetChild(0).localPosition = new Vector3(-1,7.5f,0f);
            fg1.transform.GetChild(1).localPosition = new Vector3(0,-7.5f,0f);

            fg1.transform.GetChild(0).gameObject.SetActive(true);
            fg1.transform.GetChild(1).gameObject.SetActive(true);

            LeanTween.moveLocalY(fg1.transform.GetChild(0).gameObject, 1.15f, 4f).setEaseOutQuart();
            LeanTween.moveLocalY(fg1.transform.GetChild(1).gameObject, -1.15f, 4f).setEaseOutQuart();

            LeanTween.scale(fg1.transform.GetChild(0).gameObject, new Vector3(0.94f,0.94f,1f), 2f).setEaseInOutQuad().setLoopPingPong();
            // The 2 s delay equals one leg of the 2 s ping-pong, which puts the two children's
            // pulses in opposite phase.
            LeanTween.scale(fg1.transform.GetChild(1).gameObject, new Vector3(0.94f,0.94f,1f), 2f).setEaseInOutQuad().setLoopPingPong().setDelay(2f);
        }
        if (i == 2)
        {
            for (int i2 = 0; i2 < 4; i2++)
            {

                fg2.transform.GetChild(i2).gameObject.SetActive(true);
                // Each child falls to y = -7 over 10 s and, with setLoopClamp, snaps back to its
                // start and falls again. Delays of 0, 2, 4 and 6 s keep them spread out.
                LeanTween.moveLocalY(fg2.transform.GetChild(i2).gameObject, -7, 10f).setLoopClamp().setDelay(i2 * 2);
                // The x targets -3 + 3 * i2 give -3, 0, 3 and 6 for children 0 to 3, each swaying
                // there and back every 3 s.
                LeanTween.moveLocalX(fg2.transform.GetChild(i2).gameObject, -3 + (i2 * 3), 3f).setEaseInOutQuart().setLoopPingPong().setDelay(i2);
                LeanTween.rotateAroundLocal(fg2.transform.GetChild(i2).gameObject, new Vector3(0, 0, 1f), 360, 5f).setEaseLinear().setLoopClamp();

            }
        }
        if (i == 4) //big howls
        {
            for (int i2 = 0; i2 < 3; i2++)
            {
                // The rise to -0.5 ends at i2 + 2 s, and the drop to -10 starts at i2 + 2.05 s, so
                // the two moves never overlap. Child 2 drops from 4.05 s.
                LeanTween.moveLocalY(fg5.transform.GetChild(i2).gameObject, -0.5f, 2f).setEaseOutQuart().setDelay(i2);
                LeanTween.moveLocalY(fg5.transform.GetChild(i2).gameObject, -10f, 2f).setEaseInQuart().setDelay(i2 + 2.05f);
            }
        }
        if(i==5 ||i == 6) //biggies!
        {
            // i - 5 maps cue 5 to fg3's child 0 and cue 6 to child 1. The cancel lets a repeat
            // flash restart at full alpha.
            LeanTween.cancel(fg3.transform.GetChild(i-5).gameObject);
            LeanTween.alpha(fg3.transform.GetChild(i-5).gameObject,1f,0.1f);
            LeanTween.alpha(fg3.transform.GetChild(i-5).gameObject,0f,0.8f).setEaseInQuart().setDelay(0.11f);
        }

        if (i == 7) //Jewels!
        {
            LeanTween.cancel(fg6);
            fg6.transform.localEulerAngles = new Vector3(0,0,0);
            // The integer overload of Random.Range excludes its maximum, so x is a whole number
            // from -6 to 1.
            fg6.transform.localPosition = new Vector3(UnityEngine.Random.Range(-6,2),-9,-0.3f);
            // The random turn of up to 300 degrees either way lasts 1.3 s, which covers both 0.5 s
            // legs of the hop below.
            LeanTween.rotateAround(fg6, new Vector3(0,0,1f), UnityEngine.Random.Range(-300,300), 1.3f);


            LeanTween.moveLocalY(fg6, 2.65f, 0.5f).setEaseOutQuad();
            // The 0.51 s delay follows the 0.5 s rise, so fg6 falls back to -9 only after peaking
            // at 2.65.
            LeanTween.moveLocalY(fg6, -9f, 0.5f).setEaseInQuad().setDelay(0.51f);
        }

        if (i == 8)
        {
            confettimaker.startConfetti();
        }

    }

    void doSakuraEffect(int i)
    {
        if (i == 1 || i == 2) //whiteout
        {
            // i - 1 selects fg5's child 0 for cue 1 and child 1 for cue 2.
            LeanTween.cancel(fg5.transform.GetChild(i-1).gameObject);
            LeanTween.alpha(fg5.transform.GetChild(i-1).gameObject, 0.9f, 0.05f);
            LeanTween.alpha(fg5.transform.GetChild(i-1).gameObject, 0f, 1f).setDelay(0.06f);
        }
        if (i == 3)//sakuras walking
        {
            // The reset after cancel starts every walk from the same corner. Alpha rises over 1 s
            // and begins fading at 5.5 s, so the 1 s fade ends just as the 6.5 s move does.
            LeanTween.cancel(fg1);
            fg1.transform.localPosition = new Vector3(-1.22f,5.15f,-0.1f);
            LeanTween.moveLocal(fg1,new Vector3(1.22f,-5.25f,-0.1f),6.5f).setEaseInOutQuad();
            LeanTween.alpha(fg1,1f,1f);
            LeanTween.alpha(fg1,0,1f).setDelay(5.5f);
        }
        if (i == 4)//sakuras walking
        {
            // Mirrors cue 3 in the opposite direction. Here the fade-out lasts 3 s, so fg2 is
            // still partly visible until 8.5 s, after its move has stopped.
            LeanTween.cancel(fg2);
            fg2.transform.localPosition = new Vector3(1.22f,-5.25f,-0.11f);
            LeanTween.moveLocal(fg2,new Vector3(-1.22f,5.15f,-0.11f),6.5f).setEaseInOutQuad();
            LeanTween.alpha(fg2,1f,1f);
            LeanTween.alpha(fg2,0,3f).setDelay(5.5f);
        }

        if (i == 5) 
        {
            LeanTween.cancel(fg3);
            LeanTween.alpha(fg3,0.75f,2f);
            // Hides the two whiteout children at once by writing alpha 0 directly instead of
            // tweening it.
            fg5.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
            fg5.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
        }
        if (i == 6) //full
        {
            LeanTween.cancel(fg6);
            LeanTween.alpha(fg6, 0.75f, 2f);
        }

        if (i == 8)
        {
            confettimaker.startConfetti();
        }

    }
    void doChopstickEffect(int i)
    {
        if (i == 1 || i == 2) //whiteout
        {
            // Same child mapping and cancel-then-flash as the Sakura whiteout, applied to fg3 with
            // a 0.75 peak.
            LeanTween.cancel(fg3.transform.GetChild(i-1).gameObject);
            LeanTween.alpha(fg3.transform.GetChild(i-1).gameObject, 0.75f, 0.1f);
            LeanTween.alpha(fg3.transform.GetChild(i-1).gameObject, 0f, 0.7f).setDelay(0.11f);
        }
        if (i == 3) //sticks trapped
        {
            for (int i2 = 0; i2 < 4; i2++)
            {
                // Only the first four children of fg4 are faded up, to 0.14, while fg4 itself
                // carries the motion below.
                LeanTween.alpha(fg4.transform.GetChild(i2).gameObject, 0.14f, 3f);
            }

            LeanTween.moveLocalX(fg4,-2f, 5f).setEaseInOutQuad().setLoopPingPong();
            // setLoopClamp snaps fg4 back to its start y every 16 s, while the x sway keeps
            // ping-ponging independently.
            LeanTween.moveLocalY(fg4,10.58f,16f).setEaseLinear().setLoopClamp();
        }
        if (i == 4) //chopsticks critter
        {
            LeanTween.cancel(fg5);
            LeanTween.alpha(fg5, 0.75f, 1.5f);
            // A full turn every 5 s that keeps running. Cue 5 below only fades fg5 out and leaves
            // this spin going.
            LeanTween.rotateAroundLocal(fg5,new Vector3(0,0,1f),360, 5f).setEaseLinear().setLoopClamp();
        }
        if (i == 5)
        {
            LeanTween.alpha(fg5, 0f, 1.5f);
        }

        if (i == 8)
        {
            confettimaker.startConfetti();
        }
    }

    void doKillbotsEffect(int i)
    {
        if (i == 1)//zoom in
        {
            LeanTween.scale(fg2, new Vector3(1.2f,1.2f,1f),20f).setEaseInOutQuint();
            LeanTween.moveLocal(fg2.transform.GetChild(0).gameObject,new Vector3(5,5,0f),20f).setEaseInOutQuart();
        }
        if (i == 2)
        {
            // Cancelling stops cue 1's 20 s zoom on fg2 if it is still running, so the new 14 s
            // move and shrink to 0.85 start from wherever fg2 is now.
            LeanTween.cancel(fg2);
            LeanTween.moveLocalX(fg2,9.75f,14f).setEaseInOutQuad();
            LeanTween.moveLocalY(fg2,-8.5f,14f).setEaseInOutQuint();
            LeanTween.scale(fg2, new Vector3(0.85f,0.85f,1f), 14f).setEaseInOutQuint();
        }
        if (i == 3)
        {
            // EmissionModule is a struct that writes through to its particle system, so setting
            // rateOverTime on the captured copy changes the live emitter. The rate climbs linearly
            // from 0 to 25 over 10 s, for example 10 at 4 s.
            ParticleSystem.EmissionModule em = fg4.GetComponent<ParticleSystem>().emission;
            LeanTween.value(0f,25f,10f).setEaseLinear().setOnUpdate( (float val) => {em.rateOverTime = val; });
        }
        if (i == 4)
        {
            for (int i2 = 0; i2 < 5; i2++)
            {
                LeanTween.rotateX(fg5.transform.GetChild(i2).gameObject, -13f, 0.4f).setLoopPingPong();
                LeanTween.rotateZ(fg5.transform.GetChild(i2).gameObject, 4f, 3f).setDelay(i2 * 0.5f).setLoopPingPong();

                // The y target 3.5 - 1.5 * i2 gives 3.5, 2, 0.5, -1 and -2.5 for children 0 to 4,
                // each reached between i2 and i2 + 4 s.
                LeanTween.moveLocalY(fg5.transform.GetChild(i2).gameObject, 3.5f - (i2 * 1.5f), 4f).setDelay(i2).setEaseInOutQuart();
                // The target is read when the tween is created: one unit left of the child's x at
                // that moment, then back, for as long as the loop runs.
                LeanTween.moveLocalX(fg5.transform.GetChild(i2).gameObject, fg5.transform.GetChild(i2).localPosition.x - 1, 4f).setDelay(i2 * 0.5f).setLoopPingPong().setEaseInOutQuart();
                // Starts at i2 + 4.1 s, just after the first y move ends. The child then bobs
                // toward a point 0.5 higher, and each later child's period is 0.1 s longer.
                LeanTween.moveLocalY(fg5.transform.GetChild(i2).gameObject, 4f - (i2 * 1.5f), 4f + (i2 * 0.1f)).setDelay(i2 + 4.1f).setEaseInOutQuart().setLoopPingPong();
            }

            
        }
        if (i == 5)
        {
            LeanTween.moveLocal(fg3.transform.GetChild(0).gameObject,new Vector3(5,5,0f),16f).setEaseInOutQuart();
            LeanTween.moveLocal(fg3,new Vector3(-1,0,-0.15f),11f).setEaseInOutQuart();
            LeanTween.scale(fg3,new Vector3(1.75f,1.75f,1f),20f).setEaseInOutQuart();
        }

        if (i == 6) // Jewels!
        {
            LeanTween.moveLocalY(fg6,2,5f).setEaseInOutQuad();
            LeanTween.moveLocalX(fg6,-5,6f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.rotateZ(fg6,-1,0.2f).setEaseInOutQuad().setLoopPingPong();
        }
        if (i == 7)
        {
            // Ends cue 4: every loop on each child is cancelled, then the child moves to its
            // parent's origin, tilts to 25 degrees and shrinks almost to nothing, each starting
            // 0.6 s after the previous one.
            for(int i2 = 0; i2 < 5; i2++)
            {
                LeanTween.cancel(fg5.transform.GetChild(i2).gameObject);
                LeanTween.moveLocal(fg5.transform.GetChild(i2).gameObject, new Vector3(0,0,0),4f).setEaseInOutQuart().setDelay(i2 * 0.6f);
                LeanTween.rotateZ(fg5.transform.GetChild(i2).gameObject,25f,4f).setEaseInOutQuart().setDelay(i2 * 0.6f);
                LeanTween.scale(fg5.transform.GetChild(i2).gameObject,new Vector3(0.00001f,0.00001f,0),4f).setEaseInOutQuint().setDelay(i2 * 0.6f);
            }
        }

        if (i == 8)
        {
            confettimaker.startConfetti();
        }

    }

    void doAreUReadyEffect(int i)
    {
        if (i == 1)
        {
            LeanTween.moveLocalY(fg1, -5.15f,10f).setEaseInOutQuad();
        }
        if (i == 2)
        {
            LeanTween.cancel(fg2);
            // Cancel, then reset below the view, so each cue 2 launches fg2 from y = -12 up to 10
            // in 1 s.
            fg2.transform.localPosition = new Vector3(0,-12,-0.25f);
            LeanTween.moveLocalY(fg2,10,1f).setEaseOutQuad();
        }
        if(i == 3)
        {
            LeanTween.cancel(fg3);
            // Position, angle and scale are all reset before tweening because LeanTween starts
            // from the current values. Each flash therefore grows from scale 1 to 5 in 0.3 s at a
            // new random spot.
            fg3.transform.localPosition = new Vector3(UnityEngine.Random.Range(-5f,5f),UnityEngine.Random.Range(-3f,3f),-0.05f);
            fg3.transform.localEulerAngles = new Vector3(0,0,UnityEngine.Random.Range(0f,365f));
            fg3.transform.localScale = new Vector3(1,1,1);
            LeanTween.alpha(fg3,0.6f,0.1f);
            LeanTween.alpha(fg3,0f,0.2f).setDelay(0.11f);
            LeanTween.scale(fg3,new Vector3(5,5,1),0.3f).setEaseOutQuad();
            LeanTween.rotateZ(fg3,UnityEngine.Random.Range(-180f,180f),0.3f).setEaseOutQuad();
        }
        if (i == 4) //blink
        {
            // Both children are cancelled and reset to scale 1, so a repeated blink does not stack
            // on pulses still running from the last one.
            LeanTween.cancel(fg4.transform.GetChild(0).gameObject);
            LeanTween.cancel(fg4.transform.GetChild(1).gameObject);
            fg4.transform.GetChild(0).localScale = new Vector3(1,1,1);
            fg4.transform.GetChild(1).localScale = new Vector3(1,1,1);
            LeanTween.alpha(fg4.transform.GetChild(0).gameObject, 1f,0.5f);
            LeanTween.alpha(fg4.transform.GetChild(1).gameObject, 1f,0.5f);

            LeanTween.scale(fg4.transform.GetChild(0).gameObject, new Vector3(1.1f,1.02f,1),0.4f).setEaseInOutQuart().setLoopPingPong();
            // The 0.15 s delay keeps the second child's 0.4 s pulse slightly behind the first.
            LeanTween.scale(fg4.transform.GetChild(1).gameObject, new Vector3(1.1f,1.02f,1),0.4f).setDelay(0.15f).setEaseInOutQuart().setLoopPingPong();
        }
        if(i == 5)
        {
            // Only alpha is tweened, so the scale pulses from cue 4 keep looping while the
            // children fade out.
            LeanTween.alpha(fg4.transform.GetChild(0).gameObject,0f,3f);
            LeanTween.alpha(fg4.transform.GetChild(1).gameObject,0f,3f);
        }
    }

    void doOdeEffect(int i)
    {
        if (i == 1) //glow
        {
            LeanTween.alpha(fg1,1f,3f);
            LeanTween.rotateAroundLocal(fg1, new Vector3(0f, 0f, 1f), 360, 10f).setEaseLinear().setLoopClamp();
        }
        if (i == 2) //ode in space
        {
            LeanTween.alpha(fg2,0.3f,3f);
            LeanTween.rotateAroundLocal(fg2, new Vector3(0f, 0f, 1f), -360, 12f).setEaseLinear().setLoopClamp();
        }
        if(i == 3) // face in space
        {
            // The same target y = 12 with durations of 38, 47 and 56 s makes the three objects
            // rise at different speeds.
            LeanTween.moveLocalY(fg3,12f,38f).setEaseLinear();
            LeanTween.moveLocalY(fg4,12f,47f).setEaseLinear();
            LeanTween.moveLocalY(fg5,12f,56f).setEaseLinear();

            LeanTween.rotateZ(fg3,3f,0.5f).setEaseInOutQuad().setLoopPingPong();
            // Each object's two children swing toward +15 and -15 degrees, opposite ways. The
            // periods of 0.12, 0.13 and 0.14 s keep the three objects from moving in unison.
            LeanTween.rotateZ(fg3.transform.GetChild(0).gameObject,15f,0.12f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.rotateZ(fg3.transform.GetChild(1).gameObject,-15f,0.12f).setEaseInOutQuad().setLoopPingPong();

            LeanTween.rotateZ(fg4,3f,0.6f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.rotateZ(fg4.transform.GetChild(0).gameObject,15f,0.13f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.rotateZ(fg4.transform.GetChild(1).gameObject,-15f,0.13f).setEaseInOutQuad().setLoopPingPong();

            LeanTween.rotateZ(fg5,3f,0.65f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.rotateZ(fg5.transform.GetChild(0).gameObject,15f,0.14f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.rotateZ(fg5.transform.GetChild(1).gameObject,-15f,0.14f).setEaseInOutQuad().setLoopPingPong();
        }
        if (i == 4)
        {
            // In this sequence confetti is cue 4 rather than cue 8.
            confettimaker.startConfetti();
        }
    }

    void doBirthdayEffect(int i)
    {
        if (i == 1) //bg
        {
            LeanTween.cancel(fg1);
            fg1.transform.localEulerAngles = new Vector3(0,0,0);
            // Same random hop as the Jingle Bells jewels, but fg1 starts and lands at y = -8.
            fg1.transform.localPosition = new Vector3(UnityEngine.Random.Range(-6,2),-8,-0.3f);
            LeanTween.rotateAround(fg1, new Vector3(0,0,1f), UnityEngine.Random.Range(-300,300), 1.3f);


            LeanTween.moveLocalY(fg1, 2.65f, 0.5f).setEaseOutQuad();
            LeanTween.moveLocalY(fg1, -8f, 0.5f).setEaseInQuad().setDelay(0.51f);
        }
        if (i == 2) // balloon
        {
            for (int i2 = 0; i2 < 3; i2++)
            {
                
                GameObject o = fg2.transform.GetChild(i2).gameObject;
                LeanTween.cancel(o);
                // Each of three balloons keeps its own x and restarts at y = -8. It sways between
                // -4 and 4 degrees while rising to 8 over 9, 11.5 and 14 s.
                o.transform.localPosition = new Vector3(o.transform.localPosition.x,-8,-0.25f);
                o.transform.localEulerAngles = new Vector3(0,0, -4f);
                LeanTween.rotateZ(o,4,0.25f).setDelay(i2 * 0.2f).setEaseInOutQuad().setLoopPingPong();
                LeanTween.moveLocalY(o,8,9f + (i2 * 2.5f)).setEaseLinear();

                o = null;
            }

        }
        if (i == 3) //cake whooper
        {
            // Child 0 is shown from 0 to 0.1 s and fades from 0.5 to 0.7 s. Child 1 is shown from
            // 0.2 to 0.3 s and fades from 0.7 to 0.9 s.
            LeanTween.alpha(fg3.transform.GetChild(0).gameObject,1f,0.1f);
            LeanTween.alpha(fg3.transform.GetChild(1).gameObject,1f,0.1f).setDelay(0.2f);

            LeanTween.alpha(fg3.transform.GetChild(0).gameObject,0f,0.2f).setDelay(0.5f);
            LeanTween.alpha(fg3.transform.GetChild(1).gameObject,0f,0.2f).setDelay(0.7f);
        }
        if (i == 4) // big skull
        {
            LeanTween.cancel(fg4);
            // The cancel and reset let each cue sweep fg4 fully from x = -15 to 15 in 0.6 s.
            fg4.transform.localPosition = new Vector3(-15,0,-0.01f);
            LeanTween.moveLocalX(fg4,15,0.6f).setEaseLinear();
        }
        if (i == 5)
        {
            confettimaker.startConfetti();
        }
    }
    void doRosamundeEffect(int i)
    {
        if (i == 1) //space thingos
        {
            // The four children spin continuously with periods of 3, 6, 9 and 11 s, in alternating
            // directions.
            LeanTween.rotateAroundLocal(fg4.transform.GetChild(0).gameObject, new Vector3(0, 0, 1f), 360, 3f).setLoopClamp();
            LeanTween.rotateAroundLocal(fg4.transform.GetChild(1).gameObject, new Vector3(0, 0, 1f), -360, 6f).setLoopClamp();
            LeanTween.rotateAroundLocal(fg4.transform.GetChild(2).gameObject, new Vector3(0, 0, 1f), 360, 9f).setLoopClamp();
            LeanTween.rotateAroundLocal(fg4.transform.GetChild(3).gameObject, new Vector3(0, 0, 1f), -360, 11f).setLoopClamp();
            // setLoopClamp snaps fg4 back to its starting x every 23 s, while the y bob ping-pongs
            // every 7 s.
            LeanTween.moveLocalX(fg4, -19f, 23f).setLoopClamp();
            LeanTween.moveLocalY(fg4, -3f, 7f).setLoopPingPong().setEaseInOutQuart();
        }
        if (i == 2) //bg
        {
            // Uses rotateAround rather than rotateAroundLocal, one turn every 30 s, while alpha
            // eases to 0.65.
            LeanTween.rotateAround(fg3, new Vector3(0, 0, 1f), 360, 30f).setEaseLinear().setLoopClamp();
            LeanTween.alpha(fg3, 0.65f, 5f).setEaseInOutQuad();
        }
        if (i == 3) //confetti
        {
            confettimaker.startConfetti();
        }
        if (i == 5) //bg
        {
            LeanTween.cancel(fg5);
            // Same hop as the Birthday cue 1. The integer Random.Range gives x from -6 to 5 and a
            // turn of up to 699 degrees either way.
            fg5.transform.localPosition = new Vector3(UnityEngine.Random.Range(-6,6),-7.5f,-0.3f);
            LeanTween.rotateAround(fg5, new Vector3(0,0,1f), UnityEngine.Random.Range(-700,700), 1.3f);

            LeanTween.moveLocalY(fg5, 2.65f, 0.5f).setEaseOutQuad();
            LeanTween.moveLocalY(fg5, -7.5f, 0.5f).setEaseInQuad().setDelay(0.51f);
        }
        // Cues 5, 6 and 7 run identical hops on fg5, fg6 and fg7, each cancelling only its own
        // object, so the three can overlap.
        if (i == 6) //bg
        {
            LeanTween.cancel(fg6);
            fg6.transform.localPosition = new Vector3(UnityEngine.Random.Range(-6,6),-7.5f,-0.3f);
            LeanTween.rotateAround(fg6, new Vector3(0,0,1f), UnityEngine.Random.Range(-700,700), 1.3f);

            LeanTween.moveLocalY(fg6, 2.65f, 0.5f).setEaseOutQuad();
            LeanTween.moveLocalY(fg6, -7.5f, 0.5f).setEaseInQuad().setDelay(0.51f);
        }
        if (i == 7) //bg
        {
            LeanTween.cancel(fg7);
            fg7.transform.localPosition = new Vector3(UnityEngine.Random.Range(-6,6),-7.5f,-0.3f);
            LeanTween.rotateAround(fg7, new Vector3(0,0,1f), UnityEngine.Random.Range(-700,700), 1.3f);

            LeanTween.moveLocalY(fg7, 2.65f, 0.5f).setEaseOutQuad();
            LeanTween.moveLocalY(fg7, -7.5f, 0.5f).setEaseInQuad().setDelay(0.51f);
        }
    }

    void doJarabeEffect(int i)
    {
        if (i == 1)
        {
            LeanTween.moveLocalY(fg1.transform.GetChild(1).gameObject, -3.75f,8f).setEaseOutQuint();
        }
        if (i == 2)
        {
            for (int i2 = 0; i2 < 4; i2++)
            {
                // The x targets -0.5 + 0.15 * i2 give -0.5, -0.35, -0.2 and -0.05, and a 0.35 s
                // stagger spreads the four children.
                LeanTween.moveLocalX(fg2.transform.GetChild(i2).gameObject, -0.5f + (i2 * 0.15f), 1.5f).setDelay(i2 * 0.35f).setEaseInOutQuad().setLoopPingPong();
                // The angles -25 - (i2 + 1) * 0.2 come to -25.2, -25.4, -25.6 and -25.8 degrees.
                LeanTween.rotateZ(fg2.transform.GetChild(i2).gameObject, -25f - ((i2 + 1) * 0.2f), 1.75f).setDelay(i2 * 0.35f).setEaseInOutQuad().setLoopPingPong();
                // A one-time rise to 0.25, 1.45, 2.65 and 3.85, which stacks the children
                // vertically.
                LeanTween.moveLocalY(fg2.transform.GetChild(i2).gameObject, 0.25f + (i2 * 1.2f), 3.5f).setDelay(i2 * 0.35f).setEaseOutQuint();
            }
        }
        if (i == 3)
        {
            LeanTween.alpha(fg3,1f,5f);
            LeanTween.rotateAroundLocal(fg3, new Vector3(0, 0, 1f), 360, 15f).setLoopClamp();
        }
        if (i == 4)
        {
            confettimaker.startConfetti();
        }
        if (i == 5)
        {
            // The two children cross in opposite directions, toward x = 11 over 13 s and x = -11
            // over 15 s, each bouncing in y as it goes.
            LeanTween.moveLocalX(fg4.transform.GetChild(0).gameObject,11f,13f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.moveLocalY(fg4.transform.GetChild(0).gameObject,-3.5f,0.23f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.rotateZ(fg4.transform.GetChild(0).gameObject,1.3f,0.45f).setEaseInOutQuad().setLoopPingPong();

            LeanTween.moveLocalX(fg4.transform.GetChild(1).gameObject,-11f,15f).setEaseInOutQuad().setLoopPingPong();
            // 19 / (80 + 20) = 0.19 s per leg, a slightly quicker bounce than child 0's 0.23 s.
            LeanTween.moveLocalY(fg4.transform.GetChild(1).gameObject,-3.5f,19f/(80 + 20f)).setEaseInOutQuad().setLoopPingPong();
            LeanTween.rotateZ(fg4.transform.GetChild(1).gameObject,1.4f,0.55f).setEaseInOutQuad().setLoopPingPong();
        }
    }
}
