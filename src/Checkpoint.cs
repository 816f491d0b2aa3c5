using UnityEngine;

/// <summary>
/// A point of the level's respawn points: the last one the truck passed is where it respawns.
/// </summary>
public class Checkpoint : MonoBehaviour
{
    static Checkpoint last;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            last = this;
        }
    }

    /// <summary>
    /// Puts the truck back at the last checkpoint passed; a checkpoint of an earlier load is
    /// destroyed, so nothing moves until one of this level was passed.
    /// </summary>
    public static void Reset()
    {
        if (last)
        {
            GameManager.instance.Player.position = last.transform.position;
            GameManager.instance.Player.rotation = last.transform.rotation;
        }
    }
}
