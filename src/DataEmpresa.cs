/*
 * Serializable company state: purchased regions, capital, investment, loan totals and stock
 * figures.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[Serializable]
public class DataEmpresa
{
	public List<DataRegiao> RegioesCompradas;

	public float CapitalInicial;
	public float CapitalDeGiro;

	public float AplicacaoAtual;
	public float AplicacaoAprisionada;
	public float RendimentoGeral;

	public float LimiteEmprestimo;
	public float LimiteEmprestimoAtual;
	public float DividaEmprestimoTotal;
	public float EmprestimoRetiradoTotal;
	public float JurosEmprestimoTotal;

	/// <summary>
	/// Estoque Atual da empresa em Litros
	/// </summary>
	public float EstoqueAtual;
	public float EstoqueEncomendado;
	public float EstoqueMaximo;
	public int EstoqueNivel;

	/// <summary>
	/// Starts with an empty region list, a general yield multiplier of 1 and stock level 1, while
	/// every other number keeps its zero default.
	/// </summary>
	public DataEmpresa()
	{
		RegioesCompradas = new List<DataRegiao>();
		RendimentoGeral = 1;
		EstoqueNivel = 1;
	}
}
