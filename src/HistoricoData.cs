using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Accumulates game-wide totals of gains and of stock bought and sold, plus a list of monthly
/// records.
/// </summary>
[Serializable]
public class HistoricoData
{
	public float GanhosAcumulado;
	public float EstoqueAdquiridoTotal;
	public float EstoqueVendidoTotal;
	public float EstoqueVendidoMedio;
    public List<RegistroMensal> RegistroMensal;

    /// <summary>
    /// RegistroMensal stays null until it is assigned.
    /// </summary>
    public HistoricoData()
	{
	}
}
