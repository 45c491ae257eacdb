/*
 * Cycles a fire trap: it waits, turns on the fire animation and its collider, then turns them off,
 * and repeats. Touching the player while lit only logs.
 */
using UnityEngine;

public class FirePlatform : MonoBehaviour
{
    public float waitTime, fireTime;
    public CircleCollider2D coll;
    private bool isfire;
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        anim.SetBool("isFire",isfire);
        // The collider starts disabled, so the trap does nothing until the first burn.
        coll.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isfire)
        {
            // The inspector waitTime and fireTime set only the first cycle, and later waits are 3
            // s and burns 2 s. Example: values of 1 and 0.5 give off 1 s, on 0.5 s, off 3 s, on 2
            // s.
            if (waitTime <= 0)
            {
                isfire = true;
                coll.enabled = true;
                anim.SetBool("isFire", isfire);
                waitTime = 3;
            }
            else
            {
                waitTime -= Time.deltaTime;
            }
        }
        else if (isfire)
        {
            if (fireTime <= 0)
            {
                isfire = false;
                coll.enabled = false;
                anim.SetBool("isFire", isfire);
                fireTime = 2;
            }
            else
            {
                fireTime -= Time.deltaTime;
            }
        }
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Debug.Log("dead");
        }
    }
}
