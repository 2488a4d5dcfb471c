/*
 * Checks the finance panel: deposits into and withdrawals from the investment, loans and
 * repayments, the rates and history views, the day a withdrawal is paid, month-end yield and
 * interest, and refused amounts. Each test drives the panel with text commands, answers yes with
 * Sim, and reads either the dumped screen or the company data in Ec.DataEmpresa. FechaEJogaAte
 * closes the panel when it is the open screen and then plays on to a given day.
 */
using UnityEngine;
using Xunit;
using static Sessao;

/// <summary>
/// Finance panel (TelaFinanceiro) on the quick-start company (Sessao.Rapida): $40,000 invested, a $40,000 loan limit.
/// </summary>
public class FinanceiroTests
{
    /// <summary>
    /// Answers yes to the confirmation pop-up; sent after an action button, it carries the action
    /// out.
    /// </summary>
    const string Sim = "call PopUpController.DeterminaResposta true";

    /// <summary>The quick-start company at the management screen, with the finance panel open.</summary>
    static Player Financeiro() => Rapida(Painel);

    static readonly string[] Painel = { "call GerenciaEmpresa.MudaTelaGerenciamento 5", "wait 1" };

    /// <summary>Closes the finance panel and plays until the day (see Sessao.JogaAte).</summary>
    static void FechaEJogaAte(Player jogador, int dia)
    {
        // The panel is closed only when it is the current management screen, so the helper also
        // works once it has already been closed.
        if (Ge.TelaGerenciamento == GerenciaEmpresa.OpcaoTelaGerenciamento.Financeiro)
            jogador.Rodar("call HolderFinanceiro.ButtonFechar", "wait 1");
        jogador.JogaAte(dia);
    }

    [Fact]
    public void DepositaESacaDaAplicacao()
    {
        var jogador = Financeiro();
        // A deposit of 5000 makes capital 27900 − 5000 = 22900 and the investment 40000 + 5000 =
        // 45000.
        string tela = jogador.Rodar("click HolderFinanceiro.btAplicacao", "type HolderFinanceiroAplicacao.ifDepositar 5000",
            "click HolderFinanceiroAplicacao.btDepositar", Sim, "wait 0.2", "show");
        Assert.Contains("Depósito na aplicação realizado com sucesso!", tela);
        Assert.Contains("txtCapitalDeGiroMain: \"$22,900.00\"", tela);
        Assert.Contains("txtAplicado: \"$45,000.00\"", tela);

        // Withdrawing 3000 lowers the investment to 42000 at once, but capital stays at 22900
        // until the payment day named in the message.
        tela = jogador.Rodar("call PopUpController.Close", "type HolderFinanceiroAplicacao.ifSacar 3000",
            "click HolderFinanceiroAplicacao.btSacar", Sim, "wait 0.2", "show");
        Assert.Contains("O valor da aplicação será recebido no dia 5 de Janeiro", tela);
        Assert.Contains("txtAplicado: \"$42,000.00\"", tela);
        Assert.Contains("txtCapitalDeGiroMain: \"$22,900.00\"", tela);
    }

    [Fact]
    public void UmValorNoFormatoDaMoedaEntraInteiro()
    {
        // The typed "$5,000.0", with symbol, separator and one decimal, deposits exactly 5000.
        string tela = Financeiro().Rodar("click HolderFinanceiro.btAplicacao", "type HolderFinanceiroAplicacao.ifDepositar $5,000.0",
            "click HolderFinanceiroAplicacao.btDepositar", Sim, "wait 0.2", "show");
        Assert.Contains("txtAplicado: \"$45,000.00\"", tela);
    }

