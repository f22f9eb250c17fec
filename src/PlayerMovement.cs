/*
 * Reads raw movement input every frame, flips the sprite to face the horizontal direction, and
 * sets the animator's Input bool. FixedUpdate then moves the Rigidbody by that input.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float speed = 5f;
    private bool facingRight = true;
    private Rigidbody player;
    private Vector3 movement;
    private SpriteRenderer playerSprite;
    private Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        player = GetComponent<Rigidbody>();
        playerSprite = GetComponent<SpriteRenderer>();
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        movement.x = Input.GetAxisRaw("Horizontal");
        // With keys, each raw axis is -1, 0 or 1, so a diagonal (1,1) has magnitude about 1.41 and
        // covers more ground.
        movement.y = Input.GetAxisRaw("Vertical");

        if (facingRight && movement.x < 0)
        {
            facingRight = false;
            playerSprite.flipX = true;
        }
        if (!facingRight && movement.x > 0)
        {
            facingRight = true;
            playerSprite.flipX = false;
        }

        if (movement.magnitude != 0)
        {
            animator.SetBool("Input", true);
        }
        else
        {
            animator.SetBool("Input", false);
        }
    }

    void FixedUpdate()
    {
        // At speed 5 with a 0.02 s fixed step, one held key moves the body 0.1 units per physics
        // step.
        player.MovePosition(player.position + movement * speed * Time.fixedDeltaTime);
    }
}
