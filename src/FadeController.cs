/*
 * Covers a screen change with a fade: the overlay fades in and holds, the target screen is set
 * while it is covered, then the overlay fades out and is hidden. Background audio is told to
 * change over the same duration.
 */
using UnityEngine;
using System.Collections;

public class FadeController : MonoBehaviour {
    public enum FadeTo {
        MainGame, ResumoDosDados, DetalhesDaEmpresa
    }

    public CanvasGroup GrupoFade;
    public float FadeAlphaDuration;
    public UnityEngine.UI.Text txtMensagemFade;

    AudioBackground _ab;

    void Start() {
        _ab = GameController.GetInstance().GetAudioController().GetComponentInChildren<AudioBackground>();
    }

    /// <summary>
    /// Only the MainGame fade shows a message; every other target clears it.
    /// </summary>
    public void StartFade(FadeTo fadeTo) {
        txtMensagemFade.text = fadeTo == FadeTo.MainGame ? "Montando Empresa" : string.Empty;
        StartCoroutine(Fade(fadeTo));
    }

    IEnumerator Fade(FadeTo fadeTo) {
        float _t = 0f;
        GameController.SetDefaultTimeScale();
        _ab.AlterarAudio(FadeAlphaDuration);
        
        GrupoFade.gameObject.SetActive(true);
        GrupoFade.alpha = 0f;
        while (_t < FadeAlphaDuration) {
            _t += Time.deltaTime;
            GrupoFade.alpha = Mathf.Lerp(0f, 1f, _t / FadeAlphaDuration);
            yield return null;
        }

        // Holds the opaque overlay while _t runs back below zero at twice real speed, about half
        // of FadeAlphaDuration; the fade-out then counts up from that value, which is close to
        // zero.
        while (_t > 0f) {
            _t -= Time.deltaTime * 2f;
            yield return null;
        }

        var telaController = GameController.GetInstance().GetTelaController();
        switch (fadeTo) {
            case FadeTo.MainGame:
                telaController.SetTela(EnumTelas.GerenciaEmpresa);
                break;
            case FadeTo.ResumoDosDados:
                telaController.SetTela(EnumTelas.Resumo);
                break;
            case FadeTo.DetalhesDaEmpresa:
                // The three detail screens are reset before DetalhesEmpresa is shown.
                telaController.GetTelaPerfil().Reset();
                telaController.GetTelaValores().Reset();
                telaController.GetTelaMapa().Reset();
                telaController.SetTela(EnumTelas.DetalhesEmpresa);
                break;
        }

        while (_t < FadeAlphaDuration) {
            _t += Time.deltaTime;
            GrupoFade.alpha = Mathf.Lerp(1f, 0f, _t / FadeAlphaDuration);
            yield return null;
        }

        GrupoFade.gameObject.SetActive(false);
    }

    void Update() {
    }
}
