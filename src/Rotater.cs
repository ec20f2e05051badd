using UnityEngine;


public class Rotater : MonoBehaviour
{
    public Vector3 RotationPerSecond;

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime makes the value degrees per second at any frame rate.
        transform.Rotate(RotationPerSecond * Time.deltaTime);
    }
}
