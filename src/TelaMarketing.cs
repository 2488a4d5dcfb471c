using UnityEngine;

public class TelaMarketing : MonoBehaviour
{
  /// <summary>
  /// Retorna a região que está sendo exibida na tela
  /// </summary>
  public int RegiaoAtualId { get; private set; }
  /// <summary>
  /// Retorna o Id da própria em relação ao Scriptable Objecta CampanhaDeMarketing da campanha 
  /// que está sendo exibida na tela
  /// </summary>
  public int CampanhaAtualId { get; private set; }

  public HolderMarketing marketingUI;

  private GerenciaEmpresa _ge;
  private EmpresaController _ec;
  private MarketingController _mc;

  private bool _animando;
  private bool _painelAberto;
  private bool _wasInitialized;

  #region métodos executados apenas uma vez
  private void Awake()
  {
    _ge = GameController.GetInstance().GetTelaController().GetTelaGerenciamento();
    _ec = GameController.GetInstance().GetEmpresaController();
    _mc = GameController.GetInstance().GetMarketingController();
  }
  private void Start()
  {
    marketingUI.Init(this);

    _wasInitialized = true;
  }
  private void Update()
  {
    if (_painelAberto && (_ge.TelaGerenciamento != GerenciaEmpresa.OpcaoTelaGerenciamento.Marketing))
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

    //ativa toda a tela e em seguida aplica um LeanTween até a tela ficar com alpha 1 e com a escala em 1
    StartCoroutine(AnimarPainel());

    // The decrement is undone by MudaRegiao(true), so the screen reopens on the same region; with
    // RegiaoAtualId 0 it drops to -1, MudaRegiao adds 1 and lands back on 0. Going through
    // MudaRegiao also refreshes the region name and the campaign data.
    RegiaoAtualId--;
    MudaRegiao(true);
  }
  /// <summary>
  /// Método chamado por fora deste script para a tela se fechar
  /// </summary>
  public void ButtonFechar()
  {
    // verificia se a tela não está animando e se a mesma não já está aberta
    if (_animando || !_painelAberto)
      return;

    //verifica se a tela GerenciaEmpresa está com as tela marketing aberta e caso esteja chama o método para fechá-la
    if (_ge.TelaGerenciamento == GerenciaEmpresa.OpcaoTelaGerenciamento.Marketing)
      _ge.MudaTelaGerenciamento(GerenciaEmpresa.OpcaoTelaGerenciamento.none);

    StartCoroutine(AnimarPainel());
  }
  /// <summary>
  /// Método empregado por fora dop script GerenciarEmpresa para tratar a animação das telas do tipo marketing
  /// </summary>
  /// <returns>Um tipo IEnumeator que trata os valores caso a tela esteja animando e qual a sua animação</returns>
  private System.Collections.IEnumerator AnimarPainel()
  {
    // seta a flag animando como true e inverte a flag painelAberto
    _animando = true;
    // The same coroutine opens and closes the panel; flipping this flag first is what picks the
    // direction, so callers must check _animando before starting it again.
    _painelAberto = !_painelAberto;

    //faz a tela de marketing estar localmente ativada
    marketingUI.gameObject.SetActive(true);

    float aceleracao = 2;

    //verifica se a tela está batba para abrir
    if (_painelAberto)
    {
      //seta a tela com escala mínima e faz o seu grupo principal aumentar até ficar em 1
      //supondo escala mínima sendo 0.2, ele aumenta até ficar 1 em ( _tmpDuracao / 2 ) segundos
      marketingUI.Grupo.transform.localScale = new Vector3(_ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas);
      LeanTween.scale(marketingUI.Grupo.gameObject, new Vector3(1, 1, 1), (_ge.DuracaoAnimacaoTelas / aceleracao)).setEase(_ge.easeOutTelas);
    }
    else
      LeanTween.scale(marketingUI.Grupo.gameObject, new Vector3(_ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas), (_ge.DuracaoAnimacaoTelas / aceleracao)).setEase(_ge.easeInTelas);


    float t = 0;
    //faz a tela aparecer ou desaparecer gradativamente
    while (t < _ge.DuracaoAnimacaoTelas)
    {
      // Time runs twice as fast here, so the loop lasts DuracaoAnimacaoTelas / 2 seconds, matching
      // the scale tween; alpha follows t as a share of the duration.
      t += Time.deltaTime * aceleracao;

      if (_painelAberto)
        marketingUI.Grupo.alpha = Mathf.Lerp(0, 1, t / _ge.DuracaoAnimacaoTelas);
      else
        marketingUI.Grupo.alpha = Mathf.Lerp(1, 0, t / _ge.DuracaoAnimacaoTelas);

      yield return null;
    }

    //caso a tela tenha aberto
    if (_painelAberto)
      marketingUI.Grupo.alpha = 1;
    else // caso tenha fechado
    {
      // Alpha and scale are reset to their closed values so the next opening starts from the same
      // state, even if the loop ended a frame short.
      marketingUI.Grupo.alpha = 0;
      marketingUI.Grupo.transform.localScale = new Vector3(_ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas);

      marketingUI.gameObject.SetActive(false);
    }

    _animando = false;
  }
  #endregion

