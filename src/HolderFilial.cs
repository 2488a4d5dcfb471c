using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Branch rental panel: one toggle per region on the map, with details of the selected region.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class HolderFilial : MonoBehaviour {
  [HideInInspector]
  public CanvasGroup Grupo;

  [HideInInspector]
  public Image[] imgRegioes { get; private set; }
  private Toggle[] _tgRegioes;
  public GameObject goRegioes;
  public Text txtNomeRegiao;
  public Text txtDespesaMensal;
  public Text txtSalarioEncargos;
  public Text txtNumeroFuncionarios;
  public Text txtDemanda;
  public Text txtInvestimento;
  public Button btAlugar;
  public Button btDireita;
  public Button btEsquerda;
  public Button btFechar;
  public Image imgCadeado;
  public PopUpDemanda popUpDemanda;
  private int _currentId = -1;

  // Método utilizado ao ativar a classe Telas
  public void Init(TelaFilial controller) {
    // armazena os toggles e imagens referentes as regiões
    gameObject.SetActive(true);
    Grupo = GetComponent<CanvasGroup>();
    UnityEngine.UI.Toggle[] tgs = GetComponentsInChildren<Toggle>();
    Image[] imgs = goRegioes.GetComponentsInChildren<Image>();
    // Toggles and images are sorted by name so that array index i matches region id i; renaming
    // objects in the scene changes this mapping.
    this._tgRegioes = tgs.OrderBy(x => x.name).ToArray();
    this.imgRegioes = imgs.OrderBy(x => x.name).ToArray();
    // attach eventos e textos aos valores de cada objeto.
    for(int i = 0; i < this._tgRegioes.Length; i++) {
      // Copies the loop index so each listener captures its own id instead of the shared loop
      // variable.
      int id = i;
      // The listener runs on both check and uncheck, so one click may report two regions when the
      // toggles are grouped.
      this._tgRegioes[id].onValueChanged.AddListener((bool a) => {
        controller.MudaRegiao(id);
      });
      this._tgRegioes[id].gameObject.AddComponent<AtivadorPopUpDemanda>().SetController(popUpDemanda, id);
    }
    // Desativa o popup
    popUpDemanda.gameObject.SetActive(false);
    // attach eventos aos botões
    btAlugar.onClick = new Button.ButtonClickedEvent();
    btAlugar.onClick.AddListener(() => { controller.AlugaFilial(); });
    btDireita.onClick = new Button.ButtonClickedEvent();
    btDireita.onClick.AddListener(() => { controller.MudaRegiao(true); });
    btEsquerda.onClick = new Button.ButtonClickedEvent();
    btEsquerda.onClick.AddListener(() => { controller.MudaRegiao(false); });
    btFechar.onClick = new Button.ButtonClickedEvent();
    btFechar.onClick.AddListener(() => { controller.ButtonFechar(); });
  }
  // escreve os dados disponíveis no nó de texto correto a partir da região selecionada.
  public void EscreveDadosRegiao(DataRegiao data, bool validar = true) {
    if(validar && (_currentId > -1 && !_tgRegioes[data.id].isOn)) return;
    _currentId = data.id;
    txtNomeRegiao.text = data.name;
    txtDespesaMensal.text = data.Despesas.ToString("C", GameController.NFI);
    txtSalarioEncargos.text = data.SalarioMin.ToString("C", GameController.NFI);
    txtNumeroFuncionarios.text = data.PessoalMin + " - " + data.PessoalMax;
    // Investment shown is equipment cost per person times the minimum staff, for example 2,000
    // times 3 gives 6,000.
    txtInvestimento.text = (data.CustoEquipamento * data.PessoalMin).ToString("C", GameController.NFI);
    txtDemanda.text = data.DemandaDeMercado.ToString("C", GameController.NFI);
    // Habilita e desabilita o botão de comprar filial de acordo com a situação da região selecionaa.
    if(data.liberadaParaCompra) {
      imgCadeado.gameObject.SetActive(false);
      btAlugar.interactable = !data.comprada;
    }
    else {
      imgCadeado.gameObject.SetActive(true);
      btAlugar.interactable = false;
    }
  }
}
