/*
 * Copies the target's world position to this object every frame, leaving rotation and scale alone.
 */
using UnityEngine;

public class TransformFollowSlot : MonoBehaviour
{
    public Transform target;

    private void Update()
    {
        transform.position = target.position;
    }
}
