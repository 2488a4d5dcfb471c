/*
 * Shows a monthly income statement with current figures next to the figures shown the time before.
 * Init stores the DRE and sets all current fields to a formatted zero with a blue result. Each
 * AtualizaPainel copies the current texts into the matching Prv fields and then writes the current
 * month's values, so the Prv column always shows the previous display. AbrirPainel and ButtonOK
 * start the same scale and fade coroutine in opposite directions, both ignored while it runs, and
 * closing finishes by switching the management screen to RelatorioRH.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TelaRelatorio : MonoBehaviour
{
    #region Variables
    public CanvasGroup GrupoGeral;
    public CanvasGroup GrupoFundo;
    public Text TxtReceita;
    public Text TxtImposto;
    public Text TxtCMV;
    public Text TxtDespesas;
    public Text TxtSalarios;
    public Text TxtReceitaFin;
    public Text TxtDespFin;
    public Text TxtResultado;
    public Text TxtReceitaPrv;
    public Text TxtImpostoPrv;
    public Text TxtCMVPrv;
    public Text TxtDespesasPrv;
    public Text TxtSalariosPrv;
    public Text TxtReceitaFinPrv;
    public Text TxtDespFinPrv;
    public Text TxtResultadoPrv;
    
    bool _animando;
    bool _painelAberto;
    EmpresaController _ec;
    GerenciaEmpresa _ge;
    DRE _dre;
    #endregion

    #region Funcoes Unity
    void Awake()
    {
        _ec = GameController.GetInstance().GetEmpresaController();
        _ge = GameController.GetInstance().GetTelaController().GetTelaGerenciamento();
    }
    #endregion

    #region Funcoes
    public void Init(DRE dre)
    {
        _dre = dre;
        // Zero is formatted as currency using GameController.NFI, the same format used for every
        // value below.
        string valorZerado = 0f.ToString("C", GameController.NFI);
        TxtReceita.text = valorZerado;
        TxtImposto.text = valorZerado;
        TxtCMV.text = valorZerado;
        TxtDespesas.text = valorZerado;
        TxtSalarios.text = valorZerado;
        TxtReceitaFin.text = valorZerado;
        TxtDespFin.text = valorZerado;
        TxtResultado.text = valorZerado;
        // Blue marks a result that has not yet been filled from any month.
        TxtResultado.color = GameController.CBlue;
    }
    public void AbrirPainel()
    {
        if (_animando)
            return;

        if (_painelAberto) return;
        StartCoroutine(AnimarPainel());
        // The coroutine runs up to its first yield before this line, so the panel's contents are
        // refreshed within the same call that starts the opening.
        AtualizaPainel();
    }
    public void AtualizaPainel()
    {
        // Copying must come before the overwrite below; otherwise both columns would show the same
        // month.
        TxtReceitaPrv.text = TxtReceita.text;
        TxtImpostoPrv.text = TxtImposto.text;
        TxtCMVPrv.text = TxtCMV.text;
        TxtDespesasPrv.text = TxtDespesas.text;
        TxtSalariosPrv.text = TxtSalarios.text;
        TxtReceitaFinPrv.text = TxtReceitaFin.text;
        TxtDespFinPrv.text = TxtDespFin.text;
        TxtResultadoPrv.text = TxtResultado.text;
        TxtResultadoPrv.color = TxtResultado.color;

        // Mes is counted from 1, so month 3 reads index 2; Mes must be between 1 and the number of
        // results.
        DRE.Resultado dr = _dre.Resultados[_ec.Mes - 1];
        TxtReceita.text = dr.Receita.ToString("C", GameController.NFI);
        TxtImposto.text = dr.Imposto.ToString("C", GameController.NFI);
        TxtCMV.text = dr.CMV.ToString("C", GameController.NFI);
        TxtDespesas.text = dr.Despesas.ToString("C", GameController.NFI);
        TxtSalarios.text = dr.SalarioEncargos.ToString("C", GameController.NFI);
        TxtReceitaFin.text = dr.ReceitasFin.ToString("C", GameController.NFI);
        TxtDespFin.text = dr.DespesasFin.ToString("C", GameController.NFI);
        TxtResultado.text = dr.ResultadoFinal.ToString("C", GameController.NFI);
        // A negative result is red; zero or positive is green.
        TxtResultado.color = dr.ResultadoFinal < 0f ? GameController.CRed : GameController.CGreen;
    }
    public void ButtonOK()
    {
        if (_animando)
            return;

        if (!_painelAberto) return;
        StartCoroutine(AnimarPainel());
    }
    IEnumerator AnimarPainel()
    {
        _animando = true;
        GrupoGeral.gameObject.SetActive(true);
        float aceleracao = 2f;
        // _painelAberto still holds the state before the animation and flips only after the loop,
        // so true here means closing.
        if (_painelAberto)
        {
            LeanTween.scale(GrupoGeral.gameObject, new Vector3(_ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas), _ge.DuracaoAnimacaoTelas / aceleracao).setEase(_ge.easeInTelas);
        }
        else
        {
            GrupoGeral.transform.localScale = new Vector3(_ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas);
            // The background is faded in only when opening; the closing path does not change it.
            GrupoFundo.gameObject.SetActive(true);
            GrupoFundo.alpha = 0f;
            LeanTween.scale(GrupoGeral.gameObject, new Vector3(1f, 1f, 1f), _ge.DuracaoAnimacaoTelas / aceleracao).setEase(_ge.easeOutTelas);
        }

        float t = 0f;
        // t rises at twice real speed, so with a duration of 1 the loop ends after 0.5 s, matching
        // the tween length of duration / 2; alpha follows t as a share of the duration.
        while (t < _ge.DuracaoAnimacaoTelas)
        {
            t += Time.deltaTime * aceleracao;
            if (_painelAberto)
            {
                GrupoGeral.alpha = Mathf.Lerp(1f, 0f, t / _ge.DuracaoAnimacaoTelas);
            }
            else
            {
                GrupoGeral.alpha = Mathf.Lerp(0f, 1f, t / _ge.DuracaoAnimacaoTelas);
                GrupoFundo.alpha = GrupoGeral.alpha;
            }
            yield return null;
        }
        _animando = false;
        // The flag flips after the loop, and _animando was already cleared one line earlier.
        _painelAberto = !_painelAberto;
        if (_painelAberto)
        {
            GrupoGeral.alpha = 1f;
        }
        else
        {
            GrupoGeral.alpha = 0f;
            GrupoGeral.transform.localScale = new Vector3(_ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas);
            GrupoGeral.gameObject.SetActive(false);
            // Closing leads the management screen to the RelatorioRH option.
            _ge.MudaTelaGerenciamento(GerenciaEmpresa.OpcaoTelaGerenciamento.RelatorioRH);
        }
    }
    #endregion
}
