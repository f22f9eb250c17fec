/*
 * Walks the object through the waypoint array in a repeating loop. FixedUpdate steps the position
 * toward the current waypoint and records the step in movement. Update moves on to the next
 * waypoint once the object is within dist of the current one, turns the object to face it, and
 * sets the animator from that recorded step.
 */
using UnityEngine;

public class NPCMovement : MonoBehaviour
{
    public float speed = 1f;
    public float dist = 0.1f;
    public Transform[] waypoint;
    public Vector3 movement;
    public int currentWaypointIndex = 0;
    private bool facingRight = true;
    private Rigidbody NPC;
    private SpriteRenderer sprite;
    private Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        NPC = GetComponent<Rigidbody>();
        sprite = GetComponent<SpriteRenderer>();
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Vector3.Distance(transform.position, waypoint[currentWaypointIndex].position) < dist)
        {
            // With 3 waypoints, index 2 becomes (2+1)%3 = 0, so the route loops back to the start;
            // the array needs at least one entry.
            currentWaypointIndex = (currentWaypointIndex + 1) % waypoint.Length;
        }

        if (facingRight && waypoint[currentWaypointIndex].position.x < transform.position.x)
        {
            facingRight = false;
            // Negates the X scale, which mirrors the whole object and its children; facingRight
            // keeps the scale from being set again every frame.
            transform.localScale = new Vector3(-1, 1, 1);
        }
        if (!facingRight && waypoint[currentWaypointIndex].position.x > transform.position.x)
        {
            facingRight = true;
            transform.localScale = new Vector3(1, 1, 1);
        }

        // movement holds the last physics step, so the walk animation stops once the object is
        // sitting exactly on its target.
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
        float step = speed * Time.deltaTime;
        // Takes this step's displacement before moving; MoveTowards never overshoots, so close to
        // the target this shrinks to the remaining gap.
        movement = Vector3.MoveTowards(transform.position, waypoint[currentWaypointIndex].position, step) - transform.position;
        transform.position = Vector3.MoveTowards(transform.position, waypoint[currentWaypointIndex].position, step);
    }
}
