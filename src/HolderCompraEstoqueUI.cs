using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// One purchase row in the stock panel; input events are passed to the shared TelaEstoque
/// controller.
/// </summary>
public class HolderCompraEstoqueUI : MonoBehaviour {
    public string StringParaFuncoes;
    [HideInInspector]
    public RectTransform Grupo;
    [HideInInspector]
    public InputField ifPercentual;
    public Text txtDesconto;
    public Text txtTotal;
    [HideInInspector]
    public Slider slPercentual;
    private TelaEstoque _controller;
    
    /// <summary>
    /// Input field and slider are taken as the first found among the children, so each row should
    /// hold only one of each.
    /// </summary>
    public void Init(TelaEstoque controller) {
        gameObject.SetActive(true);
        _controller = controller;
        Grupo =  GetComponent<RectTransform>();
        ifPercentual = GetComponentInChildren<InputField>();
        slPercentual = GetComponentInChildren<Slider>();
    }
    public void OnValueChange(string campo) {
        _controller.OnValueChange(campo);
    }
    public void OnEndEdit(string campo) {
        _controller.OnEndEdit(campo);
    }
    /// <summary>
    /// Replaces every '#' in the current text; once replaced, no placeholder remains, so later
    /// calls leave the text unchanged.
    /// </summary>
    public void AtualizaDesconto(int desconto) {
        txtDesconto.text = txtDesconto.text.Replace("#", desconto.ToString());
    }

    // Zera os dados sem disparar as funções delegates do Inspector.
    public void LimpaDados() {
        // Only the first persistent listener, index 0, is turned off, and is turned back on as
        // RuntimeOnly below; listeners added in code still run, so the controller's share for this
        // row is zeroed too.
        ifPercentual.onValueChange.SetPersistentListenerState(0, UnityEventCallState.Off);
        ifPercentual.onEndEdit.SetPersistentListenerState(0, UnityEventCallState.Off);
        slPercentual.onValueChanged.SetPersistentListenerState(0, UnityEventCallState.Off);
        ifPercentual.text = "0%";
        slPercentual.value = 0f;
        txtTotal.text = 0f.ToString("C", GameController.NFI);
        ifPercentual.onValueChange.SetPersistentListenerState(0, UnityEventCallState.RuntimeOnly);
        ifPercentual.onEndEdit.SetPersistentListenerState(0, UnityEventCallState.RuntimeOnly);
        slPercentual.onValueChanged.SetPersistentListenerState(0, UnityEventCallState.RuntimeOnly);
    }
}
