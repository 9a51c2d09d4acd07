/*
 * Drives per-song background animation for the partial BGController, mostly with LeanTween tweens
 * on the shared foreground objects fg1 to fg8 and their children. bgMove receives an integer cue
 * and routes it, by the current songname, to one effect method, which treats each cue value as a
 * separate step. The effect methods keep no state of their own except bg_vars[0], which the Barber
 * of Seville handler uses as a rotating index. Many steps start endless ping-pong or clamp loops
 * that keep running until a later cue cancels them, so cue order matters. toggleFreeplayBG is
 * separate and cycles two hard-wired child objects of fullbgobject through three display states.
 */
using UnityEngine;

public partial class BGController : MonoBehaviour
{
    /// <summary>
    /// Cycles through three states on each call: neither shown, then child 9 shown, then child 10
    /// shown, then back to neither. If both happen to be active, the second branch runs and leaves
    /// only child 10 active. Both paths assume fullbgobject's child 1 has at least eleven children,
    /// or GetChild throws.
    /// </summary>
    void toggleFreeplayBG()
    {
        GameObject freeplaybgm_obj = fullbgobject.transform.GetChild(1).GetChild(9).gameObject;
        GameObject freeplaybgk_obj = fullbgobject.transform.GetChild(1).GetChild(10).gameObject;

        if (!freeplaybgm_obj.activeSelf && !freeplaybgk_obj.activeSelf)
        {
            freeplaybgm_obj.SetActive(true);
        }
        else if (freeplaybgm_obj.activeSelf)
        {
            freeplaybgm_obj.SetActive(false);
            freeplaybgk_obj.SetActive(true);
        }
        else
        {
            freeplaybgm_obj.SetActive(false);
            freeplaybgk_obj.SetActive(false);
        }
        freeplaybgm_obj = null;
        freeplaybgk_obj = null;
    }
    public void bgMove(int i)
    {
        // Does nothing when either accessibility setting, reduced flashing or disabled song
        // backgrounds, is on. Cues therefore do not queue, and a handler only sees cues that
        // arrive while both settings are off.
        if (!(GlobalVariables.localsettings.acc_reduceflashing) && !(GlobalVariables.localsettings.acc_disablesongbgs))
        {
            // A songname with no case falls to the default and ignores the cue. Each handler also
            // ignores any cue value it does not check for.
            switch (songname)
            {
                case "mare":
                    doMareMove(i);
                    break;
                case "tundra":
                    doTundraEffect(i);
                    break;
                case "baboons":
                    doBaboonEffect(i);
                    break;
                case "anthem":
                    doAnthemEffect(i);
                    break;
                case "alsosprach":
                    doSprachEffect(i);
                    break;
                case "entertainer":
                    doEntertainerEffect(i);
                    break;
                case "ocanada":
                    doOCanadaEffect(i);
                    break;
                case "gladiators":
                    doGladiatorEffect(i);
                    break;
                case "ballgame":
                    doBallGameEffect(i);
                    break;
                case "eine":
                    doEineEffect(i);
                    break;
                case "blowfly":
                    doBlowflyEffect(i);
                    break;
                case "warmup":
                    doWarmupEffect(i);
                    break;
                case "sugarplum":
                    doSugarPlumEffect(i);
                    break;
                case "skiptomylou":
                    doSkipEffect(i);
                    break;
                case "merengue":
                    doMerengueEffect(i);
                    break;
                case "havanagila":
                    doHavaNagilaEffect(i);
                    break;
                case "beethovensfifth":
                    doFifthEffect(i);
                    break;
                case "godsave":
                    doGodSaveEffect(i);
                    break;
                case "williamtell":
                    doWilliamTellEffect(i);
                    break;
                case "bluedanube":
                    doDanubeEffect(i);
                    break;
                case "skabone":
                    doSkabirdEffect(i);
                    break;
                case "starsandstripes":
                    doStarsStripesEffect(i);
                    break;
                case "einefinal":
                    doEineFinalEffect(i);
                    break;
                case "auld":
                    doAuldEffect(i);
                    break;
                case "rosamunde":
                    doRosamundeEffect(i);
                    break;
                case "jarabe":
                    doJarabeEffect(i);
                    break;
                case "ode":
                    doOdeEffect(i);
                    break;
                case "birthday":
                    doBirthdayEffect(i);
                    break;
                case "areuready":
                    doAreUReadyEffect(i);
                    break;
                case "killbots":
                    doKillbotsEffect(i);
                    break;
                case "chopsticks":
                    doChopstickEffect(i);
                    break;
                case "jinglebells":
                    doJingleBellsEffect(i);
                    break;
                case "sakura":
                    doSakuraEffect(i);
                    break;
                case "lamars":
                    doLaMarsEffect(i);
                    break;
                case "silentnight":
                    doSilentNightEffect(i);
                    break;
                case "cmdrtokyo":
                    doCmdrTokyoEffect(i);
                    break;
                case "marsholst":
                    doMarsHolstEffect(i);
                    break;
                case "funiculi":
                    doFuniculiEffect(i);
                    break;
                case "gymnopedie":
                    doGymnopedieEffect(i);
                    break;
                case "omacdonald":
                    doMacDonaldEffect(i);
                    break;
                case "sailorshornpipe":
                    doHornpipeEffect(i);
                    break;
                case "stjamestrombonery":
                    doStJamesEffect(i);
                    break;
                case "odannyboy":
                    doDannyBoyEffect(i);
                    break;
                case "hallomountainking":
                    doMountainKingEffect(i);
                    break;
                case "flightofthebumblebee":
                    doBumbleBeeEffect(i);
                    break;
                case "wpmarch":
                    doWashingtonPostEffect(i);
                    break;
                case "saintsgomarchingin":
                    doSGMarchingEffect(i);
                    break;
                case "barberofseville":
                    doBarberofSevilleEffect(i);
                    break;
                case "dbtriverside":
                    doDBTRiversideEffect(i);
                    break;
                default:
                    break;
            }
        }
    }

