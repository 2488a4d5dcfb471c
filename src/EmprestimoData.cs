/*
 * Tracks one loan whose simple interest grows with the months elapsed since it was taken.
 */
using UnityEngine;

public class EmprestimoData
{
	public float ValorTotal
	{
		get{return(ValorRetirado+ValorJuros)-ValorPago;}
	}

	public float ValorJuros
	{
		// Simple, not compound, interest: 1000 at 0.02 after 3 months gives 60.
		get { return ValorRetirado * Juros*MesesPassados; }
	}

	public float ValorPago { get; private set; }
	public float ValorRetirado { get; private set; }
	public float Juros { get;private set; }
	public int MesRetirado { get; private set; }
	public int MesesPassados { get; private set; }

	public EmprestimoData(float valorRetirado, float juros, int mesRetirado)
	{
		ValorRetirado = valorRetirado;
		Juros = juros;
		MesRetirado = mesRetirado;
	}

	public void AtualizaMesesPassados(int mesAtual)
	{
		// Interest keeps using the last stored month count until this is called again.
		MesesPassados = mesAtual-MesRetirado;
	}

	public void AtualizaValorPago(float valor)
	{
		ValorPago += valor;
	}
}