    [Fact]
    public void TomaEPagaUmEmprestimo()
    {
        var jogador = Financeiro();
        // A loan of 10000 makes capital 27900 + 10000 = 37900 and leaves a free limit of 40000 −
        // 10000 = 30000.
        string tela = jogador.Rodar("click HolderFinanceiro.btEmprestimo", "type HolderFinanceiroEmprestimo.ifSacar 10000",
            "click HolderFinanceiroEmprestimo.btSacar", Sim, "wait 0.2", "show");
        Assert.Contains("Saque ao empréstimo realizado com sucesso!", tela);
        Assert.Contains("txtCapitalDeGiroMain: \"$37,900.00\"", tela);
        Assert.Contains("txtLimiteEmprestimo: \"$30,000.00\"", tela);
        Assert.Contains("txtDividaSlider: \"$10,000.00\"", tela);

        // Paying 4000 before any interest has accrued gives capital 33900, limit 34000 and debt
        // 6000; the whole payment frees limit.
        tela = jogador.Rodar("call PopUpController.Close", "type HolderFinanceiroEmprestimo.ifPagar 4000",
            "click HolderFinanceiroEmprestimo.btPagar", Sim, "wait 0.2", "show");
        Assert.Contains("Pagamento de empréstimo realizado com sucesso!", tela);
        Assert.Contains("txtCapitalDeGiroMain: \"$33,900.00\"", tela);
        Assert.Contains("txtLimiteEmprestimo: \"$34,000.00\"", tela);
        Assert.Contains("txtRetirado: \"$6,000.00\"", tela);
        Assert.Contains("txtDividaSlider: \"$6,000.00\"", tela);
    }

    [Fact]
    public void MostraAsTaxasEOHistoricoEFecha()
    {
        var jogador = Financeiro();
        string tela = jogador.Execute("show");
        // Profile rates are fractions shown as percentages with two decimals, so 0.05 would show
        // as "5.00%".
        Assert.Contains("taxasUI/txtCMV: \"" + (Ec.Perfil.prCMV * 100).ToString("0.00") + "%\"", tela);
        Assert.Contains("taxasUI/txtJurosEmprestimo: \"" + (Ec.Perfil.prJurosEmprestimo * 100).ToString("0.00") + "%\"", tela);
        Assert.DoesNotContain("goHistorico", tela);

        // The investment history shows January's opening $40,000.00, and asking for the next year
        // stays on Ano 1.
        tela = jogador.Rodar("click HolderFinanceiro.btAplicacao", "click HolderFinanceiro.btHistorico", "call TelaFinanceiro.ButtonMudaAno true", "show");
        Assert.DoesNotContain("taxasUI", tela);
        Assert.Contains("aplicacaoUI/goHistorico/Meses/Janeiro/Campo_0/Text_Campo_0: \"$40,000.00\"", tela);
        Assert.Contains("txtAno: \"Ano 1\"", tela);
        // The loan view's movement tab hides the history and shows the full $40,000.00 limit.
        tela = jogador.Rodar("click HolderFinanceiro.btEmprestimo", "click HolderFinanceiro.btMovimentacao", "show");
        Assert.Contains("emprestimoUI/goMovimentacao/txtLimiteEmprestimo: \"$40,000.00\"", tela);
        Assert.DoesNotContain("goHistorico", tela);

        tela = jogador.Rodar("call HolderFinanceiro.ButtonFechar", "wait 1", "show");
        Assert.DoesNotContain("financeiroUI", tela);
        // Closing sets the management screen back to none.
        Assert.Equal(GerenciaEmpresa.OpcaoTelaGerenciamento.none, Ge.TelaGerenciamento);
    }

    [Fact]
    public void OSaqueChegaAoCapitalSoDepoisDosDias()
    {
        var jogador = Financeiro();
        jogador.Rodar("click HolderFinanceiro.btAplicacao", "type HolderFinanceiroAplicacao.ifSacar 3000",
            "click HolderFinanceiroAplicacao.btSacar", Sim, "wait 0.2", "call PopUpController.Close");
        // The capital is taken after the withdrawal is requested. After playing to day 5 the 3000
        // is still held in AplicacaoAprisionada, and by day 6 it has joined capital.
        float capital = Ec.DataEmpresa.CapitalDeGiro;

        FechaEJogaAte(jogador, 5);
        Assert.Equal(capital, Ec.DataEmpresa.CapitalDeGiro);
        Assert.Equal(3000, Ec.DataEmpresa.AplicacaoAprisionada);
        FechaEJogaAte(jogador, 6);
        Assert.Equal(capital + 3000, Ec.DataEmpresa.CapitalDeGiro);
        Assert.Equal(0, Ec.DataEmpresa.AplicacaoAprisionada);
    }

