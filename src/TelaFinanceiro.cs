/*
 * Runs a finance panel with three tabs (rates, investment, loan) whose input fields and sliders
 * set four amounts for withdrawing or depositing an investment and for taking or repaying a loan.
 * Awake caches controllers from the GameController singleton, and Start wires the field and slider
 * events and hides the panel. AbrirPainel refreshes every value through AtualizaDados and runs
 * AnimarPainel to scale and fade the panel in; Update closes it once the management screen leaves
 * Financeiro. OnValueChange and OnEndEdit keep each field, its slider and its amount in step, and
 * ButtonAcao checks an amount against company data before passing it to GerenciaEmpresa.NovaAcao
 * for confirmation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;
using NorvaTia;

public class TelaFinanceiro : MonoBehaviour
{

	/// <summary>
	/// Holds every UI reference used here; it receives this component through Init in Start.
	/// </summary>
	public HolderFinanceiro financeiroUI;

	#region parametros

	/// <summary>
	/// Zero-based year index for the history grid, kept in [0, AnoLimite - 1]; year n shows months
	/// n*12 to n*12+11 and is labelled n+1.
	/// </summary>
	private int _anoExibido;

	/// <summary>
	/// True while AnimarPainel runs; AbrirPainel and ButtonFechar return early on it, so a toggle
	/// cannot start in the middle of another animation.
	/// </summary>
	private bool _animando;

	/// <summary>
	/// Flipped at the start of AnimarPainel, so during an animation it already holds the target
	/// state.
	/// </summary>
	private bool _painelAberto;

	/// <summary>
	/// The four amounts are set by OnValueChange from typed text or slider moves, reset to 0 by
	/// AtualizaDados, and validated by ButtonAcao.
	/// </summary>
	public float SacarEmprestimo { get; private set; }

	public float PagarEmprestimo { get; private set; }

	public float SacarAplicacao { get; private set; }

	public float DepositarAplicacao { get; private set; }

	#endregion

	private GameController _gc;

	private GerenciaEmpresa _ge;

	private EmpresaController _ec;

	private PopUpController _popUp;

	private void Awake( )
	{

		// Cached in Awake because Start already needs _ec for the rates tab through
		// ButtonMudaTela(0).
		_gc = GameController.GetInstance( );
		// Supplies the current management screen, the animation settings and NovaAcao, which
		// receives confirmed actions.
		_ge = GameController.GetInstance( ).GetTelaController( ).GetTelaGerenciamento( );
		_ec = GameController.GetInstance( ).GetEmpresaController( );
		_popUp = GameController.GetInstance( ).GetPopUpController( );

	}

	private void Start( )
	{

		financeiroUI.Init( this );
		// Seta as botoes das telas para acesso a taxas
		ButtonMudaTela( 0 );

		// The panel starts in movement view, with the history and its year selector hidden.
		ButtonMudaExibicao( false );
		// The panel starts hidden; AnimarPainel turns it back on when opening.
		financeiroUI.Grupo.gameObject.SetActive( false );



		// Each field calls OnValueChange on every keystroke and OnEndEdit on commit, and its
		// slider uses an "SL_" key so OnValueChange can tell a slider move from typing. These are
		// runtime listeners, separate from the Inspector ones that LimpaInputField toggles.
		financeiroUI.aplicacaoUI.ifSacar.onValueChange.AddListener( ( a ) => OnValueChange( "SacarAplicacao" ) );
		financeiroUI.aplicacaoUI.ifSacar.onEndEdit.AddListener( ( a ) => OnEndEdit( "SacarAplicacao" ) );
		financeiroUI.aplicacaoUI.slSacar.onValueChanged.AddListener( ( a ) => OnValueChange( "SL_SacarAplicacao" ) );
		financeiroUI.aplicacaoUI.ifDepositar.onValueChange.AddListener( ( a ) => OnValueChange( "DepositarAplicacao" ) );
		financeiroUI.aplicacaoUI.ifDepositar.onEndEdit.AddListener( ( a ) => OnEndEdit( "DepositarAplicacao" ) );
		financeiroUI.aplicacaoUI.slDepositar.onValueChanged.AddListener( ( a ) => OnValueChange( "SL_DepositarAplicacao" ) );

		financeiroUI.emprestimoUI.ifSacar.onValueChange.AddListener( ( a ) => OnValueChange( "SacarEmprestimo" ) );
		financeiroUI.emprestimoUI.ifSacar.onEndEdit.AddListener( ( a ) => OnEndEdit( "SacarEmprestimo" ) );
		financeiroUI.emprestimoUI.slSacar.onValueChanged.AddListener( ( a ) => OnValueChange( "SL_SacarEmprestimo" ) );
		financeiroUI.emprestimoUI.ifPagar.onValueChange.AddListener( ( a ) => OnValueChange( "PagarEmprestimo" ) );
		financeiroUI.emprestimoUI.ifPagar.onEndEdit.AddListener( ( a ) => OnEndEdit( "PagarEmprestimo" ) );
		financeiroUI.emprestimoUI.slPagar.onValueChanged.AddListener( ( a ) => OnValueChange( "SL_PagarEmprestimo" ) );

	}

	// Update is called once per frame
	private void Update( )
	{
		// Closes the panel when another management screen was chosen. If an animation is still
		// running, ButtonFechar returns early, and this check runs again on the next frame.
		if ( _painelAberto && ( _ge.TelaGerenciamento != GerenciaEmpresa.OpcaoTelaGerenciamento.Financeiro ) )
		{
			ButtonFechar( );
		}
	}

	public void AbrirPainel( )
	{
		if ( _animando ) return;
		if ( _painelAberto ) return;
		// Recarrega informações da tela
		AtualizaDados( );

		// Year arrows are enabled only where a step stays in range; for example, with AnoLimite 3
		// and year 0, minus is off and plus is on.
		financeiroUI.btAnoMenos.interactable = ( _anoExibido > 0 );
		financeiroUI.btAnoMais.interactable = ( _anoExibido < ( _ec.AnoLimite - 1 ) );

		StartCoroutine( AnimarPainel( ) );
	}

	// O "fechar" do painel quem chama é o ge 		no caso coloquei no update pra chamar

	public void ButtonFechar( )
	{
		if ( _animando ) return;
		if ( !_painelAberto ) return;
		// Clearing the management screen only if it still shows Financeiro lets Update call this
		// after the screen has already changed without overwriting the new choice.
		if ( _ge.TelaGerenciamento == GerenciaEmpresa.OpcaoTelaGerenciamento.Financeiro )
		{
			_ge.MudaTelaGerenciamento( GerenciaEmpresa.OpcaoTelaGerenciamento.none );
		}
		StartCoroutine( AnimarPainel( ) );
	}



	/// <summary>
	/// One coroutine opens and closes: it flips _painelAberto and then animates toward the new
	/// state.
	/// </summary>
	private IEnumerator AnimarPainel( )
	{
		_animando = true;
		_painelAberto = !_painelAberto;
		// Activated even when closing so the shrink and fade stay visible; it is deactivated again
		// at the end.
		financeiroUI.Grupo.gameObject.SetActive( true );
		var aceleracao = 2f;
		if ( _painelAberto )
		{
			// Opening always starts from the minimum scale, and LeanTween grows the panel to 1
			// over DuracaoAnimacaoTelas / 2 seconds.
			financeiroUI.Grupo.transform.localScale = new Vector3( _ge.EscalaMinimaTelas,
																																			 _ge.EscalaMinimaTelas,
																																			  _ge.EscalaMinimaTelas );
			LeanTween.scale( financeiroUI.Grupo.gameObject, new Vector3( 1, 1, 1 ), _ge.DuracaoAnimacaoTelas / aceleracao ).setEase( _ge.easeOutTelas );
		}
		else
		{
			LeanTween.scale( financeiroUI.Grupo.gameObject, new Vector3( _ge.EscalaMinimaTelas,
																																			 _ge.EscalaMinimaTelas,
																																			  _ge.EscalaMinimaTelas ), _ge.DuracaoAnimacaoTelas / aceleracao ).setEase( _ge.easeInTelas );
		}

		// t grows at double speed, so the fade takes DuracaoAnimacaoTelas / 2 seconds, the same as
		// the scale tween; alpha follows t as a share of the duration.
		float t = 0;
		while ( t < _ge.DuracaoAnimacaoTelas )
		{
			t += Time.deltaTime * aceleracao;
			if ( _painelAberto )
			{
				financeiroUI.Grupo.alpha = Mathf.Lerp( 0, 1, t / _ge.DuracaoAnimacaoTelas );
			}
			else
			{
				financeiroUI.Grupo.alpha = Mathf.Lerp( 1, 0, t / _ge.DuracaoAnimacaoTelas );
			}
			yield return null;
		}
		// Snaps alpha to its exact end value after the loop. Closing also resets the scale and
		// deactivates the group, so the next opening starts from the same state.
		if ( _painelAberto )
		{
			financeiroUI.Grupo.alpha = 1;
		}
		else
		{
			financeiroUI.Grupo.alpha = 0;
			financeiroUI.Grupo.transform.localScale = new Vector3( _ge.EscalaMinimaTelas,
																																			 _ge.EscalaMinimaTelas,
																																			  _ge.EscalaMinimaTelas );
			financeiroUI.Grupo.gameObject.SetActive( false );
		}
		// Cleared only at the end, so both panel buttons stay blocked for the whole animation.
		_animando = false;
	}

	/// <summary>
	/// id 0 shows rates, 1 shows investment and 2 shows loan; the button of the shown tab is
	/// disabled. Any other id leaves the tabs as they are and only shows the movement/history
	/// switch.
	/// </summary>
	public void ButtonMudaTela( int id )
	{
		if ( id == 0 )
		{
			financeiroUI.btTaxas.interactable = false;
			financeiroUI.btAplicacao.interactable = true;
			financeiroUI.btEmprestimo.interactable = true;
			financeiroUI.goMovimentoHistorico.SetActive( false );
			financeiroUI.taxasUI.gameObject.SetActive( true );
			financeiroUI.aplicacaoUI.gameObject.SetActive( false );
			financeiroUI.emprestimoUI.gameObject.SetActive( false );
			// Only the rates tab refreshes here; the investment and loan tabs are filled by
			// AtualizaDados when the panel opens or the year changes.
			financeiroUI.taxasUI.AtualizaDados( _ec );

		}
		else
		{
			if ( id == 1 )
			{
				financeiroUI.btAplicacao.interactable = false;
				financeiroUI.btTaxas.interactable = true;
				financeiroUI.btEmprestimo.interactable = true;
				financeiroUI.aplicacaoUI.gameObject.SetActive( true );
				financeiroUI.taxasUI.gameObject.SetActive( false );
				financeiroUI.emprestimoUI.gameObject.SetActive( false );
			}
			else if ( id == 2 )
			{
				financeiroUI.btEmprestimo.interactable = false;
				financeiroUI.btAplicacao.interactable = true;
				financeiroUI.btTaxas.interactable = true;
				financeiroUI.emprestimoUI.gameObject.SetActive( true );
				financeiroUI.taxasUI.gameObject.SetActive( false );
				financeiroUI.aplicacaoUI.gameObject.SetActive( false );
			}
			financeiroUI.goMovimentoHistorico.SetActive( true );
		}
	}

	/// <summary>
	/// Switches the investment and loan tabs together, so the choice carries over when moving
	/// between them; the year selector shows only in history view.
	/// </summary>
	public void ButtonMudaExibicao( bool mostraHistorico )
	{
		financeiroUI.btMovimentacao.interactable = mostraHistorico;
		financeiroUI.btHistorico.interactable = !mostraHistorico;
		financeiroUI.emprestimoUI.goHistorico.SetActive( mostraHistorico );
		financeiroUI.emprestimoUI.goMovimentacao.SetActive( !mostraHistorico );
		financeiroUI.aplicacaoUI.goHistorico.SetActive( mostraHistorico );
		financeiroUI.aplicacaoUI.goMovimentacao.SetActive( !mostraHistorico );

		financeiroUI.goGrupoAno.SetActive( mostraHistorico );
	}

	/// <summary>
	/// Steps first and clamps afterwards; for example, with AnoLimite 2 and year 1, pressing plus
	/// gives 2, which is clamped back to 1, and the label stays "Ano 2".
	/// </summary>
	public void ButtonMudaAno( bool anoMais )
	{
		if ( anoMais )
		{
			_anoExibido++;
		}
		else
		{
			_anoExibido--;
		}
		_anoExibido = Mathf.Clamp( _anoExibido, 0, _ec.AnoLimite - 1 );

		financeiroUI.btAnoMenos.interactable = ( _anoExibido > 0 );
		financeiroUI.btAnoMais.interactable = ( _anoExibido < ( _ec.AnoLimite - 1 ) );

		financeiroUI.txtAno.text = "Ano " + ( _anoExibido + 1 );

		// A full refresh, which also clears any amounts being typed.
		AtualizaDados( );
	}

	/// <summary>
	/// Reloads every value from DataEmpresa, zeroes the four amounts, sets the slider ranges,
	/// clears the fields, then fills the history grid for _anoExibido.
	/// </summary>
	public void AtualizaDados( )
	{
		financeiroUI.taxasUI.AtualizaDados( _ec );

		//  Atribuição dos valores de forma não nula
		SacarEmprestimo = DepositarAplicacao = SacarAplicacao = PagarEmprestimo = 0;

		//  Seta o texto dos valores da aplicação

		financeiroUI.aplicacaoUI.txtAplicado.text = _ec.DataEmpresa.AplicacaoAtual.ToString( "C", GameController.NFI );
		// Shown yield is the current balance times prRendAplicacao; for example, 10000 × 0.02
		// gives 200.
		financeiroUI.aplicacaoUI.txtRendimento.text = ( _ec.DataEmpresa.AplicacaoAtual * _ec.Perfil.prRendAplicacao ).ToString( "C", GameController.NFI );

		financeiroUI.aplicacaoUI.txtSaqueMax.text = _ec.DataEmpresa.AplicacaoAtual.ToString( "C", GameController.NFI );
		// Slider ranges follow what each action allows: the whole balance to withdraw, the working
		// capital to deposit, and below, the available limit to borrow and the total debt to
		// repay.
		financeiroUI.aplicacaoUI.slSacar.maxValue = _ec.DataEmpresa.AplicacaoAtual;

		financeiroUI.aplicacaoUI.txtDepositoMax.text = _ec.DataEmpresa.CapitalDeGiro.ToString( "C", GameController.NFI );
		financeiroUI.aplicacaoUI.slDepositar.maxValue = _ec.DataEmpresa.CapitalDeGiro;

		// Cleared after maxValue is set, so the slider reset to 0 happens within the new range.
		LimpaInputField( financeiroUI.aplicacaoUI.ifSacar, financeiroUI.aplicacaoUI.slSacar );
		LimpaInputField( financeiroUI.aplicacaoUI.ifDepositar, financeiroUI.aplicacaoUI.slDepositar );

		//  Seta o texto dos valores do emprestimo
		financeiroUI.emprestimoUI.txtLimiteEmprestimo.text = _ec.DataEmpresa.LimiteEmprestimoAtual.ToString( "C", GameController.NFI );
		financeiroUI.emprestimoUI.txtLimiteEmprestimoMax.text = _ec.DataEmpresa.LimiteEmprestimo.ToString( "C", GameController.NFI );
		financeiroUI.emprestimoUI.txtSaqueSlider.text = _ec.DataEmpresa.LimiteEmprestimoAtual.ToString( "C", GameController.NFI );
		financeiroUI.emprestimoUI.txtRetirado.text = _ec.DataEmpresa.EmprestimoRetiradoTotal.ToString( "C", GameController.NFI );
		financeiroUI.emprestimoUI.txtJuros.text = _ec.DataEmpresa.JurosEmprestimoTotal.ToString( "C", GameController.NFI );
		financeiroUI.emprestimoUI.txtDividaSlider.text = _ec.DataEmpresa.DividaEmprestimoTotal.ToString( "C", GameController.NFI );

		financeiroUI.emprestimoUI.slPagar.maxValue = _ec.DataEmpresa.DividaEmprestimoTotal;
		financeiroUI.emprestimoUI.slSacar.maxValue = _ec.DataEmpresa.LimiteEmprestimoAtual;
		financeiroUI.emprestimoUI.slLimiteEmprestimo.maxValue = _ec.DataEmpresa.LimiteEmprestimo;
		// This slider is a gauge of the available limit measured against the full loan limit.
		financeiroUI.emprestimoUI.slLimiteEmprestimo.value = _ec.DataEmpresa.LimiteEmprestimoAtual;

		LimpaInputField( financeiroUI.emprestimoUI.ifPagar, financeiroUI.emprestimoUI.slPagar );
		LimpaInputField( financeiroUI.emprestimoUI.ifSacar, financeiroUI.emprestimoUI.slSacar );

		// cont starts at -1 and is incremented before each write, so each month fills five
		// consecutive cells (cell = month offset × 5 + column) and a year fills 60. For example,
		// year 1 reads months 12 to 23, and cell 0 holds month 12's opening value.
		// txtCamposHistorico needs 60 entries, and RegistroMensal needs at least (_anoExibido + 1)
		// × 12.
		var cont = -1;

		for ( var i = _anoExibido * 12; i < 12 + ( _anoExibido * 12 ); i++ )
		{
			cont++;

			// Column 0 is the opening balance of the investment and the opening debt of the loan.
			financeiroUI.aplicacaoUI.txtCamposHistorico[cont].text = _ec.Historico.RegistroMensal[i].RegAplicacao.AplicacaoInicial.ToString( "C", GameController.NFI );
			financeiroUI.emprestimoUI.txtCamposHistorico[cont].text = _ec.Historico.RegistroMensal[i].RegEmprestimo.DividaInicial.ToString( "C", GameController.NFI );

			cont++;

			// Column 1 is the month's yield and the month's loan interest.
			financeiroUI.aplicacaoUI.txtCamposHistorico[cont].text = _ec.Historico.RegistroMensal[i].RegAplicacao.AplicacaoRendida.ToString( "C", GameController.NFI );
			financeiroUI.emprestimoUI.txtCamposHistorico[cont].text = _ec.Historico.RegistroMensal[i].RegEmprestimo.JurosMes.ToString( "C", GameController.NFI );

			cont++;

			// Column 2 is the amount invested and the amount borrowed in the month.
			financeiroUI.aplicacaoUI.txtCamposHistorico[cont].text = _ec.Historico.RegistroMensal[i].RegAplicacao.AplicacaoInvestida.ToString( "C", GameController.NFI );
			financeiroUI.emprestimoUI.txtCamposHistorico[cont].text = _ec.Historico.RegistroMensal[i].RegEmprestimo.RetiradoMes.ToString( "C", GameController.NFI );

			cont++;

			// Column 3 is the amount withdrawn from the investment and the amount repaid on the
			// loan.
			financeiroUI.aplicacaoUI.txtCamposHistorico[cont].text = _ec.Historico.RegistroMensal[i].RegAplicacao.AplicacaoRetirada.ToString( "C", GameController.NFI );
			financeiroUI.emprestimoUI.txtCamposHistorico[cont].text = _ec.Historico.RegistroMensal[i].RegEmprestimo.Pago.ToString( "C", GameController.NFI );

			cont++;

			// Column 4 is the closing balance and the closing debt.
			financeiroUI.aplicacaoUI.txtCamposHistorico[cont].text = _ec.Historico.RegistroMensal[i].RegAplicacao.AplicacaoFinal.ToString( "C", GameController.NFI );
			financeiroUI.emprestimoUI.txtCamposHistorico[cont].text = _ec.Historico.RegistroMensal[i].RegEmprestimo.DividaFinal.ToString( "C", GameController.NFI );

		}
	}

	/// <summary>
	/// Mutes the Inspector callback at index 0 of each event while the text and slider are reset.
	/// SetPersistentListenerState does not affect the AddListener callbacks from Start.
	/// </summary>
	private void LimpaInputField( InputField inputfield, Slider slider )
	{
		// Desabilita os listeners padões do campo
		inputfield.onValueChange.SetPersistentListenerState( 0, UnityEventCallState.Off );
		inputfield.onEndEdit.SetPersistentListenerState( 0, UnityEventCallState.Off );
		slider.onValueChanged.SetPersistentListenerState( 0, UnityEventCallState.Off );

		// Limpa o valor do campo
		inputfield.text = string.Empty;
		inputfield.textComponent.text = string.Empty;
		// Seta o slider do campo para O
		slider.value = 0;


		// Habilita os listeners padões do campo
		inputfield.onValueChange.SetPersistentListenerState( 0, UnityEventCallState.RuntimeOnly );
		inputfield.onEndEdit.SetPersistentListenerState( 0, UnityEventCallState.RuntimeOnly );
		slider.onValueChanged.SetPersistentListenerState( 0, UnityEventCallState.RuntimeOnly );
	}

	/// <summary>
	/// Plain keys parse the field's text after FromCurrencyString and copy the result to the amount
	/// and the slider; if parsing fails, the amount keeps its previous value. "SL_" keys take the
	/// slider value and reformat the field through OnEndEdit.
	/// </summary>
	public void OnValueChange( string campo )
	{
		float aux = SacarAplicacao;
		switch ( campo )
		{
			case "SacarAplicacao":
				if ( float.TryParse( financeiroUI.aplicacaoUI.ifSacar.text.FromCurrencyString( ), out aux ) )
				{
					SacarAplicacao = aux;
					// Slider.value is clamped to maxValue, so typing more than the maximum sends
					// the slider to its end while the amount keeps the typed value; ButtonAcao
					// rejects the excess later.
					financeiroUI.aplicacaoUI.slSacar.value = SacarAplicacao;
				}
				break;

			case "SL_SacarAplicacao":
				// When the paired field is selected, this slider event came from the typing above,
				// so it is ignored to avoid rewriting the text mid-typing.
				if ( _gc.eventSystem.currentSelectedGameObject
						 && _gc.eventSystem.currentSelectedGameObject.gameObject == financeiroUI.aplicacaoUI.ifSacar.gameObject )
				{
					break;
				}
				SacarAplicacao = financeiroUI.aplicacaoUI.slSacar.value;
				OnEndEdit( "SacarAplicacao" );
				break;

			case "DepositarAplicacao":
				aux = DepositarAplicacao;
				if ( float.TryParse( financeiroUI.aplicacaoUI.ifDepositar.text.FromCurrencyString( ), out aux ) )
				{
					DepositarAplicacao = aux;
					financeiroUI.aplicacaoUI.slDepositar.value = DepositarAplicacao;
				}
				break;

			case "SL_DepositarAplicacao":
				if ( _gc.eventSystem.currentSelectedGameObject
						 && _gc.eventSystem.currentSelectedGameObject.gameObject == financeiroUI.aplicacaoUI.ifDepositar.gameObject )
				{
					break;
				}
				DepositarAplicacao = financeiroUI.aplicacaoUI.slDepositar.value;
				OnEndEdit( "DepositarAplicacao" );
				break;


			case "SacarEmprestimo":
				aux = SacarEmprestimo;
				if ( float.TryParse( financeiroUI.emprestimoUI.ifSacar.text.FromCurrencyString( ), out aux ) )
				{
					SacarEmprestimo = aux;
					financeiroUI.emprestimoUI.slSacar.value = SacarEmprestimo;
				}

				break;

			case "SL_SacarEmprestimo":
				if ( _gc.eventSystem.currentSelectedGameObject
						 && _gc.eventSystem.currentSelectedGameObject.gameObject == financeiroUI.emprestimoUI.ifSacar.gameObject )
				{
					break;
				}
				SacarEmprestimo = financeiroUI.emprestimoUI.slSacar.value;
				OnEndEdit( "SacarEmprestimo" );
				break;

			case "PagarEmprestimo":
				aux = PagarEmprestimo;
				if ( float.TryParse( financeiroUI.emprestimoUI.ifPagar.text.FromCurrencyString( ), out aux ) )
				{
					PagarEmprestimo = aux;
					financeiroUI.emprestimoUI.slPagar.value = PagarEmprestimo;
				}
				break;

			case "SL_PagarEmprestimo":
				if ( _gc.eventSystem.currentSelectedGameObject
						 && _gc.eventSystem.currentSelectedGameObject.gameObject == financeiroUI.emprestimoUI.ifPagar.gameObject )
				{
					break;
				}
				PagarEmprestimo = financeiroUI.emprestimoUI.slPagar.value;
				OnEndEdit( "PagarEmprestimo" );
				break;

			// Unknown keys are only logged.
			default:
				Debug.Log( "Você escreveu '" + campo + "' e o campo não foi implementado" );
				break;
		}

	}

	/// <summary>
	/// FUNÇÂO ONENDEDIT
	/// </summary>

	public void OnEndEdit( string campo )
	{
		// Stays null for an unknown key, and then nothing is rewritten.
		InputField campoAEditar = null;
		float valorAEditar = 0;
		switch ( campo )
		{
			case "SacarAplicacao":
				campoAEditar = financeiroUI.aplicacaoUI.ifSacar;
				valorAEditar = SacarAplicacao;
				break;

			case "DepositarAplicacao":
				campoAEditar = financeiroUI.aplicacaoUI.ifDepositar;
				valorAEditar = DepositarAplicacao;
				break;

			case "SacarEmprestimo":
				campoAEditar = financeiroUI.emprestimoUI.ifSacar;
				valorAEditar = SacarEmprestimo;
				break;

			case "PagarEmprestimo":
				campoAEditar = financeiroUI.emprestimoUI.ifPagar;
				valorAEditar = PagarEmprestimo;
				break;

			default:
				Debug.Log( "Você escreveu '" + campo + "' e o campo não foi implementado" );
				break;
		}

		if ( campoAEditar != null )
		{
			// The onValueChange listeners are removed while the amount is written as currency text
			// with GameController.NFI, so the formatted string does not re-enter OnValueChange;
			// one listener for the same key is then added back. For example, typing "1500" and
			// committing leaves 1500 in the amount and its currency form in the field.
			campoAEditar.onValueChange.RemoveAllListeners( );
			campoAEditar.text = valorAEditar.ToString( "C", GameController.NFI );
			campoAEditar.onValueChange.AddListener( ( a ) => OnValueChange( campo ) );
		}
	}

	/// <summary>
	/// One value for each ButtonAcao case.
	/// </summary>
	public enum AcaoFinanceiro
	{
		sacarAplicacao, depositarAplicacao, sacarEmprestimo, pagarEmprestimo
	}

	/// <summary>
	/// Each case tests its conditions in order, and the first one that fails shows a popup. An
	/// amount that passes every test is queued through NovaAcao with a Sim/Não confirmation; no
	/// money moves here.
	/// </summary>
	public void ButtonAcao( AcaoFinanceiro acao )
	{
		switch ( acao )
		{
			case AcaoFinanceiro.sacarAplicacao:
				// A withdrawal is limited to the whole current investment balance.
				if ( SacarAplicacao > _ec.DataEmpresa.AplicacaoAtual )
				{
					_popUp.Show( "Você está tentando retirar uma quantia maior que o disponível", string.Empty );
				}
				else if ( SacarAplicacao < 0 )
				{
					_popUp.Show( "Entre apenas com valores positivos", string.Empty );
				}
				else
				{
					// The message tells the player how many days, DiasParaRecebimentoAplicacao,
					// pass before the withdrawn money arrives.
					_ge.NovaAcao( true,
												 GerenciaEmpresa.Acoes.SacarAplicacao,
												 "Você está prestes a sacar " + SacarAplicacao.ToString( "C", GameController.NFI ) +
												 " da aplicação. O valor será recebido em " + EmpresaController.ConstantesGame.DiasParaRecebimentoAplicacao +
												 " dias. Deseja confirmar a ação?",
												 "Sim",
												 "Não"
												);
				}
				break;

			case AcaoFinanceiro.depositarAplicacao:
				if ( DepositarAplicacao > _ec.DataEmpresa.CapitalDeGiro )
				{
					_popUp.Show( "Você está tentando depositar uma quantia maior do que seu capital de giro",
												 string.Empty );
				}
				else if ( DepositarAplicacao < 0 )
				{
					_popUp.Show( "Entre apenas com valores positivos", string.Empty );
				}
				else
				{
					_ge.NovaAcao( true,
												 GerenciaEmpresa.Acoes.DepositarAplicacao,
												 "Você está prestes a depositar " + DepositarAplicacao.ToString( "C", GameController.NFI ) +
												 " na aplicação. Deseja confirmar a ação?",
												 "Sim",
												 "Não"
												);
				}
				break;

			case AcaoFinanceiro.sacarEmprestimo:
				// Loan withdrawals under 1000 are refused first; for example, 800 shows the
				// minimum-amount popup before the limit is checked.
				if ( SacarEmprestimo < 1000 )
				{
					_popUp.Show( "Você não pode retirar uma quantia inferior à $1000", string.Empty );
				}
				else if ( SacarEmprestimo > _ec.DataEmpresa.LimiteEmprestimoAtual )
				{
					_popUp.Show( "Você está tentando retirar uma quantia maior que o disponível", string.Empty );
				}
				else if ( SacarEmprestimo < 0 )
				{
					_popUp.Show( "Entre apenas com valores positivos", string.Empty );
				}
				else
				{
					_ge.NovaAcao( true,
												 GerenciaEmpresa.Acoes.SacarEmprestimo,
												 "Você está prestes a retirar " + SacarEmprestimo.ToString( "C", GameController.NFI ) +
												 " de empréstimo. O valor será transferido automaticamente, deseja confirmar a ação?",
												 "Sim",
												 "Não"
												);
				}
				break;

			case AcaoFinanceiro.pagarEmprestimo:
				// A debt below 1 counts as no debt and is checked before the payment amount.
				if ( _ec.DataEmpresa.DividaEmprestimoTotal < 1 )
				{
					_popUp.Show( "Você não tem divida com o banco", string.Empty );
				}
				else if ( PagarEmprestimo > _ec.DataEmpresa.DividaEmprestimoTotal )
				{
					_popUp.Show( "Você está tentando pagar uma quantia maior que sua dívda", string.Empty );
				}
				else if ( PagarEmprestimo < 0 )
				{
					_popUp.Show( "Entre apenas com valores positivos", string.Empty );
				}
				else if ( _ge.ReceitaContinuariaValida( PagarEmprestimo ) )
				{
					_ge.NovaAcao( true,
												 GerenciaEmpresa.Acoes.PagarEmprestimo,
												 "Você está prestes a pagar " + PagarEmprestimo.ToString( "C", GameController.NFI ) +
												 " referente ao empréstimo retirado. Deseja confirmar a ação?",
												 "Sim",
												 "Não"
												);
				}
				break;
		}
	}
}
