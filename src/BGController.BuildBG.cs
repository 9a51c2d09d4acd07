/*
 * Styles the gameplay background for one track key. buildBG stores the key in songname, then runs
 * a chain of string comparisons that picks at most one branch. A branch may set the confetti
 * palette on confettimaker, write the tick fields tickontempo and tickspeed, start manualTick or
 * tickbg by InvokeRepeating, name an effect for doBGEffect, and start LeanTween tweens on fg1 to
 * fg8, bgplane, fullbgobject or their children. The objects and fields belong to the rest of the
 * BGController partial class. The branches differ only in which of these steps they take and with
 * what values.
 */
using System;
using UnityEngine;

public partial class BGController : MonoBehaviour {

/// <summary>
/// A key that matches no branch only sets songname. No branch stops tweens or repeating invokes
/// begun earlier, so a second call adds its own on top of any still running.
/// </summary>
private void buildBG(string s) {
  songname = s;
  if(s == "mare") {
    // Replacing confcolors with a new one-element array leaves a single confetti colour. Branches
    // that instead write indexes 0 to 2 into the existing array need it to hold at least three
    // entries already, or the write throws IndexOutOfRangeException.
    confettimaker.confcolors = new Color[1];
    confettimaker.confcolors[0] = new Color(1f,1f,1f,1f);
    
    // The eight pieces sit in two rows of four, with x at -6, -2.5, 1 and 4.5, each 3.5 apart.
    // This row is at y = -2 - 6 = -8, and the row below is at 2 + 6 = 8.
    fg1.transform.localPosition = new Vector3(-6, -2f-6f, 0.00f);
    fg2.transform.localPosition = new Vector3(-2.5f, -2f-6f, 0.00f);
    fg3.transform.localPosition = new Vector3(1f, -2f-6f, 0.00f);
    fg4.transform.localPosition = new Vector3(4.5f, -2f-6f, 0.00f);

    fg5.transform.localPosition = new Vector3(-6f, 2f+6f, 0.00f);
    fg6.transform.localPosition = new Vector3(-2.5f, 2f+6f, 0.00f);
    fg7.transform.localPosition = new Vector3(1f, 2f+6f, 0.00f);
    fg8.transform.localPosition = new Vector3(4.5f, 2f+6f, 0.00f);

    // Turning fg5 to fg8 by 180 degrees and also mirroring x with the -1 scale below nets out to a
    // top-to-bottom flip. The turn negates both axes and the scale undoes the x part, so each
    // upper piece is drawn upside down but not mirrored left to right.
    fg5.transform.localEulerAngles = new Vector3(0f,0f,180f);
    fg6.transform.localEulerAngles = new Vector3(0f,0f,180f);
    fg7.transform.localEulerAngles = new Vector3(0f,0f,180f);
    fg8.transform.localEulerAngles = new Vector3(0f,0f,180f);

fg5.transform.localScale = new Vector3(-1f,1f,1f);
fg6.transform.localScale = new Vector3(-1f,1f,1f);
fg7.transform.localScale = new Vector3(-1f,1f,1f);
fg8.transform.localScale = new Vector3(-1f,1f,1f);

    doBGEffect("spiral");
  } else if(s == "anthem") {
    tickontempo = false;
    tickspeed = 1f;
    // InvokeRepeating calls manualTick by name, first after 0.75 s and then every 1 s. A rename of
    // that method is not caught by the compiler.
    InvokeRepeating("manualTick",0.75f,1f);
    // setLoopClamp moves fg2 to the target over 8 s and then restarts from where it began, so the
    // slide repeats with a jump back.
    LeanTween.moveLocal(fg2,new Vector3(-1.68f,0.3f,-0.21f),8f).setEaseLinear().setLoopClamp();
    // Only indexes 0 to 2 are written, so the existing array and any colours past index 2 are
    // kept.
    confettimaker.confcolors[0] = new Color(1f,1f,1f);
    confettimaker.confcolors[1] = new Color(1f,0f,0f);
    confettimaker.confcolors[2] = new Color(0f,0f,1f);
    doBGEffect("spiralslower");
  } else if(s == "skiptomylou") {
    // tickbg repeats every 0.75 s only while testing_animations is set; otherwise this branch
    // starts no timer.
    if(testing_animations) InvokeRepeating("tickbg", 1f, 0.75f);
    // setLoopPingPong runs a tween to its target and back without end. One 0.42 s tilt leg lasts
    // two 0.21 s bob legs, and the tilt starts 0.05 s later.
    LeanTween.moveLocalY(fg1,0.45f,0.21f).setEaseInOutQuart().setLoopPingPong();
    LeanTween.rotateZ(fg1,5f,0.42f).setDelay(0.05f).setEaseInOutQuart().setLoopPingPong();
    LeanTween.rotateZ(fg2,15f,0.50f).setEaseInOutQuad().setLoopPingPong();
    LeanTween.rotateZ(fg3,-15f,0.50f).setEaseInOutQuad().setLoopPingPong();
    // fg4 starts 0.25 s behind fg2 and fg3, which is half of their shared 0.50 s leg.
    LeanTween.rotateZ(fg4,179f,0.50f).setDelay(0.25f).setEaseInOutQuad().setLoopPingPong();
    confettimaker.confcolors[0] = new Color(1f,1f,1f);
    confettimaker.confcolors[1] = new Color(0.5f,0.5f,0.5f);
    confettimaker.confcolors[2] = new Color(0.75f,0.75f,0.75f);
    doBGEffect("spiralslower");
  } else if(s == "merengue") {
    // Only the palette and the effect change for this key; tickontempo and tickspeed keep whatever
    // values they held.
    confettimaker.confcolors[0] = new Color(1f,0.75f,1f);
    confettimaker.confcolors[1] = new Color(0.5f,1f,1f);
    confettimaker.confcolors[2] = new Color(1f,1f,0.5f);
    doBGEffect("spiral");
  } else if(s == "baboons") {
    tickontempo = false;
    tickspeed = 1f;
    InvokeRepeating("manualTick",0.50f,3.0f);
    confettimaker.confcolors[0] = new Color(1f,1f,1f);
    confettimaker.confcolors[1] = new Color(1f,1f,1f);
    confettimaker.confcolors[2] = new Color(1f,1f,1f);
    LeanTween.moveLocalY(fg1,-1.5f,1.00f).setEaseInOutQuad().setLoopPingPong();
    // The scale tween starts 0.4 s after the 1 s bob, and both use 1 s legs, so the stretch trails
    // the bob by 0.4 s on every leg.
    LeanTween.scale(fg1,new Vector3(1.4f,1.52f,1f),1).setDelay(0.4f).setEaseInOutQuart().setLoopPingPong();
    doBGEffect("spiralslower");
  } else if(s == "warmup") {
    doBGEffect("spiralslowest");
    tickontempo = false;
    confettimaker.confcolors = new Color[2];
    confettimaker.confcolors[0] = new Color(0.5f,0f,0.5f);
    confettimaker.confcolors[1] = new Color(0.0f,0.5f,0.0f);
  } else if(s == "tundra") {
    // No palette is set, so confetti keeps the colours confcolors held when buildBG ran.
    tickontempo = false;
    tickspeed = 3.85f;
    InvokeRepeating("manualTick",0.50f,4.0f);
    LeanTween.moveLocalY(fg5,2f,1.00f).setEaseInOutQuad().setLoopPingPong();
  } else if(s == "ode") {
    tickontempo = false;
    tickspeed = 3.85f;
    confettimaker.confcolors = new Color[1];
    confettimaker.confcolors[0] = new Color(1f,1f,1f);
    // Two tweens on different axes of the same child run together: x slides to -39.90 and restarts
    // every 15 s, while y ping-pongs on 16 s legs. The combined path repeats only every 480 s, the
    // least common multiple of the 15 s and 32 s cycles.
    LeanTween.moveLocalX(bgplane.transform.GetChild(0).gameObject,-39.90f,15.00f).setEaseLinear().setLoopClamp();
    LeanTween.moveLocalY(bgplane.transform.GetChild(0).gameObject,2.50f,16.00f).setEaseInOutQuad().setLoopPingPong();
  } else if(s == "blowfly") {
    confettimaker.confcolors[0] = new Color(1f,1f,1f);
    confettimaker.confcolors[1] = new Color(1f,1f,0.5f);
    confettimaker.confcolors[2] = new Color(1f,0.5f,1f);
    tickontempo = false;
    tickspeed = 3.85f;
    InvokeRepeating("manualTick",0.50f,4.0f);
    // A -360 degree turn per 8 s loop ends where it began, so the clamp restart is seamless and
    // fg1 spins steadily.
    LeanTween.rotateAroundLocal(fg1,new Vector3(0f,0f,1f),-360f,8.00f).setEaseLinear().setLoopClamp();
    LeanTween.moveLocalX(fg2,-25f,10.00f).setEaseInOutQuint().setLoopPingPong();
    LeanTween.moveLocalX(fg3,-0.44f,1.00f).setEaseLinear().setLoopClamp();
    LeanTween.moveLocalX(fg4,0.4f,2.00f).setEaseInOutQuad().setLoopPingPong();
    // fg4 carries three looping tweens at once, a move, a turn and a scale, on 2, 6 and 3.4 s
    // legs.
    LeanTween.rotateAroundLocal(fg4,new Vector3(0,0,1),-6f,6.00f).setEaseInOutQuad().setLoopPingPong();
    LeanTween.scale(fg4,new Vector3(0.94f,0.94f,1),3.4f).setEaseInOutQuad().setLoopPingPong();
    // Children 1 and 2 of fg4 swing in opposite directions, -39 and +39 degrees, in 0.08 s legs
    // started 0.05 s apart. fg4 must have at least three children, since GetChild throws on a
    // missing index.
    LeanTween.rotateAroundLocal(fg4.transform.GetChild(1).gameObject,new Vector3(0,0,1),-39,0.08f).setDelay(0.2f).setEaseInOutQuad().setLoopPingPong();
    LeanTween.rotateAroundLocal(fg4.transform.GetChild(2).gameObject,new Vector3(0,0,1),39f,0.08f).setDelay(0.25f).setEaseInOutQuad().setLoopPingPong();
    LeanTween.rotateAroundLocal(fg5,new Vector3(0f,0f,1),-360f,10.00f).setEaseLinear().setLoopClamp();
  } else if(s == "alsosprach") {
    doBGEffect("spiralslowest");
    tickontempo = false;
    tickspeed = 1.95f;
    InvokeRepeating("manualTick",0.50f,3.0f);
  } else if(s == "gladiators") {
    confettimaker.confcolors = new Color[3];
    confettimaker.confcolors[0] = new Color(1f,0f,0f);
    confettimaker.confcolors[1] = new Color(1f,1f,1f);
    confettimaker.confcolors[2] = new Color(1f,1f,0f);
    tickontempo = false;
    tickspeed = 0.35f;
    if(testing_animations) InvokeRepeating("tickbg", 1f, 1f);
  } else if(s == "godsave") {
    doBGEffect("spiralslowest");
    tickontempo = false;
    tickspeed = 1.5f;
    InvokeRepeating("manualTick",0.50f,2.0f);
    confettimaker.confcolors[0] = new Color(1f,1f,1f);
    confettimaker.confcolors[1] = new Color(1f,0.02f,0.2f);
    confettimaker.confcolors[2] = new Color(0f,0.2f,1f);
  } else if(s == "eine") {
    doBGEffect("spiralslowest");
    LeanTween.moveLocalX(fg1,-30.85f,20.00f).setEaseLinear().setLoopClamp();
    LeanTween.rotateZ(fg6,-30f,2.00f).setEaseInOutQuad().setLoopPingPong();
    // fg7 starts 1.5 s into fg6's 2 s leg, so the two sway out of step.
    LeanTween.rotateZ(fg7,-30f, 2.00f).setDelay(1.5f).setEaseInOutQuad().setLoopPingPong();
    // tickontempo is not written in this branch, so it keeps its earlier value.
    tickspeed = 0.35f;
    confettimaker.confcolors = new Color[3];
    confettimaker.confcolors[0] = new Color(0.92f,0.75f,0.85f);
    confettimaker.confcolors[1] = new Color(1f,0.8f,1f);
    confettimaker.confcolors[2] = new Color(1f,1f,1f);
  } else if(s == "sugarplum") {
    doBGEffect("spiralslowest");
    tickontempo = false;
    tickspeed = 0.50f;
    InvokeRepeating("manualTick",0.50f,1f);
    confettimaker.confcolors = new Color[2];
    confettimaker.confcolors[0] = new Color(0.91f,0.91f,0.81f);
    confettimaker.confcolors[1] = new Color(0.82f,0.82f,0.76f);
  } else if(s == "havanagila") {
    confettimaker.confcolors[0] = new Color(1f,1f,1f);
    confettimaker.confcolors[1] = new Color(0.85f,0.85f,0.85f);
    confettimaker.confcolors[2] = new Color(0.75f,0.75f,0.75f);
    tickontempo = false;
    // No ease is given, so this 25 s clamp loop of bgplane uses LeanTween's default ease.
    LeanTween.moveLocal(bgplane,new Vector3(-0.12f, -2f, 10),25f).setLoopClamp();
    LeanTween.scale(fg1,new Vector3(0.92f,0.92f,1f),0.75f).setEaseInOutQuart().setLoopPingPong();
    LeanTween.scale(fg2,new Vector3(1.20f,1.20f,1f),0.95f).setEaseInOutQuart().setLoopPingPong();
  } else if(s == "ballgame") {
    doBGEffect("spiralslower");
    confettimaker.confcolors[0] = new Color(0.75f,0.75f,0.75f);
    confettimaker.confcolors[1] = new Color(1f,0.65f,0.65f);
    confettimaker.confcolors[2] = new Color(0.65f,0.865f,1f);
    // bballphotoindex restarts at 0. fg1 and each direct child of fg3 (a Transform enumerates only
    // direct children) are made fully transparent through alpha 0 rather than deactivated. fg2 is
    // placed by world position, not local position.
    bballphotoindex = 0;
    fg1.transform.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
    fg2.transform.position = new Vector3(100f,100f,-0.21f);
    foreach(Transform x in fg3.transform) {
      x.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
    }
  } else if(s == "entertainer") {
    confettimaker.confcolors[0] = new Color(1f,1f,1f);
    confettimaker.confcolors[1] = new Color(1f,1f,0.85f);
    confettimaker.confcolors[2] = new Color(0.75f,0.75f,0.65f);
    doBGEffect("bounceslow");
    // tickontempo is left as it was.
    tickspeed = 0.95f;
  } else if(s == "starsandstripes") {
    confettimaker.confcolors = new Color[3];
    confettimaker.confcolors[0] = new Color(0.03f,0.3f,0.7f);
    confettimaker.confcolors[1] = new Color(0.9f,0.18f,0.13f);
    confettimaker.confcolors[2] = new Color(0.84f,0.88f,0.88f);
    doBGEffect("spiralslower");
    tickspeed = 0.4f;
  } else if(s == "ocanada") {
    doBGEffect("spiralslowest");
    confettimaker.confcolors = new Color[2];
    confettimaker.confcolors[0] = new Color(1f,1f,1f);
    confettimaker.confcolors[1] = new Color(1f,0.2f,0.2f);
    // fg1 fades toward alpha 0 while fg2 fades toward 1, each ping-ponging from its starting alpha
    // in 1 s legs, in step.
    LeanTween.alpha(fg1,0f,1f).setEaseInOutQuint().setLoopPingPong();
    LeanTween.alpha(fg2,1f,1f).setEaseInOutQuint().setLoopPingPong();
  } else if(s == "jarabe") {
    doBGEffect("spiralslowest");
    tickontempo = false;
    confettimaker.confcolors = new Color[3];
    confettimaker.confcolors[0] = new Color(1f,1f,1f);
    confettimaker.confcolors[1] = new Color(1f,0.2f,0.2f);
    confettimaker.confcolors[2] = new Color(0.09f,0.45f,0.26f);
  } else if(s == "beethovensfifth") {
    doBGEffect("spiralslowest");
    confettimaker.confcolors = new Color[3];
    confettimaker.confcolors[0] = new Color(0.78f,0.8f,0.63f);
    confettimaker.confcolors[1] = new Color(0.68f,0.7f,0.53f);
    confettimaker.confcolors[2] = new Color(0.58f,0.6f,0.43f);
    tickontempo = false;
    tickspeed = 0.35f;
    LeanTween.scale(fg6,new Vector3(1.02f,1.02f,1f),2f).setEaseInOutQuart().setLoopPingPong();
    // fg8 slides to its target and restarts every 5 s, and fg7 turns once every 30 s. tickbg below
    // repeats each second only under testing_animations.
    LeanTween.moveLocal(fg8,new Vector3(-20.47f,20.47f,-0.1f),5f).setEaseLinear().setLoopClamp();
    LeanTween.rotateAroundLocal(fg7,new Vector3(0f,0f,1f),-360f,30.00f).setEaseLinear().setLoopClamp();
    if(testing_animations) InvokeRepeating("tickbg", 1f, 1f);
  } else if(s == "williamtell") {
    confettimaker.confcolors = new Color[3];
    confettimaker.confcolors[0] = new Color(0.64f, 0.7f, 0.16f);
    confettimaker.confcolors[1] = new Color(0.88f, 0.42f, 0.13f);
    confettimaker.confcolors[2] = new Color(0.998f, 0.91f, 0.86f);
    // fg1 must have at least eight children. Each child's 0.25 s stretch and tilt start 0.1 s
    // later than the previous child's, so child 7 starts 0.7 s after child 0 and the motion runs
    // along the row.
    for(int x = 0; x < 8; x++)
    {
      LeanTween.scaleY(fg1.transform.GetChild(x).gameObject,1.020f,0.25f).setEaseInOutQuad().setLoopPingPong().setDelay(0.1f*x);
      // The tilt target is read from the child's angle before its tween starts, so each child
      // rocks down to 3 degrees below its own resting angle; a child at 10 degrees targets 7.
      LeanTween.rotateLocal(fg1.transform.GetChild(x).gameObject,new Vector3(0,0,fg1.transform.GetChild(x).localEulerAngles.z-3f),0.25f).setEaseInOutQuad().setLoopPingPong().setDelay(0.1f*x);
    }
    tickontempo = false;
    tickspeed = 0.35f;
    // A single 0.1 s move, not looped, that takes fg1's local y to 20 while its children's tweens
    // keep running.
    LeanTween.moveLocalY(fg1,20f,0.1f).setEaseLinear();
  } else if(s == "rosamunde") {
    doBGEffect("spiral");
    confettimaker.confcolors = new Color[2];
    confettimaker.confcolors[0] = new Color(1f,1f,1f);
    confettimaker.confcolors[1] = new Color(0.21f,0.80f,1f);
    // This is the only branch that sets tickontempo to true; the others set it false or leave it
    // unchanged.
    tickontempo = true;
    tickspeed = 0.35f;
    LeanTween.moveLocal(fg1,new Vector3(1.89f,-1.86f,-0.05f),8f).setEaseLinear().setLoopClamp();
  } else if(s == "bluedanube") {
    confettimaker.confcolors = new Color[1];
    confettimaker.confcolors[0] = new Color(0.93f, 0.91f, 0.81f);
    tickontempo = false;
    tickspeed = 0.35f;
  } else if(s == "skabone") {
    doBGEffect("bouncefast");
    LeanTween.moveLocal(fg2,new Vector3(2.44f,0.10f,-0.21f),2f).setEaseLinear().setLoopClamp();
    confettimaker.confcolors = new Color[4];
    confettimaker.confcolors[0] = new Color(1f,0.25f,1f);
    confettimaker.confcolors[1] = new Color(1f,0.4f,0f);
    confettimaker.confcolors[2] = new Color(0f,1f,0f);
    confettimaker.confcolors[3] = new Color(0.2f,1f,1f);
    tickontempo = false;
    tickspeed = 0.35f;
  } else if(s == "auld") {
    doBGEffect("spiral");
    // Child 2 of fg3 ping-pongs both its z angle and its x position, on 5 s and 7 s legs.
    LeanTween.rotateZ(fg3.transform.GetChild(2).gameObject,130f,5f).setEaseInOutQuart().setLoopPingPong();
    LeanTween.moveLocalX(fg3.transform.GetChild(2).gameObject,3f,7f).setEaseInOutQuart().setLoopPingPong();
    confettimaker.confcolors = new Color[3];
    confettimaker.confcolors[0] = new Color(1f,1f,1f);
    confettimaker.confcolors[1] = new Color(1f,1f,0.9f);
    confettimaker.confcolors[2] = new Color(1f,0.9f,0.8f);
    // fg1 turns +360 degrees per 20 s, the opposite direction from the -360 turns in other
    // branches.
    LeanTween.rotateAroundLocal(fg1,new Vector3(0f,0f,1f),360f,20.00f).setEaseLinear().setLoopClamp();
    LeanTween.rotateZ(fg6,15f,0.60415f).setEaseInOutQuad().setLoopPingPong();
    tickontempo = false;
    // 10 is the largest tickspeed any branch sets.
    tickspeed = 10f;
  } else if(s == "freeplay") {
    // None of these tweens sets an ease, so each uses LeanTween's default. No palette or tick
    // field is written, so confetti and ticking stay as they were.
    LeanTween.moveLocal(fg1,new Vector3(8.32f,-12.23f,-0.18f),3).setLoopClamp();
    LeanTween.moveLocal(fg2,new Vector3(11.84f,-12.13f,-0.20f),1.5f).setLoopClamp();
    LeanTween.moveLocal(fg3,new Vector3(2.22f,-14.23f,-0.10f),1.75f).setLoopClamp();
    LeanTween.moveLocal(fg4,new Vector3(6.63f,-14.31f,-0.22f),0.85f).setLoopClamp();
    // fg5 turns +360 degrees every 2 s and fg6 -360 degrees every 5 s. Each loop ends at its
    // starting angle, so the restart is seamless.
    LeanTween.rotateAroundLocal(fg5,new Vector3(0,0,360f),360f,2f).setLoopClamp();
    LeanTween.rotateAroundLocal(fg6,new Vector3(0,0,-360f),-360f,5f).setLoopClamp();
    LeanTween.scale(fg8,new Vector3(1f,1f,1f),2f).setEaseInOutQuad().setLoopPingPong();
    // fullbgobject needs a second child that has at least nine children of its own.
    LeanTween.scale(fullbgobject.transform.GetChild(1).GetChild(8).gameObject,new Vector3(1f,1f,1f),3f).setEaseInOutQuad().setLoopPingPong();
  } else if(s == "einefinal") {
    tickspeed = 0.55f;
    InvokeRepeating("manualTick",0.1f,0.6f);
    // d, e and w are bgplane's children 2, 3 and 4. Each slides to x -13.88 and restarts, on 1.00,
    // 1.47 and 1.87 s loops, so for equal travel d moves fastest and w slowest.
    GameObject d = bgplane.transform.GetChild(2).gameObject;
    GameObject e = bgplane.transform.GetChild(3).gameObject;
    GameObject w = bgplane.transform.GetChild(4).gameObject;
    LeanTween.moveLocalX(d,-13.88f,1.00f).setEaseLinear().setLoopClamp();
    LeanTween.moveLocalX(e,-13.88f,1.47f).setEaseLinear().setLoopClamp();
    LeanTween.moveLocalX(w,-13.88f,1.87f).setEaseLinear().setLoopClamp();
    doBGEffect("bouncefast");
    confettimaker.confcolors = new Color[1];
    confettimaker.confcolors[0] = new Color(0f,0f,0f);
    tickontempo = false;
    // This fade runs once: child 0 of fg1 fades to alpha 0.4 over 10 s, starting 3 s in, so it is
    // done at 13 s.
    LeanTween.alpha(fg1.transform.GetChild(0).gameObject,0.4f,10f).setDelay(3).setEaseInOutQuad();
    // The 0.5 s x legs and 0.4 s y legs make 1 s and 0.8 s round trips, so fg1's combined path
    // repeats every 4 s.
    LeanTween.moveLocalX(fg1,-2f,0.5f).setEaseInOutQuad().setLoopPingPong();
    LeanTween.moveLocalY(fg1,1.25f,0.4f).setEaseInOutQuad().setLoopPingPong();
  } else if(s == "birthday") {
    tickontempo = false;
    tickspeed = 0.55f;
    // manualTick first runs 0.1 s after the call, then every 0.6 s. The einefinal and areuready
    // branches use the same timing and tickspeed.
    InvokeRepeating("manualTick",0.1f,0.6f);
    LeanTween.rotateZ(fg3,25f,1f).setLoopPingPong().setEaseInOutQuad();
    // Six colours, tied with cmdrtokyo for the largest palette here.
    confettimaker.confcolors = new Color[6];
    confettimaker.confcolors[0] = new Color(1f,0f,0f);
    confettimaker.confcolors[1] = new Color(1f,1f,0f);
    confettimaker.confcolors[2] = new Color(1f,0f,1f);
    confettimaker.confcolors[3] = new Color(0f,1f,0f);
    confettimaker.confcolors[4] = new Color(0f,0f,1f);
    confettimaker.confcolors[5] = new Color(1f,1f,1f);
  } else if(s == "areuready") {
    tickontempo = false;
    tickspeed = 0.55f;
    InvokeRepeating("manualTick",0.1f,0.6f);
    doBGEffect("spiral");
    confettimaker.confcolors = new Color[1];
    confettimaker.confcolors[0] = new Color(0f,0f,0f);
    // Children 0 and 1 of fg1 move to different x targets over the same 8 s legs, so they shift by
    // different amounts.
    LeanTween.moveLocalX(fg1.transform.GetChild(0).gameObject,-0.1f,8f).setLoopPingPong().setEaseInOutQuad();
    LeanTween.moveLocalX(fg1.transform.GetChild(1).gameObject,-0.45f,8f).setLoopPingPong().setEaseInOutQuad();
  } else if(s == "killbots") {
    tickontempo = false;
    confettimaker.confcolors = new Color[4];
    confettimaker.confcolors[0] = new Color(0f,1f,0f);
    confettimaker.confcolors[1] = new Color(0f,0.8f,0f);
    confettimaker.confcolors[2] = new Color(0f,0.6f,0f);
    confettimaker.confcolors[3] = new Color(0f,0.4f,0f);
    // The slowest loops in the file: an 85 s x slide and 42 s y legs on bgplane's first child.
    LeanTween.moveLocalX(bgplane.transform.GetChild(0).gameObject,-20.45f,85f).setLoopClamp().setEaseLinear();
    LeanTween.moveLocalY(bgplane.transform.GetChild(0).gameObject,-1f,42f).setLoopPingPong().setEaseInOutQuart();
  } else if(s == "chopsticks") {
    tickontempo = false;
    confettimaker.confcolors = new Color[2];
    confettimaker.confcolors[0] = new Color(1f,1f,1f);
    confettimaker.confcolors[1] = new Color(0.1f,0.1f,0.1f);
    LeanTween.moveLocalX(fg2,10f,8f).setLoopPingPong().setEaseInOutQuart();
    LeanTween.rotateZ(fg3,15f,5f).setLoopPingPong().setEaseInOutQuart();
    LeanTween.rotateZ(fg1,57f,10f).setLoopPingPong().setEaseInOutQuart();
    // For each of seven children x: the grey level is 0.8 - 0.1x (0.2 at x = 6), local y is 2x
    // with z 0.01x, the scale is 1 - 0.02x (0.88 at x = 6), and a ping-pong goes to x 5 - 1.4x (5
    // for x = 0, -3.4 for x = 6). fg1 needs at least seven children.
    for(int x = 0; x < 7; x++) {
      fg1.transform.GetChild(x).GetComponent<SpriteRenderer>().color = new Color(0.8f - x*0.1f,0.8f - x*0.1f,0.8f - x*0.1f,1f);
      fg1.transform.GetChild(x).transform.localPosition = new Vector3(0f,x*2f,x*0.01f);
      fg1.transform.GetChild(x).transform.localScale = new Vector3(1f - x*0.02f,1f - x*0.02f,1f);
      LeanTween.moveLocalX(fg1.transform.GetChild(x).gameObject,5f-x*1.4f,4f).setLoopPingPong().setEaseInOutQuad();
    }
  } else if(s == "jinglebells") {
    tickontempo = false;
    doBGEffect("spiral");
    confettimaker.confcolors = new Color[3];
    confettimaker.confcolors[0] = new Color(0.8f,0.82f,0.58f);
    confettimaker.confcolors[1] = new Color(0.79f,0.25f,0.18f);
    confettimaker.confcolors[2] = new Color(0.33f,0.51f,0.3f);
    // Children 0 to 3 of fg2 are placed 3 apart at x -6, -3, 0 and 3, y 7, then deactivated, as
    // are fg1's children 0 and 1. This branch does not turn them back on.
    for(int x = 0; x < 4; x++) {
      fg2.transform.GetChild(x).transform.localPosition = new Vector3(-6f+x*3f,7f,0f);
      fg2.transform.GetChild(x).gameObject.SetActive(false);
    }
    fg1.transform.GetChild(0).gameObject.SetActive(false);
    fg1.transform.GetChild(1).gameObject.SetActive(false);
    LeanTween.rotateZ(fg3,15f,3).setLoopPingPong().setEaseInOutQuart();
  } else if(s == "sakura") {
    tickontempo = false;
    doBGEffect("spiralslowest");
    confettimaker.confcolors = new Color[3];
    confettimaker.confcolors[0] = new Color(1f,0.4f,0.39f);
    confettimaker.confcolors[1] = new Color(1f,0.5f,0.49f);
    confettimaker.confcolors[2] = new Color(1f,0.3f,0.29f);
    LeanTween.rotateZ(fg5,35f,3).setLoopPingPong().setEaseInOutQuart();
    // Children 0 and 1 of fg5 fade to alpha 0 in 0.1 s and stay hidden, while fg5 itself
    // ping-pongs its rotation.
    LeanTween.alpha(fg5.transform.GetChild(0).gameObject,0f,0.1f);
    LeanTween.alpha(fg5.transform.GetChild(1).gameObject,0f,0.1f);
    LeanTween.moveLocal(fg4,new Vector3(-1.5f,0.5f,-0.15f),16f).setLoopPingPong().setEaseInOutQuart();
    // fg4 and its first child move on separate 16 s and 13 s ping-pongs. The child's move is
    // local, so it adds to its parent's.
    LeanTween.moveLocal(fg4.transform.GetChild(0).gameObject,new Vector3(0.16f,-3.95f,-0.05f),13f).setLoopPingPong().setEaseInOutQuart();
  } else if(s == "taps") {
    tickontempo = false;
    confettimaker.confcolors = new Color[1];
    confettimaker.confcolors[0] = new Color(1f,1f,1f);
    // The longest ping-pong legs here: 60 s each way.
    LeanTween.moveLocalX(fullbgobject.transform.GetChild(0).GetChild(0).gameObject,2.300f,60f).setEaseLinear().setLoopPingPong();
    // Both fades start 22 s in and run for 13 s, so they finish 35 s after buildBG and then hold.
    LeanTween.alpha(fg4,0.7f,13f).setEaseInOutQuad().setDelay(22f);
    LeanTween.alpha(fg5,0.9f,13f).setEaseInOutQuad().setDelay(22f);
  } else if(s == "lamars") {
    tickontempo = false;
    doBGEffect("spiral");
    confettimaker.confcolors = new Color[3];
    confettimaker.confcolors[0] = new Color(1f,1f,1f);
    confettimaker.confcolors[1] = new Color(1f,0.15f,0.15f);
    confettimaker.confcolors[2] = new Color(0.05f,0.1f,1f);
  } else if(s == "silentnight") {
    tickontempo = false;
    doBGEffect("spiralslower");
    LeanTween.moveLocal(fg1.transform.GetChild(0).gameObject,new Vector3(-1f,-1.5f,0f),10f).setLoopPingPong().setEaseInOutQuart();
    LeanTween.moveLocal(fg1.transform.GetChild(1).gameObject,new Vector3(-1.35f,-1.5f,-0.1f),10f).setLoopPingPong().setEaseInOutQuart();
    LeanTween.moveLocalX(fg2.transform.GetChild(0).gameObject,3f,9f).setLoopPingPong().setEaseInOutQuad();
    LeanTween.moveLocalX(fg2.transform.GetChild(1).gameObject,-3f,9f).setLoopPingPong().setEaseInOutQuad();
    LeanTween.rotateAround(fg2.transform.GetChild(2).gameObject,new Vector3(0,0,1f),360f,20f).setLoopClamp().setEaseLinear();
    LeanTween.rotateZ(fg5,-20,3f).setLoopPingPong().setEaseInOutQuad();
    LeanTween.rotateZ(fg6,-20,2f).setLoopPingPong().setEaseInOutQuad();
    confettimaker.confcolors = new Color[4];
    confettimaker.confcolors[0] = new Color(1f,1f,1f);
    confettimaker.confcolors[1] = new Color(0f,1f,1f);
    confettimaker.confcolors[2] = new Color(0.7f,0f,0.7f);
    confettimaker.confcolors[3] = new Color(0f,0.5f,0.8f);
  } else if(s == "cmdrtokyo") {
    tickontempo = false;
    doBGEffect("spiralslower");
    // GetComponentsInChildren also returns fg3's own SpriteRenderer if it has one. The array is
    // kept in robotsprites so that the value tween below recolours the same sprites that are
    // blacked out here.
    robotsprites = fg3.transform.GetComponentsInChildren<SpriteRenderer>();
    foreach(SpriteRenderer sr in robotsprites) sr.color = new Color(0f,0f,0f,1f);
    fg3.transform.localScale = new Vector3(1.5f,1.5f,1.0f);
    // fg3 starts at scale 1.5 and y -15. It rises to y -1.25 over 21 s after a 1 s delay and
    // shrinks to 0.95 from 11 s, so both end at 22 s.
    fg3.transform.localPosition = new Vector3(-0.5f,-15f,-0.25f);
    LeanTween.scale(fg3,new Vector3(0.95f,0.95f,0.95f),11f).setDelay(11f).setEaseInOutQuart();
    LeanTween.moveLocalY(fg3,-1.25f,21f).setDelay(1f).setEaseInOutQuart();
    // From 19 s to 22 s, val runs from 0 to 1 and each sprite becomes opaque (0.5, 0.6, 0.7) times
    // val; at val 0.5 that is (0.25, 0.3, 0.35). The lambda reads robotsprites when it runs, so it
    // tints whatever array the field holds at that moment.
    LeanTween.value(0f,1f,3f).setDelay(19f).setEaseInOutQuad().setOnUpdate((float val) => {
      foreach(SpriteRenderer sr in robotsprites) sr.color = new Color(val*0.5f,val*0.6f,val*0.7f,1f);
    });
    LeanTween.moveLocalX(fg1,-1.25f,8f).setEaseInOutQuart().setLoopPingPong();
    LeanTween.scale(fg1,new Vector3(1.04f,1.04f,1f),7f).setEaseInOutQuart().setLoopPingPong();
    LeanTween.rotateAroundLocal(fg2,new Vector3(0,0,1),360f,8f).setLoopClamp().setEaseLinear();
    LeanTween.rotateAroundLocal(fg7,new Vector3(0,0,1),-360f,6f).setLoopClamp().setEaseLinear();
    confettimaker.confcolors = new Color[6];
    confettimaker.confcolors[0] = new Color(1f,1f,1f);
    confettimaker.confcolors[1] = new Color(1f,0.7f,1f);
    confettimaker.confcolors[2] = new Color(1f,0.4f,1f);
    confettimaker.confcolors[3] = new Color(1f,0f,1f);
    confettimaker.confcolors[4] = new Color(0.8f,0f,0.8f);
    confettimaker.confcolors[5] = new Color(0.6f,0f,0.6f);
  } else if(s == "marsholst") {
    bballphotoindex = 0;
    // Both counters, bballphotoindex and baboonimagecounter, restart at 0.
    baboonimagecounter = 0;
    tickontempo = false;
    tickspeed = 1f;
    InvokeRepeating("manualTick",0.1f,1.1f);
    doBGEffect("spiralslower");
    // fg1 is set to scale 1.6 and then tweened once, not looped, down to 0.85 over 10 s.
    fg1.transform.localScale = new Vector3(1.6f,1.6f,1f);
    LeanTween.scale(fg1,new Vector3(0.85f,0.85f,1f),10f).setEaseInOutQuad();
    confettimaker.confcolors = new Color[1];
    confettimaker.confcolors[0] = new Color(1f,0f,0f);
  } else if(s == "funiculi") {
    // Only bballphotoindex is reset here, not baboonimagecounter.
    bballphotoindex = 0;
    tickontempo = false;
    doBGEffect("spiral");
    confettimaker.confcolors = new Color[3];
    confettimaker.confcolors[0] = new Color(0.8f,0f,0f);
    confettimaker.confcolors[1] = new Color(0f,0.8f,0f);
    confettimaker.confcolors[2] = new Color(0.9f,0.9f,0.9f);
  } else if(s == "gymnopedie") {
    tickontempo = false;
    LeanTween.rotateZ(fg6,25f,2.66670f).setEaseInOutQuad().setLoopPingPong();
    LeanTween.rotateZ(fg7,-25f,3.66670f).setEaseInOutQuad().setLoopPingPong();
    // fg1 starts at x 0.7, y 0.4, and its ping-pongs swing it to -0.7 and -0.4, symmetric about
    // the origin. The y legs start 2 s later and last 9 s, against 8 s for x.
    fg1.transform.localPosition = new Vector3(0.7f,0.4f,-0.1f);
    LeanTween.moveLocalX(fg1,-0.7f,8f).setLoopPingPong().setEaseInOutQuad();
    LeanTween.moveLocalY(fg1,-0.4f,9f).setDelay(2f).setLoopPingPong().setEaseInOutQuad();
    // Child x starts its scale and alpha tweens x * 4 s in, that is at 0, 4, 8 and 12 s. fg1 needs
    // four children.
    for(int x = 0; x < 4; x++) {
      LeanTween.scale(fg1.transform.GetChild(x).gameObject,new Vector3(1.95f,1.95f,1f),5f).setDelay(x*4).setEaseInOutQuart().setLoopPingPong();
      // Only the last child's fade gets setOnComplete. The alpha tweens do not loop, so
      // resetGymnopedieBG runs once, when that fade ends 12 + 4 = 16 s after buildBG.
      if(x == 3) LeanTween.alpha(fg1.transform.GetChild(x).gameObject,1f,4f).setDelay(x*4).setEaseInOutQuart().setOnComplete(resetGymnopedieBG);
      else LeanTween.alpha(fg1.transform.GetChild(x).gameObject,1f,4f).setDelay(x*4).setEaseInOutQuart();
    }
    confettimaker.confcolors = new Color[3];
    confettimaker.confcolors[0] = new Color(1f,1f,1f);
    confettimaker.confcolors[1] = new Color(0.9f,0.9f,0.9f);
    confettimaker.confcolors[2] = new Color(0.8f,0.8f,0.8f);
  } else if(s == "omacdonald") {
    tickontempo = false;
    doBGEffect("spiral");
    LeanTween.rotateAroundLocal(fg2.transform.GetChild(0).gameObject,new Vector3(0f,0f,1f),360f,10.00f).setLoopClamp().setEaseLinear();
    for(int x = 0; x < 8; x++) {
      // UnityEngine.Random is written out in full because using System also brings System.Random
      // into scope. Each of fg4's eight children gets its own start delay between 0.01 and 0.99 s,
      // so their rocking falls out of step.
      LeanTween.rotateZ(fg4.transform.GetChild(x).gameObject,5,1).setDelay(UnityEngine.Random.Range(0.01f,0.99f)).setLoopPingPong().setEaseInOutQuart();
    }
    LeanTween.moveLocalX(fg1.transform.GetChild(0).gameObject,-0.25f,1).setEaseInOutQuad().setLoopPingPong();
    // The two children of fg1 alternate: child 1's move starts 0.4 s after child 0's, and its
    // scale 0.2 s after.
    LeanTween.moveLocalX(fg1.transform.GetChild(1).gameObject,0.25f,1).setEaseInOutQuad().setLoopPingPong().setDelay(0.4f);
    LeanTween.scale(fg1.transform.GetChild(0).gameObject,new Vector3(0.9f,0.9f,1),0.5f).setEaseInOutQuad().setLoopPingPong();
    LeanTween.scale(fg1.transform.GetChild(1).gameObject,new Vector3(0.9f,0.9f,1),0.5f).setEaseInOutQuad().setLoopPingPong().setDelay(0.2f);
    confettimaker.confcolors = new Color[4];
    confettimaker.confcolors[0] = new Color(1f,1f,1f);
    confettimaker.confcolors[1] = new Color(0.8f,0.8f,0.8f);
    confettimaker.confcolors[2] = new Color(1f,0f,0f);
    confettimaker.confcolors[3] = new Color(1f,0.3f,0.3f);
  } else if(s == "sailorshornpipe") {
    tickontempo = false;
    doBGEffect("spiral");
    for(int x = 0; x < 3; x++) {
      // Child x of fg1 ping-pongs to x -1.25 - 1.25x, that is -1.25, -2.5 and -3.75, over 6 s. It
      // also bobs to 0.35 above its own current y, delayed 0.33x s.
      LeanTween.moveLocalX(fg1.transform.GetChild(x).gameObject,-1.25f-1.25f*x,6).setLoopPingPong().setEaseInOutQuad();
      LeanTween.moveLocalY(fg1.transform.GetChild(x).gameObject,fg1.transform.GetChild(x).localPosition.y+0.35f,1).setDelay(x*0.33f).setLoopPingPong().setEaseInOutQuad();
    }
    LeanTween.moveLocalY(fg2,-4.5f,1f).setLoopPingPong().setEaseInOutQuint();
    LeanTween.scaleY(fg2,0.55f,1f).setLoopPingPong().setDelay(0.3f).setEaseInOutQuint();
    LeanTween.rotateZ(fg2,-5f,2).setLoopPingPong().setEaseInOutQuint();
    // Unlike the loops around it, this 8 s move of fg2 to x -1 runs once.
    LeanTween.moveLocalX(fg2,-1f,8).setEaseInOutQuint();
    confettimaker.confcolors = new Color[5];  
    confettimaker.confcolors[0] = new Color(1f,1f,1f);
    confettimaker.confcolors[1] = new Color(1f,0.8f,0.8f);
    confettimaker.confcolors[2] = new Color(0.8f,1f,1f);
    confettimaker.confcolors[3] = new Color(0.8f,0.8f,1f);
    confettimaker.confcolors[4] = new Color(0.2f,0.6f,1f);
    LeanTween.rotateAroundLocal(fg3,new Vector3(0f,0f,1f),360f,5f).setEaseLinear().setLoopClamp();
    LeanTween.moveLocal(fg4,new Vector3(-19f, -2f,-0.06f),30f).setEaseLinear().setLoopClamp();
  } else if(s == "stjamestrombonery") {
    tickontempo = false;
    // The Animator of fg1's first child is kept in bg_animator; GetComponent gives null if that
    // child has none.
    bg_animator = fg1.transform.GetChild(0).GetComponent<Animator>();
    LeanTween.moveLocalX(fg3,-1f,4f).setEaseInOutQuad().setLoopPingPong();
    confettimaker.confcolors = new Color[5];
    confettimaker.confcolors[0] = new Color(0f,0f,0f,1f);
    confettimaker.confcolors[1] = new Color(0.05f,0.05f,0.05f,1f);
    confettimaker.confcolors[2] = new Color(0.05f,0.05f,0.1f,1f);
    confettimaker.confcolors[3] = new Color(0.05f,0.1f,0.1f,1f);
    confettimaker.confcolors[4] = new Color(0.07f,0.13f,0.13f,1f);
  } else if(s == "odannyboy") {
    tickontempo = false;
    confettimaker.confcolors = new Color[5];
    confettimaker.confcolors[0] = new Color(0.2f,1f,0f,1f);
    confettimaker.confcolors[1] = new Color(0.23f,1f,0.13f,1f);
    confettimaker.confcolors[2] = new Color(0.36f,1f,0.26f,1f);
    confettimaker.confcolors[3] = new Color(0.1f,0.8f,0f,1f);
    confettimaker.confcolors[4] = new Color(0.1f,0.6f,0f,1f);
  } else if(s == "hallomountainking") {
    tickontempo = false;
    doBGEffect("spiralslower");
    // fg1 is set to opaque black and held there for 5 s, then fades to alpha 0 over 15 s, so it is
    // gone at 20 s.
    fg1.transform.GetComponent<SpriteRenderer>().color = new Color(0f,0f,0f,1f);
    LeanTween.alpha(fg1,0f,15f).setDelay(5).setEaseInOutQuad();
    LeanTween.moveLocalY(fg7,-7.75f,15f).setEaseInOutQuad().setLoopPingPong();
    LeanTween.moveLocalX(fg7,3.5f,11f).setEaseInOutQuad().setLoopPingPong();
    // For each of five children of fg5, its first child flicks its y scale to 0 and back in 0.07 s
    // legs, delayed 0.1x s. The child itself sinks 2 below its current y in 1 s legs, delayed 0.3x
    // s.
    for(int x = 0; x < 5; x++) {
      LeanTween.scaleY(fg5.transform.GetChild(x).GetChild(0).gameObject,0f,0.07f).setEaseLinear().setDelay(x*0.1f).setLoopPingPong();
      LeanTween.moveLocalY(fg5.transform.GetChild(x).gameObject,fg5.transform.GetChild(x).localPosition.y-2f,1f).setDelay(x*0.30f).setEaseInOutQuad().setLoopPingPong();
    }
    LeanTween.rotateZ(fg4,1,2).setEaseInOutQuart().setLoopPingPong();
    LeanTween.rotateZ(fg6,-15,2.00f).setEaseInOutQuad().setLoopPingPong();
    confettimaker.confcolors = new Color[4];
    confettimaker.confcolors[0] = new Color(1f,0.2f,0f,1f);
    confettimaker.confcolors[1] = new Color(0.8f,0.1f,0f,1f);
    confettimaker.confcolors[2] = new Color(0.6f,0.05f,0f,1f);
    confettimaker.confcolors[3] = new Color(0.4f,0.03f,0f,1f);
    // gamecontroller is tested with UnityEngine.Object's boolean conversion, so goBeatless is
    // skipped when the field is unset or its object has been destroyed.
    if(gamecontroller) gamecontroller.goBeatless();
  } else if(s == "flightofthebumblebee") {
    tickontempo = false;
    doBGEffect("spiralslower");
    // Two grandchildren of fg4 swing between rotations in 0.05 s legs, the shortest legs in the
    // file.
    LeanTween.rotateLocal(fg4.transform.GetChild(0).GetChild(0).gameObject,new Vector3(0,0,-145f),0.05f).setEaseLinear().setLoopPingPong();
    LeanTween.rotateLocal(fg4.transform.GetChild(0).GetChild(1).gameObject,new Vector3(0,0,510f),0.05f).setEaseLinear().setLoopPingPong();
    confettimaker.confcolors = new Color[4];
    confettimaker.confcolors[0] = new Color(1f,0.9f,0f,1f);
    confettimaker.confcolors[1] = new Color(1f,0.9f,0.2f,1f);
    confettimaker.confcolors[2] = new Color(1f,0.9f,0.4f,1f);
    confettimaker.confcolors[3] = new Color(0.8f,0.7f,0f,1f);
    // Writes the first entry of bg_vars, which must already hold at least one element.
    bg_vars[0] = 1.0f;
  } else if(s == "wpmarch") {
    tickontempo = false;
    doBGEffect("spiralslower");
    confettimaker.confcolors = new Color[3];
    confettimaker.confcolors[0] = new Color(0.88f,0.84f,0.78f,1f);
    confettimaker.confcolors[1] = new Color(0.17f,0.38f,0.55f,1f);
    confettimaker.confcolors[2] = new Color(0.78f,0.33f,0.24f,1f);
    // fg4, fg1 and fg2 each get x and y ping-pongs of different lengths, so a path repeats only
    // when both round trips align. For fg4, 14 s and 26 s round trips give 182 s.
    LeanTween.moveLocalX(fg4,-8f,7).setLoopPingPong().setEaseInOutQuart();
    LeanTween.moveLocalY(fg4,-5f,13).setLoopPingPong().setEaseInOutQuart();
    LeanTween.moveLocalX(fg1,-1.3f,15).setLoopPingPong().setEaseInOutQuart();
    LeanTween.moveLocalY(fg1,2.5f,21).setLoopPingPong().setEaseInOutQuart();
    LeanTween.moveLocalX(fg2,1f,9).setLoopPingPong().setEaseInOutQuart();
    LeanTween.moveLocalY(fg2,0.75f,15).setLoopPingPong().setEaseInOutQuart();
    LeanTween.moveLocal(fg3,new Vector3(15f,4.5f,-0.2f),25).setLoopClamp().setEaseLinear();
    // fg6 starts 0.75 s after fg7 on the same 2 s legs.
    LeanTween.rotateZ(fg6,30f,2f).setLoopPingPong().setDelay(0.75f).setEaseInOutQuad();
    LeanTween.rotateZ(fg7,30f,2.0f).setLoopPingPong().setEaseInOutQuad();
  } else if(s == "saintsgomarchingin") {
    tickontempo = false;
    doBGEffect("spiral");
    LeanTween.rotateZ(fg4,20f,2.00f).setLoopPingPong().setEaseInOutQuad();
    LeanTween.rotateZ(fg5,20f,3f).setLoopPingPong().setEaseInOutQuad();
    confettimaker.confcolors = new Color[2];
    confettimaker.confcolors[0] = new Color(0.88f,0.84f,0.78f,1f);
    confettimaker.confcolors[1] = new Color(0.78f,0.33f,0.24f,1f);
  } else if(s == "barberofseville") {
    tickontempo = false;
    LeanTween.rotateZ(fg5,20f,2f).setLoopPingPong().setEaseInOutQuad();
    LeanTween.moveLocal(fg1,new Vector3(0.5f,4.44f,-0.1f),17f).setEaseInOutQuart().setLoopPingPong();
    LeanTween.moveLocal(fg3,new Vector3(2.5f,2.95f,-0.2f),6f).setEaseInOutQuad().setLoopPingPong();
    LeanTween.moveLocalX(fg8,-3f,1.395f).setLoopPingPong().setEaseInOutQuad();
    LeanTween.moveLocalY(fg8,3f,1f).setLoopPingPong().setEaseInOutQuad();
    confettimaker.confcolors = new Color[3];
    confettimaker.confcolors[0] = new Color(0.78f,0.75f,0.71f,1f);
    confettimaker.confcolors[1] = new Color(0.31f,0.53f,0.58f,1f);
    confettimaker.confcolors[2] = new Color(0.61f,0.34f,0.3f,1f);
  } else if(s == "dbtriverside") {
    tickontempo = false;
    // fg1, fg4 and fg5 share 9 s x legs and 7 s y legs, so all three move with the same timing but
    // different reach.
    LeanTween.moveLocalX(fg1,0.15f,9.00f).setEaseInOutQuart().setLoopPingPong();
    LeanTween.moveLocalX(fg4,0.6f,9.00f).setEaseInOutQuart().setLoopPingPong();
    LeanTween.moveLocalX(fg5,2.76f,9.00f).setEaseInOutQuart().setLoopPingPong();
    LeanTween.moveLocalY(fg1,-0.9f,7.00f).setEaseInOutQuart().setLoopPingPong();
    LeanTween.moveLocalY(fg4,0f,7.00f).setEaseInOutQuart().setLoopPingPong();
    LeanTween.moveLocalY(fg5,2.4f,7.00f).setEaseInOutQuart().setLoopPingPong();

    LeanTween.rotateAroundLocal(fg3,new Vector3(0f,0f,1f),360f,30f).setEaseLinear().setLoopClamp();
    LeanTween.moveLocal(fg2,new Vector3(13.25f, 1.75f,-0.15f),27).setEaseLinear().setLoopClamp();

    // fg7's 0.854 s delay is half of the 1.708 s leg both use, so fg6 and fg7 sway half a leg
    // apart.
    LeanTween.rotateZ(fg6,30f,1.708f).setEaseInOutQuad().setLoopPingPong();
    LeanTween.rotateZ(fg7,-30f,1.708f).setDelay(0.854f).setEaseInOutQuad().setLoopPingPong();
    confettimaker.confcolors = new Color[3];
    confettimaker.confcolors[0] = new Color(1f,1f,1f,1f);
    confettimaker.confcolors[1] = new Color(1f,1f,0.9f,1f);
    confettimaker.confcolors[2] = new Color(1f,1f,0.8f,1f);
  }
}
}
