using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TelaRH : MonoBehaviour
{
  /// <summary>
  /// Índice que guarda a região que está sendo exibida no painel
  /// </summary>
  public int RegiaoAtual { get; private set; }
  /// <summary>
  /// Índice que guarda o funcionário da região que está sendo exibido/editado. Não é possível fazer modificações em um funcionário quando
  /// está em edição. Por isso, este índice serve para guardar o funcionário que está sendo editado.
  /// </summary>
  public int FuncionarioAtual { get; private set; }
  /// <summary>
  /// Índice que guarda o tipo de treinamento atualmente selecionado na tela. 
  /// </summary>
  public int TreinoId { get; private set; }

  public CanvasGroup GrupoGeral;

  [Header("Tela principal")]
  public GameObject TelaVisualizacao;
  public GameObject TelaEdicao;
  public GameObject TelaTreinamento;

  public Button ButtonQuadro;
  public Button ButtonVisualizacao;

  public Button ButtonContratar;

  public Slider SlFuncionariosTotal;
  public Slider SlEstruturaTotal;
  public Slider SlFuncionariosLocal;
  public Slider SlEstruturaLocal;

  public Text TxtNomeRegiao;

  public Text TxtFuncionariosTotalMax;
  public Text TxtEstruturaTotalMax;
  public Text TxtFuncionariosLocalMax;
  public Text TxtEstrututaLocalMax;

  public Text TxtFuncionariosTotal;
  public Text TxtEstruturaTotal;
  public Text TxtFuncionariosLocal;
  public Text TxtEstrututaLocal;
  public Text TxtDespesaTotal;
  public Text TxtAtivoImobilizadoTotal;
  public Text TxtDespesaLocal;
  public Text TxtAtivoImobilizadoLocal;

  public Text TxtNomeRegiaoEd;
  public Text TxtDespesaEd;
  public Text TxtFuncionariosEd;
  public Text TxtEstruturaEd;

  [Space]
  public Text TxtTreinoFuncionarioId;
  public Text TxtTreinoSalario;
  public Text TxtTreinoCusto;
  public Slider SlTreinoRendimento;

  public Text TxtDemandaAtendida;
  public Slider SlDemandaAtendida;
  public Image ImgTreinoRosto;

  public Scrollbar SbFuncionarios;
  public RectTransform rtFuncionarios;

  public RectTransform ReferenciaFuncionarioUI;
  public RectTransform RtTreinoGanho;

  [Space]
  public ToggleGroup toggleGroupTreino;
  public Text[] txtTreinoDuracao;

  /// <summary>
  /// Referência da lista de funcionários, onde todos os "slots" de funcionários são guardados.
  /// </summary>
  private List<HolderFuncionarioUI> _funcionariosUI;

  private bool _exibindoQuadroDeFuncionarios;

  private bool _animando;
  private bool _painelAberto;
  private bool _wasInitialized;

  private EmpresaController _ec;
  private FuncionarioController _fc;
  private GerenciaEmpresa _ge;
  private RegioesController _rc;
  private GameController _gc;

  #region métodos executados apenas uma vez
  private void Awake()
  {
    _gc = GameController.GetInstance();
    _rc = _gc.GetRegioesController();
    _ec = _gc.GetEmpresaController();
    _fc = _gc.GetFuncionarioController();
    _ge = _gc.GetTelaController().GetTelaGerenciamento();

    int quantMax = 0;
    // A pool is created with as many rows as the largest PessoalMax of any region, so every region
    // can show all of its staff without creating more rows later. If a region has more staff than
    // this, the indexing in AtualizaDadosLocal fails.
    for (int i = 0; i < _rc.RegioesData.Count; i++)
      quantMax = Mathf.Max(quantMax, _rc.RegioesData[i].PessoalMax);

    _funcionariosUI = new List<HolderFuncionarioUI>();
    // The reference row in the scene is reused as row 0; only the others are cloned.
    _funcionariosUI.Add(ReferenciaFuncionarioUI.GetComponent<HolderFuncionarioUI>());
    ReferenciaFuncionarioUI.name = "Funcionario UI 0";

    for (int i = 1; i < quantMax; i++)
      _funcionariosUI.Add(Instantiate(ReferenciaFuncionarioUI).GetComponent<HolderFuncionarioUI>());

    //seta a visão da tela para ser de quadro de funcionários e não de edição de um funcionário em específico
    TelaVisualizacao.SetActive(true);
    TelaEdicao.SetActive(false);
    ButtonQuadro.interactable = true;
    ButtonVisualizacao.interactable = false;
  }
  private void Start()
  {
    // caso esta seja a primeira vez que o método Start() está sendo rodado, ele posiciona o HolderFuncionarioUI corretamente em seus respectivos lugares, evitando que se juntem e vire uma "salada dos UIs"
    // além disso, ele adiciona a funcionalidade de demitir e dar aumento para cada um dos funcionários, cada qual enviando o seu respectivo índice da lista como parâmetro no método
    // é seta também a duração do treinamento de cada funcionário no texto de duração da tela de treinamento
    if (!_wasInitialized)
    {
      RectTransform anterior = ReferenciaFuncionarioUI;
      for (int i = 1; i < _funcionariosUI.Count; i++)
      {
        _funcionariosUI[i].name = "Funcionario UI " + i;

        _funcionariosUI[i].transform.SetParent(anterior.transform.parent);

        // Each row goes one row-height below the previous one, making a vertical list that starts
        // at the reference row.
        _funcionariosUI[i].transform.localPosition = anterior.transform.localPosition - Vector3.up * (anterior.rect.height);

        anterior = _funcionariosUI[i].GetComponent<RectTransform>();
      }

      for (int i = 0; i < _funcionariosUI.Count; i++)
      {
        // The row is copied into a local so each lambda captures its own holder. Capturing i would
        // make every button use the final loop value.
        HolderFuncionarioUI f = _funcionariosUI[i];

        f.id = i;

        _funcionariosUI[i].BtDemitir.onClick.AddListener(() => { DemitirFuncionario(f.id); });
        _funcionariosUI[i].BtAumento.onClick.AddListener(() => { DarAumentoParaFuncionario(f.id); });
        _funcionariosUI[i].BtTreinar.onClick.AddListener(() => { TreinarFuncionario(f.id); });
      }

      // This assumes there are exactly three training options and three duration texts, in the
      // same order.
      txtTreinoDuracao[0].text = _fc.Treinamentos[0].duracaoDias + " dias.";
      txtTreinoDuracao[1].text = _fc.Treinamentos[1].duracaoDias + " dias.";
      txtTreinoDuracao[2].text = _fc.Treinamentos[2].duracaoDias + " dias.";

      _wasInitialized = true;
    }
  }
  private void Update()
  {
    //se a tela estiver aberta, mas sem ser a RH, ela vai se fechar
    if (_painelAberto && (_ge.TelaGerenciamento != GerenciaEmpresa.OpcaoTelaGerenciamento.RecursosHumanos))
      ButtonFechar();
  }
  #endregion

  #region Animação do Painel
  /// <summary>
  /// Método chamado por EscolheTelaGerenciamento para fazer o painel aparecer na tela.
  /// Ele verifica se a tela realmente não está aberta e se nehuma outra tela do tipo RH/Marketing/MercadoEInvestimentos está animando.
  /// Ele seta a flag de que alguma tela está animando como true enquanto elas estão aparecendo, e quando elas terminarem de aparecer esse valor se torna false novamente.
  /// </summary>
  public void AbrirPainel()
  {
    //verifica se alguma tela está animando e se a mesma já não está aberta e segue para a animação caso nenhuma das opções tenha sido validada
    if ((_animando) || (_painelAberto))
      return;

    // The data is refreshed before the animation starts so the panel never shows stale values
    // while it fades in.
    AtualizaTudo();

    //ativa toda a tela e em seguida aplica um LeanTween até a tela ficar com alpha 1 e com a escala em 1
    StartCoroutine(AnimarPainel());
  }
  /// <summary>
  /// Método chamado por fora deste script para a tela se fechar
  /// </summary>
  public void ButtonFechar()
  {
    // verificia se a tela não está animando e se a mesma não já está aberta
    if (_animando || !_painelAberto)
      return;

    //verifica se a tela de gerenciar empresa está aberta na aba RH e caso esteja começa a rotina caso esteja aberta
    if (_ge.TelaGerenciamento == GerenciaEmpresa.OpcaoTelaGerenciamento.RecursosHumanos)
      _ge.MudaTelaGerenciamento(GerenciaEmpresa.OpcaoTelaGerenciamento.none);

    //caso a tela de treinamento esteja aberta, a função de fechar delas será chamada por aqui
    FinalizaTelaTreinamento();

    StartCoroutine(AnimarPainel());
  }
  /// <summary>
  /// Método empregado por fora dop script GerenciarEmpresa para tratar a animação das telas do tipo RH
  /// </summary>
  /// <returns>Um tipo IEnumeator que trata os valores caso a tela esteja animando e qual a sua animação</returns>
  private IEnumerator AnimarPainel()
  {
    // seta a flag animando como true e inverte a flag painelAberto
    _animando = true;
    _painelAberto = !_painelAberto;

    //faz a tela de RH estar localmente ativada
    GrupoGeral.gameObject.SetActive(true);


    float aceleracao = 2;

    //verifica se a tela está batba para abrir
    if (_painelAberto)
    {
      //seta a tela com escala mínima e faz o seu grupo principal aumentar até ficar em 1
      //supondo escala mínima sendo 0.2, ele aumenta até ficar 1 em ( _tmpDuracao / 2 ) segundos
      GrupoGeral.transform.localScale = new Vector3(_ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas);
      LeanTween.scale(GrupoGeral.gameObject, new Vector3(1, 1, 1), _ge.DuracaoAnimacaoTelas / aceleracao).setEase(_ge.easeOutTelas);
    }
    else
      LeanTween.scale(GrupoGeral.gameObject, new Vector3(_ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas), _ge.DuracaoAnimacaoTelas / aceleracao).setEase(_ge.easeInTelas);

    float t = 0;
    //faz a tela aparecer ou desaparecer gradativamente
    while (t < _ge.DuracaoAnimacaoTelas)
    {
      t += Time.deltaTime * aceleracao;

      if (_painelAberto)
        GrupoGeral.alpha = Mathf.Lerp(0, 1, t / _ge.DuracaoAnimacaoTelas);
      else
        GrupoGeral.alpha = Mathf.Lerp(1, 0, t / _ge.DuracaoAnimacaoTelas);

      yield return null;
    }

    //caso a tela tenha aberto
    if (_painelAberto)
      GrupoGeral.alpha = 1;
    else // caso tenha fechado
    {
      GrupoGeral.alpha = 0;
      GrupoGeral.transform.localScale = new Vector3(_ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas);

      GrupoGeral.gameObject.SetActive(false);
    }

    _animando = false;
  }
  #endregion

  #region Atualização dados

  public void AtualizaTudo()
  {
    AtualizaDados();
    AtualizaDadosLocal();
  }

  private void AtualizaDados()
  {
    float tmpDespesaTotal = 0;
    float tmpAtivoImobilizadoTotal = 0;

    int tmpQuantFuncionariosTotal = 0;
    int tmpQuantMaxFuncionariosTotal = 0;

    int tmpEstruturaTotal = 0;

    //percorre todas as regiões compradas, pegando quantidade de funcionários, máximo de pessoal e a soma do gasto com os funcionários das regiões
    for (int i = 0; i < _ec.DataEmpresa.RegioesCompradas.Count; i++)
    {
      DataRegiao r = _ec.DataEmpresa.RegioesCompradas[i];

      tmpAtivoImobilizadoTotal += r.invEquipamento.CustoTotal;
      tmpQuantFuncionariosTotal += r.funcionarios.Count;
      tmpQuantMaxFuncionariosTotal += r.PessoalMax;
      tmpEstruturaTotal += r.invEquipamento.Quantidade;

      for (int j = 0; j < r.funcionarios.Count; j++)
        tmpDespesaTotal += r.funcionarios[j].SalarioAtual;
    }

    //seta os textos necessários
    TxtDespesaTotal.text = tmpDespesaTotal.ToString("C", GameController.NFI);
    TxtAtivoImobilizadoTotal.text = tmpAtivoImobilizadoTotal.ToString("C", GameController.NFI);
    TxtFuncionariosTotal.text = tmpQuantFuncionariosTotal.ToString();
    TxtFuncionariosTotalMax.text = tmpQuantMaxFuncionariosTotal.ToString();
    TxtEstruturaTotal.text = tmpEstruturaTotal.ToString();
    // Equipment has no cap of its own; it uses the staff cap, so the structure slider is measured
    // against the number of employees allowed.
    TxtEstruturaTotalMax.text = TxtFuncionariosTotalMax.text;

    //seta os valores dos sliders
    SlFuncionariosTotal.maxValue = tmpQuantMaxFuncionariosTotal;
    SlFuncionariosTotal.value = tmpQuantFuncionariosTotal;
    SlEstruturaTotal.maxValue = SlFuncionariosTotal.maxValue;
    SlEstruturaTotal.value = tmpEstruturaTotal;
  }
  /// <summary>
  /// Método público para ser chamado quando for necessário atualizar os dados na tela referente a variação de rendimento, salário e cor do sprite dos funcionários. 
  /// </summary>
  public void AtualizaDadosFuncionarios()
  {
    // Only the rows for existing staff are refreshed. The list size and row visibility stay the
    // same, so this is only correct when the staff count has not changed; hiring or firing needs
    // AtualizaDadosLocal.
    DataRegiao d = _ec.DataEmpresa.RegioesCompradas[RegiaoAtual];

    for (int i = 0; i < d.funcionarios.Count; i++)
      _funcionariosUI[i].EditaDados(d.funcionarios[i], _fc.ImagemFuncionario(d.funcionarios[i]));

    SlDemandaAtendida.value = d.DemandaAtendida;
    TxtDemandaAtendida.text = ((int)(d.DemandaAtendida * 100)) + "%";
  }
  /// <summary>
  /// Diferente de AtualizaDados(), este método reseta a Scrollbar, coloca a lista de funcionários no topo da tela novamente. Troca o nome de região e despesa total e ativo imobilizado total pelo nome do local e da despesa
  /// local e ativo imobilizado local. Mudar o tamanho da lista de funcionários conforme a quantidade de funcionários, atualiza os sliders também conforme as informações do local, e principalmente atualiza as informações
  /// dos funcionários na lista -  Utilizado quando um funcionário é demitido ou contratado.
  /// </summary>
  private void AtualizaDadosLocal()
  {
    // A value of 1 puts the scrollbar at the top of the list.
    SbFuncionarios.value = 1;

    RectTransform rtLista = rtFuncionarios.transform.parent.GetComponent<RectTransform>();
    // This moves the list content back to the top edge of its parent, assuming the pivot is
    // centered vertically.
    rtFuncionarios.transform.localPosition = new Vector3(rtFuncionarios.transform.localPosition.x, (rtLista.sizeDelta.y / 2), 0);

    //os nomes desses valores temporários tem "total" em seu "nome" pois essas serão as variáveis que saberão quantos funcionários tem nessa região
    float tmpDespesaTotal = 0;
    float tmpAtivoImobilizadoTotal = 0;

    int tmpQuantFuncionariosTotal = 0;
    int tmpQuantMaxFuncionariosTotal = 0;

    int tmpEstruturaTotal = 0;

    DataRegiao r = _ec.DataEmpresa.RegioesCompradas[RegiaoAtual];

    tmpAtivoImobilizadoTotal += r.invEquipamento.CustoTotal;
    tmpQuantFuncionariosTotal += r.funcionarios.Count;
    tmpQuantMaxFuncionariosTotal += r.PessoalMax;
    tmpEstruturaTotal += r.invEquipamento.Quantidade;

    for (int j = 0; j < r.funcionarios.Count; j++)
      tmpDespesaTotal += r.funcionarios[j].SalarioAtual;

    TxtNomeRegiao.text = r.name;
    TxtNomeRegiaoEd.text = TxtNomeRegiao.text;

    TxtDespesaLocal.text = tmpDespesaTotal.ToString("C", GameController.NFI);
    TxtDespesaEd.text = TxtDespesaLocal.text;

    TxtAtivoImobilizadoLocal.text = tmpAtivoImobilizadoTotal.ToString("C", GameController.NFI);

    TxtFuncionariosLocal.text = tmpQuantFuncionariosTotal.ToString();
    TxtFuncionariosLocalMax.text = tmpQuantMaxFuncionariosTotal.ToString();
    TxtFuncionariosEd.text = tmpQuantFuncionariosTotal + "/" + tmpQuantMaxFuncionariosTotal;

    TxtEstrututaLocal.text = tmpEstruturaTotal.ToString();
    TxtEstrututaLocalMax.text = TxtFuncionariosLocalMax.text;
    TxtEstruturaEd.text = tmpEstruturaTotal + "/" + tmpQuantMaxFuncionariosTotal;

    SlFuncionariosLocal.maxValue = tmpQuantMaxFuncionariosTotal;
    SlFuncionariosLocal.value = tmpQuantFuncionariosTotal;
    SlEstruturaLocal.maxValue = SlFuncionariosLocal.maxValue;
    SlEstruturaLocal.value = tmpEstruturaTotal;

    SlDemandaAtendida.value = r.DemandaAtendida;
    TxtDemandaAtendida.text = ((int)(r.DemandaAtendida * 100)) + "%";

    //aumenta o isizeDelta no eixo Y conforme o a quantidade de funcionários que existem no local
    RectTransform rt = ReferenciaFuncionarioUI.transform.parent.GetComponent<RectTransform>();

    // The content height is rows times row height, so the scroll range fits the staff count
    // exactly. For example, 4 staff with 50-unit rows gives 200.
    rt.sizeDelta = new Vector2(rt.rect.width, ReferenciaFuncionarioUI.rect.height * tmpQuantFuncionariosTotal);

    for (int i = 0; i < _funcionariosUI.Count; i++)
    {

      // Rows beyond the staff count are hidden instead of destroyed, so the pool stays reusable
      // for other regions.
      if (i < tmpQuantFuncionariosTotal)
      {
        _funcionariosUI[i].gameObject.SetActive(true);
        _funcionariosUI[i].EditaDados(r.funcionarios[i], _fc.ImagemFuncionario(r.funcionarios[i]));
      }
      else
      {
        _funcionariosUI[i].gameObject.SetActive(false);
      }
    }
  }
  #endregion

  #region Ações do botão

  public void ButtonMudaRegiao(bool SetaDireita)
  {
    if (_animando)
      return;

    if (SetaDireita)
    {
      // Same wraparound as in the marketing screen; with no owned regions, the index ends up at
      // -1.
      RegiaoAtual++;

      // verifica se a nova região é "maior"
      if (RegiaoAtual > _ec.DataEmpresa.RegioesCompradas.Count - 1)
        RegiaoAtual = 0;
    }
    else
    {
      RegiaoAtual--;

      // verifica se a nova região é "menor"
      if (RegiaoAtual < 0)
        RegiaoAtual = _ec.DataEmpresa.RegioesCompradas.Count - 1;
    }

    AtualizaDadosLocal();
  }

  public void ButtonMudarExibicao()
  {
    if (_animando)
      return;

    _exibindoQuadroDeFuncionarios = !_exibindoQuadroDeFuncionarios;

    TelaVisualizacao.SetActive(!_exibindoQuadroDeFuncionarios);
    TelaEdicao.SetActive(_exibindoQuadroDeFuncionarios);

    ButtonQuadro.interactable = !_exibindoQuadroDeFuncionarios;
    ButtonVisualizacao.interactable = _exibindoQuadroDeFuncionarios;
  }

  public void ContratarFuncionario()
  {
    _fc.ContratarFuncionario(RegiaoAtual);
  }
  public void DemitirFuncionario(int id)
  {
    // The row index is used as the employee index in the current region, which is only valid while
    // the rows match RegioesCompradas[RegiaoAtual].funcionarios in order.
    FuncionarioAtual = id;
    _fc.DemitirFuncionario(RegiaoAtual, FuncionarioAtual);
  }
  public void DarAumentoParaFuncionario(int id)
  {
    FuncionarioAtual = id;
    _fc.DarAumentoParaFuncionario(RegiaoAtual, FuncionarioAtual);
  }
  public void TreinarFuncionario(int id)
  {
    FuncionarioAtual = id;
    // -1 means no training is selected yet; IniciarTreinamento passes this value through
    // unchanged.
    TreinoId = -1;

    //desabilita a tela de edição e habilita a tela de treinamento
    TelaEdicao.SetActive(false);
    TelaTreinamento.SetActive(true);

    Funcionario f = _ec.DataEmpresa.RegioesCompradas[RegiaoAtual].funcionarios[id];

    TxtTreinoCusto.text = 0.ToString("C", GameController.NFI);
    TxtTreinoFuncionarioId.text = f.Id.ToString();
    TxtTreinoSalario.text = f.SalarioAtual.ToString("C", GameController.NFI);

    ImgTreinoRosto.sprite = _fc.ImagemFuncionario(f);
    SlTreinoRendimento.value = f.Rendimento;

    RtTreinoGanho.gameObject.SetActive(false);
  }
  public void SetaTreinamento(int id)
  {
    if (id > -1)
    {

      // When a toggle is switched off, this is called again with no toggle on, which clears the
      // selection.
      if (toggleGroupTreino.AnyTogglesOn())
      {
        Funcionario f = _ec.DataEmpresa.RegioesCompradas[RegiaoAtual].funcionarios[FuncionarioAtual];

        RtTreinoGanho.gameObject.SetActive(true);

        TreinoId = id;
        // Training cost scales with salary; for example, a custoTotal of 2 with a salary of 1000
        // costs 2000.
        TxtTreinoCusto.text = "Custo do Treinamento: " + (_fc.Treinamentos[id].custoTotal * f.SalarioAtual).ToString("C", GameController.NFI);

        // The gain bar starts near the right end of the current performance fill, and its width is
        // ganhoRendimento as a share of the full slider width. For example, 0.1 on a 300-wide
        // slider gives a bar 30 wide.
        RtTreinoGanho.transform.localPosition = SlTreinoRendimento.fillRect.transform.localPosition + Vector3.right * ((SlTreinoRendimento.fillRect.GetComponent<RectTransform>().rect.width / 2) - 10);
        RtTreinoGanho.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _fc.Treinamentos[id].ganhoRendimento * SlTreinoRendimento.GetComponent<RectTransform>().rect.width);
      }
      else
      {
        RtTreinoGanho.gameObject.SetActive(false);
        TxtTreinoCusto.text = string.Empty;
        TreinoId = -1;
      }
    }
    else
    {
      FinalizaTelaTreinamento();
    }
  }
  public void IniciarTreinamento()
  {
    _fc.TreinarFuncionario(RegiaoAtual, FuncionarioAtual, TreinoId);
  }
  /// <summary>
  /// Caso queira apagar a tela de treinamento, este método é chamado
  /// </summary>
  public void FinalizaTelaTreinamento()
  {
    // This does nothing when the training screen is not open, so ButtonFechar can always call it.
    if (TelaTreinamento.activeSelf)
    {
      Toggle[] t = toggleGroupTreino.GetComponentsInChildren<Toggle>();
      for (int i = 0; i < t.Length; i++)
        t[i].isOn = false;

      RtTreinoGanho.gameObject.SetActive(false);

      TelaEdicao.SetActive(true);
      TelaTreinamento.SetActive(false);
    }
  }
  #endregion
}
