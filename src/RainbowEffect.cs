/*
 * Shows four scrolling rainbow strips, taken from this object's first four children as bottom,
 * top, left and right. Both start methods swoop them in and start endless scrolling, and
 * startRainbow stops them closer to the centre. stopRainbow swoops them out, then cancels and
 * hides them all. champmode records whether a start or a stop came last.
 */
using UnityEngine;

public class RainbowEffect : MonoBehaviour
{
    private GameObject rainbowbottom;
    private GameObject rainbowtop;
    private GameObject rainbowleft;
    private GameObject rainbowright;
    public bool champmode;

    void Start()
    {

        champmode = false;
        rainbowbottom = gameObject.transform.GetChild(0).gameObject;
        rainbowtop = gameObject.transform.GetChild(1).gameObject;
        rainbowleft = gameObject.transform.GetChild(2).gameObject;
        rainbowright = gameObject.transform.GetChild(3).gameObject;

        rainbowbottom.SetActive(false);
        rainbowtop.SetActive(false);
        rainbowleft.SetActive(false);
        rainbowright.SetActive(false);

    }

    public void stopRainbow() {
        //swoopup amd swoop down
        champmode = false;
        LeanTween.moveLocalY(rainbowbottom,-1f, 0.25f).setEaseInOutQuint();
        LeanTween.moveLocalY(rainbowtop,1f, 0.25f).setEaseInOutQuint();
        LeanTween.moveLocalX(rainbowleft,-2f, 0.25f).setEaseInOutQuint();
        // Only the right strip's tween carries the callback, and all four last 0.25 s, so they
        // finish together. The scroll loops keep running during this swoop because they move along
        // the other axis.
        LeanTween.moveLocalX(rainbowright,2f, 0.25f).setEaseInOutQuint().setOnComplete(killAnimation);

    }

    /// <summary>
    /// Cancelling here ends the endless scroll loops, which would otherwise keep running on the
    /// hidden strips.
    /// </summary>
    void killAnimation() {
        cancelTweens();
        rainbowbottom.SetActive(false);
        rainbowtop.SetActive(false);
        rainbowleft.SetActive(false);
        rainbowright.SetActive(false);
    }

    void cancelTweens() {
        LeanTween.cancel(rainbowbottom);
        LeanTween.cancel(rainbowtop);
        LeanTween.cancel(rainbowleft);
        LeanTween.cancel(rainbowright);
    }

    /// <summary>
    /// Seconds per scroll cycle. With setLoopClamp, each loop jumps back to its start position when
    /// it reaches its end.
    /// </summary>
    private float movespeed = 0.65f;

    public void startRainbow() {
        champmode = true;

                
        // champmode is already set before this return, so it reads true even when the
        // reduce-flashing setting keeps the strips hidden.
        if(GlobalVariables.localsettings.acc_reduceflashing) {
            return;
        }

        rainbowbottom.SetActive(true);
        rainbowtop.SetActive(true);
        rainbowleft.SetActive(true);
        rainbowright.SetActive(true);

        // Cancelling first drops any pending stopRainbow swoop, including the completion callback
        // that would hide the strips right after this restart.
        cancelTweens();

        //swoop out and start loop

        rainbowbottom.transform.localPosition = new Vector3(0,-1f,0);
        LeanTween.moveLocalY(rainbowbottom,-0.35f, 0.45f).setEaseInOutQuint();
        // The swoop tweens Y while the loop tweens X, so both run on one strip at once. Bottom and
        // top scroll in opposite directions, as do left and right.
        LeanTween.moveLocalX(rainbowbottom,-5.12f, movespeed).setLoopClamp().setEaseLinear();

        rainbowtop.transform.localPosition = new Vector3(0,1f,0);
        LeanTween.moveLocalY(rainbowtop,0.35f, 0.45f).setEaseInOutQuint();
        LeanTween.moveLocalX(rainbowtop,5.12f, movespeed).setLoopClamp().setEaseLinear();

        rainbowleft.transform.localPosition = new Vector3(-2f,0,0);
        LeanTween.moveLocalX(rainbowleft,-0.95f, 0.45f).setEaseInOutQuint();
        LeanTween.moveLocalY(rainbowleft,2.3f, movespeed).setLoopClamp().setEaseLinear();

        rainbowright.transform.localPosition = new Vector3(2f,0,0);
        LeanTween.moveLocalX(rainbowright,0.95f, 0.45f).setEaseInOutQuint();
        LeanTween.moveLocalY(rainbowright,-2.3f, movespeed).setLoopClamp().setEaseLinear();


    }

    public void startRainbowLess() {
        champmode = true;


        if (GlobalVariables.localsettings.acc_reduceflashing) {
            return;
        }
        rainbowbottom.SetActive(true);
        rainbowtop.SetActive(true);
        rainbowleft.SetActive(true);
        rainbowright.SetActive(true);

        cancelTweens();

        //swoop out and start loop

        rainbowbottom.transform.localPosition = new Vector3(0,-1f,0);
        // Same as startRainbow, except the strips stop farther out: 0.5 instead of 0.35 vertically
        // and 1.35 instead of 0.95 horizontally.
        LeanTween.moveLocalY(rainbowbottom,-0.5f, 0.45f).setEaseInOutQuint();
        LeanTween.moveLocalX(rainbowbottom,-5.12f, movespeed).setLoopClamp().setEaseLinear();

        rainbowtop.transform.localPosition = new Vector3(0,1f,0);
        LeanTween.moveLocalY(rainbowtop,0.5f, 0.45f).setEaseInOutQuint();
        LeanTween.moveLocalX(rainbowtop,5.12f, movespeed).setLoopClamp().setEaseLinear();

        rainbowleft.transform.localPosition = new Vector3(-2f,0,0);
        LeanTween.moveLocalX(rainbowleft,-1.35f, 0.45f).setEaseInOutQuint();
        LeanTween.moveLocalY(rainbowleft,2.3f, movespeed).setLoopClamp().setEaseLinear();

        rainbowright.transform.localPosition = new Vector3(2f,0,0);
        LeanTween.moveLocalX(rainbowright,1.35f, 0.45f).setEaseInOutQuint();
        LeanTween.moveLocalY(rainbowright,-2.3f, movespeed).setLoopClamp().setEaseLinear();


    }

}
