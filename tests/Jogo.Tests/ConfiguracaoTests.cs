/*
 * Drives the game's setup screens through console commands and checks the text dump that the show
 * command returns. Each test starts a session with Sessao.Iniciar, optionally passing --tela and a
 * screen name to begin further along. It then feeds commands (type, set, call, key, click, wait,
 * show) through Rodar or Execute and asserts on substrings of the result, sometimes also on state
 * read from Sessao. Perfil and Estado expand one field value into the three commands the scene
 * wires to an input, Passos joins such groups in order, and Painel0, OK and AteEstadoInicial are
 * ready-made walks through the profile. The loading test changes how scene 0 is built and resets a
 * static flag of DataController, then puts the scene builder back in a finally block.
 */
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The start and the setup flow (jobs 2 to 8): the loading screen, the visitor, the mission, the names, the profile,
/// the headquarters, the opening state, the summary and the management screen; then the checks of those screens.
/// </summary>
public class ConfiguracaoTests
{
    // A field as the scene wires it: typed, then its AlteraCampo (onValueChange) and OnEndEdit.
    static string[] Perfil(string campo, string valor)
    {
        // For example, Perfil("CMV", "35") yields "type ConfiguraPerfil.IF_CMV 35", "call
        // ConfiguraPerfil.AlteraCampo CMV" and "call ConfiguraPerfil.OnEndEdit"; AlteraCampo gets
        // the bare field name, with no suffix.
        return new[] { $"type ConfiguraPerfil.IF_{campo} {valor}", "call ConfiguraPerfil.AlteraCampo " + campo, "call ConfiguraPerfil.OnEndEdit" };
    }

    /// <summary>
    /// The opening-state screen names its inputs with a lowercase if prefix and passes
    /// "&lt;campo&gt;IF" to both AlteraCampo and OnEndEdit: Estado("Funcionarios", "5") gives "type
    /// ConfiguraEstadoInicial.ifFuncionarios 5", "call ConfiguraEstadoInicial.AlteraCampo
    /// FuncionariosIF" and "call ConfiguraEstadoInicial.OnEndEdit FuncionariosIF".
    /// </summary>
    static string[] Estado(string campo, string valor)
    {
        return new[] { $"type ConfiguraEstadoInicial.if{campo} {valor}", $"call ConfiguraEstadoInicial.AlteraCampo {campo}IF", $"call ConfiguraEstadoInicial.OnEndEdit {campo}IF" };
    }

    /// <summary>
    /// Flattens command groups into one array, keeping both the groups and the commands within each
    /// in the order given, so a walk can be built from Perfil, Estado and literal steps.
    /// </summary>
    static string[] Passos(params string[][] grupos)
    {
        return grupos.SelectMany(g => g).ToArray();
    }

    /// <summary>
    /// Confirms the current profile panel, then waits half a second; the walks below place one
    /// after each panel's fields.
    /// </summary>
    static readonly string[] OK = { "call ConfiguraPerfil.ButtonOK", "wait 0.5" };

    /// <summary>
    /// Values for the seven fields of the first profile panel that pass its range checks: the range
    /// test resets each field to these same numbers before confirming the panel without a popup.
    /// </summary>
    static readonly string[] Painel0 = Passos(Perfil("SaldoInicial", "50000"), Perfil("AplicacaoInicial", "20000"),
        Perfil("RendimentoAplicacao", "1"), Perfil("ChequeEspecial", "5000"), Perfil("JurosCheque", "8"),
        Perfil("LimiteEmprestimo", "40000"), Perfil("JurosEmprestimo", "2"));

    // From the profile's first panel to the opening state, with region 0 as the headquarters.
    static readonly string[] AteEstadoInicial = Passos(Painel0, OK, Perfil("CMV", "35"), Perfil("Imposto", "6"), OK,
        Perfil("RecebimentoVista", "30"), Perfil("Recebimento30", "70"), OK,
        Enumerable.Repeat("call ConfiguraMatriz.ButtonProximaExplicacao", 4).ToArray(),
        new[] { "call ConfiguraMatriz.EscreveDadosRegiao 0", "call ConfiguraMatriz.ButtonAlugar", "call ConfiguraMatriz.ButtonOK", "wait 0.5" });

