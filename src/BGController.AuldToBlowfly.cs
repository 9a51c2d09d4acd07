/*
 * Runs timed background animations for each track. Each do...Effect method takes an integer cue,
 * picks a branch by its value, and either starts LeanTween alpha, scale, move or rotate tweens on
 * fields shared with the rest of the partial class (fg1 to fg8, img1fade, bgplane) or calls
 * confettimaker.startConfetti. A cue value a method does not test does nothing. Many branches
 * reach objects through fixed child indices, so the scene hierarchy must supply those children.
 * Several branches cancel an object's tweens and reset its transform first, so firing the cue
 * again restarts the motion from the same pose instead of layering new tweens on running ones.
 */
using UnityEngine;

public partial class BGController : MonoBehaviour
{

    /// <summary>
    /// Cues 1 to 8 are checked with separate if statements rather than else-if; because the values
    /// are distinct, at most one branch runs. Cue 3 starts looping tweens on fg4's children and cue
    /// 4 stops them, so cue 4 is meant to follow cue 3.
    /// </summary>
    private void doAuldEffect(int i)
    {
        if(i==1) LeanTween.alpha(fg2, 1.0f, 5.0f);
        if(i==2) LeanTween.alpha(fg1, 1.0f, 5.0f);
        if(i==3)
        {
            // Each ping-pong goes up for 0.5s and back down for 0.5s. Delaying child 1 by 0.5s
            // puts it in opposite phase: it rises while child 0 falls.
            LeanTween.alpha(fg4.transform.GetChild(0).gameObject, 1.0f, 0.5f).setLoopPingPong().setEaseLinear();
            LeanTween.alpha(fg4.transform.GetChild(1).gameObject, 1.0f, 0.5f).setLoopPingPong().setEaseLinear().setDelay(0.5f);
        }
        if (i == 4)
        {
            // The ping-pong loops from cue 3 must be cancelled first, or they would keep
            // overriding the 2-second fade to zero that follows.
            LeanTween.cancel(fg4.transform.GetChild(0).gameObject);
            LeanTween.cancel(fg4.transform.GetChild(1).gameObject);
            LeanTween.alpha(fg4.transform.GetChild(0).gameObject, 0.0f, 2f);
            LeanTween.alpha(fg4.transform.GetChild(1).gameObject, 0.0f, 2f);
        }
        if (i == 5) {
            LeanTween.alpha(fg3.transform.GetChild(0).gameObject, 1.0f, 0.25f);
            LeanTween.alpha(fg3.transform.GetChild(1).gameObject, 0.5f, 0.25f);
            // The alpha tweens run once, while the two scale loops have periods of 0.3s and 0.6s,
            // so the children pulse at different rates.
            LeanTween.scale(fg3.transform.GetChild(0).gameObject, new Vector3(1.87f, 1.87f, 1.0f), 0.3f).setEaseInOutQuart().setLoopPingPong();
            LeanTween.scale(fg3.transform.GetChild(1).gameObject, new Vector3(1.65f, 1.65f, 1.0f), 0.6f).setEaseInOutQuart().setLoopPingPong();
        }
        if (i == 6) {
            // The clamp loop repeats a full 360-degree turn every 10 seconds, restarting from the
            // start angle each time. The alpha tween runs over the same 10 seconds.
            LeanTween.rotateAroundLocal(fg5, new Vector3(0f, 0f, 1.0f), 360f, 10.0f).setEaseLinear().setLoopClamp();
            LeanTween.alpha(fg5, 1.0f, 10f);
        }
        if (i == 7)
        {
            // Staggered flash: child k fades in over 0.1s starting at 0.1k seconds. Its fade-out
            // starts at 0.15 + 0.1k seconds and lasts 0.5s. For child 2: in from 0.2s to 0.3s, out
            // from 0.35s to 0.85s. Each fade-out begins 0.05s after its fade-in ends.
            LeanTween.alpha(fg6.transform.GetChild(0).gameObject, 1f, 0.1f);
            LeanTween.alpha(fg6.transform.GetChild(1).gameObject, 1f, 0.1f).setDelay(0.1f);
            LeanTween.alpha(fg6.transform.GetChild(2).gameObject, 1f, 0.1f).setDelay(0.2f);
            LeanTween.alpha(fg6.transform.GetChild(3).gameObject, 1f, 0.1f).setDelay(0.3f);
            LeanTween.alpha(fg6.transform.GetChild(0).gameObject, 0f, 0.5f).setDelay(0.15f);
            LeanTween.alpha(fg6.transform.GetChild(1).gameObject, 0f, 0.5f).setDelay(0.25f);
            LeanTween.alpha(fg6.transform.GetChild(2).gameObject, 0f, 0.5f).setDelay(0.35f);
            LeanTween.alpha(fg6.transform.GetChild(3).gameObject, 0f, 0.5f).setDelay(0.45f);
        }
        if (i == 8) confettimaker.startConfetti();

    }

