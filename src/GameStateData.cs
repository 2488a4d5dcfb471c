/// <summary>
/// Groups one saved game: the player's code, in-game date, counters, logs, chosen profile, company
/// data and history, with a format version that starts at 1.
/// </summary>
public class GameStateData
{
	public string codigoDeMatricula;
	public int dia;
	public int mes;
	public int ano;
	public int contagemFuncionarios;
	public float somatorioVendas;

	public string log;
	public string logComData;

	// Armazena os dados escolhidos no perfil
	public DataPerfil Perfil;
	public DataEmpresa DataEmpresa;
	public HistoricoData Historico;
	public int versao = 1;
}
