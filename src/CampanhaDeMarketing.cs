/*
 * Describes a marketing campaign. It serves both as a template loaded from XML and as a running
 * campaign that IniciaCampanha builds from a template for a set of regions, scaling the costs and
 * randomizing the return.
 */
using NorvaTia;
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
public class CampanhaDeMarketing
{
    public int id;
    public string Nome;
    [XmlIgnoreAttribute]
    public bool fold;
    public float RetornoPrevisto;
    [XmlIgnoreAttribute]
    public float RetornoCorte;
    public float CustoTotal;
    public float Entrada;

    public int Parcelas;
    public int DuracaoDias;
    public float Risco;

    [XmlIgnoreAttribute]
    public int[] RegioesAfetadaId;

    [XmlIgnoreAttribute]
    public float CustoParcelas
    {
        get
        {
            // Spreads what remains after the down payment over the installments: total 1000, entry
            // 200 and 4 installments give 200 each.
            return (CustoTotal - Entrada) / Parcelas;
        }
    }

    [XmlIgnoreAttribute]
    public float DemandaObtidaDiariamente
    {
        get;
        private set;
    }

    public static CampanhaDeMarketing IniciaCampanha(CampanhaDeMarketing data, int[] regioes)
    {
        int qnt = regioes.Length;
        CampanhaDeMarketing campanha = new CampanhaDeMarketing();
        campanha.id = data.id;
        campanha.Nome = data.Nome;
        // Entry and total cost grow with the number of regions, while installments and duration
        // stay as in the template.
        campanha.Entrada = data.Entrada * qnt;
        campanha.Parcelas = data.Parcelas;
        campanha.CustoTotal = data.CustoTotal * qnt;
        campanha.DuracaoDias = data.DuracaoDias;
        campanha.RegioesAfetadaId = regioes;
        // The return varies by up to Risco either way: 1000 with Risco 0.2 lands between 800 and
        // 1200, which over 10 days gives 80 to 120 per day.
        campanha.RetornoPrevisto = data.RetornoPrevisto * (1 + UnityEngine.Random.Range(-data.Risco, data.Risco));
        campanha.DemandaObtidaDiariamente = campanha.RetornoPrevisto / campanha.DuracaoDias;
        return campanha;
    }
}
