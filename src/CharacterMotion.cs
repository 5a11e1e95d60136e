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
        float value = Input.GetAxis("Horizontal");
        Vector3 lel = transform.localEulerAngles;

        // Zero input leaves the yaw unchanged, so the character keeps facing its last direction
        // when idle.
        if (value < 0)
        {
            lel.y = 180;
        }
        else if (value > 0)
        {
            lel.y = 0;
        }

        transform.localRotation = Quaternion.Euler(lel);
        // Speed ignores sign; facing carries direction.
        animator.SetFloat("Forward", Mathf.Abs(value));
    }
}
