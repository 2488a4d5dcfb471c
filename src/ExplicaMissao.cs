/*
 * Shows a text resource on a panel that scales and fades in. When OK is pressed or Return is hit,
 * the panel fades out and the DetalhesEmpresa screen is shown. IsInitializing and IsDisabling
 * guard ButtonOK, so input is ignored while either animation runs.
 */
using System.Collections.Generic;
using System.Collections;
using System.Xml.XPath;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class ExplicaMissao : TelaBase {

    public UnityEngine.UI.Text TextoConteudo;
    public CanvasGroup Grupo;
    public LeanTweenType easeIn;
    public LeanTweenType easeOut;
    public float FadeAlphaDuration = 1f; // tempo pra fazer o fade

    public override void Init() {
        base.Init();
        Load();
        IsDisabling = false;
        _wasInitialized = false;
        StartCoroutine(Initialize());
    }


    private IEnumerator Initialize() {
        float t = 0f;
        IsInitializing = true;
        Grupo.gameObject.SetActive(true);
        Grupo.transform.localScale = Vector3.zero;
        LeanTween.scale(Grupo.gameObject, new Vector3(1f, 1f, 1f), FadeAlphaDuration).setEase(easeIn);
        // Alpha is stepped by hand over the same duration as the LeanTween scale. On the last
        // frame t can pass the duration, and Lerp clamps the ratio to 1.
        while (t < FadeAlphaDuration) {
            t += Time.deltaTime;
            Grupo.alpha = Mathf.Lerp(0f, 1f, t / FadeAlphaDuration);
            yield return null;
        }
        IsInitializing = false;
    }

    public void Load() {      
        TextAsset textAsset = Resources.Load("Data/TextMissao", typeof(TextAsset)) as TextAsset;
        // If Data/TextMissao is missing, Resources.Load returns null and this line throws.
        this.TextoConteudo.text = textAsset.text;
    }
    private IEnumerator Disabling() {
        float t = 0f;
        IsDisabling = true;
        while (t < FadeAlphaDuration) {
            t += Time.deltaTime;
            Grupo.alpha = Mathf.Lerp(1f, 0f, t / FadeAlphaDuration);
            yield return null;
        }
        Grupo.gameObject.SetActive(false);
		// The screen switches only after the fade has finished and the panel is hidden.
		_gc.GetTelaController ().SetTela (EnumTelas.DetalhesEmpresa);
        IsDisabling = false;
    }
    public void ButtonOK() {
        if (!IsDisabling && !IsInitializing) {
            StartCoroutine(Disabling());
        }
    }
    void Update() {

        if (Input.GetKeyDown(KeyCode.Return)) {
            ButtonOK();
        }
    }

}
