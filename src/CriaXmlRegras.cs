/*
 * On Awake, turns the inspector-set RegrasGame values into XML through the XmlSerialize extension
 * and passes the result to NorvaTia.XmlHelper.CreateXML, with the Resources/Data folder under
 * Application.dataPath and the file name RegrasGame.xml.
 */
using UnityEngine;
using NorvaTia;

public class CriaXmlRegras : MonoBehaviour {

	public RegrasGame constantes;
	
	void Awake () {
		NorvaTia.XmlHelper.CreateXML(Application.dataPath+"/Resources/Data/", "RegrasGame.xml", constantes.XmlSerialize<RegrasGame>());
	}
}
/// <summary>
/// Serializable, so Unity shows and stores these fields in the inspector; the initializers are the
/// defaults a new component starts with.
/// </summary>
[System.Serializable]
public class RegrasGame {
	
	/// <summary>
	/// Unlike the other discounts, it has no initializer and starts at 0.
	/// </summary>
	public float DescontoCompraEstoque120;
	public int DiasParaRecebimentoAplicacao = 4;
	public int AumentoAluguelPorExpansao = 100;
	public int EstoqueNivelMaximo = 7;
	public int EstoqueGanhoExpansao = 20000;
	public int EstoqueCustoExpansao = 1000;
	public int EstoqueMaximoInicial = 40000;
	public float FuncionarioAumentoPadrao = 0.1f;
	public float DescontoCompraEstoqueVista = 0.08f;
	public float DescontoCompraEstoque30 = 0.06f;
	public float DescontoCompraEstoque60 = 0.04f;
	public float DescontoCompraEstoque90 = 0.02f;
	public float DemandaInicial = 0.2f;
	public float DemandaCompensada = 0.02f;
	public float DemandaAdjacente = 0.1f;
	public float DemandaVendas = 0.2f;
	public float DemandaMarketing = 0.5f;
	public float SomatorioVendaParaDemanda = 100000f;
	public int TempoDeEntregaDeEstoque = 7;

	/// <summary>
	/// Full and short Portuguese month names, twelve of each, in the same order.
	/// </summary>
	public string[] Meses = new string[] {"Janeiro", "Fevereiro", "Março", "Abril", "Maio", "Junho", "Julho", "Agosto", "Setembro", "Outubro", "Novembro", "Dezembro"};
	public string[] MesesSub = new string[] {"Jan", "Fev", "Mar", "Abr", "Mai", "Jun", "Jul", "Ago", "Set", "Out", "Nov", "Dez"};
}
