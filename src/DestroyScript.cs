using UnityEngine;

/// <summary>
/// Removes this object three seconds after anything tagged "Player" enters its trigger; other tags
/// are ignored.
/// </summary>
public class DestroyScript : MonoBehaviour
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
        
            if (other.gameObject.tag == "Player")
            {
            print("Yes Tag is Mapppppp");
                Destroy(gameObject, 3f);

            }
        
    }

  
}
