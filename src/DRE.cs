/*
 * Builds a monthly income statement from a month's cash-flow figures plus sales, salary and
 * future-expense amounts. It computes the final result and stores the statement in the per-month
 * list that Init creates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DRE : TelaBase {
    public List<Resultado> Resultados { get; private set; }
    public void Init(int qntMeses) {
        _wasInitialized = false;
        Resultados = new List<Resultado>();
        for (int i = 0; i < qntMeses; ++i) {
            Resultados.Add(new Resultado());
        }
    }
    public void AtualizaResultado(Resultado r) {
        // Receita and ReceitasFin add and every other line subtracts. For example, 1000 revenue,
        // 100 tax, 400 CMV, 200 expenses, 150 salaries, 10 financial income and 20 financial cost
        // give 140.
        r.ResultadoFinal = r.Receita - r.Imposto - r.CMV - r.Despesas - r.SalarioEncargos + r.ReceitasFin - r.DespesasFin;
    }

    public Resultado AddResultado(FluxoDoMes fluxMes, float vendaNominal, float salarioPago, float despesasFuturas, int mesCorrente) {

        Resultado r = new Resultado();
        r.Receita = vendaNominal;
        r.Imposto = fluxMes.m_fImpostosSaida;
        r.CMV = fluxMes.m_fCMV;
        r.Despesas = fluxMes.m_fDespesaComAluguel + fluxMes.m_fDespesasDemais + despesasFuturas;
        r.SalarioEncargos = salarioPago;
        r.ReceitasFin = fluxMes.m_fReceitaFinanceira;
        r.DespesasFin = fluxMes.m_fDespesaFinanceiras;

        AtualizaResultado(r);
        // mesCorrente must be below Init's month count. The entry is replaced, not accumulated.
        Resultados[mesCorrente] = r;
        return r;
    }

    [System.Serializable]
    public class Resultado {
        public float Receita;
        public float Imposto;
        public float CMV;
        public float Despesas;
        public float SalarioEncargos;
        public float ReceitasFin;
        public float DespesasFin;

        public float ResultadoFinal;
    }
}
