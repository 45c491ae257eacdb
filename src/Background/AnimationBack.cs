/*
 * Scrolls a background texture by adding speed times the step time to the material's texture
 * offset on each physics step, and puts the mesh on the FrontGround sorting layer.
 */
using UnityEngine;

public class AnimationBack : MonoBehaviour
{
   
    private Material material;
    private Vector2 movement;
    public Vector2 speed;
    private MeshRenderer meshRenderer;
    // Start is called before the first frame update
    void Start()
    {
        // Renderer.material gives this renderer its own material instance, so the offset does not
        // change other objects that share the asset.
        material = GetComponent<Renderer>().material;
        meshRenderer = GetComponent<MeshRenderer>();
        meshRenderer.sortingLayerName = "FrontGround";
        meshRenderer.sortingOrder = 0;
    }

    private void FixedUpdate()
    {
        movement += speed * Time.deltaTime;
        material.mainTextureOffset = movement;
    }
}
