/*
 * Drives scripted backdrop animation. Each doXEffect(i) method maps a cue number i to LeanTween
 * fades, moves, rotations, scales or colour ramps on fg1 to fg8 and their children. Cue numbers a
 * method does not handle do nothing. Tweens are fire-and-forget, so some cues cancel an object's
 * tweens first, and ping-pong or clamp loops run until something cancels them. Children are
 * reached by GetChild index, so the scene hierarchy order is part of the contract. bballphotoindex
 * is shared as a toggle or one-shot flag by the MacDonald, MarsHolst and CmdrTokyo handlers.
 */
using System;
using UnityEngine;

public partial class BGController : MonoBehaviour
{
    /// <summary>
    /// Cues 1 and 2 are inverses: 1 fades fg3 in and dims the boat and waves from 1 to 0.2 over 2
    /// seconds, while 2 fades fg3 out and ramps back from 0.2 to 1.
    /// </summary>
    private void doHornpipeEffect(int i)
    {
        if (i == 1)
        {
            LeanTween.alpha(fg3, 1, 2);
            // The renderers are fetched once and captured by the update lambda, so the first three
            // children of fg1 must be the wave sprites in this order.
            var boat = fg2.transform.GetComponent<SpriteRenderer>();
            var wave1 = fg1.transform.GetChild(0).GetComponent<SpriteRenderer>();
            var wave2 = fg1.transform.GetChild(1).GetComponent<SpriteRenderer>();
            var wave3 = fg1.transform.GetChild(2).GetComponent<SpriteRenderer>();
            // Each frame the tweened value scales the colours; e.g. at val 0.5 the waves become
            // grey 0.15, 0.3 and 0.5, and the boat (0.7, 0.6, 0.5).
            LeanTween.value(1f, 0.2f, 2).setEaseLinear().setOnUpdate(
                (float val) =>
                {
                    boat.color = new Color(val * 1.4f, val * 1.2f, val);
                    wave1.color = new Color(val * 0.3f, val * 0.3f, val * 0.3f);
                    wave2.color = new Color(val * 0.6f, val * 0.6f, val * 0.6f);
                    wave3.color = new Color(val, val, val);
                }
            );
        }

        if (i == 2)
        {
            LeanTween.alpha(fg3, 0, 2);
            var boat = fg2.transform.GetComponent<SpriteRenderer>();
            var wave1 = fg1.transform.GetChild(0).GetComponent<SpriteRenderer>();
            var wave2 = fg1.transform.GetChild(1).GetComponent<SpriteRenderer>();
            var wave3 = fg1.transform.GetChild(2).GetComponent<SpriteRenderer>();
            // Ending at val 1 gives the same colours cue 1 sets on its first frame.
            LeanTween.value(0.2f, 1f, 2).setEaseLinear().setOnUpdate(
                (float val) =>
                {
                    boat.color = new Color(val * 1.4f, val * 1.2f, val);
                    wave1.color = new Color(val * 0.3f, val * 0.3f, val * 0.3f);
                    wave2.color = new Color(val * 0.6f, val * 0.6f, val * 0.6f);
                    wave3.color = new Color(val, val, val);
                }
            );
        }

        // Cue 7 starts confetti, fades fg4 out, shows fg5 and fg6 at half alpha and dims further,
        // to 0.15, with the boat now untinted.
        if (i == 7)
        {
            confettimaker.startConfetti();
            LeanTween.alpha(fg4, 0, 3);
            var boat = fg2.transform.GetComponent<SpriteRenderer>();
            var wave1 = fg1.transform.GetChild(0).GetComponent<SpriteRenderer>();
            var wave2 = fg1.transform.GetChild(1).GetComponent<SpriteRenderer>();
            var wave3 = fg1.transform.GetChild(2).GetComponent<SpriteRenderer>();
            LeanTween.alpha(fg5, 0.5f, 2);
            LeanTween.alpha(fg6, 0.5f, 2);
            // The bob legs last 15 and 17 seconds, so fg5 and fg6 drift in and out of step; the
            // ping-pong loops never stop on their own.
            LeanTween.moveLocalY(fg5, 11.5f, 15).setEaseInOutQuad().setLoopPingPong();
            LeanTween.moveLocalY(fg6, 11.5f, 17).setEaseInOutQuad().setLoopPingPong();
            LeanTween.value(1f, 0.15f, 2).setEaseLinear().setOnUpdate(
                (float val) =>
                {
                    boat.color = new Color(val, val, val);
                    wave1.color = new Color(val * 0.3f, val * 0.3f, val * 0.3f);
                    wave2.color = new Color(val * 0.6f, val * 0.6f, val * 0.6f);
                    wave3.color = new Color(val, val, val);
                }
            );
        }

        // Cue 8 sends fg2 to local X 20 with an accelerating ease while fg7 rises, scales to 1 and
        // tilts 15 degrees, all over 10 seconds.
        if (i == 8)
        {
            LeanTween.moveLocalX(fg2, 20, 10).setEaseInQuad();
            LeanTween.moveLocalY(fg7, 11, 10).setEaseLinear();
            LeanTween.scale(fg7, new Vector3(1f, 1f, 1f), 10).setEaseLinear();
            LeanTween.rotateZ(fg7, 15f, 10).setEaseLinear();
        }
    }

