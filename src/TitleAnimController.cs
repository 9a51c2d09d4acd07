/*
 * Defines looping idle tweens for three title elements. Each pt1/pt2 pair tweens to a fixed pose,
 * and its completion callback calls the partner method, so the element swings back and forth
 * without end once either half is called. Start's loop over waveclips does nothing.
 */
using UnityEngine;

public class TitleAnimController : MonoBehaviour
{
    public GameObject trombonetext;
    public GameObject champtext;
    public GameObject tromboneimg;
    public GameObject[] waveclips = new GameObject[3];

    void Start()
    {
        for (int i = 0; i < waveclips.Length; i++) {
        }
    }

    void trombonept1(){
        LeanTween.move(trombonetext, new Vector3(-4.22f, 2.71f, 1f), 1f).setEaseInOutQuad().setOnComplete(trombonept2);
    }
    void trombonept2(){
        LeanTween.move(trombonetext, new Vector3(-4.65f, 2.55f, 1f), 1f).setEaseInOutQuad().setOnComplete(trombonept1);
    }

    void champpt1(){
        // Only the scale tween's completion chains onward; its 1.16 s outlasts the 1.15 s move, so
        // both tweens finish before the next pair starts.
        LeanTween.move(champtext, new Vector3(-3.26f, -0.18f, 0), 1.15f).setEaseInOutQuad();
        LeanTween.scale(champtext, new Vector3(1.08f, 1.08f, 1.08f), 1.16f).setEaseInOutQuad().setOnComplete(champpt2);
    }
    void champpt2(){
        LeanTween.move(champtext, new Vector3(-3.63f, -0.16f, 0), 1.15f).setEaseInOutQuad();
        LeanTween.scale(champtext, new Vector3(1, 1, 1), 1.16f).setEaseInOutQuad().setOnComplete(champpt1);
    }

    void trombonimgpt1(){
        LeanTween.move(tromboneimg, new Vector3(-1.78f, 0.46f, 2), 2f).setEaseInOutQuad().setOnComplete(trombonimgpt2);
    }
    void trombonimgpt2(){
        LeanTween.move(tromboneimg, new Vector3(0, 1.76f, 2), 2f).setEaseInOutQuad().setOnComplete(trombonimgpt1);
    }
}
