// Stand-in for the game's sign-in web service (https://games.example/wsgames/WsGamesLog.asmx, see
// src/Login.cs and jobs.md §D.1). The real service is not rebuilt: this answers only the Login call.
//   Uso: ServidorLogin <porta> <arquivo de contas>    (contas: uma "codigo;senha" por linha)
//   POST /wsgames/WsGamesLog.asmx/Login  (idGame, senha, CodPessoa; x-www-form-urlencoded)
//   acerto -> XML .asmx com "[0];<nº da conta>;" e um id de sessão novo (36 caracteres) na posição 85
//   erro   -> XML .asmx com "[2]";  outros caminhos -> 404.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Web;

static class ServidorLogin
{
    const string Caminho = "/wsgames/WsGamesLog.asmx/Login";
    const string Cabecalho = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<string xmlns=\"http://tempuri.org/\">";
    const string Fecho = "</string>";
    const int PosicaoIdSessao = 85;   // Login.InterpretaRespostaLogin: resposta.Substring(85, 36)
    const int TamanhoCodigo = 7, TamanhoMinimoSenha = 6;
    // Largura do nº da conta em "[0];NNNN;" para que o id comece exatamente na posição 85 (dá 4).
    static readonly int LarguraNumero = PosicaoIdSessao - (Cabecalho + "[0];" + ";").Length;

    static int Main(string[] args)
    {
        if (args.Length != 2 || !int.TryParse(args[0], out int porta))
        {
            Console.Error.WriteLine("Uso: ServidorLogin <porta> <arquivo de contas>");
            return 2;
        }
        Dictionary<string, (string senha, int numero)> contas = LerContas(args[1]);

        var ouvinte = new HttpListener();
        string prefixo = $"http://127.0.0.1:{porta}/";
        ouvinte.Prefixes.Add(prefixo);
        ouvinte.Start();

        Action<PosixSignalContext> parar = c => { c.Cancel = true; ouvinte.Stop(); };
        using var sigInt = PosixSignalRegistration.Create(PosixSignal.SIGINT, parar);
        using var sigTerm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, parar);

        Console.WriteLine($"ServidorLogin ouvindo em {prefixo} ({contas.Count} conta(s))");
        while (true)
        {
            HttpListenerContext ctx;
            try { ctx = ouvinte.GetContext(); }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException) { break; }
            try { Atender(ctx, contas); }
            catch (Exception e) { Console.Error.WriteLine("Erro: " + e.Message); try { ctx.Response.StatusCode = 500; } catch (InvalidOperationException) { } }
            finally { ctx.Response.Close(); }
        }
        Console.WriteLine("ServidorLogin parado.");
        return 0;
    }

    static Dictionary<string, (string senha, int numero)> LerContas(string arquivo)
    {
        var contas = new Dictionary<string, (string senha, int numero)>();
        foreach (string bruta in File.ReadAllLines(arquivo))
        {
            string linha = bruta.Trim();
            if (linha.Length == 0 || linha.StartsWith("#")) continue;
            string[] partes = linha.Split(';', 2);
            if (partes.Length != 2 || partes[0].Length != TamanhoCodigo || partes[1].Length < TamanhoMinimoSenha)
                throw new FormatException($"Conta inválida em {arquivo}: \"{linha}\" (código de 7 caracteres; senha >= 6)");
            contas.Add(partes[0], (partes[1], contas.Count + 1));   // código repetido: erro
        }
        return contas;
    }

    static void Atender(HttpListenerContext ctx, Dictionary<string, (string senha, int numero)> contas)
    {
        HttpListenerRequest req = ctx.Request;
        if (req.Url.AbsolutePath != Caminho) { Responder(ctx, 404, "text/plain", "Not Found"); return; }
        if (req.HttpMethod != "POST") { Responder(ctx, 405, "text/plain", "Method Not Allowed"); return; }

        string corpoPedido;
        using (var leitor = new StreamReader(req.InputStream, Encoding.UTF8)) corpoPedido = leitor.ReadToEnd();
        var campos = HttpUtility.ParseQueryString(corpoPedido);
        string codigo = campos["CodPessoa"] ?? "", senha = campos["senha"] ?? "";

        bool confere = contas.TryGetValue(codigo, out var conta) && conta.senha == senha;
        Console.WriteLine($"Login idGame={campos["idGame"]} CodPessoa={codigo}: {(confere ? "[0]" : "[2]")}");
        Responder(ctx, 200, "text/xml; charset=utf-8", confere ? RespostaSucesso(conta.numero) : Cabecalho + "[2]" + Fecho);
    }

    static string RespostaSucesso(int numero)
    {
        string idSessao = Guid.NewGuid().ToString();
        string inicio = Cabecalho + "[0];" + numero.ToString("D" + LarguraNumero) + ";";
        if (inicio.Length != PosicaoIdSessao)
            throw new InvalidOperationException($"id de sessão cairia na posição {inicio.Length}, não {PosicaoIdSessao}");
        string corpo = inicio + idSessao + Fecho;
        if (corpo.Substring(PosicaoIdSessao, 36) != idSessao) throw new InvalidOperationException("id fora da posição 85");
        return corpo;
    }

    static void Responder(HttpListenerContext ctx, int status, string tipo, string texto)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(texto);   // sem BOM: posição em bytes = posição em caracteres (ASCII)
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = tipo;
        ctx.Response.ContentLength64 = bytes.Length;
        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
    }
}
