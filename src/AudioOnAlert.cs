/*
 * Plays the alert once, then again each time a little over one second has passed, until Repeticoes
 * extra plays have run; Repeticoes 2 gives three plays in all.
 */
using UnityEngine;
using System.Collections;

public class AudioOnAlert : MonoBehaviour {
	AudioController _ac;
	public int Repeticoes;
	
	// Use this for initialization
	void Start () {
		_ac = GameController.GetInstance().GetAudioController();	
	}
	
	public void ThrowAlert () {
		StartCoroutine(Alert());
	}
	
	IEnumerator Alert() {
		int r = 0;
		float timer = 0;
		float timerDefault = 1;
		
		_ac.Play(_ac.asAlert);
		
		while(r < Repeticoes) {
			timer += Time.deltaTime;
			if(timer > timerDefault) {
				timer = 0;
				r++;
				
				_ac.Play(_ac.asAlert);
			}
			yield return null;
		}
	}
}
