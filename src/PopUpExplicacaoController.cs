/*
 * Shows an explanation pop-up anchored at a screen rectangle. It scales the pop-up in with
 * LeanTween and fades its CanvasGroup alpha in a coroutine, and Close fades it back out. Show and
 * Close share one fade loop: each call only resets the target and the timer, so a Close during a
 * fade-in reverses that fade instead of starting a second coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public enum DirecaoPopUpExplicacao
{
	InferiorDireita,
	SuperiorDireita,
	InferiorEsquerda,
	SuperiorEsquerda
}

public class PopUpExplicacaoController : MonoBehaviour
{
	public RectTransform PopUp;
	public Text Conteudo;

	public LeanTweenType easeIn;
	public LeanTweenType easeOut;
	public float delay = 0.5f;

	private AudioController _ac;
	private CanvasGroup _group;
	private bool _fadeToZero;
	private bool _fading;
	private float _fadeDelay;

	private void Awake()
	{
		_ac = GameController.GetInstance().GetAudioController();
		// The pop-up is switched on to fetch its CanvasGroup and then kept hidden until Show.
		PopUp.gameObject.SetActive(true);
		_group = PopUp.GetComponent<CanvasGroup>();
		PopUp.gameObject.SetActive(false);
	}

	public void Show(string message, Rect rect, DirecaoPopUpExplicacao direcao)
	{
		_ac.Play(_ac.asPopUpExplicacao);

		PopUp.sizeDelta = new Vector2(rect.width, rect.height);
		PopUp.transform.localScale = Vector3.zero;
		PopUp.gameObject.SetActive(true);

		// The direction gives a sign per axis. The pop-up is offset 15 units from the rect corner
		// and scaled to those signs, and the same signs are applied to the text's scale.
		Vector3 inversor = Vector3.zero;
		switch (direcao)
		{
			case DirecaoPopUpExplicacao.InferiorDireita:
				inversor = new Vector3(1, 1, 1);
				PopUp.position = new Vector3(rect.x - 15, rect.y + 15, 0);
				break;
			case DirecaoPopUpExplicacao.SuperiorDireita:
				inversor = new Vector3(1, -1, 1);
				PopUp.position = new Vector3(rect.x - 15, rect.y - 15, 0);
				break;
			case DirecaoPopUpExplicacao.InferiorEsquerda:
				inversor = new Vector3(-1, 1, 1);
				PopUp.position = new Vector3(rect.x + 15, rect.y + 15, 0);
				break;
			case DirecaoPopUpExplicacao.SuperiorEsquerda:
				inversor = new Vector3(-1, -1, 1);
				PopUp.position = new Vector3(rect.x + 15, rect.y - 15, 0);
				break;
		}

		// Zeroes the local z after the world position is set, keeping the pop-up on its parent's
		// plane.
		PopUp.localPosition -= Vector3.forward * PopUp.localPosition.z;

		Conteudo.text = message;
		Conteudo.transform.localScale = inversor;

		LeanTween.scale(PopUp.gameObject, inversor, delay).setEase(easeIn);

		StartFadeAlpha(false);
	}

	void StartFadeAlpha(bool toZero)
	{
		_fadeToZero = toZero;
		_fadeDelay = 0f;

		if (!_fading)
			StartCoroutine(FadeAlpha());
	}

	IEnumerator FadeAlpha()
	{
		_fading = true;
		while (_fadeDelay < delay)
		{
			// The 1.25 factor makes the fade finish in delay/1.25 seconds, so the default 0.5
			// gives 0.4 s.
			_fadeDelay += Time.deltaTime * 1.25f;

			if (_fadeToZero)
				_group.alpha = Mathf.Lerp(1f, 0f, _fadeDelay / delay);
			else
				_group.alpha = Mathf.Lerp(0f, 1f, _fadeDelay / delay);

			yield return null;
		}

		// Snaps to the exact end alpha, because the last Lerp step may overshoot the range, and
		// hides the object only after a fade-out.
		_group.alpha = _fadeToZero ? 0 : 1;
		if (_fadeToZero)
			PopUp.gameObject.SetActive(false);
		_fading = false;
	}

	public void Close()
	{
		StartFadeAlpha(true);
	}
}
