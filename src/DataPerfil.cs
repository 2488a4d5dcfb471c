using System;

/// <summary>
/// Starting settings of a chosen profile; rates prefixed pr are percentages or fractions depending
/// on the screen.
/// </summary>
[Serializable]
public class DataPerfil
{
	/// <summary>
	/// Usado para esconder exporção do campo no inspector
	/// </summary>
	[UnityEngine.HideInInspector]
	public bool foldout;
	public float CompraMinima;
	public float SaldoInicial;
	/// <summary>
	/// Overdraft limit, stored as a negative balance.
	/// </summary>
	public float ChequeEspecial;
	public float prJurosChequeEspecial;
	public float AplicacaoInicial;
	public float prRendAplicacao;
	public float LimEmprestimo;
	public float prJurosEmprestimo;
	public float prImposto;
	public float prCMV;
	public Compromisso.SParciais Recebimento;
}
