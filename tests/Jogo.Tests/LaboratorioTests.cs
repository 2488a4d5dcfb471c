/*
 * Drives the laboratory screen in a player started with --laboratorio, typing into numbered IMGUI
 * controls and matching the values that show prints. It also checks the FluxoDoMes and Manager
 * calculations directly. Each test instance points UNITY_PLAYERPREFS_DIR at its own temporary
 * folder, created in the constructor and removed in Dispose, so a PlayerPrefs.txt saved by one
 * test is not read by the next.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// O laboratório (Interface) pelo player: os controles IMGUI são lidos e usados pelos números que `show` lista.
/// </summary>
public class LaboratorioTests : IDisposable
{
    readonly string _pasta = Path.Combine(Path.GetTempPath(), "lab-" + Guid.NewGuid().ToString("N"));

    public LaboratorioTests()
    {
        Directory.CreateDirectory(_pasta);
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS_DIR", _pasta);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS_DIR", null);
        Directory.Delete(_pasta, true);
    }

    /// <summary>
    /// Opens the laboratory and confirms that Continuar sits at #5, which means the start menu is
    /// showing. It then presses Novo so the test starts from the default values the other tests
    /// expect.
    /// </summary>
    static Player Novo()
    {
        var jogador = Sessao.Iniciar("--laboratorio");
        Assert.Contains("#5 Button \"Continuar\"", jogador.Execute("show"));
        jogador.Execute("gui Novo");
        return jogador;
    }

    [Fact]
    public void NovoAbreOBalancoInicialEOSaldoDigitadoEntraNosTotais()
    {
        // Typing 5000 into #17 must reformat the field and flow into the totals, so both #25 and
        // #41 are expected to read 104,080.0.
        string tela = Novo().Rodar("gui #17 5000", "show");
        Assert.Contains("#2 Toggle [x] \"Balanço Inicial\"", tela);
        Assert.Contains("#17 TextField \"5,000.0\"", tela);
        Assert.Contains("#25 TextField \"104,080.0\"", tela);
        Assert.Contains("#41 Label \"104,080.0\"", tela);
    }

    [Fact]
    public void OAutosaveGravaEContinuarNumaSegundaExecucaoTrazOsValores()
    {
        // The wait gives the autosave time to write PlayerPrefs.txt into _pasta before the file is
        // copied below.
        Novo().Rodar("gui #17 5000", "gui Estimativas", "gui #25 60000", "wait 16");
        // Outra pasta com o arquivo gravado: a segunda execução o lê do disco.
        string outra = Path.Combine(_pasta, "segunda");
        Directory.CreateDirectory(outra);
        File.Copy(Path.Combine(_pasta, "PlayerPrefs.txt"), Path.Combine(outra, "PlayerPrefs.txt"));
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS_DIR", outra);

        var jogador = Sessao.Iniciar("--laboratorio");
        Assert.Contains("#17 TextField \"5,000.0\"", jogador.Rodar("gui Continuar", "show"));
        Assert.Contains("#25 TextField \"60,000.0\"", jogador.Rodar("gui Estimativas", "show"));
    }

    [Fact]
    public void UmCampoVazioOuInvalidoMantemOValorSemInterromperATela()
    {
        var jogador = Novo();
        // An empty entry and a non-number are both expected to leave the defaults 1,000.0 and
        // 99,000.0 untouched.
        string tela = jogador.Rodar("gui #17 ", "gui #18 abc", "show");
        Assert.Contains("#17 TextField \"1,000.0\"", tela);
        Assert.Contains("#18 TextField \"99,000.0\"", tela);
        // Pressing 80.0 opens a category's item window. After 300 × 2, the empty value and 1.5
        // leave both fields as they were, so the item still totals 600.0 and no exception text
        // reaches the screen.
        tela += jogador.Rodar("gui 80.0", "gui Novo Item", "gui #6 300", "gui #7 2", "gui #6 ", "gui #7 1.5", "show");
        Assert.Contains("#33 Button \"600.0\"", tela);
        Assert.DoesNotContain("Exception", tela);
    }

    [Fact]
    public void EstimativasCalculamEstoqueImpostoECMVDaReceitaEDasTaxas()
    {
        string tela = Novo().Rodar("gui Estimativas", "gui #14 10000", "gui #135 40", "show");
        Assert.Contains("#48 Label \"21,000.0\"", tela);
        Assert.Contains("#60 Label \"600.0\"", tela);
        Assert.Contains("#102 Label \"4,000.0\"", tela);
    }

    [Fact]
    public void InvestimentosAcumulamOsEmprestimosMesAMes()
    {
        string tela = Novo().Rodar("gui Investimentos e Emprestimos", "gui #60 1000", "show");
        Assert.Contains("#72 Label \"1,000.0\"", tela);
        Assert.Contains("#75 Label \"14,000.0\"", tela);
    }

    [Fact]
    public void AJanelaDeItensSomaValorVezesQuantidadeNoTotalDaCategoria()
    {
        var jogador = Novo();
        string tela = jogador.Rodar("gui 80.0", "gui Novo Item", "gui #5 Mesa", "gui #6 300", "gui #7 2", "show");
        Assert.Contains("#1 Window \"Moveis e Utencilios\"", tela);
        Assert.Contains("#33 Button \"600.0\"", tela);
        // Concluir closes the window and the final balance shows 15,600.0 at #23. Going back,
        // selecting the 600.0 item and pressing - brings the category button to 0.0.
        tela = jogador.Rodar("gui Concluir", "gui Balanço Final", "show");
        Assert.DoesNotContain("Window", tela);
        Assert.Contains("#23 TextField \"15,600.0\"", tela);
        Assert.Contains("#29 Button \"0.0\"", jogador.Rodar("gui Balanço Inicial", "gui 600.0", "gui -", "show"));
    }

    [Fact]
    public void OFluxoDeCaixaMostraEntradasESaidasDoMes()
    {
        var jogador = Novo();
        string tela = jogador.Rodar("gui Fluxo de Caixa", "show");
        Assert.Contains("#20 Label \"1,000.0\"", tela);
        Assert.Contains("#48 Label \"300.0\"", tela);
        Assert.Contains("#61 Label \"990.0\"", tela);
        Assert.Contains("#74 Label \"1,290.0\"", tela);
        tela = jogador.Rodar("gui Saidas", "show");
        Assert.Contains("#45 Toggle [x] \"Saidas\"", tela);
        Assert.Contains("#48 Label \"10,000.0\"", tela);
    }

    [Fact]
    public void OBalancoFinalFechaAtivoComPassivo()
    {
        string tela = Novo().Rodar("gui Balanço Final", "show");
        Assert.Contains("#25 TextField \"172,930.0\"", tela);
        Assert.Contains("#43 TextField \"172,930.0\"", tela);
        Assert.Contains("#59 TextField \"-61,100.0\"", tela);
    }

    [Fact]
    public void UmMesRecebeEPagaPelasCondicoesEOPrimeiroUsaAsDoBalancoInicial()
    {
        // termos pays 40% at sight and 60% at 30 days; inicial pays everything at 30 days.
        var termos = new Manager.SCondicoes { fVista = 0.4f, f30Dias = 0.6f };
        var inicial = new Manager.SCondicoes { f30Dias = 1 };
        var mes = new FluxoDoMes { m_fReceita = 1000, m_fCompra = 500, m_fDespesaComAluguel = 200, m_fSalarioEncargos = 100, m_fEmprestimo = 50 };
        mes.SetInitialValues(termos, termos, termos, termos, termos, 0.1f, 0.5f, 0.02f, 0.01f, inicial, inicial, inicial);

        mes.Iterate(300, 800, 0, 0, 0, 400, 0, 0, 0, 70, 0, 90, 80, 1000, 2000, 5000);
        // 400 is 40% at sight of the 1000 revenue; the carried 800 enters whole because in this
        // first call it follows inicial.
        Assert.Equal(400 + 800, mes.m_fEntradas, 3);
        Assert.Equal(200 + 400, mes.m_fComprasSaida, 3);
        // Opening stock of 300, plus the 500 purchase, minus 500, which matches 0.5 of the 1000
        // revenue.
        Assert.Equal(300 + 500 - 500, mes.m_fEstoque, 3);
        // 40 matches 10% of the revenue paid 40% at sight, plus the 70 passed in.
        Assert.Equal(40 + 70, mes.m_fImpostosSaida, 3);
        Assert.Equal(80 + 90, mes.m_fDespesasDemais, 3);
        // Salary of 40 is 40% of the 100; the carried 80 goes through termos at 0.6, not through
        // inicial.
        Assert.Equal(40 + 80 * 0.6f, mes.m_fSalarioEncargosSaida, 3);
        Assert.Equal(40, mes.m_fDespesaFinanceiras, 3);
        Assert.Equal(10, mes.m_fReceitaFinanceira, 3);
        // Inflows of 1200 plus 10 of financial income make 1210. Outflows are 600 + 110 + 88 + 170
        // + 40 = 1008, leaving 5202 from the opening 5000.
        Assert.Equal(5000 + 1210 - (600 + 110 + 88 + 170 + 40), mes.m_fSaldoFinal, 2);
        Assert.Equal(mes.m_fSaldoFinal + 50, mes.m_fSaldoFinalEmprestimoAplicacoes, 2);

        // With 5 instead of 0 in that slot, the carried 800 and 90 follow termos and become 480
        // and 54.
        mes.Iterate(300, 800, 0, 0, 0, 400, 0, 0, 0, 70, 5, 90, 80, 1000, 2000, 5000);
        Assert.Equal(400 + 800 * 0.6f, mes.m_fEntradas, 3);
        Assert.Equal(80 + 90 * 0.6f, mes.m_fDespesasDemais, 3);
    }

    [Fact]
    public void OBalancoFinalTomaOsDozeMesesEDeixaOQueVenceDepoisComoSaldoAReceberEAPagar()
    {
        // Only month index 11, the twelfth, gets values, so its 30-day halves fall past the period
        // and become the final receivable and payable.
        var m = new Manager(16) { m_fBancos = 1000 };
        m.m_stReceita = m.m_stSalarioEncargos = new Manager.SCondicoes { fVista = 0.5f, f30Dias = 0.5f };
        m.m_AlMeses[11].m_fReceita = 1000;
        m.m_AlMeses[11].m_fSalarioEncargos = 100;
        m.SetInitialValues();
        m.UpdateValues();

        Assert.Equal(1000, m.m_fReceitaFinal);
        Assert.Equal(100, m.m_fSalariosEncargosFinal);
        Assert.Equal(500, m.m_fDuplicatasReceberFinal);
        Assert.Equal(50, m.m_fSalariosEncargosFinalPassivo);
        // Bank of 1000, plus the 500 received at sight, minus the 50 salary paid at sight.
        Assert.Equal(1000 + 500 - 50, m.m_fBancosFinal);
        Assert.Equal(m.m_fTotalAtivo, m.m_fTotalPassivo);
    }

    [Fact]
    public void OCapitalDescontaOPassivoInicialEOSalarioDevidoVemDoPrimeiroMesAposOPeriodo()
    {
        // Capital is expected to be the 1000 bank minus the 200 in suppliers and the 300 in loans
        // on the initial sheet.
        var m = new Manager(20) { m_fBancos = 1000, m_fFornecedores = 200, m_fEmprestimos = 300 };
        m.m_stSalarioEncargos = new Manager.SCondicoes { fVista = 0.5f, f30Dias = 0.5f };
        m.m_strFornecedores.f30Dias = 1;
        m.m_AlMeses[15].m_fSalarioEncargos = 100;
        m.SetInitialValues();
        m.UpdateValues();

        Assert.Equal(500, m.m_fCapital);
        Assert.Equal(50, m.m_fSalariosEncargosFinalPassivo);
        // Assets are the 1000 bank less the 200 suppliers paid at 30 days and the 50 salary half;
        // the 300 loan is not taken from the assets.
        Assert.Equal(1000 - 200 - 50, m.m_fTotalAtivo);
        Assert.Equal(m.m_fTotalAtivo, m.m_fTotalPassivo);
    }
}
