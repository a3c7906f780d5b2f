/*
 * Sets this object's rotation relative to its parent.
 */
using UnityEngine;

public class RotationPivot : MonoBehaviour
{
    public void SetRotation(Quaternion rotation)
    {
        transform.localRotation = rotation;
    }
}
