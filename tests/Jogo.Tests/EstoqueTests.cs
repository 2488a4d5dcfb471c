/*
 * Checks the stock panel (management screen 2): installment orders and their payment days, volume
 * and term discounts, refusals, warehouse expansion, the purchase history and the warehouse boxes.
 * Most tests start from the quick-start company with the panel open; the delivery test uses the
 * company set up through the screens instead. Digita only fills the amount and installment fields
 * and returns the dump, so price previews can be checked without buying. Compra also presses the
 * buy button and returns the resulting pop-up, which it leaves open for the caller to answer or
 * close before the next command.
 */
using UnityEngine;
using Xunit;
using static Sessao;

public class EstoqueTests
{
    // A empresa de início rápido (Sessao.Rapida): compra mínima $1000, estoque $100 de $20000, capital $27900, cheque -$10000.
    static Player Painel() => Rapida(AbrePainel);

    /// <summary>
    /// Opens management screen 2 and waits one unit before any stock field is typed.
    /// </summary>
    static readonly string[] AbrePainel = { "call GerenciaEmpresa.MudaTelaGerenciamento 2", "wait 1" };

    // Digita o valor e as parcelas (à vista, 30, 60, 90 e 120 dias) e devolve a tela.
    static string Digita(Player jogador, int valor, params int[] parcelas)
    {
        jogador.Execute("type HolderEstoqueUI.ifCompraEstoque " + valor);
        // Index i of HolderCompraEstoqueUI is the i-th term. Passing fewer values leaves the later
        // fields as they were, and passing none changes only the amount.
        for (int i = 0; i < parcelas.Length; i++)
            jogador.Execute("type HolderCompraEstoqueUI[" + i + "].ifPercentual " + parcelas[i]);
        return jogador.Execute("show");
    }

    static string Compra(Player jogador, int valor, params int[] parcelas)
    {
        Digita(jogador, valor, parcelas);
        // The returned dump holds the pop-up raised by the buy button: either a refusal or a
        // question that the caller must answer.
        return jogador.Rodar("call TelaEstoque.ButtonComprar", "wait 1", "show");
    }

    [Fact]
    public void ACompraParceladaChegaAposOsDiasDeEntregaEPagaCadaParcelaNoSeuDia()
    {
        // A entrega leva 8 dias: precisa da empresa montada pelas telas (estoque $12000 de $20000, capital $26000).
        var jogador = Empresa(AbrePainel);
        // $8000 (abaixo de 10x a compra mínima: sem desconto de volume) em 40/30/30 com os descontos
        // de prazo 8%, 6% e 4%: 8000 x (1 - 0.4 x 0.08 - 0.3 x 0.06 - 0.3 x 0.04) = 8000 x 0.938 = 7504.
        Assert.Contains("ao custo de $7,504.00", Compra(jogador, 8000, 40, 30, 30));
        // Confirming places the order, and its message names the delivery day.
        string tela = jogador.Rodar("call PopUpController.DeterminaResposta true", "wait 1", "show");
        Assert.Contains("$8,000.00 em estoque encomendado para o dia 8 de Janeiro", tela);

        // A parcela à vista (40% de 7504 = 3001.60) sai no fim do dia da compra; a entrega, ao fim do oitavo dia.
        tela = jogador.Rodar("call PopUpController.Close", "call TelaEstoque.ButtonFechar", "wait 1",
            "call GerenciaEmpresa.ButtonPlayPauseExterno", "wait 7.5", "show");
        // After 7.5 units of play, capital is 26000 − 3001.60 = 22998.40, but the delivery has not
        // happened; one more unit passes the end of day eight.
        Assert.Contains("txtCapitalDeGiroMain: \"$22,998.40\"", tela);
        Assert.Contains("Pagamento de estoque: - $-3,001.60", tela);
        Assert.DoesNotContain("Estoque entregue", tela);
        // A second press of the play/pause button stops play before the checks.
        tela = jogador.Rodar("wait 1", "call GerenciaEmpresa.ButtonPlayPauseExterno", "show");
        Assert.Contains("Estoque entregue: + $8,000.00", tela);
        // O estoque é o inicial mais o entregue, menos o vendido.
        Assert.Equal(12000f + 8000f - Ec.Historico.EstoqueVendidoTotal, Ec.DataEmpresa.EstoqueAtual, 0.05f);
        // The header shows current stock over capacity, both formatted by Dinheiro.
        Assert.Contains("txtEstoqueMain: \"" + Dinheiro(Ec.DataEmpresa.EstoqueAtual) + " / $20,000.00\"", tela);

        // A parcela de 30 dias (30% de 7504 = 2251.20) vence no dia 1 do mês seguinte.
        jogador.JogaAte(99);
        jogador.ProximoMes();
        tela = jogador.Rodar("wait 1", "show");
        Assert.Contains("txtMesMain: \"Fev\"", tela);
        Assert.DoesNotContain("$-2,251.20", tela);
        tela = jogador.Rodar("call GerenciaEmpresa.ButtonPlayPauseExterno", "wait 1.5", "show");
        Assert.Contains("Pagamento de estoque: - $-2,251.20", tela);
    }

