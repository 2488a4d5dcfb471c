/*
 * Runs the login screen: it pops in by scaling from zero while fading in, and Entrar sends the
 * typed login and password through the login controller. The coroutine then waits on the static
 * Login.Logando flag, and on Login.Sucesso calls Disable, otherwise showing Login.Resposta in a
 * popup. Disable fades the group out, waits half a second more and switches to the company details
 * screen. LoginVisitante skips the credentials and goes straight to Disable.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TelaLogin : TelaBase
{
    #region Variables
    [Header("References")]
    public CanvasGroup Grupo;
    public LeanTweenType easeIn;
    public LeanTweenType easeOut;
    public InputField InputLogin;
    public InputField InputSenha;
    public float FadeAlphaDuration = 1f;
    #endregion
    #region Funcoes
    public override void Init()
    {
        base.Init();
        IsDisabling = false;
        _wasInitialized = false;
        StartCoroutine(Initialize());
    }
    public override void Disable()
    {
        base.Disable();
        StartCoroutine(Disabling());
    }

    IEnumerator Initialize()
    {
        float t = 0;
        IsInitializing = true;

        Grupo.gameObject.SetActive(true);

        // Starting from zero scale lets the tween grow the panel to full size while alpha rises
        // over the same duration.
        Grupo.transform.localScale = Vector3.zero;
        LeanTween.scale(Grupo.gameObject, new Vector3(1,1,1), FadeAlphaDuration).setEase(easeIn);
        while (t < FadeAlphaDuration)
        {
            t += Time.deltaTime;
            Grupo.alpha = Mathf.Lerp(0f, 1f, t / (FadeAlphaDuration));
            yield return null;
        }
        IsInitializing = false;
    }
    IEnumerator Disabling()
    {
        float t = 0;
        IsDisabling = true;
        while (t < FadeAlphaDuration)
        {
            t += Time.deltaTime;
            Grupo.alpha = Mathf.Lerp(1f, 0f, t / (FadeAlphaDuration));
            yield return null;
        }
        Grupo.gameObject.SetActive(false);
        // t continues from the fade, so the extra wait is half a second; with FadeAlphaDuration 1
        // it lasts until t reaches 1.5.
        while(t < FadeAlphaDuration+0.5f)
        {
            t += Time.deltaTime;
            yield return null;
        }
        _gc.GetTelaController().SetTela(EnumTelas.DetalhesEmpresa);
        IsDisabling = false;

    }
    IEnumerator LoginRoutine()
    {

        Login l = _gc.GetLoginController();

        l.Logar("6",InputLogin.text, InputSenha.text);

        // The group stops taking input while the request runs and is restored at 433 whatever the
        // outcome.
        Grupo.interactable = false;


        // Polled once per frame; the routine continues only after Login.Logando turns false.
        while(Login.Logando)
            yield return null;

        Grupo.interactable = true;

        if (Login.Sucesso)
        {
            Disable();
        }
        else
        {
            _gc.GetPopUpController().Show(Login.Resposta, string.Empty);
        }
    }
    /// <summary>
    /// Chamado pelo botão "Entrar", nessa tela
    /// </summary>
    public void ButtonOk()
    {
        if (IsDisabling || IsInitializing)
            return;

        StartCoroutine(LoginRoutine());
    }
    #endregion

    public void LoginVisitante()
    {
        // Only IsDisabling is checked, so a guest can leave even during the fade-in, unlike
        // ButtonOk.
        if (IsDisabling)
            return;

        Disable();
    }
}