    [Fact]
    public void OSaqueEmDezembroDoSegundoAnoNomeiaDezembro()
    {
        var jogador = Rapida();
        // 23 month advances from January of year 1 reach December of year 2: 11 to the first
        // December, then 12 more.
        for (int i = 0; i < 23; i++)
            jogador.Execute("call GerenciaEmpresa.ButtonProximoMes");
        jogador.Rodar(Painel);
        string tela = jogador.Rodar("click HolderFinanceiro.btAplicacao", "type HolderFinanceiroAplicacao.ifSacar 3000",
            "click HolderFinanceiroAplicacao.btSacar", Sim, "wait 0.2", "show");
        Assert.Contains("O valor da aplicação será recebido no dia 5 de Dezembro", tela);
    }

    /// <summary>
    /// A withdrawal late in the month is paid on a day of the next month, which its message names; at
    /// the month's end the investment yields and the loan charges interest; a payment covers the
    /// interest first, and only the rest frees the limit.
    /// </summary>
    [Fact]
    public void NoFimDoMesAAplicacaoRendeEOEmprestimoCobraJuros()
    {
        // A month of play needs the company set up through the screens: $20,000 invested at 1%.
        var jogador = Empresa(Painel);
        // A 10000 loan is taken first, so interest is charged at the month's end.
        jogador.Rodar("click HolderFinanceiro.btEmprestimo", "type HolderFinanceiroEmprestimo.ifSacar 10000",
            "click HolderFinanceiroEmprestimo.btSacar", Sim, "wait 0.2", "call PopUpController.Close");
        // A withdrawal made on day 28 is named for 1 February, so its payment falls in the next
        // month.
        FechaEJogaAte(jogador, 28);
        string tela = jogador.Rodar("call GerenciaEmpresa.MudaTelaGerenciamento 5", "wait 1", "click HolderFinanceiro.btAplicacao",
            "type HolderFinanceiroAplicacao.ifSacar 3000", "click HolderFinanceiroAplicacao.btSacar", Sim, "wait 0.2", "show");
        Assert.Contains("O valor da aplicação será recebido no dia 1 de Fevereiro", tela);
        jogador.Execute("call PopUpController.Close");

        FechaEJogaAte(jogador, 99);
        // The month's yield is on what stays invested (20000 less the 3000 withdrawn), the interest on the debt.
        float rendimento = 17000 * Ec.Perfil.prRendAplicacao, juros = 10000 * Ec.Perfil.prJurosEmprestimo;
        tela = jogador.Rodar("call GerenciaEmpresa.MudaTelaGerenciamento 5", "wait 1", "click HolderFinanceiro.btHistorico", "show");
        // In January's history, Campo_1 is the month's yield or interest and Campo_4 the closing
        // amount: 17000 plus the yield, and 10000 plus the interest.
        Assert.Contains("aplicacaoUI/goHistorico/Meses/Janeiro/Campo_1/Text_Campo_1: \"" + Dinheiro(rendimento) + "\"", tela);
        Assert.Contains("aplicacaoUI/goHistorico/Meses/Janeiro/Campo_4/Text_Campo_4: \"" + Dinheiro(17000 + rendimento) + "\"", tela);
        tela = jogador.Rodar("click HolderFinanceiro.btEmprestimo", "show");
        Assert.Contains("emprestimoUI/goHistorico/Meses/Janeiro/Campo_1/Text_Campo_1: \"" + Dinheiro(juros) + "\"", tela);
        Assert.Contains("emprestimoUI/goHistorico/Meses/Janeiro/Campo_4/Text_Campo_4: \"" + Dinheiro(10000 + juros) + "\"", tela);

        // Paying 1000 clears the accrued interest first, bringing JurosEmprestimoTotal to 0, and
        // only the rest frees limit: 30000 + (1000 − juros).
        jogador.Rodar("click HolderFinanceiro.btMovimentacao", "type HolderFinanceiroEmprestimo.ifPagar 1000", "click HolderFinanceiroEmprestimo.btPagar", Sim, "wait 0.2");
        Assert.Equal(0, Ec.DataEmpresa.JurosEmprestimoTotal);
        Assert.Equal(31000 - juros, Ec.DataEmpresa.LimiteEmprestimoAtual, 2);

        jogador.Execute("call PopUpController.Close");
        // After February opens, the 3000 withdrawn on January 28 has joined capital by day 2.
        jogador.ProximoMes();
        float capital = Ec.DataEmpresa.CapitalDeGiro;
        FechaEJogaAte(jogador, 2);
        Assert.Equal(capital + 3000, Ec.DataEmpresa.CapitalDeGiro);
    }

