using System;
using UnityEngine;
using NorvaTia;

/// <summary>
/// Taxa de rendimento [.60 a 1.20]
/// </summary>
[Serializable]
[HideInInspector]
public class RegrasFuncionarios
{
    /// <summary>
    /// Curve giving a yield value.
    /// </summary>
    public AnimationCurve CurvaRendimento;
    //Curva para descobrir a perda de rendimento
    public AnimationCurve CurvaDemissao;
    //Curva para descobrir a porcentagem de demanda atendida
    public AnimationCurve CurvaDemandaAtendida;

    /// <summary>
    /// Rendimento padrão dos funcionários
    /// </summary>
    public float RendimentoPadrao;
    
    /// <summary>
    /// Quantidade de meses que o funcionário pode ser demitido sem o empresário arcar com ônus
    /// </summary>
    public int PeriodoDeExperiencia;
    
    /// <summary>
    /// Quantidade de meses que o funcionário pode fazer treinamento sem o empresário arcar com ônus de período de contratação
    /// </summary>
    public int PeriodoDeContratacao;
    
    /// <summary>
    /// Quantidade de meses que o funcionário pode ficar sem perder o estimuo
    /// </summary>
    public int PeriodoSemNovidadesMax;
    
    /// <summary>
    /// Quantidade de meses que dura um treino Ex:(3 Meses)
    /// </summary>
    public int PeriodoDeTreinoBase;
    
    /// <summary>
    /// Ganho de rendimento acumulado (*salario mínimo) por aumento
    /// </summary>
    public float RendPorAumento;

    /// <summary>
    /// Yield gained per base training.
    /// </summary>
    public float RendPorTreinoBase;

    /// <summary>
    /// Yield gained when a new colleague is hired.
    /// </summary>
    public float RendPorNovoColega;

    /// <summary>
    /// Yield gained when the company expands.
    /// </summary>
    public float RendPorExpansao;

    /// <summary>
    /// Yield gained per new branch.
    /// </summary>
    public float RendPorFilial;

    /// <summary>
    /// Yield gained per marketing campaign.
    /// </summary>
    public float RendPorMarketing;

    /// <summary>
    /// Perda de rendimento padrão (que ocorre todo mês)
    /// </summary>
    public float PerdaRendPadrao;

    /// <summary>
    /// Perda de rendimento ao demitir(*periodo de experiencia) (*periodo total trabalhado)
    /// </summary>
    public float PerdaRendPorDemissao;
    
    /// <summary>
    /// Perda de rendimento ao ter saldo negativo
    /// </summary>
    public float PerdaRendPorSaldoNegativo;
    
    /// <summary>
    /// Perda por não ganhar aumento máximo depois do periodo
    /// </summary>
    public float PerdaRendPorNaoGanharAumento;

    /// <summary>
    /// Periodo em meses que o candidato recusa se está ganhando menos que o limite.
    /// </summary>
    public int PeriodoMaxSemAumento;
}
