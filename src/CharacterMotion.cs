/*
 * Each frame, turns the object to face left or right from the horizontal input axis, and drives
 * the animator's "Forward" parameter with the size of that input.
 */
using UnityEngine;

public class CharacterMotion : MonoBehaviour
{
    private Animator animator;

    private void Start()
    {
        animator = GetComponent<Animator>();
    }

    private void Update()
    {
        float horizontal = Input.GetAxis("Horizontal");
        Vector3 angles = transform.localEulerAngles;

        // Input of exactly zero runs neither branch, so the last facing is kept.
        if (horizontal < 0)
        {
            angles.y = 180;
        }
        else if (horizontal > 0)
        {
            angles.y = 0;
        }

        transform.localRotation = Quaternion.Euler(angles);
        animator.SetFloat("Forward", Mathf.Abs(horizontal));
    }
}
