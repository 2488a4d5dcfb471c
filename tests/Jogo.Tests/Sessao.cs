using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as Program does (its scenes, then the console player) and reads the screen; the
/// companies the tests play and the helpers that play them (use with <c>using static Sessao;</c>).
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

    public static EmpresaController Ec => GameController.GetInstance().GetEmpresaController();
    public static GerenciaEmpresa Ge => GameController.GetInstance().GetTelaController().GetTelaGerenciamento();
    /// <summary>O fluxo de caixa, um FluxoDoMes por mês.</summary>
    public static List<FluxoDoMes> Fluxo => Ge.GetComponentInChildren<FluxoDeCaixa>().m_oManager.m_AlMeses;
    public static string Dinheiro(float valor) => valor.ToString("C", GameController.NFI);

    /// <summary>
    /// O início rápido (<c>--tela Resumo</c>), já na tela de gerenciamento, e depois os comandos dados.
    /// Região Central, 5 funcionários (salário 600) em experiência, capital $27,900.00, aplicação
    /// $40,000.00 a 0.5%, empréstimo até $40,000.00 a 2%, cheque especial -$10,000.00, CMV 35%,
    /// imposto 6%, recebimento 30/50/20, compra mínima $1,000.00 e estoque $100.00 de $20,000.00:
    /// o estoque acaba por volta do dia 7 (fim de jogo), então só serve para poucos dias de jogo.
    /// </summary>
    public static Player Rapida(params string[] comandos)
    {
        var jogador = Iniciar("--tela", "Resumo");
        jogador.Rodar("call TelaResumo.ButtonOK", "wait 3");
        jogador.Rodar(comandos);
        return jogador;
    }

    /// <summary>
    /// A empresa montada pelas telas, e depois os comandos dados: saldo 50000, aplicação 20000 a 1%,
    /// cheque especial 10000 a 8%, empréstimo até 40000 a 2%, CMV 35%, imposto 6%, recebimento
    /// 30/50/20, 5 funcionários e estoque 12000 (de 20000) na Região Central (aluguel 800, salário 600),
    /// compra mínima 1000. Capital de giro inicial: 26000. O estoque dura mais de um mês.
    /// </summary>
    public static Player Empresa(params string[] comandos)
    {
        var jogador = Iniciar();
        jogador.Rodar(Configuracao);
        jogador.Rodar(comandos);
        return jogador;
    }

    static readonly string[] Configuracao =
    {
        "call TelaLogin.LoginVisitante", "wait 1.2",
        "type TelaDetalhesEmpresa.NomeDaEmpresa Loja", "type TelaDetalhesEmpresa.NomeDoJogador Ana",
        "call TelaDetalhesEmpresa.ButtonOk", "wait 1.2",
        "type ConfiguraPerfil.IF_SaldoInicial 50000", "call ConfiguraPerfil.AlteraCampo SaldoInicial",
        "type ConfiguraPerfil.IF_AplicacaoInicial 20000", "call ConfiguraPerfil.AlteraCampo AplicacaoInicial",
        "type ConfiguraPerfil.IF_RendimentoAplicacao 1", "call ConfiguraPerfil.AlteraCampo RendimentoAplicacao",
        "type ConfiguraPerfil.IF_ChequeEspecial 10000", "call ConfiguraPerfil.AlteraCampo ChequeEspecial",
        "type ConfiguraPerfil.IF_JurosCheque 8", "call ConfiguraPerfil.AlteraCampo JurosCheque",
        "type ConfiguraPerfil.IF_LimiteEmprestimo 40000", "call ConfiguraPerfil.AlteraCampo LimiteEmprestimo",
        "type ConfiguraPerfil.IF_JurosEmprestimo 2", "call ConfiguraPerfil.AlteraCampo JurosEmprestimo",
        "call ConfiguraPerfil.ButtonOK", "wait 1.2",
        "type ConfiguraPerfil.IF_CMV 35", "call ConfiguraPerfil.AlteraCampo CMV",
        "type ConfiguraPerfil.IF_Imposto 6", "call ConfiguraPerfil.AlteraCampo Imposto",
        "call ConfiguraPerfil.ButtonOK", "wait 1.2",
        "type ConfiguraPerfil.IF_RecebimentoVista 30", "call ConfiguraPerfil.AlteraCampo RecebimentoVista",
        "type ConfiguraPerfil.IF_Recebimento30 50", "call ConfiguraPerfil.AlteraCampo Recebimento30",
        "type ConfiguraPerfil.IF_Recebimento60 20", "call ConfiguraPerfil.AlteraCampo Recebimento60",
        "call ConfiguraPerfil.ButtonOK", "wait 1.2",
        "call ConfiguraMatriz.ButtonProximaExplicacao", "call ConfiguraMatriz.ButtonProximaExplicacao",
        "call ConfiguraMatriz.ButtonProximaExplicacao", "call ConfiguraMatriz.ButtonProximaExplicacao", "wait 1",
        "call ConfiguraMatriz.EscreveDadosRegiao 0", "call ConfiguraMatriz.ButtonAlugar", "call ConfiguraMatriz.ButtonOK", "wait 1.2",
        "type ConfiguraEstadoInicial.ifFuncionarios 5", "call ConfiguraEstadoInicial.AlteraCampo FuncionariosIF",
        "type ConfiguraEstadoInicial.ifCompraMinima 1000", "call ConfiguraEstadoInicial.AlteraCampo CompraMinimaIF",
        "type ConfiguraEstadoInicial.ifEstoqueInicial 12000", "call ConfiguraEstadoInicial.AlteraCampo EstoqueInicialIF",
        "call ConfiguraEstadoInicial.ButtonOK", "wait 3",
        "call TelaResumo.ButtonOK", "wait 3"
    };

    /// <summary>
    /// Joga em velocidade rápida até o dia dado, fechando os avisos que pausam o tempo, e pausa; o
    /// aviso do último dia fica aberto. Para antes no fim do mês, no fim de jogo ou quando o dia deixa
    /// de andar (o play recusado): nunca roda para sempre. Painéis abertos continuam abertos.
    /// </summary>
    public static void JogaAte(this Player jogador, int dia)
    {
        // Rápido, um passo anda no máximo 0.8 dia (4 frames de 1/30 s a 6x): vira no máximo um dia. Só
        // um aviso no fim de um dia pausa o tempo, e o passo seguinte o fecha: dois passos viram o dia.
        for (int parado = 0; Ec.Dia < dia && parado < 5
            && !Ge.btProximoMes.gameObject.activeSelf && !Ge.btFimDeJogo.gameObject.activeSelf; )
        {
            int antes = Ec.Dia;
            if (GameController.TimeScale == 0)
                jogador.Execute("call PopUpController.Close");
            if (GameController.TimeScale <= 1)
                jogador.Execute("call GerenciaEmpresa.ButtonAcelerar");
            jogador.Execute("wait 0.1");
            parado = Ec.Dia == antes ? parado + 1 : 0;
        }
        if (GameController.TimeScale > 0)
            jogador.Execute("call GerenciaEmpresa.ButtonPlayPauseExterno");
    }

    /// <summary>No fim do mês: fecha o relatório do mês e o de funcionários e começa o mês seguinte.</summary>
    public static void ProximoMes(this Player jogador)
    {
        jogador.Rodar("call TelaRelatorio.ButtonOK", "wait 1", "call TelaRelatorioFuncionarios.ButtonOK", "wait 1",
            "call GerenciaEmpresa.ButtonProximoMes");
    }
}
