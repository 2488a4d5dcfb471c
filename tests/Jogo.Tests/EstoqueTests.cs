using UnityEngine;
using Xunit;

public class EstoqueTests
{
    // A empresa de início rápido: compra mínima $1000, estoque $100 de $20000, capital $27900, cheque -$10000.
    static Player Gerencia(params string[] comandos)
    {
        var jogador = Sessao.Iniciar("--tela", "Resumo");
        jogador.Rodar("call TelaResumo.ButtonOK", "wait 3");
        jogador.Rodar(comandos);
        return jogador;
    }

    static Player Painel() => Gerencia("call GerenciaEmpresa.MudaTelaGerenciamento 2", "wait 1");

    // Digita o valor e as parcelas (à vista, 30, 60, 90 e 120 dias) e devolve a tela.
    static string Digita(Player jogador, int valor, params int[] parcelas)
    {
        jogador.Execute("type HolderEstoqueUI.ifCompraEstoque " + valor);
        for (int i = 0; i < parcelas.Length; i++)
            jogador.Execute("type HolderCompraEstoqueUI[" + i + "].ifPercentual " + parcelas[i]);
        return jogador.Execute("show");
    }

    static string Compra(Player jogador, int valor, params int[] parcelas)
    {
        Digita(jogador, valor, parcelas);
        return jogador.Rodar("call TelaEstoque.ButtonComprar", "wait 1", "show");
    }

    [Fact]
    public void ACompraParceladaChegaAposOsDiasDeEntregaEPagaCadaParcelaNoSeuDia()
    {
        var jogador = Painel();
        Assert.Contains("ao custo de $13,858.95", Compra(jogador, 15000, 40, 30, 30));
        string tela = jogador.Rodar("call PopUpController.DeterminaResposta true", "wait 1", "show");
        Assert.Contains("$15,000.00 em estoque encomendado para o dia 8 de Janeiro", tela);

        // A parcela à vista sai no fim do dia da compra; a entrega, ao fim do oitavo dia.
        tela = jogador.Rodar("call PopUpController.Close", "call TelaEstoque.ButtonFechar", "wait 1",
            "call GerenciaEmpresa.ButtonPlayPauseExterno", "wait 7.5", "show");
        Assert.Contains("txtCapitalDeGiroMain: \"$22,356.42\"", tela);
        Assert.Contains("Pagamento de estoque: - $-5,543.58", tela);
        Assert.DoesNotContain("Estoque entregue", tela);
        tela = jogador.Rodar("wait 1", "show");
        Assert.Contains("Estoque entregue: + $15,000.00", tela);
        Assert.Contains("txtEstoqueMain: \"$15,", tela);

        // A parcela de 30 dias vence no dia 1 do mês seguinte.
        tela = jogador.Rodar("call GerenciaEmpresa.ButtonAcelerar", "wait 4", "call TelaRelatorio.ButtonOK", "wait 1", "call TelaRelatorioFuncionarios.ButtonOK", "wait 1",
            "call GerenciaEmpresa.ButtonProximoMes", "wait 1", "show");
        Assert.Contains("txtMesMain: \"Fev\"", tela);
        Assert.DoesNotContain("$-4,157.69", tela);
        tela = jogador.Rodar("call GerenciaEmpresa.ButtonPlayPauseExterno", "wait 1.5", "show");
        Assert.Contains("Pagamento de estoque: - $-4,157.69", tela);
    }

    [Fact]
    public void ExpandirOArmazemCobraAumentaACapacidadeEOAluguelEMostraONovoNivel()
    {
        var jogador = Painel();
        string tela = jogador.Rodar("call TelaEstoque.ButtonMudarExibicao 1", "call TelaEstoque.ButtonExpandir", "wait 1", "show");
        Assert.DoesNotContain("rtCompra/", tela);
        Assert.Contains("Você precisará investir $10,000.00 para expandir seu armazém. Ao fazer isso você poderá estocar até $40,000.00", tela);

        tela = jogador.Rodar("call PopUpController.DeterminaResposta true", "wait 1", "show");
        Assert.Contains("txtCapitalDeGiroMain: \"$17,900.00\"", tela);
        Assert.Contains("txtEstoqueMain: \"$100.00 / $40,000.00\"", tela);
        Assert.Contains("txtNivelAtual: \"Nível Atual do Armazém: 2 / 7\"", tela);
        Assert.Contains("Expansao_0/txtBotao: \"Expansão Concluída\"", tela);
        Assert.Contains("Expansao_1/txtBotao: \"Expandir Armazém\"", tela);

        tela = jogador.Rodar("call PopUpController.Close", "call TelaEstoque.ButtonFechar", "wait 1", "show");
        Assert.DoesNotContain("TelaEstoque/", tela);
        tela = jogador.Rodar("call GerenciaEmpresa.MudaTelaGerenciamento 4", "wait 1", "show");
        Assert.Contains("txtDespesaMensal: \"$900.00\"", tela);
    }

    [Fact]
    public void OHistoricoMostraAsComprasDoMesPorAno()
    {
        var jogador = Painel();
        Compra(jogador, 5000, 100);
        string tela = jogador.Rodar("call PopUpController.DeterminaResposta true", "wait 1", "call PopUpController.Close",
            "call TelaEstoque.ButtonMudarExibicao 2", "call TelaEstoque.ButtonSeta true", "wait 1", "show");
        // Só o ano 1 existe até setembro: a seta para a direita não passa dele.
        Assert.Contains("rtHistorico/txtAno: \"Ano 1\"", tela);
        Assert.Contains("Janeiro/Campo_0/Text_Campo_0: \"$100.00\"", tela);
        Assert.Contains("Janeiro/Campo_1/Text_Campo_1: \"$5,000.00\"", tela);
        Assert.Contains("Fevereiro/Campo_1/Text_Campo_1: \"$0.00\"", tela);
        Assert.DoesNotContain("rtEstoqueAtual/", tela);
        Assert.DoesNotContain("rtCompra/", tela);
    }

