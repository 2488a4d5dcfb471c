using UnityEngine;
using UnityEngine.UI;

public class HolderFinanceiroAplicacao : MonoBehaviour {
  public GameObject goMovimentacao;
  public GameObject goHistorico;
  public Text txtAplicado;
  public Text txtRendimento;
  public Text txtSaqueMax;
  public Text txtDepositoMax;
  public InputField ifSacar;
  public InputField ifDepositar;
  public Slider slSacar;
  public Slider slDepositar;
  public RectTransform rtCampoReferencia;
  public Button btSacar;
  public Button btDepositar;
  [HideInInspector]
  public Text[] txtCamposHistorico;

  /// <summary>
  /// The movement and history areas are activated so the history fields can be created under
  /// goHistorico.
  /// </summary>
  public void Init() {
    // Ativa os objetos e subcomponentes para buscar as referências.
    gameObject.SetActive(true);
    goMovimentacao.SetActive(true);
    goHistorico.SetActive(true);
    // cria campos texto para o histórico baseado na referência rtCampoReferencia.
    txtCamposHistorico = GameController.CriaListaCampos(rtCampoReferencia, goHistorico, 5, 102.6f, 19.5f);
  }
}
