using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stock panel holding the purchase, structure and history tabs and the references used by
/// TelaEstoque.
/// </summary>
public class HolderEstoqueUI : MonoBehaviour {
    // Referências às divs do holder.
    [HideInInspector]
    public CanvasGroup Grupo;
    // Referência aos campos texto da parte Histórico.
    [HideInInspector]
    public Text[] txtCamposHistorico;
    // Referências as prefabs de CompraEstoque e Expandir
    [HideInInspector]
    public HolderCompraEstoqueUI[] holdersCompraEstoque;
    [HideInInspector]
    public HolderExpansaoEstoque[] holdersExpansaoEstoque;
    // Referência aos campos de texto da estoqueUI
    public Slider slEstoqueAtual;
    public Text txtEstoqueMax;
    public Text txtEstoqueAtual;
    public Text txtNivelAtual;
    public Text txtValorTotalCompra;
    public Text txtDescontoTotalCompra;
    public Text txtAno;
    public Text txtCompraMinima;
    public InputField ifCompraEstoque;
    // Referência aos botões da estoqueUI
    public Button btComprarEstoque;
    public Button btAbaCompra;
    public Button btAbaEstrutura;
    public Button btAbaHistorico;
    public Button btFechar;
    public Button btAnoMais;
    public Button btAnoMenos;
    // Referência aos campos reference no hierarquia para node base.
    public RectTransform rtCompra;
    public RectTransform rtHistorico;
    public RectTransform rtEstutura;
    public RectTransform rtCampoReferencia;
    public RectTransform rtBarraCompra;
    public RectTransform rtEstoqueAtual;
    // Controlador que o holder utiliza para chamar as funçções.
    private TelaEstoque _controller;

    public void Init(TelaEstoque controller) {
        // Ativa os objetos e subcomponentes para buscar as referências.
        gameObject.SetActive(true);
        // The three tab areas are activated because GetComponentsInChildren skips inactive
        // children; without this, rows inside a hidden tab would not be found.
        rtHistorico.gameObject.SetActive(true);
        rtCompra.gameObject.SetActive(true);
        rtEstutura.gameObject.SetActive(true);
        // Referencia Controller
        _controller = controller;
        // Pega as referências as funções e subcomponentes.
        Grupo = GetComponent<CanvasGroup>();
        // Expansion rows are only collected here; unlike the purchase rows, they get no Init call.
        holdersExpansaoEstoque = GetComponentsInChildren<HolderExpansaoEstoque>();
        holdersCompraEstoque = GetComponentsInChildren<HolderCompraEstoqueUI>();
        // passa para cada holder as referências ao script.
        for(int i = 0; i < holdersCompraEstoque.Length; i++) {
            // Every purchase row shares this panel's controller.
            holdersCompraEstoque[i].Init(controller);
        }
        // cria campos texto para o histórico baseado na referência rtCampoReferencia.
        txtCamposHistorico = GameController.CriaListaCampos(rtCampoReferencia, rtHistorico.gameObject, 5, 102.6f, 19.5f);
    }
    // Função para chamar OnValueChange no controller a partir dos holders
    public void OnValueChange(string campo) {
        _controller.OnValueChange(campo);
    }
    // Função para chamar OnEndEdit no controller a partir dos holders
    public void OnEndEdit(string campo) {
        _controller.OnEndEdit(campo);
    }
}
