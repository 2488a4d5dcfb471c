/*
 * Holds the company's state, profile and history, a game calendar, and game constants parsed once
 * from DataController's rule text. Init must run before SetPerfil, because it creates the
 * DataEmpresa that SetPerfil fills.
 */
using UnityEngine;
using System.Collections.Generic;
using NorvaTia;

public class EmpresaController : MonoBehaviour {
    public DataEmpresa DataEmpresa;
    public DataPerfil Perfil;
    public HistoricoData Historico;

    //Propriedades da empresa no mercado
    public float DemandaEmpresaTotal { get; private set; }
    public float DemandaAtendidaTotal { get; private set; }

    public int Mes { get; set; }
    public int Dia { get; set; }
    public int Ano { get; set; }
    /// <summary>
    /// Moves to the next year once four months ahead passes 12 * Ano: with Ano 1, Mes 9 gives 13
    /// &gt; 12 and so 2, while Mes 8 gives 12 and stays 1.
    /// </summary>
    public int AnoLimite { get { return Mes + 4 > 12 * Ano ? Ano + 1 : Ano; } }
    public string Data {
        get {
            if (Mes > 12)
                return Dia + "/" + (Mes - 12 * (Ano - 1)) + "/" + Ano;
            return Dia + "/" + Mes + "/" + Ano;
        }
    }

    public static RegrasGame ConstantesGame { get; private set; }

    /// <summary>
    /// Without an argument, EstoqueNivel - 1 takes the place of nivel. For example, with
    /// EstoqueGanhoExpansao 100, EstoqueCustoExpansao 50 and nivel 2: (100 + 2 * 50) / 2 = 100.
    /// </summary>
    public float CustoExpansao(int nivel = -1) {
        float custo = 0;
        if (nivel > -1) {
            //MÉDIA DO QUE GANHA E MÉDIA DO QUE CUSTOU NO PRÓXIMO NIVEL
            custo = (ConstantesGame.EstoqueGanhoExpansao + nivel * ConstantesGame.EstoqueCustoExpansao)/2;           
        } else {
            custo = (ConstantesGame.EstoqueGanhoExpansao + (DataEmpresa.EstoqueNivel - 1) * ConstantesGame.EstoqueCustoExpansao)/2;
        }
        return custo;
    }

    void Awake() {
        // Needs DataController._RegrasGame filled before this Awake runs; the result is static and
        // shared by every instance.
        ConstantesGame = V_Extension.XmlDeserialize<RegrasGame>(DataController._RegrasGame);
    }

    public void Init(bool LimpaPerfil = true) {
        DataEmpresa = new DataEmpresa();
        Historico = new HistoricoData();
        if (LimpaPerfil)
            Perfil = new DataPerfil();

        DataEmpresa.RegioesCompradas = new List<DataRegiao>();

        //Tempo inicial do jogo
        Ano = 1;
        Dia = Mes = 1;
    }

    public void SetPerfil() {
        DataEmpresa.CapitalInicial = Perfil.SaldoInicial + Perfil.AplicacaoInicial;
        DataEmpresa.LimiteEmprestimo = Perfil.LimEmprestimo;
        DataEmpresa.AplicacaoAtual = Perfil.AplicacaoInicial;
    }

    /// <summary>
    /// Weights each region's company and served demand by its market demand: markets of 100 at 0.5
    /// and 300 at 0.1 give (50 + 30) / 400 = 0.2; with no regions both stay 0.
    /// </summary>
    public void AtualizaDemandaEstado() {
        DemandaEmpresaTotal = 0f;
        DemandaAtendidaTotal = 0f;
        float demandaDeMercadoTotal = 0f;
        foreach (var item in DataEmpresa.RegioesCompradas) {
            DemandaEmpresaTotal += item.DemandaDeMercado * item.DemandaDaEmpresa;
            DemandaAtendidaTotal += item.DemandaDeMercado * item.DemandaAtendida;
            demandaDeMercadoTotal += item.DemandaDeMercado;
        }
        if (demandaDeMercadoTotal != 0f) {
            DemandaEmpresaTotal /= demandaDeMercadoTotal;
            DemandaAtendidaTotal /= demandaDeMercadoTotal;
        }
    }
}
