/*
 * Runs the company simulation screen one game day at a time, with the calendar, cash, stock, staff
 * and ledgers all kept in step. Awake caches the controllers and child panels, and Init sets the
 * date to day 1, month 1, year 1 and seeds the cash-flow, DRE, balance and monthly history
 * records. Each frame, Update first settles any popup answer for the pending Acoes value, then
 * advances a day clock scaled by GameController.TimeScale: every elapsed day runs FimDoDia, and
 * the month's last day also runs FimDeMes, which freezes time until ButtonProximoMes rolls the
 * calendar and calls InitValues. The month ledgers in _fluxoDeCaixa.m_oManager.m_AlMeses use Mes -
 * 1 for the current month and Mes through Mes + 3 for the next four months. Changes to cash and
 * stock pass through AtualizaCapitalDeGiro and AtualizaEstoque, which refresh the HUD and run the
 * limit and game-over checks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Xml.Serialization;

/// <summary>
/// A TelaBase screen that overrides Init and Disable; Unity drives it through Awake, Update and the
/// coroutine started from MudaTelaGerenciamento.
/// </summary>
public class GerenciaEmpresa : TelaBase 
{
    /// <summary>
    /// Seven event kinds plus a trailing last member, whose integer value (7) equals the number of
    /// kinds listed before it.
    /// </summary>
    private enum Eventos
    {
        aumentoDeImpostos,
        aumentoDeJuros,
        atualizacaoDeEquipamentos,
        atrasoNoEstoque,
        aumentoDeSalario,
        aumentoDoAluguel,
        aumentoNoCMV,

        last
    }
    /// <summary>
    /// The question awaiting a popup answer. NovaAcao stores it in _acaoAtual and Update switches
    /// on it once _popUp.Resposta has a value; none means nothing is pending.
    /// </summary>
    public enum Acoes
    {
        none,

        ComprarEquipamento,
        ContratarFuncionario,
        DemitirFuncionario,
        DarAumento,
        TreinarFuncionario,
        FuncionarioPediuAumento,

        ComprarEstoque,
        ExpandirEstoque,

        SacarAplicacao,
        DepositarAplicacao,
        SacarEmprestimo,
        PagarEmprestimo,
        
        IniciarCampanha,

        AlugarLocal,
        
        ReiniciarPartida,
        ReiniciarDoZero
    }
    /// <summary>
    /// MudaTelaGerenciamento(int) casts button integers straight to this enum, so the order
    /// matters: none is 0 and RelatorioRH is 9. Log has no case in the screen switch, so choosing
    /// it only pauses time.
    /// </summary>
    public enum OpcaoTelaGerenciamento
    {
        none,
        RecursosHumanos,
        Estoque,
        Marketing,
        Filiais,
        Financeiro,
        Contabilidade,
        Log,
        Relatorio,
        RelatorioRH
    }
    #region Declarations
    public GameObject canvasMain;
    public GameObject mostradorEntrega;
    public GameObject goFundoFimDeMes;
    /// <summary>
    /// Indexed by _particulaVendaId, which FimDoDia sets from 0 to 3, so at least four systems must
    /// be assigned; only the selected one has emission enabled.
    /// </summary>
    public ParticleSystem[] particulasRendimento;

    public float DuracaoAnimacaoTelas;
    public float EscalaMinimaTelas;
    public LeanTweenType easeInTelas;
    public LeanTweenType easeOutTelas;

    public Text txtCapitalDeGiroMain;
    public Text txtEstoqueMain;
    public Text txtDiaMain;
    public Text txtMesMain;
    public Text txtAnoMain;

    public Button btPlayPauseMain;
    public Button btAceleraMain;
    public Button btProximoMes;
    public Button btFimDeJogo;
    /// <summary>
    /// PiscarBotaoProximoMes lerps the next-month button between these two colours while the button
    /// is shown.
    /// </summary>
    public Color corBtProximoMes0;
    public Color corBtProximoMes1;
    /// <summary>
    /// Tinted CRed or CBlue by AtualizaCapitalDeGiro and AtualizaEstoque, and made to blink in
    /// Update while cash is negative or stock is low.
    /// </summary>
    public Image imgFundoCapital;
    public Image imgFundoEstoque;

    /// <summary>
    /// Set by NovaAcao before the question is shown. Update returns it to none after handling the
    /// answer unless that handling leaves resetaAcao false.
    /// </summary>
    private Acoes _acaoAtual;

    private MarketingController _mc;
    private EmpresaController _ec;
    private FuncionarioController _fc;
    private LogsController _log;
    private RegioesController _rc;
    private PopUpController _popUp;

    private ControleDeEstoque _caixasEstoque;
    private GraficoMonetario _graph;
    private IndicadorDemanda _indicadorDemanda;

    private Image _imgPlayPauseMain;
    private Image _imgAceleraMain;
    private Sprite _texPlay;
    private Sprite _texPause;
    private Sprite _texAcelera;
    private Slider _slEntrega;
    private Text _txtEntregaDias;
    private AudioController _ac;
    private FluxoDeCaixa _fluxoDeCaixa;
    private DRE _dre;
    private BalancoHistorico _balanco;
    /// <summary>
    /// Scheduled payments and receipts. FimDoDia settles each one on its due day, month by month,
    /// and removes it once the full amount has moved or its 120-day slot has been reached.
    /// </summary>
    private List<Compromisso> _compromissos;
    /// <summary>
    /// Stock orders counting down to delivery. The first entry drives the delivery slider and text,
    /// and an order is removed once its counter goes below zero.
    /// </summary>
    private List<Encomenda> _encomendas;

    private TelaRH _telaRh;
    private TelaRelatorio _telaRelatorio;
    private TelaEstoque _telaEstoque;
    private TelaFinanceiro _telaFinanceiro;
    private TelaContabilidade _telaContabilidade;
    private TelaFilial _telaFilial;
    private TelaMarketing _telaMarketing;
    private TelaRelatorioFuncionarios _telaRelatorioRH;

    /// <summary>
    /// The management panel currently open. FimDoDia refreshes campaign data only while it is
    /// Marketing, and leaving RelatorioRH is what re-enables the next-month button.
    /// </summary>
    public OpcaoTelaGerenciamento TelaGerenciamento { get; private set; }
    #endregion

    private string _mesString;
    /// <summary>
    /// Sized to the month's length by InitValues; FimDoDia stores each day's sales at Dia - 1.
    /// </summary>
    private float[] _resultadoDiario;
    /// <summary>
    /// Days in each month with no leap years, indexed 0 (first month) to 11.
    /// </summary>
    private int[] _diasMes;
    private int _limDiasMes;
    private int _patrimonioTotalQnt;
    private int _limiteFuncionarios;
    private int _particulaVendaId;
    /// <summary>
    /// Kept equal to _limDiasMes, so one unit of scaled time is one game day and a month ends after
    /// _limDiasMes of them.
    /// </summary>
    private float _segundosPorMes;
    private float _patrimonioTotalValor;
    /// <summary>
    /// Projected payroll for the month, built in InitValues and adjusted by hires, firings, raises
    /// and start dates. It feeds the daily graph and the DRE.
    /// </summary>
    private float _despesasPessoalPrevisto;
    /// <summary>
    /// Computed in FimDeMes as the unpaid remainder of the month's salaries, and paid on day 4 of
    /// the next month.
    /// </summary>
    private float _despesaPessoalAnterior;
    /// <summary>
    /// The blink timers run down from 1 to 0 and wrap back to 1, driving the red tint lerp in
    /// Update.
    /// </summary>
    private float _timerAlertaCapital;
    private float _timerAlertaEstoque;
    /// <summary>
    /// Overdraft interest that builds up day by day while CapitalDeGiro is negative; FimDeMes
    /// charges it and reports it as a financial expense.
    /// </summary>
    private float _dividaSaldoNegativoMes;
    private float _tempoMes;
    private float _tempoDia;
    /// <summary>
    /// Stock cost consumed by sales this month, as opposed to _vendaNominalMes, which holds the
    /// sales value.
    /// </summary>
    private float _estVendidoMes;
    private float _vendaNominalMes;
    #region despesas
    private float _despesaComAluguel;
    private float _invEquip;
    /// <summary>
    /// Marketing cost still to be paid by instalments, less _despesasPagas; FimDeMes passes the
    /// difference to the DRE.
    /// </summary>
    private float _despesasFuturas;
    private float _despesasPagas;
    #endregion
    /// <summary>
    /// Limits the stock tips in AtualizaEstoque to one; only a confirmed stock purchase clears it.
    /// </summary>
    private bool _jogadorFoiAlertadoSobreEstoque;
    /// <summary>
    /// Makes sure the first dip below zero warns only once. Update clears it as soon as
    /// CapitalDeGiro is positive again.
    /// </summary>
    private bool _saldoNegativoAlertado;

    private AudioOnAlert _acAlert;

    /// <summary>
    /// Set by FimDoDia when a worker asks for a raise; the FuncionarioPediuAumento case reads it
    /// and then sets it back to null.
    /// </summary>
    private Funcionario _funcionarioPedindoAumento;

    public GameObject TutorialHolder;
    public GameObject[] ObjetosParaDesativar;

    /// <summary>
    /// Headcount captured at Init. The restart that keeps the same data rehires this many workers
    /// and sets equipment to match.
    /// </summary>
    private int NumeroDeFuncionariosIniciais;

    /// <summary>
    /// Caches controllers, child components and sprites. It runs before Init, so everything Init
    /// and Update use is resolved here.
    /// </summary>
    private void Awake()
    {
        _gc = GameController.GetInstance();

        _ec = _gc.GetEmpresaController();
        _fc = _gc.GetFuncionarioController();
        _rc = _gc.GetRegioesController();
        _mc = _gc.GetMarketingController();
        _popUp = _gc.GetPopUpController();
        _ac = _gc.GetAudioController();
        // The alert sound component is taken from the audio controller's children, not from this
        // object.
        _acAlert = _ac.GetComponentInChildren<AudioOnAlert>();

        TutorialHolder.SetActive(false);

        // AjustaBotoesTempo swaps the sprites on these images, so the buttons' target graphics
        // must be Images.
        _imgPlayPauseMain = (Image)btPlayPauseMain.targetGraphic;
        _imgAceleraMain = (Image)btAceleraMain.targetGraphic;
        // The play arrow is reused as the accelerate icon while time runs fast; see
        // AjustaBotoesTempo.
        _texPlay = Resources.Load("ArtsContents/Texture/HUD/TEX_Flecha", typeof(Sprite)) as Sprite;
        _texPause = Resources.Load("ArtsContents/Texture/HUD/TEX_Pause", typeof(Sprite)) as Sprite;
        _texAcelera = Resources.Load("ArtsContents/Texture/HUD/TEX_Avancar", typeof(Sprite)) as Sprite;

        _fluxoDeCaixa = GetComponentInChildren<FluxoDeCaixa>();
        _dre = GetComponentInChildren<DRE>();
        _balanco = GetComponentInChildren<BalancoHistorico>();

        _caixasEstoque = GetComponentInChildren<ControleDeEstoque>();
        _log = GetComponentInChildren<LogsController>();
        _telaRh = GetComponentInChildren<TelaRH>();
        _telaRelatorio = GetComponentInChildren<TelaRelatorio>();
        _telaRelatorioRH = GetComponentInChildren<TelaRelatorioFuncionarios>();
        _telaEstoque = GetComponentInChildren<TelaEstoque>();
        _telaFinanceiro = GetComponentInChildren<TelaFinanceiro>();
        _telaContabilidade = GetComponentInChildren<TelaContabilidade>();
        _telaFilial = GetComponentInChildren<TelaFilial>();
        _telaMarketing = GetComponentInChildren<TelaMarketing>();

        // February is fixed at 28 days.
        _diasMes = new int[] { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
        // Month 1 is the default until Init or ButtonProximoMes works out the real month.
        _limDiasMes = _diasMes[0];
        _segundosPorMes = _limDiasMes;

        _graph = GetComponentInChildren<GraficoMonetario>();
        _indicadorDemanda = GetComponentInChildren<IndicadorDemanda>();

        // ComprarEstoque fetches these again if the slider reference is lost.
        _slEntrega = mostradorEntrega.GetComponentInChildren<Slider>();
        _txtEntregaDias = mostradorEntrega.GetComponentInChildren<Text>();
    }
    /// <summary>
    /// Starts a new match: resets the calendar and all ledgers, then builds the opening balance
    /// from the company data already loaded in _ec.
    /// </summary>
    public override void Init()
    {
        base.Init();

        TutorialHolder.SetActive(true);
        GameController.GetInstance().GetTutorialController().Init();
        
        _ec.Mes = 1;
        _ec.Ano = 1;
        _ec.Dia = 1;

        // The month index is Mes - 12 * (Mes / 12) - 1; for Mes = 1 that is 1 - 0 - 1 = 0, the
        // first entry (31 days).
        _limDiasMes = _diasMes[(_ec.Mes - 12*(_ec.Mes/12))-1];
        _segundosPorMes = _limDiasMes;
        // The month name uses the same index, so Meses[Mes - 1] names the current month.
        _mesString = EmpresaController.ConstantesGame.Meses[(_ec.Mes - 12 * (_ec.Mes / 12)) - 1];

        // The match starts paused.
        ButtonPlayPause(false);
        canvasMain.SetActive(true);
        mostradorEntrega.SetActive(false);
        _log.Init();
        _mc.Init();
        _graph.Init(_limDiasMes);

        _graph.GraficoFundo.gameObject.SetActive(true);
        // Both ledgers are given 12 * Ano months, which is 12 at this point; ButtonProximoMes
        // appends twelve more when a year is added.
        _fluxoDeCaixa.Init(12 * _ec.Ano);
        _dre.Init(12 * _ec.Ano);
        // The opening balance starts with no salaries, taxes or result. Receivables, supplier debt
        // and fixed assets are added next, before the totals.
        BalancoHistorico.Balanco b = new BalancoHistorico.Balanco();
        b.Banco =               _ec.DataEmpresa.CapitalDeGiro;
        b.Aplicacoes =          _ec.DataEmpresa.AplicacaoAtual;
        b.Estoque =             _ec.DataEmpresa.EstoqueAtual;
        b.SalariosEncargos =    0f;
        b.Impostos =            0f;
        b.Emprestimos =         _ec.DataEmpresa.DividaEmprestimoTotal;
        b.CapitalInicial =      _ec.DataEmpresa.CapitalInicial;
        b.Resultado =           0f;
        // Sums the four months after the current one (indices Mes to Mes + 3, which are 1 to 4
        // here) as receivables and supplier payments.
        for(int i = _ec.Mes; i < _ec.Mes + 4; i++)
        {
            b.DuplicatasRecebiveis += _fluxoDeCaixa.m_oManager.m_AlMeses[i].m_fEntradas;
            b.Fornecedores += _fluxoDeCaixa.m_oManager.m_AlMeses[i].m_fComprasSaida;
        }
        foreach (DataRegiao item in _ec.DataEmpresa.RegioesCompradas)
        {
            // Each rented region adds its own equipment cost.
            b.Imobilizado += item.invEquipamento.CustoTotal;
        }        
        // Assets sum bank, investments, receivables, stock and fixed assets; liabilities sum
        // suppliers, salaries, loans, result and starting capital.
        b.TotalAtivo    = b.Banco + b.Aplicacoes + b.DuplicatasRecebiveis + b.Estoque + b.Imobilizado;
        b.TotalPassivo  = b.Fornecedores + b.SalariosEncargos + b.Emprestimos + b.Resultado + b.CapitalInicial;

        _balanco.Init(b, _ec.DataEmpresa.CapitalInicial, 12 * _ec.Ano);
        _compromissos = new List<Compromisso>();
        _encomendas = new List<Encomenda>();

        // The match starts with the full loan limit available.
        _ec.DataEmpresa.LimiteEmprestimoAtual = _ec.DataEmpresa.LimiteEmprestimo;
        // The current month's opening cash in the cash-flow ledger is the starting CapitalDeGiro.
        _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 1].m_fSaldoInicial = _ec.DataEmpresa.CapitalDeGiro;
        _ec.Historico = new HistoricoData();
        _ec.Historico.RegistroMensal = new List<RegistroMensal>();
        _ec.Historico.EstoqueAdquiridoTotal = _ec.DataEmpresa.EstoqueAtual;

        // One RegistroMensal per ledger month, so RegistroMensal[Mes - 1] is valid for all of the
        // first year.
        for (int i = 0; i < 12 * _ec.Ano; i++)
        {
            _ec.Historico.RegistroMensal.Add(new RegistroMensal());
        }

        TelaGerenciamento = OpcaoTelaGerenciamento.none;
        _caixasEstoque.Init();
        _caixasEstoque.ExpandeEstoque(1);
        // Must follow the creation of Historico, because InitValues writes RegistroMensal[Mes -
        // 1].
        InitValues();
        txtDiaMain.text = _ec.Dia.ToString();
        // Substring(0, 3) needs every month name to have at least three characters.
        txtMesMain.text = _mesString.Substring(0,3);
        txtAnoMain.text = _ec.Ano.ToString();        

        // With soma false the value is assigned rather than added, and the overdraft checks still
        // run.
        AtualizaCapitalDeGiro(_ec.DataEmpresa.CapitalDeGiro, false);
        AtualizaEstoque(_ec.DataEmpresa.EstoqueAtual);
        _telaRelatorio.Init(_dre);
        _telaEstoque.SetaEncomendas(0);
        _fc.AtualizaEquipamentosCena();
        _indicadorDemanda.Init();
        _indicadorDemanda.AtualizaDadosRegiao();

        // Every starting worker's Dia is set to 0, so they count as present from before the first
        // day.
        NumeroDeFuncionariosIniciais = _fc.TodosFuncionarios.Count;
        for (int i = 0; i < _fc.TodosFuncionarios.Count; i++)
        {
            _fc.TodosFuncionarios[i].Dia = 0;
        }
    }
    /// <summary>
    /// Tears down the screen: hides the listed windows, destroys the graph containers and resets
    /// the time scale.
    /// </summary>
    public override void Disable()
    {
        base.Disable();

        //desativando todas as janelas
        for (int z = 0; z < ObjetosParaDesativar.Length; z++) { ObjetosParaDesativar[z].SetActive(false); }
        Destroy(_graph.parentMeta);
        Destroy(_graph.parentResultado);

        GameController.SetDefaultTimeScale(false);
    }
    /// <summary>
    /// Resets the per-month accumulators for the month in _ec.Mes. Init and ButtonProximoMes call
    /// it only after the month and _limDiasMes are set.
    /// </summary>
    private void InitValues()
    {
        _invEquip = 0;
        _tempoMes = 0;
        _tempoDia = 0;
        _estVendidoMes = 0;
        _vendaNominalMes = 0;
        _despesaComAluguel = 0;
        _despesasPagas = 0;
        _despesasFuturas = 0;
        _dividaSaldoNegativoMes = 0;

        _despesasPessoalPrevisto = 0;
        // Opening and closing figures start equal; the actions and FimDeMes update the closing
        // ones later.
        _ec.Historico.RegistroMensal[_ec.Mes - 1].RegEstoque.EstoqueInicial = _ec.DataEmpresa.EstoqueAtual;
        _ec.Historico.RegistroMensal[_ec.Mes - 1].RegEmprestimo.DividaInicial = _ec.DataEmpresa.DividaEmprestimoTotal;
        _ec.Historico.RegistroMensal[_ec.Mes - 1].RegAplicacao.AplicacaoInicial = _ec.DataEmpresa.AplicacaoAtual;

        _ec.Historico.RegistroMensal[_ec.Mes - 1].RegEstoque.EstoqueFinal = _ec.DataEmpresa.EstoqueAtual;
        _ec.Historico.RegistroMensal[_ec.Mes - 1].RegEmprestimo.DividaFinal = _ec.DataEmpresa.DividaEmprestimoTotal;
        _ec.Historico.RegistroMensal[_ec.Mes - 1].RegAplicacao.AplicacaoFinal = _ec.DataEmpresa.AplicacaoAtual;

        // _despesaComAluguel is already 0 and Dia is 1, so the factor there is (lim - 1) / (lim -
        // 1) = 1 and each region's full Despesas is added.
        AtualizaDespesasGerais();
        _fc.AtualizaListaFuncionarios();
        // Workers in training are left out. For example, two workers at 1000 and one in training
        // give a projected payroll of 2000.
        for (int i = 0; i < _fc.TodosFuncionarios.Count; i++)
        {
            if ( _fc.TodosFuncionarios[i].Status != Funcionario.EnumStatus.EmTreinamento)
            {
                _despesasPessoalPrevisto += _fc.TodosFuncionarios[i].SalarioAtual;
            }
        }

        // The graph's target line is the month's rent plus projected payroll.
        _graph.ResetaGraficos(_limDiasMes, _despesaComAluguel + _despesasPessoalPrevisto);
        _resultadoDiario = new float[_limDiasMes];
    }
    /// <summary>
    /// Each frame it blinks the warning backgrounds, settles a pending popup answer, advances the
    /// day clock, and enforces the pause rules for cash and stock.
    /// </summary>
    private void Update()
    {
        if(_ec.DataEmpresa.CapitalDeGiro < 0)
        {
            _timerAlertaCapital -= Time.deltaTime;
            if(_timerAlertaCapital < 0)
            {
                _timerAlertaCapital = 1f;
            }
            // Lerp with t going from 1 to 0 fades from Color.red to CRed over one second, then
            // jumps back, which makes a blink.
            imgFundoCapital.color = Color.Lerp(GameController.CRed, Color.red, _timerAlertaCapital);
        }
        // Low stock means below 10% of EstoqueMaximo; with a maximum of 1000, anything under 100
        // blinks.
        if(_ec.DataEmpresa.EstoqueAtual < _ec.DataEmpresa.EstoqueMaximo * 0.1f)
        {
            _timerAlertaEstoque -= Time.deltaTime;
            if (_timerAlertaEstoque < 0)
            {
                _timerAlertaEstoque = 1f;
            }
            imgFundoEstoque.color = Color.Lerp(GameController.CRed, Color.red, _timerAlertaEstoque);
        }

        #region logica popup
        if (_popUp.Resposta.HasValue)
        {
            #region determina resposta
            bool response = (_popUp.Resposta.HasValue)? _popUp.Resposta.Value : false;
            // Cleared only by a confirmed equipment purchase. The ReiniciarPartida branch returns
            // before the reset; otherwise the popup is ended and _acaoAtual goes back to none.
            bool resetaAcao = true;
            #endregion

            switch (_acaoAtual)
            {
                case Acoes.none:
                    break;
                // Confirmed equipment purchase for the region open in the RH panel: staff are
                // told, one unit is charged at CustoIndividual and added to Quantidade, and a hire
                // is then requested.
                case Acoes.ComprarEquipamento:
                    if (response)
                    {
                        DataRegiao regiao = _ec.DataEmpresa.RegioesCompradas[_telaRh.RegiaoAtual];
                        List<Funcionario> funcs = regiao.funcionarios;

                        for (int i = 0; i < funcs.Count; i++)
                        {
                            funcs[i].Fato(FuncionarioController.Fato.ContrataFuncionario);
                        }

                        // The unit cost is read before Quantidade is incremented, and the same
                        // value is logged, charged and added to _invEquip.
                        float value = regiao.invEquipamento.CustoIndividual;
                        _log.InsertLog("Equipamento adquirido na " + regiao.name + " (-) " + value.ToString("C",GameController.NFI), false);
                        regiao.invEquipamento.Quantidade++;
                        _invEquip += value;
                        AtualizaCapitalDeGiro(-value);
                        AtualizaRetornos();
                        _telaRh.AtualizaTudo();
                        _fc.ContratarFuncionario(_telaRh.RegiaoAtual);
                        _fc.AtualizaEquipamentosCena();
                        resetaAcao = false;
                    }
                    break;
                // Existing staff are told before the new worker is added, so the hire does not
                // receive its own event.
                case Acoes.ContratarFuncionario:
                    if (response)
                    {
                        DataRegiao regiao = _ec.DataEmpresa.RegioesCompradas[_telaRh.RegiaoAtual];
                        List<Funcionario> funcs = regiao.funcionarios;
                        for (int i = 0; i < funcs.Count; i++)
                        {
                            funcs[i].Fato(FuncionarioController.Fato.ContrataFuncionario);
                        }
                        regiao.ContrataFuncionario(false, _limDiasMes);
                        // The log takes the Id from the last entry in the region's list, which is
                        // read as the new hire.
                        _log.InsertLog("Funcionário " + regiao.funcionarios[regiao.funcionarios.Count - 1].Id + " contratado na " + regiao.name, null);
                        AtualizaRetornos();
                        _fc.AtualizaListaFuncionarios();
                        _telaRh.AtualizaTudo();
                    }
                    break;
                // Every other worker in the region receives FuncionarioDemitido; the dismissed
                // worker is skipped by index.
                case Acoes.DemitirFuncionario:
                    if (response)
                    {
                        DataRegiao regiao = _ec.DataEmpresa.RegioesCompradas[_telaRh.RegiaoAtual];
                        Funcionario funcionario = regiao.funcionarios[_telaRh.FuncionarioAtual];
                        List<Funcionario> funcs = regiao.funcionarios;
                        for (int i = 0; i < funcs.Count; i++)
                        {
                            if(i != _telaRh.FuncionarioAtual)
                            {
                                funcs[i].Fato(FuncionarioController.Fato.FuncionarioDemitido);
                            }                            
                        }

                        // A worker still EmExperiencia leaves at once with prorated pay; any other
                        // worker starts a notice period and is paid later in FimDoDia.
                        if (funcionario.Status == Funcionario.EnumStatus.EmExperiencia)
                        {
                            float multaParcial = 0f;
                            // The worker was hired this month, so only the days at the company are
                            // paid, and the projection removes the partial salary added when the
                            // worker started.
                            if (funcionario.Mes == _ec.Mes)
                            {
                                // Before day 20, no advance has been paid yet. With salary 3100, a
                                // 31-day month, 5 days at the company and a start on day 10: pay
                                // is 3100 * 5 / 31 = 500, and the projection drops 3100 * 21 / 31
                                // = 2100 and adds 500.
                                if (_ec.Dia < 20)
                                {
                                    multaParcial = (funcionario.SalarioAtual * funcionario.DiasNaEmpresa) / (_limDiasMes);
                                    _despesasPessoalPrevisto -= funcionario.SalarioAtual * (_limDiasMes - funcionario.Dia) / _limDiasMes;
                                    _despesasPessoalPrevisto += multaParcial;
                                }
                                else
                                {
                                    // From day 20 on, the day-19 advance is deducted. With the
                                    // same worker: valorAntigo is 2100, the advance is 840,
                                    // valorNovo with 12 days is 1200, and 360 is paid.
                                    float valorAntigo = funcionario.SalarioAtual * (_limDiasMes - funcionario.Dia) / _limDiasMes;
                                    float valorAdiantamento = (valorAntigo * 0.4f);
                                    float valorNovo = (funcionario.SalarioAtual * funcionario.DiasNaEmpresa) / (_limDiasMes);
                                    multaParcial = valorNovo - valorAdiantamento;
                                    _despesasPessoalPrevisto -= valorAntigo;
                                    _despesasPessoalPrevisto += valorNovo;
                                }
                            }
                            else
                            {
                                // The worker was hired in an earlier month, so days 1 to Dia - 1
                                // are paid. With salary 3100 on day 11 of 31: 3100 * 10 / 31 =
                                // 1000, which replaces the full salary in the projection.
                                if (_ec.Dia < 20)
                                {
                                    multaParcial = (funcionario.SalarioAtual * (_ec.Dia - 1)) / _limDiasMes;
                                    _despesasPessoalPrevisto -= funcionario.SalarioAtual;
                                    _despesasPessoalPrevisto += multaParcial;
                                }
                                else
                                {
                                    // After the advance, pay is Salario * Dia / lim minus 40% of
                                    // the salary. On day 25 of 31 with salary 3100: 2500 - 1240 =
                                    // 1260.
                                    float valorAntigo = funcionario.SalarioAtual;
                                    float valorAdiantamento = (valorAntigo * 0.4f);
                                    float valorNovo = (funcionario.SalarioAtual * _ec.Dia) / _limDiasMes;
                                    multaParcial = valorNovo - valorAdiantamento;
                                    _despesasPessoalPrevisto -= valorAntigo;
                                    _despesasPessoalPrevisto += valorNovo;
                                }
                            }
                            AtualizaCapitalDeGiro(-multaParcial);
                            // The payout is charged to cash and also booked as the current month's
                            // salary outflow.
                            _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 1].m_fSalarioEncargosSaida += multaParcial;
                            //demite logo de imediato pois ainda está em experiencia
                            regiao.funcionarios.Remove(funcionario);
                            _log.InsertLog("Funcionário " + funcionario.Id + " demitido. Foi pago " + multaParcial.ToString("C", GameController.NFI) + " pelos dias trabalhados neste mês.", false);
                            _fc.AtualizaListaFuncionarios();
                            _telaRh.AtualizaTudo();
                            _telaRelatorioRH.AtualizaPainel();
                        }
                        else
                        {
                            // Here the worker stays on the list; FimDoDia pays and removes them
                            // when their Status is Demitido and DiasParaDemissao reaches 0.
                            funcionario.IniciarDemissao(false);
                            _log.InsertLog("Iniciado o processo de demissão do funcionário " + funcionario.Id + " da " + regiao.name);
                            _telaRh.AtualizaDadosFuncionarios();
                            _telaRelatorioRH.AtualizaPainel();
                        }
                        
                    }
                    break;
                // Swaps the old salary for the new one in the projection. After day 19 it
                // subtracts 40% of the increase, because the advance was paid on the old salary.
                // Taking 1000 to 1100 gives 400 already paid plus 660 due later, which is 1060.
                case Acoes.DarAumento:
                    if (response)
                    {
                        DataRegiao regiao = _ec.DataEmpresa.RegioesCompradas[_telaRh.RegiaoAtual];
                        Funcionario funcionario = regiao.funcionarios[_telaRh.FuncionarioAtual];
                        float diferenca = funcionario.SalarioAtual;

                        _despesasPessoalPrevisto -= funcionario.SalarioAtual;
                        funcionario.AumentarSalario(EmpresaController.ConstantesGame.FuncionarioAumentoPadrao);
                        _despesasPessoalPrevisto += funcionario.SalarioAtual;
                        if(_ec.Dia > 19)
                        {
                            diferenca = funcionario.SalarioAtual - diferenca;
                            diferenca *= 0.4f;
                            _despesasPessoalPrevisto -= diferenca;
                        }

                        _log.InsertLog("Aumento concedido ao funcionário " + funcionario.Id + " da " + regiao.name);
                        _fc.AtualizaListaFuncionarios();
                        _telaRh.AtualizaTudo();
                        _telaRelatorioRH.AtualizaPainel();
                    }
                    break;
                // Both answers refresh the RH views, and a refusal sends NaoGanhaAumento to the
                // worker.
                case Acoes.FuncionarioPediuAumento:
                    if (response)
                    {
                        float diferenca = _funcionarioPedindoAumento.SalarioAtual;

                         _despesasPessoalPrevisto -= _funcionarioPedindoAumento.SalarioAtual;
                         _funcionarioPedindoAumento.AumentarSalario(EmpresaController.ConstantesGame.FuncionarioAumentoPadrao);
                         _despesasPessoalPrevisto += _funcionarioPedindoAumento.SalarioAtual;
                        if (_ec.Dia > 19)
                        {
                            diferenca = _funcionarioPedindoAumento.SalarioAtual - diferenca;
                            diferenca *= 0.4f;
                            _despesasPessoalPrevisto -= diferenca;
                        }

                        string str = "Aumento concedido ao funcionário " + _funcionarioPedindoAumento.Id + " da " + _rc.RegioesData[_funcionarioPedindoAumento.RegiaoId].name;
                        _log.InsertLog(str);
                        _popUp.Show(str, "Aviso!");
                        _fc.AtualizaListaFuncionarios();
                        _telaRh.AtualizaTudo();
                        _telaRelatorioRH.AtualizaPainel();
                    }
                    else
                    {
                        _funcionarioPedindoAumento.Fato(FuncionarioController.Fato.NaoGanhaAumento);
                        string str = "Aumento não concedido ao funcionário " + _funcionarioPedindoAumento.Id + " da " + _rc.RegioesData[_funcionarioPedindoAumento.RegiaoId].name;
                        _log.InsertLog(str);
                        _popUp.Show(str + ". É possível que seu desempenho caia...", "Aviso!");
                        _fc.AtualizaListaFuncionarios();
                        _telaRh.AtualizaTudo();
                        _telaRelatorioRH.AtualizaPainel();
                    }
                    _funcionarioPedindoAumento = null;
                    break;
                // The training cost is built from the chosen course and the worker's current
                // salary. It is booked as the month's other expenses and charged in full at once.
                case Acoes.TreinarFuncionario:
                    if (response)
                    {
                        DataRegiao regiao = _ec.DataEmpresa.RegioesCompradas[_telaRh.RegiaoAtual];
                        Funcionario funcionario = regiao.funcionarios[_telaRh.FuncionarioAtual];
                        DataTreino treino = new DataTreino(_fc.Treinamentos[_telaRh.TreinoId], funcionario.SalarioAtual);
                        funcionario.IniciarTreinamento(treino);
                        _telaRh.FinalizaTelaTreinamento();
                        _fc.AtualizaListaFuncionarios();
                        _telaRh.AtualizaTudo();
                        _telaRelatorioRH.AtualizaPainel();
                        _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 1].m_fDespesasDemais += treino.custoTotal;
                        AtualizaCapitalDeGiro(-treino.custoTotal);
                        _log.InsertLog("O funcionário " + funcionario.Id + " da " + regiao.name + " iniciou um treinamento. (-)" + treino.custoTotal, false);
                        _popUp.Show("O funcionário " + funcionario.Id + " da " + regiao.name + " iniciou um treinamento", "Aviso!");
                    }
                    break;
                // Confirmed stock order. It logs the delivery date, records the order and its
                // value, schedules payment through a commitment, and spreads the discounted cost
                // over the cash-flow months.
                case Acoes.ComprarEstoque:
                    if (response)
                    {
                        // Meses[Mes - 1] is the current month's name, so Meses[Mes] is the next
                        // one. In month 3 on day 28 with a 7-day delivery in a 31-day month, 35
                        // wraps to day 4 and Meses[3] names month 4.
                        int diaDeEntrega = _ec.Dia + EmpresaController.ConstantesGame.TempoDeEntregaDeEstoque;
                        int mesDeEntrega = _ec.Mes;
                        string mesString = string.Empty;
                        if (diaDeEntrega > _limDiasMes)
                        {
                            diaDeEntrega -= _limDiasMes;
                            if (mesDeEntrega > 11)
                            {
                                // In month 12 the index falls back to 0; in month 13 the next
                                // month is index 1, so absolute month counts beyond a year still
                                // map to the right name.
                                mesDeEntrega -= 12 * (mesDeEntrega / 12);
                                mesString = EmpresaController.ConstantesGame.Meses[mesDeEntrega];
                                mesDeEntrega = _ec.Mes;
                            }
                            else
                            {
                                mesString = EmpresaController.ConstantesGame.Meses[mesDeEntrega];
                            }
                            mesDeEntrega++;
                        }
                        else
                        {
                            mesString = _mesString;
                        }
                            
                        string resultadoLog = _telaEstoque.TotalCompra.ToString("C",GameController.NFI) + " em estoque encomendado para o dia " + diaDeEntrega + " de " + mesString;
                        _log.InsertLog(resultadoLog);
                        _popUp.Show(resultadoLog, "Aviso!");
                        _ec.Historico.EstoqueAdquiridoTotal += _telaEstoque.TotalCompra;
                        _ec.Historico.RegistroMensal[_ec.Mes - 1].RegEstoque.EstoqueAdquirido += _telaEstoque.TotalCompra;
                        _ec.DataEmpresa.EstoqueEncomendado += _telaEstoque.TotalCompra;
                        // The order counts down from TempoDeEntregaDeEstoque in FimDoDia and is
                        // delivered on the day its counter drops below zero.
                        _encomendas.Add(new Encomenda { diasParaEntrega = EmpresaController.ConstantesGame.TempoDeEntregaDeEstoque,
                                                        diasParaEntregaRestante = EmpresaController.ConstantesGame.TempoDeEntregaDeEstoque,
                                                        valor = _telaEstoque.TotalCompra
                        });

                        // The commitment uses today's day and month as its base, so the cash part
                        // is paid at the end of today and each later share on this same day of
                        // later months.
                        diaDeEntrega = _ec.Dia;
                        mesDeEntrega = _ec.Mes;
                        _jogadorFoiAlertadoSobreEstoque = false;
                        _compromissos.Add(new Compromisso(CompromissoTipo.PagamentoDeEstoque, -_telaEstoque.TotalCompraComDesconto, mesDeEntrega, diaDeEntrega, _telaEstoque.Parciais));
                        // The discount (TotalCompra minus TotalCompraComDesconto) is booked as
                        // financial income this month.
                        _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 1].m_fReceitaFinanceira += _telaEstoque.TotalCompra - _telaEstoque.TotalCompraComDesconto;
                        _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 1].m_fEntradasTotal = _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 1].m_fEntradas + _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 1].m_fReceitaFinanceira;
                        // The discounted cost is split by the payment shares: the cash share goes
                        // into the current month (Mes - 1) and the 30- to 120-day shares into the
                        // four months that follow.
                        _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 1].m_fComprasSaida += _telaEstoque.TotalCompraComDesconto * _telaEstoque.Parciais.fVista;
                        _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes + 0].m_fComprasSaida += _telaEstoque.TotalCompraComDesconto * _telaEstoque.Parciais.f30Dias;
                        _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes + 1].m_fComprasSaida += _telaEstoque.TotalCompraComDesconto * _telaEstoque.Parciais.f60Dias;
                        _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes + 2].m_fComprasSaida += _telaEstoque.TotalCompraComDesconto * _telaEstoque.Parciais.f90Dias;
                        _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes + 3].m_fComprasSaida += _telaEstoque.TotalCompraComDesconto * _telaEstoque.Parciais.f120Dias;
                        
                        // After the Add, a count below 2 means this is the only pending order, so
                        // the delivery display is started from zero.
                        if(_encomendas.Count < 2)
                        {
                            mostradorEntrega.SetActive(true);
                            if (_slEntrega == null)
                            {
                                _slEntrega = mostradorEntrega.GetComponentInChildren<Slider>();
                                _txtEntregaDias = mostradorEntrega.GetComponentInChildren<Text>();
                            }
                            _slEntrega.value = 0;
                            _txtEntregaDias.text = "Entrega em: " + EmpresaController.ConstantesGame.TempoDeEntregaDeEstoque + " dias";
                        }
                        
                        // The outstanding order total is passed as an int, so any fraction is cut
                        // off for the panel.
                        _telaEstoque.SetaEncomendas((int) _ec.DataEmpresa.EstoqueEncomendado);
                        _telaEstoque.AtualizaTudo();
                    }
                    // The purchase inputs are cleared whether the answer was yes or no.
                    _telaEstoque.LimpaHoldersCompra();
                    break;
                // Warehouse expansion. The cost is read before EstoqueNivel is incremented, so it
                // is the price of moving to level + 1, the level shown in the messages.
                case Acoes.ExpandirEstoque:
                    if (response)
                    {
                        float value = _ec.CustoExpansao();
                        string resultadoLog = "Estoque expandido para o nível " + (_ec.DataEmpresa.EstoqueNivel + 1) + " ((-) " + value.ToString("C", GameController.NFI) + ")";
                        _log.InsertLog(resultadoLog, false);
                        _popUp.Show("Estoque expandido para o nível " + (_ec.DataEmpresa.EstoqueNivel + 1) + "!", "Aviso!");
                        AtualizaCapitalDeGiro(-value);
                        _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 1].m_fDespesasDemais += value;
                        _ac.Play(_ac.asExpanded);
                        _ec.DataEmpresa.EstoqueNivel++;
                        _ec.DataEmpresa.EstoqueMaximo += EmpresaController.ConstantesGame.EstoqueGanhoExpansao;
                        txtEstoqueMain.text = _ec.DataEmpresa.EstoqueAtual.ToString("C",GameController.NFI) + " / " + _ec.DataEmpresa.EstoqueMaximo.ToString("C", GameController.NFI);
                        _telaEstoque.AtualizaTudo();
                        _caixasEstoque.ExpandeEstoque(_ec.DataEmpresa.EstoqueNivel);
                        for (int i = 0; i < _ec.DataEmpresa.RegioesCompradas.Count; i++)
                        {
                            DataRegiao regiao = _ec.DataEmpresa.RegioesCompradas[i];
                            // Each region's rent rises here, but _despesaComAluguel only picks it
                            // up at the next AtualizaDespesasGerais call (a new month or a new
                            // branch).
                            regiao.Despesas += EmpresaController.ConstantesGame.AumentoAluguelPorExpansao;
                            List<Funcionario> funcs = regiao.funcionarios;
                            for (int j = 0; j < funcs.Count; j++)
                            {
                                funcs[j].Fato(FuncionarioController.Fato.ExpandeEstoque);
                            }
                        }
                    }
                    break;
                // The withdrawal moves from AplicacaoAtual to AplicacaoAprisionada and is paid
                // back to cash by a commitment with a single 30-day share.
                case Acoes.SacarAplicacao:
                    if (response)
                    {
                        int diaDeRendimento = _ec.Dia + EmpresaController.ConstantesGame.DiasParaRecebimentoAplicacao;
                        int mesDeRendimento = _ec.Mes;
                        string mesString = string.Empty;
                        if (diaDeRendimento > _limDiasMes)
                        {
                            // If the due day passes the month's end, it wraps, and the base month
                            // stays the current one, so the 30-day share falls due next month;
                            // Meses[Mes % 12] names that month.
                            diaDeRendimento -= _limDiasMes;
                            mesString = EmpresaController.ConstantesGame.Meses[_ec.Mes % 12];
                        }
                        else
                        {
                            // Otherwise the base month is set one back, so the 30-day share is due
                            // this month. In month 3 on day 10 with a 5-day wait, it is paid on
                            // day 15 of month 3.
                            mesDeRendimento -= 1;
                            if(mesDeRendimento < 12)
                            {
                                mesString = EmpresaController.ConstantesGame.Meses[mesDeRendimento];
                            }
                            else
                            {
                                mesString = EmpresaController.ConstantesGame.Meses[mesDeRendimento - (12*(mesDeRendimento / 12))];
                            }
                        }
                        string mensagem = "O valor da aplicação será recebido no dia " + diaDeRendimento + " de " + mesString;
                        _log.InsertLog(mensagem);
                        _popUp.Show(mensagem, "Aviso!");
                        _compromissos.Add(new Compromisso(CompromissoTipo.SaqueDeAplicacao, _telaFinanceiro.SacarAplicacao, mesDeRendimento, diaDeRendimento, new Compromisso.SParciais { f30Dias = 1f }));
                        _ec.DataEmpresa.AplicacaoAtual -= _telaFinanceiro.SacarAplicacao;
                        _ec.DataEmpresa.AplicacaoAprisionada += _telaFinanceiro.SacarAplicacao;
                        _ec.Historico.RegistroMensal[_ec.Mes - 1].RegAplicacao.AplicacaoRetirada += _telaFinanceiro.SacarAplicacao;
                        _ec.Historico.RegistroMensal[_ec.Mes - 1].RegAplicacao.AplicacaoFinal = _ec.DataEmpresa.AplicacaoAtual;
                        // Booked in m_fAplicacoes, which AtualizaFluxoTotal adds straight into the
                        // month's closing balance.
                        _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 1].m_fAplicacoes += _telaFinanceiro.SacarAplicacao;
                        _telaFinanceiro.AtualizaDados();
                    }
                    break;
                case Acoes.DepositarAplicacao:
                    if (response)
                    {
                        _ec.DataEmpresa.AplicacaoAtual += _telaFinanceiro.DepositarAplicacao;
                        _ec.Historico.RegistroMensal[_ec.Mes - 1].RegAplicacao.AplicacaoFinal = _ec.DataEmpresa.AplicacaoAtual;
                        _ec.Historico.RegistroMensal[_ec.Mes - 1].RegAplicacao.AplicacaoInvestida += _telaFinanceiro.DepositarAplicacao;
                        AtualizaCapitalDeGiro(-_telaFinanceiro.DepositarAplicacao);
                        _log.InsertLog("Deposito da aplicação no valor de " + _telaFinanceiro.DepositarAplicacao.ToString("C", GameController.NFI), true);
                        _popUp.Show("Depósito na aplicação realizado com sucesso!", "Aviso!");
                        _telaFinanceiro.AtualizaDados();
                    }
                    break;
                // The drawn amount becomes cash and debt; EmprestimoRetiradoTotal is worked out
                // again as the full limit minus the limit still available.
                case Acoes.SacarEmprestimo:
                    if (response)
                    {
                        AtualizaCapitalDeGiro(_telaFinanceiro.SacarEmprestimo);
                        _ec.DataEmpresa.LimiteEmprestimoAtual -= _telaFinanceiro.SacarEmprestimo;
                        _ec.DataEmpresa.EmprestimoRetiradoTotal = _ec.DataEmpresa.LimiteEmprestimo - _ec.DataEmpresa.LimiteEmprestimoAtual;
                        _ec.DataEmpresa.DividaEmprestimoTotal += _telaFinanceiro.SacarEmprestimo;
                        _ec.Historico.RegistroMensal[_ec.Mes - 1].RegEmprestimo.RetiradoMes += _telaFinanceiro.SacarEmprestimo;
                        _ec.Historico.RegistroMensal[_ec.Mes - 1].RegEmprestimo.DividaFinal = _ec.DataEmpresa.DividaEmprestimoTotal;
                        _log.InsertLog("Saque ao empréstimo no valor de " + _telaFinanceiro.SacarEmprestimo.ToString("C", GameController.NFI), true);
                        _popUp.Show("Saque ao empréstimo realizado com sucesso!", "Aviso!");
                        _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 1].m_fEmprestimo += _telaFinanceiro.SacarEmprestimo;
                        _telaFinanceiro.AtualizaDados();
                    }
                    break;
                case Acoes.PagarEmprestimo:
                    if (response)
                    {
                        AtualizaCapitalDeGiro(-_telaFinanceiro.PagarEmprestimo);
                        _ec.DataEmpresa.DividaEmprestimoTotal -= _telaFinanceiro.PagarEmprestimo;
                        // Payments go against accrued interest first. If interest is 100 and 300
                        // is paid, it drops to -200, so 200 comes off the principal drawn,
                        // interest is reset to 0, and 200 of the limit is freed again.
                        _ec.DataEmpresa.JurosEmprestimoTotal -= _telaFinanceiro.PagarEmprestimo;
                        if(_ec.DataEmpresa.JurosEmprestimoTotal < 0)
                        {
                            _ec.DataEmpresa.EmprestimoRetiradoTotal += _ec.DataEmpresa.JurosEmprestimoTotal;
                            _ec.DataEmpresa.JurosEmprestimoTotal = 0;
                        }
                        _ec.DataEmpresa.LimiteEmprestimoAtual = _ec.DataEmpresa.LimiteEmprestimo - _ec.DataEmpresa.EmprestimoRetiradoTotal;
                        _ec.Historico.RegistroMensal[_ec.Mes - 1].RegEmprestimo.Pago += _telaFinanceiro.PagarEmprestimo;
                        _ec.Historico.RegistroMensal[_ec.Mes - 1].RegEmprestimo.DividaFinal = _ec.DataEmpresa.DividaEmprestimoTotal;
                        _log.InsertLog("Pagamento de empréstimo no valor de " + _telaFinanceiro.PagarEmprestimo.ToString("C", GameController.NFI), false);
                        _popUp.Show("Pagamento de empréstimo realizado com sucesso!", "Aviso!");
                        _telaFinanceiro.AtualizaDados();
                    }
                    break;
                // Every worker in every owned region is told before the new branch is added.
                // AddRegiao charges its equipment and AtualizaDespesasGerais adds its rent
                // prorated to the rest of the month.
                case Acoes.AlugarLocal:
                    if (response)
                    {
                        for (int i = 0; i < _ec.DataEmpresa.RegioesCompradas.Count; i++)
                        {
                            List<Funcionario> funcs = _ec.DataEmpresa.RegioesCompradas[i].funcionarios;
                            for (int j = 0; j < funcs.Count; j++)
                            {
                                funcs[j].Fato(FuncionarioController.Fato.ExpandeFilial);
                            }
                        }

                        DataRegiao regiao = _rc.RegioesData[_telaFilial.RegiaoAtualId];
                        AddRegiao(regiao.id);
                        _telaFilial.Atualiza();
                        _fc.AtualizaListaFuncionarios();
                        AtualizaDespesasGerais();
                        _log.InsertLog("Nova filial aberta: " + regiao.name + ". (-) " + regiao.invEquipamento.CustoTotal.ToString("C", GameController.NFI), false);
                        _popUp.Show("Nova filial aberta com sucesso!", "Aviso!");
                    }
                    break;
                case Acoes.IniciarCampanha:
                    if (response)
                    {
                        // A region id of -1 or less means all owned regions, passed as positions 0
                        // to Count - 1 in RegioesCompradas, the same indices FimDoDia uses.
                        if (_telaMarketing.RegiaoAtualId > -1)
                        {
                            _mc.NovaCampanha(_telaMarketing.CampanhaAtualId, _telaMarketing.RegiaoAtualId);
                        }
                        else
                        {
                            int[] regioes = new int[_ec.DataEmpresa.RegioesCompradas.Count];
                            for (int i = 0; i < regioes.Length; i++)
                            {
                                regioes[i] = i;
                            }
                            _mc.NovaCampanha(_telaMarketing.CampanhaAtualId, regioes);
                        }
                        // The newest entry in CampanhasEmAndamento is taken as the campaign just
                        // created.
                        CampanhaDeMarketing campanha = _mc.CampanhasEmAndamento[_mc.CampanhasEmAndamento.Count - 1];
                        // Only the down payment is charged now. The rest is added to
                        // _despesasFuturas and projected into one of the next four months per
                        // instalment, up to four.
                        AtualizaCapitalDeGiro(-campanha.Entrada);
                        _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 1].m_fDespesasDemais += campanha.Entrada;
                        _despesasFuturas += campanha.CustoTotal - campanha.Entrada;
                        if (campanha.Parcelas > 0)
                        {
                            _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes + 0].m_fDespesasDemais += campanha.CustoParcelas;
                        }
                        if (campanha.Parcelas > 1)
                        {
                            _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes + 1].m_fDespesasDemais += campanha.CustoParcelas;
                        }
                        if (campanha.Parcelas > 2)
                        {
                            _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes + 2].m_fDespesasDemais += campanha.CustoParcelas;
                        }
                        if (campanha.Parcelas > 3)
                        {
                            _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes + 3].m_fDespesasDemais += campanha.CustoParcelas;
                        }
                        _log.InsertLog("Inicio da campanha de marketing via " + campanha.Nome + " (-" + campanha.Entrada.ToString("C", GameController.NFI) + ")");
                        _popUp.Show("A campanha via " + campanha.Nome + " foi contratada com sucesso!", "Aviso!");
                        // One payment commitment is added per affected region, each for its share
                        // of the remaining cost, split evenly over the number of instalments.
                        for (int i = 0; i < campanha.RegioesAfetadaId.Length; i++)
                        {
                            // Parcelas values other than 1 to 4 leave every share at zero. That
                            // commitment pays nothing and is dropped once its month offset reaches
                            // 4.
                            Compromisso.SParciais parcial = new Compromisso.SParciais();
                            switch(campanha.Parcelas)
                            {
                                case 1:
                                    parcial.f30Dias = 1f;
                                    break;
                                case 2:
                                    parcial.f30Dias = 0.5f;
                                    parcial.f60Dias = 0.5f;
                                    break;
                                case 3:
                                    parcial.f30Dias = 0.33333334f;
                                    parcial.f60Dias = 0.33333334f;
                                    parcial.f90Dias = 0.33333334f;
                                    break;
                                case 4:
                                    parcial.f30Dias = 0.25f;
                                    parcial.f60Dias = 0.25f;
                                    parcial.f90Dias = 0.25f;
                                    parcial.f120Dias = 0.25f;
                                    break;
                                default:
                                break;
                            }
                            
                            // The remaining cost is split evenly and made negative. With
                            // CustoTotal 1000, Entrada 200 and two regions, each gets -400; with
                            // two instalments, each pays -200 in each of the next two months.
                            _compromissos.Add(new Compromisso(CompromissoTipo.PagamentoDeMkt, -(campanha.CustoTotal - campanha.Entrada) / campanha.RegioesAfetadaId.Length, _ec.Mes, _ec.Dia, parcial));
                        }
                        _telaMarketing.AtualizaDadosCampanha(true);
                    }
                    break;
                // A yes answer asks the follow-up question and returns at once. NovaAcao has
                // already set _acaoAtual to ReiniciarDoZero, so the popup must not be ended or the
                // action reset below.
                case Acoes.ReiniciarPartida:
                if (response)
                {
                    NovaAcao(true, Acoes.ReiniciarDoZero, "Deseja recomeçar com os dados fornecidos no começo da partida ou deseja começar do zero?", "Começar do zero", "Usar os mesmo dados");                    
                    return;
                }
                break;
                // The first button starts over by calling Init(true) on the controllers. The
                // second restarts with the original data and rebuilds the first region, stock,
                // staff and cash.
                case Acoes.ReiniciarDoZero:
                if(response)
                {
                    _gc.GetFadeController().StartFade(FadeController.FadeTo.DetalhesDaEmpresa);
                    // Evitando o bug de resetar o grafico enquanto esta aberto
                    _graph.parentMeta.SetActive(false)     ;
                    _graph.parentResultado.SetActive(false);

                    _fc.Init();
                    _ec.Init(true);
                    _rc.Init();
                }
                else
                {
                
                    _gc.GetFadeController().StartFade(FadeController.FadeTo.ResumoDosDados);

                    // Evitando o bug de resetar o grafico enquanto esta aberto
                    _graph.parentMeta.SetActive(false)     ;
                    _graph.parentResultado.SetActive(false);

                    // The first region and the opening stock are read before the controllers are
                    // initialised again.
                    DataRegiao dataRegiao = _ec.DataEmpresa.RegioesCompradas[0];
                    float estoque = _ec.Historico.RegistroMensal[0].RegEstoque.EstoqueInicial;

                    _fc.Init();
                    _fc.ResetaContagem();
                    _ec.Init(false);
                    _rc.Init();
                    _ec.DataEmpresa.EstoqueAtual = estoque;
                    // Every profile rate and receipt share is multiplied by 100 just before
                    // _ec.SetPerfil is called.
                    _ec.Perfil.prCMV *= 100;
                    _ec.Perfil.prJurosEmprestimo *= 100;
                    _ec.Perfil.prImposto *= 100;
                    _ec.Perfil.prRendAplicacao *= 100;
                    _ec.Perfil.prJurosChequeEspecial *= 100;
                    _ec.Perfil.Recebimento.f120Dias *= 100;
                    _ec.Perfil.Recebimento.f30Dias *= 100;
                    _ec.Perfil.Recebimento.f60Dias *= 100;
                    _ec.Perfil.Recebimento.f90Dias *= 100;
                    _ec.Perfil.Recebimento.fVista *= 100;
                    _ec.SetPerfil();
                    // With valida false, the region is added without charging for its equipment;
                    // its cost is taken out of CapitalDeGiro below.
                    AddRegiao(dataRegiao.id, false);
                    dataRegiao = _ec.DataEmpresa.RegioesCompradas[0];
                    dataRegiao.funcionarios = new List<Funcionario>();
                    for (int i = 0; i < NumeroDeFuncionariosIniciais; i++)
                    {
                        dataRegiao.ContrataFuncionario(true);
                    }

                    dataRegiao.invEquipamento.Quantidade = NumeroDeFuncionariosIniciais;
                    
                    // Opening cash is SaldoInicial less the stock and the equipment of the rebuilt
                    // region.
                    _ec.DataEmpresa.CapitalDeGiro = _ec.Perfil.SaldoInicial - _ec.DataEmpresa.EstoqueAtual - dataRegiao.invEquipamento.CustoTotal;                    
                }
                break;
                default:
                    break;
            }

            if (resetaAcao)
            {
                _popUp.End();
                _acaoAtual = Acoes.none;
            }
                
        }
        #endregion

        // Scaled time builds up in _tempoDia. Each time it passes 1, the whole value (for example
        // 1.02) moves into _tempoMes and 1 is removed, so a day is counted per unit of scaled
        // time.
        if (GameController.TimeScale > 0)
        {
            _tempoDia += (Time.deltaTime * GameController.TimeScale);
            if (_tempoDia > 1f)
            {
                _tempoMes += _tempoDia;
                _tempoDia -= 1;

                #region atualizações mensais
                // Once _tempoMes reaches _segundosPorMes - 1, it is clamped to _segundosPorMes.
                // PassaDias then runs the remaining days up to _limDiasMes before FimDeMes closes
                // the month.
                if (_tempoMes >= (_segundosPorMes - 1))
                {
                    _tempoMes = _segundosPorMes;
                    PassaDias();
                    FimDeMes();
                }
                else
                {
                    PassaDias();
                }
                #endregion
            }
        }

        // Once cash is positive again, the next dip below zero raises the cheque warning again.
        if (_ec.DataEmpresa.CapitalDeGiro > 0)
        {
            _saldoNegativoAlertado = false;
        }

        // Whatever path led here, time stays paused while cash is at or below ChequeEspecial or
        // stock is used up.
        if (_ec.DataEmpresa.CapitalDeGiro <= _ec.Perfil.ChequeEspecial || _ec.DataEmpresa.EstoqueAtual <= 0)
        {
            ButtonPlayPause(false);
        }

        // The active particle system plays at the game speed, so it freezes while paused.
        particulasRendimento[_particulaVendaId].playbackSpeed = GameController.TimeScale;
    }

    #region botoes
    /// <summary>
    /// Makes btProximoMes clickable and blinks it until the object is hidden, which
    /// ButtonProximoMes does, and then leaves the graphic green.
    /// </summary>
    IEnumerator PiscarBotaoProximoMes()
    {
        Image img;
        float t;

        btProximoMes.interactable = true;
        img = btProximoMes.targetGraphic.GetComponent<Image>();
        if (img != null)
        {
            t = 0f;

            while (btProximoMes.gameObject.activeSelf)
            {
                t -= Time.deltaTime;
                if (t < 0)
                {
                    t = 1f;

                }

                img.color = Color.Lerp(corBtProximoMes0, corBtProximoMes1, t);
                yield return null;
            }
            img.color = Color.green;
        }

        yield break;
    }

    /// <summary>
    /// Opens the chosen panel, pausing for any choice but none. FimDeMes leaves btProximoMes not
    /// clickable, and only leaving RelatorioRH through this method starts the coroutine that
    /// enables it.
    /// </summary>
    public void MudaTelaGerenciamento(OpcaoTelaGerenciamento opcaoEscolhida)
    {
        if(TelaGerenciamento == OpcaoTelaGerenciamento.RelatorioRH)
        {
            StartCoroutine(PiscarBotaoProximoMes());
        }
        TelaGerenciamento = opcaoEscolhida;
        if(TelaGerenciamento != OpcaoTelaGerenciamento.none)
        {
            ButtonPlayPause(false);
        }
        switch (TelaGerenciamento)
        {
            case OpcaoTelaGerenciamento.RecursosHumanos:
                AtualizaRetornos();
                _telaRh.AbrirPainel();                
                break;
            case OpcaoTelaGerenciamento.Estoque:
                _telaEstoque.AbrirPainel();                
                break;
            case OpcaoTelaGerenciamento.Marketing:
                _telaMarketing.AbrirPainel();
                break;
            case OpcaoTelaGerenciamento.Filiais:
                _telaFilial.AbrirPainel();
                break;
            case OpcaoTelaGerenciamento.Financeiro:
                _telaFinanceiro.AbrirPainel();
                break;
            case OpcaoTelaGerenciamento.Contabilidade:
                _telaContabilidade.AbrirPainel();
                break;
            case OpcaoTelaGerenciamento.Relatorio:                
                _telaRelatorio.AbrirPainel();
                break;
            case OpcaoTelaGerenciamento.RelatorioRH:                
                _telaRelatorioRH.AbrirPainel();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// For UI buttons: the integer is cast without a check, so it must match the enum order.
    /// </summary>
    public void MudaTelaGerenciamento(int opcaoEscolhida)
    {
        MudaTelaGerenciamento((OpcaoTelaGerenciamento)opcaoEscolhida);
    }
    public void ButtonReiniciar()
    {
        NovaAcao(true, Acoes.ReiniciarPartida, "Deseja reiniciar o jogo?","Sim","Não");
    }
    /// <summary>
    /// Moves to the next month. Mes keeps counting across years, so Ano is 1 + (Mes - 1) / 12:
    /// month 12 is year 1 and month 13 is year 2.
    /// </summary>
    public void ButtonProximoMes()
    {
        int anoAnterior = _ec.AnoLimite;
        _ec.Mes += 1;
        _ec.Dia = 1;
        _ec.Ano = 1 + (_ec.Mes - 1) / 12;
        // AnoLimite is read before and after the month changes; when it has grown, each yearly
        // ledger gets twelve new months.
        if(anoAnterior < _ec.AnoLimite)
        {
            for (int i = 0; i < 12; i++)
            {
                _fluxoDeCaixa.m_oManager.m_AlMeses.Add(new FluxoDoMes());
                _dre.Resultados.Add(new DRE.Resultado());
                _balanco.Historico.Add(new BalancoHistorico.Balanco { CapitalInicial = _ec.DataEmpresa.CapitalInicial });
                _ec.Historico.RegistroMensal.Add(new RegistroMensal());
            }
        }
        btProximoMes.gameObject.SetActive(false);
        btPlayPauseMain.interactable = true;
        btAceleraMain.interactable = true;

        // Turns the absolute month into a 0-11 index: with Mes 13 and Ano 2, 13 - 12 - 1 = 0.
        int indiceMes = _ec.Mes - 12 * (_ec.Ano - 1) - 1;
        _limDiasMes = _diasMes[indiceMes];
        _segundosPorMes = _limDiasMes;
        _mesString = EmpresaController.ConstantesGame.Meses[indiceMes];

        txtDiaMain.text = _ec.Dia.ToString();
        txtMesMain.text = _mesString.Substring(0, 3);
        txtAnoMain.text = _ec.Ano.ToString();

        // Mes is at least 2 here, so the new month opens with the previous month's closing
        // balance.
        _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 1].m_fSaldoInicial = _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 2].m_fSaldoFinal;
        goFundoFimDeMes.SetActive(false);

        // InitValues comes last, so the records, rent proration and graph use the new month and
        // its length.
        InitValues();
    }
    /// <summary>
    /// Pressing while fast drops back to normal speed. Pressing while paused or at normal speed
    /// resumes and speeds up, unless the play checks refuse and TimeScale stays 0.
    /// </summary>
    public void ButtonAcelerar()
    {
        bool isFast = GameController.TimeScale > 1;

        ButtonPlayPause(true);         //chamar isto resetará o timescale para velocidade normal

        if(GameController.TimeScale > 0 && !isFast) // se acabou de voltar de pausa
        {
            _ac.Play(_ac.asSpeedUp);
            GameController.SetDefaultTimeScale(false);  //irá aumentar o fator de velocidade
            AjustaBotoesTempo();
        }
    }
    public void ButtonPlayPauseExterno()
    {
        ButtonPlayPause(null);
    }
    /// <summary>
    /// Null switches between play and pause. Play is allowed only with cash above ChequeEspecial
    /// and stock above zero; otherwise the reason is shown. The button icons are updated at the
    /// end.
    /// </summary>
    public void ButtonPlayPause(bool? play)
    {
        if(play == null) //se nulo, pausa ou roda o tempo
        {
            play = GameController.TimeScale <= 0;
        }
        if (play.Value)                          //play
        {
            if (_ec.DataEmpresa.CapitalDeGiro > _ec.Perfil.ChequeEspecial && _ec.DataEmpresa.EstoqueAtual > 0)
            {
                GameController.SetDefaultTimeScale(true);
            }
            else if (_ec.DataEmpresa.CapitalDeGiro < _ec.Perfil.ChequeEspecial)
            {
                GameController.SetDefaultTimeScale(null);
                _popUp.Show("Você não pode continuar a jogar caso esteja com saldo negativo abaixo do limite bancário!", string.Empty);
            }
            else if(_ec.DataEmpresa.EstoqueAtual <= 0)
            {
                GameController.SetDefaultTimeScale(null);
                _popUp.Show("Você não pode continuar a jogar caso esteja sem estoque!", string.Empty);
            }
        }
        else
        {
            GameController.SetDefaultTimeScale(null);
        }
        AjustaBotoesTempo();
    }

    /// <summary>
    /// TimeScale above 1 shows pause on the main button and the play arrow on the accelerate
    /// button; above 0 shows pause and the accelerate icon; otherwise play and accelerate.
    /// </summary>
    private void AjustaBotoesTempo()
    {
        if (GameController.TimeScale > 1)        //isFast
        {
            _imgPlayPauseMain.sprite = _texPause;
            _imgAceleraMain.sprite = _texPlay;
        }
        else if (GameController.TimeScale > 0)   //play
        {
            _imgPlayPauseMain.sprite = _texPause;
            _imgAceleraMain.sprite = _texAcelera;
        }
        else                                 //pause
        {
            _imgPlayPauseMain.sprite = _texPlay;
            _imgAceleraMain.sprite = _texAcelera;
        }
    }
    #endregion

    /// <summary>
    /// Rents a region that is not yet owned. Its equipment is charged only when valida is true; the
    /// restart path passes false and sets cash itself.
    /// </summary>
    public void AddRegiao(int regiaoId, bool valida = true)
    {
        if (_rc.RegioesData[regiaoId].comprada == true)
        {
            _gc.GetPopUpController().Show("A região já está alugada!", string.Empty);
        }
        else
        {
            _rc.AddRegiao(regiaoId, _limDiasMes);                            
            _fc.AtualizaEquipamentosCena();

            _patrimonioTotalQnt += _rc.RegioesData[regiaoId].invEquipamento.Quantidade;
            // _limiteFuncionarios builds up with each region added and is not recomputed.
            _limiteFuncionarios += _rc.RegioesData[regiaoId].PessoalMax;
            if (valida)
            {
                AtualizaCapitalDeGiro(-_rc.RegioesData[regiaoId].invEquipamento.CustoTotal);
            }
            // The equipment totals are recomputed from every owned region.
            AtualizaRetornos();
        }
    }

    /// <summary>
    /// True if spending the cost still leaves cash above ChequeEspecial. With ChequeEspecial at
    /// -5000, cash at 2000 and a cost of 6000, -4000 is above it.
    /// </summary>
    public bool ReceitaContinuariaValida(float custoParaReduzir = 0f)
    {
        return(_ec.DataEmpresa.CapitalDeGiro - custoParaReduzir > _ec.Perfil.ChequeEspecial);
    }

    /// <summary>
    /// Stores the action before showing the question. With tipoAcao none, a plain message is shown
    /// instead, and Update has no action to handle.
    /// </summary>
    public void NovaAcao(bool exigeResultado, Acoes tipoAcao, string texto, string sim = "Sim",string nao = "Não")
    {
        _acaoAtual = tipoAcao;
        if(tipoAcao != Acoes.none)
        {
            _popUp.Pergunta(texto, sim, nao);
        }
        else
        {
            _popUp.Show(texto, string.Empty);
        }        
    }
    /// <summary>
    /// Runs FimDoDia enough times to bring _ec.Dia up to (int)_tempoMes + 1, capped at _limDiasMes
    /// + 1. From day 1 with _tempoMes at 1.02, one day runs.
    /// </summary>
    private void PassaDias()
    {
        int passarDia = Mathf.Min((int)_tempoMes + 1, _limDiasMes + 1);
        int passarDiaLocal = passarDia - _ec.Dia;

        for (int i = 0; i < passarDiaLocal; i++)
        {
            //avalia como passar dias
            FimDoDia();
        }
    }
    /// <summary>
    /// One game day, in a fixed order: campaigns, staff events, workers starting, salary payments,
    /// sales against stock, deliveries, demand particles, commitments, graph, overdraft interest,
    /// and then the date moves on.
    /// </summary>
    private void FimDoDia()
    {
        //Marketing
        for (int i = 0; i < _mc.CampanhasEmAndamento.Count; i++)
        {
            CampanhaDeMarketing campanha = _mc.CampanhasEmAndamento[i];
            // Each day, every affected region's DemandaMarketing gains DemandaObtidaDiariamente,
            // clamped between 0 and ConstantesGame.DemandaMarketing.
            campanha.DuracaoDias--;
            for (int j = 0; j < campanha.RegioesAfetadaId.Length; j++)
            {
                float demandaOriginal = _ec.DataEmpresa.RegioesCompradas[campanha.RegioesAfetadaId[j]].DemandaMarketing;
                _ec.DataEmpresa.RegioesCompradas[campanha.RegioesAfetadaId[j]].DemandaMarketing =
                    Mathf.Clamp(demandaOriginal + campanha.DemandaObtidaDiariamente, 0, EmpresaController.ConstantesGame.DemandaMarketing);
            }
            if (campanha.DuracaoDias == 0)
            {
                _mc.CampanhasEmAndamento.Remove(campanha);
                // The next campaign shifts down to this index; stepping back keeps it from losing its day.
                i--;
                // The "#.0" format has no leading zero, so a return of 0.123 shows as 12.3 and
                // 0.005 shows as .5.
                _log.InsertLog("A campanha via " + campanha.Nome + " foi encerrada. Retorno obtido: " + (campanha.RetornoPrevisto * 100).ToString("#.0") + "%");
                _popUp.Show("A campanha via " + campanha.Nome + " foi encerrada, gerando um aumento de " + (campanha.RetornoPrevisto * 100).ToString("#.0") + "% na demanda da empresa.", "Aviso!");
            }
        }
        if (TelaGerenciamento == OpcaoTelaGerenciamento.Marketing)
        {
            _telaMarketing.AtualizaDadosCampanha(false);
        }
        //Funcionarios
        for (int i = 0; i < _ec.DataEmpresa.RegioesCompradas.Count; i++)
        {
            DataRegiao regiao = _ec.DataEmpresa.RegioesCompradas[i];
            List<Funcionario> funcs = regiao.funcionarios;
            // Demand is evaluated before the workers work the day.
            regiao.AvaliaDemanda(_fc.Regras.CurvaDemandaAtendida);
            for (int j = 0; j < funcs.Count; j++)
            {
                funcs[j].TrabalhaDia();
                if (funcs[j].Status == Funcionario.EnumStatus.Trabalhando)
                {
                    // A raise request is shown only once (the flag is cleared), pauses time, and
                    // hands the worker to Update through _funcionarioPedindoAumento.
                    if (funcs[j].PediuAumento)
                    {
                        float valorAumento = funcs[j].SalarioAtual * EmpresaController.ConstantesGame.FuncionarioAumentoPadrao;
                        funcs[j].PediuAumento = false; //assinala aumento como ja solicitado
                        _funcionarioPedindoAumento = funcs[j];
                        ButtonPlayPause(false);
                        NovaAcao(true, Acoes.FuncionarioPediuAumento, "O funcionário " + funcs[j].Id + " da " + regiao.name + " pediu um aumento de 10%. Isso irá te custar " + valorAumento.ToString("C", GameController.NFI) + " a mais por mês." +
                                                                            "Deseja conceder o aumento?", "Sim", "Não");
                    }
                    else if(funcs[j].Rendimento < 0.5)
                    {
                        funcs[j].IniciarDemissao(true);
                        ButtonPlayPause(false);
                        string s = "O funcionário " + funcs[j].Id + " da " + regiao.name + " pediu demissão.";
                        _popUp.Show(s,"Aviso!");
                        _log.InsertLog(s, null);
                        _telaRh.AtualizaDadosFuncionarios();
                    }
                }
                else if (funcs[j].Status == Funcionario.EnumStatus.Demitido && funcs[j].DiasParaDemissao == 0)
                {
                    float multa = funcs[j].SeDemitiu ? 0f : _fc.CalculaMultaFuncionario(funcs[j], false);
                    float salario = 0f;
                    float multaMaisSalario = multa;
                    // Before day 20, salary covers days 1 to Dia - 1: on day 11 of 31 with salary
                    // 3100, that is 1000 plus the fine. The full salary in the projection is
                    // replaced by what is paid.
                    if(_ec.Dia < 20)
                    {
                        salario = (funcs[j].SalarioAtual * (_ec.Dia - 1)) / _limDiasMes;
                        multaMaisSalario += salario;
                        _despesasPessoalPrevisto -= funcs[j].SalarioAtual;
                        _despesasPessoalPrevisto += multaMaisSalario;
                    }
                    else
                    {
                        // After the advance, salary is Salario * Dia / lim minus 40%: on day 25 of
                        // 31 with salary 3100, 2500 - 1240 = 1260, plus the fine.
                        float valorAntigo = funcs[j].SalarioAtual;
                        float valorAdiantamento = (valorAntigo * 0.4f);
                        float valorNovo = (funcs[j].SalarioAtual * _ec.Dia) / _limDiasMes;
                        multaMaisSalario += (valorNovo - valorAdiantamento);
                        _despesasPessoalPrevisto -= valorAntigo;
                        _despesasPessoalPrevisto += valorNovo;
                        _despesasPessoalPrevisto += multa;
                        salario = valorNovo - valorAdiantamento;
                    }
                    AtualizaCapitalDeGiro(-multaMaisSalario);
                    _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 1].m_fSalarioEncargosSaida += multaMaisSalario;
                    string str = "O funcionário " + funcs[j].Id + " da " + regiao.name + " saiu da empresa. ";
                    if (!funcs[j].SeDemitiu)
                    {
                        str += "Multa + Salário Pago: " + multaMaisSalario.ToString("C", GameController.NFI);
                    }
                    else
                    {
                        str += "Salário do mês: " + multaMaisSalario.ToString("C", GameController.NFI);
                    }
                    _log.InsertLog(str, false);
                    _popUp.Show(str, "Aviso!");
                    // Removing from the list being iterated shifts later workers down; stepping back
                    // keeps the next worker in this region from losing its day.
                    regiao.funcionarios.Remove(funcs[j]);
                    j--;
                    _fc.AtualizaListaFuncionarios();
                    _telaRh.AtualizaTudo();
                    _telaRelatorioRH.AtualizaPainel();
                }
            }
        }
        // Workers ready to start begin today and add salary for the rest of the month to the
        // projection: starting on day 11 of 31 with salary 3100, that is 2000.
        for (int i = 0; i < _fc.TodosFuncionarios.Count; i++)
        {
            Funcionario funcionario = _fc.TodosFuncionarios[i];
            if (funcionario.PodeIniciar)
            {
                funcionario.InicarTrabalhos();
                _log.InsertLog("O funcionário " + funcionario.Id + " começou a trabalhar na " + _rc.RegioesData[funcionario.RegiaoId].name);
                _despesasPessoalPrevisto += funcionario.SalarioAtual * (_limDiasMes - _ec.Dia) / _limDiasMes;
                _fc.AtualizaFuncionariosCena();
            }
        }
        _telaRh.AtualizaDadosFuncionarios();

        // On day 19, an advance of 40% of salaries is paid, leaving out workers in training.
        // Workers hired this month are prorated by (DiasNaEmpresa + lim - Dia) / lim: with 5 days
        // and salary 3100, 1700 counts, giving 680.
        if (_ec.Dia == 19)
        {
            float salarioCalculado = 0;
            for (int i = 0; i < _fc.TodosFuncionarios.Count; i++)
            {
                Funcionario funcionario = _fc.TodosFuncionarios[i];
                if(funcionario.Status != Funcionario.EnumStatus.EmTreinamento)
                {
                    if (funcionario.Mes == _ec.Mes)
                    {
                        salarioCalculado += funcionario.SalarioAtual * (((float)funcionario.DiasNaEmpresa + (float)_limDiasMes - (float)_ec.Dia) / (float)_limDiasMes);
                    }
                    else
                    {
                        salarioCalculado += funcionario.SalarioAtual;
                    }
                }                
            }
            salarioCalculado *= 0.4f;
            AtualizaCapitalDeGiro(-salarioCalculado);
            _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 1].m_fSalarioEncargosSaida += salarioCalculado;
            _log.InsertLog("Despesa Operacional (Adiantamento Salarial): " + salarioCalculado.ToString("C", GameController.NFI), false);
        }
        else if (_ec.Mes > 1 && _ec.Dia == 4)
        {
            float valor = _despesaPessoalAnterior;
            AtualizaCapitalDeGiro(-valor);
            _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 1].m_fSalarioEncargosSaida += valor;
            _log.InsertLog("Despesa Operacional (Salário): " + valor.ToString("C", GameController.NFI), false);
        }
        // Sales and deliveries run only if there is stock at the start of the day, so orders do
        // not count down on a day that starts with no stock.
        if (_ec.DataEmpresa.EstoqueAtual > 0)
        {
            #region Demanda e Vendas do Dia
            float vendaDoDia = 0;
            float ganhoDiario = 0;
            for (int i = 0; i < _ec.DataEmpresa.RegioesCompradas.Count; i++)
            {
                // Each region sells its effective demand spread over the month, with random noise
                // of plus or minus 5%. SomaVenda receives the cost share, demand times prCMV.
                float demandaDiaria = _ec.DataEmpresa.RegioesCompradas[i].DemandaEfetivaExecutada / _limDiasMes;
                demandaDiaria *= (1 + UnityEngine.Random.Range(-0.05f, 0.05f));
                _ec.DataEmpresa.RegioesCompradas[i].SomaVenda(demandaDiaria * _ec.Perfil.prCMV);
                vendaDoDia += demandaDiaria;
            }
            // If the cost of the goods is more than the stock, sales are scaled down: with sales
            // of 1000, prCMV 0.4 and stock 300, the cost of 400 is cut to 300 and sales to 750.
            float custoMercadoria = vendaDoDia * _ec.Perfil.prCMV;
            if (custoMercadoria > _ec.DataEmpresa.EstoqueAtual)
            {
                // Scaled before the day's sales are booked below, so receipts, taxes and nominal
                // sales count only what the stock covered.
                vendaDoDia *= _ec.DataEmpresa.EstoqueAtual / custoMercadoria;
                custoMercadoria = _ec.DataEmpresa.EstoqueAtual;
                // Setting stock to 0 makes AtualizaEstoque raise the game-over message.
                AtualizaEstoque(0, custoMercadoria);
            }
            else
            {
                AtualizaEstoque(_ec.DataEmpresa.EstoqueAtual - custoMercadoria, custoMercadoria);
            }
            _resultadoDiario[_ec.Dia - 1] = vendaDoDia;
            _vendaNominalMes += vendaDoDia;
            // Daily sales do not change CapitalDeGiro. They are booked as receipts split by the
            // profile's shares: the cash share in this month and the 30- to 120-day shares in the
            // four months after.
            _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 1].m_fEntradas += vendaDoDia * _ec.Perfil.Recebimento.fVista;
            _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 1].m_fEntradasTotal = _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 1].m_fEntradas + _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 1].m_fReceitaFinanceira;
            _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes + 0].m_fEntradas += vendaDoDia * _ec.Perfil.Recebimento.f30Dias;
            _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes + 1].m_fEntradas += vendaDoDia * _ec.Perfil.Recebimento.f60Dias;
            _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes + 2].m_fEntradas += vendaDoDia * _ec.Perfil.Recebimento.f90Dias;
            _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes + 3].m_fEntradas += vendaDoDia * _ec.Perfil.Recebimento.f120Dias;
            _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes + 0].m_fEntradasTotal = _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes + 0].m_fEntradas;
            _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes + 1].m_fEntradasTotal = _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes + 1].m_fEntradas;
            _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes + 2].m_fEntradasTotal = _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes + 2].m_fEntradas;
            _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes + 3].m_fEntradasTotal = _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes + 3].m_fEntradas;
            // Taxes on the day's sales go into this month's outflow.
            _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 1].m_fImpostosSaida += vendaDoDia * _ec.Perfil.prImposto;
            if (_ec.DataEmpresa.EstoqueAtual <= 0)
            {
                ButtonPlayPause(false);
            }
            _estVendidoMes += custoMercadoria;
            _ec.Historico.EstoqueVendidoTotal += custoMercadoria;

            #endregion

            //Entregas de estoque(se houverem)
            if(_encomendas.Count > 0)
            {
                // The slider and text show the first order's progress before today's countdown
                // runs.
                _slEntrega.value = (float)(_encomendas[0].diasParaEntrega - _encomendas[0].diasParaEntregaRestante) / (float)_encomendas[0].diasParaEntrega;
                _txtEntregaDias.text = "Entrega em: " + _encomendas[0].diasParaEntregaRestante + " dias";
                for (int i = 0; i < _encomendas.Count; i++)
                {
                    // An order is delivered when its counter drops below zero: with a 7-day
                    // delivery, that is on the eighth day processed after the purchase.
                    _encomendas[i].diasParaEntregaRestante--;
                    if (_encomendas[i].diasParaEntregaRestante < 0)
                    {
                        _log.InsertLog("Estoque entregue: + " + _encomendas[i].valor.ToString("C", GameController.NFI));
                        AtualizaEstoque(_ec.DataEmpresa.EstoqueAtual + _encomendas[i].valor);
                        _ac.Play(_ac.asDelivered);
                        _ec.DataEmpresa.EstoqueEncomendado -= _encomendas[i].valor;
                        _encomendas.RemoveAt(i);
                        _telaEstoque.SetaEncomendas((int)_ec.DataEmpresa.EstoqueEncomendado);
                        mostradorEntrega.SetActive(_encomendas.Count > 0);
                        // The removal shifts later orders down, so stepping back keeps the next
                        // one from being skipped.
                        i--;
                    }
                }
            }
        }
        _ec.AtualizaDemandaEstado();
        #region VisualParticulas
        // The ratio of demand met picks the particle system: below 0.65 gives 0, below 0.8 gives
        // 1, below 0.95 gives 2, and anything else gives 3; for example, 0.7 gives 1. Emission
        // changes only when the choice changes.
        float indicesRendimento = _ec.DemandaAtendidaTotal / _ec.DemandaEmpresaTotal;
        if (indicesRendimento < 0.65f)
        {
            if (_particulaVendaId != 0)
            {
                particulasRendimento[_particulaVendaId].enableEmission = false;
                _particulaVendaId = 0;
                particulasRendimento[_particulaVendaId].enableEmission = true;
            }
        }
        else if (indicesRendimento < 0.8f)
        {
            if (_particulaVendaId != 1)
            {
                particulasRendimento[_particulaVendaId].enableEmission = false;
                _particulaVendaId = 1;
                particulasRendimento[_particulaVendaId].enableEmission = true;
            }
        }
        else if (indicesRendimento < 0.95f)
        {
            if (_particulaVendaId != 2)
            {
                particulasRendimento[_particulaVendaId].enableEmission = false;
                _particulaVendaId = 2;
                particulasRendimento[_particulaVendaId].enableEmission = true;
            }
        }
        else
        {
            if (_particulaVendaId < 3)
            {
                particulasRendimento[_particulaVendaId].enableEmission = false;
                _particulaVendaId = 3;
                particulasRendimento[_particulaVendaId].enableEmission = true;
            }
        }
        // Lerp clamps its factor, so the emission rate goes from 1 to 10 as DemandaEmpresaTotal
        // goes from 0 to 1: a value of 0.5 gives 5.5, and any value of 1 or more gives 10.
        particulasRendimento[_particulaVendaId].emissionRate = Mathf.Lerp(1, 10, _ec.DemandaEmpresaTotal);
        #endregion
        //pagando parcelas, se houverem
        for (int i = 0; i < _compromissos.Count; i++)
        {
            if (_compromissos[i].mesBase <= _ec.Mes)
            {
                if (((_compromissos[i].dataVencimento > _limDiasMes) ? _limDiasMes : _compromissos[i].dataVencimento) == _ec.Dia)
                {
                    float fatorPagamento = 0f;
                    bool encerrando = false;
                    // The month offset from the base picks the share: 0 uses fVista, 1 to 3 use
                    // f30Dias to f90Dias, and 4 or more use f120Dias and closes the commitment.
                    if (_ec.Mes - _compromissos[i].mesBase < 1)
                    {
                        fatorPagamento = _compromissos[i].parcelas.fVista * _compromissos[i].valorTotal;
                    }
                    else if (_ec.Mes - _compromissos[i].mesBase == 1)
                    {
                        fatorPagamento = _compromissos[i].parcelas.f30Dias * _compromissos[i].valorTotal;
                    }
                    else if (_ec.Mes - _compromissos[i].mesBase == 2)
                    {
                        fatorPagamento = _compromissos[i].parcelas.f60Dias * _compromissos[i].valorTotal;
                    }
                    else if (_ec.Mes - _compromissos[i].mesBase == 3)
                    {
                        fatorPagamento = _compromissos[i].parcelas.f90Dias * _compromissos[i].valorTotal;
                    }
                    else
                    {
                        fatorPagamento = _compromissos[i].parcelas.f120Dias * _compromissos[i].valorTotal;
                        encerrando = true;
                    }
                    // Zero shares move no money, but a commitment at the offset of 4 or more is
                    // still removed.
                    if (Mathf.Abs(fatorPagamento) > 0)
                    {
                        switch (_compromissos[i].tipo)
                        {
                            case CompromissoTipo.PagamentoDeEstoque:
                                break;
                            case CompromissoTipo.PagamentoDeMkt:
                                // Marketing values are negative, so subtracting them adds the
                                // amount paid to _despesasPagas.
                                _despesasPagas -= fatorPagamento;
                                break;
                            case CompromissoTipo.SaqueDeAplicacao:
                                // A positive withdrawal payment releases the same amount from
                                // AplicacaoAprisionada as it reaches cash.
                                _ec.DataEmpresa.AplicacaoAprisionada -= fatorPagamento;
                                break;
                            default:
                                break;
                        }
                        // The sign sets the direction: positive values add to cash and negative
                        // ones take from it.
                        AtualizaCapitalDeGiro(fatorPagamento);
                        _compromissos[i].valorMovimentado += Mathf.Abs(fatorPagamento);
                        _log.InsertLog(_compromissos[i].nome + " " + fatorPagamento.ToString("C", GameController.NFI), fatorPagamento > 0);
                        // The commitment also closes once the money moved reaches the absolute
                        // total.
                        if (Mathf.Abs(_compromissos[i].valorTotal) <= _compromissos[i].valorMovimentado)
                        {
                            encerrando = true;
                        }
                    }
                    if (encerrando)
                    {
                        // The removal shifts later items down, so stepping back keeps the next
                        // commitment from being skipped.
                        _compromissos.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        // The graph compares sales so far with their cost: goods and taxes as shares of sales,
        // plus projected payroll and rent.
        _graph.InsereResultadoDiario(_vendaNominalMes, (_vendaNominalMes * (_ec.Perfil.prCMV + _ec.Perfil.prImposto)) + _despesasPessoalPrevisto + _despesaComAluguel);
        if (_ec.DataEmpresa.CapitalDeGiro < 0)
        {
            // Overdraft interest builds up daily on the negative balance: at -1000 with a rate of
            // 0.062 over 31 days, that is 2 per day.
            _dividaSaldoNegativoMes += (Mathf.Abs(_ec.DataEmpresa.CapitalDeGiro) * (_ec.Perfil.prJurosChequeEspecial / _limDiasMes));
        }

        // Dia stops at the month's last day, so a second call on that day stays there.
        if (_ec.Dia < _limDiasMes)
        {
            _ec.Dia += 1;
        }

        txtDiaMain.text = _ec.Dia.ToString();
        AtualizaFluxoTotal();
        _indicadorDemanda.AtualizaDadosRegiao();
    }
    /// <summary>
    /// Closes the month: freezes time and controls, works out next month's salary remainder,
    /// settles the month's cash, books interest, fills in the history, DRE and balance, and opens
    /// the report.
    /// </summary>
    private void FimDeMes()
    {
        ButtonPlayPause(false);
        btProximoMes.gameObject.SetActive(true);
        // The button shows now but only becomes clickable after the RelatorioRH panel is left; see
        // MudaTelaGerenciamento.
        btProximoMes.interactable = false;
        btPlayPauseMain.interactable = false;
        btAceleraMain.interactable = false;
        _ac.Play(_ac.asMonthEnd);

        _tempoMes = _segundosPorMes;
        _despesaPessoalAnterior = 0;
        for (int i = 0; i < _ec.DataEmpresa.RegioesCompradas.Count; i++)
        {
            List<Funcionario> funcs = _ec.DataEmpresa.RegioesCompradas[i].funcionarios;
            for (int j = 0; j < funcs.Count; j++)
            {
                if (funcs[j].Status != Funcionario.EnumStatus.EmTreinamento)
                {
                    // Workers hired this month owe salary for their days only, and only 60% of it
                    // if their Dia is below 20, since the day-19 advance covered the rest. With
                    // salary 3100, 22 days and a Dia of 10, 2200 * 0.6 = 1320 is due.
                    if (funcs[j].Mes == _ec.Mes)
                    {
                        float multParcialFunc = (funcs[j].DiasNaEmpresa / (float)_limDiasMes);
                        float final = funcs[j].SalarioAtual * multParcialFunc;
                        if (funcs[j].Dia < 20)
                        {
                            final *= 0.6f;
                        }

                        _despesaPessoalAnterior += final;
                    }
                    else
                    {
                        // Earlier hires owe the 60% left after the day-19 advance.
                        _despesaPessoalAnterior += funcs[j].SalarioAtual * 0.6f;
                    }
                }
            }
        }

        #region aba menu
        _telaRh.ButtonFechar();
        _telaEstoque.ButtonFechar();
        _telaFinanceiro.ButtonFechar();
        _telaContabilidade.ButtonFechar();
        _telaFilial.ButtonFechar();
        _telaMarketing.ButtonFechar();
        // The log container is toggled only if it is showing, so the month ends with it closed.
        if (_log.Showing)
        {
            _log.ButtonChangeContainer();
        }
        #endregion

        #region finanças
        // The month's receipts, including amounts moved in from earlier months' sales, reach cash
        // only here, less rent, taxes and accrued overdraft interest.
        float receitaLocal = _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 1].m_fEntradas;
        float despInternaLocal = (_despesaComAluguel
                                    + _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 1].m_fImpostosSaida
                                    + _dividaSaldoNegativoMes);
        AtualizaCapitalDeGiro(receitaLocal - despInternaLocal);
        // Interest is applied to the balances at month end: investments grow by prRendAplicacao,
        // and loan debt and accrued interest grow by prJurosEmprestimo.
        float rendimentoCapital = _ec.DataEmpresa.AplicacaoAtual * _ec.Perfil.prRendAplicacao;
        float jurosEmprestimo = _ec.DataEmpresa.DividaEmprestimoTotal * _ec.Perfil.prJurosEmprestimo;
        _ec.DataEmpresa.AplicacaoAtual += rendimentoCapital;
        _ec.DataEmpresa.JurosEmprestimoTotal += jurosEmprestimo;
        _ec.DataEmpresa.DividaEmprestimoTotal += jurosEmprestimo;

        FluxoDoMes resMes = _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 1];
        resMes.m_fCMV = _estVendidoMes;
        resMes.m_fDespesaFinanceiras = _dividaSaldoNegativoMes + jurosEmprestimo;
        // m_fReceita holds the closing CapitalDeGiro, after the settlement above.
        resMes.m_fReceita = _ec.DataEmpresa.CapitalDeGiro;
        resMes.m_fReceitaFinanceira += rendimentoCapital;
        AtualizaFluxoTotal();

        _log.InsertLog("Saídas Totais: " + resMes.m_fSaidasTotal.ToString("C", GameController.NFI));
        _log.InsertLog("Entradas Totais: " + resMes.m_fEntradasTotal.ToString("C",GameController.NFI));

        #endregion

        #region notas para o dre e o economico financeiro(superior)
        // A running mean of stock sold per month: with Mes 3, a previous mean of 100 and 160 sold,
        // (200 + 160) / 3 = 120.
        _ec.Historico.EstoqueVendidoMedio *= (_ec.Mes - 1);
        _ec.Historico.EstoqueVendidoMedio += _estVendidoMes;
        _ec.Historico.EstoqueVendidoMedio /= _ec.Mes;

        RegistroMensal registro = _ec.Historico.RegistroMensal[_ec.Mes - 1];
        registro.DespesasGerais = _despesaComAluguel;
        registro.DespesasOperacionais = resMes.m_fSalarioEncargosSaida + resMes.m_fDespesasDemais;

        registro.RegAplicacao.AplicacaoRendida = rendimentoCapital;
        registro.RegAplicacao.AplicacaoFinal = _ec.DataEmpresa.AplicacaoAtual;

        registro.RegEmprestimo.JurosMes = jurosEmprestimo;
        registro.RegEmprestimo.JurosAcumulados += jurosEmprestimo;
        registro.RegEmprestimo.DividaFinal = _ec.DataEmpresa.DividaEmprestimoTotal;

        registro.RegEstoque.EstoqueVendido = _estVendidoMes;
        registro.RegEstoque.MediaEstoqueVendido = _ec.Historico.EstoqueVendidoMedio;
        registro.RegEstoque.EstoqueFinal = _ec.DataEmpresa.EstoqueAtual;

        registro.VendaObtida = _vendaNominalMes;
        // The DRE row for this month receives the cash-flow month, sales, projected payroll and
        // the marketing cost still unpaid; its ResultadoFinal goes into the balance.
        float resultado = _dre.AddResultado(resMes, _vendaNominalMes, _despesasPessoalPrevisto, _despesasFuturas - _despesasPagas, _ec.Mes - 1).ResultadoFinal;

        #region balanco patrimonial
        BalancoHistorico.Balanco b = new BalancoHistorico.Balanco();
        b.Banco =               _ec.DataEmpresa.CapitalDeGiro;
        // Investments include money withdrawn but not yet paid out, and stock includes orders
        // still on the way.
        b.Aplicacoes =          _ec.DataEmpresa.AplicacaoAtual + _ec.DataEmpresa.AplicacaoAprisionada;
        b.Estoque =             _ec.DataEmpresa.EstoqueAtual + _ec.DataEmpresa.EstoqueEncomendado;
        b.DespesasPagaveis =    0f;
        // Projected other expenses for the next four months count as payables.
        for (int i = 0; i < 4; i++)
        {
            b.DespesasPagaveis += _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes + i].m_fDespesasDemais;
        }
        b.SalariosEncargos =    _despesaPessoalAnterior;
        b.Impostos =            0f;
        b.Emprestimos =         _ec.DataEmpresa.DividaEmprestimoTotal;
        b.Resultado =           resultado;
        for(int i = _ec.Mes; i < _ec.Mes + 4; i++)
        {
            b.DuplicatasRecebiveis += _fluxoDeCaixa.m_oManager.m_AlMeses[i].m_fEntradas;
            b.Fornecedores += _fluxoDeCaixa.m_oManager.m_AlMeses[i].m_fComprasSaida;
        }
        for (int i = 0; i < _ec.DataEmpresa.RegioesCompradas.Count; i++)
        {
            b.Imobilizado += _ec.DataEmpresa.RegioesCompradas[i].invEquipamento.CustoTotal;
        }
        b.TotalAtivo    = b.Banco + b.Aplicacoes + b.DuplicatasRecebiveis + b.Estoque + b.Imobilizado;
        // Unlike the opening balance in Init, liabilities here also include the payables.
        b.TotalPassivo  = b.Fornecedores + b.SalariosEncargos + b.Emprestimos + b.DespesasPagaveis + b.Resultado + _ec.DataEmpresa.CapitalInicial;

        _balanco.AddResultado(b, _ec.Mes - 1);
        // The entry is read back from _balanco.Historico. A gap between 0.02 and 0.1 is closed by
        // setting liabilities equal to assets: 10.00 against 9.95 becomes 10.00; larger gaps are
        // kept.
        b = _balanco.Historico[_ec.Mes - 1];
        {
            float diferenca = Mathf.Abs(b.TotalAtivo - b.TotalPassivo);
            if (diferenca > 0.02f && diferenca < 0.1f)
            {
                b.TotalPassivo = b.TotalAtivo;
            }
        }
        #endregion

        // Opens the report panel; the next-month button then waits for RelatorioRH to be left.
        MudaTelaGerenciamento(OpcaoTelaGerenciamento.Relatorio);
        #endregion
        _telaContabilidade.AtualizaTudo();
    }
    /// <summary>
    /// Shows the end-game button, log line and popup; callers or Update's checks handle pausing.
    /// </summary>
    private void FimDeJogo(string textoLog, string textoPopUp)
    {
        btFimDeJogo.gameObject.SetActive(true);
        _log.InsertLog(textoLog);
        _popUp.Show(textoPopUp, "Fim de Jogo!");
    }

    #region loaders
    /// <summary>
    /// With soma true the amount is added, with a sound set by its sign (zero plays the outflow
    /// sound); with soma false it replaces CapitalDeGiro. Then the HUD and the overdraft checks are
    /// updated.
    /// </summary>
    private void AtualizaCapitalDeGiro(float capitalDefinido, bool soma = true)
    {
        if(soma)
        {
            _ec.DataEmpresa.CapitalDeGiro += capitalDefinido;
            if (capitalDefinido > 0)
            {
                _ac.Play(_ac.asMoneyIn);
            }
            else
            {
                _ac.Play(_ac.asMoneyOut);
            }
        }
        else
        {
            _ec.DataEmpresa.CapitalDeGiro = capitalDefinido;
            _ac.Play(_ac.asMoneyOut);
        }
        
        txtCapitalDeGiroMain.text = _ec.DataEmpresa.CapitalDeGiro.ToString("C", GameController.NFI);
        _telaContabilidade.AtualizaTudo();

        if (_ec.DataEmpresa.CapitalDeGiro < 0)
        {
            imgFundoCapital.color = GameController.CRed;
            // Below ChequeEspecial, the game pauses. It ends if even the remaining loan limit
            // cannot bring cash back above it: with ChequeEspecial at -5000, cash at -6000 and a
            // limit of 500, -5500 ends the game.
            if (_ec.DataEmpresa.CapitalDeGiro < _ec.Perfil.ChequeEspecial)
            {
                ButtonPlayPause(false);
                if((_ec.DataEmpresa.CapitalDeGiro + _ec.DataEmpresa.LimiteEmprestimoAtual) < _ec.Perfil.ChequeEspecial)
                {
                    FimDeJogo("Você estourou o limite de cheque especial, fim de jogo...", "Você estourou o limite de cheque especial e não tem crédito para continuar... Fim de jogo...");
                }
                else
                {
                    _log.InsertLog("Você estourou o limite de cheque especial!");
                    _popUp.Show("Você estourou o limite de cheque especial! Quite sua dívida antes de continuar. (Limite atual: " +  _ec.Perfil.ChequeEspecial.ToString("C", GameController.NFI) + ")","Aviso!");
                }                
            }
            else if(!_saldoNegativoAlertado)
            {
                // Between zero and ChequeEspecial, the game warns and pauses once, until cash
                // turns positive again.
                ButtonPlayPause(false);
                _saldoNegativoAlertado = true;                
                _log.InsertLog("Você entrou no cheque especial!");
                _popUp.Show("Você entrou no cheque especial! Procure quitar sua dívida para evitar pagar juros. (Limite atual: " + _ec.Perfil.ChequeEspecial.ToString("C", GameController.NFI) + ")", "Aviso!");
                _acAlert.ThrowAlert();
            }
        }
        else
        {
            imgFundoCapital.color = GameController.CBlue;
        }
    }
    /// <summary>
    /// Recomputes the current month's totals; the closing balance also adds investment withdrawals
    /// and loan draws, which sit outside the income and expense totals.
    /// </summary>
    private void AtualizaFluxoTotal()
    {
        FluxoDoMes resMes = _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 1];
        resMes.m_fEntradasTotal = resMes.m_fEntradas + resMes.m_fReceitaFinanceira;
        resMes.m_fSaidasTotal = resMes.m_fImpostosSaida + resMes.m_fComprasSaida + resMes.m_fSalarioEncargosSaida + (resMes.m_fDespesasDemais + resMes.m_fDespesaComAluguel) + resMes.m_fDespesaFinanceiras;
        resMes.m_fSaldoFinal = resMes.m_fSaldoInicial + resMes.m_fEntradasTotal - resMes.m_fSaidasTotal + resMes.m_fAplicacoes + resMes.m_fEmprestimo;
    }
    /// <summary>
    /// Sets stock to an absolute value and refreshes the views. At or below 10% of the maximum it
    /// turns red, and at zero or less it ends the game; stock tips are given only on sale days.
    /// </summary>
    private void AtualizaEstoque(float estoqueDefinido, float estoqueVendidoDia = 0)
    {
        _ec.DataEmpresa.EstoqueAtual = estoqueDefinido;
        _caixasEstoque.AtualizaEstoque(estoqueDefinido);
        _telaEstoque.AtualizaEstoque();
        txtEstoqueMain.text = _ec.DataEmpresa.EstoqueAtual.ToString("C", GameController.NFI) + " / " + _ec.DataEmpresa.EstoqueMaximo.ToString("C", GameController.NFI);

        if (_ec.DataEmpresa.EstoqueAtual > _ec.DataEmpresa.EstoqueMaximo * 0.1f)
        {
            imgFundoEstoque.color = GameController.CBlue;
        }
        else
        {
            imgFundoEstoque.color = GameController.CRed;
            if (_ec.DataEmpresa.EstoqueAtual <= 0)
            {
                FimDeJogo("Você ficou sem estoque, fim de jogo...","Você ficou sem estoque... Fim de jogo...");
            }
        }
        if(!_jogadorFoiAlertadoSobreEstoque && estoqueVendidoDia > 0)
        {
            // The tips are checked in order: cover for fewer than 21 days of today's sales, then
            // fill below a tenth of capacity, then capacity for fewer than 42 days. Selling 100 a
            // day with under 2100 on hand or ordered gives the first tip.
            if(_ec.DataEmpresa.EstoqueAtual + _ec.DataEmpresa.EstoqueEncomendado < estoqueVendidoDia * 21)
            {
                _jogadorFoiAlertadoSobreEstoque = true;
                _popUp.Show("As vendas estão indo bem, talvez fosse a hora de fazer uma ligação para seu fornecedor...","Dica");
            }
            else if(_ec.DataEmpresa.EstoqueAtual + _ec.DataEmpresa.EstoqueEncomendado <  _ec.DataEmpresa.EstoqueMaximo / 10)
            {
                _jogadorFoiAlertadoSobreEstoque = true;
                _popUp.Show("O responsável pelo estoque reparou que há bastante espaço sobrando, talvez fosse interessante encomendar mais estoque...", "Dica");
            }
            else if(_ec.DataEmpresa.EstoqueMaximo + _ec.DataEmpresa.EstoqueEncomendado < estoqueVendidoDia * 42)
            {
                _jogadorFoiAlertadoSobreEstoque = true;
                _popUp.Show("Sua demanda por mercadoria está indo muito bem, talvez você gostaria de expandir seu armazém ou alugar uma filial...", "Dica");
            }
            if(_jogadorFoiAlertadoSobreEstoque)
            {
                ButtonPlayPause(false);
                _acAlert.ThrowAlert();
            }
        }
        
    }
    /// <summary>
    /// Recomputes total equipment value and count from every owned region. AtualizaRetornos
    /// overwrites the count added in AddRegiao.
    /// </summary>
    private void AtualizaRetornos()
    {
        _patrimonioTotalValor = 0;
        _patrimonioTotalQnt = 0;
        for (int i = 0; i < _ec.DataEmpresa.RegioesCompradas.Count; i++)
        {
            _patrimonioTotalValor += _ec.DataEmpresa.RegioesCompradas[i].invEquipamento.CustoTotal;
            _patrimonioTotalQnt += _ec.DataEmpresa.RegioesCompradas[i].invEquipamento.Quantidade;
        }
    }

    /// <summary>
    /// Prorates rent over the days left using f = (lim - Dia) / (lim - 1), which is 1 on day 1 and
    /// 0 on the last day. On day 16 of 31, f is 0.5, so an existing 3000 stays 3000 and a new
    /// region at 1500 adds 750.
    /// </summary>
    private void AtualizaDespesasGerais()
    {
        _despesaComAluguel -= _despesaComAluguel * (((float)_limDiasMes - _ec.Dia) / ((float)_limDiasMes - 1));
        for (int i = 0; i < _ec.DataEmpresa.RegioesCompradas.Count; i++)
        {
            _despesaComAluguel += _ec.DataEmpresa.RegioesCompradas[i].Despesas * (((float)_limDiasMes - _ec.Dia) / ((float)_limDiasMes - 1));
        }
        _fluxoDeCaixa.m_oManager.m_AlMeses[_ec.Mes - 1].m_fDespesaComAluguel = _despesaComAluguel;
    }

    #endregion
}
