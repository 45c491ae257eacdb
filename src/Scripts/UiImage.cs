using UnityEngine;
using UnityEngine.UI;

public class UiImage : MonoBehaviour
{
    public Transform gob3d;
    public RectTransform imageRec;
    public Vector3 offset;
    public static float UpAndDown;
    // Start is called before the first frame update
    void Start()
    {
        gob3d.Find("Player");
    }

    // Update is called once per frame
    void Update()
    {
        follow();
    }

    void follow()
    {
        Vector3 point = Camera.main.WorldToScreenPoint(gob3d.position);

        // UpAndDown 1 places the image at the top edge (Screen.height), 0 at the bottom. On a
        // 1080px screen that gives y=1080.
        offset= new Vector3(0, Screen.height*UpAndDown, 0);
        
        // Only the target's screen x is followed. y comes from the offset alone.
        imageRec.position = new Vector3(point.x, 0, 0) + offset;
    }
}
