/*
 * Drives a puppet that starts flattened and posed, pops up, turns its body and neck by an amount
 * set by score_percentage, then hands control to its Animator for a reaction clip and sinks out of
 * view. Start sets the rest pose with the Animator off, and popUp and doLookAnimation are public
 * calls. finishAnim runs only as the look tween's completion callback.
 */
using System;
using UnityEngine;

public class PointScenePuppetController : MonoBehaviour
{

    public GameObject neckbone;
    Animator my_animator;

    public float score_percentage;



    void Start()
    {
        // The Animator stays disabled while the tweens set rotations by hand, so it cannot
        // overwrite them; finishAnim turns it back on.
        my_animator = transform.GetComponent<Animator>();
        my_animator.StopPlayback();
        my_animator.enabled = false;
        transform.localScale = new Vector3(1f,0.001f,1f);

        transform.localEulerAngles = new Vector3(0,-20,0);
        neckbone.transform.localEulerAngles = new Vector3(60,0,35);
    }

    public void popUp() {
        LeanTween.scaleY(gameObject,1f, 0.5f).setDelay(0.15f).setEaseOutBack();
    }

    public void doLookAnimation(float animation_duration) {
        float real_percentage = score_percentage;
        // The look is capped at 1.05. At val 1.05 the body yaw reaches -20+42 = 22 degrees and the
        // neck X goes from 60 to -66.
        if (real_percentage > 1.05f) {
            real_percentage = 1.05f;
        }
        LeanTween.value(0f,real_percentage,animation_duration).setEaseInOutQuad().setOnUpdate(delegate(float val) {
            transform.localEulerAngles = new Vector3(0,-20f+(40*val),0);
            neckbone.transform.localEulerAngles = new Vector3(60-(120*val),0,35);
        }).setOnComplete(this.finishAnim);
    }

    void finishAnim() {
        my_animator.enabled = true;
        neckbone.transform.localEulerAngles = new Vector3(0,0,0);
        
        // The tiers read the unclamped score, so 1.3 still reaches the dance branch. The integer
        // Random.Range excludes 5, so the clip is one of Dance0 to Dance4.
        if (score_percentage >= 1f) {
            transform.localPosition= new Vector3(transform.localPosition.x+0.1f,transform.localPosition.y+0.1f,transform.localPosition.z);
            transform.localEulerAngles = new Vector3(-25,-180,0);
            int dancenum = UnityEngine.Random.Range(0,5);
            string danceanim = "Dance" + dancenum.ToString();
            my_animator.Play(danceanim);
            LeanTween.moveLocalY(gameObject,-3f, 2f).setDelay(0.9f).setEaseInQuint();
            return;
        }
        else if (score_percentage >= 0.6f) {
            transform.localEulerAngles = new Vector3(-10,-180,0);
            my_animator.Play("Clapping");
            LeanTween.moveLocalY(gameObject,-3f, 1f).setDelay(0.75f).setEaseInQuint();
            return;
        }
        else if (score_percentage >= 0.4f) {
            transform.localEulerAngles = new Vector3(0,-180,0);
            my_animator.Play("Shrugging");
            LeanTween.moveLocalY(gameObject,-3f, 1f).setDelay(1.5f).setEaseInQuint();
            return;
        }
        else {
            transform.localEulerAngles = new Vector3(0,0,0);
            my_animator.Play("Rejected");
            LeanTween.moveLocalY(gameObject,-3f, 1f).setDelay(1.5f).setEaseInQuint();
            return;
        }
    }
}
