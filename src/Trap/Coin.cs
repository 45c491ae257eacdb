using UnityEngine;

public class Coin : MonoBehaviour
{
    private Animator anim;
    public float floatSpeed ;
    private bool isPicked;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // After pickup, the coin drifts upward at floatSpeed units per second until it is
        // destroyed.
        if (isPicked)
        {
            transform.position += new Vector3(0, floatSpeed * Time.deltaTime, 0);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("Player"))
        {
            anim.SetTrigger("IsPicked");
            isPicked = true;
            // The 0.2s delay lets the pickup animation and drift show. The trigger can fire again
            // in that window.
            Destroy(gameObject,.2f);
        }
    }
}
