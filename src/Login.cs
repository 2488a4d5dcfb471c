/*
 * Checks a student code and password, then posts them to a login web service in a coroutine. The
 * outcome is published through static properties that callers read: Logando is true while the
 * request is pending, and Sucesso, IdSessao and Resposta hold the result.
 */
using System.Collections;
using UnityEngine;

public class Login : MonoBehaviour
{
    private const string URL = "https://games.example/wsgames/WsGamesLog.asmx/Login";

    public static bool Logando { get; private set; }
    public static bool Sucesso { get; private set; }

    public static string Resposta { get; private set; }
    public static string IdUsuario { get; private set; }
    public static string IdSessao { get; private set; }

    public void Logar(string game, string codigo, string senha)
    {
        // The pair "visitante"/"visitante" counts as a success with no request and no change to
        // the other properties.
        if (codigo == "visitante" && senha == "visitante") { Sucesso = true; return; }

        // A second call while a request is pending only updates the message.
        if (Logando)
        {
            Resposta = "Realizando login, ...";
        }
        else
        {
            IdSessao = IdUsuario = string.Empty;
            Sucesso = false;
            Logando = false;

            if (codigo.Length != 7)
            {
                Resposta = "Falha ao realizar login. O código de matrícula precisa ter sete caracteres.";
            }
            else if (senha.Length < 6)
            {
                Resposta = "Falha ao realizar login. A senha precisa ter ao menos seis caracteres.";
            }
            else
            {
                StartCoroutine(LoginWeb(game, codigo, senha));
            }
        }
    }

    private IEnumerator LoginWeb(string game, string codigo, string senha)
    {
        Logando = true;

        WWWForm form = new WWWForm();
        form.AddField("idGame", game);
        form.AddField("senha", senha);
        form.AddField("CodPessoa", codigo);

        WWW www = new WWW(URL, form);

        yield return www;

        // This is cleared before the reply is read, so Logando ends false whether or not the
        // request failed.
        Logando = false;

        if (string.IsNullOrEmpty(www.error))
        {
            InterpretaRespostaLogin(www.text);
        }
        else
        {
            Resposta = "Falha ao realizar login. " + www.error;
        }
    }

    private void InterpretaRespostaLogin(string resposta)
    {
        // A reply containing "[0]" is a success, and the session id is the 36 characters at a
        // fixed offset of the text; "[2]" means the code and password did not match.
        if (resposta.IndexOf("[0]") != -1)
        {
            Sucesso = true;
            IdUsuario = string.Empty;
            IdSessao = resposta.Substring(85, 36);
        }
        else if (resposta.IndexOf("[2]") != -1)
        {
            Resposta = "Falha ao realizar login. Código e senha não conferem.";
        }
        else
        {
            Resposta = "Falha ao realizar login.";
        }
    }
}
