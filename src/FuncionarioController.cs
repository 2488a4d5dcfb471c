using System;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;
using NorvaTia;

public class FuncionarioController : TelaBase
{
    public enum Acao
    {
        ComprarEquipamento,
        ContratarFuncionario,
        DemitirFuncionario,
        DarAumentoParaFuncionario,
        TreinarFuncionario
    }

    public enum Fato
    {
        AumentoDeSalario,
        ContrataFuncionario,
        FuncionarioDemitido,
        ExpandeEstoque,
        ExpandeFilial,
        SaldoNegativo,
        TreinaFuncionario,
        NovoMarketing,
        NaoGanhaAumento,
    }


    public RegrasFuncionarios Regras { get; private set; }

    private EmpresaController _ec;
    private GerenciaEmpresa _ge;
    private PopUpController _popUp;
    private Sprite[] _texStatusFuncionarios;

    public List<Funcionario> TodosFuncionarios { get; private set; }

    public DataTreino[] Treinamentos { get; private set; }

    public GameObject GrupoEquipamentos;
    public GameObject GrupoFuncionarios;
    private List<EquipamentoHolder> _equipamentosCenario;

    private List<FuncionarioHolder> _funcionariosCenario;

    public int ContagemDeFuncionarios { get; private set; }

    void Awake()
    {
        _gc = GameController.GetInstance();
        _popUp = _gc.GetPopUpController();
        _ec = _gc.GetEmpresaController();
        _ge = _gc.GetTelaController().GetTelaGerenciamento();

        // Init reads PeriodoDeTreinoBase and RendPorTreinoBase from Regras, so Awake must run
        // before Init.
        this.Regras = DataController._RegrasFuncionarios.XmlDeserialize<RegrasFuncionarios>();

        // Rises from 0 at the start of the trial period to about 0.75 at its end; ClampForever
        // holds that end value for any later input.
        this.Regras.CurvaRendimento = new AnimationCurve
        {
            keys = new Keyframe[] {
                new Keyframe(0, 0, 0, 0),
                new Keyframe(1, 0.7502307f, 2f, 2f),
            },
            postWrapMode = WrapMode.ClampForever,
            preWrapMode = WrapMode.ClampForever
        };

        this.Regras.CurvaDemandaAtendida = new AnimationCurve
        {
            keys = new Keyframe[] {
                new Keyframe(0, 0, 2f, 2f),
                new Keyframe(1, 1, 0, 0),
            },
            postWrapMode = WrapMode.ClampForever,
            preWrapMode = WrapMode.ClampForever
        };

        // Starts at 0.5 and falls toward zero at 1; RendimentoEmDemissao feeds it the elapsed
        // share of a 30-day period.
        this.Regras.CurvaDemissao = new AnimationCurve
        {
            keys = new Keyframe[] {
                new Keyframe(0, 0.5f, -0.12320281f, -0.12320281f),
                new Keyframe(1, 9.328127e-05f, 0, 0),
            },
            postWrapMode = WrapMode.ClampForever,
            preWrapMode = WrapMode.ClampForever
        };

        // Index 0 is the shared icon for employees on trial, being hired or in training; indexes 1
        // to 4 are the performance bands chosen in ImagemFuncionario.
        this._texStatusFuncionarios = new Sprite[5];
        this._texStatusFuncionarios[0] = Resources.Load("ArtsContents/Texture/HUD/Funcionarios/TEX_StatusFuncionarioAprendendo", typeof(Sprite)) as Sprite;
        this._texStatusFuncionarios[1] = Resources.Load("ArtsContents/Texture/HUD/Funcionarios/TEX_StatusFuncionario_1", typeof(Sprite)) as Sprite;
        this._texStatusFuncionarios[2] = Resources.Load("ArtsContents/Texture/HUD/Funcionarios/TEX_StatusFuncionario_2", typeof(Sprite)) as Sprite;
        this._texStatusFuncionarios[3] = Resources.Load("ArtsContents/Texture/HUD/Funcionarios/TEX_StatusFuncionario_3", typeof(Sprite)) as Sprite;
        this._texStatusFuncionarios[4] = Resources.Load("ArtsContents/Texture/HUD/Funcionarios/TEX_StatusFuncionario_4", typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// In the editor Application.dataPath is the Assets folder, so this writes the asset that Load
    /// reads back by resource path.
    /// </summary>
    public void Save()
    {
        XmlHelper.CreateXML(Application.dataPath + "/Resources/Data/", "RegrasFuncionariosData.xml", this.Regras.XmlSerialize<RegrasFuncionarios>());
    }

    /// <summary>
    /// Replaces the whole Regras object, so the three curves set in Awake give way to whatever the
    /// deserialized data holds.
    /// </summary>
    public void Load()
    {
        TextAsset newData = Resources.Load("Data/RegrasFuncionariosData", typeof(TextAsset)) as TextAsset;
        this.Regras = newData.text.XmlDeserialize<RegrasFuncionarios>();
    }

    /// <summary>
    /// After this, PegaId hands out 1 again.
    /// </summary>
    public void ResetaContagem()
    {
        this.ContagemDeFuncionarios = 0;
    }

    public override void Init()
    {
        base.Init();

        this.Treinamentos = new DataTreino[3];
        for (int i = 1; i <= this.Treinamentos.Length; i++)
        {
            // Tiers i = 1..3 scale the base period and performance gain by i; the last value is
            // (0.33i + 0.01) / 2, giving 0.17, 0.335 and 0.5. treinoID 0 to 2 in
            // TreinarFuncionario picks one tier.
            this.Treinamentos[i - 1] = new DataTreino(i, this.Regras.PeriodoDeTreinoBase * i, this.Regras.RendPorTreinoBase * i, (((i * 0.33f) + 0.01f) / 2f));
        }

        // Sorting by Id makes the activation loops below switch holders on in Id order.
        this._equipamentosCenario = this.GrupoEquipamentos.GetComponentsInChildren<EquipamentoHolder>().OrderBy(x => x.Id).ToList();
        this._funcionariosCenario = this.GrupoFuncionarios.GetComponentsInChildren<FuncionarioHolder>().OrderBy(x => x.Id).ToList();
    }

    public void AtualizaEquipamentosCena()
    {
        // Counts equipment across all purchased regions together, not per region.
        var qtnEquipamento = this._ec.DataEmpresa.RegioesCompradas.Sum(x => x.invEquipamento.Quantidade);

        // If the count exceeds the holders available, the scene is left as it was; otherwise
        // holders below the count are shown, e.g. 3 items and 5 holders activate holders 0 to 2
        // and hide 3 and 4.
        if (qtnEquipamento > this._equipamentosCenario.Count)
            return;

        for (int i = 0; i < this._equipamentosCenario.Count; i++)
        {
            this._equipamentosCenario[i].gameObject.SetActive(i < qtnEquipamento);
        }
    }

    public void AtualizaFuncionariosCena()
    {
        var qtnFuncionario = this.TodosFuncionarios.Count(x => x.Status != Funcionario.EnumStatus.EmContratacao);

        if (qtnFuncionario > this._funcionariosCenario.Count)
            return;

        for (int i = 0; i < this._funcionariosCenario.Count; i++)
        {
            this._funcionariosCenario[i].gameObject.SetActive(i < qtnFuncionario);
        }
    }

    public Sprite ImagemFuncionario(Funcionario funcionario)
    {
        // Employees on trial, being hired or in training get the index 0 icon whatever their
        // Rendimento.
        if (funcionario.Status == Funcionario.EnumStatus.EmExperiencia || funcionario.Status == Funcionario.EnumStatus.EmContratacao)
            return this._texStatusFuncionarios[0];

        if (funcionario.Status == Funcionario.EnumStatus.EmTreinamento)
            return this._texStatusFuncionarios[0];

        // Below 0.625 gives index 1, below 0.875 index 2, below 0.95 index 3, anything higher
        // index 4; a Rendimento of 0.9 picks index 3.
        if (funcionario.Rendimento < 0.625f)
            return this._texStatusFuncionarios[1];
        else if (funcionario.Rendimento < 0.875f)
            return this._texStatusFuncionarios[2];
        else if (funcionario.Rendimento < 0.950f)
            return this._texStatusFuncionarios[3];
        return this._texStatusFuncionarios[4];
    }

    public float RendimentoEmExperiencia(int diasNaEmpresa)
    {
        // The casts avoid integer division: day 15 of a 30-day trial evaluates the curve at 0.5,
        // and days past the trial go beyond 1, where the clamp keeps the end value.
        var valor = this.Regras.CurvaRendimento.Evaluate((float)diasNaEmpresa / (float)this.Regras.PeriodoDeExperiencia);
        return valor;
    }

    public float RendimentoEmDemissao(int diasRestantes)
    {
        // 30 days left evaluates at 0 (the curve's start) and 0 days left at 1 (its end); more
        // than 30 days gives a negative input, which the clamp holds at the start value.
        var valor = this.Regras.CurvaDemissao.Evaluate(1 - (diasRestantes / 30f));
        return valor;
    }

    public int PegaId()
    {
        // Pre-increments, so ids start at 1 after ResetaContagem and each call returns a new
        // number.
        this.ContagemDeFuncionarios++;
        return this.ContagemDeFuncionarios;
    }

    public void AtualizaListaFuncionarios()
    {
        // Rebuilt from scratch on each call, so employees no longer in any region drop out of the
        // list.
        this.TodosFuncionarios = new List<Funcionario>();

        for (int e = 0; e < this._ec.DataEmpresa.RegioesCompradas.Count; e++)
        {
            for (int f = 0; f < this._ec.DataEmpresa.RegioesCompradas[e].funcionarios.Count; f++)
            {
                TodosFuncionarios.Add(this._ec.DataEmpresa.RegioesCompradas[e].funcionarios[f]);
            }
        }
        // Highest Rendimento first, ties broken by more days in the company;
        // TreinarFuncionario(id, treinoID) indexes this order, so its id is a position here and
        // not Funcionario.Id.
        this.TodosFuncionarios = this.TodosFuncionarios.OrderByDescending(x => x.Rendimento).ThenByDescending(x => x.DiasNaEmpresa)
                                                       .ToList();

        this.AtualizaFuncionariosCena();
    }

    public void ContratarFuncionario(int regiaoId)
    {
        // regiaoId is an index into RegioesCompradas.
        DataRegiao regiao = this._ec.DataEmpresa.RegioesCompradas[regiaoId];

        if (regiao.PessoalMax > regiao.funcionarios.Count)
        {
            // Equipment is needed when no item is spare: 4 items and 4 employees means the next
            // hire needs a fifth.
            var precisaComprarEquipamento = regiao.invEquipamento.Quantidade <= regiao.funcionarios.Count;

            if (precisaComprarEquipamento)
            {
                // Allowed if capital after paying stays at or above ChequeEspecial; with capital
                // 100, cost 300 and a ChequeEspecial of -500, the result -200 passes.
                if ((this._ec.DataEmpresa.CapitalDeGiro - regiao.invEquipamento.CustoIndividual) >= this._ec.Perfil.ChequeEspecial)
                {
                    string msg = "Antes de contratar um novo funcionário, será necessário adquirir mais equipamentos. Isso irá te custar " + regiao.invEquipamento.CustoIndividual.ToString("C", GameController.NFI) + ". \nDeseja realizar a ação?";
                    // Asks only to confirm the equipment purchase; hiring is a separate request
                    // once the equipment exists.
                    this._ge.NovaAcao(true, GerenciaEmpresa.Acoes.ComprarEquipamento, msg);
                }
                else
                {
                    this._popUp.Show("Você não tem receita ou crédito para cobrir o custo do equipamento necessário para um novo funcionário...");
                }
            }
            else
            {
                string msg = "O funcionário começará suas atividades em " + this.Regras.PeriodoDeContratacao + " dias e receberá um salário de " + regiao.SalarioMin.ToString("C", GameController.NFI) + " por mês.\n" +
                             "Deseja realizar a ação?";

                this._ge.NovaAcao(true, GerenciaEmpresa.Acoes.ContratarFuncionario, msg);
            }
        }
        else
            this._popUp.Show("A região não comporta mais funcionários!");
    }

    /// <summary>
    /// Calcula multa de demissão
    /// </summary>
    public float CalculaMultaFuncionario(Funcionario funcionario, bool previa)
    {
        float calcMulta = 0f;
        // One twelfth of the salary per month, counting the hiring month, times 1.4: a salary of
        // 1200 from month 2 to month 5 gives 100 × 4 × 1.4 = 560.
        calcMulta = (funcionario.SalarioAtual / 12f) * (1 + (this._ec.Mes - funcionario.Mes));
        calcMulta *= 1.4f;

        return calcMulta;
    }

    public void DemitirFuncionario(int regiaoId, int id)
    {
        var regiao = this._ec.DataEmpresa.RegioesCompradas[regiaoId];
        var funcionario = regiao.funcionarios[id];

        DemitirFuncionario(regiao, funcionario);
    }

    private void DemitirFuncionario(DataRegiao regiao, Funcionario funcionario)
    {
        // Dismissed employees stay in the list and are subtracted; the active count must exceed
        // PessoalMin, so PessoalMin 2 with 3 listed and 1 dismissed leaves 2 and is refused.
        if ((regiao.funcionarios.Count - regiao.funcionarios.Count(x => x.Status == Funcionario.EnumStatus.Demitido)) > regiao.PessoalMin)
        {
            string msg = "Você está prestes a demitir um funcionário com " + funcionario.DiasNaEmpresa + " dias na empresa.";

            // The fine is quoted only for employees whose status is Trabalhando.
            if(funcionario.Status == Funcionario.EnumStatus.Trabalhando)
                msg += " A multa irá te custar " + this.CalculaMultaFuncionario(funcionario, true).ToString("C", GameController.NFI) + " (mais o salário do mês).";

            msg += " Deseja realizar a ação?";

            this._ge.NovaAcao(true, GerenciaEmpresa.Acoes.DemitirFuncionario, msg);
        }
        else
            _popUp.Show("A região em questão exige que você tenha ao menos " + regiao.PessoalMin + " funcionários ativos.");
    }

    public void DarAumentoParaFuncionario(int regiaoId, int id)
    {
        var regiao = this._ec.DataEmpresa.RegioesCompradas[regiaoId];
        var funcionario = regiao.funcionarios[id];

        DarAumentoParaFuncionario(regiao, funcionario);
    }

    private void DarAumentoParaFuncionario(DataRegiao regiao, Funcionario funcionario)
    {
        // The percentage is truncated to an int for the text, while the new salary uses the exact
        // factor: with FuncionarioAumentoPadrao 0.1 and a salary of 1000, the message shows 10%
        // and 1100.
        string msg = "Ao aumentar em " + (int)(EmpresaController.ConstantesGame.FuncionarioAumentoPadrao * 100) + "% o salário do funcionário " + funcionario.Id + 
                     " da " + regiao.name + " ele passará a te custar " + (funcionario.SalarioAtual * (1+ EmpresaController.ConstantesGame.FuncionarioAumentoPadrao)).ToString("C", GameController.NFI) + " ao mês. Deseja realizar a ação?";

        this._ge.NovaAcao(true, GerenciaEmpresa.Acoes.DarAumento, msg);
    }

    public void TreinarFuncionario(int id, int treinoID)
    {
        var funcionario = this.TodosFuncionarios[id];
        TreinarFuncionario(funcionario, treinoID);
    }

    public void TreinarFuncionario(int regiaoId, int id, int treinoID)
    {
        var funcionario = this._ec.DataEmpresa.RegioesCompradas[regiaoId].funcionarios[id];
        TreinarFuncionario(funcionario, treinoID);
    }

    private void TreinarFuncionario(Funcionario funcionario, int treinoID)
    {

        // A negative treinoID means no tier was picked; the tiers built in Init are 0 to 2.
        if (treinoID < 0)
        {
            this._popUp.Show("Você não escolheu o tipo de treinamento");
            return;
        }

        // Cost is the tier's custoTotal times the current salary, e.g. 170 for a custoTotal of
        // 0.17 and a salary of 1000; ReceitaContinuariaValida decides whether the company can
        // cover it.
        var valorProposta = Treinamentos[treinoID].custoTotal * funcionario.SalarioAtual;
        if (this._ge.ReceitaContinuariaValida(valorProposta))
        {
            string msg = "Durante o treinamento o funcionário só irá render metade da sua capacidade. Além disso você precisará investir " + valorProposta.ToString("C", GameController.NFI) + ". Deseja realizar a ação?";
            this._ge.NovaAcao(true, GerenciaEmpresa.Acoes.TreinarFuncionario, msg);
        }
        else
        {
            this._popUp.Show("Você não tem receita ou crédito para cobrir o custo do treinamento...");
        }
    }
}
