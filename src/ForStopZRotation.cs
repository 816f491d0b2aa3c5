/*
 * When an object tagged "trafic" enters or leaves this trigger, its local rotation is set to the
 * parent's x angle, this object's y angle and zero z.
 */
using UnityEngine;

public class ForStopZRotation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "trafic")
        {

            print("enter in cubbbbbbbbbbbbbbbbbbbbbbbbbbb");
            // The z angle is cleared and x and y are copied, so a tilted vehicle is levelled to
            // this trigger's heading.
            other.gameObject.transform.localEulerAngles = new Vector3(gameObject.transform.parent.localEulerAngles.x, gameObject.transform.localEulerAngles.y, 0f);
        }
    }


    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "trafic")
        {

            print("exit from cube");
            // Exit applies the same rotation as entry, so it is set again after the vehicle has
            // crossed.
            other.gameObject.transform.localEulerAngles = new Vector3(gameObject.transform.parent.localEulerAngles.x, gameObject.transform.localEulerAngles.y, 0f);
        }
    }

}
