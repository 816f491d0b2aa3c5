using UnityEngine;

/// <summary>
/// Orbit camera: while canDrag, a horizontal drag turns it around its target at the same distance.
/// </summary>
public class CameraMove : MonoBehaviour
{
    public Transform target;
    public float speed = 3f;
    public bool canDrag;

    void Update()
    {
        if (canDrag)
        {
            transform.RotateAround(target.position, Vector3.up, Input.GetAxis("Mouse X") * speed);
        }
    }
}
