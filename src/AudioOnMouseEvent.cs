/*
 * Plays hover and press sounds on pointer events. When the object has a Button, the sounds play
 * only while it is interactable; without one they always play.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AudioOnMouseEvent : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler {
	
	AudioController _ac;
	Button _button;
	bool _wasInitialized;
	
	// Use this for initialization
	void Start () {
		
		// The flag makes any call to Start after the first do nothing.
		if(_wasInitialized)
			return;
		
		_wasInitialized = true;
		_ac = GameController.GetInstance().GetAudioController();
		_button = GetComponent<Button>();
	}
	
	public void OnPointerEnter(PointerEventData eventData) {
		if(_button == null)
			_ac.Play(_ac.asMouseOver);
		else if(_button.interactable)
			_ac.Play(_ac.asMouseOver);
	}
	
	public void OnPointerDown(PointerEventData eventData) {
		if(_button == null)
			_ac.Play(_ac.asMouseClick);
		else if(_button.interactable)
			_ac.Play(_ac.asMouseClick);
	}
}
