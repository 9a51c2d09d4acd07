/*
 * Sets the gameplay cursor on start, using hardware mode on mac and software mode elsewhere.
 * Freeplay shows the dimmed cursor and returns early; any other session sets the full cursor but
 * hides it.
 */
using UnityEngine;

public class CustomCursorGameplay : MonoBehaviour
{
    public Texture2D cursorDimmed;
    public Texture2D cursorFull;
    /// <summary>
    /// The click point is 2 pixels in from the top-left of the texture.
    /// </summary>
    Vector2 hotSpot = new Vector2(2, 2);
    // Start is called before the first frame update
    void Start()
    {
        CursorMode cursormode = CursorMode.ForceSoftware;

        if (GlobalVariables.build_target == "mac")
        {
            cursormode = CursorMode.Auto;
        }

        //Freeplay cursor
        if (GlobalVariables.scene_destination == "freeplay")
        {
            Cursor.SetCursor(cursorDimmed, hotSpot, cursormode);
            Cursor.visible = true;
            return;
        }
        Cursor.SetCursor(cursorFull, hotSpot, cursormode);
        Cursor.visible = false;
    }
}
