/*
 * Plays a burst of short clips chosen at random from babbles on this object's AudioSource. The
 * clips are spaced by base_speed plus random jitter. doBabbles schedules the burst through Invoke,
 * and each singleBabble call plays one clip.
 */
using UnityEngine;

public class BabbleController : MonoBehaviour
{

    public AudioClip[] babbles = new AudioClip[10];

    AudioSource babbleplayer = new AudioSource();
    public float base_speed = 0.1f;
    public float speed_randomness = 0.15f;
    // Start is called before the first frame update
    void Start()
    {
        babbleplayer = gameObject.transform.GetComponent<AudioSource>();
    }

    public void doBabbles(int numbabbles)
    {
        babbleplayer.Stop();
        // Pending calls are cancelled, so a new burst replaces the previous one instead of mixing
        // with it.
        CancelInvoke("singleBabble");
        // Counts below 1 still play one babble.
        if (numbabbles < 1)
        {
            numbabbles = 1;
        }
        float babbletimeinterval = 0f;
        for (int i = 0; i < numbabbles; i++)
        {
            Invoke("singleBabble", babbletimeinterval);
            // Example: with the defaults each gap falls between 0.1 and 0.25 s, and the first clip
            // plays at once.
            babbletimeinterval += base_speed + UnityEngine.Random.Range(0f, speed_randomness);
        }
    }

    void singleBabble()
    {
        babbleplayer.Stop();
        // Random.Range with ints excludes the maximum, so any index from 0 to Length-1 can be
        // picked, including a repeat.
        babbleplayer.clip = babbles[UnityEngine.Random.Range(0,babbles.Length)];
        babbleplayer.Play();
    }

}
