/*
 * Flips the sprite and sets the animator's Input bool from the displacement stored by the
 * NPCMovement on the same object, rather than from player input.
 */
using UnityEngine;

public class SpriteController : MonoBehaviour
{
    private bool facingRight = true;
    private NPCMovement moveScript;
    private SpriteRenderer sprite;
    private Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
        animator = GetComponent<Animator>();
        moveScript = GetComponent<NPCMovement>();
    }

    // Update is called once per frame
    void Update()
    {
        // When x is zero the facing does not change, so a stopped or vertically moving NPC keeps
        // its last direction.
        if (facingRight && moveScript.movement.x < 0)
        {
            facingRight = false;
            sprite.flipX = true;
        }
        if (!facingRight && moveScript.movement.x > 0)
        {
            facingRight = true;
            sprite.flipX = false;
        }

        if (moveScript.movement.magnitude != 0)
        {
            animator.SetBool("Input", true);
        }
        else
        {
            animator.SetBool("Input", false);
        }
    }
}
