/*
 * Holds a pause-menu button's index and its PauseCanvasController, with no behaviour of its own.
 */
using UnityEngine;

public class PauseButtonScript : MonoBehaviour
{
    public int whichbtn;
    public PauseCanvasController pcc;    
}
