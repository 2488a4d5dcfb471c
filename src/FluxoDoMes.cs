/*
 * Computes one month of a cash-flow projection from amounts set on the public fields and a few
 * prior-month figures passed in. SetInitialValues must be called first, because Iterate reads the
 * payment conditions and rates it stores. The caller then fills revenue, purchases, expenses,
 * salaries, investments, loans and applications, and calls Iterate with the earlier months'
 * values. Iterate splits each amount into a cash share and shares due at 30 to 120 days, sums them
 * into inflows and outflows, and derives the closing balance, which can be passed as the next
 * month's opening balance.
 */
using UnityEngine;

[System.Serializable]
public class FluxoDoMes {

	public float m_fReceita;
	public float m_fCompra;
	public float m_fDespesaComAluguel;
	public float m_fSalarioEncargos;
	public float m_fImpostoPercentual;
	public float m_fCMVPercentual;
	public float m_fInvestimentoEquipamento;
	public float m_fInvestimentoInformatica;
	public float m_fInvestimentoImoveis;
	public float m_fEmprestimo;
	public float m_fAplicacoes;
	public float m_fJurosEmprestimos;
	public float m_fJurosAplicacoes;
	
	
	public Manager.SCondicoes m_stReceita;
	public Manager.SCondicoes m_stCompra;
	public Manager.SCondicoes m_stDespesa;
	public Manager.SCondicoes m_stSalarioEncargos;
	public Manager.SCondicoes m_stImposto;
	public float m_fEstoque;
	public float m_fImposto;
	public float m_fCMV;
	
	public float m_fEntradas;
	/// <summary>
	/// Amounts of one flow by payment term: this month's cash share plus the shares now due from
	/// amounts one to four months earlier.
	/// </summary>
	public struct SParciais
	{
		public 		float
					fVista,
					f30Dias,
					f60Dias,
					f90Dias,
					f120Dias;
	}
	public SParciais m_stParciaisEntradas;
	
	public float m_fComprasSaida;
	public SParciais m_stParciaisCompras;
	
	public float m_fImpostosSaida;
	public SParciais m_stParciaisImpostos;
	
	public float m_fDespesasDemais;
	SParciais m_strParciaisDespesas;
	
	public float m_fSalarioEncargosSaida;
	SParciais m_strParciaisSalarioEncargos;
	
	/// <summary>
	/// Payment conditions that replace the regular ones for the earlier-month shares in the first
	/// months; they are set only by SetInitialValues.
	/// </summary>
	Manager.SCondicoes m_strParciaisRecebiveisMes1;
	Manager.SCondicoes m_strParciaisFornecedoresMes1;
	Manager.SCondicoes m_strParciaisImpostosSalarioEncargosMes1;
	
	public float m_fSaldoInicial;
	
	public float m_fEntradasTotal;
	public float m_fReceitaFinanceira;
	
	public float m_fSaidasTotal;
	public float m_fDespesaFinanceiras;
	
	public float m_fSaldoFinal;
	
	public float m_fEmprestimoAcumulado;
	public float m_fAplicacoesAcumuladas;
	public float m_fSaldoFinalEmprestimoAplicacoes;
	
	public void SetInitialValues(
		Manager.SCondicoes stReceita,
		Manager.SCondicoes stCompra,
		Manager.SCondicoes stDespesa,
		Manager.SCondicoes stSalarioEncargos,
		Manager.SCondicoes stImposto,
		float fPercentualImposto,
		float fPercentualCMV,
		float fJurosEmprestimos,
		float fJurosAplicacoes,
		Manager.SCondicoes stRecebiveis,
		Manager.SCondicoes stFornecedores,
		Manager.SCondicoes stSalEncImp)
	{
		m_stReceita = stReceita;
		m_stCompra = stCompra;
		m_stDespesa = stDespesa;
		m_stSalarioEncargos = stSalarioEncargos;
		m_stImposto = stImposto;
		m_fImpostoPercentual = fPercentualImposto;
		m_fCMVPercentual = fPercentualCMV;
		m_fJurosEmprestimos = fJurosEmprestimos;
		m_fJurosAplicacoes = fJurosAplicacoes;
		
		m_strParciaisRecebiveisMes1 = stRecebiveis;
		m_strParciaisFornecedoresMes1 = stFornecedores;
		m_strParciaisImpostosSalarioEncargosMes1 = stSalEncImp;
	}
	