    private void doMacDonaldEffect(int i)
    {
        if (i == 1)
        {
            LeanTween.alpha(fg1.transform.GetChild(0).gameObject, 1, 0.25f);
            LeanTween.alpha(fg1.transform.GetChild(1).gameObject, 1, 0.5f);
        }

        if (i == 2)
        {
            LeanTween.alpha(fg1.transform.GetChild(0).gameObject, 0, 0.5f);
            LeanTween.alpha(fg1.transform.GetChild(1).gameObject, 0, 0.25f);
        }

        if (i == 3)
        {
            LeanTween.rotateAroundLocal(fg3, new Vector3(0f, 0f, 1f), 360f, 5f);
            LeanTween.alpha(fg3, 1, 2);
        }

        if (i == 4)
        {
            LeanTween.alpha(fg5, 0.5f, 1);
            LeanTween.moveLocalX(fg5, 1f, 5f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.moveLocalY(fg5, 3, 11).setEaseInOutQuad().setLoopPingPong();
            confettimaker.startConfetti();
        }

        // Each cue above 4 owns a pair of fg4 children, and the shared bballphotoindex toggle
        // picks one per call. For example, cue 6 gives a = 2, which is bumped to 3 when the toggle
        // is 0, so repeated cue-6 calls use children 3, 2, 3 and so on.
        if (i > 4)
        {
            var a = (i - 5) * 2;
            if (bballphotoindex == 0)
            {
                a++;
                bballphotoindex = 1;
            }
            else
            {
                bballphotoindex = 0;
            }

            // The child pops to Y -6 in 0.18 seconds and drops to -15 from 0.4 seconds after the
            // call, so it holds for about 0.22 seconds.
            LeanTween.moveLocalY(fg4.transform.GetChild(a).gameObject, -6, 0.18f).setEaseOutQuint();
            LeanTween.moveLocalY(fg4.transform.GetChild(a).gameObject, -15f, 0.18f).setDelay(0.4f).setEaseInQuint();
        }
    }

    private void doGymnopedieEffect(int i)
    {
        if (i == 1)
        {
            LeanTween.alpha(fg6.transform.GetChild(0).gameObject, 0.75f, 0.08f);
            // The fade starts at 0.09 seconds, just after the 0.08-second flash ends, so the two
            // alpha tweens do not overlap.
            LeanTween.alpha(fg6.transform.GetChild(0).gameObject, 0, 1f).setDelay(0.09f).setEaseInOutQuad();
        }
        else if (i == 2)
        {
            LeanTween.alpha(fg7.transform.GetChild(0).gameObject, 0.75f, 0.08f);
            LeanTween.alpha(fg7.transform.GetChild(0).gameObject, 0f, 1f).setDelay(0.09f).setEaseInOutQuad();
        }
        else if (i == 3)
        {
            LeanTween.alpha(fg3, 0.3f, 5f);
        }
        else if (i == 4)
        {
            // Cue 4 calls goBeatless, hides fg2 and starts loops on fg4, its children and fg5 that
            // this method never cancels.
            gamecontroller.goBeatless();
            LeanTween.alpha(fg2, 0f, 0.15f);
            LeanTween.rotateAroundLocal(fg4, new Vector3(0f, 0f, 1f), 360f, 20f).setEaseLinear().setLoopClamp();

            // fg4 needs at least 25 children. Each child gets random pulse lengths, so the scale
            // and alpha ping-pongs fall out of step.
            for (var j = 0; j < 25; j++)
            {
                LeanTween.scale(fg4.transform.GetChild(j).gameObject, new Vector3(0.85f, 0.85f, 1), UnityEngine.Random.Range(0.25f, 0.65f)).setEaseInOutQuad().setLoopPingPong();
                LeanTween.alpha(fg4.transform.GetChild(j).gameObject, 0.35f, UnityEngine.Random.Range(0.1f, 0.25f)).setLoopPingPong();
            }
            LeanTween.rotateAroundLocal(fg5, new Vector3(0f, 0f, 1f), 360f, 3f).setEaseLinear().setLoopClamp();
            LeanTween.alpha(fg5, 0.3f, 0.15f);
            LeanTween.alpha(fg3, 1, 10f);
        }
        else if (i == 8)
        {
            confettimaker.startConfetti();
        }
    }

    /// <summary>
    /// Runs a repeating cycle over children 1 to 3 of fg1. Children 1 and 2 are cleared at once,
    /// child 3 fades out over 4 seconds, and then child i fades in after 0.1 + 4i seconds. Child 1
    /// starts at 4.1 s, child 2 at 8.1 s and child 3 at 12.1 s. Child 3 finishes at 16.1 s and
    /// calls this method again.
    /// </summary>
    private void resetGymnopedieBG()
    {
        LeanTween.alpha(fg1.transform.GetChild(1).gameObject, 0, 0.001f);
        LeanTween.alpha(fg1.transform.GetChild(2).gameObject, 0, 0.001f);
        LeanTween.alpha(fg1.transform.GetChild(3).gameObject, 0, 4f).setEaseInOutQuart();
        for (var i = 1; i < 4; i++)
        {
            // Only the last child to finish carries the callback; putting it on more would start
            // overlapping cycles.
            if(i == 3)
                LeanTween.alpha(fg1.transform.GetChild(i).gameObject, 1, 4f).setDelay(0.1f + i * 4).setEaseInOutQuart().setOnComplete(resetGymnopedieBG);
            else
                LeanTween.alpha(fg1.transform.GetChild(i).gameObject, 1, 4f).setDelay(0.1f + i * 4).setEaseInOutQuart();
        }
    }

    /// <summary>
    /// Cues 1 to 3 restart the paired pulsing of fg2 and fg3 at rising tempo (0.6, 0.2 and 0.1
    /// seconds per leg), and cue 4 stops it.
    /// </summary>
    private void doEineFinalEffect(int i)
    {
        if (i == 1)
        {
            // The pulses loop forever, so both objects are cancelled before each restart;
            // otherwise old and new loops would fight over the same alpha.
            LeanTween.cancel(fg2);
            LeanTween.cancel(fg3);
            LeanTween.alpha(fg2, 0f, 0.02f);
            LeanTween.alpha(fg3, 0, 0.02f);
            LeanTween.alpha(fg2, 0.25f, 0.6f).setDelay(0.1f).setLoopPingPong().setEaseInOutQuad();
            // The offset delays keep fg3 from pulsing in unison with fg2.
            LeanTween.alpha(fg3, 0.25f, 0.6f).setDelay(0.7f).setLoopPingPong().setEaseInOutQuad();
        }
        else if (i == 2)
        {
            LeanTween.cancel(fg2);
            LeanTween.cancel(fg3);
            LeanTween.alpha(fg2, 0f, 0.02f);
            LeanTween.alpha(fg3, 0, 0.02f);
            LeanTween.alpha(fg2, 0.25f, 0.2f).setDelay(0.1f).setLoopPingPong().setEaseInOutQuint();
            LeanTween.alpha(fg3, 0.25f, 0.2f).setDelay(0.3f).setLoopPingPong().setEaseInOutQuint();
        }
        else if (i == 3)
        {
            LeanTween.cancel(fg2);
            LeanTween.cancel(fg3);
            LeanTween.alpha(fg2, 0f, 0.02f);
            LeanTween.alpha(fg3, 0, 0.02f);
            LeanTween.alpha(fg2, 0.25f, 0.1f).setDelay(0.1f).setLoopPingPong().setEaseInOutQuint();
            LeanTween.alpha(fg3, 0.25f, 0.1f).setDelay(0.2f).setLoopPingPong().setEaseInOutQuint();
        }
        else if (i == 4)
        {
            LeanTween.cancel(fg2);
            LeanTween.cancel(fg3);
            LeanTween.alpha(fg2, 0f, 0.1f);
            LeanTween.alpha(fg3, 0, 0.1f);
        }
        else if (i == 5)
        {
            // Random.Range with int arguments excludes the maximum, so whichimage and color are 0
            // to 2 and side is 0 or 1. Color 0 keeps white, 1 picks red and 2 a light blue.
            var whichimage = Mathf.FloorToInt(UnityEngine.Random.Range(0, 3));
            var side = Mathf.FloorToInt(UnityEngine.Random.Range(0, 2));
            var color = Mathf.FloorToInt(UnityEngine.Random.Range(0, 3));

            var mycolor = new Color(1f, 1f, 1f, 1f);
            if (color == 1)
                mycolor = new Color(1f, 0f, 0f, 1f);
            else if (color == 2)
                mycolor = new Color(0f, 0.75f, 1f, 1f);


            var tempimage = fg5.transform.GetChild(whichimage).GetComponent<SpriteRenderer>();
            tempimage.color = mycolor;

            var height = UnityEngine.Random.Range(-3.9f, 3.9f);
            // Cancelling lets a repeat pick of the same image restart its fade from the new
            // colour's full alpha.
            LeanTween.cancel(fg5.transform.GetChild(whichimage).gameObject);
            LeanTween.alpha(fg5.transform.GetChild(whichimage).gameObject, 0f, 0.75f).setEaseInQuad();

            // The sign of the X scale mirrors the image, so side picks which way it faces.
            if (side == 1)
            {
                tempimage.gameObject.transform.localScale = new Vector3(1.75f, 1.75f, 1);
            }
            else
            {
                tempimage.gameObject.transform.localScale = new Vector3(-1.75f, 1.75f, 1);
            }

            tempimage.gameObject.transform.localPosition = new Vector3(0, height, 0);
        }
        else if (i == 6)
        {
            // Cue 6 crossfades child 0 of fg1 out and child 1 in over 0.3 seconds. Two seconds
            // later it eases child 0 to 0.4 and child 1 out over 1 second.
            LeanTween.alpha(fg1.transform.GetChild(0).gameObject, 0f, 0.3f).setEaseInOutQuad();
            LeanTween.alpha(fg1.transform.GetChild(1).gameObject, 0.6f, 0.3f).setEaseInOutQuad();
            LeanTween.alpha(fg1.transform.GetChild(0).gameObject, 0.4f, 1f).setEaseInOutQuint().setDelay(2);
            LeanTween.alpha(fg1.transform.GetChild(1).gameObject, 0f, 1f).setEaseInOutQuint().setDelay(2);

        }
        else if (i == 7)
        {
            confettimaker.startConfetti();
            LeanTween.alpha(fg4.transform.GetChild(0).gameObject, 0.35f, 0.3f).setEaseInOutQuad();
            LeanTween.alpha(fg4.transform.GetChild(1).gameObject, 0.35f, 0.3f).setEaseInOutQuad();
            // The spin periods differ, at 0.45 and 0.333 seconds per turn. setLoopClamp restarts
            // each turn without reversing.
            LeanTween.rotateAround(fg4.transform.GetChild(0).gameObject, new Vector3(0f, 0f, 1f), -360f, 0.45f).setEaseLinear().setLoopClamp();
            LeanTween.rotateAround(fg4.transform.GetChild(1).gameObject, new Vector3(0f, 0f, 1f), -360f, 0.333f).setEaseLinear().setLoopClamp();
        }
        else if (i == 8)
        {
            // fg1 pulses to scale 1.4 every 0.25 seconds, and nothing in this method cancels it.
            LeanTween.scale(fg1, new Vector3(1.4f, 1.4f, 1), 0.25f).setEaseInOutQuart().setLoopPingPong();
        }
    }

    private void doMarsHolstEffect(int i)
    {
        if (i == 1)
        {
            LeanTween.alpha(fg1.transform.GetChild(0).gameObject, 0f, 10f);
            // This minute-long tilt is cut short if cue 8 cancels fg1 while it runs.
            LeanTween.rotateZ(fg1, 32f, 60).setEaseInOutQuad();
        }
        else if (i == 2)
        {
            LeanTween.alpha(fg2, 0.35f, 10f);
            LeanTween.alpha(fg3, 0.15f, 10f);
            LeanTween.rotateAround(fg2, new Vector3(0f, 0f, 1f), -360f, 15f).setEaseLinear().setLoopClamp();
            LeanTween.rotateAround(fg3, new Vector3(0f, 0f, 1f), -360f, 6f).setEaseLinear().setLoopClamp();
        }
        else if (i == 3)
        {
            fg4.transform.localPosition = new Vector3(-12.65f, -5f, -0.05f);
            LeanTween.moveLocal(fg4, new Vector3(12f, 8.13f, -0.05f), 50f).setEaseLinear();
        }
        else if (i == 4)
        {
            LeanTween.alpha(fg5, 0.5f, 10f).setEaseInOutQuad();
            LeanTween.moveLocalX(fg5, 3.8f, 11f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.moveLocalY(fg5, -11.55f, 11f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.moveLocal(fg1, new Vector3(2.5f, -6.5f, -0.5f), 11f).setEaseInOutQuad();
            // The 11.1-second delay starts the second move just after the 11-second first move
            // ends.
            LeanTween.moveLocal(fg1, new Vector3(0f, -4.59f, -0.5f), 13f).setDelay(11.1f).setEaseInOutQuad();
        }
        else if (i == 5)
        {
            LeanTween.alpha(fg5, 0.45f, 1f).setEaseLinear();
        }

        if (i == 6)
        {
            LeanTween.alpha(fg1.transform.GetChild(0).gameObject, 0.85f, 5f);
        }

        if (i == 7)
        {
            LeanTween.alpha(fg1.transform.GetChild(0).gameObject, 0f, 5f);
        }
        else if (i == 8)
        {

            // Here bballphotoindex is a one-shot gate. The first cue-8 hit while it is 0 fades fg5
            // out and calls goBeatless if gamecontroller is set. Later hits skip this until
            // something resets it, such as cue 1 of doCmdrTokyoEffect.
            if (bballphotoindex == 0)
            {
                bballphotoindex = 1;
                LeanTween.cancel(fg5);
                LeanTween.alpha(fg5, 0f, 0.5f).setEaseLinear();
                if (gamecontroller)
                    gamecontroller.goBeatless();
            }

            // Cancelling fg1 stops all its tweens, including cue 1's tilt and cue 4's moves, so
            // each hit's snap to 0.9 and ease to 0.85 starts clean.
            LeanTween.cancel(fg1);
            fg1.transform.localScale = new Vector3(0.9f, 0.9f, 1);
            LeanTween.scale(fg1, new Vector3(0.85f, 0.85f, 1), 0.5f).setEaseOutQuad();

            // baboonimagecounter picks which of fg6's first three children flashes, and it
            // advances 0, 1, 2, 0 on each hit.
            LeanTween.cancel(fg6.transform.GetChild(baboonimagecounter).gameObject);
            LeanTween.alpha(fg6.transform.GetChild(baboonimagecounter).gameObject, 1f, 0.1f);
            LeanTween.alpha(fg6.transform.GetChild(baboonimagecounter).gameObject, 0f, 0.5f).setDelay(0.11f).setEaseInQuart();
            baboonimagecounter++;
            if (baboonimagecounter > 2)
                baboonimagecounter = 0;

        }
    }

    private void doFuniculiEffect(int i)
    {
        if (i == 1)
        {
            // Cancelling first keeps a fade in and a fade out from running against each other when
            // cues 1 and 2 come close together.
            LeanTween.cancel(fg1);
            LeanTween.alpha(fg1, 0.65f, 2f);
        }
        else if (i == 2)
        {
            LeanTween.cancel(fg1);
            LeanTween.alpha(fg1, 0f, 2f);
        }
        else if (i == 3)
        {
            LeanTween.cancel(fg2);

            // fg2 is reset to Y 3.75 and slides to -3.75 over 8 seconds. It fades in over the
            // first 2 seconds and out from 7 to 9.
            fg2.transform.localPosition = new Vector3(0, 3.75f, -0.2f);
            LeanTween.alpha(fg2, 0.85f, 2f);
            LeanTween.moveLocalY(fg2, -3.75f, 8).setEaseInOutQuad();
            LeanTween.alpha(fg2, 0, 2f).setDelay(7);
        }
        else if (i == 4)
        {
            // fg3 needs at least 13 children. Each fades in 0.08 seconds after the previous one
            // and fades out 6 seconds after its own start; e.g. child 12 starts at 0.96 s and
            // fades from 6.96 s.
            for (var j = 0; j < 13; j++)
            {
                LeanTween.alpha(fg3.transform.GetChild(j).gameObject, 1, 0.5f).setDelay(j * 0.08f);
                LeanTween.alpha(fg3.transform.GetChild(j).gameObject, 0f, 0.5f).setDelay(j * 0.08f + 6);
            }
        }
        else if (i == 5)
        {
            LeanTween.alpha(fg4, 1, 3f);
            LeanTween.rotateAroundLocal(fg4, new Vector3(0f, 0f, 1f), 360f, 15f).setEaseLinear().setLoopClamp();
        }
        else if (i == 6)
        {
            LeanTween.alpha(fg5, 1, 1f);
            // Snapping to scale 2 makes each cue 6 replay the same zoom, and the fade out ends
            // together with it at 3 seconds.
            fg5.transform.localScale = new Vector3(2.0f, 2.0f, 1f);
            LeanTween.scale(fg5, new Vector3(2.5f, 2.5f, 1f), 3f);
            LeanTween.alpha(fg5, 0f, 1f).setDelay(2);
        }
        else if (i == 7)
        {
            LeanTween.alpha(fg6, 1, 2f);
            fg6.transform.localScale = new Vector3(2.0f, 2.0f, 1f);
            LeanTween.scale(fg6, new Vector3(2.75f, 2.75f, 1f), 8f).setEaseOutQuad();
        }
        else if (i == 8)
        {
            confettimaker.startConfetti();
        }
    }

    private void doCmdrTokyoEffect (int i)
    {
        if (i == 1)
        {
            // Resetting bballphotoindex makes the next cue 3 take its wider pose, because the pose
            // set here matches cue 3's other branch.
            bballphotoindex = 0;
            var speed = 0.65f;

            LeanTween.rotateLocal(fg3.transform.GetChild(0).gameObject, new Vector3(0, 0, -45), speed).setEaseOutQuart();
            LeanTween.rotateLocal(fg3.transform.GetChild(1).gameObject, new Vector3(0, 0, 45), speed).setEaseOutQuart();
            LeanTween.rotateLocal(fg3.transform.GetChild(0).GetChild(0).gameObject, new Vector3(0, 0, 50), speed).setEaseOutQuart();
            LeanTween.rotateLocal(fg3.transform.GetChild(1).GetChild(0).gameObject, new Vector3(0, 0, 50), speed).setEaseOutQuart();
            LeanTween.moveLocalY(fg3, -1.9f, speed).setEaseOutQuart();
            // Each frame sets every robotsprite to (0.5, 0.6, 0.7) times val with alpha 1; at the
            // final val of 0.02 that is about (0.01, 0.012, 0.014).
            LeanTween.value(1f, 0.02f, 1.0f).setEaseInOutQuart().setOnUpdate(
                (float val) =>
                {
                    foreach (var spr in robotsprites)
                    {
                        spr.color = new Color(val * 0.5f, val * 0.6f, val * 0.7f, 1f);
                    }
                }
            );
        }
        if (i == 2)
        {
            // Cue 2 sets fixed angles under child 2, zeroes the other rotated parts, lifts fg3 to
            // -1.25 and brightens robotsprites back over 2 seconds.
            var speed = 2f;
            LeanTween.rotateLocal(fg3.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).gameObject, new Vector3(0, 0, -15), speed).setEaseOutQuart();
            LeanTween.rotateLocal(fg3.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(1).gameObject, new Vector3(0, 0, 15), speed).setEaseOutQuart();
            LeanTween.rotateLocal(fg3.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject, new Vector3(0, 0, -35), speed).setEaseOutQuart();
            LeanTween.rotateLocal(fg3.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(0).gameObject, new Vector3(0, 0, -35), speed).setEaseOutQuart();
            LeanTween.rotateLocal(fg3.transform.GetChild(2).GetChild(0).gameObject, new Vector3(0, 0, 0), speed).setEaseOutQuart();
            LeanTween.rotateLocal(fg3.transform.GetChild(2).GetChild(0).GetChild(0).gameObject, new Vector3(0, 0, 0), speed).setEaseOutQuart();
            LeanTween.rotateLocal(fg3.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(2).gameObject, new Vector3(0, 0, 0), speed).setEaseOutQuart();
            LeanTween.rotateLocal(fg3.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(2).GetChild(0).gameObject, new Vector3(0, 0, 0), speed).setEaseOutQuart();

            LeanTween.rotateLocal(fg3.transform.GetChild(0).gameObject, new Vector3(0, 0, 0), speed).setEaseOutQuart();
            LeanTween.rotateLocal(fg3.transform.GetChild(1).gameObject, new Vector3(0, 0, 0), speed).setEaseOutQuart();
            LeanTween.rotateLocal(fg3.transform.GetChild(0).GetChild(0).gameObject, new Vector3(0, 0, 0), speed).setEaseOutQuart();
            LeanTween.rotateLocal(fg3.transform.GetChild(1).GetChild(0).gameObject, new Vector3(0, 0, 0), speed).setEaseOutQuart();
            LeanTween.moveLocalY(fg3, -1.25f, speed).setEaseOutQuart();
            LeanTween.value(0.02f, 1f, 2f).setEaseInOutQuart().setOnUpdate(
                (float val) =>
                {
                    foreach (var spr in robotsprites)
                    {
                        spr.color = new Color(val * 0.5f, val * 0.6f, val * 0.7f, 1f);
                    }
                }
            );
        }

        if (i == 3)
        {
            var speed = 0.1f;

            LeanTween.rotateLocal(fg3.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).gameObject, new Vector3(0, 0, UnityEngine.Random.Range(-25,50)), speed).setEaseOutQuart();
            LeanTween.rotateLocal(fg3.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(1).gameObject, new Vector3(0, 0, UnityEngine.Random.Range(25, -50)), speed).setEaseOutQuart();
            LeanTween.rotateLocal(fg3.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject, new Vector3(0, 0, UnityEngine.Random.Range(-40, 20)), speed).setEaseOutQuart();
            LeanTween.rotateLocal(fg3.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(0).gameObject, new Vector3(0, 0, UnityEngine.Random.Range(-40, 20)), speed).setEaseOutQuart();
            // One random angle is shared by four transforms, each nested in the one before, so
            // their local rotations add. With a value of 10, the deepest part turns 40 degrees
            // relative to child 2 of fg3.
            float randomspeed = UnityEngine.Random.Range(-20, 20);
            LeanTween.rotateLocal(fg3.transform.GetChild(2).GetChild(0).gameObject, new Vector3(0, 0, randomspeed), speed).setEaseOutQuart();
            LeanTween.rotateLocal(fg3.transform.GetChild(2).GetChild(0).GetChild(0).gameObject, new Vector3(0, 0, randomspeed), speed).setEaseOutQuart();
            LeanTween.rotateLocal(fg3.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(2).gameObject, new Vector3(0, 0, randomspeed), speed).setEaseOutQuart();
            LeanTween.rotateLocal(fg3.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(2).GetChild(0).gameObject, new Vector3(0, 0, randomspeed), speed).setEaseOutQuart();
            // The toggle alternates poses on each hit. At 0 it uses -65/65/80 lowered to Y -2.5
            // and sets 1; otherwise it uses cue 1's pose at -1.9 and sets 0.
            if (bballphotoindex == 0)
            {
                LeanTween.rotateLocal(fg3.transform.GetChild(0).gameObject, new Vector3(0, 0, -65), speed).setEaseOutQuart();
                LeanTween.rotateLocal(fg3.transform.GetChild(1).gameObject, new Vector3(0, 0, 65), speed).setEaseOutQuart();
                LeanTween.rotateLocal(fg3.transform.GetChild(0).GetChild(0).gameObject, new Vector3(0, 0, 80), speed).setEaseOutQuart();
                LeanTween.rotateLocal(fg3.transform.GetChild(1).GetChild(0).gameObject, new Vector3(0, 0, 80), speed).setEaseOutQuart();
                LeanTween.moveLocalY(fg3, -2.5f, speed).setEaseOutQuart();
                bballphotoindex = 1;
            }
            else
            {
                LeanTween.rotateLocal(fg3.transform.GetChild(0).gameObject, new Vector3(0, 0, -45), speed).setEaseOutQuart();
                LeanTween.rotateLocal(fg3.transform.GetChild(1).gameObject, new Vector3(0, 0, 45), speed).setEaseOutQuart();
                LeanTween.rotateLocal(fg3.transform.GetChild(0).GetChild(0).gameObject, new Vector3(0, 0, 50), speed).setEaseOutQuart();
                LeanTween.rotateLocal(fg3.transform.GetChild(1).GetChild(0).gameObject, new Vector3(0, 0, 50), speed).setEaseOutQuart();
                LeanTween.moveLocalY(fg3, -1.9f, speed).setEaseOutQuart();
                bballphotoindex = 0;
            }
        }
        if (i == 4)
        {
            // cmdrTokyoBurst runs once when this 7-second fade completes, while the fast scale and
            // spin loops on the same child keep going.
            LeanTween.alpha(fg6.transform.GetChild(0).gameObject, 0.9f, 7f).setEaseInQuad().setOnComplete(cmdrTokyoBurst);
            LeanTween.scale(fg6.transform.GetChild(0).gameObject, new Vector3(3.5f, 3.5f, 1f), 0.13f).setLoopPingPong().setEaseInOutQuad();
            LeanTween.rotateAround(fg6.transform.GetChild(0).gameObject, new Vector3(0f, 0f, 1f), -360f, 0.25f).setLoopClamp().setEaseLinear();
        }

        if (i == 5)
        {
            LeanTween.alpha(fg7,1,0.1f);
            LeanTween.scale(fg3, new Vector3(0.99f, 0.99f, 1f), 0.15f).setLoopPingPong().setEaseInOutQuart();
            // fg5 needs at least five children. Their pulses start 0.07 seconds apart and run
            // until cue 6 cancels them.
            for (var j = 0; j < 5; j++)
            {
                LeanTween.alpha(fg5.transform.GetChild(j).gameObject, 0.75f, 0.15f).setDelay(0.07f*j).setLoopPingPong();
            }
        }

        if (i == 6)
        {
            LeanTween.alpha(fg7, 0, 0.1f);
            // Cancelling fg3 stops cue 5's scale loop and any moveLocalY on fg3 from cues 1 to 3
            // still running.
            LeanTween.cancel(fg3);
            LeanTween.scale(fg3, new Vector3(0.95f, 0.95f, 1f), 0.15f).setEaseInOutQuart();
            for (var j = 0; j < 5; j++)
            {
                LeanTween.cancel(fg5.transform.GetChild(j).gameObject);
                LeanTween.alpha(fg5.transform.GetChild(j).gameObject, 0f, 0.15f);
            }
        }

        if (i == 7)
        {
            LeanTween.cancel(fg8);
            // fg8 is cancelled and given a random tilt, then flashes in 0.05 seconds and fades out
            // over 0.35 seconds starting at 0.06.
            fg8.transform.localEulerAngles = new Vector3(0,0,UnityEngine.Random.Range(-45f, 90f));
            LeanTween.alpha(fg8, 1f, 0.05f);
            LeanTween.alpha(fg8, 0f, 0.35f).setEaseInQuad().setDelay(0.06f);
            // Each flash also runs cue 3, so it changes the pose and flips bballphotoindex.
            doCmdrTokyoEffect(3);
        }

        if (i == 8)
        {
            confettimaker.startConfetti();
        }
    }
}
