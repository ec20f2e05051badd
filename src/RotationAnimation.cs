/*
 * Turns a transform about the Z axis while a watched object is active, either every frame from
 * Update or every 0.05 s from a coroutine. Both paths share the step counter value.
 */
using System.Collections;
using UnityEngine;

public class RotationAnimation : MonoBehaviour
{
    // When the object will be activeInHierarchy to rotate. E.g. for menu icons purposes
    public GameObject rotationShow;

    [Header("ActiveInHierarchy variables")]
    [Range(0.0F, 1.0F)]
    public float step_Rotation;
    [Range(0.0F, 5.0F)]
    public float speed_Rotation;
    public Transform rotationObject;
    public bool rotateOnActive;
    float value;

    private void Update()
    {
        if (rotateOnActive && rotationShow.activeInHierarchy)
        {
            RotationEffect();
        }
    }
    public void RotationEffect()
    {
        value += 1;
        // value * step_Rotation grows by step_Rotation each frame. Slerp covers deltaTime *
        // speed_Rotation of the way, about 3% per frame at speed 2 and 60 fps.
        Quaternion newRot = Quaternion.Euler(new Vector3(0, 0, rotationObject.rotation.z + value * step_Rotation));
        rotationObject.rotation = Quaternion.Slerp(rotationObject.rotation, newRot, Time.deltaTime * speed_Rotation);
    }

    public void ShowRotationEffect()
    {
        // Each call starts another endless loop, which ends only when this GameObject is
        // deactivated or the component is destroyed.
        StartCoroutine(RotateAngle());
    }

    IEnumerator RotateAngle()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.05f);
            value += 1;
            Quaternion newRot = Quaternion.Euler(new Vector3(0, 0, rotationObject.rotation.z + value));
            rotationObject.rotation = Quaternion.Slerp(rotationObject.rotation, newRot, Time.deltaTime * speed_Rotation);
        }
    }
}
