/*
 * Shows twelve monthly balance-sheet snapshots for one year from BalancoHistorico.Historico,
 * toggling between an asset view and a liability view with two buttons. Init marks the holder as
 * initialized, finds the balance component, builds the Text grid and wires the buttons, then hides
 * the holder. MudaVisualizacao stores the view flag and redraws the remembered year through
 * AtualizaHistorico. AtualizaHistorico does nothing before Init, or while the history is null or
 * empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class HolderContHistBalancete : MonoBehaviour {

	#region Declarations

	public GameObject goAtivos;
	public GameObject goPassivo;
	public RectTransform rtCampoReferencia;
	public Button btAtivo;
	public Button btPassivo;

	[HideInInspector]
	public Text[] txtCamposHistorico;

	int _ano;
	bool _mostrandoAtivos;
	bool _wasInitialized = false;

	BalancoHistorico _balancete;
		
	#endregion

	#region Inicializa / Atualiza

	public void Init(TelaContabilidade controller){
		// This is set before the MudaVisualizacao call below, so that call can already draw year
		// zero if history exists.
		_wasInitialized = true;
		this.gameObject.SetActive (true);
		_balancete = controller.GetComponentInChildren<BalancoHistorico> ();
		txtCamposHistorico = GameController.CriaListaCampos(rtCampoReferencia, rtCampoReferencia.transform.parent.gameObject, 8, 64.17f, 19.5f);
		btAtivo.onClick = new Button.ButtonClickedEvent ();
		btAtivo.onClick.AddListener (delegate() {
			MudaVisualizacao(true);
		});
		btPassivo.onClick = new Button.ButtonClickedEvent ();
		btPassivo.onClick.AddListener (delegate() {
			MudaVisualizacao(false);
		});
		MudaVisualizacao (true);
		this.gameObject.SetActive (false);
	}

	public void MudaVisualizacao(bool mostraAtivos){
		this._mostrandoAtivos = mostraAtivos;
		btAtivo.interactable = !mostraAtivos;
		btPassivo.interactable = mostraAtivos;
		goAtivos.SetActive (mostraAtivos);
		goPassivo.SetActive (!mostraAtivos);
		AtualizaHistorico (_ano);
	}

	public void AtualizaHistorico(){
		AtualizaHistorico (_ano);
	}

	public void AtualizaHistorico(int ano){
		if (_wasInitialized == false) {
			return;
		}
		if (_balancete.Historico == null) {
			return;
		}
		if (_balancete.Historico.Count < 1) {
			return;
		}
		// The year is stored only after the guards pass, so a rejected call keeps the previous
		// year for later redraws.
		_ano = ano;
		// Eight slots per month make 96 slots per year; ano 2 reads Historico 24 to 35.
		int contador = -1;
		if (_mostrandoAtivos == true) {
			for (int i = _ano * 12; i < 12 + _ano * 12; i++) {
				contador++;txtCamposHistorico[contador].text = _balancete.Historico[i].Banco.ToString("C", GameController.NFI);
				contador++;txtCamposHistorico[contador].text = _balancete.Historico[i].Aplicacoes.ToString("C", GameController.NFI);
				contador++;txtCamposHistorico[contador].text = _balancete.Historico[i].DuplicatasRecebiveis.ToString("C", GameController.NFI);
				contador++;txtCamposHistorico[contador].text = _balancete.Historico[i].Estoque.ToString("C", GameController.NFI);
				contador++;txtCamposHistorico[contador].text = _balancete.Historico[i].Imobilizado.ToString("C", GameController.NFI);
				// The asset view has only five lines before the totals, so the sixth slot's parent
				// object is hidden rather than written.
				contador++;txtCamposHistorico[contador].transform.parent.gameObject.SetActive(false);
				contador++;txtCamposHistorico[contador].text = _balancete.Historico[i].TotalAtivo.ToString("C", GameController.NFI);
				// Both views end with total assets and total liabilities in the last two slots.
				contador++;txtCamposHistorico[contador].text = _balancete.Historico[i].TotalPassivo.ToString("C", GameController.NFI);
			}
		} else {
			for (int i = _ano*12; i < 12 + _ano*12; i++) {
				contador++;txtCamposHistorico[contador].text = _balancete.Historico[i].Fornecedores.ToString("C", GameController.NFI);
				contador++;txtCamposHistorico[contador].text = _balancete.Historico[i].SalariosEncargos.ToString("C", GameController.NFI);
				contador++;txtCamposHistorico[contador].text = _balancete.Historico[i].Impostos.ToString("C", GameController.NFI);
				contador++;txtCamposHistorico[contador].text = _balancete.Historico[i].Emprestimos.ToString("C", GameController.NFI);
				contador++;txtCamposHistorico[contador].text = _balancete.Historico[i].CapitalInicial.ToString("C", GameController.NFI);
				// The liability view turns that slot back on and shows the period result in it,
				// which is why the next line does not advance contador.
				contador++;txtCamposHistorico[contador].transform.parent.gameObject.SetActive(true);
				txtCamposHistorico[contador].text = _balancete.Historico[i].Resultado.ToString("C", GameController.NFI);
				contador++;txtCamposHistorico[contador].text = _balancete.Historico[i].TotalAtivo.ToString("C", GameController.NFI);
				contador++;txtCamposHistorico[contador].text = _balancete.Historico[i].TotalPassivo.ToString("C", GameController.NFI);
			}
		}
	}
		
}
#endregion
