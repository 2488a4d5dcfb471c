/*
 * Slides a UI rectangle sideways by its own width when the pointer enters and slides it back when
 * the pointer leaves. One LeanTween is kept in CurrentTween, and it is cancelled before the
 * opposite move starts.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonLabelAnimation : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

	#region Declarations

	public RectTransform RectToMove;
	private LTDescr CurrentTween;
	private float _posInicial;
	private float _posFinal;

	public LeanTweenType tweenOutType = LeanTweenType.easeOutCubic;
	public LeanTweenType tweenInType = LeanTweenType.easeInCubic;

	public float Delay = 0.5f;

	#endregion	

	#region Updates

	void Start () {
		_posInicial = RectToMove.localPosition.x;
		_posFinal = _posInicial + RectToMove.rect.width;
	}
	
	void Update () {
		// The reference is dropped once the tween has run its full time, so the next hover starts
		// a fresh move lasting Delay.
		if (CurrentTween != null && CurrentTween.passed >= CurrentTween.time) {
			CurrentTween = null;
		}
	}

	public void OnPointerEnter(PointerEventData eventData) {
		// A reversal in mid-move lasts as long as the cancelled tween had run: leaving 0.2 s into
		// a 0.5 s slide returns in 0.2 s.
		float t = (CurrentTween == null ? Delay : CurrentTween.passed);
		if (CurrentTween != null) {
			CurrentTween.cancel();
		}
		CurrentTween = LeanTween.moveLocalX(RectToMove.gameObject, _posFinal, t).setEase(tweenOutType);
	}

	public void OnPointerExit(PointerEventData eventData) {
		float t = (CurrentTween == null ? Delay : CurrentTween.passed);
		if (CurrentTween != null) {
			CurrentTween.cancel();
		}
		CurrentTween = LeanTween.moveLocalX(RectToMove.gameObject, _posInicial, t).setEase(tweenInType);
	}

	#endregion
}
