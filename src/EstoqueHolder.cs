/*
 * Shows a fraction of a stock group's boxes by turning their renderers on or off.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class EstoqueHolder : MonoBehaviour {

	public int id;
	List<Renderer> _caixas;
	GameObject _holder;
	int _reference;
	// Use this for initialization
	public void Init () {
		_reference = -1;
		_holder = gameObject;	
		_caixas = new List<Renderer>();
			
		foreach(var caixa in _holder.GetComponentsInChildren(typeof(Renderer), true)) {
			_caixas.Add((Renderer)caixa);
		}
		
		// Sorting by name in descending order sets which boxes are shown first.
		_caixas = (from caixa in _caixas
				 orderby caixa.name descending
				 select caixa).ToList();
	}
	
	public void SetaGrupo(bool ativo) {
		_holder.SetActive(ativo);
	}
	
	public void SetaCaixas(float percentual) {
		SetaGrupo(true);
		// _reference is the truncated box count plus one: 0.5 of 10 boxes gives 6 shown, and 1
		// shows all. A repeat value skips the loop, and the -1 set in Init makes the first call
		// always run.
		if(_reference == (int)((percentual*_caixas.Count))+1) {
			return;
		}
		else {
			_reference = (int)((percentual*_caixas.Count))+1;
			
			for(int i=0;i<_caixas.Count; i++) {
				_caixas[i].enabled = i+1 <= _reference;
			}
		}
	}
}
