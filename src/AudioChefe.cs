/*
 * Plays the boss speech sound, at a raised pitch while the game runs faster than normal speed.
 */
using UnityEngine;

public class AudioChefe : MonoBehaviour {
	AudioController _ac;
	
	void Awake () {
		_ac = GameController.GetInstance().GetAudioController();
	}
	public void PlayFala() {
		if(GameController.TimeScale > 1)
			_ac.asChefeFala.pitch = 1.6f;
		else 
			_ac.asChefeFala.pitch = 1f;
		
		_ac.Play(_ac.asChefeFala);
	}
}
