/*
 * Drives a three-panel setup screen that fills the company profile's financial figures. Panel 0
 * holds balances, credit limits and rates, panel 1 cost and tax percentages, and panel 2 the split
 * of receipts across cash, 30, 60, 90 and 120 days. UI events call AlteraCampo with a field key,
 * which parses text or slider values into the shared _perfil object and keeps slider and text in
 * step; on panel 2 it also rebalances the split through AjustaRecebimentosNovo, and OnEndEdit
 * rewrites the text in display format. ButtonOK validates the current panel with ValidaCampos
 * before the Disabling coroutine slides it out and Initialize slides in the next one. Init must
 * run first, since it builds the arrays and fetches _perfil, and IsInitializing and IsDisabling
 * block input while a transition runs.
 */
using System.Collections;
using System.Collections.Generic;
using NorvaTia;
using UnityEngine;
using UnityEngine.UI;
using System;

public class ConfiguraPerfil : TelaBase
{

    /// <summary>
    /// Panels indexed by _telaAtual; the flow uses indices 0 to 2, so at least three panels are
    /// needed to reach the end.
    /// </summary>
    public CanvasGroup[] Grupos;                            //Grupos das telas coringas
    /// <summary>
    /// Rewritten to 2 when the last panel is confirmed, so the next Init reopens on the receipts
    /// panel.
    /// </summary>
    public int              TelaInicial;                    //S- : Qual é a tela que começa ativa
    /// <summary>
    /// World positions of each panel, copied once on the first Init and not refreshed afterwards.
    /// </summary>
    private Vector3[]       _groupPositions;
    /// <summary>
    /// Whole-number percentages for cash, 30, 60, 90 and 120 days in that order; _slParcela and
    /// _ifParcela hold the matching slider and input field at the same indices.
    /// </summary>
    private int[]           _parcelamento;
    private Slider[]        _slParcela;
    private InputField[]    _ifParcela;
    public InputField       IF_SaldoInicial,                //S- : Controles de cada tela do preenchimento dos valores
                            IF_LimiteEmprestimo,            // inicial
                            IF_JurosEmprestimo,
                            IF_ChequeEspecial,
                            IF_JurosCheque,
                            IF_AplicacaoInicial,
                            IF_RendimentoAplicacao,
                            IF_CMV,
                            IF_Imposto,
                            IF_RecebimentoVista,
                            IF_Recebimento30,
                            IF_Recebimento60,
                            IF_Recebimento90,
                            IF_Recebimento120;
    public Slider           SL_SaldoInicial,
                            SL_LimiteEmprestimo,
                            SL_ChequeEspecial,
                            SL_AplicacaoInicial,
                            SL_RecebimentoVista,
                            SL_Recebimento30,
                            SL_Recebimento60,
                            SL_Recebimento90,
                            SL_Recebimento120;
    /// <summary>
    /// RT_RecebimentoTotal supplies the full bar width and height; the other five are bar segments
    /// sized and placed by AjustaRecebimentosNovo in proportion to each share.
    /// </summary>
    public RectTransform    RT_RecebimentoTotal,            //? Esses aqui são referências auxiliares para calcular os tamanhos do parcelamento ao
                            RT_RecebimentoVista,            // se preencher os campos
                            RT_Recebimento30,
                            RT_Recebimento60,
                            RT_Recebimento90,
                            RT_Recebimento120;
    private DataPerfil      _perfil;
    private PopUpController _popUp;                         //? : Campos primariamente utilizados para identificação de erros de campo
    /// <summary>
    /// Base field key of the last edit, with any _SL, Soma_ or Red_ part dropped; OnEndEdit and
    /// AjustaRecebimentosNovo branch on it.
    /// </summary>
    private string          _campoAtual;
    /// <summary>
    /// Set true each time a panel is entered, so ButtonOK only advances after ValidaCampos has
    /// cleared it.
    /// </summary>
    private bool            _camposInvalidos;
    /// <summary>
    /// Length of the slide tween; the alpha fade counts frame time twice and so ends in half of it.
    /// </summary>
    public  float           FadeAlphaDuration = 1f;
    /// <summary>
    /// Direction of the last transition: true makes the entering panel start on the right, false on
    /// the left.
    /// </summary>
    private bool            _avancar = true;
    /// <summary>
    /// Values -1 and 3 only occur briefly inside Disabling, where they send the flow to another
    /// screen.
    /// </summary>
    private int             _telaAtual = -1;                //? : Tela ativa, identifica também posição na sequencia da inicialização do jogo
    /// <summary>
    /// Returns every slider and input field to empty or zero with their first listener switched
    /// off, so no profile value is parsed or recalculated from the blanking.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
	    //reinicia o slider, null quando salva os dados no final de cada tela
        ClearField(SL_SaldoInicial);
        ClearField(SL_LimiteEmprestimo);
        ClearField(SL_ChequeEspecial);
        ClearField(SL_AplicacaoInicial);
        ClearField(SL_RecebimentoVista);
        ClearField(SL_Recebimento30);
        ClearField(SL_Recebimento60);
        ClearField(SL_Recebimento90);
        ClearField(SL_Recebimento120);
        //// Reinicia todos os pontos de entrada de preenchimento das telas do configura perfil
        ClearField(IF_SaldoInicial);
        ClearField(IF_RendimentoAplicacao);
        ClearField(IF_AplicacaoInicial);
        ClearField(IF_ChequeEspecial);
        ClearField(IF_CMV);
        ClearField(IF_Imposto);
        ClearField(IF_JurosCheque);
        ClearField(IF_JurosEmprestimo);
        ClearField(IF_LimiteEmprestimo);
        ClearField(IF_Recebimento120);
        ClearField(IF_Recebimento90);
        ClearField(IF_Recebimento60);
        ClearField(IF_Recebimento30);
        ClearField(IF_RecebimentoVista);
    }
    // funções de limpeza de campo
	private void ClearField(InputField inputField)
    {
	    // Listener 0 is switched off so that blanking the text doesn't run it; afterwards it is
	    // left in RuntimeOnly state, whatever state it had before.
	    inputField.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
	    inputField.text = string.Empty;
	    inputField.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
    }

	/// <summary>
	/// Same pattern as the input field version, applied to the slider's onValueChanged.
	/// </summary>
	private void ClearField(Slider sl)
    {
	    sl.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
	    // Slider.value is clamped to the slider's range, so a slider whose minValue is above 0
	    // ends at minValue rather than 0.
	    sl.value = 0;
	    sl.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
    }
    //------------------
    public override void Init()
    {
        // The base class runs first, then the panel index, arrays and profile reference are
        // prepared before the entry coroutine starts.
        base.Init();
        // Starts from TelaInicial, which is 2 after a completed run.
        _telaAtual = TelaInicial;
        // A fresh array, so the integer split starts at zero even when _perfil already holds
        // receipt values.
        _parcelamento = new int[5];
        _slParcela = new Slider[] {
            SL_RecebimentoVista,        // Pontos de conexão de cada campo envolvido
            SL_Recebimento30,           // na calibração de uma meta financeira
            SL_Recebimento60,           // Sliders
            SL_Recebimento90,
            SL_Recebimento120
        };
        _ifParcela = new InputField[] {
            IF_RecebimentoVista,        // Pontos de conexão de cada campo envolvido
            IF_Recebimento30,           // na calibração de uma meta financeira
            IF_Recebimento60,           // Input fields (In app)
            IF_Recebimento90,
            IF_Recebimento120
        };
        // Panels 0 and 1 always enter from the right; panel 2 keeps the last direction, which is
        // false after completion, so it then enters from the left.
        if (_telaAtual < 2)
        {
            _avancar = true;
        }
        if (_groupPositions == null)
        {
            _groupPositions = new Vector3[Grupos.Length];
            for (int i = 0; i < Grupos.Length; i++)
            {
                Vector3 pos = Grupos[i].transform.position;
                _groupPositions[i] = new Vector3(pos.x, pos.y, pos.z);
            }
        }
		// If either lookup throws, the exception is only logged and Init carries on with whatever
		// _popUp and _perfil held before.
		try {
			_popUp = _gc.GetPopUpController();
			_perfil = _gc.GetEmpresaController().Perfil;
		} catch (Exception e) {
			Debug.Log(e);
		}
        // Clears transition flags left by a previous run before the entry coroutine starts.
        IsDisabling = false;
        _wasInitialized = false;
        StartCoroutine(Initialize());
    }
	/// <summary>
	/// Activates the current panel, places it off to one side, tweens it to local x 0 and fades it
	/// in; IsInitializing blocks input only until the fade ends.
	/// </summary>
	private IEnumerator Initialize()
	{
		float t = 0;
		IsInitializing = true;
		_camposInvalidos = true;
		Grupos [_telaAtual].gameObject.SetActive (true);

		// On the receipts panel, an empty split collapses all five bar segments to zero width,
		// giving each the height of the cash segment.
		if (_telaAtual == 2) {
			// Esses são apenas efeitos na hora da montagem
			float check = _perfil.Recebimento.f120Dias + _perfil.Recebimento.f30Dias + _perfil.Recebimento.f60Dias + _perfil.Recebimento.f90Dias + _perfil.Recebimento.fVista;
			if (check <= 0)
			{
				Vector2 size = RT_RecebimentoVista.sizeDelta;
				size.x = 0;
				RT_RecebimentoVista.sizeDelta = size;
				RT_Recebimento30.sizeDelta = size;
				RT_Recebimento60.sizeDelta = size;
				RT_Recebimento90.sizeDelta = size;
				RT_Recebimento120.sizeDelta = size;
			}
		}
        // The start offset is half of 960 plus the panel width: for an 800-wide panel it is (960 +
        // 800) * 0.5 = 880 to the right, or -880 when going back.
        Vector3 offset = Vector3.right * (960f + Grupos[_telaAtual].GetComponent<RectTransform>().rect.width) * 0.5f;
        if (!_avancar)
        {
            offset *= -1;
        }
        Grupos[_telaAtual].transform.localPosition = offset;
        LeanTween.moveLocalX(Grupos[_telaAtual].gameObject, 0f, FadeAlphaDuration).setEase(_gc.GetTelaController().TweenOutTelaPerfil);
        // Até aqui com o objeto fora da tela, ele sendo Tweenado para sua posição correta
        while (t < FadeAlphaDuration)
		{
			// Doubling deltaTime makes alpha reach 1 in half of FadeAlphaDuration, e.g. 0.5 s of a
			// 1 s slide; Mathf.Lerp clamps the ratio, so an overshooting t still gives exactly 1.
			t += Time.deltaTime * 2f;
			Grupos[_telaAtual].alpha = Mathf.Lerp(0f, 1f, t / FadeAlphaDuration);
			yield return null;
		}
		// Input is accepted again from here, while the slide tween may still be running.
		IsInitializing = false;

        // Debug mode fills and confirms the panel by itself. AlteraCampo only acts on keys of the
        // current panel, so each pass applies just the relevant keys, while the rest are logged on
        // panels 0 and 1 or ignored on panel 2. ButtonOK then advances if validation passes, and
        // the next Initialize repeats this, walking through every panel.
        if (GameController.IsDebug)
        {
	        SL_SaldoInicial.value = SL_SaldoInicial.minValue * 8f;
	        SL_LimiteEmprestimo.value = SL_LimiteEmprestimo.minValue * 2f;
	        SL_ChequeEspecial.value = SL_ChequeEspecial.minValue * 2f;
	        SL_AplicacaoInicial.value = SL_AplicacaoInicial.minValue * 2f;
	        AlteraCampo("Soma_JurosEmprestimo");
	        AlteraCampo("Soma_RendimentoAplicacao");
	        AlteraCampo("Soma_JurosCheque");
	        AlteraCampo("Soma_Imposto");
	        AlteraCampo("Soma_CMV");
	        SL_RecebimentoVista.value = 100f;
	        AlteraCampo("RecebimentoVista_SL");
	        ButtonOK();
        }
	}
	/// <summary>
	/// Moves _telaAtual one step and decides where the flow goes, while sliding and fading out the
	/// panel that was showing, saved in tela before the index changes.
	/// </summary>
	private IEnumerator Disabling(bool avancar)
	{
		float t = 0f;
		int tela = _telaAtual;
		_avancar = avancar;
		IsDisabling = true;
		if (avancar)
		{
			_telaAtual++;
		}
		else
		{
			_telaAtual--;
		}
		// Past the last panel, the profile is committed with SetPerfil and the screen switches to
		// EscolheLocal. The index is pulled back to 2 with a backward direction, so a later Init
		// reopens that panel entering from the left.
		if (_telaAtual == 3)
		{
            //  Chegando aqui se a montagem foi finalizada, direcionando o fluxo do usuario para a tela de escolher local
            GameController.GetInstance().GetEmpresaController().SetPerfil();
            GameController.GetInstance().GetTelaController().SetTela(EnumTelas.EscolheLocal);
            _telaAtual--;
            _avancar = false;
            TelaInicial = _telaAtual;
		} else if (_telaAtual == -1)
        {
            // Também direcionando ou fluxo para a tela de detalhes da empresa se calibração foi cancelada
            GameController.GetInstance().GetTelaController().SetTela(EnumTelas.DetalhesEmpresa);
        }
		else
		{
			// The next panel's entry runs concurrently with this exit, so IsInitializing and
			// IsDisabling can both be true for a while.
			StartCoroutine(Initialize());
		}
        // Mais efeitos Tween, o tween dos painéis de calibração
        float destino = (960f + Grupos[tela].GetComponent<RectTransform>().rect.width) * 0.5f;
        // The leaving panel goes to the side opposite the entering one, at the same distance as
        // the entry offset: left when advancing, right when going back.
        if (avancar)
        {
            destino *= -1;
        }
        LeanTween.moveLocalX(Grupos[tela].gameObject, destino, FadeAlphaDuration).setEase(_gc.GetTelaController().TweenInTelaPerfil);
        while (t < FadeAlphaDuration)
        {
	        t += Time.deltaTime * 2f;
	        Grupos[tela].alpha = Mathf.Lerp(1f, 0f, t / FadeAlphaDuration);
	        yield return null;
        }
        // Deactivated only after the fade, so a panel stays visible during its exit even when the
        // flow has moved to another screen.
        Grupos[tela].gameObject.SetActive(false);
        IsDisabling = false;
    }
	/// <summary>
	/// Ignored during any transition; advances only when ValidaCampos leaves _camposInvalidos
	/// false.
	/// </summary>
	public void ButtonOK()
    {
        // Função do botão OK
	    if (IsDisabling || IsInitializing)
        {
	        return;
        }
        ValidaCampos();
        if (!_camposInvalidos)
        {
            StartCoroutine(Disabling(true));
        }
    }
	/// <summary>
	/// Goes back without validation; from panel 0 this leads to the DetalhesEmpresa screen.
	/// </summary>
	public void ButtonVoltar()
    {
        // Função do botão voltar
        if (IsDisabling || IsInitializing)
        {
	        return;
        }
        StartCoroutine(Disabling(false));
    }
    //Função de validação dos campos
    private void ValidaCampos()
    {
        // Returning here leaves _camposInvalidos as it was, which after Initialize is true.
        if (IsDisabling || IsInitializing)
        {
            return;
        }
        // Checks run in a fixed order and each needs the previous ones to have passed, so only the
        // first failing rule shows a popup.
        _camposInvalidos = false;
        switch (_telaAtual)
        {
            // Panel 0 ranges, all inclusive: saldo 10000 to 1000000, aplicação 10000 to 100000,
            // rendimento 0.2 to 5, juros do cheque 5 to 15, limite 10000 to 100000, juros do
            // empréstimo 0.5 to 5.
            case 0:
                if (!_camposInvalidos)
                {
                    if (_perfil.SaldoInicial < 10000f)
                    {
                        _popUp.Show("O saldo inicial não pode ser menor que R$10.000!", string.Empty);
                        _camposInvalidos = true;
                    }
                    else if (_perfil.SaldoInicial > 1000000f)
                    {
                        _popUp.Show("O saldo inicial não pode ser maior que R$1.000.000!", string.Empty);
                        _camposInvalidos = true;
                    }
                }
                else
                {
                    return;
                }
                if (!_camposInvalidos)
                {
                    if (_perfil.AplicacaoInicial < 10000f)
                    {
                        _popUp.Show("A aplicação inicial não pode ser menor que R$10.000!", string.Empty);
                        _camposInvalidos = true;
                    }
                    else if (_perfil.AplicacaoInicial > 100000f)
                    {
                        _popUp.Show("A aplicação inicial não pode ser maior que R$100.000!", string.Empty);
                        _camposInvalidos = true;
                    }
                }
                else
                {
                    return;
                }
                if (!_camposInvalidos)
                {
                    if (_perfil.prRendAplicacao < 0.2f)
                    {
                        _popUp.Show("O rendimento da aplicação não pode ser menor que 0,2%!", string.Empty);
                        _camposInvalidos = true;
                    }
                    else if (_perfil.prRendAplicacao > 5f)
                    {
                        _popUp.Show("O rendimento da aplicação não pode ser maior que 5%!", string.Empty);
                        _camposInvalidos = true;
                    }
                }
                else
                {
                    return;
                }
                if (!_camposInvalidos)
                {
                    // ChequeEspecial is stored as a negative number, so the allowed range is
                    // -30000 to -1000: -5000 passes, while -500 and -40000 fail.
                    if (_perfil.ChequeEspecial > -1000f)
                    {
                        _popUp.Show("O cheque especial não pode ser menor que $-1000", string.Empty);
                        _camposInvalidos = true;
                    }
                    else if (_perfil.ChequeEspecial < -30000f)
                    {
                        _popUp.Show("O cheque especial não pode ultrapassar $-30.000", string.Empty);
                        _camposInvalidos = true;
                    }
                }
                else
                {
                    return;
                }
                if (!_camposInvalidos)
                {
                    if (_perfil.prJurosChequeEspecial < 5f)
                    {
                        _popUp.Show("O juros do cheque especial não pode ser menor que 5%", string.Empty);
                        _camposInvalidos = true;
                    }
                    else if (_perfil.prJurosChequeEspecial > 15f)
                    {
                        _popUp.Show("O juros do cheque especial não pode ser maior que 15%", string.Empty);
                        _camposInvalidos = true;
                    }
                }
                else
                {
                    return;
                }
                if (!_camposInvalidos)
                {
                    if (!_camposInvalidos && _perfil.LimEmprestimo < 10000f)
                    {
                        _popUp.Show("O limite de empréstimo não pode ser menor que R$10.000!", string.Empty);
                        _camposInvalidos = true;
                    }
                    else if (!_camposInvalidos && _perfil.LimEmprestimo > 100000f)
                    {
                        _popUp.Show("O limite de empréstimo não pode ser maior que R$100.000!", string.Empty);
                        _camposInvalidos = true;
                    }
                }
                else
                {
                    return;
                }
                if (!_camposInvalidos)
                {
                    if (_perfil.prJurosEmprestimo < 0.5f)
                    {
                        _popUp.Show("O juros do empréstimo não pode ser menor que 0,5%!", string.Empty);
                        _camposInvalidos = true;
                    }
                    else if (_perfil.prJurosEmprestimo > 5f)
                    {
                        _popUp.Show("O juros do empréstimo não pode ser maior que 5%!", string.Empty);
                        _camposInvalidos = true;
                    }
                }
                else
                {
                    return;
                }
                break;
            // Panel 1 allows CMV from 20 to 60 and imposto from 6 to 35, inclusive.
            case 1:
                if (!_camposInvalidos)
                {
                    if (_perfil.prCMV < 20f)
                    {
                        _popUp.Show("O percentual de CMV não pode ser menor que 20%!", string.Empty);
                        _camposInvalidos = true;
                    }
                    else if (_perfil.prCMV > 60f)
                    {
                        _popUp.Show("O percentual de CMV não pode ser maior que 60%!", string.Empty);
                        _camposInvalidos = true;
                    }
                }
                else
                {
                    return;
                }
                if (!_camposInvalidos)
                {
                    if (_perfil.prImposto < 6f)
                    {
                        _popUp.Show("O imposto não pode ser menor que 6%!", string.Empty);
                        _camposInvalidos = true;
                    }
                    else if (_perfil.prImposto > 35f)
                    {
                        _popUp.Show("O imposto não pode ser maior que 35%!", string.Empty);
                        _camposInvalidos = true;
                    }
                }
                else
                {
                    return;
                }
                break;
            case 2:
                if (!_camposInvalidos)
                {
                    // Each share is forced into 0 to 100 in place, changing _perfil without a
                    // popup.
                    if (_perfil.Recebimento.fVista > 100f)
                    {
                        _perfil.Recebimento.fVista = 100;
                    }
                    else if (_perfil.Recebimento.fVista < 0)
                    {
                        _perfil.Recebimento.fVista = 0;
                    }
					if (_perfil.Recebimento.f30Dias > 100f)
					{
						_perfil.Recebimento.f30Dias = 100;
					}
					else if (_perfil.Recebimento.f30Dias < 0f)
					{
						_perfil.Recebimento.f30Dias = 0;
					}
					if (_perfil.Recebimento.f60Dias > 100f)
					{
						_perfil.Recebimento.f60Dias = 100;
					}
					else if (_perfil.Recebimento.f60Dias < 0f)
					{
						_perfil.Recebimento.f60Dias = 0;
					}
					if (_perfil.Recebimento.f90Dias > 100f)
					{
						_perfil.Recebimento.f90Dias = 100;
					}
					else if (_perfil.Recebimento.f90Dias < 0f)
					{
						_perfil.Recebimento.f90Dias = 0;
					}
					if (_perfil.Recebimento.f120Dias > 100f)
					{
						_perfil.Recebimento.f120Dias = 100;
					}
					else if (_perfil.Recebimento.f120Dias < 0f)
					{
						_perfil.Recebimento.f120Dias = 0;
					}
                    // The sum is truncated to int before comparing, so 100.4 passes and 99.9
                    // fails; AjustaRecebimentosNovo writes whole numbers, so edits made on this
                    // screen give exact sums.
                    int check = (int)(_perfil.Recebimento.fVista + _perfil.Recebimento.f30Dias + _perfil.Recebimento.f60Dias + _perfil.Recebimento.f90Dias + _perfil.Recebimento.f120Dias);
                    if (!_camposInvalidos && check != 100)
                    {
                        _popUp.Show("O somatório do recebimento precisa ser igual à 100%!", string.Empty);
                        _camposInvalidos = true;
                    }
                }
                else
                {
                    return;
                }
                break;
        }
    }
    //Função do OnFocus on ConfiguraPerfil, fluxo principal das telas coringa, quando termina de digitar algo em qualquer campo
    //O script compara o campo atual com o switch de _campoAtual e executa o que segue
    public void OnEndEdit()
    {
        // Rewrites the text of the field named by _campoAtual from the profile value, with
        // listener 0 off so the reformatted text is not parsed again. Panels 0 and 1 only rewrite
        // when the value is set (positive, or negative for the cheque), so a blank or zero entry
        // stays as typed.
        switch (_telaAtual)
        {
            case 0:
                switch (_campoAtual)
                {
                    case "SaldoInicial":
                        if (_perfil.SaldoInicial > 0)
                        {
                            IF_SaldoInicial.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                            // The cast to int truncates: 12345.67 is shown as $ 12345.
                            IF_SaldoInicial.text = "$ " + ((int)_perfil.SaldoInicial);
                            IF_SaldoInicial.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                        }
                        break;
                    case "AplicacaoInicial":
                        if (_perfil.AplicacaoInicial > 0)
                        {
                            IF_AplicacaoInicial.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                            IF_AplicacaoInicial.text = "$ " + ((int)_perfil.AplicacaoInicial);
                            IF_AplicacaoInicial.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                        }
                        break;
                    case "RendimentoAplicacao":
                        if (_perfil.prRendAplicacao > 0)
                        {
                            IF_RendimentoAplicacao.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                            IF_RendimentoAplicacao.text = _perfil.prRendAplicacao + " %";
                            IF_RendimentoAplicacao.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                        }
                        break;
                    case "ChequeEspecial":
                        if (_perfil.ChequeEspecial < 0)
                        {
                            IF_ChequeEspecial.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                            // Shown as a positive amount: -5000 becomes $ 5000.
                            IF_ChequeEspecial.text = "$ " + (Mathf.Abs((int)_perfil.ChequeEspecial));
                            IF_ChequeEspecial.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                        }
                        break;
                    case "JurosCheque":
                        if (_perfil.prJurosChequeEspecial > 0)
                        {
                            IF_JurosCheque.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                            IF_JurosCheque.text = _perfil.prJurosChequeEspecial + " %";
                            IF_JurosCheque.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                        }
                        break;
                    case "LimiteEmprestimo":
                        if (_perfil.LimEmprestimo > 0)
                        {
                            IF_LimiteEmprestimo.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                            IF_LimiteEmprestimo.text = "$ " + ((int)_perfil.LimEmprestimo);
                            IF_LimiteEmprestimo.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                        }
                        break;
                    case "JurosEmprestimo":
                        if (_perfil.prJurosEmprestimo > 0)
                        {
                            IF_JurosEmprestimo.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                            IF_JurosEmprestimo.text = _perfil.prJurosEmprestimo + " %";
                            IF_JurosEmprestimo.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                        }
                        break;
                }
                break;
            case 1:
                switch (_campoAtual)
                {
                    case "CMV":
                        if (_perfil.prCMV > 0)
                        {
                            IF_CMV.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                            IF_CMV.text = _perfil.prCMV + " %";
                            IF_CMV.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                        }
                        break;
                    case "Imposto":
                        if (_perfil.prImposto > 0)
                        {
                            IF_Imposto.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                            IF_Imposto.text = _perfil.prImposto + " %";
                            IF_Imposto.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                        }
                        break;
                }
                break;
            case 2:
                switch (_campoAtual)
                {
                    // Receipt fields are rewritten whatever their value, including 0.
                    case "RecebimentoVista":
                        IF_RecebimentoVista.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                        IF_RecebimentoVista.text = _perfil.Recebimento.fVista.ClearFloat(1) + " %";
                        IF_RecebimentoVista.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                        break;
                    case "Recebimento30":
                        IF_Recebimento30.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                        IF_Recebimento30.text = _perfil.Recebimento.f30Dias.ClearFloat(1) + " %";
                        IF_Recebimento30.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                        break;
                    case "Recebimento60":
                        IF_Recebimento60.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                        IF_Recebimento60.text = _perfil.Recebimento.f60Dias.ClearFloat(1) + " %";
                        IF_Recebimento60.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                        break;
                    case "Recebimento90":
                        IF_Recebimento90.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                        IF_Recebimento90.text = _perfil.Recebimento.f90Dias.ClearFloat(1) + " %";
                        IF_Recebimento90.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                        break;
                    case "Recebimento120":
                        IF_Recebimento120.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                        IF_Recebimento120.text = _perfil.Recebimento.f120Dias.ClearFloat(1) + " %";
                        IF_Recebimento120.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                        break;
                    default:
                        Debug.Log("Você escreveu '" + _campoAtual + "' e o campo não foi implementado");
                        break;
                }
                break;
        }
    }
    //? Esse é o controle de alteração da escala de cores
    private void SetColorSlider(Slider slider)
    {
        // Normalized slider position: with range 10000 to 100000 and value 55000 it is 0.5, giving
        // a colour halfway from CYellow to CGreen.
        float percentage = (slider.value - slider.minValue) / (slider.maxValue - slider.minValue);
        Color color = Color.Lerp(GameController.CYellow, GameController.CGreen, percentage);
        // GetComponentsInChildren also returns an Image on the slider's own object; every Image
        // except those named Background takes the colour.
        Image[] images = slider.GetComponentsInChildren<Image>();
        foreach (Image item in images)
        {
            if (item.name == "Background")
            {
                continue;
            }
            item.color = color;
        }
    }

    /// <summary>
    /// Keeps the integer split from going over 100 by taking the excess from the other shares. It
    /// then pushes the split to the sliders, text fields, _perfil and the bar; totals below 100 are
    /// left as they are.
    /// </summary>
    private void AjustaRecebimentosNovo(string campo)
    {
        int parcelas = 0;
        int index = -1;
        for (int i = 0; i < 5; i++)
        {
            parcelas += _parcelamento[i];
        }
        if (parcelas > 100)
        {
            int delta = parcelas - 100;
            switch (campo)
            {
                case "RecebimentoVista":
                    index = 0;
                    break;
                case "Recebimento30":
                    index = 1;
                    break;
                case "Recebimento60":
                    index = 2;
                    break;
                case "Recebimento90":
                    index = 3;
                    break;
                case "Recebimento120":
                    index = 4;
                    break;
            }
            // Each pass takes 1 from every other positive share in order until the excess is gone.
            // For example, [50,30,20,0,0] with the 60-day share set to 40 sums to 120; ten passes
            // take 10 each from cash and 30 days, giving [40,20,40,0,0].
            while (delta > 0)
            {
                bool reduziu = false;
                for (int i = 0; i < 5; i++)
                {
                    if (i != index && _parcelamento[i] > 0)
                    {
                        _parcelamento[i] -= 1;
                        delta -= 1;
                        reduziu = true;
                        if (delta < 1)
                        {
                            break;
                        }
                    }
                }
                // When no other share is positive, the edited share absorbs the rest: a typed 130
                // on an otherwise empty split drops to 100.
                if (!reduziu)
                {
                    _parcelamento[index] -= delta;
                    delta = 0;
                }
            }

        }
        for (int i = 0; i < 5; i++)
        {
            // Unlike the input fields, the sliders are assigned with their listeners left active.
            _slParcela[i].value = _parcelamento[i];
            _ifParcela[i].onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
            _ifParcela[i].text = _parcelamento[i] + "%";
            _ifParcela[i].onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
        }
        _perfil.Recebimento.fVista = _parcelamento[0];
        _perfil.Recebimento.f30Dias = _parcelamento[1];
        _perfil.Recebimento.f60Dias = _parcelamento[2];
        _perfil.Recebimento.f90Dias = _parcelamento[3];
        _perfil.Recebimento.f120Dias = _parcelamento[4];
        // Segments are laid out left to right from x 0, each as wide as its share of the total
        // bar. With a 500-wide bar and [40,20,40,0,0], the widths are 200, 100, 200, 0 and 0 at x
        // 0, 200, 300, 500 and 500.
        Vector2 pos = Vector2.zero;
        Vector2 size = Vector2.zero;
        Vector2 sizeMax = RT_RecebimentoTotal.sizeDelta;
        size.y = sizeMax.y;
        size.x = sizeMax.x * (_perfil.Recebimento.fVista / 100f);
        RT_RecebimentoVista.sizeDelta = new Vector2(size.x, size.y);
        RT_RecebimentoVista.localPosition = pos;
        pos.x += size.x;
        size.x = sizeMax.x * (_perfil.Recebimento.f30Dias / 100f);
        RT_Recebimento30.sizeDelta = new Vector2(size.x, size.y);
        RT_Recebimento30.localPosition = pos;
        pos.x += size.x;
        size.x = sizeMax.x * (_perfil.Recebimento.f60Dias / 100f);
        RT_Recebimento60.sizeDelta = new Vector2(size.x, size.y);
        RT_Recebimento60.localPosition = pos;
        pos.x += size.x;
        size.x = sizeMax.x * (_perfil.Recebimento.f90Dias / 100f);
        RT_Recebimento90.sizeDelta = new Vector2(size.x, size.y);
        RT_Recebimento90.localPosition = pos;
        pos.x += size.x;
        size.x = sizeMax.x * (_perfil.Recebimento.f120Dias / 100f);
        RT_Recebimento120.sizeDelta = new Vector2(size.x, size.y);
        RT_Recebimento120.localPosition = pos;
    }
    // Recebe os campos numéricos preenchidos (os pontos de entrada de cada campo)
    // (string campostring)
    public void AlteraCampo(string campostring)
    {
        // Stores the key first, since the slider, Soma_ and Red_ branches replace it with the base
        // name that OnEndEdit and AjustaRecebimentosNovo expect.
        _campoAtual = campostring;
        // On panel 2, check becomes 0 to 4 for a typed field or 10 to 14 for its slider (the index
        // into _parcelamento plus 10); on the other panels it stays -1.
        int check = -1;
        switch (_telaAtual)
        {
            case 0:
                switch (campostring)
                {
                    case "SaldoInicial":
                        // Parses straight into the profile; float.TryParse sets the out value to 0
                        // on failure, so unreadable text zeroes the field and leaves the slider
                        // unchanged.
                        if (float.TryParse(IF_SaldoInicial.text.FromCurrencyString(), out _perfil.SaldoInicial))
                        {
                            SL_SaldoInicial.value = _perfil.SaldoInicial;
                            SetColorSlider(SL_SaldoInicial);
                        }
                        break;
                    case "SaldoInicial_SL":
                        _campoAtual = "SaldoInicial";
                        // When the matching input field holds focus, the slider change is skipped,
                        // so OnEndEdit doesn't rewrite text the user is still typing.
                        if (_gc.eventSystem.currentSelectedGameObject && _gc.eventSystem.currentSelectedGameObject.gameObject == IF_SaldoInicial.gameObject)
                        {
                            break;
                        }
                        SetColorSlider(SL_SaldoInicial);
                        _perfil.SaldoInicial = SL_SaldoInicial.value;
                        OnEndEdit();
                        break;
                    case "AplicacaoInicial":
                        if (float.TryParse(IF_AplicacaoInicial.text.FromCurrencyString(), out _perfil.AplicacaoInicial))
                        {
                            SL_AplicacaoInicial.value = _perfil.AplicacaoInicial;
                            SetColorSlider(SL_AplicacaoInicial);
                        }
                        break;
                    case "AplicacaoInicial_SL":
                        _campoAtual = "AplicacaoInicial";
                        if (_gc.eventSystem.currentSelectedGameObject && _gc.eventSystem.currentSelectedGameObject.gameObject == IF_AplicacaoInicial.gameObject)
                        {
                            break;
                        }
                        SetColorSlider(SL_AplicacaoInicial);
                        _perfil.AplicacaoInicial = SL_AplicacaoInicial.value;
                        OnEndEdit();
                        break;
                    case "RendimentoAplicacao": //Campo da área de rendimento
                        float.TryParse(IF_RendimentoAplicacao.text.FromPercentString(), out _perfil.prRendAplicacao);
                        break;
                    case "Soma_RendimentoAplicacao":
                        // Step buttons clamp to the same ranges ValidaCampos checks, so values set
                        // only with them always pass; Red at 0.2 gives 0.1, which is clamped back
                        // to 0.2.
                        _perfil.prRendAplicacao = Mathf.Clamp(_perfil.prRendAplicacao + 0.1f, 0.2f, 5f);
                        _perfil.prRendAplicacao = _perfil.prRendAplicacao.ClearFloat(2);
                        _campoAtual = "RendimentoAplicacao";
                        OnEndEdit();
                        break;
                    case "Red_RendimentoAplicacao":
                        _perfil.prRendAplicacao = Mathf.Clamp(_perfil.prRendAplicacao - 0.1f, 0.2f, 5f);
                        _perfil.prRendAplicacao = _perfil.prRendAplicacao.ClearFloat(2);
                        _campoAtual = "RendimentoAplicacao";
                        OnEndEdit();
                        break;
                    case "ChequeEspecial": //Área do cheque especial
                        if (float.TryParse(IF_ChequeEspecial.text.FromCurrencyString(), out _perfil.ChequeEspecial))
                        {
                            SL_ChequeEspecial.value = _perfil.ChequeEspecial;
                            SetColorSlider(SL_ChequeEspecial);
                            // Typed and slider amounts are positive and the profile stores the
                            // negative: typing $ 5000 sets the slider to 5000 and ChequeEspecial
                            // to -5000.
                            _perfil.ChequeEspecial *= -1f;
                        }
                        break;
                    case "ChequeEspecial_SL":
                        _campoAtual = "ChequeEspecial";
                        if (_gc.eventSystem.currentSelectedGameObject && _gc.eventSystem.currentSelectedGameObject.gameObject == IF_ChequeEspecial.gameObject)
                        {
                            break;
                        }
                        SetColorSlider(SL_ChequeEspecial);
                        // The slider holds the positive amount, so its value is negated to match
                        // how the profile stores the cheque.
                        _perfil.ChequeEspecial = -SL_ChequeEspecial.value;
                        OnEndEdit();
                        break;
                    case "JurosCheque":
                        float.TryParse(IF_JurosCheque.text.FromPercentString(), out _perfil.prJurosChequeEspecial); //Área dos outros juros do cheque
                        break;
                    case "Soma_JurosCheque":
                        _perfil.prJurosChequeEspecial = Mathf.Clamp(_perfil.prJurosChequeEspecial + 0.5f, 5f, 15f);
                        _perfil.prJurosChequeEspecial = _perfil.prJurosChequeEspecial.ClearFloat(1);
                        _campoAtual = "JurosCheque";
                        OnEndEdit();
                        break;
                    case "Red_JurosCheque":
                        _perfil.prJurosChequeEspecial = Mathf.Clamp(_perfil.prJurosChequeEspecial - 0.5f, 5f, 15f);
                        _perfil.prJurosChequeEspecial = _perfil.prJurosChequeEspecial.ClearFloat(1);
                        _campoAtual = "JurosCheque";
                        OnEndEdit();
                        break;
                    case "LimiteEmprestimo":
                        if (float.TryParse(IF_LimiteEmprestimo.text.FromCurrencyString(), out _perfil.LimEmprestimo))
                        {
                            SL_LimiteEmprestimo.value = _perfil.LimEmprestimo;
                            SetColorSlider(SL_LimiteEmprestimo);
                        }
                        break;
                    case "LimiteEmprestimo_SL":
                        _campoAtual = "LimiteEmprestimo";
                        if (_gc.eventSystem.currentSelectedGameObject && _gc.eventSystem.currentSelectedGameObject.gameObject == IF_LimiteEmprestimo.gameObject)
                        {
                            break;
                        }
                        SetColorSlider(SL_LimiteEmprestimo);
                        _perfil.LimEmprestimo = SL_LimiteEmprestimo.value;
                        OnEndEdit();
                        break;
                    case "JurosEmprestimo":
                        float.TryParse(IF_JurosEmprestimo.text.FromPercentString(), out _perfil.prJurosEmprestimo);
                        break;
                    case "Soma_JurosEmprestimo":
                        // An unset rate of 0 plus 0.5 clamps to 0.5, the lowest allowed value.
                        _perfil.prJurosEmprestimo = Mathf.Clamp(_perfil.prJurosEmprestimo + 0.5f, 0.5f, 5f);
                        _perfil.prJurosEmprestimo = _perfil.prJurosEmprestimo.ClearFloat(1);
                        _campoAtual = "JurosEmprestimo";
                        OnEndEdit();
                        break;
                    case "Red_JurosEmprestimo":
                        _perfil.prJurosEmprestimo = Mathf.Clamp(_perfil.prJurosEmprestimo - 0.5f, 0.5f, 5f);
                        _perfil.prJurosEmprestimo = _perfil.prJurosEmprestimo.ClearFloat(1);
                        _campoAtual = "JurosEmprestimo";
                        OnEndEdit();
                        break;
                    default:
                        Debug.Log("Você escreveu '" + _campoAtual + "' e o campo não foi implementado");
                        break;
                }
                break;
            case 1:
                switch (campostring)
                {
                    case "CMV":
                        float.TryParse(IF_CMV.text.FromPercentString(), out _perfil.prCMV);
                        break;
                    case "Soma_CMV":
                        // CMV steps by whole points and imposto by 0.5, both within the panel 1
                        // limits.
                        _perfil.prCMV = Mathf.Clamp(_perfil.prCMV + 1f, 20f, 60f);
                        _campoAtual = "CMV";
                        OnEndEdit();
                        break;
                    case "Red_CMV":
                        _perfil.prCMV = Mathf.Clamp(_perfil.prCMV - 1f, 20f, 60f);
                        _campoAtual = "CMV";
                        OnEndEdit();
                        break;
                    case "Imposto":
                        float.TryParse(IF_Imposto.text.FromPercentString(), out _perfil.prImposto);
                        break;
                    case "Soma_Imposto":
                        _perfil.prImposto = Mathf.Clamp(_perfil.prImposto + 0.5f, 6f, 35f);
                        _campoAtual = "Imposto";
                        OnEndEdit();
                        break;
                    case "Red_Imposto":
                        _perfil.prImposto = Mathf.Clamp(_perfil.prImposto - 0.5f, 6f, 35f);
                        _campoAtual = "Imposto";
                        OnEndEdit();
                        break;
                    default:
                        Debug.Log("Você escreveu '" + _campoAtual + "' e o campo não foi implementado");
                        break;
                }

                break;
            case 2:
                switch (campostring)
                {
                    case "RecebimentoVista":
                        check = 0;
                        break;
                    case "RecebimentoVista_SL":
                        _campoAtual = "RecebimentoVista";
                        check = 10;
                        break;
                    case "Recebimento30":
						check = 1;
						break;
					case "Recebimento30_SL":
						_campoAtual = "Recebimento30";
						check = 11;
						break;
					case "Recebimento60":
						check = 2;
						break;
					case "Recebimento60_SL":
						_campoAtual = "Recebimento60";
						check = 12;
						break;
					case "Recebimento90":
						check = 3;
						break;
					case "Recebimento90_SL":
						_campoAtual = "Recebimento90";
						check = 13;
						break;
					case "Recebimento120":
						check = 4;
						break;
					case "Recebimento120_SL":
						_campoAtual = "Recebimento120";
						check = 14;
						break;
				}
				break;
		}
		// Only panel 2 reaches here with check set.
		if (check > -1)
		{
			if (check < 10)
			{
				// int.TryParse rejects decimals such as 33.5 and writes 0 into the share. In that
				// case the sliders, profile and bar are not updated until the next successful
				// change.
				if (int.TryParse(_ifParcela[check].text.FromPercentString(), out _parcelamento[check]))
                {
					_slParcela[check].value = _parcelamento[check];
					AjustaRecebimentosNovo(_campoAtual);
				}
			}
			else
			{
				check -= 10;
				// Same focus rule as the other sliders: a change made while its field is being
				// typed into is skipped.
				if (_gc.eventSystem.currentSelectedGameObject && _gc.eventSystem.currentSelectedGameObject.gameObject == _ifParcela[check].gameObject)
                {
					return;
				}
				// The slider value is truncated to a whole percentage before rebalancing.
				_parcelamento[check] = (int) _slParcela[check].value;
				AjustaRecebimentosNovo(_campoAtual);
			}
		}
	}
	private void Update()
	{
		if (IsDisabling || IsInitializing)
		{
			return;
		}
		if (Input.GetKeyDown(KeyCode.F2))
		{
		}
	}
}
