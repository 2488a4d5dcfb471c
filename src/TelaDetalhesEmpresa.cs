/*
 * Shows a form for the company and player names, sliding it in horizontally while fading it in.
 * ButtonOk checks that both fields are filled, writes the company name into every TextMesh under
 * TextHolders, then Disable slides the form out to the left and switches to profile selection.
 * _respondido records that the form was submitted once, so later openings slide in from the left
 * instead of the right.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tela que insere os detalhes do Jogador (Nome de Usuario e Nome de Empresa)
/// </summary>
public class TelaDetalhesEmpresa : TelaBase
{
    public CanvasGroup Grupo;

    public InputField NomeDaEmpresa;
    public InputField NomeDoJogador;
    public Button BtOk;

    public GameObject TextHolders;

    bool _respondido;

    public float FadeAlphaDuration = 1f;

    public override void Init()
    {
        base.Init();
        // Flags are reset before the coroutine so ButtonOk is blocked from the first frame through
        // IsInitializing.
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
        // Offset is half of 960 plus the panel width, positive before the first submission and
        // negative after; with width 400 that is 680 or minus 680.
        Grupo.transform.localPosition = (_respondido ? -1 : 1) * Vector3.right * ((960 + Grupo.GetComponent<RectTransform>().rect.width) / 2);
        LeanTween.moveLocalX(Grupo.gameObject, 0f, FadeAlphaDuration).setEase(_gc.GetTelaController().TweenOutTelaPerfil);
        while (t < FadeAlphaDuration)
        {
            t += Time.deltaTime;
            Grupo.alpha = Mathf.Lerp(0f, 1f, t / FadeAlphaDuration);
            yield return null;
        }
        IsInitializing = false;
        // In debug mode the fields are filled and submitted automatically; this runs after
        // IsInitializing is cleared so ButtonOk is not rejected.
        if (GameController.IsDebug)
        {
            NomeDaEmpresa.text = "Empresa Exemplo";
            NomeDoJogador.text = "Jogador";
            ButtonOk();
        }
    }

    IEnumerator Disabling()
    {
        float t = 0;
        IsDisabling = true;
        // Marks the form as answered, which makes the next Init slide it in from the left.
        _respondido = true;
        LeanTween.moveLocalX(Grupo.gameObject, -(960 + Grupo.GetComponent<RectTransform>().rect.width) / 2, FadeAlphaDuration).setEase(_gc.GetTelaController().TweenInTelaPerfil);
        ConfiguraPerfil perfil = _gc.GetTelaController().GetTelaPerfil();
        perfil.TelaInicial = 0;
        // The screen change is requested at the start, so the profile screen appears while this
        // form is still fading out.
        _gc.GetTelaController().SetTela(EnumTelas.SelecaoPerfil);
        while (t < FadeAlphaDuration)
        {
            t += Time.deltaTime;
            Grupo.alpha = Mathf.Lerp(1f, 0f, t / FadeAlphaDuration);
            yield return null;
        }
        Grupo.gameObject.SetActive(false);
        IsDisabling = false;
    }

    public void ButtonOk()
    {
        // Clicks during either transition are ignored.
        if (IsDisabling || IsInitializing)
            return;
        if (string.IsNullOrEmpty(NomeDaEmpresa.text))
        {
            _gc.GetPopUpController().Show("Por favor, coloque um nome para sua empresa", string.Empty);
            return;
        }
        if (string.IsNullOrEmpty(NomeDoJogador.text))
        {
            _gc.GetPopUpController().Show("Por favor, preencha seu nome", string.Empty);
            return;
        }
        // Every TextMesh below TextHolders receives the company name, including those on nested
        // children.
        TextMesh[] textMeshes = TextHolders.GetComponentsInChildren<TextMesh>();
        if (textMeshes != null)
        {
            for (int i = 0; i < textMeshes.Length; i++)
            {
                textMeshes[i].text = NomeDaEmpresa.text;
            }
        }
        Disable();
    }
}
