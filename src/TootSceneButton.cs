/*
 * Forwards pointer press and release on this UI element to tvss's tootBtnDown and tootBtnUp.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TootSceneButton : MonoBehaviour
    , IPointerDownHandler, IPointerUpHandler
{
    public TootVesselSceneScript tvss;

    public void OnPointerDown(PointerEventData eventData){ tvss.tootBtnDown(); }
    public void OnPointerUp(PointerEventData eventData){ tvss.tootBtnUp(); }
}
