/*
 * On pointer enter, asks the shared explanation controller to show this element's text, sized by
 * Width and Height and placed at the element's world position; closing is left to other handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PopUpExplicacao : MonoBehaviour, IPointerEnterHandler
{
    public const int WidthDefault = 286;
    public const int HeightDefault = 102;

    public bool UseDefaultValues = true;
    public DirecaoPopUpExplicacao Direcao;

    public int Width = WidthDefault;
    public int Height = HeightDefault;
    public string Text = "Texto de explicação deste conteúdo";

    PopUpExplicacaoController _controller;

    float _px;
    float _py;

    void Awake()
    {
        _controller = GameController.GetInstance().GetExplicacaoController();

        // When this is set, the inspector values for Width and Height are replaced by the
        // defaults.
        if (UseDefaultValues)
        {
            Width = WidthDefault;
            Height = HeightDefault;
        }
    }

    // PointerEvent events
    public void OnPointerEnter(PointerEventData eventData)
    {
        _px = this.transform.position.x;
        _py = this.transform.position.y;

        _controller.Show(Text, new Rect(_px, _py, Width, Height), Direcao);
    }
}
