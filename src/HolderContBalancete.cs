/*
 * Writes one balance sheet, assets and liabilities, into fourteen Text fields as currency using
 * GameController.NFI. Init must run first, since it finds the BalancoHistorico under the
 * accounting screen that every update reads. The public Atualiza overloads pick either the live
 * balance or a year-end snapshot and hand it to the private overload that fills the fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class HolderContBalancete : MonoBehaviour {

	#region Declarations

	public Text txtBanco;
	public Text txtAplicFin;
	public Text txtDuplRecb;
	public Text txtEstoque;
	public Text txtImob;
	public Text txtTotAtivo;
	public Text txtFornecedores;
	public Text txtSalarios;
	public Text txtDemais;
	public Text txtImposto;
	public Text txtEmprestimo;
	public Text txtCapital;
	public Text txtResultado;
	public Text txtTotPassivo;

	private BalancoHistorico _balancete;
	private EmpresaController _ec;

	#endregion

	#region Inicia / Atualiza

	public void Init(TelaContabilidade controller){
		_ec = GameController.GetInstance().GetEmpresaController();
		_balancete = controller.GetComponentInChildren<BalancoHistorico>();
	}

	public void Atualiza(int ano){
		if (_ec == null) {
			_ec = GameController.GetInstance().GetEmpresaController();
		}
		// The year just before the company's current Ano shows the live balance. Any other year
		// shows its twelfth month from Historico, so ano 1 reads index 23.
		if (ano == _ec.Ano - 1) {
			Atualiza (_balancete.BalancoAtual);
		} else {
			Atualiza (_balancete.Historico [11 + ano*12]);
		}
	}
	public void Atualiza(){
		Atualiza (_balancete.BalancoAtual);
	}
	private void Atualiza(BalancoHistorico.Balanco b){
		// Nothing is written while the live balance is null, even when b is a historical snapshot.
		if (_balancete.BalancoAtual == null) {
			return;
		}
		this.txtBanco.text = b.Banco.ToString("C",GameController.NFI);
		this.txtAplicFin.text = b.Aplicacoes.ToString("C",GameController.NFI);
		this.txtDuplRecb.text = b.DuplicatasRecebiveis.ToString("C",GameController.NFI);
		this.txtEstoque.text = b.Estoque.ToString("C",GameController.NFI);
		this.txtImob.text = b.Imobilizado.ToString("C",GameController.NFI);
		this.txtTotAtivo.text = b.TotalAtivo.ToString("C",GameController.NFI);
		this.txtFornecedores.text = b.Fornecedores.ToString("C",GameController.NFI);
		this.txtSalarios.text = b.SalariosEncargos.ToString("C",GameController.NFI);
		this.txtDemais.text = b.DespesasPagaveis.ToString("C",GameController.NFI);
		this.txtImposto.text = b.Impostos.ToString("C",GameController.NFI);
		this.txtEmprestimo.text = b.Emprestimos.ToString("C",GameController.NFI);
		this.txtCapital.text = b.CapitalInicial.ToString("C",GameController.NFI);
		this.txtResultado.text = b.Resultado.ToString("C",GameController.NFI);
		this.txtTotPassivo.text = b.TotalPassivo.ToString("C",GameController.NFI);
	}
	#endregion
}
