/*
 * Moves this object to the target's position plus an offset after each frame's updates, in edit
 * mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Follow : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;
    private void LateUpdate(){ if (target) { transform.position = target.position + offset; } }
}
