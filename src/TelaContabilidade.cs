/*
 * Shows an accounting panel as a popup tied to the management screen's current tab, with the
 * displayed year chosen by left and right buttons. Awake caches the management screen and company
 * controller, and Start sets the panel up hidden. AbrirPainel and ButtonFechar both run
 * AnimarPainel, which flips the open flag and plays a scale tween with a matching fade. Update
 * closes the panel once the management tab stops being Contabilidade.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TelaContabilidade : MonoBehaviour
{
    public HolderContabilidade contabilidadeUI;
    GerenciaEmpresa _ge;
    EmpresaController _ec;
    bool _animando;
    bool _painelAberto;
    bool _wasInitialized;
    int _anoExibido;

    void Awake()
    {
        _ge = GameController.GetInstance().GetTelaController().GetTelaGerenciamento();
        _ec = GameController.GetInstance().GetEmpresaController();
    }
    void Start()
    {
        // Start may run after AtualizaTudo was already called from outside; the flag keeps that
        // earlier call a no-op and makes this setup run once.
        if (!_wasInitialized)
        {
            _wasInitialized = true;
            contabilidadeUI.Init(this);
            contabilidadeUI.MudaTela(1);
            contabilidadeUI.gameObject.SetActive(false);
            AtualizaTudo();
        }
    }
    void Update()
    {
        // If a close animation is still running, ButtonFechar returns early and this check simply
        // retries on the next frame.
        if (_painelAberto && _ge.TelaGerenciamento != GerenciaEmpresa.OpcaoTelaGerenciamento.Contabilidade)
        {
            ButtonFechar();
        }
    }

    #region PUBLIC

    public void AbrirPainel()
    {
        // While animating, repeated clicks are ignored so the open flag cannot be flipped twice
        // mid-tween.
        if (_animando)
            return;
        if (_painelAberto)
            return;

        AtualizaTudo();

        contabilidadeUI.btEsquerda.interactable = _anoExibido > 0;
        contabilidadeUI.btDireita.interactable = _anoExibido < _ec.AnoLimite - 1;

        StartCoroutine(AnimarPainel());
    }

    public void ButtonFechar()
    {
        if (_animando)
            return;
        if (!_painelAberto)
            return;

        // The tab is reset only if it is still Contabilidade, so a close triggered from Update
        // does not overwrite the tab the player switched to.
        if (_ge.TelaGerenciamento == GerenciaEmpresa.OpcaoTelaGerenciamento.Contabilidade)
            _ge.MudaTelaGerenciamento(GerenciaEmpresa.OpcaoTelaGerenciamento.none);

        StartCoroutine(AnimarPainel());
    }
    public void SomaAno(bool anoMais)
    {
        if (anoMais)
            _anoExibido++;
        else
            _anoExibido--;

        // With AnoLimite 3 and year index 2, pressing right gives 3, which clamps back to 2 and
        // leaves btDireita disabled.
        _anoExibido = Mathf.Clamp(_anoExibido, 0, _ec.AnoLimite - 1);

        contabilidadeUI.btEsquerda.interactable = _anoExibido > 0;
        contabilidadeUI.btDireita.interactable = _anoExibido < _ec.AnoLimite - 1;

        // The index is zero-based, so index 0 is shown as "Ano 1".
        contabilidadeUI.txtAno.text = "Ano " + (_anoExibido + 1);

        contabilidadeUI.AtualizaHistoricos(_anoExibido);
    }

    #endregion

    #region PRIVATE

    IEnumerator AnimarPainel()
    {
        _animando = true;
        // The flag flips before animating, so the branches below test the state being entered.
        _painelAberto = !_painelAberto;

        // The object must be active even when closing, or the closing tween and fade would not be
        // seen.
        contabilidadeUI.gameObject.SetActive(true);

        float aceleracao = 2;
        if (_painelAberto)
        {
            contabilidadeUI.Grupo.transform.localScale = new Vector3(_ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas);
            LeanTween.scale(contabilidadeUI.Grupo.gameObject, new Vector3(1, 1, 1), _ge.DuracaoAnimacaoTelas / aceleracao).setEase(_ge.easeOutTelas);
        }
        else
        {
            LeanTween.scale(contabilidadeUI.Grupo.gameObject, new Vector3(_ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas), _ge.DuracaoAnimacaoTelas / aceleracao).setEase(_ge.easeInTelas);
        }

        float t = 0;
        while (t < _ge.DuracaoAnimacaoTelas)
        {
            // The loop runs in time scaled by aceleracao, so the fade and the tween both take
            // DuracaoAnimacaoTelas / 2 seconds; alpha follows t as a share of the duration.
            t += Time.deltaTime * aceleracao;

            if (_painelAberto)
            {
                contabilidadeUI.Grupo.alpha = Mathf.Lerp(0, 1, t / _ge.DuracaoAnimacaoTelas);
            }
            else
            {
                contabilidadeUI.Grupo.alpha = Mathf.Lerp(1, 0, t / _ge.DuracaoAnimacaoTelas);
            }
            yield return null;
        }

        if (_painelAberto)
        {
            contabilidadeUI.Grupo.alpha = 1;
        }
        else
        {
            contabilidadeUI.Grupo.alpha = 0;
            // Scale is left at the minimum so the next opening starts from the same size.
            contabilidadeUI.Grupo.transform.localScale = new Vector3(_ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas);
            contabilidadeUI.gameObject.SetActive(false);
        }

        _animando = false;
    }

    public void AtualizaTudo()
    {
        // Before Start has run, the holder has not had Init called, so nothing is refreshed.
        if (_wasInitialized)
        {
            contabilidadeUI.AtualizaHistoricos(-1);
        }
    }

    #endregion
}
