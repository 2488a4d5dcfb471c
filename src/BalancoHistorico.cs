/*
 * Keeps one balance sheet per month plus the latest one. Init fills the history with placeholder
 * sheets that hold only the initial capital. AddResultado then writes each month's sheet in, turns
 * its Resultado into a running total by adding the previous month's stored figure, and publishes a
 * copy as BalancoAtual.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BalancoHistorico : TelaBase {
    [HideInInspector]
    public Balanco BalancoAtual { get; private set; }
    private float _capitalInicial;

    [HideInInspector]
    public List<Balanco> Historico;

    [System.Serializable]
    public class Balanco {
        public float Banco;
        public float Aplicacoes;
        public float DuplicatasRecebiveis;
        public float Estoque;
        public float Imobilizado;
        public float TotalAtivo;

        public float Fornecedores;
        public float SalariosEncargos;
        public float DespesasPagaveis;
        public float Impostos;
        public float Emprestimos;
        public float CapitalInicial;
        public float Resultado;
        public float TotalPassivo;
    }

    public void Init(Balanco b, float capitalInicial, int qntMeses) {
        _capitalInicial = capitalInicial;
        _wasInitialized = false;

        Historico = new List<Balanco>();
        for (int i = 0; i < qntMeses; ++i) {
            Historico.Add(new Balanco() {
                CapitalInicial = capitalInicial
            });
        }

        BalancoAtual = b;
    }

    public void AddResultado(Balanco b, int mesCorrente) {
        // Months must be added in order. Month 1 adds month 0's stored, already cumulative
        // Resultado: 100 then 50 stores 150, and TotalPassivo gains the same 100. A skipped month
        // contributes its placeholder's zero.
        if (mesCorrente > 0) {
            b.Resultado += Historico[mesCorrente - 1].Resultado;
            b.TotalPassivo += Historico[mesCorrente - 1].Resultado;
        }

        b.CapitalInicial = _capitalInicial;

        // mesCorrente must be below Init's qntMeses, or the list indexer throws.
        Historico[mesCorrente] = b;

        // A separate copy, so later changes to b, which is now the stored history entry, leave
        // BalancoAtual unchanged.
        BalancoAtual = new Balanco {
            Aplicacoes = b.Aplicacoes,
            Banco = b.Banco,
            CapitalInicial = b.CapitalInicial,
            DespesasPagaveis = b.DespesasPagaveis,
            DuplicatasRecebiveis = b.DuplicatasRecebiveis,
            Emprestimos = b.Emprestimos,
            Estoque = b.Estoque,
            Fornecedores = b.Fornecedores,
            Imobilizado = b.Imobilizado,
            Impostos = b.Impostos,
            Resultado = b.Resultado,
            SalariosEncargos = b.SalariosEncargos,
            TotalAtivo = b.TotalAtivo,
            TotalPassivo = b.TotalPassivo
        };
    }
}
