/*
 * On-screen touch buttons that steer the player through static fields on Player. The left and
 * right arrows set horizontalMove to -1 or 1 while held, and the up arrow holds IsFly true.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LeftArrow : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        Player.horizontalMove = -1;
    }

    /// <summary>
    /// Releasing either side arrow writes 0, so lifting one arrow stops movement even if the other
    /// arrow is still held.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        Player.horizontalMove = 0;
    }
}

public class RightArrow : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        Player.horizontalMove = 1;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Player.horizontalMove = 0;
    }
}

public class UpArrow : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        Player.IsFly = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Player.IsFly = false;
    }
}