    [Fact]
    public void ExpandirOArmazemCobraAumentaACapacidadeEOAluguelEMostraONovoNivel()
    {
        var jogador = Painel();
        // Display mode 1 is the expansion view, which hides the purchase area (rtCompra).
        string tela = jogador.Rodar("call TelaEstoque.ButtonMudarExibicao 1", "call TelaEstoque.ButtonExpandir", "wait 1", "show");
        Assert.DoesNotContain("rtCompra/", tela);
        Assert.Contains("Você precisará investir $10,000.00 para expandir seu armazém. Ao fazer isso você poderá estocar até $40,000.00", tela);

        // Confirming charges $10,000.00, leaving 27900 − 10000 = 17900. Capacity doubles to
        // $40,000.00 and the warehouse reaches level 2 of 7; the first expansion row reads as done
        // and the second is offered.
        tela = jogador.Rodar("call PopUpController.DeterminaResposta true", "wait 1", "show");
        Assert.Contains("txtCapitalDeGiroMain: \"$17,900.00\"", tela);
        Assert.Contains("txtEstoqueMain: \"$100.00 / $40,000.00\"", tela);
        Assert.Contains("txtNivelAtual: \"Nível Atual do Armazém: 2 / 7\"", tela);
        Assert.Contains("Expansao_0/txtBotao: \"Expansão Concluída\"", tela);
        Assert.Contains("Expansao_1/txtBotao: \"Expandir Armazém\"", tela);

        tela = jogador.Rodar("call PopUpController.Close", "call TelaEstoque.ButtonFechar", "wait 1", "show");
        Assert.DoesNotContain("TelaEstoque/", tela);
        // The monthly expense shown on screen 4 includes the rent raised by the expansion.
        tela = jogador.Rodar("call GerenciaEmpresa.MudaTelaGerenciamento 4", "wait 1", "show");
        Assert.Contains("txtDespesaMensal: \"$900.00\"", tela);
    }

    [Fact]
    public void OHistoricoMostraAsComprasDoMesPorAno()
    {
        var jogador = Painel();
        // A $5,000 order paid fully in cash; confirming it and closing the pop-up leave the
        // purchase view.
        Compra(jogador, 5000, 100);
        string tela = jogador.Rodar("call PopUpController.DeterminaResposta true", "wait 1", "call PopUpController.Close", "show");
        // A compra feita zera as parcelas.
        Assert.Contains("CompraAVista/ifPercentual: input \"0%\"", tela);
        Assert.Contains("CompraAVista/slPercentual: slider 0", tela);
        // Display mode 2 is the history, and ButtonSeta true asks for the following year.
        tela = jogador.Rodar("call TelaEstoque.ButtonMudarExibicao 2", "call TelaEstoque.ButtonSeta true", "wait 1", "show");
        // Só o ano 1 existe até setembro: a seta para a direita não passa dele.
        Assert.Contains("rtHistorico/txtAno: \"Ano 1\"", tela);
        // January's Campo_0 holds the $100 the company started with and Campo_1 the $5,000 bought;
        // February has no purchases.
        Assert.Contains("Janeiro/Campo_0/Text_Campo_0: \"$100.00\"", tela);
        Assert.Contains("Janeiro/Campo_1/Text_Campo_1: \"$5,000.00\"", tela);
        Assert.Contains("Fevereiro/Campo_1/Text_Campo_1: \"$0.00\"", tela);
        Assert.DoesNotContain("rtEstoqueAtual/", tela);
        Assert.DoesNotContain("rtCompra/", tela);
    }

    [Fact]
    public void AsCaixasDoArmazemEnchemUmGrupoPorFaixaDeEstoque()
    {
        var jogador = Rapida();
        // Only the first four box groups are counted. An inactive group counts zero, and an active
        // one counts its enabled renderers, including those on inactive children.
        var grupos = Ge.GetComponentInChildren<ControleDeEstoque>().GrupoDeCaixas.GetComponentsInChildren<EstoqueHolder>(true);
        int[] Caixas() => System.Array.ConvertAll(grupos[..4], g => g.gameObject.activeSelf
            ? System.Array.FindAll(g.GetComponentsInChildren<Renderer>(true), r => r.enabled).Length : 0);
        // Quatro caixas por grupo, um grupo a cada $20,000.00: 2,5 faixas enchem dois e metade do terceiro.
        jogador.Execute("call ControleDeEstoque.AtualizaEstoque 50000");
        Assert.Equal(new[] { 4, 4, 3, 0 }, Caixas());
    }

