using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as Program does (its scenes, then the console player) and reads the screen.
/// </summary>
public static class Sessao
{
    public static Player Iniciar(params string[] args)
    {
        // The loading scene loads the data once per process, as in one run of the game.
        typeof(DataController).GetField("_LoadCompleto", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        return Program.Iniciar(args, TextWriter.Null);
    }

    public static string Rodar(this Player jogador, params string[] comandos)
    {
        string saida = "";
        foreach (string c in comandos)
            saida += jogador.Execute(c);
        return saida;
    }
}
