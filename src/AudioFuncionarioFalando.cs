/*
 * Plays footstep and speech sounds for one employee, using the male or the female clip set as
 * IsHomem chooses. PlayPassos and StopPassos switch isPlayingAny. While it is set, Update mutes
 * that set below normal speed and raises its pitch above normal speed. PlayFala starts speech and
 * stops that set's footsteps, but leaves isPlayingAny unchanged.
 */
using UnityEngine;

public class AudioFuncionarioFalando : MonoBehaviour {
	AudioController _ac;
	public bool IsHomem;
	bool isPlayingAny;
	
	void Awake () {
		_ac = GameController.GetInstance().GetAudioController();
	}
	
	public void PlayPassos() {
		if(IsHomem) {
			_ac.bgPassosMasculinos.Play();
		}
		else {
			_ac.bgPassosFemininos.Play();
		}
		// Only this flag turns on the per-frame mute and pitch sync in Update.
		isPlayingAny = true;
	}
	
	public void StopPassos() {
		if(IsHomem) {
			_ac.bgPassosMasculinos.Stop();
		}
		else {
			_ac.bgPassosFemininos.Stop();
		}
		isPlayingAny = false;
	}
	
	public void PlayFala() {
		if(IsHomem) {
			PlayHomemFalando();
		}
		else {
			PlayMulherFalando();
		}
	}
		
	void PlayHomemFalando() {
		_ac.asHomemFalando.Play();
		_ac.bgPassosMasculinos.Stop();
	}
	
	void PlayMulherFalando() {
		_ac.asMulherFalando.Play();
		_ac.bgPassosFemininos.Stop();
	}
	
	void Update() {
		if(isPlayingAny) {
			
			if(IsHomem) {
				// Speed 0 mutes, speed 1 plays at pitch 1, and any higher speed plays at pitch
				// 1.6.
				if(GameController.TimeScale < 1) {
					_ac.asHomemFalando.mute = true;
					_ac.bgPassosMasculinos.mute = true;
				}
				else {
					_ac.asHomemFalando.mute = false;
					_ac.bgPassosMasculinos.mute = false;
					if(GameController.TimeScale > 1) {
						_ac.asHomemFalando.pitch = 1.6f;
						_ac.bgPassosMasculinos.pitch = 1.6f;
					}
					else {
						_ac.asHomemFalando.pitch = 1f;
						_ac.bgPassosMasculinos.pitch = 1f;
					}
				}
			}
			else {
				if(GameController.TimeScale < 1) {
					_ac.asMulherFalando.mute = true;
					_ac.bgPassosFemininos.mute = true;
				}
				else {
					_ac.asMulherFalando.mute = false;
					_ac.bgPassosFemininos.mute = false;
					if(GameController.TimeScale > 1) {
						_ac.asMulherFalando.pitch = 1.6f;
						_ac.bgPassosFemininos.pitch = 1.6f;
					}
					else {
						_ac.asMulherFalando.pitch = 1f;
						_ac.bgPassosFemininos.pitch = 1f;
					}
				}
			}
		}
	}
}
