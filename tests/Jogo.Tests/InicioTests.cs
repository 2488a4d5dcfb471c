/*
 * Checks start-up and the campaign factory: a new session must show the login input and load 12
 * months and the region data, and IniciaCampanha must scale a campaign by the number of regions it
 * covers.
 */
using Xunit;

public class InicioTests
{
    [Fact]
    public void OInicioCarregaOsDadosEAbreOLogin()
    {
        var jogador = Sessao.Iniciar();
        string tela = jogador.Execute("show");
        Assert.Contains("TelaLogin/Grupo/InputLogin", tela);
        Assert.Equal(12, EmpresaController.ConstantesGame.Meses.Length);
        Assert.NotEmpty(GameController.GetInstance().GetRegioesController().RegioesData);
    }

    [Fact]
    public void UmaCampanhaMultiplicaOCustoPelasRegioesEVariaORetornoDentroDoRisco()
    {
        var dados = new CampanhaDeMarketing { id = 1, CustoTotal = 1000, Entrada = 200, Parcelas = 2, DuracaoDias = 10, RetornoPrevisto = 0.2f, Risco = 0.25f };
        // Two regions double the cost to 2000 and the entry to 400. The remaining 1600 over 2
        // instalments gives 800 each. A 0.25 risk around a 0.2 return allows anything from 0.15 to
        // 0.25.
        var c = CampanhaDeMarketing.IniciaCampanha(dados, new[] { 0, 2 });
        Assert.Equal(2000, c.CustoTotal);
        Assert.Equal(400, c.Entrada);
        Assert.Equal(800, c.CustoParcelas);
        Assert.InRange(c.RetornoPrevisto, 0.15f, 0.25f);
        Assert.Equal(c.RetornoPrevisto / 10, c.DemandaObtidaDiariamente, 5);
    }
}
