using UnityEngine;

/// <summary>
/// Freezes the entering vehicle and reports the level as passed one second later.
/// </summary>
public class EndTrigger : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

 
    public void OnTriggerEnter (Collider other)
    {
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "truck")

        { 
            // Assumes the entering collider carries a Rigidbody; making it kinematic stops the
            // truck in place.
            other.GetComponent<Rigidbody>().isKinematic = true;
            Invoke("levelPass", 1f);
            
        }

    }

    public void levelPass()
    {
       
        GameManager.instance.showlevelComplete();
    }
}