  #region Ações do botão

  public void ContratarCampanha()
  {
    // CampanhaAtualId indexes OpcoesMarketing directly, so it must stay between 0 and Count - 1;
    // MudaCampanha wraps it to keep it there.
    CampanhaDeMarketing c = _mc.OpcoesMarketing[CampanhaAtualId];

    // Only the down payment is checked against available money here; the installments are only
    // shown in the confirmation text.
    if (_ge.ReceitaContinuariaValida(c.Entrada))
      _ge.NovaAcao(true, GerenciaEmpresa.Acoes.IniciarCampanha, "Ao contratar a campanha, você concorda em pagar uma entrada no valor de " + c.Entrada.ToString("C", GameController.NFI) + " e se comprometa a pagar as " + c.Parcelas + " parcelas de " + c.CustoParcelas.ToString("C", GameController.NFI) + ". Deseja continuar?", "Sim", "Não");
    else
      _ge.NovaAcao(false, GerenciaEmpresa.Acoes.none, "Você não tem capital e/ou crédito suficiente para pagar a entrada desta campanha.", "Sim", "Não");
  }
  #endregion

  #region Mudando de região e campanha

  public void MudaRegiao(bool avancar)
  {
    // The index wraps around in both directions: going forward from the last owned region returns
    // to 0, and going back from 0 goes to the last one. With an empty RegioesCompradas list the
    // index becomes -1 and the lookup below fails.
    RegiaoAtualId += avancar ? 1 : -1;

    if (avancar)
    {
      // verifica se a nova região é "maior"
      if (RegiaoAtualId > (_ec.DataEmpresa.RegioesCompradas.Count - 1))
        RegiaoAtualId = 0;
    }
    else
    {
      // verifica se a nova região é "menor"
      if (RegiaoAtualId < 0)
        RegiaoAtualId = _ec.DataEmpresa.RegioesCompradas.Count - 1;
    }

    // This assumes RegioesCompradas has at least one region.
    marketingUI.txtRegiaoEscolhida.text = _ec.DataEmpresa.RegioesCompradas[RegiaoAtualId].name;

    AtualizaDadosCampanha(true);
  }
  public void MudaCampanha(bool avancar)
  {
    CampanhaAtualId += avancar ? 1 : -1;

    if (avancar)
    {
      // verifica se a nova campanha é "maior"
      if (CampanhaAtualId > _mc.OpcoesMarketing.Count - 1)
        CampanhaAtualId = 0;
    }
    else
    {
      // verifica se a nova campanha é "menor"
      if (CampanhaAtualId < 0)
        CampanhaAtualId = _mc.OpcoesMarketing.Count - 1;
    }

    AtualizaDadosCampanha(true);
  }
  #endregion

