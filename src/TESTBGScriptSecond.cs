/*
 * Only holds a public BGController reference; its Start method is empty.
 */
using UnityEngine;
using UnityEngine.UI;



public class TESTBGScriptSecond : MonoBehaviour
{
    //game elements
    public BGController thebgcontroller;

    // Start is called before the first frame update
    void Start()
    {

    }
}
