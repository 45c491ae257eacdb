/*
 * Sits on the player object and, while airborne, spawns short-lived echo objects at a fixed
 * interval. Its trigger contacts end the game on traps, advance the level at the door and add
 * flight power from collectibles.
 */
using UnityEngine;

public class EchoTrigger : MonoBehaviour
{
    private float timeSpawns;
    public float startTimeSpawns;
    public GameObject echo;
    private Player player;
    public Transform echoPoint;
    private int trapsLayer;
    public AudioSource audioSource;
    public AudioClip[] audioClip;
    // Start is called before the first frame update
    void Start()
    {
        player = GetComponent<Player>();
        trapsLayer = LayerMask.NameToLayer("Traps");
    }

    // Update is called once per frame
    void Update()
    {
        if (!player.isGround)
        {
            // timeSpawns starts at 0, so the first echo appears on the first airborne frame, and
            // each echo lasts 0.5 s.
            if (timeSpawns <= 0)
            {
                Destroy(Instantiate(echo, echoPoint.position, Quaternion.identity), 0.5f);
                timeSpawns = startTimeSpawns;
            }
            else
                timeSpawns -= Time.deltaTime;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == trapsLayer)
        {
            GameManager.instance.GameOver();
            // Deactivating the player stops this script and Player's updates, so no further
            // contacts are handled.
            this.gameObject.SetActive(false);
        }

        if (other.CompareTag("Door"))
        {
            gameObject.SetActive(false);
            
            GameManager.instance.NextLevel();
        }

        if (other.CompareTag("Collections"))
        {
            // Each collectible adds 0.02 of power, which is one physics step of flight, and plays
            // the first clip.
            Player.PowerTime += .02f;
            audioSource.PlayOneShot(audioClip[0]);
        }
    }
}
