/*
 * Writes the company profile's rates and payment-term shares as percentages into ten text fields,
 * each through EscreveDados.
 */
using UnityEngine;
using UnityEngine.UI;

public class HolderFinanceiroTaxas : MonoBehaviour {
  public Text txtCMV;
  public Text txtImposto;
  public Text txtRendAplicacao;
  public Text txtJurosEmprestimo;
  public Text txtJurosCheque;
  public Text txtRecVista;
  public Text txtRec30d;
  public Text txtRec60d;
  public Text txtRec90d;
  public Text txtRec120;

  public void AtualizaDados(EmpresaController ec) {
    EscreveDados(txtCMV, ec.Perfil.prCMV);
    EscreveDados(txtImposto, ec.Perfil.prImposto);
    EscreveDados(txtRendAplicacao, ec.Perfil.prRendAplicacao);
    EscreveDados(txtJurosEmprestimo, ec.Perfil.prJurosEmprestimo);
    EscreveDados(txtJurosCheque, ec.Perfil.prJurosChequeEspecial);
    EscreveDados(txtRecVista, ec.Perfil.Recebimento.fVista);
    EscreveDados(txtRec30d, ec.Perfil.Recebimento.f30Dias);
    EscreveDados(txtRec60d, ec.Perfil.Recebimento.f60Dias);
    EscreveDados(txtRec90d, ec.Perfil.Recebimento.f90Dias);
    EscreveDados(txtRec120, ec.Perfil.Recebimento.f120Dias);
  }
  private void EscreveDados(Text textField, float valor, int multiplicador = 100) {
    // Values are fractions scaled by 100. For example, 0.125 becomes 12.5 and is shown as
    // "12.50%".
    valor *= multiplicador;
    // Below 1, the format "0.00" keeps the leading zero. For example, 0.004 scales to 0.4 and
    // prints "0.40%", where "#.00" would print ".40%".
    textField.text = valor.ToString(valor < 1 ? "0.00" : "#.00") + "%";
  }
}
