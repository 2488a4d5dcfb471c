/*
 * Plays the human-resources screen through the player and also checks Funcionario rules directly.
 * Screen tests open panel 1 through Painel, act on the listed employees and answer each popup with
 * DeterminaResposta and a short wait. They then read the show text, working capital and the cash
 * flow. The direct tests build Funcionario objects after Iniciar and step them with TrabalhaDia,
 * reading limits such as PeriodoDeExperiencia and the training levels from Fc.Regras and
 * Fc.Treinamentos, so their expectations track those rule values.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Sessao;

public class RHTests
{
    static FuncionarioController Fc => GameController.GetInstance().GetFuncionarioController();
    /// <summary>
    /// Equipe reads the first rented region's live list on every access, so hires and removals show
    /// up in it at once.
    /// </summary>
    static List<Funcionario> Equipe => Ec.DataEmpresa.RegioesCompradas[0].funcionarios;

    static readonly string[] Painel = { "call GerenciaEmpresa.MudaTelaGerenciamento 1", "wait 1" };

    /// <summary>
    /// Joga até o fim do mês e passa do relatório do mês ao de funcionários; devolve a tela.
    /// </summary>
    static string FimDoMes(Player jogador)
    {
        jogador.JogaAte(99);
        return jogador.Rodar("wait 1", "call TelaRelatorio.ButtonOK", "wait 1", "show");
    }

    [Fact]
    public void OQuadroMostraAsLinhasPorRegiaoEOMesTerminaComORelatorioDeFuncionarios()
    {
        var jogador = Empresa(Painel);
        string tela = jogador.Execute("show");
        // There are five headquarters staff. The last row, index 4, holds id 5, still in
        // experience at $600 with zero performance, and there is no sixth row.
        Assert.Contains("Funcionario UI 4/TxtId: \"5\"", tela);
        Assert.Contains("Funcionario UI 4/TxtStatus: \"Em Experiência (+20 dias)\"", tela);
        Assert.Contains("Funcionario UI 4/TxtSalario: \"$600.00\"", tela);
        Assert.Contains("Funcionario UI 4/SlRendimento: slider 0", tela);
        Assert.DoesNotContain("Funcionario UI 5/", tela);

        // The edit view counts 5 of a 15-staff maximum; the second call goes back to the list
        // view.
        Assert.Contains("TelaEdicao/TxtFuncionariosEd: \"5/15\"", jogador.Rodar("call TelaRH.ButtonMudarExibicao", "show"));
        jogador.Execute("call TelaRH.ButtonMudarExibicao");

        // Uma filial na Zona Norte (salário 500) para trocar de região.
        jogador.Rodar("call GerenciaEmpresa.MudaTelaGerenciamento 4", "wait 1", "call TelaFilial.MudaRegiao 1", "call TelaFilial.AlugaFilial",
            "call PopUpController.DeterminaResposta true", "wait 0.1", "call PopUpController.Close", "call GerenciaEmpresa.MudaTelaGerenciamento 1", "wait 1");
        // Zona Norte's staff are listed alone, each hiring for 5 more days at that region's 500
        // salary. Pressing the button again cycles back to the headquarters.
        tela = jogador.Rodar("call TelaRH.ButtonMudaRegiao true", "show");
        Assert.Contains("TelaVisualizacao/TxtNomeRegiao: \"Zona Norte\"", tela);
        Assert.Contains("Funcionario UI 1/TxtStatus: \"Em Contratação (+5 dias)\"", tela);
        Assert.Contains("Funcionario UI 1/TxtSalario: \"$500.00\"", tela);
        Assert.DoesNotContain("rtFuncionarios/Funcionario UI 2/", tela);
        Assert.Contains("TxtNomeRegiao: \"Região Central\"", jogador.Rodar("call TelaRH.ButtonMudaRegiao true", "show"));

        tela = FimDoMes(jogador);
        // The month-end report lists both regions together, so the seventh row, index 6, belongs
        // to Zona Norte.
        Assert.Contains("TelaRelatorioFuncionarios/GrupoGeral/Lista/RtFuncionarios/Funcionario UI 6/TxtId", tela);
        Assert.Contains("Funcionario UI 6/txtRegiao: \"Zona Norte\"", tela);
        Assert.Contains("Funcionario UI 0/TxtStatus: \"Trabalhando", tela);
    }

    [Fact]
    public void ContratarSemEquipamentoLivreCompraUmAntesEOFuncionarioComecaAposAContratacao()
    {
        var jogador = Rapida(Painel);
        string tela = jogador.Rodar("call TelaRH.ContratarFuncionario", "show");
        // With no free equipment, hiring first offers to buy one for $2,400.00.
        Assert.Contains("adquirir mais equipamentos. Isso irá te custar $2,400.00", tela);

        tela = jogador.Rodar("call PopUpController.DeterminaResposta true", "wait 0.1", "show");
        // Confirming the purchase charges capital and raises the structure count to 6 before the
        // hiring popup appears.
        Assert.Contains("txtCapitalDeGiroMain: \"$25,500.00\"", tela);
        Assert.Contains("TxtEstruturaTotal: \"6\"", tela);
        Assert.Contains("O funcionário começará suas atividades em 5 dias e receberá um salário de $600.00", tela);

        tela = jogador.Rodar("call PopUpController.DeterminaResposta true", "wait 0.1", "show");
        Assert.Contains("Funcionario UI 5/TxtStatus: \"Em Contratação (+5 dias)\"", tela);
        // The sixth employee's $600 joins local expense: 6 × 600 = 3600.
        Assert.Contains("TxtDespesaLocal: \"$3,600.00\"", tela);

        // By day 7 the five-day hiring wait is over and employee 6 moves to experience.
        jogador.JogaAte(7);
        tela = jogador.Execute("show");
        Assert.Contains("O funcionário 6 começou a trabalhar na Região Central", tela);
        Assert.Contains("Funcionario UI 5/TxtStatus: \"Em Experiência", tela);
    }

    [Fact]
    public void DemitirEmExperienciaTiraNaHoraEPagaOsDiasTrabalhados()
    {
        var jogador = Empresa(Painel);
        jogador.JogaAte(8);
        Funcionario f = Equipe[0];
        // Dismissal during experience pays the salary pro rata over 31 days; for example, 7 days
        // gives 600 × 7 / 31 ≈ 135.48.
        float capital = Ec.DataEmpresa.CapitalDeGiro, pago = 600f * f.DiasNaEmpresa / 31;

        string tela = jogador.Rodar("click HolderFuncionarioUI[0].BtDemitir", "show");
        Assert.Contains("demitir um funcionário com " + f.DiasNaEmpresa + " dias na empresa. Deseja", tela);

        tela = jogador.Rodar("call PopUpController.DeterminaResposta true", "wait 0.1", "show");
        Assert.Contains("Funcionário 1 demitido. Foi pago " + Dinheiro(pago), tela);
        Assert.Equal(capital - pago, Ec.DataEmpresa.CapitalDeGiro, 2);
        // The employee leaves at once: id 2 moves up to row 0 and local expense drops to 4 × 600.
        Assert.DoesNotContain(f, Equipe);
        Assert.Contains("Funcionario UI 0/TxtId: \"2\"", tela);
        Assert.Contains("TxtDespesaLocal: \"$2,400.00\"", tela);
    }

    [Fact]
    public void AumentoPeloQuadroEPedidoDeAumentoRespondidoSimOuNao()
    {
        var jogador = Empresa(Painel);
        jogador.JogaAte(22);
        string tela = jogador.Rodar("click HolderFuncionarioUI[0].BtAumento", "show");
        Assert.Contains("Ao aumentar em 10% o salário do funcionário 1 da Região Central ele passará a te custar $660.00", tela);
        tela = jogador.Rodar("call PopUpController.DeterminaResposta true", "wait 0.1", "show");
        // The 10% raise takes 600 to 660, so local expense becomes 4 × 600 + 660 = 3060.
        Assert.Contains("Funcionario UI 0/TxtSalario: \"$660.00\"", tela);
        Assert.Contains("TxtDespesaLocal: \"$3,060.00\"", tela);

        // O pedido nasce no TrabalhaDia (ver o teste da regra); aqui ele é marcado para o dia seguinte.
        Funcionario f = Equipe[1];
        float rendimento = f.Rendimento;
        f.PediuAumento = true;
        jogador.JogaAte(23);
        Assert.Contains("O funcionário 2 da Região Central pediu um aumento de 10%. Isso irá te custar $60.00", jogador.Execute("show"));
        tela = jogador.Rodar("call PopUpController.DeterminaResposta false", "wait 0.1", "show");
        Assert.Contains("Aumento não concedido ao funcionário 2", tela);
        Assert.Equal(600f, f.SalarioAtual);
        // Refusing keeps the salary and must cut Rendimento by at least
        // PerdaRendPorNaoGanharAumento.
        Assert.True(f.Rendimento < rendimento - Fc.Regras.PerdaRendPorNaoGanharAumento + 0.001f);

        f.PediuAumento = true;
        jogador.Execute("call PopUpController.Close");
        jogador.JogaAte(24);
        tela = jogador.Rodar("call PopUpController.DeterminaResposta true", "wait 0.1", "show");
        Assert.Contains("Aumento concedido ao funcionário 2", tela);
        // Granting adds $60: 3 × 600 + 660 + 660 = 3120.
        Assert.Contains("TxtDespesaLocal: \"$3,120.00\"", tela);
    }

    [Fact]
    public void TreinarCobraPeloNivelEDeixaOFuncionarioEmTreinamentoPelosDias()
    {
        var jogador = Empresa(Painel);
        jogador.JogaAte(22);
        // Starting a training without choosing a level is refused with a popup.
        string tela = jogador.Rodar("click HolderFuncionarioUI[1].BtTreinar", "call TelaRH.IniciarTreinamento", "show");
        Assert.Contains("Você não escolheu o tipo de treinamento", tela);

        tela = jogador.Rodar("call PopUpController.Close", "show");
        Assert.Contains("txtTreinoDuracao0: \"5 dias.\"", tela);
        tela = jogador.Rodar("click Toggle[0]", "call TelaRH.SetaTreinamento 0", "show");
        // Level 0 lasts 5 days and costs $102.00 for this $600 employee.
        Assert.Contains("TxtTreinoCusto: \"Custo do Treinamento: $102.00\"", tela);

        float capital = Ec.DataEmpresa.CapitalDeGiro;
        tela = jogador.Rodar("call TelaRH.IniciarTreinamento", "call PopUpController.DeterminaResposta true", "wait 0.1", "show");
        Assert.Contains("O funcionário 2 da Região Central iniciou um treinamento", tela);
        Assert.Contains("Funcionario UI 1/TxtStatus: \"Em Treinamento (+5 dias)\"", tela);
        Assert.Equal(capital - 102f, Ec.DataEmpresa.CapitalDeGiro, 2);
        Assert.DoesNotContain("TelaTreinamento/TxtTreinoCusto", jogador.Execute("show"));

        jogador.JogaAte(28);
        // By day 28 the five-day training is over and the employee is working again.
        Assert.Contains("Funcionario UI 1/TxtStatus: \"Trabalhando", jogador.Execute("show"));
    }

    [Fact]
    public void ODemitidoDepoisDaExperienciaCumpreOAvisoERecebeMultaMaisSalario()
    {
        var jogador = Empresa(Painel);
        jogador.JogaAte(22);
        Funcionario f = Equipe[0];
        // The fine is 600 / 12 × 2 × 1.4 = 140, and the dismissal popup quotes half of it, 70.
        float multa = 600f / 12 * 2 * 1.4f;
        Assert.Contains("A multa irá te custar " + Dinheiro(multa / 2), jogador.Rodar("click HolderFuncionarioUI[0].BtDemitir", "show"));
        jogador.Rodar("call PopUpController.DeterminaResposta true", "wait 0.1");
        // Past experience, the employee serves a 30-day notice instead of leaving at once.
        Assert.Contains("Funcionario UI 0/TxtStatus: \"Em Demissão (+30 dias)\"", jogador.Execute("show"));

        jogador.JogaAte(99);
        jogador.ProximoMes();
        jogador.Rodar(Painel);
        float saida = 0;
        // The second month is played day by day until the employee leaves. The outflow is kept
        // before each day, so the difference is the final day's payment.
        for (int d = 2; Equipe.Contains(f) && d <= 28; d++)
        {
            saida = Fluxo[1].m_fSalarioEncargosSaida;
            jogador.JogaAte(d);
        }
        int dia = Ec.Dia - 1;
        // Salary over the 28-day month: before day 20 it covers dia - 1 days, and from day 20 it
        // covers every day less 240. For example, dia 22 gives 471.43 - 240 = 231.43.
        float salario = dia < 20 ? 600f * (dia - 1) / 28 : 600f * dia / 28 - 240f;
        Assert.Contains("O funcionário 1 da Região Central saiu da empresa. Multa + Salário Pago: " + Dinheiro(multa + salario), jogador.Execute("show"));
        // O fluxo de caixa leva todo o pagamento.
        Assert.Equal(multa + salario, Fluxo[1].m_fSalarioEncargosSaida - saida, 2);
    }

    [Fact]
    public void NoMinimoDaRegiaoNaoDemiteENoMaximoNaoContrata()
    {
        var jogador = Rapida(Painel);
        // Three dismissals bring the team down to the minimum of 2, and a fourth is refused.
        for (int i = 0; i < 3; i++)
            jogador.Rodar("click HolderFuncionarioUI[0].BtDemitir", "call PopUpController.DeterminaResposta true", "wait 0.1");
        Assert.Equal(2, Equipe.Count);
        Assert.Contains("A região em questão exige que você tenha ao menos 2 funcionários ativos.", jogador.Rodar("click HolderFuncionarioUI[0].BtDemitir", "show"));
        Assert.Equal(2, Equipe.Count);

        jogador.Execute("call PopUpController.Close");
        // Thirteen hires take the team from 2 to the 15 maximum, after which hiring is refused.
        for (int i = 0; i < 13; i++)
        {
            // Os 3 primeiros usam os equipamentos dos demitidos; os demais compram um antes.
            if (i >= 3)
                jogador.Rodar("call TelaRH.ContratarFuncionario", "call PopUpController.DeterminaResposta true", "wait 0.1");
            else
                jogador.Execute("call TelaRH.ContratarFuncionario");
            // Each hire needs its own confirmation, after any equipment purchase.
            jogador.Rodar("call PopUpController.DeterminaResposta true", "wait 0.1");
        }
        Assert.Equal(15, Equipe.Count);
        Assert.Contains("A região não comporta mais funcionários!", jogador.Rodar("call TelaRH.ContratarFuncionario", "show"));
        Assert.Equal(15, Equipe.Count);
    }

    [Fact]
    public void ContratadoNoFimDoMesComecaNoMesSeguinte()
    {
        Iniciar("--tela", "Resumo");
        // Day 29 plus the 5-day hiring wait overflows a 31-day month, so work starts on day 3 of
        // month 2, year 1.
        Ec.Dia = 29;
        var f = new Funcionario(0, false, 31);
        Assert.Equal((3, 2, 1), (f.Dia, f.Mes, f.Ano));
    }

    [Fact]
    public void UmFuncionarioRestauradoTrabalhaComoUmContratado()
    {
        Iniciar("--tela", "Resumo");
        var f = new Funcionario();
        // The restored employee must leave experience and end up Trabalhando, just like a hired
        // one.
        f.InicarTrabalhos();
        // A experiência lê as regras; o dia seguinte, trabalhando, o desgaste da região.
        for (int d = 0; d <= Fc.Regras.PeriodoDeExperiencia + 1; d++)
            f.TrabalhaDia();
        Assert.Equal(Funcionario.EnumStatus.Trabalhando, f.Status);
    }

    [Fact]
    public void OTreinoCustaEDuraPeloNivelDevolveORendimentoEDepoisSomaOGanho()
    {
        Iniciar("--tela", "Resumo");
        // For each level the test passes experience, starts training and checks the halved
        // Rendimento. It then plays the training and the same number of days again.
        for (int nivel = 0; nivel < 3; nivel++)
        {
            var f = new Funcionario(0, true, 31);
            for (int d = 0; d < Fc.Regras.PeriodoDeExperiencia; d++)
                f.TrabalhaDia();
            Assert.Equal(Funcionario.EnumStatus.Trabalhando, f.Status);
            float antes = f.Rendimento;

            var treino = new DataTreino(Fc.Treinamentos[nivel], f.SalarioAtual);
            // Level costs are 102, 201 and 300 against the $600 salary; duration grows as
            // PeriodoDeTreinoBase × (level + 1).
            Assert.Equal(new[] { 102f, 201f, 300f }[nivel], treino.custoTotal, 2);
            Assert.Equal(Fc.Regras.PeriodoDeTreinoBase * (nivel + 1), treino.duracaoDias);
            f.IniciarTreinamento(treino);
            Assert.Equal(antes / 2, f.Rendimento, 5);
            for (int d = 1; d < treino.duracaoDias; d++)
                f.TrabalhaDia();
            Assert.Equal(Funcionario.EnumStatus.EmTreinamento, f.Status);
            // The day that completes duracaoDias ends the training and restores the original
            // Rendimento.
            f.TrabalhaDia();
            Assert.Equal(Funcionario.EnumStatus.Trabalhando, f.Status);
            Assert.Equal(antes, f.Rendimento, 5);
            for (int d = 0; d < treino.duracaoDias; d++)
                f.TrabalhaDia();
            Assert.Null(f.TreinoAtual);
            // Only after a second stretch of duracaoDias is TreinoAtual cleared and the gain
            // RendPorTreinoBase × (level + 1) added.
            Assert.Equal(antes + Fc.Regras.RendPorTreinoBase * (nivel + 1), f.Rendimento, 5);
        }
    }

    [Fact]
    public void OPedidoDeAumentoVemSoDepoisDoPrazoEComGanhoDeTreinoAcumulado()
    {
        Iniciar("--tela", "Resumo");
        foreach (int nivel in new[] { 1, 2 })
        {
            var f = new Funcionario(0, true, 31);
            for (int d = 0; d < Fc.Regras.PeriodoDeExperiencia; d++)
                f.TrabalhaDia();
            var treino = new DataTreino(Fc.Treinamentos[nivel], f.SalarioAtual);
            f.IniciarTreinamento(treino);
            // Two training stretches plus PeriodoMaxSemAumento days are not enough; the raise
            // request can only come on the following day.
            for (int d = 0; d < 2 * treino.duracaoDias + Fc.Regras.PeriodoMaxSemAumento; d++)
                f.TrabalhaDia();
            Assert.False(f.PediuAumento);
            f.TrabalhaDia();
            // Só o nível 3 (0,15) passa dos 0,12 acumulados que o pedido exige.
            Assert.Equal(nivel == 2, f.PediuAumento);
        }
    }
}
