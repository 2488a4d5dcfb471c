using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Início do jogo: registra as cenas feitas em código, carrega a cena 0 (ou o laboratório com --laboratorio)
/// e passa o comando ao player de console. "--tela Nome" escolhe a tela inicial (TelaController.TelaInicial);
/// "--ferramentas" roda as ferramentas de editor que gravam as regras.
/// </summary>
public static class Program
{
    public const int CenaLaboratorio = 2;
    public const int CenaFerramentas = 3;

    public static void Main(string[] args)
    {
        Iniciar(args, Console.Out).Run(Console.In);
    }

    public static Player Iniciar(string[] args, TextWriter saida)
    {
        LayerMask.AddLayer(8, "OverUI");
        SceneManager.RegisterScene(0, Cenas.CenaCarregamento);
        SceneManager.RegisterScene((int)SCENE.MenuInicial, Cenas.CenaMenuInicial);
        SceneManager.RegisterScene(CenaLaboratorio, Cenas.CenaLaboratorio);
        SceneManager.RegisterScene(CenaFerramentas, Cenas.CenaFerramentas);

        int tela = Array.IndexOf(args, "--tela");
        Cenas.TelaInicial = tela >= 0 ? (EnumTelas)Enum.Parse(typeof(EnumTelas), args[tela + 1]) : EnumTelas.Login;
        SceneManager.LoadScene(Array.IndexOf(args, "--laboratorio") >= 0 ? CenaLaboratorio
            : Array.IndexOf(args, "--ferramentas") >= 0 ? CenaFerramentas : 0);

        Player jogador = new Player(saida);
        jogador.Execute("wait 1");
        return jogador;
    }
}
