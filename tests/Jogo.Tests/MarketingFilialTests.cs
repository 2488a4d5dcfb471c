/*
 * Plays marketing campaigns and branch rentals through the player, checking both the screen text
 * and the region and company data behind it. Mc, UiMarketing and UiFilial look up the controller
 * and the screen holders on every access, so they always reflect the current session. Campaigns
 * are contracted on management screen 3 and branches rented on screen 4. Each action is confirmed
 * with DeterminaResposta true and a wait before its results are read.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Sessao;

public class MarketingFilialTests
{
    static MarketingController Mc { get { return GameController.GetInstance().GetMarketingController(); } }
    static HolderMarketing UiMarketing { get { return Ge.GetComponentInChildren<TelaMarketing>().marketingUI; } }
    static HolderFilial UiFilial { get { return Ge.GetComponentInChildren<TelaFilial>().filialUI; } }

    /// <summary>
    /// Moves one region to the right on screen 4, rents it, confirms and closes the popup, then
    /// returns the same player for chaining.
    /// </summary>
    static Player AlugaZonaNorte(Player jogador)
    {
        jogador.Rodar("call GerenciaEmpresa.MudaTelaGerenciamento 4", "wait 1", "click HolderFilial.btDireita",
            "click HolderFilial.btAlugar", "call PopUpController.DeterminaResposta true", "wait 1", "call PopUpController.Close");
        return jogador;
    }

    /// <summary>
    /// Reads a clock graph's fill amount, which the tests compare with demand fractions.
    /// </summary>
    static float Preenchido(HudClockGraph grafico) { return grafico.GetComponent<Image>().fillAmount; }

    [Fact]
    public void UmaCampanhaCobraAEntradaESobeADemandaDiaADiaAteTerminar()
    {
        var jogador = Empresa();
        DataRegiao sede = Ec.DataEmpresa.RegioesCompradas[0];
        float capital = Ec.DataEmpresa.CapitalDeGiro;
        string tela = jogador.Rodar("call GerenciaEmpresa.MudaTelaGerenciamento 3", "wait 1",
            "call TelaMarketing.MudaCampanha false", "call TelaMarketing.MudaCampanha true", "call TelaMarketing.MudaRegiao true", "wait 1", "show");
        // The default campaign for the headquarters is Panfletos. It costs 1500, with 500 up front
        // and one 1000 instalment, and runs 10 days with ±20% risk and 5% expected demand.
        foreach (string s in new[] { "txtRegiaoEscolhida: \"Região Central\"", "txtCampanhaNome: \"Panfletos\"", "txtCustoTotal: \"$1,500.00\"",
            "txtEntrada: \"$500.00\"", "txtParcelas: \"1x $1,000.00\"", "txtDuracao: \"10 Dias\"", "txtRisco: \"+/- 20%\"", "txtPrDemandaPrevista: \"5%\"" })
            Assert.Contains(s, tela);
        Assert.Equal(sede.DemandaDaEmpresa, Preenchido(UiMarketing.graphEmpresa), 4);
        // The forecast graph adds the 5% return to the region's current demand.
        Assert.Equal(sede.DemandaDaEmpresa + 0.05f, Preenchido(UiMarketing.graphPrevisto), 4);

        jogador.Rodar("click HolderMarketing.btContratar", "call PopUpController.DeterminaResposta true", "wait 1");
        // Only the 500 entry leaves working capital at contracting.
        Assert.Equal(capital - 500, Ec.DataEmpresa.CapitalDeGiro);
        CampanhaDeMarketing campanha = Mc.CampanhasEmAndamento.Single();
        Assert.True(UiMarketing.goDiasRestantes.activeSelf);

        float antes = sede.DemandaMarketing;
        // Each played day must raise DemandaMarketing and move the remaining-days slider to (day -
        // 1) / 10; for example, day 5 gives 0.4.
        for (int dia = 2; dia <= 10; dia++)
        {
            jogador.JogaAte(dia);
            Assert.True(sede.DemandaMarketing > antes);
            antes = sede.DemandaMarketing;
            Assert.Equal((dia - 1) / 10f, UiMarketing.slDiasRestantes.value, 4);
        }
        jogador.JogaAte(11);
        Assert.Contains("A campanha via Panfletos foi encerrada", jogador.Execute("show"));
        Assert.Empty(Mc.CampanhasEmAndamento);
        // After day 10 the campaign is gone and the region holds exactly the return drawn inside
        // the risk range.
        Assert.Equal(campanha.RetornoPrevisto, sede.DemandaMarketing, 4);
        Assert.True(UiMarketing.goDuracao.activeSelf);
    }

    [Fact]
    public void AsParcelasDaCampanhaEntramNosMesesSeguintesESaoPagasNoDiaDaContratacao()
    {
        var jogador = Empresa();
        jogador.Rodar("call GerenciaEmpresa.MudaTelaGerenciamento 3", "wait 1", "call TelaMarketing.MudaCampanha true",
            "click HolderMarketing.btContratar", "call PopUpController.DeterminaResposta true", "wait 1", "call TelaMarketing.ButtonFechar", "wait 1");
        // Instalments land in the months after contracting: the expected other expenses are 1000,
        // 2000 and 2000, then nothing in the fourth month.
        Assert.Equal(new[] { 1000f, 2000f, 2000f, 0f }, Fluxo.Take(4).Select(m => m.m_fDespesasDemais));

        jogador.JogaAte(99);
        // Ending the month and reaching day 2 of month 2 must take the 2000 instalment from
        // working capital.
        jogador.ProximoMes();
        float capital = Ec.DataEmpresa.CapitalDeGiro;
        jogador.JogaAte(2);
        Assert.Equal(2, Ec.Mes);
        Assert.Equal(capital - 2000, Ec.DataEmpresa.CapitalDeGiro, 2);
    }

    [Fact]
    public void UmaRegiaoComCampanhaOuNoTetoDoMarketingRecusaOutra()
    {
        var jogador = Empresa();
        DataRegiao sede = Ec.DataEmpresa.RegioesCompradas[0];
        sede.DemandaMarketing = 0.47f;
        jogador.Rodar("call GerenciaEmpresa.MudaTelaGerenciamento 3", "wait 1");
        // O retorno previsto é cortado no que falta até o teto de 0.5.
        Assert.Equal(0.03f, Mc.OpcoesMarketing[0].RetornoCorte, 4);
        // The forecast graph uses the cut return rather than the campaign's full 5%.
        Assert.Equal(sede.DemandaDaEmpresa + 0.03f, Preenchido(UiMarketing.graphPrevisto), 4);

        jogador.Rodar("click HolderMarketing.btContratar", "call PopUpController.DeterminaResposta true", "wait 1", "call PopUpController.Close");
        // Once the region has a campaign, the option not running shows "already has a campaign",
        // the running one shows "in progress", and the button refuses clicks.
        Assert.Contains("txtBtContratar: \"A região já possui uma campanha\"", jogador.Rodar("call TelaMarketing.MudaCampanha true", "show"));
        Assert.Contains("button not interactable", jogador.Execute("click HolderMarketing.btContratar"));
        Assert.Contains("txtBtContratar: \"Campanha atual em andamento\"", jogador.Rodar("call TelaMarketing.MudaCampanha false", "show"));
        Assert.Single(Mc.CampanhasEmAndamento);

        jogador.JogaAte(11);
        // The cut return brings demand exactly to 0.5. From then on the button says marketing no
        // longer affects the region and stays disabled.
        Assert.Equal(0.5f, sede.DemandaMarketing);
        Assert.Contains("txtBtContratar: \"O marketing não irá afetar mais essa região\"", jogador.Rodar("call PopUpController.Close", "show"));
        Assert.False(UiMarketing.btContratar.interactable);
    }

    [Fact]
    public void DuasCampanhasContratadasNoMesmoDiaTerminamJuntas()
    {
        var jogador = AlugaZonaNorte(Empresa());
        jogador.Rodar("call GerenciaEmpresa.MudaTelaGerenciamento 3", "wait 1",
            "click HolderMarketing.btContratar", "call PopUpController.DeterminaResposta true", "wait 1", "call PopUpController.Close",
            "call TelaMarketing.MudaRegiao true", "click HolderMarketing.btContratar", "call PopUpController.DeterminaResposta true", "wait 1");
        // Contracting on region 0 and then switching region gives one running campaign per region,
        // in that order.
        Assert.Equal(new[] { 0, 1 }, Mc.CampanhasEmAndamento.Select(c => c.RegioesAfetadaId[0]));
        jogador.JogaAte(11);
        Assert.Empty(Mc.CampanhasEmAndamento);
        // The month's books keep both campaigns' unpaid instalments, so the balance sheet balances.
        jogador.JogaAte(99);
        BalancoHistorico.Balanco janeiro = Ge.GetComponentInChildren<BalancoHistorico>().Historico[0];
        Assert.Equal(janeiro.TotalAtivo, janeiro.TotalPassivo, 0.05f);
    }

    [Fact]
    public void UmaFilialAoLadoDaMatrizEPagaContrataOPessoalMinimoEAumentaOArmazem()
    {
        var jogador = Rapida();
        // Capital and warehouse size are saved here to measure the rental's effects.
        float capital = Ec.DataEmpresa.CapitalDeGiro, armazem = Ec.DataEmpresa.EstoqueMaximo;
        // Left, then right twice, lands on Zona Norte, listed with 500 rent, 500 salary, 2 to 10
        // staff, 20000 demand and a 4000 investment.
        string tela = jogador.Rodar("call GerenciaEmpresa.MudaTelaGerenciamento 4", "wait 1", "click HolderFilial.btEsquerda", "click HolderFilial.btDireita", "click HolderFilial.btDireita", "show");
        foreach (string s in new[] { "txtNomeRegiao: \"Zona Norte\"", "txtDespesaMensal: \"$500.00\"", "txtSalarioEncargos: \"$500.00\"",
            "txtNumeroFuncionarios: \"2 - 10\"", "txtDemanda: \"$20,000.00\"", "txtInvestimento: \"$4,000.00\"" })
            Assert.Contains(s, tela);

        tela = jogador.Rodar("click HolderFilial.btAlugar", "wait 1", "show");
        Assert.Contains("investir $4,000.00", tela);
        Assert.Contains("Nova filial aberta com sucesso!", jogador.Rodar("call PopUpController.DeterminaResposta true", "wait 1", "show"));
        DataRegiao filial = Ec.DataEmpresa.RegioesCompradas.Last();
        Assert.Equal("Zona Norte", filial.name);
        Assert.Equal(capital - 4000, Ec.DataEmpresa.CapitalDeGiro);
        // Renting hires the minimum staff of 2 and grows EstoqueMaximo by 10000; the rented region
        // can no longer be rented.
        Assert.Equal(2, filial.funcionarios.Count);
        Assert.Equal(armazem + 10000, Ec.DataEmpresa.EstoqueMaximo);
        Assert.False(UiFilial.btAlugar.interactable);
    }

    [Fact]
    public void ApontarUmaRegiaoMostraADemandaDela()
    {
        var jogador = Rapida();
        DataRegiao sede = Ec.DataEmpresa.RegioesCompradas[0];
        string tela = jogador.Rodar("call GerenciaEmpresa.MudaTelaGerenciamento 4", "wait 1", "point AtivadorPopUpDemanda[0]", "wait 1", "show");
        // The text shows DemandaDaEmpresa as a truncated whole percent; for example, 0.237 gives
        // 23%.
        Assert.Contains("popUpDemanda/txtDemandaEmpresa: \"" + (int)(sede.DemandaDaEmpresa * 100) + "%\"", tela);
        Assert.Equal(sede.DemandaDaEmpresa, Preenchido(UiFilial.popUpDemanda.graphDemandaEmpresa), 4);

        // Leaving the trigger hides the popup. Region 1, which is not rented, reports 0% and an
        // empty graph.
        Assert.DoesNotContain("popUpDemanda", jogador.Execute("leave AtivadorPopUpDemanda[0]") + jogador.Execute("show"));
        Assert.Contains("popUpDemanda/txtDemandaEmpresa: \"0%\"", jogador.Rodar("point AtivadorPopUpDemanda[1]", "show"));
        Assert.Equal(0, Preenchido(UiFilial.popUpDemanda.graphDemandaEmpresa));
    }

    [Fact]
    public void UmaRegiaoLongeDasAlugadasFicaTrancadaAteUmaVizinhaSerAlugada()
    {
        var jogador = Rapida();
        // Toggle[3] selects Região Serrana, which starts with the padlock shown and the rent
        // button disabled.
        string tela = jogador.Rodar("call GerenciaEmpresa.MudaTelaGerenciamento 4", "wait 1", "set Toggle[3] true", "show");
        Assert.Contains("txtNomeRegiao: \"Região Serrana\"", tela);
        Assert.True(UiFilial.imgCadeado.gameObject.activeSelf);
        Assert.Contains("button not interactable", jogador.Execute("click HolderFilial.btAlugar"));
        // Calling AlugaFilial directly skips the disabled button but still gets the not-released
        // message; region 0 gets the already-established one instead.
        Assert.Contains("A região não está liberada para compra!", jogador.Rodar("call TelaFilial.AlugaFilial", "show"));
        Assert.Contains("Você já se estabeleceu", jogador.Rodar("call PopUpController.Close", "call TelaFilial.MudaRegiao 0", "call TelaFilial.AlugaFilial", "show"));

        // Renting the region at Toggle[1] unlocks Serrana, while the region at Toggle[4] stays
        // locked.
        jogador.Rodar("call PopUpController.Close", "set Toggle[1] true", "call TelaFilial.AlugaFilial", "call PopUpController.DeterminaResposta true", "wait 1", "call PopUpController.Close");
        jogador.Rodar("set Toggle[3] true");
        Assert.False(UiFilial.imgCadeado.gameObject.activeSelf);
        Assert.True(UiFilial.btAlugar.interactable);
        jogador.Rodar("set Toggle[4] true");
        Assert.True(UiFilial.imgCadeado.gameObject.activeSelf);
    }

    [Fact]
    public void AFilialCustaUmEquipamentoPorPessoaMinimaESoAbreComSaldoAcimaDoLimite()
    {
        var jogador = Rapida();
        // Zona Sul: 3 pessoas, equipamento de 700 x 4.5 cada.
        Ec.DataEmpresa.CapitalDeGiro = Ec.Perfil.ChequeEspecial + 9450;
        string tela = jogador.Rodar("call GerenciaEmpresa.MudaTelaGerenciamento 4", "wait 1", "set Toggle[2] true", "click HolderFilial.btAlugar", "show");
        Assert.Contains("txtInvestimento: \"$9,450.00\"", tela);
        Assert.Contains("Você não tem saldo ou crédito", tela);
        Assert.Single(Ec.DataEmpresa.RegioesCompradas);

        // Capital exactly 9450 above ChequeEspecial was refused; one more unit is accepted,
        // leaving ChequeEspecial + 1 after the investment.
        Ec.DataEmpresa.CapitalDeGiro += 1;
        var aluguel = Fluxo[0];
        float antes = aluguel.m_fDespesaComAluguel;
        jogador.Rodar("call PopUpController.Close", "click HolderFilial.btAlugar", "call PopUpController.DeterminaResposta true", "wait 1");
        Assert.Equal(Ec.Perfil.ChequeEspecial + 1, Ec.DataEmpresa.CapitalDeGiro, 2);
        Assert.Equal(3, Ec.DataEmpresa.RegioesCompradas[1].funcionarios.Count);
        // The new region's 1000 rent is added to the rent already recorded in Fluxo[0].
        Assert.Equal(antes + 1000, aluguel.m_fDespesaComAluguel, 2);
    }
}
