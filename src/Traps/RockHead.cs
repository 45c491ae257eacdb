/*
 * A falling rock trap. While the player stays in its trigger it becomes dynamic with heavier
 * gravity and drops, and hitting layer 6 starts a timer; after 1.5 s it slides back to its start
 * and then rearms. Hitting the player destroys the player and ends the game.
 */
using UnityEngine;
public class RockHead : MonoBehaviour
{
    /// <summary>
    /// Hashing the parameter name once avoids a string lookup on each trigger.
    /// </summary>
    private static readonly int IsBottomHit = Animator.StringToHash("IsBottomHit");
    private Rigidbody2D rb;
    private Animator anim;
    private float timer;
    private const float WaitingTime = 1.5f;
    private const float MoveBackTime = 0.8f;
    private bool isGroundHit;
    private Vector3 MyVelocity = Vector3.zero;
    private Vector3 originalPosition;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        originalPosition = rb.position;
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void FixedUpdate()
    {
        if (isGroundHit)
        {
            timer += Time.deltaTime;
            
            //NOTE: waiting 1.5s
            if (timer >= WaitingTime && transform.position != originalPosition)
            {
                rb.isKinematic = true;
                rb.gravityScale = 1f;
                transform.position = Vector3.SmoothDamp(transform.position, originalPosition, ref MyVelocity, MoveBackTime);
                return;
            }

            // Unity's Vector3 equality is approximate, so the smoothed approach eventually counts
            // as arrived and clears the timer.
            if (transform.position == originalPosition)
            {
                isGroundHit = false;
                timer = 0;
            }
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // A dynamic body with gravity 2.5 falls faster than the default, and making it
            // kinematic during the return stops gravity from pulling it back down.
            rb.isKinematic = false;
            rb.gravityScale = 2.5f;
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Destroy(other.gameObject,0.1f);
            GameManager.instance.GameOver();
        }

        if (other.gameObject.layer == 6)
        {
            isGroundHit = true;
            anim.SetTrigger(IsBottomHit);
        }
    }
}
