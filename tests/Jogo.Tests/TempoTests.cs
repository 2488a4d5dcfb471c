/*
 * Each test starts a new game through Sessao, sends console commands to the player, and then
 * checks two things: the screen text printed by "show", and the live state read through Ec, Ge and
 * Fluxo. Most tests build the company through the setup screens (Empresa). A few use the quick
 * start (Rapida or Iniciar), which has so little stock that it only lasts a few days of play.
 * Waits are measured in game seconds, and at normal speed one second advances about one day.
 */
using UnityEngine;
using Xunit;
using static Sessao;

/// <summary>
/// O tempo da tela de gerenciamento: play, pausa e avanço, o fim do dia e do mês, os relatórios,
/// o fim de jogo, o reinício, o log, o indicador de demanda e o tutorial. Quase todos jogam na empresa
/// montada pelas telas (Sessao.Empresa: capital 26000, estoque 12000, aluguel 800, 5 salários de 600).
/// </summary>
public class TempoTests
{
    /// <summary>
    /// Allows ±0.05 around the expected value, because amounts derived from float sales pick up
    /// rounding; with an expected 300, an obtained 300.04 passes and 300.06 fails.
    /// </summary>
    static void Perto(float esperado, float obtido) => Assert.InRange(obtido, esperado - 0.05f, esperado + 0.05f);

    [Fact]
    public void OTempoAndaPausaEAcelera()
    {
        var jogador = Empresa();
        // A freshly built company starts paused, so every test has to press play or accelerate
        // before any day passes.
        Assert.Equal(0, GameController.TimeScale);

        // At speed 1, about one day passes per second; the extra 0.1 s of margin moves day 1 to
        // day 2 without reaching day 3.
        string tela = jogador.Rodar("call GerenciaEmpresa.ButtonPlayPauseExterno", "wait 1.1", "show");
        Assert.Equal(1, GameController.TimeScale);
        Assert.Contains("canvasMain/txtDiaMain: \"2\"", tela);

        jogador.Rodar("call GerenciaEmpresa.ButtonAcelerar", "wait 1");
        Assert.Equal(6, GameController.TimeScale);
        // From day 2, one second at 6x adds about six days; the range 7–9 absorbs frame rounding.
        Assert.InRange(Ec.Dia, 7, 9);

        jogador.Rodar("call GerenciaEmpresa.ButtonPlayPauseExterno");
        int dia = Ec.Dia;
        jogador.Rodar("wait 2");
        Assert.Equal(0, GameController.TimeScale);
        Assert.Equal(dia, Ec.Dia);

        // Acelerar estando rápido volta à velocidade normal.
        jogador.Rodar("call GerenciaEmpresa.ButtonAcelerar", "call GerenciaEmpresa.ButtonAcelerar");
        Assert.Equal(1, GameController.TimeScale);
    }

    [Fact]
    public void OFimDoMesAbreOsRelatoriosEOProximoMesComeca()
    {
        var jogador = Empresa();
        // Six seconds at 6x would cover about 36 days, but the month end stops the clock at day
        // 31. Ec.Dia stays at 31 and TimeScale stays at 0 even though the wait continues.
        string tela = jogador.Rodar("call GerenciaEmpresa.ButtonAcelerar", "wait 6", "show");
        Assert.Equal(31, Ec.Dia);
        Assert.Equal(0, GameController.TimeScale);
        Assert.Equal(GerenciaEmpresa.OpcaoTelaGerenciamento.Relatorio, Ge.TelaGerenciamento);
        // The play button is disabled while the month-end reports are open, so time cannot run
        // until they are closed.
        Assert.False(Ge.btPlayPauseMain.interactable);
        // The expected text is formatted with the same Dinheiro helper the screen uses, so revenue
        // with cents still matches.
        string receita = Dinheiro(Ge.GetComponentInChildren<DRE>().Resultados[0].Receita);
        Assert.Contains("TelaRelatorio/GrupoGeral/TxtReceita: \"" + receita + "\"", tela);

        tela = jogador.Rodar("call TelaRelatorio.ButtonOK", "wait 1", "show");
        Assert.Equal(GerenciaEmpresa.OpcaoTelaGerenciamento.RelatorioRH, Ge.TelaGerenciamento);
        // Index 4 is the fifth of the five hired employees; after the first month their status
        // starts with "Trabalhando".
        Assert.Contains("Funcionario UI 4/TxtStatus: \"Trabalhando", tela);

        jogador.Rodar("call TelaRelatorioFuncionarios.ButtonOK", "wait 1");
        // The next-month button appears only after both the monthly report and the staff report
        // are closed.
        Assert.True(Ge.btProximoMes.gameObject.activeSelf && Ge.btProximoMes.interactable);

        // The new month repeats the first-day timing: play plus 1.1 s lands on day 2, now in
        // February.
        tela = jogador.Rodar("call GerenciaEmpresa.ButtonProximoMes", "call GerenciaEmpresa.ButtonPlayPauseExterno", "wait 1.1", "show");
        Assert.Contains("canvasMain/txtMesMain: \"Fev\"", tela);
        Assert.Contains("canvasMain/txtDiaMain: \"2\"", tela);
        Assert.False(Ge.btProximoMes.gameObject.activeSelf);
    }

