/// <summary>
/// Describes a training course with an id, a length in days, a yield gain and a cost, plus fields
/// that track its progress.
/// </summary>
public class DataTreino
{
	public int treinoId { get; private set; }
	public int duracaoDias { get; private set; }
	public float ganhoRendimento { get; private set; }
	public float custoTotal { get; private set; }

	public bool concluido;
	public int contagemDeDias;

	/// <summary>
	/// Redimento a mais que será adquirido com o treinamento
	/// </summary>
	public float ganhoParcial;
	
	public float rendimentoPosTreino;

	public DataTreino()
	{}

	public DataTreino(int id, int dias, float ganho, float custo)
	{
		treinoId = id;
		duracaoDias = dias;
		ganhoRendimento = ganho;
		custoTotal = custo;
	}

	/// <summary>
	/// Copies a template course and scales its cost by the salary, so a cost of 2 with salary 1000
	/// gives 2000. Progress fields start at their defaults.
	/// </summary>
	public DataTreino(DataTreino old, float salario)
	{
		treinoId = old.treinoId;
		duracaoDias = old.duracaoDias;
		ganhoRendimento = old.ganhoRendimento;
		custoTotal = old.custoTotal*salario;
	}
}
