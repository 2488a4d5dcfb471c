using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System.Xml.Serialization;

/// <summary>
/// Dados de objetos que estarão na cena
/// </summary>
[Serializable]
public class DataRegiao
{
	/// <summary>
	/// Must match the region's index in RegioesData.
	/// </summary>
	public int id;
	public string name;

	public float Despesas;
	public float EstoqueArmazenavel;
	public float SalarioMin;
	/// <summary>
	/// Total de pessoas mínimas necessárias trabalhando na regiaão
	/// </summary>
	public int PessoalMin;
	/// <summary>
	/// Total de pessoas máximas que se adaptam na regiaão
	/// </summary>
	public int PessoalMax;

	public float Rendimento;
	/// <summary>
	/// Vizinhos de regiões
	/// </summary>
	public int[] RegioesAdjacentesId;

	/// <summary>
	/// Exclusive usado para exibir melhor no inspector
	/// </summary>
	[XmlIgnore]
	public bool foldout;

	/// <summary>
	/// Runtime-only state, not written to XML.
	/// </summary>
	[XmlIgnore]
	public bool liberadaParaCompra;
	[XmlIgnore]
	public bool comprada;

	/// <summary>
	/// Regiões liligadas a atual
	/// </summary>
	[NonSerialized]
	[XmlIgnore]
	public DataRegiao[] RegiaoAdjacente;	//Vizinho com mais difusão de mercado

	[XmlIgnore]
	public float DemandaInicial;			//Demanda inicial da região
	[XmlIgnore]
	public float DemandaPorVendas; //Demanda por somatório de vendas;
	[XmlIgnore]
	public float DemandaMarketing;	//Demanda por campanhas de marketing
	[XmlIgnore]
	public float DemandaAtendida { get; private set; }    //Demanda atendida com base no estado atual do mercado

	/// <summary>
	/// Lista de funcionários dessa região
	/// </summary>
	[XmlIgnore]
	public List<Funcionario> funcionarios;
	[XmlIgnore]
	public Investimento invEquipamento;

	private float _somatorioVendas;

	/// <summary>
	/// Captura o desgaste entre 0.5 e 2 com base na demanda atendida em relação á esperada no mercado
	/// </summary>
	[XmlIgnore]
	public float DesgateFuncionarios { get; private set; }

	/// <summary>
	/// Custo para adquirir um equipamento baseado no salário mínimo
	/// </summary>
	[XmlIgnore]
	public float CustoEquipamento
	{
		// One equipment costs SalarioMin times Rendimento, e.g. 500 x 2 = 1000.
		get { return SalarioMin * Rendimento; }
	}

	/// <summary>
	/// Captura o bonus de demanda por ter regiões adjacentes
	/// </summary>
	[XmlIgnore]
	float DemandaAdjacente
	{
		// Averages 10% of each neighbour's company demand, e.g. neighbours at 1.0 and 0.5 give
		// 0.075; 0 with no neighbours. RegiaoAdjacente must not be null.
		get { return RegiaoAdjacente.Length>0?RegiaoAdjacente.Sum(x => x.DemandaDaEmpresa * 0.1f)/RegiaoAdjacente.Length:0; }
	}

	/// <summary>
	/// Demanda crescente com base no percentual das adjacentes atendidas
	/// </summary>
	[XmlIgnore]
	public float DemandaDaEmpresa
	{
		// A region not bought has no demand.
		get { return comprada ? DemandaInicial + DemandaPorVendas + DemandaAdjacente + DemandaMarketing : 0; }
	}

	[XmlIgnore]
	public float DemandaDeMercado
	{
		get { return PessoalMax*SalarioMin*Rendimento; }
	}

	[XmlIgnore]
	public float DespesasPessoal
	{
		get { return funcionarios.Sum(x => x.SalarioAtual); }
	}

	[XmlIgnore]
	public float DemandaEfetivaExecutada
	{
		// The lower of company demand and served demand, scaled by market size.
		get { return Math.Min(DemandaDaEmpresa, DemandaAtendida) * DemandaDeMercado; }
	}

	/// <summary>
	/// Must be called before reading DemandaAtendida or DesgateFuncionarios.
	/// </summary>
	public void AvaliaDemanda(AnimationCurve curvaDemandaAtendida)
	{
		// Captura o percentual do rendimento geral de funcionários para obter a demanda atendida com base na curva
		float rendGeral = 0;
		for (int i = 0; i < funcionarios.Count; i++)
		{
			rendGeral += funcionarios[i].Rendimento;
		}

		// Total yield is divided by maximum staff, so full staffing at yield 1 gives 1; PessoalMax
		// must not be zero.
		rendGeral /= PessoalMax;

		rendGeral = Mathf.Clamp(rendGeral, 0, 1);
		DemandaAtendida = curvaDemandaAtendida.Evaluate(rendGeral);

		// Gera um numero de 0.5 a 2 com base na diferença da demanda atendida e de mercado
		if (DemandaAtendida < DemandaDaEmpresa)
		{
			// Ratio 0.25 gives Lerp(2,1,0.5) = 1.5; above 0.5 wear stays at 1.
			float demanda = DemandaAtendida / DemandaDaEmpresa;
			if (demanda > 0.5f)
			{
				DesgateFuncionarios = 1;
			}
			else
			{
				DesgateFuncionarios = Mathf.Lerp(2, 1, demanda * 2);
			}
		}
		else
		{
			// Serving 1.5 times the demand gives delta 0.5 and wear 0.75.
			float deltaDemanda = (DemandaAtendida / DemandaDaEmpresa) - 1;

			if (deltaDemanda < 1f)
			{
				DesgateFuncionarios = Mathf.Lerp(1, 0.5f, deltaDemanda);
			}
			else
			{
				DesgateFuncionarios = .5f;
			}
		}

		DesgateFuncionarios = Mathf.Clamp(DesgateFuncionarios, 0.5f, 2);
	}

	/// <summary>
	/// Soma a venda para crescimento de demanda posterior
	/// </summary>
	/// <param name="estoqueVendido"></param>
	public void SomaVenda(float estoqueVendido)
	{
		_somatorioVendas += estoqueVendido;

		// Sales demand grows linearly with the running total and caps once the threshold is
		// passed, e.g. half the threshold gives half of DemandaVendas.
		if (_somatorioVendas > EmpresaController.ConstantesGame.SomatorioVendaParaDemanda)
		{
				DemandaPorVendas = EmpresaController.ConstantesGame.DemandaVendas;
		}
		else
			DemandaPorVendas = Mathf.Lerp(0,EmpresaController.ConstantesGame.DemandaVendas, 
				_somatorioVendas / EmpresaController.ConstantesGame.SomatorioVendaParaDemanda);
	}

	/// <summary>
	/// funcionarios must be initialised first.
	/// </summary>
	public Funcionario ContrataFuncionario(bool emergencial, int limiteMes = 0)
	{
		Funcionario novo = new Funcionario(id, emergencial, limiteMes);
		funcionarios.Add(novo);
		return novo;
	}
}
