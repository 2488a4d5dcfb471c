/*
 * Shows a year of income-statement results as a grid of currency texts. Init finds the DRE
 * component under the accounting screen and builds the Text fields, and AtualizaHistorico fills
 * them from DRE.Resultados. The year is remembered so the parameterless overload can redraw it.
 */
using UnityEngine;
using UnityEngine.UI;

public class HolderContDRE : MonoBehaviour {

	#region Declarations

	public RectTransform rtCampoReferencia;

	[HideInInspector]
	public Text[] txtCamposHistorico;

	DRE _dre;
	int _ano;

	#endregion

	#region Inicia / Atualiza

	public void Init(TelaContabilidade controller){
		// The holder is switched on while its fields are created, then hidden again at the end of
		// Init.
		this.gameObject.SetActive (true);
		_dre = controller.GetComponentInChildren<DRE> ();
		txtCamposHistorico = GameController.CriaListaCampos(rtCampoReferencia, rtCampoReferencia.transform.parent.gameObject, 8, 64.17f, 19.5f);
		this.gameObject.SetActive (false);
	}

	public void AtualizaHistorico(){
		AtualizaHistorico (_ano);
	}

	public void AtualizaHistorico(int ano){
		if (_dre.Resultados == null) {
			return;
		}
		if (_dre.Resultados.Count < 1) {
			return;
		}
		_ano = ano;
		int contador = -1;
		// Each month of the year fills eight consecutive slots, so ano 1 reads Resultados 12 to 23
		// into slots 0 to 95.
		for (int i = ano*12; i < 12 + ano*12; i++) {
			contador++;txtCamposHistorico[contador].text =  _dre.Resultados[i].Receita.ToString("C", GameController.NFI);
			contador++;txtCamposHistorico[contador].text =  _dre.Resultados[i].Imposto.ToString("C", GameController.NFI);
			contador++;txtCamposHistorico[contador].text =  _dre.Resultados[i].CMV.ToString("C", GameController.NFI);
			contador++;txtCamposHistorico[contador].text =  _dre.Resultados[i].Despesas.ToString("C", GameController.NFI);
			contador++;txtCamposHistorico[contador].text =  _dre.Resultados[i].SalarioEncargos.ToString("C", GameController.NFI);
			contador++;txtCamposHistorico[contador].text =  _dre.Resultados[i].ReceitasFin.ToString("C", GameController.NFI);
			contador++;txtCamposHistorico[contador].text =  _dre.Resultados[i].DespesasFin.ToString("C", GameController.NFI);
			contador++;txtCamposHistorico[contador].text =  _dre.Resultados[i].ResultadoFinal.ToString("C", GameController.NFI);
		}
	}
	#endregion
}