    static string Conteudo(string tela)
    {
        // Takes the quoted text after "PopUp/Conteudo: " up to the next double quote; with no
        // popup in the dump the group is unmatched and the result is empty, so it matches none of
        // the expected messages.
        return Regex.Match(tela, "PopUp/Conteudo: \"([^\"]*)\"").Groups[1].Value;
    }

    [Fact]
    public void OCarregamentoCaiNaCopiaLocalDeCadaArquivoEAvisaNoTexto()
    {
        var jogador = Sessao.Iniciar();
        try
        {
            // The requests end inside WWW's constructor, so the whole load runs in Awake and the first Update
            // replaces the lines with "Arquivos carregados!": with the Update off, the text keeps each file's line.
            SceneManager.RegisterScene(0, () =>
            {
                Cenas.CenaCarregamento();
                // Player's non-public static Component method is invoked by reflection with the
                // name "DataController" to reach the scene's controller.
                var ativo = typeof(Player).GetMethod("Component", BindingFlags.NonPublic | BindingFlags.Static);
                ((DataController)ativo.Invoke(null, new object[] { "DataController" })).enabled = false;
            });
            // Clears DataController's private static _LoadCompleto before loading; a static field
            // outlives a session in the same process, so this load does not inherit what an
            // earlier test left there.
            typeof(DataController).GetField("_LoadCompleto", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            SceneManager.LoadScene(0);
            string tela = jogador.Rodar("wait 0", "show");

            Assert.Contains("DataController/textFeedback: \"Carregando arquivos", tela);
            foreach (string arquivo in new[] { "RegrasGameData", "RegrasFuncionariosData", "RegioesData", "MarketingData" })
            {
                // The pattern accepts the name with .xml once or twice, as in "RegioesData.xml
                // carregado localmente" or "RegioesData.xml.xml carregado localmente"; each of the
                // four files must also report its conversion.
                Assert.Matches(arquivo + @"\.xml(\.xml)? carregado localmente", tela);
                Assert.Contains(arquivo + ".xml convertido com sucesso!", tela);
            }
            // No file may report a server load, so all four came from the local copy.
            Assert.DoesNotContain("carregado com sucesso", tela);
            Assert.Contains("TelaLogin/Grupo/InputLogin", jogador.Rodar("wait 1", "show"));
        }
        finally
        {
            // Restores the plain CenaCarregamento builder for scene 0; otherwise the registration
            // above would disable DataController in every later load of that scene.
            SceneManager.RegisterScene(0, Cenas.CenaCarregamento);
        }
    }

    /// <summary>
    /// Two ways in: the visitor button, or "visitante" typed as both login and password. Each case
    /// is one string whose commands are separated by '|' and split before running.
    /// </summary>
    [Theory]
    [InlineData("call TelaLogin.LoginVisitante")]
    [InlineData("type TelaLogin.InputLogin visitante|type TelaLogin.InputSenha visitante|call TelaLogin.ButtonOk")]
    public void OVisitanteEntraSemOServidor(string entrada)
    {
        var jogador = Sessao.Iniciar();
        jogador.Rodar(entrada.Split('|'));
        // After two seconds the company-name screen must have replaced the login group.
        string tela = jogador.Rodar("wait 2", "show");
        Assert.Contains("TelaDetalhesEmpresa/Grupo/NomeDaEmpresa", tela);
        Assert.DoesNotContain("TelaLogin/Grupo", tela);
    }

    [Fact]
    public void AMissaoMostraOTextoEOReturnLevaAosNomes()
    {
        // --tela ExplicaMissao starts the session on the mission screen.
        var jogador = Sessao.Iniciar("--tela", "ExplicaMissao");
        Assert.Contains("ExplicaMissao/Grupo/TextoConteudo: \"Bem-vindo ao comando da sua própria empresa! Sua missão", jogador.Execute("show"));

        // Return is sent as a key press, not a button call; one second later the names screen has
        // replaced the mission text.
        string tela = jogador.Rodar("key Return", "wait 1", "show");
        Assert.Contains("TelaDetalhesEmpresa/Grupo/NomeDaEmpresa", tela);
        Assert.DoesNotContain("TextoConteudo", tela);
    }

    [Fact]
    public void CadaNomeVazioTemSeuPopupEOsDoisLevamAoPerfil()
    {
        // Each empty field gets its own message: first the company name left empty, then the
        // player name emptied by a type command with no text. The popup is closed before each new
        // try, and with both names filled the profile's first panel opens.
        var jogador = Sessao.Iniciar("--tela", "DetalhesEmpresa");
        Assert.Equal("Por favor, coloque um nome para sua empresa",
            Conteudo(jogador.Rodar("type TelaDetalhesEmpresa.NomeDoJogador Ana", "call TelaDetalhesEmpresa.ButtonOk", "show")));
        Assert.Equal("Por favor, preencha seu nome", Conteudo(jogador.Rodar("call PopUpController.Close",
            "type TelaDetalhesEmpresa.NomeDaEmpresa Loja", "type TelaDetalhesEmpresa.NomeDoJogador", "call TelaDetalhesEmpresa.ButtonOk", "show")));

        string tela = jogador.Rodar("call PopUpController.Close", "type TelaDetalhesEmpresa.NomeDoJogador Ana",
            "call TelaDetalhesEmpresa.ButtonOk", "wait 1", "show");
        Assert.Contains("ConfiguraPerfil/Painel0/IF_SaldoInicial", tela);
        Assert.DoesNotContain("TelaDetalhesEmpresa/Grupo", tela);
    }

    [Fact]
    public void OPerfilPassaPelosTresPaineisEVoltaSemPerderOsValores()
    {
        // 5000 is under the 10000 floor named in the popup, so it is refused but stays in the
        // input as "$ 5000". After a valid value and OK, Voltar returns to panel 0 with the input,
        // its slider and the interest rate as they were, and panel 1 gone.
        var jogador = Sessao.Iniciar("--tela", "SelecaoPerfil");
        jogador.Rodar(Painel0);
        jogador.Rodar(Perfil("SaldoInicial", "5000"));
        string tela = jogador.Rodar("call ConfiguraPerfil.ButtonOK", "wait 1", "show");
        Assert.Equal("O saldo inicial não pode ser menor que R$10.000!", Conteudo(tela));
        Assert.Contains("Painel0/IF_SaldoInicial: input \"$ 5000\"", tela);

        jogador.Rodar(Passos(new[] { "call PopUpController.Close" }, Perfil("SaldoInicial", "50000"), OK));
        tela = jogador.Rodar("call ConfiguraPerfil.ButtonVoltar", "wait 1", "show");
        Assert.Contains("Painel0/IF_SaldoInicial: input \"$ 50000\"", tela);
        Assert.Contains("Painel0/SL_SaldoInicial: slider 50000", tela);
        Assert.Contains("Painel0/IF_JurosCheque: input \"8 %\"", tela);
        Assert.DoesNotContain("Painel1", tela);

        jogador.Rodar(Passos(OK, Perfil("CMV", "35"), Perfil("Imposto", "6"), OK, Perfil("RecebimentoVista", "30"), Perfil("Recebimento30", "70")));
        Assert.Contains("Painel2/IF_Recebimento30: input \"70 %\"", jogador.Execute("show"));
        tela = jogador.Rodar(Passos(OK, new[] { "show" }));
        Assert.Contains("ConfiguraMatriz/Explicacao/Texto0/Texto: \"Escolha a região", tela);
        // 70000 is the sum of the balance (50000) and the investment (20000) typed in Painel0.
        Assert.Equal(70000f, Sessao.Ec.DataEmpresa.CapitalInicial);
    }

    [Fact]
    public void AMatrizExplicaMostraAsRegioesEAlugaARegiaoEscolhida()
    {
        // --tela EscolheLocal opens the headquarters screen on its first explanation text, Texto0,
        // with the later ones not shown yet.
        var jogador = Sessao.Iniciar("--tela", "EscolheLocal");
        string tela = jogador.Execute("show");
        Assert.Contains("Texto0/Texto: \"Escolha a região onde ficará a matriz", tela);
        Assert.DoesNotContain("Texto1", tela);
        // Three presses of the next-explanation button reach Texto3; Rodar's output is joined with
        // a fresh dump, so the text may appear in either.
        Assert.Contains("Texto3/Texto: \"Selecione uma região", jogador.Rodar(Enumerable.Repeat("call ConfiguraMatriz.ButtonProximaExplicacao", 3).ToArray()) + jogador.Execute("show"));

        // A fourth press ends the explanation; renting with no region chosen gives a popup and
        // leaves the first region's toggle off.
        tela = jogador.Rodar("call ConfiguraMatriz.ButtonProximaExplicacao", "call ConfiguraMatriz.ButtonAlugar", "show");
        Assert.Equal("Você precisa selecionar a região antes de alugar", Conteudo(tela));
        Assert.Contains("Mapa/BotoesRegioes/Regiao_00: toggle [ ]", tela);

        // EscreveDadosRegiao 0 followed by one step forward selects region 1, whose name and staff
        // range are shown and whose toggle turns on; the click command then reports that BtAlugar
        // cannot be pressed.
        tela = jogador.Rodar("call PopUpController.Close", "call ConfiguraMatriz.EscreveDadosRegiao 0", "call ConfiguraMatriz.ButtonMudaRegiao true", "show");
        Assert.Contains("Mapa/NomeRegiao: \"Zona Norte\"", tela);
        Assert.Contains("Mapa/NumeroFuncionarios: \"2 - 10\"", tela);
        Assert.Contains("Mapa/BotoesRegioes/Regiao_01: toggle [x]", tela);
        Assert.Contains("button not interactable", jogador.Execute("click ConfiguraMatriz.BtAlugar"));

        // Back past region 0 wraps to the last region; forward again comes back to region 0.
        Assert.Contains("Regiao_04: toggle [x]", jogador.Rodar("call ConfiguraMatriz.ButtonMudaRegiao false", "call ConfiguraMatriz.ButtonMudaRegiao false", "show"));
        // The two steps back went 1 → 0 → 4; one step forward from 4 returns to region 0, Região
        // Central, with its demand.
        tela = jogador.Rodar("call ConfiguraMatriz.ButtonMudaRegiao true", "show");
        Assert.Contains("Mapa/NomeRegiao: \"Região Central\"", tela);
        Assert.Contains("Mapa/Demanda: \"$36,000.00\"", tela);
        // On region 0, BtProximo cannot be pressed until the region is rented; after ButtonAlugar
        // the click goes through.
        Assert.Contains("button not interactable", jogador.Execute("click ConfiguraMatriz.BtProximo"));

        Assert.DoesNotContain("not interactable", jogador.Rodar("call ConfiguraMatriz.ButtonAlugar", "click ConfiguraMatriz.BtProximo"));
        // Confirming opens the opening-state screen with region 0's staff limit of 15, and region
        // 0 is recorded as bought.
        Assert.Contains("ConfiguraEstadoInicial/Grupo/txtFuncionariosMax: \"15\"", jogador.Rodar("call ConfiguraMatriz.ButtonOK", "wait 1", "show"));
        Assert.True(Sessao.Ec.DataEmpresa.RegioesCompradas[0].comprada);
    }

    [Fact]
    public void OEstadoInicialRecusaUmEstoqueCurtoEOResumoMostraOsValores()
    {
        var jogador = Sessao.Iniciar("--tela", "SelecaoPerfil");
        jogador.Rodar(AteEstadoInicial);
        // Five sellers, a 1000 minimum purchase and 5000 of stock. The stock minimum is 5 × 2400 =
        // 12000, the same figure the fixed-asset input shows, and the working capital 33000 fits
        // 50000 − 12000 − 5000.
        string tela = jogador.Rodar(Passos(Estado("Funcionarios", "5"), Estado("CompraMinima", "1000"), Estado("EstoqueInicial", "5000"),
            new[] { "call ConfiguraEstadoInicial.ButtonOK", "wait 1", "show" }));
        Assert.Equal("O número de vendedores atual exige um estoque mínimo de $12,000.00", Conteudo(tela));
        Assert.Contains("Grupo/ifAtivoImobilizado: input \"$ 12000\"", tela);
        Assert.Contains("Grupo/ifDespesasMensais: input \"$ 3800\"", tela);
        Assert.Contains("Grupo/ifCapitalDeGiro: input \"$ 33000\"", tela);

        // Back to the map and on again: the screen opens on the same monthly expenses.
        tela = jogador.Rodar("call PopUpController.Close", "call ConfiguraEstadoInicial.ButtonVoltar", "wait 1", "call ConfiguraMatriz.ButtonOK", "wait 1", "show");
        Assert.Contains("Grupo/ifDespesasMensais: input \"$ 3800\"", tela);

        // With 15000 of stock every check passes and the summary lists the choices; its working
        // capital 23000 fits 50000 − 12000 − 15000, and the shares show with one decimal.
        tela = jogador.Rodar(Passos(Estado("EstoqueInicial", "15000"),
            new[] { "call ConfiguraEstadoInicial.ButtonOK", "wait 1", "show" }));
        Assert.Contains("TelaResumo/Grupo/SaldoInicial: \"$70,000.00\"", tela);
        Assert.Contains("TelaResumo/Grupo/CapitalDeGiro: \"$23,000.00\"", tela);
        Assert.Contains("TelaResumo/Grupo/Funcionarios: \"5 / 15\"", tela);
        Assert.Contains("TelaResumo/Grupo/CompraMinima: \"$1,000.00\"", tela);
        Assert.Contains("TelaResumo/Grupo/EstoqueInicial: \"$15,000.00\"", tela);
        Assert.Contains("TelaResumo/Grupo/CMV: \"35.0%\"", tela);
        Assert.Contains("TelaResumo/Grupo/Recebimento30: \"70.0%\"", tela);
    }

    [Fact]
    public void OResumoDoInicioRapidoAbreAGerenciaComCapitalEstoqueEData()
    {
        // --tela Resumo opens the summary of the quick-start company, whose rates appear as
        // percentages such as "35.0%".
        var jogador = Sessao.Iniciar("--tela", "Resumo");
        string tela = jogador.Execute("show");
        Assert.Contains("TelaResumo/Grupo/CMV: \"35.0%\"", tela);
        Assert.Contains("TelaResumo/Grupo/RecebimentoVista: \"30.0%\"", tela);

        // After OK and three seconds the management screen shows the working capital, the stock
        // against its limit and the date (day 1, Jan, year 1). The stored CMV rate is the fraction
        // 0.35, compared to five decimal places.
        tela = jogador.Rodar("call TelaResumo.ButtonOK", "wait 3", "show");
        Assert.Contains("canvasMain/txtCapitalDeGiroMain: \"$27,900.00\"", tela);
        Assert.Contains("canvasMain/txtEstoqueMain: \"$100.00 / $20,000.00\"", tela);
        Assert.Contains("canvasMain/txtDiaMain: \"1\"", tela);
        Assert.Contains("canvasMain/txtMesMain: \"Jan\"", tela);
        Assert.Contains("canvasMain/txtAnoMain: \"1\"", tela);
        Assert.DoesNotContain("TelaResumo/Grupo", tela);
        Assert.Equal(0.35f, Sessao.Ec.Perfil.prCMV, 5);
    }

    [Fact]
    public void AGerenciaComoPrimeiraTelaAbreAEmpresaDoInicioRapidoComTaxasEmFracao()
    {
        // Starting directly on the management screen gives the same quick-start figures, with the
        // CMV and cash-sale rates held as fractions (0.35, 0.3), not as the 35.0% and 30.0% the
        // summary displays.
        var jogador = Sessao.Iniciar("--tela", "GerenciaEmpresa");
        string tela = jogador.Execute("show");
        Assert.Contains("canvasMain/txtCapitalDeGiroMain: \"$27,900.00\"", tela);
        Assert.Contains("canvasMain/txtEstoqueMain: \"$100.00 / $20,000.00\"", tela);
        DataPerfil perfil = Sessao.Ec.Perfil;
        Assert.Equal(0.35f, perfil.prCMV, 5);
        Assert.Equal(0.3f, perfil.Recebimento.fVista, 5);
    }

    [Fact]
    public void OPerfilRecusaCadaValorForaDaFaixaComSeuPopup()
    {
        var jogador = Sessao.Iniciar("--tela", "SelecaoPerfil");
        jogador.Rodar(Painel0);
        // Each tuple is field, refused value, accepted value and popup text. ChequeEspecial has
        // both a floor case and a ceiling case, typed as positive amounts while the messages show
        // them negative.
        var painel0 = new[]
        {
            ("SaldoInicial", "1000001", "50000", "O saldo inicial não pode ser maior que R$1.000.000!"),
            ("AplicacaoInicial", "9000", "20000", "A aplicação inicial não pode ser menor que R$10.000!"),
            ("RendimentoAplicacao", "6", "1", "O rendimento da aplicação não pode ser maior que 5%!"),
            ("ChequeEspecial", "500", "5000", "O cheque especial não pode ser menor que $-1000"),
            ("ChequeEspecial", "31000", "5000", "O cheque especial não pode ultrapassar $-30.000"),
            ("JurosCheque", "4", "8", "O juros do cheque especial não pode ser menor que 5%"),
            ("LimiteEmprestimo", "100001", "40000", "O limite de empréstimo não pode ser maior que R$100.000!"),
            ("JurosEmprestimo", "6", "2", "O juros do empréstimo não pode ser maior que 5%!"),
        };
        var painel1 = new[]
        {
            ("CMV", "61", "35", "O percentual de CMV não pode ser maior que 60%!"),
            ("Imposto", "5", "6", "O imposto não pode ser menor que 6%!"),
        };
        foreach (var painel in new[] { painel0, painel1 })
        {
            // For each case the refused value is typed and the panel confirmed with no wait, and
            // the popup text is read at once. The popup is then closed and the accepted value
            // typed, so the next case starts from a valid panel.
            foreach (var (campo, fora, dentro, mensagem) in painel)
            {
                Assert.Equal(mensagem, Conteudo(jogador.Rodar(Passos(Perfil(campo, fora), new[] { "call ConfiguraPerfil.ButtonOK", "show" }))));
                jogador.Rodar(Passos(new[] { "call PopUpController.Close" }, Perfil(campo, dentro)));
            }
            // With every field valid again, confirming must raise no popup and moves on to the
            // next panel.
            Assert.DoesNotContain("PopUp/Conteudo", jogador.Rodar(Passos(OK, new[] { "show" })));
        }

        // On the last panel 30 + 50 = 80, so the sum check refuses it.
        jogador.Rodar(Passos(Perfil("RecebimentoVista", "30"), Perfil("Recebimento30", "50")));
        Assert.Equal("O somatório do recebimento precisa ser igual à 100%!", Conteudo(jogador.Rodar("call ConfiguraPerfil.ButtonOK", "show")));
    }

    [Fact]
    public void OsDeslizadoresEOsBotoesFicamNaFaixaEAsParcelasSomam100()
    {
        var jogador = Sessao.Iniciar("--tela", "SelecaoPerfil");
        // Each slider is set, then AlteraCampo with the "_SL" suffix carries its value into the
        // matching input; the "Soma_" and "Red_" entries run a rate's raise and lower buttons.
        string tela = jogador.Rodar("set ConfiguraPerfil.SL_SaldoInicial 50000", "call ConfiguraPerfil.AlteraCampo SaldoInicial_SL",
            "set ConfiguraPerfil.SL_AplicacaoInicial 20000", "call ConfiguraPerfil.AlteraCampo AplicacaoInicial_SL",
            "set ConfiguraPerfil.SL_ChequeEspecial 5000", "call ConfiguraPerfil.AlteraCampo ChequeEspecial_SL",
            "set ConfiguraPerfil.SL_LimiteEmprestimo 40000", "call ConfiguraPerfil.AlteraCampo LimiteEmprestimo_SL",
            "call ConfiguraPerfil.AlteraCampo Soma_RendimentoAplicacao", "call ConfiguraPerfil.AlteraCampo Soma_JurosCheque",
            "call ConfiguraPerfil.AlteraCampo Red_JurosEmprestimo", "show");
        Assert.Contains("Painel0/IF_SaldoInicial: input \"$ 50000\"", tela);
        Assert.Contains("Painel0/IF_ChequeEspecial: input \"$ 5000\"", tela);
        Assert.Contains("Painel0/IF_JurosCheque: input \"5 %\"", tela);
        // The overdraft slider holds 5000, while the profile keeps the limit as -5000.
        Assert.Equal(-5000, Sessao.Ec.Perfil.ChequeEspecial);

        // The steps from an empty rate land on the lower bound, so the panels pass with buttons alone.
        tela = jogador.Rodar(Passos(OK, new[] { "call ConfiguraPerfil.AlteraCampo Soma_CMV", "call ConfiguraPerfil.AlteraCampo Red_Imposto", "show" }));
        // Starting empty, one raise of CMV gives 20, and one lower of Imposto gives 6, the floor
        // its refusal message names.
        Assert.Contains("Painel1/IF_CMV: input \"20 %\"", tela);
        Assert.Contains("Painel1/IF_Imposto: input \"6 %\"", tela);

        // 130 at sight is cut to 100; then each new share takes its excess from the others, a point each in turn.
        jogador.Rodar(Passos(OK, Perfil("RecebimentoVista", "130")));
        Assert.Contains("IF_RecebimentoVista: input \"100 %\"", jogador.Execute("show"));
        // Trace: with vista at 100, setting Recebimento30 to 50 makes 150, so vista drops to 50.
        // The slider then puts Recebimento60 at 40, and that 40 of excess comes a point at a time
        // from vista and Recebimento30 in turn, 20 each, leaving 30, 30 and 40.
        jogador.Rodar(Passos(Perfil("Recebimento30", "50"), new[] { "set ConfiguraPerfil.SL_Recebimento60 40", "call ConfiguraPerfil.AlteraCampo Recebimento60_SL" }));
        tela = jogador.Execute("show");
        Assert.Contains("IF_RecebimentoVista: input \"30%\"", tela);
        Assert.Contains("IF_Recebimento30: input \"30%\"", tela);
        Assert.Contains("IF_Recebimento60: input \"40%\"", tela);
        // The shares add to 100, so OK passes and the headquarters explanation opens.
        Assert.Contains("ConfiguraMatriz/Explicacao", jogador.Rodar(Passos(OK, new[] { "show" })));
    }

    [Fact]
    public void OEstadoInicialRecusaCadaValorQueFalhaSuaVerificacao()
    {
        var jogador = Sessao.Iniciar("--tela", "SelecaoPerfil");
        jogador.Rodar(AteEstadoInicial);
        // Region 0: up to 15 staff, equipment 2400 each, stock up to 20000 needing 2400 a seller; capital 50000.
        var casos = new[]
        {
            (Passos(Estado("Funcionarios", "16"), Estado("CompraMinima", "1000"), Estado("EstoqueInicial", "5000")), "Você não pode iniciar com tantos funcionários"),
            (Passos(Estado("Funcionarios", "15"), Estado("EstoqueInicial", "15000")), "Você não pode iniciar com um capital de giro negativo"),
            (Estado("Funcionarios", "0"), "Você não pode iniciar sem funcionários"),
            (Passos(Estado("Funcionarios", "5"), Estado("CompraMinima", "400")), "Seu fornecedor não permite que sua compra mínima seja inferior à $500.00"),
            (Estado("CompraMinima", "10001"), "Seu fornecedor não conseguirá te atender se sua compra mínima for superior à $10,000.00"),
            (Passos(Estado("CompraMinima", "10000"), Estado("Funcionarios", "1"), Estado("EstoqueInicial", "5000")), "O estoque inicial precisa ser igual ou maior que o valor definido na compra mínima"),
            (Estado("EstoqueInicial", "25000"), "Seu estoque atual não permite uma compra inicial tão grande (Limite: $20,000.00)"),
        };
        // The cases run in order on one screen with no reset, so each builds on the fields the
        // earlier ones left: the second keeps the 1000 minimum purchase, the fifth keeps 5 staff,
        // and the last keeps 1 staff and the 10000 minimum.
        foreach (var (valores, mensagem) in casos)
        {
            // Worked: 15 staff need 15 × 2400 = 36000 of equipment, and 50000 − 36000 − 15000 =
            // −1000 is the negative capital the second case expects; 25000 in the last case is
            // over the 20000 stock limit.
            Assert.Equal(mensagem, Conteudo(jogador.Rodar(Passos(valores, new[] { "call ConfiguraEstadoInicial.ButtonOK", "show" }))));
            jogador.Execute("call PopUpController.Close");
        }
        // The run ends with 1 seller, a 10000 minimum and 10000 of stock, which meets both the
        // minimum purchase and the 2400 one seller needs, so the summary opens showing 1 of 15
        // staff.
        Assert.Contains("TelaResumo/Grupo/Funcionarios: \"1 / 15\"", jogador.Rodar(Passos(Estado("EstoqueInicial", "10000"),
            new[] { "call ConfiguraEstadoInicial.ButtonOK", "wait 1", "show" })));
    }
}
