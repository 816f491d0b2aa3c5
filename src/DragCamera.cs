/*
 * Makes drag control of the orbit camera switchable. The `CameraMove` reference is filled in on
 * the first frame if it is unset, and the script disables itself when none is found.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DragCamera : MonoBehaviour
{
    public CameraMove cm;

    // Use this for initialization
    IEnumerator Start()
    {
        // Waiting one frame lets other objects finish their start-up before the camera is looked
        // up by name.
        yield return new WaitForEndOfFrame();

        if (!cm)
        {
            cm = GameObject.Find ("Camera-4-Orbit").GetComponent<CameraMove>();
        }

        if(!cm)
        {
            enabled = false;
        }
    }

    /// <summary>
    /// Only toggles the `canDrag` flag on the found camera. The overloads below with no argument
    /// instead enable or disable the `CameraMove` on this same object.
    /// </summary>
    public void EnableDrag(bool state)
    {
        if (state)
        {
            cm.canDrag = true;
        }
        else
        {
            cm.canDrag = false;
        }
    }

    public void EnableDrag()
    {
        print("enable");

        GetComponent<CameraMove>().enabled = true;
       
    }

    public void DisableDrag()
    {
        print("disable");

        GetComponent<CameraMove>().enabled = false;
       


    }
}
