/*
 * Runs the two-key padlock screen. On entry it either tweens the lock in or, once the player is
 * champion, shows only part of the button panel. Key clicks go through clickKey, which checks the
 * saved awakening counts, then doKey plays a timed insert-and-turn tween. When that tween ends,
 * animDone either re-enables input or, once both keys are in, opens the lock and loads the bonus
 * track into character select. The readytoanimate flag gates input across all these tweens, while
 * shakemult is shared between the shake tweens and Update, which jitters the lock and tilts it
 * toward the mouse.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LockController : MonoBehaviour
{
    public GameObject trazom;

    public GameObject textcanvas;

    public CanvasGroup textalpha;

    /// <summary>
    /// Phase of the shake sine; Update advances it and it only ever grows.
    /// </summary>
    private float latchshake;

    /// <summary>
    /// Current shake strength; Update jitters the lock while it is above 0, and the shake tweens
    /// drive it back to 0.
    /// </summary>
    private float shakemult;

    public GameObject lockobj;

    public GameObject buttonspanel;

    public CanvasGroup bgblockerpanel;

    public GameObject fadeoutcircle;

    public GameObject closebutton;

    public HomeController hcont;

    public GameObject sfxobjs;

    /// <summary>
    /// Gates key clicks; it is false during the intro, during key animations and after leaving.
    /// </summary>
    private bool readytoanimate = true;

    private bool[] unlocked = new bool[2];

    public GameObject[] keys = new GameObject[2];

    public GameObject[] glows = new GameObject[2];

    public bool[] haskeys = new bool[2];

    public bool[] opened = new bool[2];

    private AudioSource[] allsfx = new AudioSource[0];

    void Start()
    {
        unlocked = new bool[2];
        // The sounds are addressed by position, so the AudioSource order on sfxobjs matters; doKey
        // reaches index 9, so at least ten sources are needed.
        allsfx = sfxobjs.transform.GetComponents<AudioSource>();
        allsfx[3].Play();

        bgblockerpanel.gameObject.SetActive(false);
        bgblockerpanel.alpha = 0;
        fadeoutcircle.SetActive(false);
        fadeoutcircle.transform.localScale = new Vector3(0.01f,0.01f,0.01f);

        buttonspanel.SetActive(false);
        lockobj.SetActive(false);
        keys[0].SetActive(false);
        keys[1].SetActive(false);
        glows[0].SetActive(false);
        glows[1].SetActive(false);
        // Stays false on the champion path because introDone never runs there, so key clicks do
        // nothing on that path.
        readytoanimate = false;
        if(!GlobalVariables.localsave.progression_trombone_champ)
        {
            // Background float loops for trazom run only while the lock is still to be opened.
            LeanTween.moveX(trazom,1009,4).setEaseInOutQuart().setLoopPingPong();
            LeanTween.moveY(trazom,-6,5).setEaseInOutQuart().setLoopPingPong();
            LeanTween.alpha(trazom,0.45f,10).setEaseInOutQuart().setLoopPingPong();   
            // showKeyCanvas runs after 0.5 s; the completion of its scale tween calls introDone,
            // which enables clicks.
            Invoke("showKeyCanvas",0.5f);     
        }
        else
        {
            hideKeyStuff();
        }
    }

    private void hideKeyStuff()
    {
        buttonspanel.SetActive(true);
        // Children 0, 1 and 3 are hidden; the rest of the panel stays visible.
        buttonspanel.transform.GetChild(0).gameObject.SetActive(false);
        buttonspanel.transform.GetChild(1).gameObject.SetActive(false);
        buttonspanel.transform.GetChild(3).gameObject.SetActive(false);
    }

    private void showButtonCanvas()
    {
        closebutton.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
        LeanTween.scale(closebutton, new Vector3(1f,1f,1f),0.15f).setEaseOutQuart();
        buttonspanel.SetActive(true);
    }

    public void showKeyCanvas()
    {
        // Reset so both keys must be inserted again each time the lock is shown.
        opened = new bool[2];
        lockobj.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
        lockobj.SetActive(true);
        LeanTween.scale(lockobj, new Vector3(1f,1f,1f),0.35f).setEaseInOutQuint().setOnComplete(introDone);
        bgblockerpanel.gameObject.SetActive(true);
        bgblockerpanel.alpha = 0;
        LeanTween.alphaCanvas(bgblockerpanel, 1f, 1f).setEaseInOutQuart();
    }

    public void closePanel()
    {
        allsfx[1].Play();
        buttonspanel.SetActive(false);
        keys[0].SetActive(false);
        keys[1].SetActive(false);
        // The keys are hidden at once, while the lock shrinks over 0.21 s before leaveDone starts
        // the move to the card scene.
        LeanTween.scale(lockobj, new Vector3(0.01f,0.01f,0.01f),0.21f).setEaseInOutQuint().setOnComplete(leaveDone);
        LeanTween.alphaCanvas(bgblockerpanel, 0f, 0.2f);
    }

    private void leaveDone()
    {  
        unlocked = new bool[2];
        bgblockerpanel.alpha = 0;
        bgblockerpanel.gameObject.SetActive(false);        
        lockobj.SetActive(false);
        glows[0].SetActive(false);
        glows[1].SetActive(false);
        readytoanimate = false;
        // fadeOut grows its circle over 1 s, so the 1.1 s delay loads the cards scene after that
        // tween has ended.
        fadeOut();        
        Invoke("loadCardScene",1.1f);  
    }

    private void loadCardScene()
    {
        SceneManager.LoadScene("cards"); 
    }

    private void introDone()
    {        
        showButtonCanvas();
        readytoanimate = true;
    }

    private void fadeOut()
    {
        fadeoutcircle.SetActive(true);
        fadeoutcircle.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
        LeanTween.scale(fadeoutcircle, new Vector3(43f,37f,1),1f).setEaseLinear();
    }

    private void clickKey(int i)
    {
        // Three cases: ready and not yet opened tries the key; ready and already opened only plays
        // a sound and a shake; anything else is ignored.
        if(readytoanimate && !opened[i])
        {
            // A key needs its awakening count to be at least 4; for example, 3 bass awakenings
            // make the left key only play a sound and shake.
            if((i==0 && GlobalVariables.localsave.progression_bass_awakenings<4) || (i==1 && GlobalVariables.localsave.progression_treble_awakenings<4))
            {
                allsfx[0].Play();
                //shake and do nothing
                shakeVerySmall();
                return;
            }
            // Buttons are hidden and readytoanimate cleared before the roughly 2.7 s key
            // animation, so nothing else can be clicked; animDone restores both.
            buttonspanel.SetActive(false);
            longShake();
            glow(i);
            opened[i] = true;
            readytoanimate = false;
            doKey(i);
        }
        else if(readytoanimate && opened[i])
        {
            allsfx[2].Play();
            shakeSmallest();//shake
        }
    }

    public void clickKeyLeft()
    {
        clickKey(0);
    }

    public void clickKeyRight()
    {
        clickKey(1);
    }

    private void doKey(int i)
    {
        float key_startx = 3f;
        float key_endx = 0.4f;
        float key_facing = -180f;
        // The left key (0) starts at x -3, slides to -0.4 and faces y 0; the right key starts at x
        // 3, slides to 0.4 and faces y -180, so each enters from its own side.
        if(i==0)
        {
            key_startx*=-1f;
            key_endx*=-1f;
            key_facing = 0f;
            allsfx[5].Play(); //bass ch setting
            allsfx[7].PlayDelayed(1.71f); //bass chick
        }
        else
        {   
            allsfx[8].Play();
            allsfx[9].PlayDelayed(1.71f);
        }
        
        keys[i].SetActive(true);
        keys[i].gameObject.transform.localPosition = new Vector3(key_startx,0.06f, -0.8f);
        keys[i].gameObject.transform.localEulerAngles = new Vector3(90, key_facing, 0);
        LeanTween.moveLocalX(keys[i].gameObject,key_endx,0.75f).setEaseOutQuint();
        // Timing: slide from 0 to 0.75 s, turn to face the lock at 1.25 s, push in along z at 1.75
        // s with a small shake, final turn at 2.2 s; the delayed sounds at 1.2 s and 1.71 s fall
        // on these steps.
        allsfx[6].PlayDelayed(1.2f);
        LeanTween.rotateLocal(keys[i].gameObject, new Vector3(90,-90,0), 0.5f).setDelay(1.25f).setEaseInOutQuint();
        LeanTween.moveLocalZ(keys[i].gameObject, 0.1f, 0.15f).setDelay(1.75f).setOnComplete(shakeVerySmall).setEaseOutQuint();
        if(i==0)
        {            
            // setOnStart fires the glow and shake as the 2.2 s turn begins; completion at about
            // 2.7 s calls animDone.
            LeanTween.rotateLocal(keys[i].gameObject, new Vector3(180,-90,0), 0.5f).setOnStart(glowLeft).setOnComplete(animDone).setDelay(2.2f).setEaseOutQuint();
        }
        else if(i==1)
        {
            LeanTween.rotateLocal(keys[i].gameObject, new Vector3(180,-90,0), 0.5f).setOnStart(glowRight).setOnComplete(animDone).setDelay(2.2f).setEaseOutQuint();
        }
    }

    private void animDone()
    {
        // With both keys in, the lock opens after 0.25 s; otherwise control goes back to the
        // player.
        if(opened[0] && opened[1])
        {
            Invoke("doLockOpenAnim",0.25f);
        }
        else
        {            
            showButtonCanvas();
            readytoanimate = true;
        }
    }

    private void doLockOpenAnim()
    {        
        allsfx[4].Play(); //lock clunk
        buttonspanel.SetActive(false);        
        shakeSmall();

        // These child indices must match the lock's hierarchy order.
        GameObject redkeydemon = lockobj.transform.GetChild(0).gameObject;
        GameObject lockbarsbot = lockobj.transform.GetChild(2).gameObject;
        GameObject bluekeydemon = lockobj.transform.GetChild(1).gameObject;
        GameObject lockbarstop = lockobj.transform.GetChild(3).gameObject;
        GameObject lockframedemon = lockobj.transform.GetChild(4).gameObject;

        // The text fades in over 0.5 s, holds, then fades out from 2 s to 4 s while shrinking over
        // the same 4.1 s used before loading.
        LeanTween.alphaCanvas(textalpha, 1, 0.5f);
        LeanTween.alphaCanvas(textalpha, 0, 2f).setDelay(2f).setEaseInQuart();
        LeanTween.scale(textcanvas, new Vector3(0.9f,0.9f), 4.1f).setEaseLinear();
                
        LeanTween.moveLocalX(redkeydemon,-4f,0.35f).setEaseOutQuart();
            LeanTween.rotateZ(redkeydemon,-180f,0.35f).setEaseOutQuart();
        LeanTween.moveLocalX(lockbarsbot,-4f,0.25f).setEaseOutQuart();
            LeanTween.rotateZ(lockbarsbot,-135f,0.35f).setEaseOutQuart();
        LeanTween.moveLocalX(bluekeydemon,4f,0.35f).setEaseOutQuart();
            LeanTween.rotateZ(bluekeydemon,-180f,0.35f).setEaseOutQuart();
        LeanTween.moveLocalX(lockbarstop,4f,0.25f).setEaseOutQuart();
            LeanTween.rotateZ(lockbarstop,-135f,0.35f).setEaseOutQuart();
        LeanTween.moveLocalY(keys[0],-3,0.25f).setEaseInQuart();
        LeanTween.moveLocalY(keys[1],-3,0.25f).setEaseInQuart();
        LeanTween.moveLocalY(lockframedemon,-3f,0.75f).setEaseInQuart();
        Invoke("fadeOut", 0.25f);

        // Loads once the 4.1 s text sequence has finished.
        Invoke("loadCharSelect",4.1f);
    }

    private void loadCharSelect()
    {
        // The globals are set before the scene load so character select starts the bonus track in
        // practice mode 1 with turbo off.
        GlobalVariables.scene_destination = "einefinal";
        GlobalVariables.practicemode = 1;
        GlobalVariables.turbomode = false;        
        SaverLoader.loadTrackData("einefinal");
        SceneManager.LoadScene("charselect");
    }

    private void glowLeft()
    {        
        glow(0);
        shakeSmall();
    }

    private void glowRight()
    {
        glow(1);
        shakeSmall();
    }

    private void glow(int i)
    {
        // With reduce-flashing on, no glow is shown at all.
        if(!GlobalVariables.localsettings.acc_reduceflashing)
        {
            glows[i].SetActive(true);
            // Alpha is reset to 0 so the flash always starts transparent: full in 0.08 s, then a
            // fade out over 0.2 s starting at 0.09 s.
            glows[i].gameObject.transform.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
            LeanTween.alpha(glows[i].gameObject,1,0.08f).setEaseInOutQuint();
            LeanTween.alpha(glows[i].gameObject,0,0.2f).setDelay(0.09f).setEaseInOutQuint();
        }
    }

    /// <summary>
    /// Each shake sets a start strength, then tweens shakemult to 0; the strengths are 1, 0.5, 0.15
    /// and 0.2 with durations of 0.2 s, 0.15 s, 0.15 s and 0.75 s.
    /// </summary>
    private void shakeSmall()
    {
        shakemult = 1f;
        LeanTween.value(shakemult,0f,0.2f).setEaseInOutQuad().setOnComplete(shakedone).
        setOnUpdate((float val) =>
        {
            shakemult = val; 
        }
        );
    }

    private void shakeVerySmall()
    {
        shakemult = 0.5f;
        LeanTween.value(shakemult,0f,0.15f).setEaseInOutQuad().setOnComplete(shakedone).
        setOnUpdate((float val) =>
        {
            shakemult = val; 
        }
        );
    }

    private void shakeSmallest()
    {
        shakemult = 0.15f;
        LeanTween.value(shakemult,0f,0.15f).setEaseInOutQuad().setOnComplete(shakedone).
        setOnUpdate((float val) =>
        {
            shakemult = val; 
        }
        );
    }

    private void longShake()
    {
        shakemult = 0.2f;
        LeanTween.value(shakemult,0f,0.75f).setEaseInOutQuad().setOnComplete(shakedone).
        setOnUpdate((float val) =>
        {
            shakemult = val; 
        }
        );
    }

    private void shakedone()
    {
        shakemult = 0f;
        // Recentres the lock at z 2, the same depth Update uses while shaking.
        lockobj.transform.localPosition = new Vector3(0,0,2f);
    }

    void Update()
    {
        if(shakemult > 0f)
        {
            // latchshake advances 100 radians per second, giving a fast oscillation; at shakemult
            // 1 the lock moves up to 0.1 on x and 0.02 on y, or 0.02 and 0.005 with
            // reduce-flashing.
            float shaker = Mathf.Sin(latchshake);
            latchshake += Time.deltaTime*100f;
            if(!GlobalVariables.localsettings.acc_reduceflashing)
            {
                lockobj.transform.localPosition = new Vector3(shaker* 0.1f*shakemult, shaker*0.02f*shakemult, 2);
            }
            else
            {
                lockobj.transform.localPosition = new Vector3(shaker* 0.02f*shakemult, shaker*0.005f*shakemult, 2);
            }
        }

        // Pointer tilt: the vertical screen fraction goes into pctwidth and the horizontal one
        // into pctheight, each clamped to 0-1 so a pointer off screen cannot over-tilt.
        Vector3 mp = Input.mousePosition;
        float pctwidth = mp.y/Screen.height;
        float pctheight = mp.x/Screen.width;
        if (pctwidth < 0.0f)
        {
            pctwidth = 0.0f;
        }
        else if (pctwidth > 1.0f)
        {
            pctwidth = 1.0f;
        }
        if (pctheight < 0.0f)
        {
            pctheight = 0.0f;
        }
        else if (pctheight > 1.0f)
        {
            pctheight = 1.0f;
        } 
        // After centring to -0.5..0.5, a pointer at the top-right corner gives an x angle of -1.5
        // and a y angle of 2.5 degrees.
        pctwidth -= 0.5f;
        pctheight -= 0.5f;
        // Skips the tilt if the lock object has been destroyed.
        if(lockobj)
        {
            lockobj.transform.localEulerAngles = new Vector3(pctwidth * -3f,pctheight * 5f,0);        
        }
    }
}