    [Fact]
    public void OLogMostraAsDatasEVolta()
    {
        var jogador = Empresa();
        // 3.5 s at 6x covers about 21 days, which passes day 19, when the salary advance is
        // posted.
        jogador.Rodar("call GerenciaEmpresa.ButtonAcelerar", "wait 3.5");
        Assert.True(Ec.Dia > 19);

        string tela = jogador.Rodar("call LogsController.ButtonChangeContainer", "wait 1", "show");
        // The first container shows entries with a day/month/year prefix. The $1,200.00 is 40% of
        // five salaries of 600. Opening the log also pauses time.
        Assert.Contains("TextContainer: \"• 19/1/1: Despesa Operacional (Adiantamento Salarial): $1,200.00", tela);
        Assert.Equal(GerenciaEmpresa.OpcaoTelaGerenciamento.Log, Ge.TelaGerenciamento);
        Assert.Equal(0, GameController.TimeScale);

        // Pressing the button a second time switches back to the entries without dates and returns
        // the screen to none.
        tela = jogador.Rodar("call LogsController.ButtonChangeContainer", "wait 1", "show");
        Assert.Contains("TextContainer: \"• Despesa Operacional (Adiantamento Salarial): $1,200.00", tela);
        Assert.Equal(GerenciaEmpresa.OpcaoTelaGerenciamento.none, Ge.TelaGerenciamento);
    }

    [Fact]
    public void AsSetasDoIndicadorTrocamARegiaoMostrada()
    {
        var jogador = Empresa();
        // Rents the region at index 1 from the branch screen, answers yes to the confirmation and
        // closes everything, so the company ends up with two rented regions.
        jogador.Rodar("call GerenciaEmpresa.MudaTelaGerenciamento 4", "wait 1", "call TelaFilial.MudaRegiao 1",
            "call TelaFilial.AlugaFilial", "call PopUpController.DeterminaResposta true", "wait 0.1",
            "call PopUpController.Close", "call TelaFilial.ButtonFechar", "wait 1");
        // The holder is fetched once; the same object is reused after each arrow click to read the
        // updated bar.
        HolderDemanda barras = Ge.GetComponentInChildren<IndicadorDemanda>().holder;

        string tela = jogador.Rodar("click HolderDemanda.btDireita", "show");
        Assert.Contains("holder/txtRegiao: \"Zona Norte\"", tela);
        // The bar width is 200 times the region's DemandaDaEmpresa, compared to 3 decimals; a
        // demand of 0.5 would give a width of 100.
        Assert.Equal(200 * Ec.DataEmpresa.RegioesCompradas[1].DemandaDaEmpresa, barras.rtDemanda.rect.width, 3);

        // The left arrow goes back to the region at index 0, the one rented during setup.
        tela = jogador.Rodar("click HolderDemanda.btEsquerda", "show");
        Assert.Contains("holder/txtRegiao: \"Região Central\"", tela);
        Assert.Equal(200 * Ec.DataEmpresa.RegioesCompradas[0].DemandaDaEmpresa, barras.rtDemanda.rect.width, 3);
    }

    [Fact]
    public void OTutorialSegueOsPassosESome()
    {
        var jogador = Rapida();
        Assert.Contains("txtTutorial: \"Bem-vindo à sua empresa! No alto da tela ficam o <color=#416482>capital de giro</color>", jogador.Execute("show"));
        // Each ProximoTutorial call replaces the text with the next step.
        Assert.Contains("txtTutorial: \"Use o botão de tempo", jogador.Rodar("call TutorialController.ProximoTutorial", "show"));
        string tela = jogador.Rodar("call TutorialController.ProximoTutorial", "call TutorialController.ProximoTutorial",
            "call TutorialController.ProximoTutorial", "show");
        // After four ProximoTutorial calls in all, the tutorial text no longer appears on screen.
        Assert.DoesNotContain("txtTutorial", tela);
    }

