/*
 * Builds a period's closing balance sheet and income figures from an opening balance by running a
 * list of monthly cash-flow months in order. SetInitialValues gives every month the same payment
 * terms and rates. UpdateValues then totals the opening balance, lets each month compute from up
 * to four earlier months, and sums the results into the closing fields. The last four months are a
 * tail past the period that only supply what is still owed or receivable at its close.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Manager {
    /// <summary>
    /// Needs at least five entries, since UpdateValues uses Count - 5 and Count - 4 as indices.
    /// </summary>
    public List<FluxoDoMes> m_AlMeses;

    public SCondicoes m_stReceita;
    public SCondicoes m_stCompra;
    public SCondicoes m_stDespesa;
    public SCondicoes m_stSalarioEncargos;
    public SCondicoes m_stImposto;

    public float m_fImpostoPercentual;

    public float m_fCMVPercentual;

    public float m_fJurosEmprestimos;
    public float m_fJurosAplicacoes;

    public float m_fBancos;
    public float m_fAplicacoes;
    public float m_fDuplicatasReceber;
    public float m_fEstoque;
    public float m_PavilhaoIndustrial;
    public float m_fMaquinas;
    public float m_fMoveisUtencilios;
    public float m_fInformatica;
    public float m_fFornecedores;
    public float m_fSalariosEncargos;
    public float m_fDemaisDespesas;
    public float m_fImpostos;
    public float m_fEmprestimos;

    public float m_fCapital;
    public float m_fResultado;

    public SCondicoes m_strRecebiveis;
    public SCondicoes m_strFornecedores;
    public SCondicoes m_strSalarioEncargoImposto;

    public float m_fBalancoInicialAtivoTotal;
    public float m_fBalancoInicialPassivoTotal;

    public float m_fEntradasFinal;
    public float m_fComprasSaidaFinal;
    public float m_fImpostosSaidaFinal;
    public float m_fDespesasSaidaFinal;
    public float m_fSalariosEncargosSaidaFinal;

    public float m_fBancosFinal;
    public float m_fAplicacoesFinanceitasFinal;
    public float m_fDuplicatasReceberFinal;
    public float m_fEstoqueFinal;
    public float m_fPavilhaoIndustrialFinal;
    public float m_fMoveisUtenciliosFinal;
    public float m_fInformaticaFinal;
    public float m_fTotalAtivo;

    public float m_fFornecedoresFinal;
    public float m_fSalariosEncargosFinalPassivo;
    public float m_fDemaisDespesasFinal;
    public float m_fImpostosFinalPassivo;
    public float m_fEmprestimosFinal;
    public float m_fResultadoPassivo;
    public float m_fTotalPassivo;

    public float m_fReceitaFinal;
    public float m_fImpostosFinal;
    public float m_fCMVFinal;
    public float m_fDespesasFinal;
    public float m_fSalariosEncargosFinal;
    public float m_fReceitaFinanceiraFinal;
    public float m_fDespesaFinanceiraFinal;
    public float m_fResultadoFinal;

    /// <summary>
    /// Creates qntMeses empty months. UpdateValues takes the last four for what falls due up to 120
    /// days after the period, e.g. with 16: the 12 months of the period (0 to 11) and 12 to 15.
    /// </summary>
    public Manager(int qntMeses) {
        m_AlMeses = new List<FluxoDoMes>();
        for (int i = 0; i < qntMeses; ++i) {
            m_AlMeses.Add(new FluxoDoMes());
        }
    }

    public void UpdateValues() {
        // The opening totals are taken first, before m_fCapital is recalculated below, so the
        // opening liability total uses capital as it stood when the call began.
        m_fBalancoInicialAtivoTotal = m_fBancos + m_fAplicacoes +
                m_fDuplicatasReceber + m_fEstoque +
                m_PavilhaoIndustrial + m_fMaquinas +
                m_fMoveisUtencilios + m_fInformatica;

        m_fBalancoInicialPassivoTotal = m_fFornecedores + m_fSalariosEncargos +
                m_fDemaisDespesas + m_fImpostos + m_fEmprestimos + m_fCapital +
                m_fResultado;

        // Fixed assets start from their opening values and grow with each period month's
        // investments in the loop.
        m_fPavilhaoIndustrialFinal = m_PavilhaoIndustrial;
        m_fMoveisUtenciliosFinal = m_fMoveisUtencilios;
        m_fInformaticaFinal = m_fInformatica;

        // Every accumulated total is cleared so that a repeated call does not add on top of the
        // previous one.
        m_fReceitaFinal = 0f;
        m_fImpostosFinal = 0f;
        m_fCMVFinal = 0f;
        m_fDespesasFinal = 0f;
        m_fSalariosEncargosFinal = 0f;
        m_fReceitaFinanceiraFinal = 0f;
        m_fDespesaFinanceiraFinal = 0f;

        m_fBancosFinal = 0f;
        m_fDuplicatasReceberFinal = 0f;
        m_fFornecedoresFinal = 0f;
        m_fSalariosEncargosFinalPassivo = 0f;
        m_fDemaisDespesasFinal = 0f;
        m_fImpostosFinalPassivo = 0f;

        // Capital is reset on every call to what the opening assets leave after the opening
        // liabilities and result, so whatever value was set before is overwritten here.
        m_fCapital = m_fBalancoInicialAtivoTotal - (m_fFornecedores + m_fSalariosEncargos +
                m_fDemaisDespesas + m_fImpostos + m_fEmprestimos + m_fResultado);

        for (int i = 0; i < m_AlMeses.Count; ++i) {
            // Each month receives the previous four months' revenue and purchases. Where an
            // earlier month does not exist, the opening receivables and suppliers take its place,
            // one slot further back each month (slot one in month 0, slot four in month 3), and
            // zeros fill the rest; from month 4 on the opening balances drop out.
            switch (i) {
                case 0:
                    // Month 0 starts from the opening stock, taxes, investments, loans and bank
                    // balance, and passes opening salaries plus other expenses together in the
                    // expense slot, with 0 for salaries.
                    m_AlMeses[i].Iterate(m_fEstoque, m_fDuplicatasReceber,
                            0, 0, 0, m_fFornecedores, 0, 0, 0, m_fImpostos, i, m_fSalariosEncargos + m_fDemaisDespesas, 0, m_fAplicacoes, m_fEmprestimos, m_fBancos);
                    break;
                case 1:
                    // From month 1 on, the stock, the last tax, expense and salary values, and the
                    // running investment, loan and bank balances come from the month before.
                    m_AlMeses[i].Iterate(m_AlMeses[i - 1].m_fEstoque,
                            m_AlMeses[i - 1].m_fReceita, m_fDuplicatasReceber,
                            0, 0, m_AlMeses[i - 1].m_fCompra, m_fFornecedores,
                            0, 0, m_AlMeses[i - 1].m_fImposto, i,
                            m_AlMeses[i - 1].m_fDespesaComAluguel, m_AlMeses[i - 1].m_fSalarioEncargos, m_AlMeses[i - 1].m_fAplicacoesAcumuladas, m_AlMeses[i - 1].m_fEmprestimoAcumulado, m_AlMeses[i - 1].m_fSaldoFinalEmprestimoAplicacoes);
                    break;
                case 2:
                    m_AlMeses[i].Iterate(m_AlMeses[i - 1].m_fEstoque,
                            m_AlMeses[i - 1].m_fReceita, m_AlMeses[i - 2].m_fReceita,
                            m_fDuplicatasReceber, 0,
                            m_AlMeses[i - 1].m_fCompra, m_AlMeses[i - 2].m_fCompra,
                            m_fFornecedores, 0, m_AlMeses[i - 1].m_fImposto, i,
                            m_AlMeses[i - 1].m_fDespesaComAluguel, m_AlMeses[i - 1].m_fSalarioEncargos, m_AlMeses[i - 1].m_fAplicacoesAcumuladas, m_AlMeses[i - 1].m_fEmprestimoAcumulado, m_AlMeses[i - 1].m_fSaldoFinalEmprestimoAplicacoes);
                    break;
                case 3:
                    m_AlMeses[i].Iterate(m_AlMeses[i - 1].m_fEstoque,
                            m_AlMeses[i - 1].m_fReceita, m_AlMeses[i - 2].m_fReceita,
                            m_AlMeses[i - 3].m_fReceita, m_fDuplicatasReceber,
                            m_AlMeses[i - 1].m_fCompra, m_AlMeses[i - 2].m_fCompra,
                            m_AlMeses[i - 3].m_fCompra, m_fFornecedores,
                            m_AlMeses[i - 1].m_fImposto, i,
                            m_AlMeses[i - 1].m_fDespesaComAluguel, m_AlMeses[i - 1].m_fSalarioEncargos, m_AlMeses[i - 1].m_fAplicacoesAcumuladas, m_AlMeses[i - 1].m_fEmprestimoAcumulado, m_AlMeses[i - 1].m_fSaldoFinalEmprestimoAplicacoes);
                    break;
                default:
                    m_AlMeses[i].Iterate(m_AlMeses[i - 1].m_fEstoque,
                            m_AlMeses[i - 1].m_fReceita, m_AlMeses[i - 2].m_fReceita,
                            m_AlMeses[i - 3].m_fReceita, m_AlMeses[i - 4].m_fReceita,
                            m_AlMeses[i - 1].m_fCompra, m_AlMeses[i - 2].m_fCompra,
                            m_AlMeses[i - 3].m_fCompra, m_AlMeses[i - 4].m_fCompra,
                            m_AlMeses[i - 1].m_fImposto, i,
                            m_AlMeses[i - 1].m_fDespesaComAluguel, m_AlMeses[i - 1].m_fSalarioEncargos, m_AlMeses[i - 1].m_fAplicacoesAcumuladas, m_AlMeses[i - 1].m_fEmprestimoAcumulado, m_AlMeses[i - 1].m_fSaldoFinalEmprestimoAplicacoes);
                    break;
            }

            // Only months up to Count - 5 count toward the income figures and fixed assets. The
            // last four months feed only the closing receivables, suppliers and tax liabilities.
            // With 16 months, months 0 to 11 are the period and months 12 to 15 are the tail.
            if (i <= m_AlMeses.Count - 5) {
                m_fPavilhaoIndustrialFinal += m_AlMeses[i].m_fInvestimentoImoveis;
                m_fMoveisUtenciliosFinal += m_AlMeses[i].m_fInvestimentoEquipamento;
                m_fInformaticaFinal += m_AlMeses[i].m_fInvestimentoInformatica;

                m_fReceitaFinal += m_AlMeses[i].m_fReceita;
                m_fImpostosFinal += m_AlMeses[i].m_fImposto;
                m_fCMVFinal += m_AlMeses[i].m_fCMV;
                m_fDespesasFinal += m_AlMeses[i].m_fDespesaComAluguel;
                m_fSalariosEncargosFinal += m_AlMeses[i].m_fSalarioEncargos;
                m_fReceitaFinanceiraFinal += m_AlMeses[i].m_fReceitaFinanceira;
                m_fDespesaFinanceiraFinal += m_AlMeses[i].m_fDespesaFinanceiras;
            } else {
                // Tail months hold what the period's sales and purchases still bring in or pay out
                // later, so their inflows add up to closing receivables and their purchase
                // payments to closing suppliers.
                m_fDuplicatasReceberFinal += m_AlMeses[i].m_fEntradas;
                m_fFornecedoresFinal += m_AlMeses[i].m_fComprasSaida;
                // Assigned, not added: every tail pass reads the same month, Count - 4, so the
                // result is that month's other expenses.
                m_fDemaisDespesasFinal = m_AlMeses[m_AlMeses.Count - 4].m_fDespesasDemais;
                m_fImpostosFinalPassivo += m_AlMeses[i].m_fImpostosSaida;
            }
        }

        // The first month of the tail (Count - 4, month 12 of 16) pays the period's last salaries,
        // so those are the ones still owed at the close.
        m_fSalariosEncargosFinalPassivo += m_AlMeses[m_AlMeses.Count - 4].m_fSalarioEncargosSaida;

        // Result of the period: revenue less taxes, cost of goods, expenses and salaries, plus
        // financial income less financial expense.
        m_fResultadoFinal = m_fReceitaFinal - m_fImpostosFinal - m_fCMVFinal -
                m_fDespesasFinal - m_fSalariosEncargosFinal + m_fReceitaFinanceiraFinal - m_fDespesaFinanceiraFinal;

        // Count - 5 is the last month of the period (11 of 16); its stock, investment, loan and
        // bank balances become the closing ones.
        int month = m_AlMeses.Count - 5;

        m_fEstoqueFinal = m_AlMeses[month].m_fEstoque;
        m_fAplicacoesFinanceitasFinal = m_AlMeses[month].m_fAplicacoesAcumuladas;
        m_fBancosFinal = m_AlMeses[month].m_fSaldoFinalEmprestimoAplicacoes;
        m_fEmprestimosFinal = m_AlMeses[month].m_fEmprestimoAcumulado;

        // The period result is added to the opening result held in m_fResultado.
        m_fResultadoPassivo = m_fResultadoFinal + m_fResultado;

        // m_fMaquinas enters at its opening value, since no month adds to it here.
        m_fTotalAtivo = m_fBancosFinal + m_fAplicacoesFinanceitasFinal +
                m_fDuplicatasReceberFinal + m_fEstoqueFinal +
                m_fPavilhaoIndustrialFinal + m_fMaquinas +
                m_fMoveisUtenciliosFinal + m_fInformaticaFinal;

        // The capital used here is the value recalculated at the start of this call.
        m_fTotalPassivo = m_fFornecedoresFinal + m_fSalariosEncargosFinalPassivo +
                m_fDemaisDespesasFinal + m_fImpostosFinalPassivo + m_fEmprestimosFinal + m_fCapital +
                m_fResultadoPassivo;
    }

    /// <summary>
    /// Every month gets the same terms and rates. SCondicoes is a struct, so each call passes
    /// copies, and a later change to these fields reaches the months only by calling this again.
    /// </summary>
    public void SetInitialValues() {
        for (int i = 0; i < m_AlMeses.Count; ++i) {
            m_AlMeses[i].SetInitialValues(m_stReceita, m_stCompra, m_stDespesa, m_stSalarioEncargos, m_stImposto, m_fImpostoPercentual, m_fCMVPercentual, m_fJurosEmprestimos, m_fJurosAplicacoes, m_strRecebiveis, m_strFornecedores, m_strSalarioEncargoImposto);
        }
    }

    /// <summary>
    /// Holds one value per payment term named by its fields, at sight and at 30 to 120 days.
    /// </summary>
    public struct SCondicoes {
        public float fVista;
        public float f30Dias;
        public float f60Dias;
        public float f90Dias;
        public float f120Dias;
    }
}