    void doDBTRiversideEffect(int i)
    {
        if (i == 1)
        {
            // The four durations differ (0.45, 0.4, 0.35 and 0.3 seconds), so the pulses drift out
            // of step and do not flash together.
            LeanTween.alpha(fg6.transform.GetChild(0).gameObject, 0.9f, 0.45f).setLoopPingPong();
            LeanTween.alpha(fg6.transform.GetChild(1).gameObject, 0.9f, 0.4f).setLoopPingPong();
            LeanTween.alpha(fg7.transform.GetChild(0).gameObject, 0.9f, 0.35f).setLoopPingPong();
            LeanTween.alpha(fg7.transform.GetChild(1).gameObject, 0.9f, 0.3f).setLoopPingPong();
        }
        else if (i == 2)
        {
            // The ping-pong loops from cue 1 would go on forever, so they are cancelled before the
            // fade-out. Without this, the loops and the fade would both drive the same alpha.
            LeanTween.cancel(fg6.transform.GetChild(0).gameObject);
            LeanTween.cancel(fg6.transform.GetChild(1).gameObject);
            LeanTween.cancel(fg7.transform.GetChild(0).gameObject);
            LeanTween.cancel(fg7.transform.GetChild(1).gameObject);
            LeanTween.alpha(fg6.transform.GetChild(0).gameObject, 0f, 1f);
            LeanTween.alpha(fg6.transform.GetChild(1).gameObject, 0f, 1f);
            LeanTween.alpha(fg7.transform.GetChild(0).gameObject, 0f, 1f);
            LeanTween.alpha(fg7.transform.GetChild(1).gameObject, 0f, 1f);
        }
        else if (i == 3)
        {
            LeanTween.alpha(fg8, 0.9f, 1.5f).setEaseInOutQuad();
        }
        else if (i == 4)
        {
            LeanTween.alpha(fg8, 0f, 1.5f).setEaseInOutQuad();
        }
        else if (i == 8)
        {
            // Cue 8 starts confetti here and in every handler below.
            confettimaker.startConfetti();
        }
    }

