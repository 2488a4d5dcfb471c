/*
 * Checks the accounting screens and records after January has been played. Two tests drive the
 * game with text commands (call, type, click, wait, show) and read values back from the text dump
 * that "show" returns. Two others build a DRE or a BalancoHistorico component directly and feed it
 * months made by hand. JogaJaneiro is the shared setup, so every test that calls it starts from
 * the same played month. Valor and Numero pull one quoted value out of a dump by its object path,
 * and every assertion on screen text goes through them.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Sessao;

public class ContabilidadeTests
{
    /// <summary>
    /// Joga janeiro na empresa montada pelas telas (Sessao.Empresa: o estoque dura o mês): encomenda
    /// $5,000.00 em estoque (metade à vista, metade em 30 dias), saca $3,000.00 do empréstimo e deixa o
    /// mês correr até o relatório.
    /// </summary>
    static Player JogaJaneiro()
    {
        // The commands run in order, and each "wait 1" lets the screen just opened or confirmed
        // settle before the next command targets it. Rows 0 and 1 of HolderCompraEstoqueUI are the
        // cash and 30-day installments, each given 50%.
        var jogador = Empresa("call GerenciaEmpresa.MudaTelaGerenciamento 2", "wait 1",
            "type HolderEstoqueUI.ifCompraEstoque 5000",
            "type HolderCompraEstoqueUI[0].ifPercentual 50", "type HolderCompraEstoqueUI[1].ifPercentual 50",
            "call TelaEstoque.ButtonComprar", "call PopUpController.DeterminaResposta true", "wait 1",
            "call TelaEstoque.ButtonFechar", "wait 1",
            "call GerenciaEmpresa.MudaTelaGerenciamento 5", "wait 1", "call TelaFinanceiro.ButtonMudaTela 2",
            "type HolderFinanceiroEmprestimo.ifSacar 3000",
            "call TelaFinanceiro.ButtonAcao sacarEmprestimo", "call PopUpController.DeterminaResposta true", "wait 1",
            "call TelaFinanceiro.ButtonFechar", "wait 1");
        // Day 99 is past the end of any month, so play continues through the whole of January; the
        // tests then read the state left at the month's report.
        jogador.JogaAte(99);
        return jogador;
    }

    /// <summary>
    /// Matches the path, then any deeper "/child" segments, then `: "value"`, and returns the
    /// quoted text. For example, "balanceteUI/txtBanco" matches both `balanceteUI/txtBanco:
    /// "$1.00"` and `balanceteUI/txtBanco/Text: "$1.00"`. The pattern is not anchored, so a short
    /// path matches its first occurrence anywhere in the dump. A path that is not found fails the
    /// test, with the path as the message.
    /// </summary>
    static string Valor(string tela, string caminho)
    {
        Match m = Regex.Match(tela, Regex.Escape(caminho) + "(/[^:\n]*)?: \"([^\"]*)\"");
        Assert.True(m.Success, caminho);
        return m.Groups[2].Value;
    }

    /// <summary>
    /// Parses a value read by Valor as currency using GameController.NFI, so "$2,325.00" becomes
    /// 2325.00m.
    /// </summary>
    static decimal Numero(string tela, string caminho)
    {
        return decimal.Parse(Valor(tela, caminho), NumberStyles.Currency, GameController.NFI);
    }

    [Fact]
    public void OsQuatroRelatoriosMostramOMesJogadoComoORelatorioDoMes()
    {
        var jogador = JogaJaneiro();
        // The month report is dumped before its OK button closes it. Its GrupoGeral values are the
        // reference that every later screen is compared with.
        string relatorio = jogador.Execute("show");
        // Closing the month report, then the staff report, and opening management screen 6 brings
        // up the ledger (balanceteUI).
        jogador.Rodar("call TelaRelatorio.ButtonOK", "wait 1", "call TelaRelatorioFuncionarios.ButtonOK", "wait 1",
            "call GerenciaEmpresa.MudaTelaGerenciamento 6", "wait 1");

        string balancete = jogador.Execute("show");
        string resultado = Valor(relatorio, "GrupoGeral/TxtResultado");
        Assert.Equal(resultado, Valor(balancete, "balanceteUI/txtResultado"));
        // Assets and liabilities are summed from the rounded lines shown on screen, not from game
        // data, so the totals are checked against what the player sees.
        decimal ativo = 0, passivo = 0;
        foreach (string campo in new[] { "Banco", "AplicFin", "DuplRecb", "Estoque", "Imob" })
            ativo += Numero(balancete, "balanceteUI/txt" + campo);
        foreach (string campo in new[] { "Fornecedores", "Salarios", "Demais", "Emprestimo", "Capital", "Resultado" })
            passivo += Numero(balancete, "balanceteUI/txt" + campo);
        // Cada parcela é arredondada ao centavo na tela.
        Assert.InRange(Numero(balancete, "balanceteUI/txtTotAtivo") - ativo, -0.03m, 0.03m);
        Assert.InRange(Numero(balancete, "balanceteUI/txtTotPassivo") - passivo, -0.03m, 0.03m);

        // Colunas do DRE na ordem do relatório do mês; fevereiro ainda não foi jogado.
        string dre = jogador.Rodar("click HolderContabilidade.btDRE", "show");
        // Campo_i is the i-th DRE row, so this array must follow the row order of the month
        // report; reordering it would compare unrelated values.
        string[] linhas = { "Receita", "Imposto", "CMV", "Despesas", "Salarios", "ReceitaFin", "DespFin", "Resultado" };
        for (int i = 0; i < linhas.Length; i++)
            Assert.Equal(Valor(relatorio, "GrupoGeral/Txt" + linhas[i]), Valor(dre, "dreUI/Tabela/Meses/Janeiro/Campo_" + i));
        // Campo_7 is the Resultado row. February has not been played, so its result is zero.
        Assert.Equal("$0.00", Valor(dre, "dreUI/Tabela/Meses/Fevereiro/Campo_7"));

        // The cash-flow screen opens on inflows: Campo_2 is the financial revenue and Campo_4 the
        // $3,000.00 drawn from the loan.
        string entradas = jogador.Rodar("click HolderContabilidade.btFluxo", "show");
        Assert.Equal(Valor(relatorio, "GrupoGeral/TxtReceitaFin"), Valor(entradas, "fluxoUI/Tabela/Meses/Janeiro/Campo_2"));
        Assert.Equal("$3,000.00", Valor(entradas, "fluxoUI/Tabela/Meses/Janeiro/Campo_4"));
        // The outflow view has taxes in Campo_1 and stock payments in Campo_2. The 8% cash and 6%
        // 30-day discounts give 5000 × (1 − 0.5 × 0.08 − 0.5 × 0.06) = 4650, paid as 2325 in
        // January and 2325 in February.
        string saidas = jogador.Rodar("click HolderContFluxo.btSaida", "show");
        Assert.Equal(Valor(relatorio, "GrupoGeral/TxtImposto"), Valor(saidas, "fluxoUI/Tabela/Meses/Janeiro/Campo_1"));
        Assert.Equal("$2,325.00", Valor(saidas, "fluxoUI/Tabela/Meses/Janeiro/Campo_2"));
        Assert.Equal("$2,325.00", Valor(saidas, "fluxoUI/Tabela/Meses/Fevereiro/Campo_2"));

        // The history opens on assets; btPassivo switches it to liabilities, where Campo_5 is the
        // result and Campo_7 the total. The short path "txtTotPassivo" is matched wherever it
        // first appears in the ledger dump.
        string historico = jogador.Rodar("click HolderContabilidade.btHistBalancete", "click HolderContHistBalancete.btPassivo", "show");
        Assert.Equal(resultado, Valor(historico, "histBalanceteUI/Tabela/Meses/Janeiro/Campo_5"));
        Assert.Equal(Valor(balancete, "txtTotPassivo"), Valor(historico, "histBalanceteUI/Tabela/Meses/Janeiro/Campo_7"));

        // Só há o primeiro ano: a seta fica no ano 1.
        Assert.Equal("Ano 1", Valor(jogador.Rodar("call TelaContabilidade.SomaAno true", "show"), "contabilidadeUI/txtAno"));
        // Once the screen is closed, no path in the dump contains contabilidadeUI.
        Assert.DoesNotContain("contabilidadeUI", jogador.Rodar("call TelaContabilidade.ButtonFechar", "wait 1", "show"));
    }

    [Fact]
    public void OMesLancaCompraEVendasNosPrazosEOSaldoFinalAbreOMesSeguinte()
    {
        var jogador = JogaJaneiro();
        var meses = Fluxo;
        FluxoDoMes jan = meses[0], fev = meses[1];

        // A compra: metade à vista em janeiro, metade em fevereiro; o desconto é receita financeira.
        Assert.Equal(2325f, jan.m_fComprasSaida, 2);
        Assert.Equal(2325f, fev.m_fComprasSaida, 2);
        // The 350 floor is the purchase discount: 5000 ordered less the 4650 paid.
        Assert.True(jan.m_fReceitaFinanceira >= 350f);
        // As vendas entram pelos prazos de recebimento da partida rápida (30/50/20).
        Assert.Equal(5f / 3f, fev.m_fEntradas / jan.m_fEntradas, 3);
        Assert.Equal(2f / 3f, meses[2].m_fEntradas / jan.m_fEntradas, 3);
        Assert.Equal(0f, meses[3].m_fEntradas);
        // Opening balance plus inflows, minus outflows, plus the loan drawn equals the closing
        // balance, to two decimal places.
        Assert.Equal(jan.m_fSaldoInicial + jan.m_fEntradasTotal - jan.m_fSaidasTotal + jan.m_fEmprestimo, jan.m_fSaldoFinal, 2);

        // Moving to the next month must open February with January's closing balance.
        jogador.ProximoMes();
        Assert.Equal(jan.m_fSaldoFinal, fev.m_fSaldoInicial);
    }

    [Fact]
    public void ODRETiraDaVendaNominalOsCustosEAsDespesasAindaNaoPagas()
    {
        // The component is built on a bare GameObject, with no play session, and Init(12) sets up
        // the slots that Resultados is indexed by.
        DRE dre = new GameObject("DRE").AddComponent<DRE>();
        dre.Init(12);
        var mes = new FluxoDoMes
        {
            m_fEntradas = 300, m_fImpostosSaida = 100, m_fCMV = 400, m_fDespesaComAluguel = 100, m_fDespesasDemais = 50,
            m_fReceitaFinanceira = 20, m_fDespesaFinanceiras = 10
        };

        // The assertions show how the arguments are used. The 1000 is taken as revenue in place of
        // the 300 received, the 200 is subtracted as salaries, and the 30 joins rent and other
        // expenses, giving 100 + 50 + 30 = 180. The final result is therefore 130.
        DRE.Resultado r = dre.AddResultado(mes, 1000, 200, 30, 1);

        Assert.Equal(1000, r.Receita);
        Assert.Equal(180, r.Despesas);
        Assert.Equal(1000 - 100 - 400 - 180 - 200 + 20 - 10, r.ResultadoFinal);
        // The returned object is stored at index 1, and index 0, which was never filled, keeps a
        // zero result.
        Assert.Same(r, dre.Resultados[1]);
        Assert.Equal(0, dre.Resultados[0].ResultadoFinal);
    }

    [Fact]
    public void OBalancoLevaOResultadoAcumuladoAoPassivoDoMes()
    {
        BalancoHistorico balanco = new GameObject("BalancoHistorico").AddComponent<BalancoHistorico>();
        balanco.Init(new BalancoHistorico.Balanco(), 1000, 12);

        // Each added month accumulates the ones before it. February's own 30 plus January's 100
        // gives 130, and its liabilities of 1030 gain the 100 carried over to reach 1130, equal to
        // its assets; the capital of 1000 passed to Init is copied in.
        balanco.AddResultado(new BalancoHistorico.Balanco { Resultado = 100, TotalAtivo = 1100, TotalPassivo = 1100 }, 0);
        var fevereiro = new BalancoHistorico.Balanco { Resultado = 30, TotalAtivo = 1130, TotalPassivo = 1030 };
        balanco.AddResultado(fevereiro, 1);

        Assert.Equal(100, balanco.Historico[0].Resultado);
        Assert.Equal(130, fevereiro.Resultado);
        Assert.Equal(fevereiro.TotalAtivo, fevereiro.TotalPassivo);
        Assert.Equal(1000, fevereiro.CapitalInicial);
        // The balance passed in is stored as month 1, while BalancoAtual is a separate object that
        // carries the same 1130 liability total.
        Assert.Same(fevereiro, balanco.Historico[1]);
        Assert.NotSame(fevereiro, balanco.BalancoAtual);
        Assert.Equal(1130, balanco.BalancoAtual.TotalPassivo);
    }

    [Fact]
    public void UmaGradeDeOnzeColunasTemAsColunasNaMesmaOrdemEmCadaLinha()
    {
        // A session is started on the Resumo screen before the bare grid is built.
        Iniciar("--tela", "Resumo");
        var pai = new GameObject("Grade");
        var celula = new GameObject("Celula");
        celula.transform.SetParent(pai.transform);
        new GameObject("Text").AddComponent<UnityEngine.UI.Text>().transform.SetParent(celula.transform);
        // CriaListaCampos fills pai from the Celula template and its Text child. With 11 columns,
        // each text is named by its column, so the twelfth field is again Text_Campo_0.
        var campos = GameController.CriaListaCampos(celula.AddComponent<RectTransform>(), pai, 11, 10f, 10f);
        for (int i = 0; i < campos.Length; i++)
            Assert.Equal("Text_Campo_" + i % 11, campos[i].name);
    }
}
