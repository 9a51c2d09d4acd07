/*
 * Plays a named pose on the attached Animator: each known pose starts one body state on layer 0
 * and one face state on layer 1. Start caches the Animator and applies "asking" 0.15 s later.
 */
using UnityEngine;

public class DemonController : MonoBehaviour
{
    Animator danims;

    // Start is called before the first frame update
    void Start()
    {
        danims = gameObject.GetComponent<Animator>();
        Invoke("initiatePose", 0.15f);
    }

    void initiatePose()
    {
        doPose("asking");
    }

    /// <summary>
    /// An unknown pose string changes nothing. Several poses share body states; for example
    /// "asking", "idea" and "evil" all use IdleIdea and differ only in their face state.
    /// </summary>
    public void doPose(string pose)
    {
        if (pose == "happy")
        {
            danims.Play("IdleDefault", 0);
            danims.Play("FaceHappy", 1);
            return;
        }

        if (pose == "asking")
        {
            danims.Play("IdleIdea", 0);
            danims.Play("FaceAsking", 1);
            return;
        }

        if (pose == "sad")
        {
            danims.Play("IdleSad", 0);
            danims.Play("FaceSad", 1);
            return;
        }

        if (pose == "idea")
        {
            danims.Play("IdleIdea", 0);
            danims.Play("FaceIdea", 1);
            return;
        }

        if (pose == "evil")
        {
            danims.Play("IdleIdea", 0);
            danims.Play("FaceEvil", 1);
            return;
        }

        if (pose == "thinking")
        {
            danims.Play("IdleDefault", 0);
            danims.Play("FaceThinking", 1);
            return;
        }

        if (pose == "thinkingatplayer")
        {
            danims.Play("IdleSad", 0);
            danims.Play("FaceThinkingAtPlayer", 1);
            return;
        }
    }
}
