using UnityEngine;

public class CustomCursorGameplay : MonoBehaviour
{
    public Texture2D cursorDimmed;
    public Texture2D cursorFull;
    Vector2 hotSpot = new Vector2(2, 2);
    // Start is called before the first frame update
    void Start()
    {
        CursorMode mymodeee = CursorMode.ForceSoftware;

        if (GlobalVariables.build_target == "mac")
        {
            mymodeee = CursorMode.Auto;
        }

        //Freeplay cursor
        if (GlobalVariables.scene_destination == "freeplay")
        {
            Cursor.SetCursor(cursorDimmed, hotSpot, mymodeee);
            Cursor.visible = true;
            return;
        }
        Cursor.SetCursor(cursorFull, hotSpot, mymodeee);
        Cursor.visible = false;
    }
}