    private void doBaboonEffect(int i)
    {
        if (i == 1)
        {
            // Cancelling and snapping fg2 to y = -15 makes a repeated cue restart the 0.65s rise
            // to y = 15 from the bottom, instead of continuing from wherever the last rise
            // stopped.
            LeanTween.cancel(fg2);
            fg2.transform.localPosition = new Vector3(0f, -15f, -0.15f);
            LeanTween.moveLocalY(fg2, 15f, 0.65f).setEaseOutQuad();
        }
        else if (i == 2)
        {
            // baboonimagecounter selects which child of fg3 flashes, so successive cues walk
            // through the children in turn. The fade-out starts 0.15s after the 0.1s fade-in
            // begins.
            LeanTween.alpha(fg3.transform.GetChild(baboonimagecounter).gameObject, 1f, 0.1f);
            LeanTween.alpha(fg3.transform.GetChild(baboonimagecounter).gameObject, 0f, 0.5f).setDelay(0.15f).setEaseInQuart();
            // The scale is reset to 0.2 before growing to 1.3 over 0.5s, so every flash starts
            // small even if the child was left at full size.
            fg3.transform.GetChild(baboonimagecounter).gameObject.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
            LeanTween.scale(fg3.transform.GetChild(baboonimagecounter).gameObject, new Vector3(1.3f, 1.3f, 1f), 0.5f).setEaseOutQuart();
            // The counter wraps after 11, so children 0 to 11 are used in rotation and fg3 needs
            // at least 12 children. Example: the counter at 11 flashes child 11, becomes 12, and
            // is reset to 0.
            baboonimagecounter++;
            if (baboonimagecounter > 11) baboonimagecounter = 0;
        }
        else if (i == 3) confettimaker.startConfetti();
        else if (i == 4)
        {
            // rotateAround with a clamp loop turns fg4 by -360 degrees every 0.65s indefinitely.
            // The alpha tween settles it at 0.25 over 1.5s.
            LeanTween.rotateAround(fg4, new Vector3(0f,0f,1.0f), -360f, 0.65f).setLoopClamp();
            LeanTween.alpha(fg4, 0.25f, 1.5f).setEaseInOutQuart();
        }
    }
    /// <summary>
    /// Cues 1 and 2 fade fg1 and fg2 in. Cue 3 crossfades over the same 1.5s: both fade out while
    /// fg3 fades in.
    /// </summary>
    private void doGodSaveEffect(int i)
    {
        if (i == 1) LeanTween.alpha(fg1, 1.0f, 1.5f).setEaseInOutQuart();
        else if(i == 2) LeanTween.alpha(fg2, 1.0f, 1.5f).setEaseInOutQuart();
        else if (i == 3)
        {
            LeanTween.alpha(fg1, 0.0f, 1.5f).setEaseInOutQuart();
            LeanTween.alpha(fg2, 0.0f, 1.5f).setEaseInOutQuart();
            LeanTween.alpha(fg3, 1.0f, 1.5f).setEaseInOutQuart();
        }
        else if (i == 4) confettimaker.startConfetti();
    }
    private void doStarsStripesEffect(int i)
    {
        if(i == 1)
        {
            // Three tweens run together after the reset. Y bobs between 5.2 and 4.4 with a
            // matching 2.5-degree tilt every 0.45s, while X moves linearly from 19 to -19 over
            // 25s. The X and Y tweens act on separate axes.
            LeanTween.cancel(fg1);
            fg1.transform.localPosition = new Vector3(19f, 5.2f, -0.2f);
            LeanTween.moveLocalY(fg1, 4.4f, 0.45f).setEaseInBack().setLoopPingPong();
            LeanTween.rotateZ(fg1, 2.5f, 0.45f).setEaseInBack().setLoopPingPong();
            LeanTween.moveLocalX(fg1, -19f, 25f).setEaseLinear();
        }
        else if(i == 2) LeanTween.alpha(fg2, 0.65f, 15f).setEaseInOutQuart();
        else if(i == 3)
        {
            // Flash with growth: scale is reset to 1.75 and then tweened to (2, 2, 1) over 1s.
            // Alpha reaches 1 in 0.1s, and the fade-out starts at 0.13s, just after the fade-in
            // finishes.
            LeanTween.cancel(fg3);
            fg3.transform.localScale = new Vector3(1.75f, 1.75f, 1.75f);
            LeanTween.alpha(fg3, 1.0f, 0.1f).setEaseInOutQuart();
            LeanTween.alpha(fg3, 0f, 1f).setDelay(0.13f).setEaseInQuad();
            LeanTween.scale(fg3, new Vector3(2.0f, 2.0f, 1f), 1f).setEaseOutQuart();
        }
        else if(i == 4) confettimaker.startConfetti();
    }
    private void doWilliamTellEffect(int i)
    {
        // Raises fg1 to local y = 10 over 7.5s with quartic easing at both ends.
        if(i == 1)LeanTween.moveLocalY(fg1, 10.0f, 7.5f).setEaseInOutQuart();
        else if (i == 2)
        {
            LeanTween.alpha(fg2.gameObject.transform.GetChild(0).gameObject, 0.4f, 15f);
            LeanTween.alpha(fg2.gameObject.transform.GetChild(1).gameObject, 0.4f, 15f);
            LeanTween.alpha(fg2.gameObject.transform.GetChild(2).gameObject, 0.4f, 15f);
            // The Y ping-pong takes 4s each way. The X clamp loop covers its distance in 0.45s and
            // then jumps back to its start x, so the horizontal motion repeats in quick steps
            // rather than reversing.
            LeanTween.moveLocalY(fg2, -1f, 4f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.moveLocalX(fg2, -3.88f, 0.45f).setEaseLinear().setLoopClamp();
        }
        else if (i == 3) confettimaker.startConfetti();
    }
    /// <summary>
    /// Completion callback for the fade-out in doSkabirdEffect cue 1. Disabling the renderer lets
    /// the next cue 1 take the fade-in branch again.
    /// </summary>
    private void undoBlue()
    {
        bgplane.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
    }
    private void doSkabirdEffect(int i)
    {
        if(i == 1)
        {
            // Cue 1 toggles on the renderer's enabled flag. If it is disabled, the code enables it
            // and fades to 1 over 0.5s. If it is enabled, it fades to 0 over 1s and undoBlue
            // disables it at the end. The flag stays true during that fade-out, so a cue 1 fired
            // then starts another fade-out.
            SpriteRenderer spr = bgplane.transform.GetChild(1).GetComponent<SpriteRenderer>();
            if(!spr.enabled)
            {
                spr.enabled = true;
                LeanTween.alpha(bgplane.transform.GetChild(1).gameObject, 1.0f, 0.5f).setEaseInOutQuart();
            }
            else
            {
                LeanTween.alpha(bgplane.transform.GetChild(1).gameObject, 0.0f, 1f).setEaseInOutQuart().setOnComplete(undoBlue);
            }

        }
        else if (i == 2) for (int j = 0; j < 3; j++) LeanTween.moveLocalY(fg1.transform.GetChild(j).gameObject, -3.0f, 0.3f).setEaseInOutQuart().setDelay(j * 0.1f);
        else if (i == 3)
        {
            // For children 0 to 2: the tweens are cancelled, including any pending move from cue 2
            // or 4. Each child is then stretched to x-scale 1.2 and tilted to -10 degrees, and
            // eased back to scale 1 in 0.2s and angle 0 in 0.5s. Delays of j*0.07 give 0, 0.07 and
            // 0.14s.
            for (int j = 0; j < 3; j++)
            {
                LeanTween.cancel(fg1.transform.GetChild(j).gameObject);
                fg1.transform.GetChild(j).gameObject.transform.localScale = new Vector3(1.2f, 1f, 1f);
                fg1.transform.GetChild(j).gameObject.transform.localEulerAngles = new Vector3(0f, 0f, -10.0f);
                LeanTween.scaleX(fg1.transform.GetChild(j).gameObject, 1f,0.2f).setEaseInOutQuart().setDelay(j*0.07f);
                LeanTween.rotateZ(fg1.transform.GetChild(j).gameObject, 0f, 0.5f).setEaseInOutQuart().setDelay(j * 0.07f);
            }
        }
        else if(i == 4) for (int j = 0; j < 3; j++) LeanTween.moveLocalY(fg1.transform.GetChild(j).gameObject, -7.5f, 0.3f).setEaseInOutQuart().setDelay(j * 0.1f);
        else if(i == 5)
        {
            // Flash on fg3: scale is reset to (3.5, 2.15) and tweened to (4.5, 3.15) over 1s.
            // Alpha rises to 0.5 in 0.1s and falls to 0 starting at 0.12s.
            LeanTween.cancel(fg3);
            fg3.transform.localScale = new Vector3(3.5f, 2.15f, 1.0f);
            LeanTween.scale(fg3,new Vector3(4.5f, 3.15f, 1.0f), 1f);
            LeanTween.alpha(fg3, 0.5f, 0.1f).setEaseLinear();
            LeanTween.alpha(fg3, 0.0f, 0.5f).setDelay(0.12f).setEaseLinear();
            // Same kick as cue 3, but the tilt is +10 degrees and the rotation back to 0 is
            // faster, at 0.3s.
            for (int j = 0; j < 3; j++)
            {
                LeanTween.cancel(fg1.transform.GetChild(j).gameObject);
                fg1.transform.GetChild(j).gameObject.transform.localScale = new Vector3(1.2f, 1f, 1f);
                fg1.transform.GetChild(j).gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 10.0f);
                LeanTween.scaleX(fg1.transform.GetChild(j).gameObject, 1f, 0.2f).setEaseInOutQuart().setDelay(j * 0.07f);
                LeanTween.rotateZ(fg1.transform.GetChild(j).gameObject, 0f, 0.3f).setEaseInOutQuart().setDelay(j * 0.07f);
            }
        }
        else if(i == 6)
        {
            LeanTween.cancel(fg4);
            // The reset makes each cue 6 run the full 2-second diagonal slide from (-18, -12) to
            // (10, 10), with z kept at -0.212.
            fg4.transform.localPosition = new Vector3(-18f, -12f, -0.212f);
            LeanTween.moveLocal(fg4, new Vector3(10f, 10f, -0.212f), 2f).setEaseInOutQuad();
        }
        else if (i == 8) confettimaker.startConfetti();
    }

