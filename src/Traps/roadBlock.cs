/*
 * Opens a passage once the player enters: this object and every target turn translucent, and the
 * targets lose their box colliders.
 */
using UnityEngine;

public class roadBlock : MonoBehaviour
{
    public GameObject[] target;
    public GameObject ItSelf;
    public float alpha;

    private void OnTriggerEnter2D(Collider2D other)
    {
        // The first target's collider acts as a flag, so later entries do nothing. An alpha of 0.3
        // leaves 30 percent opacity.
        if (other.CompareTag("Player") && target[0].GetComponent<BoxCollider2D>().enabled)
        {
            for (int i = 0; i < target.Length; i++)
            {
                ItSelf.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
                target[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
                target[i].GetComponent<BoxCollider2D>().enabled = false;
            }
        }
    }
}
