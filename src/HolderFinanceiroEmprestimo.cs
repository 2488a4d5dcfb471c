/*
 * Holds the loan panel's fields. Init activates the panel and both of its groups, then builds the
 * history text fields under goHistorico from the template rtCampoReferencia.
 */
using UnityEngine;
using UnityEngine.UI;

public class HolderFinanceiroEmprestimo : MonoBehaviour {
    public GameObject goMovimentacao;
    public GameObject goHistorico;
    public RectTransform rtCampoReferencia;
    public Text txtLimiteEmprestimo;
    public Text txtLimiteEmprestimoMax;
    public Text txtRetirado;
    public Text txtJuros;
    public Text txtSaqueSlider;
    public Text txtDividaSlider;
    public Slider slLimiteEmprestimo;
    public Slider slSacar;
    public Slider slPagar;
    public InputField ifSacar;
    public InputField ifPagar;
    public Button btSacar;
    public Button btPagar;
    [HideInInspector]
    public Text[] txtCamposHistorico;

    public void Init() {
        // Ativa os objetos e subcomponentes para buscar as referências.
        gameObject.SetActive(true);
        // Both groups are switched on before the history fields are built under goHistorico;
        // neither is switched off again here.
        goMovimentacao.SetActive(true);
        goHistorico.SetActive(true);
        // cria campos texto para o histórico baseado na referência rtCampoReferencia.
        txtCamposHistorico = GameController.CriaListaCampos(rtCampoReferencia, goHistorico, 5, 102.6f, 19.5f);
    }
}
