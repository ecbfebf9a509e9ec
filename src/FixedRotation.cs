/*
 * Locks the object's world rotation to its Awake value by writing it back in every LateUpdate.
 */
using UnityEngine;

public class FixedRotation : MonoBehaviour
{
    private Quaternion rotation;

    private void Awake()
    {
        this.rotation = this.transform.rotation;
    }

    private void LateUpdate()
    {
        this.transform.rotation = this.rotation;
    }

}
