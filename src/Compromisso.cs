/*
 * Holds a scheduled money commitment: a total value, the month it was made, a due day and a split
 * into instalments. Its label is chosen from its type, with a trailing sign marking money going
 * out or coming in.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;


[Serializable]
public class Compromisso
{
	public string nome;
	public float valorTotal;
	public float valorMovimentado;
	public int mesBase;
	public int dataVencimento;
	public CompromissoTipo tipo;
	public SParciais parcelas;

	public Compromisso(CompromissoTipo tipo, float valor, int mesAtual, int vencimento, SParciais parcelas)
	{
		this.tipo = tipo;
		valorTotal = valor;
		mesBase = mesAtual;
		dataVencimento = vencimento;
		this.parcelas = parcelas;

		// Only these three types get a label, so any other value leaves nome null.
		switch (tipo)
		{
			case CompromissoTipo.PagamentoDeEstoque:
				nome = "Pagamento de estoque: -";
				break;
			case CompromissoTipo.PagamentoDeMkt:
				nome = "Pagamento de campanha de marketing: -";
				break;
			case CompromissoTipo.SaqueDeAplicacao:
				nome = "Saque da aplicação: +";
				break;
		}
	}

	[Serializable]
	public struct SParciais
	{
		public float fVista;
		public float f30Dias;
		public float f60Dias;
		public float f90Dias;
		public float f120Dias;
	}
}
