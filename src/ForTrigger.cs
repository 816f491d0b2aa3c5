/*
 * Works as a stop zone for vehicles tagged "trafic" that follow an SWS `splineMove` path. On
 * entry, movement along the path is paused and every `WheelRotation` under the vehicle is
 * disabled. On exit, both are restored. Leaving an object tagged "stopz" clears the z tilt of this
 * trigger's parent.
 */
using UnityEngine;
using SWS;


public class ForTrigger : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter (Collider other)
    {
        if (other.gameObject.tag == "trafic")
        {

            print("Tag of other is = " + other.gameObject.tag);
            // The vehicle must carry a `splineMove` component, or this call has nothing to act on.
            other.GetComponent<splineMove>().Pause(0f);
            // `GetComponentsInChildren` also searches the vehicle's own object, so all wheel
            // scripts stop together with the path movement.
            WheelRotation[] truckWheelRot = other.GetComponentsInChildren<WheelRotation>();
            foreach (WheelRotation wr in truckWheelRot)
            {
                wr.enabled = false;
            }
        }
    }



    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "trafic")
        {
            Debug.Log("exit");
            // `Resume` continues the path from the point where it was paused on entry.
            other.GetComponent<splineMove>().Resume();
            WheelRotation[] truckWheelRot = other.GetComponentsInChildren<WheelRotation>();
            foreach (WheelRotation wr in truckWheelRot)
            {
                wr.enabled = true;
            }
        }
        if(other.gameObject.tag == "stopz")
        {
            // Only z is zeroed, and x and y are kept as they were.
            gameObject.transform.parent.localEulerAngles = new Vector3(gameObject.transform.parent.localEulerAngles.x, gameObject.transform.parent.localEulerAngles.y, 0f);
        }
    }
}
