using UnityEngine;

/// <summary>
/// Plays a close sound on returning to the main view (none) and an open sound on any other
/// screen change.
/// </summary>
public class AudioOnWindowChange : MonoBehaviour {
	AudioController _ac;
	GerenciaEmpresa _ge;
	GerenciaEmpresa.OpcaoTelaGerenciamento _telaGerenciamentoAtual;
	
	// Use this for initialization
	void Awake () {
		_ac = GameController.GetInstance().GetAudioController();	
		_ge = GameController.GetInstance().GetTelaController().GetTelaGerenciamento();		
	}
	
	void Update() {
		// Polls each frame and plays only on a change, so a screen that stays put sounds once.
		if(_telaGerenciamentoAtual != _ge.TelaGerenciamento) {
			_telaGerenciamentoAtual = _ge.TelaGerenciamento;
			if(_telaGerenciamentoAtual == GerenciaEmpresa.OpcaoTelaGerenciamento.none)
				_ac.Play(_ac.asWindowClose);
			else
				_ac.Play(_ac.asWindowOpen);
		}
	}
}
