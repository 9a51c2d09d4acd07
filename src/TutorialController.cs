/*
 * Runs a five-slide tutorial. Start fades the screen in, starts looping background animations and
 * shows slide 0. nextSlide and prevSlide then move slidenum through tutorial_text and
 * tutorial_images, which share the same index. Stepping past the last slide turns off input
 * through buttons_clickable, fades the screen out and loads the gameplay scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TutorialController : MonoBehaviour
{
    public Image backbtn;
    public GameObject nextbtn;
    public GameObject fadeout;
    public Text nextbtntext;
    public Text tutorial_textfield;
    public Image tutorial_imagefield;
    private bool buttons_clickable = true;
    public Sprite[] tutorial_images = new Sprite[5];
    private int slidenum = 0;
    private string[] tutorial_text = new string[]
    {
        "<color=#FFFF00>Move the MOUSE forward and back</color> to move the SLIDE.\n(You can adjust the controls in the settings menu!)",
        "<color=#FFFF00>Use THE MOUSE BUTTON or MOST KEYBOARD KEYS to TOOT!</color>\n(Using the keyboard may be easier on your wrists!)",
        "If you play well, you build combos and increase your <color=#FFFF00>CHAMP meter</color>! This is how you get big points!",
        "Watch the <color=#FFFF00>BREATH METER!</color> If you hold a note for too long, you'll run out of breath.",
        "Most of all, <color=#FFFF00>have fun</color> and enjoy the beautiful, succulent music you will soon create!"
    };


    public GameObject[] bgobjects = new GameObject[4];

    public AudioSource music;
    public AudioSource sfx;

    public AudioClip[] audioclips;

    // Start is called before the first frame update
    void Start()
    {
        fadeout.SetActive(true);
        // The fade cover shrinks to nearly zero height over 0.5 seconds and is deactivated just
        // after, at 0.51 seconds.
        LeanTween.scaleY(fadeout, 0.00001f, 0.5f).setEaseInQuart();
        Invoke("hideFadeOut", 0.51f);

        LeanTween.rotateZ(bgobjects[0], 15f, 11f).setEaseInOutQuad().setLoopPingPong();
        LeanTween.rotateZ(bgobjects[1], 35f, 7f).setEaseInOutQuad().setLoopPingPong();
        LeanTween.rotateZ(bgobjects[2], 35f, 10f).setEaseInOutQuad().setLoopPingPong();
        LeanTween.scale(bgobjects[3], new Vector3(0.97f, 0.97f, 1f), 0.75f).setEaseInOutQuart().setLoopPingPong();

        // The back button starts dimmed to 20 percent alpha because there is no earlier slide.
        activateBack(false);
        setSlide(0);
    }

    private void hideFadeOut()
    {
        fadeout.SetActive(false);
    }

    /// <summary>
    /// With anim 0 the content is swapped without motion. With 1 the text starts 50 units and the
    /// image 25 units to the right, and with -1 to the left; both ease to x 0 over 0.5 seconds.
    /// </summary>
    private void setSlide(int anim)
    {
        if (anim != 0)
        {
            var animTextobj = tutorial_textfield.GetComponent<RectTransform>();

            // Cancelling first lets rapid clicks restart the slide-in from the offset instead of
            // stacking tweens.
            LeanTween.cancel(tutorial_textfield.gameObject);
            animTextobj.anchoredPosition3D = new Vector3(50*anim, -235f, 0f);
            LeanTween.moveLocalX(tutorial_textfield.gameObject, 0f, 0.5f).setEaseOutQuart();

            var animImgobj = tutorial_imagefield.GetComponent<RectTransform>();

            LeanTween.cancel(tutorial_imagefield.gameObject);
            animImgobj.anchoredPosition3D = new Vector3(25 * anim, 40f, 0f);
            LeanTween.moveLocalX(tutorial_imagefield.gameObject, 0f, 0.5f).setEaseOutQuart();
        }

        tutorial_textfield.text = tutorial_text[slidenum];
        tutorial_imagefield.sprite = tutorial_images[slidenum];
    }

    public void prevSlide()
    {
        if (slidenum > 0 && buttons_clickable == true)
        {
            slidenum -= 1;
            playSFX(1);
            // Leaving the last slide always lands here, so the enlarged START button shrinks back
            // and its label returns to NEXT.
            if (slidenum < tutorial_text.Length - 1)
            {
                LeanTween.scale(nextbtn, new Vector3(1f, 1f, 1f), 0.1f).setEaseOutQuart();
            }
            nextbtntext.text = "NEXT";
            if (slidenum < 0)
            {
                slidenum = 0;
            }
            // Returning to slide 0 dims the back button again.
            if (slidenum < 1)
            {
                activateBack(false);
            }
            setSlide(-1);
        } else if(slidenum == 0 && buttons_clickable == true)
        {
            playSFX(0);
        }
    }

    private void playSFX(int whichclip)
    {
        sfx.clip = audioclips[whichclip];
        sfx.Play();
    }

    private void activateBack(bool activated)
    {
        
        if (activated == false)
        {
            backbtn.color = new Color(1f, 1f, 1f, 0.2f);
        } else
        {
            backbtn.color = new Color(1f, 1f, 1f, 1f);
        }
    }

    public void nextSlide()
    {
        if (buttons_clickable == true)
        {
            activateBack(true);

            slidenum += 1;

            playSFX(1);

            // With five slides, reaching index 4 changes the label to START and bounces the button
            // larger.
            if (slidenum == tutorial_text.Length - 1)
            {
                nextbtntext.text = "START!";
                LeanTween.scale(nextbtn, new Vector3(1.35f, 1.5f, 1f), 0.18f).setEaseOutBounce();
            }

            // Index 5 is past the end: input stops, the music halts, the cover scales back up, and
            // the scene loads 1.25 seconds later.
            if (slidenum > tutorial_text.Length - 1)
            {
                buttons_clickable = false;
                fadeout.SetActive(true);
                music.Stop();
                playSFX(2);
                LeanTween.scaleY(fadeout, 1f, 0.5f).setEaseInOutQuart();
                Invoke("loadNextScene", 1.25f);
                return;
            }

            setSlide(1);
        }        
    }

    public void loadNextScene()
    {
        SceneManager.LoadScene("gameplay");
    }
}