    [Fact]
    public void ODescontoDeVolumeComecaEmDezVezesOMinimoEDesceAte90PorCentoEmCem()
    {
        var jogador = Painel();
        Digita(jogador, 0, 0, 0, 0, 0, 100);
        foreach (var (valor, total, desconto) in new[] { (9999, "$9,999.00", ""), (10000, "$9,900.00", "(1% de desconto)"),
            (55000, "$51,975.00", "(5.5% de desconto)"), (100000, "$90,000.00", "(10% de desconto)") })
        {
            string tela = Digita(jogador, valor);
            Assert.Contains("txtValorTotalCompra: \"" + total + "\"", tela);
            Assert.Contains("txtDescontoTotalCompra: \"" + desconto + "\"", tela);
        }
    }

    [Fact]
    public void CadaPrazoTemSeuDescontoEAParcelaDigitadaTiraOExcessoDasOutras()
    {
        var jogador = Painel();
        string tela = Digita(jogador, 5000, 20, 20, 20, 20, 20);
        Assert.Contains("txtValorTotalCompra: \"$4,800.00\"", tela);
        Assert.Contains("CompraAVista/txtTotal: \"$960.00\"", tela);

        // 70% à vista passa o total a 150%: os 50 pontos saem, um a um, das outras parcelas.
        jogador.Execute("type HolderCompraEstoqueUI[0].ifPercentual 70");
        tela = jogador.Execute("show");
        Assert.Contains("CompraAVista/ifPercentual: input \"70%\"", tela);
        Assert.Contains("Compra30Dias/ifPercentual: input \"7%\"", tela);
        Assert.Contains("Compra60Dias/ifPercentual: input \"7%\"", tela);
        Assert.Contains("Compra90Dias/ifPercentual: input \"8%\"", tela);
        Assert.Contains("Compra120Dias/slPercentual: slider 8", tela);
        Assert.Contains("txtValorTotalCompra: \"$4,677.00\"", tela);
    }

    [Fact]
    public void ACompraERecusadaAbaixoDoMinimoAlemDoArmazemOuSemDinheiro()
    {
        var jogador = Painel();
        Assert.Contains("inferior à $1,000.00", Compra(jogador, 999, 100));
        jogador.Execute("call PopUpController.Close");
        Assert.Contains("Você está prestes à encomendar $1,000.00", Compra(jogador, 1000, 100));
        jogador.Execute("call PopUpController.DeterminaResposta false");

        // Estoque de $100 num armazém de $20000.
        Assert.Contains("Você não tem espaço para armazenar esta quantia de estoque. (Limite atual $20,000.00)", Compra(jogador, 19901, 100));
        jogador.Execute("call PopUpController.Close");
        Assert.Contains("Você está prestes à encomendar $19,900.00", Compra(jogador, 19900, 100));

        // Com o armazém maior, o custo ($29100) passaria o capital ($17900) além do cheque especial.
        jogador.Rodar("call PopUpController.DeterminaResposta false", "call TelaEstoque.ButtonExpandir", "call PopUpController.DeterminaResposta true",
            "wait 1", "call PopUpController.Close");
        Assert.Contains("Você não tem saldo e/ou crédito suficiente para realizar esta compra.", Compra(jogador, 30000, 0, 0, 0, 0, 100));
        jogador.Execute("call PopUpController.Close");
        Assert.Contains("Você está prestes à encomendar $25,000.00", Compra(jogador, 25000, 0, 0, 0, 0, 100));
    }

    [Fact]
    public void CadaNivelCustaMaisEAumentaOAluguelDeTodasAsRegioes()
    {
        // Com a filial da Zona Norte ($4000, aluguel $500), o armazém vai a $30000.
        var jogador = Gerencia("call GerenciaEmpresa.MudaTelaGerenciamento 4", "wait 1", "call TelaFilial.MudaRegiao 1", "call TelaFilial.AlugaFilial",
            "call PopUpController.DeterminaResposta true", "wait 1", "call PopUpController.Close",
            "call GerenciaEmpresa.MudaTelaGerenciamento 2", "wait 1", "call TelaEstoque.ButtonMudarExibicao 1", "call TelaEstoque.ButtonExpandir",
            "call PopUpController.DeterminaResposta true",
            "wait 1", "call PopUpController.Close");
        string tela = jogador.Rodar("call TelaEstoque.ButtonExpandir", "wait 1", "show");
        Assert.Contains("investir $10,500.00 para expandir seu armazém. Ao fazer isso você poderá estocar até $70,000.00", tela);
        Assert.Contains("Expansao_1/txtCusto: \"Custo: $10,500.00\"", tela);

        tela = jogador.Rodar("call PopUpController.DeterminaResposta true", "wait 1", "show");
        Assert.Contains("txtCapitalDeGiroMain: \"$3,400.00\"", tela);
        Assert.Contains("txtEstoqueMain: \"$100.00 / $70,000.00\"", tela);
        Assert.Contains("Nível Atual do Armazém: 3 / 7", tela);
        var regioes = GameController.GetInstance().GetEmpresaController().DataEmpresa.RegioesCompradas;
        Assert.Equal(new[] { 1000f, 700f }, regioes.ConvertAll(r => r.Despesas));
    }
}
