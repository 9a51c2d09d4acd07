/*
 * Holds a public BGController reference; Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;


public class TESTSubclass : MonoBehaviour
{
    //game elements
    public BGController thescript;

    void Start()
    {
        
    }
    
    void Update()
    {
        
    }
}
