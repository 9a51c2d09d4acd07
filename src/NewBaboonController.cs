/*
 * Drives a baboon's head sway, mouth animation, facial expression and blinking. Start caches the
 * Animator and the head holder (child 1) and loops different tweens for in-game and postgame use.
 * talk plays a talking state and schedules stopTalk. makeBaboonFace clears every lid and brow,
 * then enables the set for the named expression, with separate layouts for the hamadryas variant.
 * Update runs a blink timer that toggles the blinkers object.
 */
using UnityEngine;

public class NewBaboonController : MonoBehaviour
{
    public GameObject[] lids_small = new GameObject[4];

    public GameObject[] lids_big = new GameObject[4];    

    public GameObject[] brows = new GameObject[3];

    public bool hamadryas;

    private float blinkcounter;

    public GameObject blinkers;

    private GameObject headholder;

    private Animator mouthanimator;

    public bool postgame;

    // Start is called before the first frame update
    void Start()
    {
        // The random start changes how long it takes until the first blink.
        blinkcounter = UnityEngine.Random.Range(0f,-10f);
        mouthanimator = this.gameObject.GetComponent<Animator>();
        headholder = this.gameObject.transform.GetChild(1).gameObject;
        if(!postgame)
        {
            // Three loops with different periods (1 s, 1.7 s and 2.3 s) combine into the sway.
            LeanTween.moveLocalY(headholder, 0.1f, 1f).setLoopPingPong().setEaseInOutQuad();
            LeanTween.moveLocalX(headholder, -0.15f, 1.7f).setLoopPingPong().setEaseInOutQuad();
            LeanTween.rotateLocal(headholder, new Vector3(0,0,-3.85f), 2.3f).setLoopPingPong().setEaseInOutQuad();
        }
        else
        {
            // Postgame uses a larger vertical bob and a slower tilt, each with its own random
            // delay.
            LeanTween.moveLocalY(headholder, -1.85f, 1f).setDelay(UnityEngine.Random.Range(0.1f,1f)).setLoopPingPong().setEaseInOutQuad();            
            LeanTween.rotateLocal(headholder, new Vector3(0,0,-5f), 6f).setDelay(UnityEngine.Random.Range(0.1f,1f)).setLoopPingPong().setEaseInOutQuad();
        }
    }

    public void talk(float stoptime)
    {
        if(!hamadryas)
        {
            // The state names differ per variant, so the Animator must contain the matching
            // states.
            mouthanimator.Play("NewBabTalk");
        }
        else
        {
            mouthanimator.Play("NewHamBabTalk");
        }
        // stopTalk returns to idle after stoptime seconds, replacing any state played in between.
        Invoke("stopTalk",stoptime);
    }

    public void mouthopen()
    {
        if(!hamadryas)
        {
            mouthanimator.Play("NewBabMouthOpen");
        }
        else
        {
            mouthanimator.Play("NewHamBabMouthOpen");
        }        
    }

    private void stopTalk()
    {
        if(!hamadryas)
        {
            mouthanimator.Play("NewBabIdle");
        }
        else
        {
            mouthanimator.Play("NewHamBabIdle");
        }        
    }

    public void makeBaboonFace(string fname)
    {
        //eyes closed is only for hamadryas and the blink
        hideAllLidsAndBrows();
        // The head squashes to 0.8 height and springs back over 0.15 s on every face change.
        headholder.transform.localScale = new Vector3(1,0.8f,1);
        LeanTween.scaleY(headholder, 1f, 0.15f).setEaseOutQuart();
        if(!hamadryas)
        {            
            // Names not listed here leave every lid and brow hidden for the non-hamadryas baboon.
            if(fname=="BabFaceEyesOpen")//normal baboon
            {
                brows[2].SetActive(true);            
                lids_small[0].SetActive(false);
                lids_small[1].SetActive(false);
                lids_small[2].SetActive(false);
                lids_small[3].SetActive(false);
            }
            else if(fname=="BabFaceBored")
            {
                lids_small[0].SetActive(false);
                lids_small[1].SetActive(false);
                lids_small[2].SetActive(false);
                lids_small[3].SetActive(false);
                brows[0].SetActive(true);
            }
            else if(fname=="BabFaceSkeptical")
            {
                //one brow
                brows[1].SetActive(true);            
                lids_small[0].SetActive(true);
                lids_small[1].SetActive(true);
                lids_small[2].SetActive(true);
                lids_small[3].SetActive(true);
            }
            else if(fname=="BabFaceAngry")
            {                
                brows[0].SetActive(true);
                lids_small[2].SetActive(true);
                lids_small[3].SetActive(true);
            }
            else if(fname=="BabFaceShocked")
            {
                lids_small[0].SetActive(false);
                lids_small[1].SetActive(false);
                lids_small[2].SetActive(true);
                lids_small[3].SetActive(true);
                brows[2].SetActive(true);
            }
        }
        else if(hamadryas)
        {
            if(fname=="BabFaceEyesOpen")
            {
                //eyes open, one brow
                brows[1].SetActive(true);
                lids_small[0].SetActive(true);
            }
            else if(fname=="BabFaceShocked")
            {
                brows[1].SetActive(true);
                lids_small[0].SetActive(true);
            }
            else if(fname=="BabFaceAngry")
            {
                //eyes open, 2 brows
                brows[2].SetActive(true);
                lids_small[0].SetActive(true);
                lids_small[1].SetActive(true);
            }
            else if(fname=="BabFaceSkeptical")
            {
                //eyes shifty (closed)
                brows[0].SetActive(true);
                lids_small[0].SetActive(true);
                lids_small[1].SetActive(true);
            }
            else if(fname=="BabFaceBored")
            {
                //eyes closed brow
                brows[0].SetActive(true);
                lids_small[0].SetActive(false);
                lids_small[1].SetActive(true);
            }
            else //anything else keeps eyes closed
            {
                // An unrecognised name on the hamadryas shows only brows[0], with all lids hidden.
                brows[0].SetActive(true);
                return;
            }
        }
    }

    private void hideAllLidsAndBrows()
    {
        // The hamadryas clears only the first two entries of each lid array and the other variant
        // clears four, so the arrays need at least that many entries.
        int qty = 4;
        if(hamadryas)
        {
            qty = 2;
        }
        for(int i = 0; i<qty;i++)
        {
            lids_big[i].SetActive(false);
            lids_small[i].SetActive(false);
        }
        int bnum = 0;
        // Every brow is hidden regardless of variant.
        foreach(GameObject brow in brows)
        {
            brows[bnum].SetActive(false);
            bnum++;
        }
    }

    // Update is called once per frame
    void Update()
    {
        blinkcounter+=Time.deltaTime;
        // Blink cycle: past 4 s the counter jumps to 10 and the blinkers show; frames between 10
        // and 10.07 change nothing; past 10.07 it resets to 0 and hides them, so each blink lasts
        // about 0.07 s roughly every 4 s.
        if(blinkcounter > 4f && blinkcounter < 10f)
        {
            blinkcounter = 10f;
            blinkers.SetActive(true);                        
        }
        else if(blinkcounter>10.07f)
        {
            blinkcounter = 0;
            blinkers.SetActive(false);
        }
    }
}
