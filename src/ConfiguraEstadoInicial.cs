/*
 * Lets the player set the company's opening finances on its first purchased region. Staff count,
 * minimum supplier purchase and initial stock are chosen through paired input fields and sliders.
 * Fixed assets, payroll, monthly expenses and remaining working capital are derived from those
 * three. Init reads the region and the profile, fills every field and slides the panel in, and all
 * field and slider events then route through AlteraCampo by string key. ButtonOK runs ValidaCampos
 * first, and only on success does the exit coroutine write the values into the company data, hire
 * the staff and open the summary screen.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ConfiguraEstadoInicial : TelaBase
{
    /// <summary>
    /// Seconds for the slide tween. The alpha fade runs at double speed, so with 1 the panel is
    /// fully opaque after about 0.5 s while it is still sliding.
    /// </summary>
    public float FadeAlphaDuration = 1f;

    public CanvasGroup Grupo;

    //0. Capital de Giro
    public InputField ifCapitalDeGiro;
    public Slider slCapitalDeGiro;
    public Text txtCapitalDeGiroMax;
    /// <summary>
    /// Working-capital figures: the max is the profile's starting balance, consumed is fixed assets
    /// plus initial stock, and current is their difference, which ValidaCampos requires to be above
    /// zero.
    /// </summary>
    private float _capitalDeGiroMax;
    private float _capitalDeGiroConsumido;
    private float _capitalDeGiroAtual;

    //1.Despesas mensais
    public InputField ifDespesasMensais;
    public Slider slDespesasMensais;
    public Text txtDepesasMensaisMax;
    private float _despesasMensaisMax;
    private float _despesasMensais;

    //2.Ativo
    public InputField ifAtivoImobilizado;
    public Slider slAtivoImobilizado;
    public Text txtAtivoImobilizadoMax;
    private float _ativoImobilizadoMax;
    private float _ativoImobilizado;

    //3.Funcionarios
    public InputField ifFuncionarios;
    public Slider slFuncionarios;
    public Text txtFuncionariosMax;
    private int _funcionarios = 0;
    public InputField ifDespesasPessoal;
    public Slider slDespesasPessoal;
    public Text txtDespesasPessoalMax;
    private float _despesasPessoal;

    //4.Compra Minima
    public InputField ifCompraMinima;
    public Slider slCompraMinima;
    public Text txtCompraMinimaMax;
    private int _compraMinima = 0;
    /// <summary>
    /// Half of the company's maximum stock, truncated to int. It is the full-scale value of the
    /// purchase slider and the upper bound checked in ValidaCampos, and 5% of it is the lower
    /// bound.
    /// </summary>
    private int _compraMinimaLimite;

    //5.Estoque Inicial
    public InputField ifEstoqueInicial;
    public Slider slEstoqueInicial;
    public Text txtEstoqueInicialMax;
    private int _estoqueInicial = 0;

    private EmpresaController _ec;
    /// <summary>
    /// First entry of the company's purchased regions. Init makes sure one exists, and every limit
    /// and unit cost on this screen comes from it.
    /// </summary>
    private DataRegiao _regiaoMatriz;

    /// <summary>
    /// Only the three user-chosen inputs are zeroed, because every other field is derived from them
    /// and rewritten by Init.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        _compraMinima = 0;
        _funcionarios = 0;
        _estoqueInicial = 0;

        ClearField(ifFuncionarios);
        ClearField(ifCompraMinima);
        ClearField(ifEstoqueInicial);
        
        ClearField(slFuncionarios);
        ClearField(slCompraMinima);
        ClearField(slEstoqueInicial);
    }

    /// <summary>
    /// Clears the text with the field's first persistent listener switched off, so the change does
    /// not call back into AlteraCampo. The listener is then turned back on as runtime-only.
    /// </summary>
    private void ClearField(InputField inputField)
    {
        inputField.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
        inputField.text = string.Empty;
        inputField.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
    }

    private void ClearField(Slider sl)
    {
        sl.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
        sl.value = 0;
        sl.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
    }

    public override void Init()
    {
        base.Init();

        _wasInitialized = false;

        _ec = GameController.GetInstance().GetEmpresaController();

        if (_ec.DataEmpresa.RegioesCompradas.Count < 1)
        {
            // With no region bought yet, region 0 is added so that index 0 below exists.
            _gc.GetTelaController().GetTelaGerenciamento().AddRegiao(0, false);
        }
        _regiaoMatriz = _ec.DataEmpresa.RegioesCompradas[0];

        //3. Pessoal
        ifFuncionarios.text = _funcionarios.ToString();
        txtFuncionariosMax.text = _regiaoMatriz.PessoalMax.ToString();
        // Slider values are fractions of the region maximum, e.g. 4 staff with a PessoalMax of 10
        // gives 0.4. The assets and payroll sliders reuse that fraction because both scale
        // linearly with staff.
        slFuncionarios.value = (float)_funcionarios / (float)(_regiaoMatriz.PessoalMax);

        // Assets are one piece of equipment per employee: 10 max staff at 500 each gives 5000 max,
        // and 4 staff gives 2000.
        _ativoImobilizadoMax = _regiaoMatriz.PessoalMax * _regiaoMatriz.invEquipamento.CustoIndividual;
        _ativoImobilizado = _funcionarios * _regiaoMatriz.invEquipamento.CustoIndividual;
        ifAtivoImobilizado.text = "$ " + _ativoImobilizado;
        txtAtivoImobilizadoMax.text = "$ " + _ativoImobilizadoMax;
        slAtivoImobilizado.value = slFuncionarios.value;

        _despesasPessoal = _funcionarios * _regiaoMatriz.SalarioMin;
        ifDespesasPessoal.text = "$ " + _despesasPessoal;
        txtDespesasPessoalMax.text = "$ " + _regiaoMatriz.PessoalMax * _regiaoMatriz.SalarioMin;
        slDespesasPessoal.value = slFuncionarios.value;

        // The monthly ceiling is the region's fixed expenses plus payroll at full staff.
        _despesasMensaisMax = _regiaoMatriz.Despesas + _regiaoMatriz.PessoalMax * _regiaoMatriz.SalarioMin;
        _despesasMensais = _regiaoMatriz.Despesas + _despesasPessoal;
        ifDespesasMensais.text = "$ " + _despesasMensais;
        txtDepesasMensaisMax.text = "$ " + _despesasMensaisMax;
        slDespesasMensais.value = _despesasMensais / _despesasMensaisMax;


        _compraMinimaLimite = (int)(_ec.DataEmpresa.EstoqueMaximo / 2);
        txtCompraMinimaMax.text = "$ " + _compraMinimaLimite;
        slCompraMinima.value = (float)_compraMinima / (float)_compraMinimaLimite;

        txtEstoqueInicialMax.text = "$ " + _regiaoMatriz.EstoqueArmazenavel;

        _capitalDeGiroMax = _ec.Perfil.SaldoInicial;
        // Only equipment and stock draw on the starting balance, and payroll is not deducted. With
        // a balance of 10000, assets of 2000 and stock of 3000, 5000 remains and the slider shows
        // 0.5.
        _capitalDeGiroConsumido = _ativoImobilizado + _estoqueInicial;
        _capitalDeGiroAtual = _capitalDeGiroMax - _capitalDeGiroConsumido;
        ifCapitalDeGiro.text = "$ " + (_capitalDeGiroAtual);
        txtCapitalDeGiroMax.text = "$ " + _capitalDeGiroMax;
        slCapitalDeGiro.value = _capitalDeGiroAtual / _capitalDeGiroMax;

        StartCoroutine(Initialize());
    }

    IEnumerator Initialize()
    {

        float t = 0;
        IsInitializing = true;
        Grupo.gameObject.SetActive(true);
        // Starts off to the side at (960 + width) / 2, e.g. 780 for a 600-wide panel, then tweens
        // to 0.
        Grupo.transform.localPosition = Vector3.right * (960 + Grupo.GetComponent<RectTransform>().rect.width) / 2;
        LeanTween.moveLocalX(Grupo.gameObject, 0, FadeAlphaDuration).setEase(_gc.GetTelaController().TweenOutTelaPerfil);

        while (t < FadeAlphaDuration)
        {
            // Doubling deltaTime finishes the fade in half the tween time.
            t += Time.deltaTime * 2;
            Grupo.alpha = Mathf.Lerp(0, 1, t / FadeAlphaDuration);
            yield return null;
        }

        // Both buttons ignore clicks until this is cleared.
        IsInitializing = false;
        // In debug mode the screen fills itself with sample values and submits at once.
        if (GameController.IsDebug)
        {
            slFuncionarios.value = 4;
            AlteraCampo("FuncionariosSL");
            slCompraMinima.value = .5f;
            AlteraCampo("CompraMinimaSL");
            slEstoqueInicial.value = .5f;
            AlteraCampo("EstoqueInicialSL");
            ButtonOK();
        }
    }

    /// <summary>
    /// Writes the chosen values into the game data only when advancing. In both directions the next
    /// screen is requested first, then this panel slides out and fades, ending inactive. Forward
    /// exits go to negative x and back exits to positive x.
    /// </summary>
    IEnumerator Disabling(bool avancar)
    {

        float t = 0;
        IsDisabling = true;
        float destino = (960 + Grupo.GetComponent<RectTransform>().rect.width) / 2;

        if (avancar)
        {
            destino *= -1;
            _ec.DataEmpresa.CapitalDeGiro = _capitalDeGiroAtual;
            _ec.Perfil.CompraMinima = _compraMinima;
            _ec.DataEmpresa.EstoqueAtual = _estoqueInicial;
            
            // The employee counter is reset and the region's staff list replaced before hiring, so
            // repeated passes through this screen do not pile up employees. Equipment quantity is
            // then set to match the head count.
            _gc.GetFuncionarioController().ResetaContagem();
            _regiaoMatriz.funcionarios = new System.Collections.Generic.List<Funcionario>();
            for (int i = 0; i < _funcionarios; i++)
            {
                _regiaoMatriz.ContrataFuncionario(true, 0);
            }
            _regiaoMatriz.invEquipamento.Quantidade = _funcionarios;

            _gc.GetTelaController().SetTela(EnumTelas.Resumo);
        }
        else
        {
            _gc.GetTelaController().SetTela(EnumTelas.EscolheLocal);
        }

        LeanTween.moveLocalX(Grupo.gameObject, destino, FadeAlphaDuration).setEase(_gc.GetTelaController().TweenInTelaPerfil);

        while (t < FadeAlphaDuration)
        {
            t += Time.deltaTime * 2;
            Grupo.alpha = Mathf.Lerp(1, 0, t / FadeAlphaDuration);
            yield return null;
        }
        Grupo.gameObject.SetActive(false);
        IsDisabling = false;
    }

    /// <summary>
    /// Checks run in a fixed order, and each runs only while everything before it passed. So at
    /// most one popup is shown, for the first broken rule.
    /// </summary>
    public bool ValidaCampos()
    {
        bool valido = true;
        PopUpController puc = _gc.GetPopUpController();
        //0.Capital de Giro
        if (valido)
        {
            // Strictly positive: a balance of exactly zero also fails.
            valido = _capitalDeGiroAtual > 0;
            if(!valido)
            {
                puc.Show("Você não pode iniciar com um capital de giro negativo");
            }
        }
        //3.Funcionarios
        if (valido)
        {
            valido = _funcionarios <= _regiaoMatriz.PessoalMax;
            if (!valido)
            {
                puc.Show("Você não pode iniciar com tantos funcionários");
            }
        }
        if (valido)
        {
            valido = _funcionarios > 0;
            if (!valido)
            {
                puc.Show("Você não pode iniciar sem funcionários");
            }
        }

        //4.Compra Minima
        if (valido)
        {
            // The lower bound is 5% of the limit: with a maximum stock of 20000 the limit is 10000
            // and the minimum is 500.
            float cmmin = _compraMinimaLimite * .05f;
            valido = _compraMinima >= cmmin;
            if (!valido)
            {
                puc.Show("Seu fornecedor não permite que sua compra mínima seja inferior à " + cmmin.ToString("C", GameController.NFI));
            }
        }

        if (valido)
        {
            valido = _compraMinima <= _compraMinimaLimite;
            if (!valido)
            {
                puc.Show("Seu fornecedor não conseguirá te atender se sua compra mínima for superior à " + _compraMinimaLimite.ToString("C", GameController.NFI));
            }
        }

        //5. Estoque Inicial
        if (valido)
        {
            // Required stock scales with staff: 4 employees, Rendimento 2 and salary 1000 need
            // 8000.
            float estoqueNecessario = _funcionarios * _regiaoMatriz.Rendimento * _regiaoMatriz.SalarioMin;
            valido = _estoqueInicial >= estoqueNecessario;
            if (!valido)
            {
                puc.Show("O número de vendedores atual exige um estoque mínimo de " + estoqueNecessario.ToString("C", GameController.NFI));
            }
        }

        if (valido)
        {
            // Stock must cover at least one minimum purchase.
            valido = _estoqueInicial >= _compraMinima;
            if (!valido)
            {
                puc.Show("O estoque inicial precisa ser igual ou maior que o valor definido na compra mínima");
            }
        }

        if (valido)
        {
            valido = _estoqueInicial <= _ec.DataEmpresa.EstoqueMaximo;
            if (!valido)
            {
                puc.Show("Seu estoque atual não permite uma compra inicial tão grande (Limite: "+ _ec.DataEmpresa.EstoqueMaximo.ToString("C", GameController.NFI) +")");
            }
        }
        return valido;
    }

    public void ButtonOK()
    {
        // Blocked during either transition so the coroutines cannot overlap.
        if (!IsDisabling && !IsInitializing && ValidaCampos())
        {
            StartCoroutine(Disabling(true));
        }
    }

    public void ButtonVoltar()
    {
        if (!IsDisabling && !IsInitializing)
        {
            StartCoroutine(Disabling(false));
        }
    }

    /// <summary>
    /// When editing of the purchase or stock field ends, the core case rewrites the text with the
    /// currency prefix and snaps the slider to the typed value. The staff field is not handled
    /// here.
    /// </summary>
    public void OnEndEdit(string campo)
    {
        switch(campo)
        {
            case "CompraMinimaIF":
                AlteraCampo("CompraMinima");
                break;
            case "EstoqueInicialIF":
                AlteraCampo("EstoqueInicial");
                break;
        }
    }

    /// <summary>
    /// Single entry point for UI events, keyed by string. IF keys parse a typed value and SL keys
    /// convert a slider fraction to a value. Both then defer to the bare key, which recomputes the
    /// dependants and writes every linked control with that pair's listeners off to avoid re-entry.
    /// Unknown keys are only logged.
    /// </summary>
    public void AlteraCampo(string campo)
    {
        switch(campo)
        {
            case "FuncionariosIF":
                // int.TryParse leaves _funcionarios at 0 when the text does not parse, and in that
                // case no other field is refreshed.
                if(int.TryParse(ifFuncionarios.text, out _funcionarios))
                {
                    AlteraCampo("Funcionarios");
                }
                break;
            case "FuncionariosSL":
                // Ignores slider events while the matching input field has focus, so a slider
                // moved by typing does not feed a truncated value back and overwrite the text.
                if(_gc.eventSystem.currentSelectedGameObject && _gc.eventSystem.currentSelectedGameObject.gameObject == ifFuncionarios.gameObject)
                {
                    return;
                }
                // Truncates: a fraction of 0.47 with 10 max staff gives 4, and the slider then
                // snaps back to 0.4.
                _funcionarios = (int)(slFuncionarios.value * _regiaoMatriz.PessoalMax);
                AlteraCampo("Funcionarios");
                break;
            case "Funcionarios":
                //Apaga os Eventos
                ifFuncionarios.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                slFuncionarios.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);

                //calcula etc
                _ativoImobilizado = _funcionarios * _regiaoMatriz.invEquipamento.CustoIndividual;
                _despesasPessoal = _funcionarios * _regiaoMatriz.SalarioMin;
                _despesasMensais = _regiaoMatriz.Despesas + _despesasPessoal;

                //Atualiza campos
                ifFuncionarios.text = _funcionarios.ToString();
                slFuncionarios.value = (float)_funcionarios / (float)_regiaoMatriz.PessoalMax;

                ifDespesasPessoal.text = "$ " + _despesasPessoal;
                slDespesasPessoal.value = slFuncionarios.value;

                ifDespesasMensais.text = "$ " + (_despesasMensais);
                slDespesasMensais.value = _despesasMensais / _despesasMensaisMax;

                ifAtivoImobilizado.text = "$ " + _ativoImobilizado;
                slAtivoImobilizado.value = slFuncionarios.value;

                _capitalDeGiroConsumido = _ativoImobilizado + _estoqueInicial;
                _capitalDeGiroAtual = _capitalDeGiroMax - _capitalDeGiroConsumido;
                ifCapitalDeGiro.text = "$ " + (_capitalDeGiroAtual);
                slCapitalDeGiro.value = _capitalDeGiroAtual / _capitalDeGiroMax;

                //Ativa os eventos
                ifFuncionarios.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                slFuncionarios.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                break;
            case "CompraMinimaIF":
                // The slider is set here with its listener live, which is why the CompraMinimaSL
                // case checks focus first. The text keeps its typed form until OnEndEdit.
                if (int.TryParse(NorvaTia.V_Extension.FromCurrencyStringToInt(ifCompraMinima.text), out _compraMinima))
                {
                    slCompraMinima.value = (float)_compraMinima / (float)_compraMinimaLimite;
                }
                break;
            case "CompraMinimaSL":
                if(_gc.eventSystem.currentSelectedGameObject && _gc.eventSystem.currentSelectedGameObject.gameObject == ifCompraMinima.gameObject)
                {
                    return;
                }
                // For example, 0.5 of a limit of 10000 gives 5000.
                _compraMinima = (int)(slCompraMinima.value * _compraMinimaLimite);
                AlteraCampo("CompraMinima");
                break;
            case "CompraMinima":
                //Apaga os Eventos
                ifCompraMinima.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                slCompraMinima.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                //Atualiza campos
                ifCompraMinima.text = "$ " + _compraMinima;
                slCompraMinima.value = (float)_compraMinima / (float)_compraMinimaLimite;
                //Ativa os eventos
                ifCompraMinima.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                slCompraMinima.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                break;
            case "EstoqueInicialIF":
                // Typing a stock value updates the working capital immediately, not only when
                // editing ends.
                if (int.TryParse(NorvaTia.V_Extension.FromCurrencyStringToInt(ifEstoqueInicial.text), out _estoqueInicial))
                {
                    slEstoqueInicial.value = _estoqueInicial / _regiaoMatriz.EstoqueArmazenavel;

                    //recalcula capital de giro
                    _capitalDeGiroConsumido = _ativoImobilizado + _estoqueInicial;
                    _capitalDeGiroAtual = _capitalDeGiroMax - _capitalDeGiroConsumido;
                    ifCapitalDeGiro.text = "$ " + ( _capitalDeGiroAtual);
                    slCapitalDeGiro.value = _capitalDeGiroAtual / _capitalDeGiroMax;
                }
                break;
            case "EstoqueInicialSL":
                if(_gc.eventSystem.currentSelectedGameObject && _gc.eventSystem.currentSelectedGameObject.gameObject == ifEstoqueInicial.gameObject)
                {
                    return;
                }
                // Stock scales against the region's storable stock, not against the company
                // maximum that ValidaCampos checks.
                _estoqueInicial = (int)(slEstoqueInicial.value * _regiaoMatriz.EstoqueArmazenavel);
                AlteraCampo("EstoqueInicial");
                break;
            case "EstoqueInicial":
                //Apaga os Eventos
                ifEstoqueInicial.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                slEstoqueInicial.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                //Atualiza campos
                ifEstoqueInicial.text = "$ " + _estoqueInicial;
                slEstoqueInicial.value = _estoqueInicial / _regiaoMatriz.EstoqueArmazenavel;
                //recalcula capital de giro
                _capitalDeGiroConsumido = _ativoImobilizado + _estoqueInicial;
                _capitalDeGiroAtual = _capitalDeGiroMax - _capitalDeGiroConsumido;
                ifCapitalDeGiro.text = "$ " + ( _capitalDeGiroAtual);
                slCapitalDeGiro.value = _capitalDeGiroAtual / _capitalDeGiroMax;
                //Ativa os eventos
                ifEstoqueInicial.onValueChange.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                slEstoqueInicial.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                break;
            default:
                Debug.Log(campo + " não foi registrado");
                break;
        }
    }
}