    [Fact]
    public void ReiniciarVoltaAoResumoComOsMesmosDadosOuAoNomeDaEmpresa()
    {
        var jogador = Empresa();
        // The game runs for a moment before restarting; the restart question itself pauses time.
        jogador.Rodar("call GerenciaEmpresa.ButtonAcelerar", "wait 1");

        // "Não" à primeira pergunta: nada muda.
        string tela = jogador.Rodar("call GerenciaEmpresa.ButtonReiniciar", "show");
        Assert.Contains("ConteudoPergunta: \"Deseja reiniciar o jogo?\"", tela);
        Assert.Equal(0, GameController.TimeScale);
        // Answering false to the first question closes it and leaves the management screen in
        // place.
        tela = jogador.Rodar("call PopUpController.DeterminaResposta false", "wait 1", "show");
        Assert.DoesNotContain("ConteudoPergunta", tela);
        Assert.Contains("GerenciaEmpresa/canvasMain/txtDiaMain", tela);

        // A yes leads to a second question, where BtSim starts from zero and BtNao reuses the
        // data.
        tela = jogador.Rodar("call GerenciaEmpresa.ButtonReiniciar", "call PopUpController.DeterminaResposta true", "show");
        Assert.Contains("BtSim: \"Começar do zero\"", tela);
        Assert.Contains("BtNao: \"Usar os mesmo dados\"", tela);
        // False picks BtNao, so the summary shows the values that Configuracao typed in.
        tela = jogador.Rodar("call PopUpController.DeterminaResposta false", "wait 3", "show");
        Assert.Contains("TelaResumo/Grupo/CapitalDeGiro: \"$26,000.00\"", tela);
        Assert.Contains("TelaResumo/Grupo/CMV: \"35.0%\"", tela);
        Assert.Contains("TelaResumo/Grupo/EstoqueInicial: \"$12,000.00\"", tela);

        tela = jogador.Rodar("call TelaResumo.ButtonOK", "wait 3", "show");
        Assert.Contains("canvasMain/txtCapitalDeGiroMain: \"$26,000.00\"", tela);
        // The reused data starts a new game on day 1 with the original capital.
        Assert.Contains("canvasMain/txtDiaMain: \"1\"", tela);

        // Yes twice starts from zero: the game goes back to the company-name screen, the rented
        // regions are cleared and the profile fields are empty.
        tela = jogador.Rodar("call GerenciaEmpresa.ButtonReiniciar", "call PopUpController.DeterminaResposta true",
            "call PopUpController.DeterminaResposta true", "wait 3", "show");
        Assert.Contains("TelaDetalhesEmpresa/Grupo/NomeDaEmpresa", tela);
        Assert.Empty(Ec.DataEmpresa.RegioesCompradas);
        tela = jogador.Rodar("call TelaDetalhesEmpresa.ButtonOk", "wait 1.2", "show");
        Assert.Contains("ConfiguraPerfil/Painel0/IF_SaldoInicial: input \"\"", tela);
    }

    [Fact]
    public void SemEstoqueOJogoAcabaEOPlayERecusado()
    {
        // O início rápido em GerenciaEmpresa: os $100 de estoque, a 35% das vendas por dia, acabam na
        // primeira semana; a venda do último dia é cortada no que resta, então sai todo o estoque.
        var jogador = Iniciar("--tela", "GerenciaEmpresa");
        // JogaAte stops at game over, long before day 31, so the day only lands somewhere between
        // 2 and 10.
        jogador.JogaAte(31);
        string tela = jogador.Execute("show");
        Assert.InRange(Ec.Dia, 2, 10);
        Assert.Equal(0f, Ec.DataEmpresa.EstoqueAtual);
        // The last day's sale is capped at the remaining stock, so exactly the $100 is sold and
        // nothing is left.
        Assert.Equal(100f, Ec.Historico.EstoqueVendidoTotal, 2);
        Assert.Contains("TextContainer: \"• Você ficou sem estoque, fim de jogo...", tela);
        Assert.True(Ge.btFimDeJogo.gameObject.activeSelf);
        Assert.Equal(0, GameController.TimeScale);

        int dia = Ec.Dia;
        // After the game over, play is refused: a message is shown, TimeScale stays at 0 and the
        // day does not move.
        tela = jogador.Rodar("call PopUpController.Close", "call GerenciaEmpresa.ButtonPlayPauseExterno", "wait 1", "show");
        Assert.Contains("PopUp/Conteudo: \"Você não pode continuar a jogar caso esteja sem estoque!\"", tela);
        Assert.Equal(0, GameController.TimeScale);
        Assert.Equal(dia, Ec.Dia);
    }