    private void doDanubeEffect(int i)
    {
        // Cue 1 fades fg4 to 0.25 over 10.5s.
        if (i == 1) LeanTween.alpha(fg4, 0.25f, 10.5f).setEaseInOutQuart();
        else if(i > 1 && i < 6)
        {
            // Cues 2 to 5 map to fg5 children 0 to 3 through i - 2; cue 4, for example, drives
            // child 2. The child is reset to scale 0.15 and grows to 1 in 0.25s. Alpha reaches 0.8
            // in 0.05s, then fades to 0 from 0.07s over 1s.
            fg5.transform.GetChild(i-2).transform.localScale = new Vector3(0.15f, 0.15f, 1f);
            LeanTween.scale(fg5.transform.GetChild(i - 2).gameObject, new Vector3(1f,1f,1f), 0.25f).setEaseOutQuart();
            LeanTween.alpha(fg5.transform.GetChild(i - 2).gameObject, 0.8f, 0.05f).setEaseInOutQuad();
            LeanTween.alpha(fg5.transform.GetChild(i - 2).gameObject, 0f, 1f).setDelay(0.07f).setEaseInQuart();
        }
        else if (i == 6)
        {
            LeanTween.alpha(fg6, 0.2f, 3f).setEaseInOutQuart();
            // The X and Y ping-pongs have different periods (9s and 7s), so fg6's two-axis path
            // shifts from cycle to cycle.
            LeanTween.moveLocalX(fg6, -3.3f, 9f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.moveLocalY(fg6, 2f, 7f).setEaseInOutQuad().setLoopPingPong();
        }
        else if (i == 7) confettimaker.startConfetti();
        else if(i == 8)
        {
            // fg1's children spin full turns every 7s and 6s. fg2 and fg3 swing 50 degrees back
            // and forth with 2s and 3s legs. All the listed children fade to low alpha over 2s.
            LeanTween.rotateAround(fg1.transform.GetChild(0).gameObject, new Vector3(0f, 0f, 1.0f), 360f, 7f).setEaseLinear().setLoopClamp();
            LeanTween.rotateAround(fg1.transform.GetChild(1).gameObject, new Vector3(0f,0f, 1.0f), 360f, 6f).setEaseLinear().setLoopClamp();
            LeanTween.alpha(fg1.transform.GetChild(0).gameObject, 0.13f, 2f).setEaseInOutQuart();
            LeanTween.alpha(fg1.transform.GetChild(1).gameObject, 0.13f, 2f).setEaseInOutQuart();
            LeanTween.rotateAround(fg2, new Vector3(0f, 0f, 1.0f), 50f, 2f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.alpha(fg2.transform.GetChild(0).gameObject, 0.15f, 2f).setEaseInOutQuart();
            LeanTween.alpha(fg2.transform.GetChild(1).gameObject, 0.15f, 2f).setEaseInOutQuart();
            LeanTween.rotateAround(fg3, new Vector3(0f, 0f, 1.0f), 50f, 3f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.alpha(fg3.transform.GetChild(0).gameObject, 0.15f, 2f).setEaseInOutQuart();
            LeanTween.alpha(fg3.transform.GetChild(1).gameObject, 0.15f, 2f).setEaseInOutQuart();
        }
    }
    private void doHavaNagilaEffect(int i)
    {
        if(i == 1)
        {
            // rotateAround turns fg3 relative to its current orientation. Zeroing the angles and
            // resetting the scale first makes every cue 1 end at the same -180-degree pose and
            // shrink to 1.25 from the same start.
            LeanTween.cancel(fg3);
            fg3.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            fg3.transform.localScale = new Vector3(2f, 2.5f, 1f);
            LeanTween.rotateAround(fg3, new Vector3(0f, 0f, 1.0f), -180f, 0.6f).setEaseOutQuart();
            LeanTween.scale(fg3, new Vector3(1.25f, 1.25f, 1.25f), 0.5f).setEaseOutQuart();
        }
        else if (i == 2)
        {
            // Cue 2 starts an endless -360-degree spin on fg4 every 4s and a 25-degree rocking of
            // fg6, and fades both in.
            LeanTween.rotateAround(fg4, new Vector3(0f, 0f, 1f), -360f, 4f).setEaseLinear().setLoopClamp();
            LeanTween.alpha(fg6.transform.GetChild(0).gameObject, 0.95f, 1f);
            LeanTween.alpha(fg6.transform.GetChild(1).gameObject, 0.95f, 1f);
            LeanTween.rotateZ(fg6, 25f, 2f).setEaseInOutQuart().setLoopPingPong();
            LeanTween.alpha(fg4, 0.7f, 1f).setEaseInOutQuart();
        }
        else if(i == 3)
        {
            // Cue 3 only fades fg4 and fg6's children to 0. The loops from cue 2 are not cancelled
            // and keep running while invisible.
            LeanTween.alpha(fg4, 0f, 1f).setEaseInOutQuart();
            LeanTween.alpha(fg6.transform.GetChild(0).gameObject, 0f, 1f);
            LeanTween.alpha(fg6.transform.GetChild(1).gameObject, 0f, 1f);
        }
        else if (i == 4) confettimaker.startConfetti();
        else if(i == 5)
        {
            // fg7 and fg8 spin in opposite directions with 7s and 5s periods while fading to 0.3
            // over 4s.
            LeanTween.alpha(fg7, 0.3f, 4f);
            LeanTween.rotateAround(fg7, new Vector3(0f,0f, 1.0f), -360f, 7f).setEaseLinear().setLoopClamp();
            LeanTween.alpha(fg8, 0.3f, 4f);
            LeanTween.rotateAround(fg8, new Vector3(0f, 0f, 1.0f), 360f, 5f).setEaseLinear().setLoopClamp();
        }
    }
    private void doMerengueEffect(int i)
    {
        if(i == 1)
        {
            // Flash: scale is reset to 1.75 and grows to 2 over 1s. Alpha reaches 0.65 in 0.1s and
            // fades out from 0.15s over 1s.
            LeanTween.cancel(fg1);
            fg1.transform.localScale = new Vector3(1.75f, 1.75f, 1.75f);
            LeanTween.scale(fg1, new Vector3(2f, 2f, 2f), 1f).setEaseOutQuad();
            LeanTween.alpha(fg1, 0.65f, 0.1f).setEaseOutQuad();
            LeanTween.alpha(fg1, 0f, 1f).setEaseOutQuad().setDelay(0.15f);
        }
        else if (i == 2)
        {
            LeanTween.cancel(fg2);
            // Same reset-and-rise as doBaboonEffect cue 1, with z = -0.21.
            fg2.transform.localPosition = new Vector3(0f,-15f,-0.21f);
            LeanTween.moveLocalY(fg2, 15f, 0.65f).setEaseOutQuad();
        }
        else if (i == 3)
        {
            LeanTween.cancel(fg3);
            // Random.Range with int arguments excludes the maximum, so x is -2, -1, 0 or 1. fg3
            // then rises to y = 2 in 0.6s and falls to y = -7 from 0.62s, ending at 1.22s, while
            // turning 500 degrees over 1.3s.
            fg3.transform.localPosition = new Vector3(Random.Range(-2,2),-6.6f,-0.21f);
            LeanTween.rotateAround(fg3, new Vector3(0f, 0f, 1.0f), 500f, 1.3f);
            LeanTween.moveLocalY(fg3, 2f, 0.6f).setEaseOutQuart();
            LeanTween.moveLocalY(fg3, -7f, 0.6f).setEaseInQuart().setDelay(0.62f);
        }
        else if (i == 4)
        {
            LeanTween.cancel(fg4);
            // Same launch as cue 3 but higher (y = 2.75) and quicker: a 0.5s rise, a fall starting
            // at 0.52s, and a -200-degree turn.
            fg4.transform.localPosition = new Vector3(Random.Range(-2, 2), -6.6f, -0.21f);
            LeanTween.rotateAround(fg4, new Vector3(0f, 0f, 1.0f), -200f, 1.3f);
            LeanTween.moveLocalY(fg4, 2.75f, 0.5f).setEaseOutQuart();
            LeanTween.moveLocalY(fg4, -7f, 0.5f).setEaseInQuart().setDelay(0.52f);
        }
        else if (i == 5) confettimaker.startConfetti();
    }
    private void doSkipEffect(int i)
    {
        // Cues 1 and 2 slide fg1 to x = -1.75 and x = -18 respectively, each in 0.5s.
        if (i == 1) LeanTween.moveLocalX(fg1,-1.75f,0.5f).setEaseOutQuint();
        else if(i == 2) LeanTween.moveLocalX(fg1, -18f, 0.5f).setEaseOutQuint();
        else if (i == 3) confettimaker.startConfetti();
        else if(i == 4)
        {
            // Both children of fg2 reach full alpha in 0.08s, then fade out from 0.1s over 1s. Cue
            // 5 does the same for fg3.
            LeanTween.alpha(fg2.transform.GetChild(0).gameObject, 1.0f, 0.08f).setEaseLinear();
            LeanTween.alpha(fg2.transform.GetChild(1).gameObject, 1.0f, 0.08f).setEaseLinear();
            LeanTween.alpha(fg2.transform.GetChild(0).gameObject, 0f, 1f).setEaseLinear().setDelay(0.1f);
            LeanTween.alpha(fg2.transform.GetChild(1).gameObject, 0f, 1f).setEaseLinear().setDelay(0.1f);
        }
        else if (i == 5)
        {
            LeanTween.alpha(fg3.transform.GetChild(0).gameObject, 1.0f, 0.08f).setEaseLinear();
            LeanTween.alpha(fg3.transform.GetChild(1).gameObject, 1.0f, 0.08f).setEaseLinear();
            LeanTween.alpha(fg3.transform.GetChild(0).gameObject, 0f, 1f).setEaseLinear().setDelay(0.1f);
            LeanTween.alpha(fg3.transform.GetChild(1).gameObject, 0f, 1f).setEaseLinear().setDelay(0.1f);
        }
        else if (i == 6)
        {
            // Single flash: alpha rises to 0.5 in 0.1s and fades out from 0.15s over 0.75s.
            LeanTween.alpha(fg4, 0.5f, 0.1f).setEaseLinear();
            LeanTween.alpha(fg4, 0f, 0.75f).setEaseLinear().setDelay(0.15f);
        }
    }
    private void doSugarPlumEffect(int i)
    {
        if (i == 1)
        {
            // fg1 and fg2 travel toward opposite x targets (-13 and 13) on slow 13s and 11s
            // ping-pongs. Each also has a fast 0.15s or 0.12s vertical bob.
            LeanTween.moveLocalX(fg1, -13f, 13f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.moveLocalY(fg1, -0.9f, 0.15f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.moveLocalX(fg2, 13f, 11f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.moveLocalY(fg2, -0.7f, 0.12f).setEaseInOutQuad().setLoopPingPong();
        }
        else if (i == 2) confettimaker.startConfetti();
    }
    private void doWarmupEffect(int i)
    {
        if (i == 1)
        {
            // Cue 1 fades img1fade in and starts continuous motion on fg1 to fg5. The paired
            // periods (10/12s, 4/4.1s, 5/5.1s) differ slightly, so paired layers slowly drift out
            // of phase.
            LeanTween.alpha(img1fade, 1f, 0.75f).setEaseInOutQuart();
            LeanTween.rotateAround(fg1.transform.GetChild(0).gameObject, new Vector3(0f, 0f, 1.0f), 360f, 10.0f).setEaseLinear().setLoopClamp();
            LeanTween.rotateAround(fg1.transform.GetChild(1).gameObject, new Vector3(0f, 0f, 1.0f), 360f, 12f).setEaseLinear().setLoopClamp();
            LeanTween.alpha(fg1.transform.GetChild(0).gameObject, 0.68f, 0.75f).setEaseInOutQuart();
            LeanTween.alpha(fg1.transform.GetChild(1).gameObject, 0.68f, 0.78f).setEaseInOutQuart();

            LeanTween.rotateAround(fg2, new Vector3(0f, 0f, 1.0f), 50f, 4f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.alpha(fg2.transform.GetChild(0).gameObject, 0.5f, 0.75f).setEaseInOutQuart();
            LeanTween.alpha(fg2.transform.GetChild(1).gameObject, 0.5f, 0.75f).setEaseInOutQuart();

            LeanTween.rotateAround(fg3, new Vector3(0f, 0f, 1.0f), 50f, 4.1f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.alpha(fg3.transform.GetChild(0).gameObject, 0.5f, 0.75f).setEaseInOutQuart();
            LeanTween.alpha(fg3.transform.GetChild(1).gameObject, 0.5f, 0.75f).setEaseInOutQuart();

            LeanTween.rotateAround(fg4, new Vector3(0f, 0f, 1.0f), -40f, 5f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.alpha(fg4.transform.GetChild(0).gameObject, 0.25f, 0.75f).setEaseInOutQuart();
            LeanTween.alpha(fg4.transform.GetChild(1).gameObject, 0.25f, 0.75f).setEaseInOutQuart();

            LeanTween.rotateAround(fg5, new Vector3(0f, 0f, 1.0f), -40f, 5.1f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.alpha(fg5.transform.GetChild(0).gameObject, 0.25f, 0.75f).setEaseInOutQuart();
            LeanTween.alpha(fg5.transform.GetChild(1).gameObject, 0.25f, 0.75f).setEaseInOutQuart();
        }
        else if (i == 2) confettimaker.startConfetti();
        else if (i == 3)
        {
            // fg6's children pulse to scale 0.85 with 0.75s legs. Child 1 is delayed 0.3s, so the
            // two pulses stay offset.
            LeanTween.alpha(fg6.transform.GetChild(0).gameObject, 0.2f, 0.75f).setEaseInOutQuart();
            LeanTween.alpha(fg6.transform.GetChild(1).gameObject, 0.2f, 0.75f).setEaseInOutQuart();
            LeanTween.scale(fg6.transform.GetChild(0).gameObject, new Vector3(0.85f, 0.85f, 1.0f), 0.75f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.scale(fg6.transform.GetChild(1).gameObject, new Vector3(0.85f, 0.85f, 1.0f), 0.75f).setDelay(0.3f).setEaseInOutQuad().setLoopPingPong();
            
        }
    }
    private void doFifthEffect(int i)
    {
        if (i == 1)
        {
            // Same layout as doWarmupEffect cue 1 but faster: swings use 2/2.1s and 4/4.1s legs,
            // and fades reach lower alpha in 0.5s.
            LeanTween.alpha(img1fade, 1f, 0.75f).setEaseInOutQuart();
            LeanTween.rotateAround(fg1.transform.GetChild(0).gameObject, new Vector3(0f, 0f, 1.0f), 360f, 10.0f).setEaseLinear().setLoopClamp();
            LeanTween.rotateAround(fg1.transform.GetChild(1).gameObject, new Vector3(0f, 0f, 1.0f), 360f, 12f).setEaseLinear().setLoopClamp();
            LeanTween.alpha(fg1.transform.GetChild(0).gameObject, 0.48f, 0.5f).setEaseInOutQuart();
            LeanTween.alpha(fg1.transform.GetChild(1).gameObject, 0.48f, 0.5f).setEaseInOutQuart();

            LeanTween.rotateAround(fg2, new Vector3(0f, 0f, 1.0f), 50f, 2f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.alpha(fg2.transform.GetChild(0).gameObject, 0.35f, 0.5f).setEaseInOutQuart();
            LeanTween.alpha(fg2.transform.GetChild(1).gameObject, 0.35f, 0.5f).setEaseInOutQuart();

            LeanTween.rotateAround(fg3, new Vector3(0f, 0f, 1.0f), 50f, 2.1f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.alpha(fg3.transform.GetChild(0).gameObject, 0.35f, 0.5f).setEaseInOutQuart();
            LeanTween.alpha(fg3.transform.GetChild(1).gameObject, 0.35f, 0.5f).setEaseInOutQuart();

            LeanTween.rotateAround(fg4, new Vector3(0f, 0f, 1.0f), -40f, 4.0f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.alpha(fg4.transform.GetChild(0).gameObject, 0.25f, 0.5f).setEaseInOutQuart();
            LeanTween.alpha(fg4.transform.GetChild(1).gameObject, 0.25f, 0.5f).setEaseInOutQuart();

            LeanTween.rotateAround(fg5, new Vector3(0f, 0f, 1.0f), -40f, 4.1f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.alpha(fg5.transform.GetChild(0).gameObject, 0.25f, 0.5f).setEaseInOutQuart();
            LeanTween.alpha(fg5.transform.GetChild(1).gameObject, 0.25f, 0.5f).setEaseInOutQuart();
        }
        else if (i == 2) confettimaker.startConfetti();
        else if (i == 3)
        {
            // Reaches the grandchildren of fg8, children 0 to 3 of its first child, and fades each
            // to 0.2 over 2s.
            LeanTween.alpha(fg8.transform.GetChild(0).GetChild(0).gameObject, 0.2f, 2f).setEaseInOutQuart();
            LeanTween.alpha(fg8.transform.GetChild(0).GetChild(1).gameObject, 0.2f, 2f).setEaseInOutQuart();
            LeanTween.alpha(fg8.transform.GetChild(0).GetChild(2).gameObject, 0.2f, 2f).setEaseInOutQuart();
            LeanTween.alpha(fg8.transform.GetChild(0).GetChild(3).gameObject, 0.2f, 2f).setEaseInOutQuart();

        }
    }

    private void doBlowflyEffect(int i)
    {
        if(i == 1)
        {
            // Cue 1 dims fg3's three children to 0.25 over 1s. Cue 2 brings fg4 to local y = 0
            // over 3s, and cue 3 fades fg5 fully in over 3s.
            LeanTween.alpha(fg3.transform.GetChild(0).gameObject, 0.25f, 1f).setEaseInOutQuad();
            LeanTween.alpha(fg3.transform.GetChild(1).gameObject, 0.25f, 1f).setEaseInOutQuad();
            LeanTween.alpha(fg3.transform.GetChild(2).gameObject, 0.25f, 1f).setEaseInOutQuad();
        }
        else if (i == 2) LeanTween.moveLocalY(fg4, 0f, 3f).setEaseOutQuart();
        else if (i == 3) LeanTween.alpha(fg5, 1.0f, 3.0f).setEaseInOutQuad();
        else if (i == 4) confettimaker.startConfetti();
    }

}
