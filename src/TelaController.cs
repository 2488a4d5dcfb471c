/*
 * Switches between the game's screens. SetTela disables the current screen, picks and starts the
 * new one, and raises a blocking overlay. Update removes the overlay once the new screen is
 * neither initializing nor disabling. Screen components are found among this object's children and
 * cached on first use. The scene camera renders nothing except on the management screen, where it
 * shows the Default layer. For start screens at or after GerenciaEmpresa, Init first fills the
 * profile and company with fixed values, buys region 0 and hires five staff.
 */
using UnityEngine;
using NorvaTia;


public class TelaController : MonoBehaviour
{
	public Canvas MainCanvas;
	public GameObject TelaBloqueioTransicao;
	public Camera CameraCenario;

	/// <summary>
	/// The screen Init shows first. Enum order matters, since values at or after GerenciaEmpresa
	/// trigger the preset data.
	/// </summary>
	public EnumTelas TelaInicial;

	public LeanTweenType TweenOutTelaPerfil;
	public LeanTweenType TweenInTelaPerfil;

	public TelaBase TelaAtual { get; private set; }
	/// <summary>
	/// Obtém o tipo da tela que está ativa
	/// </summary>
	public EnumTelas TelaAtualTipo { get; private set; }

	private ConfiguraEstadoInicial _telaValores;
	private ConfiguraPerfil _telaPerfil;
	private ExplicaMissao _telaMissao;
	private ConfiguraMatriz _telaMapa;
	private GerenciaEmpresa _telaGerenciamento;
	private TelaLogin _telaLogin;
	private TelaDetalhesEmpresa _telaDetalhesEmpresa;
	private TelaResumo _telaResumo;

	/// <summary>
	/// True from SetTela until Update sees the new screen settle. While it is true, the transition
	/// blocker stays on.
	/// </summary>
	private bool _mudandoTela;

	private AudioController _ac;

	private void Awake()
	{
		_ac = GameController.GetInstance().GetAudioController();
	}

	public void Init()
	{
		// Atualiza telas provisoriamente trocando valores %
		if (TelaInicial >= EnumTelas.GerenciaEmpresa)
		{
			EmpresaController ec = GameController.GetInstance().GetEmpresaController();

			DataPerfil p = ec.Perfil;
			p.AplicacaoInicial = 40000;
			p.prCMV = 35;
			p.prImposto = 6;
			p.prJurosEmprestimo = 2;
			p.LimEmprestimo = 40000;
			// Receipts split as 30 paid now, 50 at 30 days and 20 at 60 days, summing to 100.
			p.Recebimento = new Compromisso.SParciais { fVista = 30f, f30Dias = 50f, f60Dias = 20f };
			p.prRendAplicacao = .5f;
			p.SaldoInicial = 40000;
			p.ChequeEspecial = -10000;
			p.prJurosChequeEspecial = 8;

			// The management screen expects rates as fractions, so 35 becomes 0.35; the summary
			// shows them as percentages and divides them itself on OK.
			if (TelaInicial == EnumTelas.GerenciaEmpresa)
			{
				#region divide em % tudo em perfil
				// Divide tudo por 100 para simular valores em %
				p.prCMV /= 100f;
				p.prJurosEmprestimo /= 100f;
				p.prImposto /= 100f;
				p.prRendAplicacao /= 100f;
				p.prJurosChequeEspecial /= 100f;
				p.Recebimento.f120Dias /= 100f;
				p.Recebimento.f30Dias /= 100f;
				p.Recebimento.f60Dias /= 100f;
				p.Recebimento.f90Dias /= 100f;
				p.Recebimento.fVista /= 100f;
				#endregion
			}

			// Order matters: the profile is applied first, then region 0 is bought, and only after
			// that is RegioesCompradas[0] read by index.
			ec.SetPerfil();
			GetTelaGerenciamento().AddRegiao(0, false);

			DataRegiao regiao1 = ec.DataEmpresa.RegioesCompradas[0];
			ec.Perfil.CompraMinima = 1000;
			ec.DataEmpresa.EstoqueAtual = 100;
			// The staff list is replaced, dropping any earlier hires, and five emergency hires
			// with no month limit are added.
			regiao1.funcionarios = new System.Collections.Generic.List<Funcionario>();
			for (int j = 0; j < 5; j++)
				regiao1.ContrataFuncionario(true, 0);
			// Equipment quantity is set to match the five staff.
			regiao1.invEquipamento.Quantidade = 5;

			// Working capital is the starting balance minus stock and equipment cost. With
			// equipment costing 5000, that is 40000 - 100 - 5000 = 34900.
			ec.DataEmpresa.CapitalDeGiro = p.SaldoInicial - ec.DataEmpresa.EstoqueAtual - regiao1.invEquipamento.CustoTotal;

			// Starting on the management screen skips the fade that switches to its music; the
			// summary's OK still goes through it.
			if (TelaInicial == EnumTelas.GerenciaEmpresa)
				GameController.GetInstance().GetAudioController().GetComponentInChildren<AudioBackground>().AlterarAudio(true);
		}

		SetTela(TelaInicial);
	}

