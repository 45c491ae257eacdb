/*
 * Moves a saw through the movePos points in a loop, pausing briefly at each one, and logs when the
 * player touches its trigger.
 */
using System.Collections.Generic;
using UnityEngine;

public class MovingSaw : MonoBehaviour
{
    public List<Transform> movePos=new List<Transform>();
    public float speed;
    public float waitTime;
    private int pointIndex;
    // Start is called before the first frame update
    void Start()
    {
        // Starts at index 1, aiming at the second point, so movePos needs at least two entries.
        pointIndex = 1;
    }

    private void FixedUpdate()
    {
        transform.position = Vector2.MoveTowards(transform.position, movePos[pointIndex].position, speed * Time.deltaTime);
        if (Vector2.Distance(transform.position, movePos[pointIndex].position) < .1f)
        {
            // The inspector waitTime sets only the first pause, and each later pause is 0.2 s. A
            // point counts as reached within 0.1 units.
            if (waitTime < 0)
            {
                ChangePoint();
                waitTime = .2f;
            }
            else
                waitTime -= Time.fixedDeltaTime;
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Debug.Log("dead");
        }
    }

    private void ChangePoint()
    {
        // Wraps to the first point after the last one. With three points the order is 1, 2, 0, 1.
        if (pointIndex < movePos.Count - 1)
        {
            pointIndex++;
        }
        else
        {
            pointIndex = 0;
        }
    }
}
