/*
 * Shows an off-screen marker. When this object's renderer is no longer seen by any camera, its
 * vertical velocity picks an up or down sprite and sets UiImage.UpAndDown; when it becomes visible
 * again, a third sprite is shown.
 */
using UnityEngine;
using UnityEngine.UI;
public class CameraBoundary : MonoBehaviour
{
    public Image image;
    public Sprite[] sprites;
    private Rigidbody2D rb;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    public void OnBecameInvisible()
    {
        // UpAndDown 1 puts the UiImage marker at the top edge of the screen and 0 puts it at the
        // bottom. A vertical velocity of exactly 0 changes neither.
        if (rb.velocity.y>0)
        {
            image.sprite = sprites[0];
            UiImage.UpAndDown = 1;
        }
        else if (rb.velocity.y<0)
        {
            image.sprite = sprites[1];
            UiImage.UpAndDown = 0;
        }
    }
    
    public void OnBecameVisible()
    {
        
        image.sprite = sprites[2];
    }
    
}
