using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;

public class CustomCursor : MonoBehaviour
{
    public Texture2D cursorTexture;
    Vector2 hotSpot = new Vector2(2, 2);
    // Start is called before the first frame update
    void Start()
    {
        //For mac, we need to use hardware
        if (GlobalVariables.build_target != "mac")
        {
            Cursor.SetCursor(cursorTexture, hotSpot, CursorMode.ForceSoftware);
        }
        else
        {
            
            Cursor.SetCursor(cursorTexture, hotSpot, CursorMode.Auto);
        }

        Cursor.visible = true;
    }
}
