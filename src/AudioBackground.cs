/*
 * Switches background music between the main game and the configuration screen, and keeps the
 * employees' track in step with game speed. AlterarAudio(bool) mutes and unmutes the tracks at
 * once. AlterarAudio(float) fades the current track out, flips _mainGame, and then fades the other
 * track in over the same duration. Update changes the pitch and mute of bgFuncionarios whenever
 * GameController.TimeScale changes while the main game is active.
 */
using UnityEngine;
using System.Collections;

public class AudioBackground : MonoBehaviour {
	
	AudioController _ac;
	int _currentTimeScale;
	bool _mainGame;
	/// <summary>
	/// The inspector volumes, read once in Awake, which serve as the full-volume targets of every
	/// fade.
	/// </summary>
	float volConfig, volGame;
	
	void Awake () {
		_ac = GameController.GetInstance().GetAudioController();	
		_currentTimeScale = GameController.TimeScale;
		volConfig = _ac.bgConfiguracao.volume;
		volGame = _ac.bgMainGame.volume;
	}
	
	public void AlterarAudio(float duracao) {
		StartCoroutine(DesligarAudio(duracao));
	}
	
	public void AlterarAudio(bool mainGame) {
		_mainGame = mainGame;
		
		if(mainGame) {
			_ac.bgMainGame.mute = false;
			_ac.bgFuncionarios.mute = false;
			_ac.bgConfiguracao.mute = true;
		}
		else {
			_ac.bgMainGame.mute = true;
			_ac.bgFuncionarios.mute = true;
			_ac.bgConfiguracao.mute = false;
		}
	}
	
	IEnumerator DesligarAudio(float duracao) {
		float t = duracao;
		AudioSource audioSource = _mainGame ? _ac.bgMainGame : _ac.bgConfiguracao;
		float volume = _mainGame ? volGame : volConfig;
		
		if(_mainGame) {
			_ac.bgFuncionarios.Stop();
		}
		
		while(t>0) {
			// t counts down from duracao, so t/duracao goes from 1 to 0; with duracao 2 and t at 1
			// the volume is half of full.
			audioSource.volume = Mathf.Lerp(0, volume, t/duracao);
			t-=Time.deltaTime;
			yield return null;
		}
		
		audioSource.mute = true;
		// Flipping here makes IniciarAudio pick the other track.
		_mainGame = !_mainGame;
		
		StartCoroutine(IniciarAudio(duracao));
	}
	
	IEnumerator IniciarAudio(float duracao) {
		float t = 0;
		AudioSource audioSource = _mainGame ? _ac.bgMainGame : _ac.bgConfiguracao;
		float volume = _mainGame ? volGame : volConfig;
		
		audioSource.volume = 0f;
		audioSource.mute = false;
		
		while(t<duracao) {
			audioSource.volume = Mathf.Lerp(0, volume, t/duracao);
			t+=Time.deltaTime;
			yield return null;
		}
		if(_mainGame) {
			_ac.bgFuncionarios.Play();
		}
		// Set exactly, because the last Lerp step stops short of t/duracao reaching 1.
		audioSource.volume = volume;
	}
	
	void Update() {
		if(_mainGame && _currentTimeScale != GameController.TimeScale) {
			_currentTimeScale = GameController.TimeScale;
				
			if(_currentTimeScale > 0) {
				_ac.bgFuncionarios.mute = false;
				// Speeds above 1 give 1 plus 0.1 per step, so speed 3 gives pitch 1.3, and speed 1
				// keeps pitch 1.
				_ac.bgFuncionarios.pitch = _currentTimeScale > 1 ? 1f + (_currentTimeScale * 0.1f) : _currentTimeScale;
			}
			else {
				_ac.bgFuncionarios.mute = true;
			}
		}
	}
	
}
