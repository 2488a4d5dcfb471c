/*
 * Opens and closes a panel by tweening its scale between the minimum screen scale and 1 while
 * fading its alpha, with a screen blocker whose alpha follows the panel's. AbrirPainel acts only
 * when the panel is closed and ButtonFechar only when it is open, and both are ignored while an
 * animation runs. Duration, minimum scale and eases come from the management screen fetched in
 * Awake.
 */
using System.Collections;
using UnityEngine;

public class TelaCreditos : TelaBase
{
    public CanvasGroup Grupo;
    public CanvasGroup BlockScreen;

    GerenciaEmpresa _ge;
    bool _animando;
    bool _painelAberto;

    void Awake()
    {
        _ge = GameController.GetInstance().GetTelaController().GetTelaGerenciamento();
    }

    public void AbrirPainel()
    {
        if (_animando)
            return;

        if (_painelAberto)
            return;
        StartCoroutine(AnimarPainel());
    }

    public void ButtonFechar()
    {
        if (_animando)
            return;

        if (!_painelAberto)
            return;

        StartCoroutine(AnimarPainel());
    }

    IEnumerator AnimarPainel()
    {
        _animando = true;
        // The flag flips at the start, so inside this coroutine true means opening.
        _painelAberto = !_painelAberto;
        BlockScreen.gameObject.SetActive(true);
        Grupo.gameObject.SetActive(true);
        // The tween lasts half the duration and t grows at twice real time, so fade and scale end
        // together.
        float aceleracao = 2f;
        if (_painelAberto)
        {
            Grupo.transform.localScale = new Vector3(_ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas);
            LeanTween.scale(Grupo.gameObject, new Vector3(1f, 1f, 1f), _ge.DuracaoAnimacaoTelas / aceleracao).setEase(_ge.easeOutTelas);
        }

        else
        {
            LeanTween.scale(Grupo.gameObject, new Vector3(_ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas), _ge.DuracaoAnimacaoTelas / aceleracao).setEase(_ge.easeInTelas);
        }
        float t = 0f;
        while (t < _ge.DuracaoAnimacaoTelas)
        {
            t += Time.deltaTime * aceleracao;
            if (_painelAberto)
                Grupo.alpha = Mathf.Lerp(0f, 1f, t / _ge.DuracaoAnimacaoTelas);
            else
                Grupo.alpha = Mathf.Lerp(1f, 0f, t / _ge.DuracaoAnimacaoTelas);
            BlockScreen.alpha = Grupo.alpha;
            yield return null;
        }
        // Final values are set exactly after the loop; on close, scale returns to the minimum and
        // both objects are turned off, ready for the next opening.
        if (_painelAberto)
        {
            Grupo.alpha = 1f;
        }
        else
        {
            Grupo.alpha = 0f;
            Grupo.transform.localScale = new Vector3(_ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas);
            Grupo.gameObject.SetActive(false);
            BlockScreen.gameObject.SetActive(false);
        }
        BlockScreen.alpha = Grupo.alpha;
        _animando = false;
    }
}
