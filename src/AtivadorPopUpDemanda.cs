/*
 * Shows and hides the shared region-demand pop-up while the pointer is over this element.
 * SetController must run before the first pointer event, and it caches the element's size at that
 * moment.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AtivadorPopUpDemanda : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private PopUpDemanda _controller;
    private int _regiaoId;
    private Vector2 _size;

    public void SetController(PopUpDemanda controller, int regiaoId)
    {
        _controller = controller;
        _regiaoId = regiaoId;
        _size = GetComponent<RectTransform>().sizeDelta;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        _controller.ChangeView(transform, _size, _regiaoId);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        _controller.DisableView();
    }
}
