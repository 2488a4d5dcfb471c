/*
 * Plays the door enter and exit sounds, each at pitch 1.6 when the game runs above normal speed
 * and at pitch 1 otherwise.
 */
using UnityEngine;

public class AudioPorta : MonoBehaviour {
	AudioController _ac;
	
	void Awake () {
		_ac = GameController.GetInstance().GetAudioController();
	}
	public void PlayEntrar() {
		if(GameController.TimeScale > 1)
			_ac.asPortaEntrar.pitch = 1.6f;
		else 
			_ac.asPortaEntrar.pitch = 1f;
		_ac.Play(_ac.asPortaEntrar);
	}
	public void PlaySair() {
		if(GameController.TimeScale > 1)
			_ac.asPortaSair.pitch = 1.6f;
		else 
			_ac.asPortaSair.pitch = 1f;
		_ac.Play(_ac.asPortaSair);
	}
}
