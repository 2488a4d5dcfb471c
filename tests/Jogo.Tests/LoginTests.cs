/*
 * Exercises login through the TelaLogin fields in three ways: a code or password rejected before
 * any request, a real round trip against a local ServidorLogin process, and the error popup shown
 * when nothing answers.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

public class LoginTests
{
    static string Entrar(string codigo, string senha)
    {
        var jogador = Sessao.Iniciar();
        jogador.Rodar("type TelaLogin.InputLogin " + codigo, "type TelaLogin.InputSenha " + senha, "call TelaLogin.ButtonOk", "wait 1");
        return jogador.Execute("show");
    }

    [Fact]
    public void OLoginPeloServidorLocalConfereCodigoESenha()
    {
        string pasta = AppContext.BaseDirectory;
        // Starts ServidorLogin on port 5097 with contas.txt. Reading its first output line blocks
        // until the server reports it is listening, before any login is attempted.
        var servidor = Process.Start(new ProcessStartInfo("dotnet", $"\"{Path.Combine(pasta, "ServidorLogin.dll")}\" 5097 \"{Path.Combine(pasta, "contas.txt")}\"")
        {
            RedirectStandardOutput = true
        });
        try
        {
            Assert.Contains("ouvindo", servidor.StandardOutput.ReadLine());
            // Routes requests for games.example to the local server. The finally block clears this
            // variable and kills the process, so later tests run with no server.
            Environment.SetEnvironmentVariable("WWW_HOSTS", "games.example=http://127.0.0.1:5097");

            Assert.Contains("Código e senha não conferem", Entrar("1234567", "errada1"));
            string tela = Entrar("1234567", "senha123");
            Assert.Contains("TelaDetalhesEmpresa/Grupo/NomeDaEmpresa", tela);
            // The session id must be a GUID in its 36-character hyphenated form.
            Assert.Equal(36, Login.IdSessao.Length);
            Assert.True(Guid.TryParse(Login.IdSessao, out _));
        }
        finally
        {
            Environment.SetEnvironmentVariable("WWW_HOSTS", null);
            servidor.Kill();
        }
    }

    [Theory]
    [InlineData("123456", "senha123", "sete caracteres")]
    [InlineData("1234567", "abc", "seis caracteres")]
    public void OCodigoEASenhaSaoRecusadosAntesDoPedido(string codigo, string senha, string motivo)
    {
        Assert.Contains(motivo, Entrar(codigo, senha));
    }

    [Fact]
    public void SemServidorOErroDoPedidoApareceNoPopup()
    {
        // With WWW_HOSTS unset, the request fails and its error text follows "Falha ao realizar
        // login." in the popup.
        string tela = Entrar("1234567", "senha123");
        Assert.Contains("Falha ao realizar login. Cannot", tela);
        Assert.DoesNotContain("TelaDetalhesEmpresa/Grupo/NomeDaEmpresa", tela);
    }
}
