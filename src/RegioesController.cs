/*
 * Loads region data from XML and links each region to its neighbour objects by id. It tints map
 * images by purchase state and registers purchased regions with the company. Init must run before
 * AtualizaRegioesAbertas or AddRegiao, since both index RegioesData. Neighbour ids are used
 * directly as list indexes and compared with each region's id, so every id has to equal its
 * position in the list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using NorvaTia;

public class RegioesController : MonoBehaviour
{
	public List<DataRegiao> RegioesData { get; private set; }

	private EmpresaController _ec;

	private void Awake()
	{
		// Init runs before the controller reference is fetched and also resets the company's
		// purchased list.
		Init();
		_ec = GameController.GetInstance().GetEmpresaController();
	}

	public void Init()
	{
		RegioesData = DataController._RegioesData.XmlDeserialize<List<DataRegiao>>();
		// The first region is open for purchase from the start.
		RegioesData[0].liberadaParaCompra = true;

		// Atribui as regioes lincadas a partir dos ids de adjacentes
		RegioesData[0].RegiaoAdjacente = new DataRegiao[0];
		// This loop rebuilds the neighbours of every region, region 0 included, so the empty array
		// assigned just before is replaced.
		for (int l = 0; l < RegioesData.Count; l++)
		{
			List<DataRegiao> vizinhos = new List<DataRegiao>();
			for (int m = 0; m < RegioesData[l].RegioesAdjacentesId.Length; m++)
			{
				vizinhos.Add(RegioesData[RegioesData[l].RegioesAdjacentesId[m]]);
			}
			RegioesData[l].RegiaoAdjacente = vizinhos.ToArray();
		}
		// Starting over clears the company's purchased regions.
		GameController.GetInstance().GetEmpresaController().DataEmpresa.RegioesCompradas = new List<DataRegiao>();
	}

	public void Load()
	{
		// Reloads only when nothing is loaded. Unlike Init, it reads the Resources text asset and
		// builds no neighbour links.
		if (RegioesData == null || RegioesData.Count < 1)
		{
			TextAsset textAsset = Resources.Load("Data/RegioesData", typeof(TextAsset)) as TextAsset;

			RegioesData = textAsset.text.XmlDeserialize<List<DataRegiao>>();
			RegioesData[0].liberadaParaCompra = true;
			GameController.GetInstance().GetEmpresaController().DataEmpresa.RegioesCompradas = new List<DataRegiao>();
		}
	}

	public void Save()
	{
		// Overwrites RegioesData.xml in the project's Resources/Data folder.
		XmlHelper.CreateXML(Application.dataPath + "/Resources/Data/", "RegioesData.xml", RegioesData.XmlSerialize());
	}

	public float CustoParaAbrir(int id)
	{
		// Opening cost is the equipment cost times the minimum staff, so salary 1000, yield 1.2
		// and 3 people give 3600.
		return RegioesData[id].CustoEquipamento * RegioesData[id].PessoalMin;
	}

	public void AtualizaRegioesAbertas(Image[] imagensRegioes)
	{
		// Atualiza regioes disponíveis e preços de acesso
		for (int i = 0; i < RegioesData.Count; i++)
		{
			// Regions that are neither bought nor open are reset to white. Bought or open ones
			// keep their colour here.
			if (!RegioesData[i].comprada && !RegioesData[i].liberadaParaCompra)
			{
				imagensRegioes[i].color = Color.white;
			}
		}

		// Atualiza regiões abertas e suas vizinhas 
		for (int i = 0; i < _ec.DataEmpresa.RegioesCompradas.Count; i++)
		{
			DataRegiao comp = _ec.DataEmpresa.RegioesCompradas[i];
			imagensRegioes[comp.id].color = GameController.CGreen; // verde (já comprada)

			// Every region that is not yet open and is listed as a neighbour of a bought region is
			// marked open and painted yellow. Once it is open, later calls skip it.
			for (int j = 0; j < RegioesData.Count; j++)
			{
				if (!RegioesData[j].liberadaParaCompra)
				{
					for (int k = 0; k < comp.RegioesAdjacentesId.Length; k++)
					{
						if (comp.RegioesAdjacentesId[k] == RegioesData[j].id)
						{
							RegioesData[j].liberadaParaCompra = true;
							imagensRegioes[j].color = GameController.CYellow; // amarelo (para comprar)
						}
					}
				}
			}
		}
	}

	public void AddRegiao(int idRegiao, int limiteMes)
	{
		// The first region bought zeroes the stock capacity before adding its own, gets the extra
		// compensated demand and has no neighbours. Later regions get only the base demand.
		if (_ec.DataEmpresa.RegioesCompradas.Count > 0)
		{
			RegioesData[idRegiao].DemandaInicial = EmpresaController.ConstantesGame.DemandaInicial;
		}
		else
		{
			_ec.DataEmpresa.EstoqueMaximo = 0;
			RegioesData[idRegiao].DemandaInicial = EmpresaController.ConstantesGame.DemandaInicial + EmpresaController.ConstantesGame.DemandaCompensada;
			RegioesData[idRegiao].RegiaoAdjacente = new DataRegiao[0];
		}

		RegioesData[idRegiao].comprada = true;
		RegioesData[idRegiao].Rendimento = RegioesData[idRegiao].Rendimento;
		// Equipment is counted in PessoalMin units at the region's cost per unit.
		RegioesData[idRegiao].invEquipamento = new Investimento("Equipamento", RegioesData[idRegiao].PessoalMin, RegioesData[idRegiao].CustoEquipamento);
		RegioesData[idRegiao].funcionarios = new List<Funcionario>();
		// Only regions after the first hire their minimum staff here, with the given month limit.
		// The first region starts with an empty staff list.
		if (_ec.DataEmpresa.RegioesCompradas.Count > 0)
		{
			for (int i = 0; i < RegioesData[idRegiao].PessoalMin; i++)
			{
				RegioesData[idRegiao].ContrataFuncionario(false, limiteMes);
			}
		}

		// Capacity accumulates over purchases, so EstoqueMaximo is the sum of the bought regions'
		// storage.
		_ec.DataEmpresa.EstoqueMaximo += RegioesData[idRegiao].EstoqueArmazenavel;

		_ec.DataEmpresa.RegioesCompradas.Add(RegioesData[idRegiao]);
	}
}