    /// <summary>
    /// A loan under $1000, a payment with no debt and a negative amount (kept as typed: the slider's
    /// echo is ignored while its field is selected) get their message, and no question.
    /// </summary>
    [Fact]
    public void ValoresForaDasRegrasSaoRecusados()
    {
        var jogador = Financeiro();
        // $999 is one below the loan minimum; it is refused without a question pop-up.
        string tela = jogador.Rodar("click HolderFinanceiro.btEmprestimo", "type HolderFinanceiroEmprestimo.ifSacar 999",
            "click HolderFinanceiroEmprestimo.btSacar", "wait 0.2", "show");
        Assert.Contains("Você não pode retirar uma quantia inferior à $1000", tela);
        Assert.DoesNotContain("PopUpPergunta", tela);

        // Paying with no debt gets its own refusal message.
        tela = jogador.Rodar("call PopUpController.Close", "click HolderFinanceiroEmprestimo.btPagar", "wait 0.2", "show");
        Assert.Contains("Você não tem divida com o banco", tela);

        tela = jogador.Rodar("call PopUpController.Close", "click HolderFinanceiro.btAplicacao", "type HolderFinanceiroAplicacao.ifDepositar -500",
            "click HolderFinanceiroAplicacao.btDepositar", "wait 0.2", "show");
        // The field keeps "$-500.00" as typed, formatted as currency.
        Assert.Contains("ifDepositar: input \"$-500.00\"", tela);
        Assert.Contains("Entre apenas com valores positivos", tela);
        Assert.DoesNotContain("PopUpPergunta", tela);
        // None of the three refused attempts changed the debt, the 27900 capital or the 40000
        // investment.
        Assert.Equal(0, Ec.DataEmpresa.DividaEmprestimoTotal);
        Assert.Equal(27900, Ec.DataEmpresa.CapitalDeGiro);
        Assert.Equal(40000, Ec.DataEmpresa.AplicacaoAtual);
    }

    /// <summary>
    /// A typed amount past the slider's maximum (the capital for a deposit, the investment for a
    /// withdrawal, the free limit for a loan) is kept as typed and gets the code's refusal, no question.
    /// </summary>
    [Fact]
    public void OsValoresDigitadosAlemDoMaximoSaoRecusados()
    {
        var jogador = Financeiro();
        // 100000 is more than the 27900 capital for a deposit. 50000 is more than the 40000
        // invested for a withdrawal, and more than the 40000 free limit for a loan. Each is
        // refused.
        string tela = jogador.Rodar("click HolderFinanceiro.btAplicacao", "type HolderFinanceiroAplicacao.ifDepositar 100000",
            "click HolderFinanceiroAplicacao.btDepositar", "wait 0.2", "show");
        Assert.Contains("ifDepositar: input \"$100,000.00\"", tela);
        Assert.Contains("depositar uma quantia maior do que seu capital de giro", tela);

        tela = jogador.Rodar("call PopUpController.Close", "type HolderFinanceiroAplicacao.ifSacar 50000",
            "click HolderFinanceiroAplicacao.btSacar", "wait 0.2", "show");
        Assert.Contains("retirar uma quantia maior que o disponível", tela);

        tela = jogador.Rodar("call PopUpController.Close", "click HolderFinanceiro.btEmprestimo", "type HolderFinanceiroEmprestimo.ifSacar 50000",
            "click HolderFinanceiroEmprestimo.btSacar", "wait 0.2", "show");
        Assert.Contains("retirar uma quantia maior que o disponível", tela);
        Assert.DoesNotContain("PopUpPergunta", tela);
        // After all the refused attempts, the investment is still $40,000.
        Assert.Equal(40000, Ec.DataEmpresa.AplicacaoAtual);
    }
}
