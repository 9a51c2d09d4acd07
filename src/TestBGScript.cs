/*
 * Derives from BGController and declares an empty Start of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestBGScript : BGController
{
    // Start is called before the first frame update
    void Start()
    {
    }
}