  /// <summary>
  /// Projeta os dados na tela conforme a região e a campanha exibidas
  /// </summary>
  /// <param name="fazerLerp">Se true, os gráficos terão um lerp em suas propriedades. Se false, não haverá lerp.</param>
  public void AtualizaDadosCampanha(bool fazerLerp = true)
  {
    CampanhaDeMarketing c = _mc.OpcoesMarketing[CampanhaAtualId];
    DataRegiao r = _ec.DataEmpresa.RegioesCompradas[RegiaoAtualId];

    marketingUI.txtCampanhaNome.text = c.Nome;

    marketingUI.txtCustoTotal.text = c.CustoTotal.ToString("C", GameController.NFI);
    marketingUI.txtEntrada.text = c.Entrada.ToString("C", GameController.NFI);
    marketingUI.txtParcelas.text = c.Parcelas + "x " + c.CustoParcelas.ToString("C", GameController.NFI);

    marketingUI.txtDuracao.text = c.DuracaoDias + " Dias";
    // Risco and RetornoPrevisto are fractions; for example, 0.15 shows as "+/- 15%". The cast
    // truncates toward zero, so 0.159 also shows 15%.
    marketingUI.txtRisco.text = "+/- " + (int)(c.Risco * 100) + "%";
    marketingUI.txtSlDuracao.text = "" + c.DuracaoDias;
    marketingUI.txtPrDemandaPrevista.text = (int)(c.RetornoPrevisto * 100) + "%";

    //como tem a possibilidade de se repetirem os ids das campanhas por regiões diferentes, criei a flag checkIfIsInList
    //para verificar se a região pedida é referente a campanha que está na lista
    CampanhaDeMarketing campanhaAtual = null;
    // A region matched by any running campaign blocks hiring, even when the campaign shown is a
    // different one. campanhaAtual is set only when the running campaign has the same id as the
    // one on screen.
    bool checkIfIsInList = false;

    //verifica campanhas que possuam a regiãoAtualId no array do id das regiões que serão afetadas
    for (int i = 0; i < _mc.CampanhasEmAndamento.Count; i++)
      for (int j = 0; j < _mc.CampanhasEmAndamento[i].RegioesAfetadaId.Length; j++)
        if (_mc.CampanhasEmAndamento[i].RegioesAfetadaId[j] == RegiaoAtualId)
        {
          checkIfIsInList = true;
          if (_mc.CampanhasEmAndamento[i].id == CampanhaAtualId)
            campanhaAtual = _mc.CampanhasEmAndamento[i];
        }

    //verifica se existe alguma campanha em curso e nesse caso tras apenas as informações dela
    if (checkIfIsInList)
    {
      marketingUI.btContratar.interactable = false;

      if (campanhaAtual != null)
        marketingUI.txtBtContratar.text = "Campanha atual em andamento";
      else
        marketingUI.txtBtContratar.text = "A região já possui uma campanha";
    }
    else
    {
      // A region that has already reached 0.5 of marketing demand can no longer be targeted, so
      // the button is disabled.
      marketingUI.btContratar.interactable = (r.DemandaMarketing < 0.5f);
      marketingUI.txtBtContratar.text = (r.DemandaMarketing < 0.5f) ? "Contratar" : "O marketing não irá afetar mais essa região";
    }

    marketingUI.goDuracao.SetActive(campanhaAtual == null);
    marketingUI.goDiasRestantes.SetActive(campanhaAtual != null);

    if (campanhaAtual != null)
      marketingUI.slDiasRestantes.value = (float)(c.DuracaoDias - campanhaAtual.DuracaoDias) / (float)c.DuracaoDias;

    if (campanhaAtual == null)
    {
      // The expected return is capped so the region's marketing demand doesn't go above the game
      // limit. For example, with a limit of 0.5, a current value of 0.4 and a return of 0.3,
      // RetornoCorte is 0.1. This writes to the shared campaign option, so the value depends on
      // the last region shown.
      if (r.DemandaMarketing + c.RetornoPrevisto > EmpresaController.ConstantesGame.DemandaMarketing)
        c.RetornoCorte = EmpresaController.ConstantesGame.DemandaMarketing - r.DemandaMarketing;
      else
        c.RetornoCorte = c.RetornoPrevisto;
    }

    marketingUI.txtPrDemandaAtendida.text = ((int)(r.DemandaAtendida * 100)) + "%";
    marketingUI.txtPrDemandaEmpresa.text = ((int)(r.DemandaDaEmpresa * 100)) + "%";

    // Before Start has run, the graphs are not initialized by marketingUI.Init, so only the texts
    // are updated.
    if (_wasInitialized)
    {
      if (fazerLerp)
      {
        marketingUI.graphEmpresa.LerpGraph(r.DemandaDaEmpresa, 0f);

        if (campanhaAtual == null)
          marketingUI.graphPrevisto.LerpGraph(r.DemandaDaEmpresa + c.RetornoCorte, 0f);
        else if ((r.DemandaMarketing + campanhaAtual.DemandaObtidaDiariamente * campanhaAtual.DuracaoDias) > EmpresaController.ConstantesGame.DemandaMarketing)
          marketingUI.graphPrevisto.LerpGraph(r.DemandaDaEmpresa + (EmpresaController.ConstantesGame.DemandaMarketing - r.DemandaMarketing), 0f);
        else
          marketingUI.graphPrevisto.LerpGraph(r.DemandaDaEmpresa + (campanhaAtual.DemandaObtidaDiariamente * campanhaAtual.DuracaoDias), 0f);

        marketingUI.graphAtendida.LerpGraph(r.DemandaAtendida, 0.5f);
      }
      else
      {
        marketingUI.graphEmpresa.SetAngle(r.DemandaDaEmpresa);

        if (campanhaAtual == null)
          marketingUI.graphPrevisto.SetAngle(r.DemandaDaEmpresa + c.RetornoCorte);
        else if ((r.DemandaMarketing + campanhaAtual.DemandaObtidaDiariamente * campanhaAtual.DuracaoDias) > EmpresaController.ConstantesGame.DemandaMarketing)
          marketingUI.graphPrevisto.SetAngle(r.DemandaDaEmpresa + (EmpresaController.ConstantesGame.DemandaMarketing - r.DemandaMarketing));
        else
          marketingUI.graphPrevisto.SetAngle(r.DemandaDaEmpresa + (campanhaAtual.DemandaObtidaDiariamente * campanhaAtual.DuracaoDias));

        marketingUI.graphAtendida.SetAngle(r.DemandaAtendida);
      }
    }
  }
}
