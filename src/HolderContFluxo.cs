/*
 * Shows a year of monthly cash flow in a grid that toggles between an inflow view and an outflow
 * view. Init finds the FluxoDeCaixa under the accounting screen, builds the Text fields and wires
 * two buttons to MudaVisualizacao. It then leaves the holder inactive in the inflow view.
 * MudaVisualizacao and AtualizaHistorico share the remembered year and view flag, so switching
 * views redraws the same year.
 */
using UnityEngine;
using UnityEngine.UI;

public class HolderContFluxo : MonoBehaviour {

	#region Declarations

	public GameObject goEntrada;
	public GameObject goSaida;
	public RectTransform rtCampoReferencia;
	public Button btEntrada;
	public Button btSaida;

	[HideInInspector]
	public Text[] txtCamposHistorico;
	 
	int _ano;
	bool _mostrandoEntradas;
	FluxoDeCaixa _fluxo;

	#endregion

	#region Inicia / Atualiza

	public void Init(TelaContabilidade controller){
		this.gameObject.SetActive (true);
		_fluxo = controller.GetComponentInChildren<FluxoDeCaixa> ();
		txtCamposHistorico = GameController.CriaListaCampos(rtCampoReferencia, rtCampoReferencia.transform.parent.gameObject, 8, 64.17f, 19.5f);
		// Replacing the click events discards any listeners set earlier, leaving only the one
		// added here on each button.
		btEntrada.onClick = new Button.ButtonClickedEvent ();
		btEntrada.onClick.AddListener (delegate() {
			MudaVisualizacao(true);
		});
		btSaida.onClick = new Button.ButtonClickedEvent ();
		btSaida.onClick.AddListener (delegate() {
			MudaVisualizacao(false);
		});
		// If no year has been set yet, _ano is zero, so this first draw reads months 0 to 11.
		MudaVisualizacao (true);
		this.gameObject.SetActive (false);
	}

	public void MudaVisualizacao(bool mostrarEntradas){
		this._mostrandoEntradas = mostrarEntradas;
		// The button for the view already shown is disabled, so only the other one can be clicked.
		btEntrada.interactable = !_mostrandoEntradas;
		btSaida.interactable = _mostrandoEntradas;
		goEntrada.SetActive (mostrarEntradas);
		goSaida.SetActive (!mostrarEntradas);
		AtualizaHistorico (_ano);
	}

	public void AtualizaHistorico(){
		AtualizaHistorico (_ano);
	}

	public void AtualizaHistorico(int ano){
		// Needs m_AlMeses to hold at least 12*(ano+1) months and the field array at least 96
		// entries, since each month writes eight consecutive slots.
		_ano = ano;
		int contador = -1;
		if (_mostrandoEntradas == true) {
			for (int i = _ano * 12; i < 12 + _ano * 12; i++) {
				FluxoDoMes mes = _fluxo.m_oManager.m_AlMeses [i];
				contador++;txtCamposHistorico[contador].text = mes.m_fSaldoInicial.ToString("C", GameController.NFI);
				contador++;txtCamposHistorico[contador].text = mes.m_fEntradas.ToString("C", GameController.NFI);
				contador++;txtCamposHistorico[contador].text = mes.m_fReceitaFinanceira.ToString("C", GameController.NFI);
				contador++;txtCamposHistorico[contador].text = mes.m_fAplicacoes.ToString("C", GameController.NFI);
				contador++;txtCamposHistorico[contador].text = mes.m_fEmprestimo.ToString("C", GameController.NFI);
				contador++;txtCamposHistorico[contador].text = mes.m_fEntradasTotal.ToString("C", GameController.NFI);
				contador++;txtCamposHistorico[contador].text = mes.m_fSaidasTotal.ToString("C", GameController.NFI);
				contador++;txtCamposHistorico[contador].text = mes.m_fSaldoFinal.ToString("C", GameController.NFI);
			}
		} else {
			for (int i = _ano * 12; i < 12 + _ano * 12; i++) {
				FluxoDoMes mes = _fluxo.m_oManager.m_AlMeses [i];
				contador++;txtCamposHistorico[contador].text = mes.m_fSaldoInicial.ToString("C", GameController.NFI);
				contador++;txtCamposHistorico[contador].text = mes.m_fImpostosSaida.ToString("C", GameController.NFI);
				contador++;txtCamposHistorico[contador].text = mes.m_fComprasSaida.ToString("C", GameController.NFI);
				contador++;txtCamposHistorico[contador].text = mes.m_fSalarioEncargosSaida.ToString("C", GameController.NFI);
				// Both views share the first row and the last two. Here the fifth row sums rent
				// and the other expenses.
				contador++;txtCamposHistorico[contador].text = (mes.m_fDespesaComAluguel + mes.m_fDespesasDemais).ToString("C", GameController.NFI);
				contador++;txtCamposHistorico[contador].text = mes.m_fDespesaFinanceiras.ToString("C", GameController.NFI);
				contador++;txtCamposHistorico[contador].text = mes.m_fSaidasTotal.ToString("C", GameController.NFI);
				contador++;txtCamposHistorico[contador].text = mes.m_fSaldoFinal.ToString("C", GameController.NFI);
			}
		}
	}
}
#endregion