	public void Iterate(
		float fEstoqueMesAnterior,
		float fReceita1MesAnterior,
		float fReceita2MesAnterior,
		float fReceita3MesAnterior,
		float fReceita4MesAnterior,
		float fCompra1MesAnterior,
		float fCompra2MesAnterior,
		float fCompra3MesAnterior,
		float fCompra4MesAnterior,
		float fImpostoMesAnterior,
		int nIdMes,
		float fDespesaMesAnterior,
		float fSlariosEncargosMesAnterior,
		float fAplicacoesMesAnterior,
		float fEmprestimoMesAnterior,
		float fSaldoInicial)
	{
		m_fSaldoInicial = fSaldoInicial;
		
		// Cost of goods sold and tax are fixed fractions of revenue. For example, revenue 1000
		// with m_fCMVPercentual 0.3 gives CMV 300, and stock 500 plus purchases 200 minus 300
		// leaves 400.
		m_fCMV = m_fReceita * m_fCMVPercentual;
		m_fEstoque = fEstoqueMesAnterior + m_fCompra - m_fCMV;
		
		m_fImposto = m_fReceita * m_fImpostoPercentual;
		
		m_stParciaisEntradas.fVista = m_fReceita * m_stReceita.fVista;
		// Each term share uses the revenue from that many months earlier. In the month whose index
		// matches the term (0 for 30 days, 1 for 60, 2 for 90, 3 for 120), the opening receivables
		// conditions replace m_stReceita. For example, revenue 1000 with fVista 0.4 gives 400 in
		// cash.
		m_stParciaisEntradas.f30Dias = nIdMes == 0 ? fReceita1MesAnterior * m_strParciaisRecebiveisMes1.f30Dias : fReceita1MesAnterior  *  m_stReceita.f30Dias;
		m_stParciaisEntradas.f60Dias = nIdMes == 1 ? fReceita2MesAnterior * m_strParciaisRecebiveisMes1.f60Dias : fReceita2MesAnterior  *  m_stReceita.f60Dias;
		m_stParciaisEntradas.f90Dias = nIdMes == 2 ? fReceita3MesAnterior * m_strParciaisRecebiveisMes1.f90Dias : fReceita3MesAnterior  *  m_stReceita.f90Dias;
		m_stParciaisEntradas.f120Dias = nIdMes == 3 ? fReceita4MesAnterior * m_strParciaisRecebiveisMes1.f120Dias : fReceita4MesAnterior  *  m_stReceita.f120Dias;
		m_fEntradas = m_stParciaisEntradas.fVista + m_stParciaisEntradas.f30Dias + m_stParciaisEntradas.f60Dias + m_stParciaisEntradas.f90Dias + m_stParciaisEntradas.f120Dias;
		
		m_stParciaisCompras.fVista = m_fCompra * m_stCompra.fVista;
		// Same term scheme as the receipts, with the opening supplier conditions replacing
		// m_stCompra in the matching month.
		m_stParciaisCompras.f30Dias = nIdMes == 0 ? fCompra1MesAnterior * m_strParciaisFornecedoresMes1.f30Dias : fCompra1MesAnterior * m_stCompra.f30Dias;
		m_stParciaisCompras.f60Dias = nIdMes == 1 ? fCompra2MesAnterior * m_strParciaisFornecedoresMes1.f60Dias : fCompra2MesAnterior * m_stCompra.f60Dias;
		m_stParciaisCompras.f90Dias = nIdMes == 2 ? fCompra3MesAnterior * m_strParciaisFornecedoresMes1.f90Dias : fCompra3MesAnterior * m_stCompra.f90Dias;
		m_stParciaisCompras.f120Dias = nIdMes == 3 ? fCompra4MesAnterior * m_strParciaisFornecedoresMes1.f120Dias : fCompra4MesAnterior * m_stCompra.f120Dias;
		
		m_fComprasSaida = m_stParciaisCompras.fVista + m_stParciaisCompras.f30Dias + m_stParciaisCompras.f60Dias + m_stParciaisCompras.f90Dias + m_stParciaisCompras.f120Dias;
		
		m_stParciaisImpostos.fVista = m_fImposto * m_stImposto.fVista;
		// Taxes have only a cash share and a 30-day share; in month 0 the prior tax is weighted by
		// the opening conditions for taxes and salaries.
		m_stParciaisImpostos.f30Dias = nIdMes == 0 ? fImpostoMesAnterior * m_strParciaisImpostosSalarioEncargosMes1.f30Dias : fImpostoMesAnterior  *  m_stImposto.f30Dias;
		m_fImpostosSaida = m_stParciaisImpostos.fVista + m_stParciaisImpostos.f30Dias;
		
		m_strParciaisDespesas.fVista = m_fDespesaComAluguel *  m_stDespesa.fVista;
		// In month 0 the whole prior expense amount is paid, with no weighting.
		m_strParciaisDespesas.f30Dias =nIdMes == 0 ?  fDespesaMesAnterior  :fDespesaMesAnterior * m_stDespesa.f30Dias;
		m_fDespesasDemais = m_strParciaisDespesas.fVista +  m_strParciaisDespesas.f30Dias;
		
		m_strParciaisSalarioEncargos.fVista = m_fSalarioEncargos * m_stSalarioEncargos.fVista;
		m_strParciaisSalarioEncargos.f30Dias = fSlariosEncargosMesAnterior * m_stSalarioEncargos.f30Dias;
		m_fSalarioEncargosSaida = m_strParciaisSalarioEncargos.fVista + m_strParciaisSalarioEncargos.f30Dias;
		
		// The parameters carry the previous month's accumulated balances, so adding this month's
		// amounts keeps a running total.
		m_fAplicacoesAcumuladas = m_fAplicacoes + fAplicacoesMesAnterior;
		m_fEmprestimoAcumulado = m_fEmprestimo + fEmprestimoMesAnterior;
		
		// Juros dos empréstimos calculados para um mês
		m_fDespesaFinanceiras = fEmprestimoMesAnterior * m_fJurosEmprestimos;
		// Interest is charged on the loan balance carried in, so a loan taken this month costs
		// nothing until the next one; for example, 10000 carried at 0.02 adds 200 to outflows.
		m_fSaidasTotal = m_fComprasSaida + m_fImpostosSaida + m_fSalarioEncargosSaida + m_fDespesasDemais + m_fDespesaFinanceiras + m_fInvestimentoEquipamento + m_fInvestimentoInformatica + m_fInvestimentoImoveis;
		
		// Rendimento das aplicações calculado para um mês
		m_fReceitaFinanceira = fAplicacoesMesAnterior * m_fJurosAplicacoes;
		m_fEntradasTotal = m_fEntradas + m_fReceitaFinanceira;
		
		// Closing cash balance: an opening 5000 plus inflows of 3000 minus outflows of 2500 gives
		// 5500.
		m_fSaldoFinal = m_fSaldoInicial + m_fEntradasTotal - m_fSaidasTotal;
		
		// This month's new loan adds cash and this month's new application removes it, giving the
		// balance after financing.
		m_fSaldoFinalEmprestimoAplicacoes = m_fSaldoFinal + m_fEmprestimo - m_fAplicacoes;
	}
}
