/*
 * Moves a pointer preview from mouse input while a control test runs, between calls to
 * startControlTest and endControlTest, and slowly turns two background triangles. Movement mode 0
 * maps the absolute mouse position to a pointer height. Mode 1 builds the height from relative
 * axis motion that carries over between frames. Control modes 0 and 1 read the Y axis, modes 2 and
 * 3 read the X axis, and modes 1 and 2 flip the direction. The result is clamped to ±180 and eased
 * toward each frame.
 */
using UnityEngine;

using Rewired;

public class TestControlScript : MonoBehaviour
{
    bool testing_movement = false;
    public GameObject pointer;
    public int mousecontrolmode = 0;
    public int mouse_movementmode = 0;
    float mouse_rel_pos = 0.5f;
    public float sensitivity = 0;
    public float mouse_smoothing;
    float vbounds = 165f;
    float outerbuffer = 15f;
    float zeroxpos = 60f;
    float vsensitivity = -350f;
    int dotsize = 60;
    //---bgtriangles
    public GameObject bgtri1;
    public GameObject bgtri2;

    public void startControlTest(){
        bgtri1.transform.localEulerAngles = new Vector3(0,0,45);
        bgtri2.transform.localEulerAngles = new Vector3(0,0,45);
        // The relative position is reset to the centre so mode 1 starts with the pointer level.
        mouse_rel_pos = 0.5f;
        testing_movement = true;
    }
    public void endControlTest(){
        testing_movement = false;
        mouse_rel_pos = 0.5f;
    }

    void Update()
    {
        if(testing_movement){
            testMovement();
        }
    }

    void testMovement(){
        bgtri1.transform.localEulerAngles = new Vector3 (0, 0, (bgtri1.transform.localEulerAngles.z + Time.deltaTime * 1.5f));
        bgtri2.transform.localEulerAngles = new Vector3 (0, 0, (bgtri2.transform.localEulerAngles.z - Time.deltaTime * 1.1f));
        //vertical values
        float mousepos = 0;

        if(mouse_movementmode == 0){
            Vector3 mouse = Input.mousePosition;
            if(mousecontrolmode == 0 || mousecontrolmode == 1){ mousepos = mouse.y / Screen.height; }
            if(mousecontrolmode == 2 || mousecontrolmode == 3){ mousepos = mouse.x / Screen.width; }

            // The value is clamped because the mouse can sit outside the window, giving values
            // below 0 or above 1.
            if(mousepos < 0){ mousepos = 0; }else if(mousepos > 1){ mousepos = 1; }
            mousepos -= 0.5f;

            // Sensitivity 0 gives a factor of 1.04 and sensitivity 1 gives 1.3. With the mouse at
            // the top (0.5), 0.52 * -350 = -182, which is clamped to -180 below.
            mousepos *= 1.3f * (sensitivity*0.2f + 0.8f);
        }else if(mouse_movementmode == 1){
            if(mousecontrolmode == 0 || mousecontrolmode == 1){
                mouse_rel_pos += Input.GetAxis("Mouse Y") * 0.01f * sensitivity;
            }else if(mousecontrolmode == 2 || mousecontrolmode == 3){
                mouse_rel_pos += Input.GetAxis("Mouse X") * 0.01f * sensitivity;
            }

            // The accumulated position is clamped to 0–1 so extra motion past an edge does not
            // build up.
            if(mouse_rel_pos < 0){ mouse_rel_pos = 0; }else if(mouse_rel_pos > 1){ mouse_rel_pos = 1; }

            mousepos = mouse_rel_pos;
            mousepos -= 0.5f;
        }

        if(mousecontrolmode == 1 || mousecontrolmode == 2){ mousepos *= -1; }

        // Because vsensitivity is negative, a positive offset moves the pointer down. The x
        // position is fixed at 60 - 30 = 30.
        Vector3 dest_pointerpos = new Vector3(zeroxpos - dotsize*0.5f, mousepos * vsensitivity, 0);
        if(dest_pointerpos.y > vbounds + outerbuffer){ dest_pointerpos.y = vbounds + outerbuffer; }
        else if(dest_pointerpos.y < -vbounds - outerbuffer){ dest_pointerpos.y = -vbounds - outerbuffer; }

        Vector3 prev_pointerpos = pointer.transform.localPosition;
        // Smoothing 0 closes 70% of the remaining gap each frame, while smoothing 100 closes only
        // about 4%.
        float mouse_smoothingreal = 0.7f - mouse_smoothing * 0.0066f;

        Vector3 sine_bop = (dest_pointerpos-prev_pointerpos) * mouse_smoothingreal;
        pointer.transform.localPosition = prev_pointerpos + sine_bop;
    }
}
