/*
 * Moves the player on each physics step. A box overlap below the feet sets isGround, horizontal
 * speed comes from the static horizontalMove, and thrust or extra fall comes from the Space key or
 * the static IsFly; animator parameters then follow the result. Flight spends the static
 * PowerTime, which PowerBar displays and EchoTrigger refills.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    private Rigidbody2D rb;
    private Animator anim;
    public float speed;
    public float FlyForce;
    public float boundary;
    public static float horizontalMove;
    public Transform groundCheck;
    public LayerMask ground;
    public bool isGround;
    private float fallFactor = 5f;
    private float FlyFactor = 5f;
    [SerializeField] public static float PowerMax = 5f;
    public static float PowerTime;
    public Vector2 GroundcollisionSize;
    public static bool IsFly=false;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        // PowerTime is static, so it is refilled here on each scene load instead of carrying over
        // from the last scene.
        PowerTime = PowerMax;
    }

    private void FixedUpdate()
    {
        isGround = Physics2D.OverlapBox(groundCheck.position, GroundcollisionSize, 0, ground);
        GroundMovement();
        BetterFly();
        SwitchAnim();
    }

    void GroundMovement()

    {
        rb.velocity = new Vector2(horizontalMove * speed, rb.velocity.y);

        if (horizontalMove != 0)
        {
            // The x scale becomes -1 or 1, which mirrors the sprite to face the direction of
            // travel.
            transform.localScale = new Vector3(horizontalMove, 1, 1);
        }
    }

    void BetterFly()
    {
        if (rb.velocity.y < 7  && Input.GetKey(KeyCode.Space) && PowerTime>0||
            rb.velocity.y < 7 && IsFly && PowerTime>0)
        {
            // Thrust per step is -gravity.y × 5 × 0.02, so gravity of -9.81 adds about 0.98
            // upward, and the check on upward speed below 7 limits it. Each step spends 0.02 of
            // power, so a PowerMax of 5 lasts 250 steps.
            rb.velocity += Vector2.up * -Physics2D.gravity.y * FlyFactor * .02f;
            PowerTime -= .02f;
        }
        else if (rb.velocity.y > -9 && !Input.GetKey(KeyCode.Space)&& !isGround||
            rb.velocity.y > -9 && !IsFly && !isGround )
        {
            // Adds an extra downward push of gravity.y × 5 × 0.01, about -0.49 per step, while the
            // player is airborne, not thrusting and falling slower than 9.
            rb.velocity += Vector2.up * Physics2D.gravity.y * fallFactor * .01f;
        }
    }

    void SwitchAnim()
    {
        anim.SetFloat("running", Mathf.Abs(rb.velocity.x));
        if (!isGround)
        {
            anim.SetBool("Fly", true);
        }
        else if (isGround)
        {
            anim.SetBool("Fly", false);
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(groundCheck.position, GroundcollisionSize);
    }
}