    [Fact]
    public void UmDiaDeVendasRepartiOsRecebimentosEGastaEstoqueSemMexerNoCapital()
    {
        var jogador = Empresa();
        // A few fast days are played and then paused, so the next single day can be measured
        // against a snapshot.
        jogador.Rodar("call GerenciaEmpresa.ButtonAcelerar", "wait 1", "call GerenciaEmpresa.ButtonPlayPauseExterno");
        float vista = Fluxo[0].m_fEntradas, prazo30 = Fluxo[1].m_fEntradas, prazo60 = Fluxo[2].m_fEntradas;
        float impostos = Fluxo[0].m_fImpostosSaida, estoque = Ec.DataEmpresa.EstoqueAtual;
        int dia = Ec.Dia;

        string tela = jogador.Rodar("call GerenciaEmpresa.ButtonPlayPauseExterno", "wait 1", "show");
        Assert.Equal(dia + 1, Ec.Dia);
        Assert.Contains("canvasMain/txtDiaMain: \"" + Ec.Dia + "\"", tela);
        // Sales are derived from the rise in this month's cash receipts, which are 30% of sales.
        // For example, a rise of 90 means 300 in sales, so 150 goes to next month, 60 to the month
        // after, 18 to tax and 105 out of stock.
        float vendas = (Fluxo[0].m_fEntradas - vista) / 0.3f;
        Assert.True(vendas > 0);
        Perto(vendas * 0.5f, Fluxo[1].m_fEntradas - prazo30);
        Perto(vendas * 0.2f, Fluxo[2].m_fEntradas - prazo60);
        // Receipts go up to 60 days at most, so the fourth month gets nothing.
        Assert.Equal(0f, Fluxo[3].m_fEntradas);
        Perto(vendas * 0.06f, Fluxo[0].m_fImpostosSaida - impostos);
        Perto(estoque - vendas * 0.35f, Ec.DataEmpresa.EstoqueAtual);
        Assert.Contains("txtEstoqueMain: \"" + Dinheiro(Ec.DataEmpresa.EstoqueAtual) + " / $20,000.00\"", tela);
        // Os recebimentos só entram no capital no fim do mês.
        Assert.Equal(26000f, Ec.DataEmpresa.CapitalDeGiro);
    }

    [Fact]
    public void OFimDoMesLancaOCaixaODREOBalancoEORegistro()
    {
        var jogador = Empresa();
        // Runs to the month-end pause at day 31 and then reads that month's results.
        jogador.Rodar("call GerenciaEmpresa.ButtonAcelerar", "wait 6");
        DRE.Resultado dre = Ge.GetComponentInChildren<DRE>().Resultados[0];
        float vendas = dre.Receita;

        Perto(vendas * 0.3f, Fluxo[0].m_fEntradas);
        Perto(vendas * 0.5f, Fluxo[1].m_fEntradas);
        Perto(vendas * 0.06f, dre.Imposto);
        Perto(vendas * 0.35f, dre.CMV);
        Assert.Equal(800f, dre.Despesas, 2);
        Assert.Equal(3000f, dre.SalarioEncargos, 2);
        // Rent is 800, five salaries of 600 make 3000, and the financial income is 1% of the 20000
        // invested.
        Assert.Equal(200f, dre.ReceitasFin, 2);
        // For example, sales of 10000 give 10000 − 600 − 3500 − 800 − 3000 + 200 = 2300.
        Perto(vendas - dre.Imposto - dre.CMV - 800 - 3000 + 200, dre.ResultadoFinal);

        // Capital: o adiantamento do dia 19 (40% de 3000) já saiu; entram as vendas à vista e saem
        // o aluguel e os impostos. O rendimento vai para a aplicação.
        Perto(26000 - 1200 + Fluxo[0].m_fEntradas - 800 - dre.Imposto, Ec.DataEmpresa.CapitalDeGiro);
        // The 200 of income is added to the 20000 investment rather than to the capital.
        Assert.Equal(20200f, Ec.DataEmpresa.AplicacaoAtual, 2);
        Perto(12000 - dre.CMV, Ec.DataEmpresa.EstoqueAtual);

        BalancoHistorico.Balanco balanco = Ge.GetComponentInChildren<BalancoHistorico>().Historico[0];
        Perto(Ec.DataEmpresa.CapitalDeGiro, balanco.Banco);
        // The 50% and 20% installments that are still to be received stay on the balance sheet as
        // receivables.
        Perto(vendas * 0.7f, balanco.DuplicatasRecebiveis);
        // Of the 3000 payroll, 1200 was advanced on day 19, so 1800 remains owed.
        Assert.Equal(1800f, balanco.SalariosEncargos, 2);
        Perto(balanco.TotalAtivo, balanco.TotalPassivo);

        RegistroMensal registro = Ec.Historico.RegistroMensal[0];
        Perto(dre.CMV, registro.RegEstoque.EstoqueVendido);
        Perto(vendas, registro.VendaObtida);

        // O salário restante (60%) sai no dia 4 do mês seguinte, que abre com o saldo final.
        float capital = Ec.DataEmpresa.CapitalDeGiro;
        // Playing 4.1 s at normal speed moves from day 1 past day 4, when the remaining salary is
        // paid.
        jogador.Rodar("call GerenciaEmpresa.ButtonProximoMes", "call GerenciaEmpresa.ButtonPlayPauseExterno", "wait 4.1");
        Assert.Equal(Fluxo[0].m_fSaldoFinal, Fluxo[1].m_fSaldoInicial);
        Perto(capital - 1800, Ec.DataEmpresa.CapitalDeGiro);
    }

