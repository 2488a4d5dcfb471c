/*
 * Closes the shared explanation pop-up when the pointer leaves this element.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PopUpExplicacaoContainer : MonoBehaviour, IPointerExitHandler
{
    PopUpExplicacaoController _controller;

    void Awake()
    {
        _controller = GameController.GetInstance().GetExplicacaoController();
    }

    // PointerEvent events
    public void OnPointerExit(PointerEventData eventData)
    {
        _controller.Close();
    }
}