    void doBarberofSevilleEffect(int i)
    {
        if (i == 1)
        {
            // bg_vars[0] picks which of fg5's first three children flashes. It steps 0, 1, 2, then
            // wraps to 0, so a value of 2 flashes child 2 and is then reset to 0. fg5 needs at
            // least three children.
            GameObject thespotlight = fg5.transform.GetChild((int)bg_vars[0]).gameObject;
            // Cancelling first stops a flash still running on this spotlight from an earlier cue,
            // so its fade-out cannot cut into the new flash.
            LeanTween.cancel(thespotlight);
            LeanTween.alpha(thespotlight, 0.65f, 0.08f).setOnComplete(() =>
            {
                LeanTween.alpha(thespotlight, 0f, 0.25f).setEaseInQuart();
                thespotlight = null;
            });
            bg_vars[0]++;
            if (bg_vars[0] > 2)
            {
                bg_vars[0] = 0;
            }
        }
        else if (i == 2)
        {
            LeanTween.cancel(fg2);
            // The position is reset on every cue 2, so the 14-second drift always starts from the
            // same point. The fade-in takes 4 seconds and the fade-out starts at 10 seconds, so
            // the object is fully faded just as the move ends at 14 seconds.
            fg2.transform.localPosition = new Vector3(5.43f, -7.72f, -0.15f);
            LeanTween.moveLocal(fg2, new Vector3(-5.83f, 1.84f, -0.15f), 14f).setEaseInOutQuad();
            LeanTween.alpha(fg2, 0.95f, 4f);
            LeanTween.alpha(fg2, 0f, 4f).setDelay(10f);
        }
        else if (i == 3)
        {
            LeanTween.alpha(fg4, 0.8f, 5f);
            LeanTween.moveLocalX(fg4, 0f, 5f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.moveLocalY(fg4, -1f, 6f).setEaseInOutQuad().setLoopPingPong();
        }
        else if (i == 4)
        {
            // The two layers turn at different periods, 11 and 23 seconds, and setLoopClamp keeps
            // them turning until they are cancelled.
            LeanTween.rotateAroundLocal(fg6, new Vector3(0f, 0f, 1f), -360f, 11f).setEaseLinear().setLoopClamp();
            LeanTween.rotateAroundLocal(fg7, new Vector3(0f, 0f, 1f), -360f, 23f).setEaseLinear().setLoopClamp();
            LeanTween.alpha(fg6, 0.2f, 5f);
            LeanTween.alpha(fg7, 0.2f, 5f);
        }
        else if (i == 5)
        {
            // Only cue 5 calls goBeatless. Cue 6 repeats the same staggered flash at a lower peak
            // alpha.
            gamecontroller.goBeatless();
            LeanTween.cancel(fg5.transform.GetChild(0).gameObject);
            LeanTween.cancel(fg5.transform.GetChild(1).gameObject);
            LeanTween.cancel(fg5.transform.GetChild(2).gameObject);
            LeanTween.alpha(fg5.transform.GetChild(0).gameObject, 0.9f, 0.1f);
            LeanTween.alpha(fg5.transform.GetChild(1).gameObject, 0.9f, 0.1f);
            LeanTween.alpha(fg5.transform.GetChild(2).gameObject, 0.9f, 0.1f);
            // Fade-outs start at 0.15, 0.25 and 0.35 seconds, 0.05 seconds or more after each
            // 0.1-second fade-in has ended. This ripples the three lights in child order.
            LeanTween.alpha(fg5.transform.GetChild(0).gameObject, 0f, 0.3f).setDelay(0.15f);
            LeanTween.alpha(fg5.transform.GetChild(1).gameObject, 0f, 0.3f).setDelay(0.25f);
            LeanTween.alpha(fg5.transform.GetChild(2).gameObject, 0f, 0.3f).setDelay(0.35f);
        }
        else if (i == 6)
        {
            LeanTween.cancel(fg5.transform.GetChild(0).gameObject);
            LeanTween.cancel(fg5.transform.GetChild(1).gameObject);
            LeanTween.cancel(fg5.transform.GetChild(2).gameObject);
            LeanTween.alpha(fg5.transform.GetChild(0).gameObject, 0.7f, 0.1f);
            LeanTween.alpha(fg5.transform.GetChild(1).gameObject, 0.7f, 0.1f);
            LeanTween.alpha(fg5.transform.GetChild(2).gameObject, 0.7f, 0.1f);
            LeanTween.alpha(fg5.transform.GetChild(0).gameObject, 0f, 0.3f).setEaseInQuart().setDelay(0.15f);
            LeanTween.alpha(fg5.transform.GetChild(1).gameObject, 0f, 0.3f).setEaseInQuart().setDelay(0.25f);
            LeanTween.alpha(fg5.transform.GetChild(2).gameObject, 0f, 0.3f).setEaseInQuart().setDelay(0.35f);
        }
        else if (i == 8)
        {
            confettimaker.startConfetti();
        }
    }

    void doSGMarchingEffect(int i)
    {
        if (i == 1)
        {
            // Stops any earlier march still running, including the endless vertical bob, before
            // snapping back to the start position with alpha 0. The fade-in therefore always
            // starts from invisible.
            LeanTween.cancel(fg1);
            fg1.transform.localPosition = new Vector3(1f, -1f, -0.1f);
            fg1.transform.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
            LeanTween.cancel(fg1);
            LeanTween.alpha(fg1, 0.75f, 2f);
            // The vertical bob loops on while the 8-second horizontal move and the fade-out that
            // follows it run. It keeps going even after the object is invisible, until the next
            // cue 1 cancels it.
            LeanTween.moveLocalY(fg1, -3f, 2f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.moveLocalX(fg1, -0.9f, 8f).setEaseInOutQuart().setOnComplete(() =>
            {
                LeanTween.alpha(fg1, 0f, 2f).setEaseInOutQuart();
            });
        }
        else if (i == 2)
        {
            LeanTween.cancel(fg2);
            fg2.transform.localPosition = new Vector3(-1.35f, -0.6f, -0.15f);
            fg2.transform.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
            LeanTween.cancel(fg2);
            LeanTween.alpha(fg2, 0.75f, 2f);
            LeanTween.moveLocalY(fg2, -2f, 2f).setEaseInOutQuad().setLoopPingPong();
            // Same pattern as cue 1 for fg2, but with a longer 13-second crossing.
            LeanTween.moveLocalX(fg2, 1.25f, 13f).setEaseInOutQuart().setOnComplete(() =>
            {
                LeanTween.alpha(fg2, 0f, 2f).setEaseInOutQuart();
            });
        }
        else if (i == 3)
        {
            // Each child flashes to 0.95 and then fades out over 0.3 seconds from its completion
            // callback. The second child starts 0.05 seconds later, so the pair flickers in
            // sequence.
            LeanTween.alpha(fg4.transform.GetChild(0).gameObject, 0.95f, 0.3f).setEaseOutQuad().setOnComplete(() =>
            {
                LeanTween.alpha(fg4.transform.GetChild(0).gameObject, 0f, 0.3f).setEaseInQuad();
            });
            LeanTween.alpha(fg4.transform.GetChild(1).gameObject, 0.95f, 0.3f).setDelay(0.05f).setEaseOutQuad().setOnComplete(() =>
            {
                LeanTween.alpha(fg4.transform.GetChild(1).gameObject, 0f, 0.3f).setEaseInQuad();
            });
        }
        else if (i == 4)
        {
            LeanTween.alpha(fg5.transform.GetChild(0).gameObject, 0.95f, 0.3f).setEaseOutQuad().setOnComplete(() =>
            {
                LeanTween.alpha(fg5.transform.GetChild(0).gameObject, 0f, 0.3f).setEaseInQuad();
            });
            LeanTween.alpha(fg5.transform.GetChild(1).gameObject, 0.95f, 0.3f).setDelay(0.05f).setEaseOutQuad().setOnComplete(() =>
            {
                LeanTween.alpha(fg5.transform.GetChild(1).gameObject, 0f, 0.3f).setEaseInQuad();
            });
        }
        else if (i == 5)
        {
            LeanTween.alpha(fg3, 0.9f, 3f).setEaseOutQuart();
            // Parent and child fade together, but the child peaks at 0.75 rather than 0.9. Cue 6
            // fades both back to zero.
            LeanTween.alpha(fg3.transform.GetChild(0).gameObject, 0.75f, 3f).setEaseOutQuart();
        }
        else if (i == 6)
        {
            LeanTween.alpha(fg3, 0f, 3f).setEaseOutQuart();
            LeanTween.alpha(fg3.transform.GetChild(0).gameObject, 0f, 3f).setEaseOutQuart();
        }
        else if (i == 8)
        {
            confettimaker.startConfetti();
        }
    }

    void doWashingtonPostEffect(int i)
    {
        // These are separate if statements, not an else-if chain, and the final else belongs only
        // to the i == 4 test. Cue 8 still reaches the confetti because it fails every earlier
        // test.
        if (i == 1)
        {
            LeanTween.alpha(fg5, 0.75f, 1.5f).setEaseInOutQuad();
        }
        if (i == 2)
        {
            LeanTween.alpha(fg5, 0f, 1.5f).setEaseInOutQuad();
        }
        if (i == 3)
        {
            // A 0.1-second fade-in, then a 0.71-second fade-out starting at 0.15 seconds. The
            // second child runs the same timing shifted by 0.05 seconds.
            LeanTween.alpha(fg6.transform.GetChild(0).gameObject, 0.8f, 0.1f);
            LeanTween.alpha(fg6.transform.GetChild(1).gameObject, 0.8f, 0.1f).setDelay(0.05f);
            LeanTween.alpha(fg6.transform.GetChild(0).gameObject, 0f, 0.71f).setDelay(0.15f);
            LeanTween.alpha(fg6.transform.GetChild(1).gameObject, 0f, 0.71f).setDelay(0.2f);
        }
        if (i == 4)
        {
            LeanTween.alpha(fg7.transform.GetChild(0).gameObject, 0.8f, 0.1f);
            LeanTween.alpha(fg7.transform.GetChild(1).gameObject, 0.8f, 0.1f).setDelay(0.05f);
            LeanTween.alpha(fg7.transform.GetChild(0).gameObject, 0f, 0.71f).setDelay(0.15f);
            LeanTween.alpha(fg7.transform.GetChild(1).gameObject, 0f, 0.71f).setDelay(0.2f);
        }
        else if (i == 8)
        {
            confettimaker.startConfetti();
        }

    }

    void doBumbleBeeEffect(int i)
    {
        if (i == 1)
        {
            // The child sways and wobbles on endless loops while the parent runs a timed rotation
            // sequence.
            LeanTween.rotateLocal(fg4.transform.GetChild(0).gameObject, new Vector3(0f, 0f, -9f), 1f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.moveLocalX(fg4.transform.GetChild(0).gameObject, -12f, 5f).setEaseInOutQuad().setLoopPingPong();
            // The delays chain the three parent rotations. It turns to -90 over 8 seconds, then to
            // -40 at 8.01 seconds taking until about 12 seconds, then from 12.1 seconds swings to
            // -85 and back forever.
            LeanTween.rotateZ(fg4, -90f, 8f).setEaseInOutQuad();
            LeanTween.rotateZ(fg4, -40f, 4f).setEaseInOutQuad().setDelay(8.01f);
            LeanTween.rotateZ(fg4, -85f, 8f).setEaseInOutQuad().setDelay(12.1f).setLoopPingPong();
        }
        else if (i == 8)
        {
            confettimaker.startConfetti();
        }
    }
    void doMountainKingEffect(int i)
    {
        if (i == 1)
        {
            // Cues 1 and 2 set fg4 to two vertical positions, -9 and -19.5, with a quick
            // 0.3-second ease out and ease in.
            LeanTween.moveLocalY(fg4, -9f, 0.3f).setEaseOutQuart();
        }
        else if (i == 2)
        {
            LeanTween.moveLocalY(fg4, -19.5f, 0.3f).setEaseInQuart();
        }
        else if (i == 3)
        {
            // Tweens the sprite tint from white to black over 0.6 seconds while keeping alpha at
            // 1, so the sprite darkens without fading. fg2 flashes fully on for 0.04 seconds, then
            // fades from 0.09 seconds.
            SpriteRenderer trollsprite = fg4.transform.GetComponent<SpriteRenderer>();
            LeanTween.value(1f, 0f, 0.6f).setEaseLinear().setOnUpdate((float val) =>
            {
                trollsprite.color = new Color(val, val, val, 1f);
            });
            LeanTween.alpha(fg2, 1f, 0.04f);
            LeanTween.alpha(fg2, 0f, 0.7f).setDelay(0.09f).setEaseInOutQuad();
        }
        else if (i == 4)
        {
            LeanTween.rotateAroundLocal(fg5, new Vector3(0f, 0f, 1f), -360f, 15f).setEaseLinear().setLoopClamp();
        }
        else if (i == 5)
        {
            LeanTween.alpha(fg3, 0.3f, 3f);
            // Snapping to -3 degrees first makes the ping-pong to +3 degrees a sway that is even
            // on both sides of zero.
            fg4.transform.localEulerAngles = new Vector3(0f, 0f, -3f);
            LeanTween.rotateZ(fg4, 3f, 0.75f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.scaleY(fg4, 1.25f, 1f).setEaseInOutQuart().setLoopPingPong();
        }
        else if (i == 6 || i == 7)
        {
            // Cues 6 and 7 map to children 0 and 1 through i - 6. For example, cue 7 flashes child
            // 1.
            LeanTween.alpha(fg6.transform.GetChild(i - 6).gameObject, 0.7f, 0.05f);
            LeanTween.alpha(fg6.transform.GetChild(i - 6).gameObject, 0f, 0.9f).setDelay(0.09f);
        }
        else if (i == 8)
        {
            confettimaker.startConfetti();
        }
    }
    void doDannyBoyEffect(int i)
    {
        if (i == 1)
        {
            LeanTween.cancel(fg2);
            // Cancelling and zeroing alpha before the reposition makes a repeated cue 1 restart
            // from invisible at the left start point.
            fg2.transform.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
            LeanTween.alpha(fg2, 0.75f, 6f);
            fg2.transform.localPosition = new Vector3(-6.45f, -4.75f, -0.25f);
            LeanTween.moveLocalY(fg2, 0f, 10f).setEaseInOutQuad();
            // The rise to 0 takes 10 seconds, and the dip to -1 starts at 10.1 seconds. The
            // fade-out starts at 25 seconds and lasts 5 seconds, so it ends at 30 seconds together
            // with the horizontal crossing.
            LeanTween.moveLocalY(fg2, -1f, 10f).setDelay(10.1f).setEaseInOutQuad();
            LeanTween.alpha(fg2, 0f, 5f).setDelay(25f);
            LeanTween.moveLocalX(fg2, 6.45f, 30f).setEaseLinear();
        }
        else if (i == 2)
        {
            LeanTween.alpha(fg3, 1f, 0.9f);
            LeanTween.rotateAroundLocal(fg3, new Vector3(0f, 0f, 1f), 360f, 15f).setLoopClamp().setEaseLinear();
        }
        else if (i == 3)
        {
            LeanTween.alpha(fg1.transform.GetChild(2).gameObject, 0.25f, 2f);
            LeanTween.rotateAroundLocal(fg1.transform.GetChild(2).gameObject, new Vector3(0f, 0f, 1f), 360f, 25f).setLoopClamp().setEaseLinear();
        }
        else if (i == 4)
        {
            // Cue 4 replaces the cue 2 and cue 3 visuals. It fades fg3 and child 2 to zero and
            // brings in children 1, 3 and 5 and fg4. The rotations from cues 2 and 3 are not
            // cancelled, so those objects keep turning while transparent.
            LeanTween.alpha(fg1.transform.GetChild(1).gameObject, 1f, 5f);
            LeanTween.alpha(fg1.transform.GetChild(5).gameObject, 1f, 5f);
            LeanTween.alpha(fg3, 0f, 2f);
            LeanTween.alpha(fg1.transform.GetChild(2).gameObject, 0f, 2f);
            LeanTween.alpha(fg1.transform.GetChild(3).gameObject, 0.5f, 2f);
            LeanTween.rotateAroundLocal(fg1.transform.GetChild(3).gameObject, new Vector3(0f, 0f, 1f), 360f, 15f).setLoopClamp().setEaseLinear();
            LeanTween.alpha(fg4, 0.4f, 2f);
            // Scale and rotation loops run on fg4 at the same time: a 3-second stretch ping-pong
            // and a 30-second turn.
            LeanTween.scale(fg4, new Vector3(10f, 50f, 1f), 3f).setEaseInOutQuad().setLoopPingPong();
            LeanTween.rotateAroundLocal(fg4, new Vector3(0f, 0f, 1f), 360f, 30f).setLoopClamp().setEaseLinear();
        }
        else if (i == 8)
        {
            confettimaker.startConfetti();
        }
    }

    void doStJamesEffect(int i)
    {
        if (i == 1)
        {
            // Raises animator layer 1's weight from 0 to 1 over 1 second. Cue 2 lowers it back to
            // 0 over 3 seconds. Cue 3 restarts the singing state without touching the weight, so
            // it only shows while the weight is above zero.
            LeanTween.value(0f, 1f, 1f).setEaseInOutQuart().setOnUpdate((float val) =>
            {
                bg_animator.SetLayerWeight(1, val);
            });
            bg_animator.Play("stjames_face_sing");
            LeanTween.alpha(fg2.transform.GetChild(2).gameObject, 1f, 2f);
            LeanTween.alpha(fg2.transform.GetChild(3).gameObject, 0.15f, 2f);
        }
        else if (i == 2)
        {
            LeanTween.value(1f, 0f, 3f).setEaseInOutQuart().setOnUpdate((float val) =>
            {
                bg_animator.SetLayerWeight(1, val);
            });
            LeanTween.alpha(fg2.transform.GetChild(2).gameObject, 0f, 2f);
            LeanTween.alpha(fg2.transform.GetChild(3).gameObject, 0f, 2f);
        }
        else if (i == 3)
        {
            bg_animator.Play("stjames_face_sing");
        }
        else if (i == 5)
        {
            // The fade-out is set to start at 0.65 seconds, before the 1-second fade-in would
            // finish, so both tweens target fg3's alpha during that overlap.
            LeanTween.alpha(fg3, 0.9f, 1f).setEaseOutQuart();
            LeanTween.alpha(fg3, 0f, 2f).setDelay(0.65f).setEaseInQuart();
        }
        else if (i == 6)
        {
            // The pose and position are reset on each cue 6. The fade-in takes 4 seconds and the
            // fade-out runs from 4.1 to about 14.1 seconds, just before the 15-second rise and
            // tilt end.
            fg4.transform.localPosition = new Vector3(2f, -7f, -5.3f);
            fg4.transform.localEulerAngles = new Vector3(0f, -10f, 0f);
            LeanTween.alpha(fg4, 0.35f, 4f).setEaseInOutQuart();
            LeanTween.alpha(fg4, 0f, 10f).setDelay(4.1f).setEaseInOutQuart();
            LeanTween.moveLocalY(fg4, -4f, 15f).setEaseLinear();
            LeanTween.rotateZ(fg4, 20f, 15f).setEaseLinear();
        }
        else if (i == 7)
        {
            // Fades child 2 slowly over 10 seconds. Cue 2 fades the same child over 2 seconds.
            LeanTween.alpha(fg2.transform.GetChild(2).gameObject, 0f, 10f);
        }
        else if (i == 8)
        {
            confettimaker.startConfetti();
        }
    }

}
