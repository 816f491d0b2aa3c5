using UnityEngine;

/// <summary>
/// Turns a wheel about its axle every frame while enabled.
/// </summary>
public class WheelRotation : MonoBehaviour
{
    public float speed = 360f;

    void Update()
    {
        transform.Rotate(speed * Time.deltaTime, 0f, 0f);
    }
}