    [Fact]
    public void OChequeEspecialEstouradoSoAcabaOJogoSemEmprestimoParaCobrir()
    {
        var jogador = Empresa();
        // O adiantamento do dia 19 (1200) leva o capital de -9500 para além do limite (-10000).
        Ec.DataEmpresa.CapitalDeGiro = -9500;
        string tela = jogador.Rodar("call GerenciaEmpresa.ButtonAcelerar", "wait 4", "show");
        // −9500 − 1200 = −10700, which is past the −10000 overdraft limit.
        Assert.Equal(-10700f, Ec.DataEmpresa.CapitalDeGiro);
        Assert.Contains("Você estourou o limite de cheque especial! Quite sua dívida", tela);
        // While loan limit is still available, breaking the overdraft limit only warns; it is not
        // game over, but play stays refused.
        Assert.False(Ge.btFimDeJogo.gameObject.activeSelf);
        int dia = Ec.Dia;
        tela = jogador.Rodar("call PopUpController.Close", "call GerenciaEmpresa.ButtonPlayPauseExterno", "wait 1", "show");
        Assert.Contains("Você não pode continuar a jogar caso esteja com saldo negativo abaixo do limite bancário!", tela);
        Assert.Equal(dia, Ec.Dia);

        jogador = Empresa();
        Ec.DataEmpresa.CapitalDeGiro = -9500;
        // With no loan limit left to cover the debt, the same overdraft ends the game.
        Ec.DataEmpresa.LimiteEmprestimoAtual = 0;
        tela = jogador.Rodar("call GerenciaEmpresa.ButtonAcelerar", "wait 4", "show");
        Assert.Contains("PopUp/Titulo: \"Fim de Jogo!\"", tela);
        Assert.Contains("• Você estourou o limite de cheque especial, fim de jogo...", tela);
        Assert.True(Ge.btFimDeJogo.gameObject.activeSelf);
        Assert.Equal(0, GameController.TimeScale);
    }

    [Fact]
    public void DepoisDoMes12OAnoCresceEAsListasGanhamMaisDozeMeses()
    {
        var jogador = Rapida();
        // The month buttons are pressed directly without playing any days, so the quick start's
        // small stock never runs out.
        for (int i = 0; i < 7; i++)
            jogador.Execute("call GerenciaEmpresa.ButtonProximoMes");
        // After seven advances the game is in month 8, and the lists still hold a single year of
        // 12 months.
        Assert.Equal(12, Fluxo.Count);
        // No mês 9 os prazos de recebimento (até o mês 12) já passam do ano: entram mais 12 meses.
        string tela = jogador.Rodar("call GerenciaEmpresa.ButtonProximoMes", "show");
        Assert.Equal(24, Fluxo.Count);
        Assert.Equal(24, Ge.GetComponentInChildren<DRE>().Resultados.Count);
        Assert.Equal(24, Ec.Historico.RegistroMensal.Count);
        // "Set" is month 9, the month that triggers the growth to 24 entries.
        Assert.Contains("txtMesMain: \"Set\"", tela);

        for (int i = 0; i < 4; i++)
            jogador.Execute("call GerenciaEmpresa.ButtonProximoMes");
        tela = jogador.Execute("show");
        // Four more advances reach month 13, which is shown as January of year 2; the lists stay
        // at 24 entries.
        Assert.Equal(13, Ec.Mes);
        Assert.Contains("txtMesMain: \"Jan\"", tela);
        Assert.Contains("txtAnoMain: \"2\"", tela);
        Assert.Equal(24, Fluxo.Count);
    }
}