    [Fact]
    public void ODescontoDeVolumeComecaEmDezVezesOMinimoEDesceAte90PorCentoEmCem()
    {
        var jogador = Painel();
        // The first call puts the whole amount in the 120-day term, which the expected totals show
        // carries no term discount. Later calls change only the amount.
        Digita(jogador, 0, 0, 0, 0, 0, 100);
        // The discount starts at ten times the $1,000 minimum, at 1% per $10,000. So 55000 gets
        // 5.5% and costs 55000 × 0.945 = 51975, while 9999 gets none.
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
        // At 20% in each of the five terms, 5000 totals 4800, an average term discount of 4%. The
        // cash row shows its 20% share of that total, 960.
        string tela = Digita(jogador, 5000, 20, 20, 20, 20, 20);
        Assert.Contains("txtValorTotalCompra: \"$4,800.00\"", tela);
        Assert.Contains("CompraAVista/txtTotal: \"$960.00\"", tela);

        // 70% à vista passa o total a 150%: os 50 pontos saem, um a um, das outras parcelas.
        jogador.Execute("type HolderCompraEstoqueUI[0].ifPercentual 70");
        tela = jogador.Execute("show");
        // The 50 excess points are taken from the four other terms in turn, so their 20s become 7,
        // 7, 8 and 8 (13 + 13 + 12 + 12 = 50).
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
        // $999 is refused, while exactly $1,000 reaches the question; answering no buys nothing.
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
        // $30,000 at 120 days gets a 3% volume discount and costs $29,100, more than the $27,900
        // that the capital plus the $10,000 overdraft allows. $25,000 costs 25000 × 0.975 = 24375
        // and passes.
        Assert.Contains("Você não tem saldo e/ou crédito suficiente para realizar esta compra.", Compra(jogador, 30000, 0, 0, 0, 0, 100));
        jogador.Execute("call PopUpController.Close");
        Assert.Contains("Você está prestes à encomendar $25,000.00", Compra(jogador, 25000, 0, 0, 0, 0, 100));
    }

    [Fact]
    public void CadaNivelCustaMaisEAumentaOAluguelDeTodasAsRegioes()
    {
        // Com a filial da Zona Norte ($4000, aluguel $500), o armazém vai a $30000.
        var jogador = Rapida("call GerenciaEmpresa.MudaTelaGerenciamento 4", "wait 1", "call TelaFilial.MudaRegiao 1", "call TelaFilial.AlugaFilial",
            "call PopUpController.DeterminaResposta true", "wait 1", "call PopUpController.Close",
            "call GerenciaEmpresa.MudaTelaGerenciamento 2", "wait 1", "call TelaEstoque.ButtonMudarExibicao 1", "call TelaEstoque.ButtonExpandir",
            "call PopUpController.DeterminaResposta true",
            "wait 1", "call PopUpController.Close");
        // The setup rents the Zona Norte branch (region 1) and buys the first expansion, so this
        // expansion leads to level 3.
        string tela = jogador.Rodar("call TelaEstoque.ButtonExpandir", "wait 1", "show");
        Assert.Contains("investir $10,500.00 para expandir seu armazém. Ao fazer isso você poderá estocar até $70,000.00", tela);
        Assert.Contains("Expansao_1/txtCusto: \"Custo: $10,500.00\"", tela);

        tela = jogador.Rodar("call PopUpController.DeterminaResposta true", "wait 1", "show");
        // 27900 − 4000 (branch) − 10000 (first expansion) − 10500 (second expansion) = 3400.
        Assert.Contains("txtCapitalDeGiroMain: \"$3,400.00\"", tela);
        Assert.Contains("txtEstoqueMain: \"$100.00 / $70,000.00\"", tela);
        Assert.Contains("Nível Atual do Armazém: 3 / 7", tela);
        // The two regions bought now show monthly expenses of 1000 and 700; the branch's 700 is up
        // from the $500 rent it was rented at.
        var regioes = Ec.DataEmpresa.RegioesCompradas;
        Assert.Equal(new[] { 1000f, 700f }, regioes.ConvertAll(r => r.Despesas));
    }
}
