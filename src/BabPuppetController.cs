using UnityEngine;

public class BabPuppetController : MonoBehaviour
{

    Animator panim;

    // Start is called before the first frame update
    void Start()
    {
        panim = gameObject.GetComponent<Animator>();
    }

    public void makeBaboonFace(string fname)
    {
        panim.Play(fname, 0);
    }

}