	private void Update()
	{
		// The blocker stays on while the current screen is still animating in or out.
		if (_mudandoTela)
		{
			if (TelaAtual.IsInitializing || TelaAtual.IsDisabling)
				return;

			// Habilita a nova tela quando a de troca terminar
			else
			{
				_mudandoTela = false;
				TelaBloqueioTransicao.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Inicia o processo de troca de tela
	/// </summary>
	/// <param name="novaTela"></param>
	public void SetTela(EnumTelas novaTela)
	{
		_mudandoTela = true;
		TelaAtualTipo = novaTela;
		TelaBloqueioTransicao.SetActive(true);

		// Only an active, enabled screen is disabled. On the first call, TelaAtual is null and
		// this step is skipped.
		if (TelaAtual != null && TelaAtual.isActiveAndEnabled)
			DisableScreen();

		// A culling mask of 0 hides the scene for every screen except GerenciaEmpresa, which turns
		// the Default layer back on below.
		CameraCenario.cullingMask = 0;
		// A value with no case leaves TelaAtual as the previous screen, which EnableScreen then
		// initializes again.
		switch (TelaAtualTipo)
		{
			case EnumTelas.Login:
				TelaAtual = GetTelaLogin();
				break;
			case EnumTelas.DetalhesEmpresa:
				TelaAtual = GetTelaDetalheEmpresa();
				break;
			case EnumTelas.SelecaoPerfil:
				TelaAtual = GetTelaPerfil();
				break;
			case EnumTelas.ExplicaMissao:
				TelaAtual = GetTelaMissao();
				break;
			case EnumTelas.EscolheLocal:
				TelaAtual = GetTelaMapa();
				break;
			case EnumTelas.DistribuiValores:
				TelaAtual = GetTelaValores();
				break;
			case EnumTelas.GerenciaEmpresa:
				TelaAtual = GetTelaGerenciamento();
				CameraCenario.cullingMask = 1 << LayerMask.NameToLayer("Default");
				break;
			case EnumTelas.Resumo:
				TelaAtual = GetTelaResumo();
				break;
		}

		// The new screen starts right after the old one is told to disable, so both can animate at
		// once while the blocker covers the overlap.
		EnableScreen();
	}

	/// <summary>
	/// Inicia a habilitação de uma tela
	/// </summary>
	public void EnableScreen()
	{
		TelaAtual.Init();
		_ac.Play(_ac.asWindowSlide);
	}

	/// <summary>
	/// Inicia o processo de desabilitação da tela atual
	/// </summary>
	public void DisableScreen()
	{
		TelaAtual.Disable();
	}

	public TelaResumo GetTelaResumo()
	{
		// Each getter searches the children once and caches the result. If nothing is found, the
		// field stays null and the search repeats on the next call.
		if (_telaResumo == null)
			_telaResumo = GetComponentInChildren<TelaResumo>();

		return _telaResumo;
	}

	public TelaDetalhesEmpresa GetTelaDetalheEmpresa()
	{
		if (_telaDetalhesEmpresa == null)
			_telaDetalhesEmpresa = GetComponentInChildren<TelaDetalhesEmpresa>();

		return _telaDetalhesEmpresa;
	}

	public TelaLogin GetTelaLogin()
	{
		if (_telaLogin == null)
			_telaLogin = GetComponentInChildren<TelaLogin>();

		return _telaLogin;
	}

	public GerenciaEmpresa GetTelaGerenciamento()
	{
		if (_telaGerenciamento == null)
			_telaGerenciamento = GetComponentInChildren<GerenciaEmpresa>();

		return _telaGerenciamento;
	}

	public ConfiguraEstadoInicial GetTelaValores()
	{
		if (_telaValores == null)
			_telaValores = GetComponentInChildren<ConfiguraEstadoInicial>();

		return _telaValores;
	}

	public ConfiguraMatriz GetTelaMapa()
	{
		if (_telaMapa == null)
			_telaMapa = GetComponentInChildren<ConfiguraMatriz>();

		return _telaMapa;
	}

	public ExplicaMissao GetTelaMissao()
	{
		if (_telaMissao == null)
			_telaMissao = GetComponentInChildren<ExplicaMissao>();

		return _telaMissao;
	}

	public ConfiguraPerfil GetTelaPerfil()
	{
		if (_telaPerfil == null)
			_telaPerfil = GetComponentInChildren<ConfiguraPerfil>();

		return _telaPerfil;
	}
}
