/*
 * Represents a purchasable item as a quantity and a unit cost, and lets the player edit both
 * through immediate-mode GUI. Draw lays out two rows inside Rectangle. DrawIndividual shows the
 * total with buttons that step the quantity. DrawTotal exposes the unit cost and the quantity as
 * text fields that write back only when the entry parses.
 */
using UnityEngine;
using System;
using System.Globalization;
using NorvaTia;
using System.Xml.Serialization;

[Serializable]
public class Investimento
{
    public string Label;
    public int Quantidade;
    public float CustoIndividual;  

    public Investimento() { }
    public Investimento(string label, int qnt, float custo)
    {
        Label = label;
        Quantidade = qnt;
        CustoIndividual = custo;
    }

    public Investimento(string label, int qnt, float custo, Rect rect)
    {
        Label = label;
        Quantidade = qnt;
        CustoIndividual = custo;
        Rectangle = rect;
    }

    /// <summary>
    /// Rectangle is set through the four-argument constructor or its setter, and Draw needs it to
    /// place the area.
    /// </summary>
    public Rect Rectangle
    {
        get;
        set;
    }

    public float CustoTotal
    {
        get
        {
            return (CustoIndividual * Quantidade);
        }
    }

    public Investimento Clone()
    {
        // Serializes this instance to XML with V_Extension and deserializes the text into the
        // returned object.
        return V_Extension.XmlDeserialize<Investimento>(V_Extension.XmlSerialize<Investimento>(this));
    }

    public void Draw(GUIStyle labelStyle = null, GUIStyle boxStyle = null, GUIStyle buttonlStyle = null)
    {
        // Missing styles fall back to GUIStyle.none rather than to the skin's defaults.
        if (labelStyle == null)
            labelStyle = GUIStyle.none;
        if (boxStyle == null)
            boxStyle = GUIStyle.none;
        if (buttonlStyle == null)
            buttonlStyle = GUIStyle.none;

        GUILayout.BeginArea(Rectangle);
        DrawIndividual(labelStyle, boxStyle, buttonlStyle);
        DrawTotal(labelStyle, boxStyle);
        GUILayout.EndArea();
    }

    void DrawIndividual(GUIStyle labelStyle, GUIStyle boxStyle, GUIStyle buttonlStyle)
    {
        GUILayout.BeginHorizontal();
        GUILayout.Label(Label + ":", labelStyle, GUILayout.Width(Rectangle.width * 0.3f));
        // The total is drawn in a text field, but its return value is discarded, so typing there
        // changes nothing.
        GUILayout.TextField(CustoTotal.ToString("C", GameController.NFI), boxStyle, GUILayout.Width(Rectangle.width * 0.4f));
        Color last = GUI.backgroundColor;
        GUI.backgroundColor = Color.white;
        if (GUILayout.Button("-", buttonlStyle, GUILayout.Width(Rectangle.width * 0.1f)))
        {
            Quantidade--;
            // The minus button stops at zero; the plus button has no upper bound.
            Quantidade = Mathf.Max(0, Quantidade);
        }
        if (GUILayout.Button("+", buttonlStyle, GUILayout.Width(Rectangle.width * 0.1f)))
            Quantidade++;

        GUI.backgroundColor = last;
        GUI.enabled = true;
        GUILayout.EndHorizontal();
    }

    void DrawTotal(GUIStyle labelStyle, GUIStyle boxStyle)
    {        
        GUILayout.BeginHorizontal();
        GUILayout.Label("Custo Unidade: ", labelStyle, GUILayout.Width(Rectangle.width * 0.3f));
        float c = CustoIndividual;
        // Edited text is formatted as currency with NFI and read back with the same NFI, e.g.
        // "$1,234.50" to 1234.5.
        string strCusto = GUILayout.TextField(c.ToString("C", GameController.NFI), boxStyle, GUILayout.Width(Rectangle.width * 0.4f));

        if (float.TryParse(strCusto, NumberStyles.Currency, GameController.NFI, out c))
        {
            if (c != CustoIndividual)
                CustoIndividual = c;
        }
        GUILayout.Label("Qnt.: ", labelStyle, GUILayout.Width(Rectangle.width * 0.1f));
        int i = Quantidade;
        string strQnt = GUILayout.TextField(Quantidade.ToString(), boxStyle, GUILayout.Width(Rectangle.width * 0.1f));

        // A failed parse leaves Quantidade as it was. Any integer that parses, negatives included,
        // is stored without the zero floor that the minus button applies.
        if (int.TryParse(strQnt, out i))
        {
            if (i != Quantidade)
                Quantidade = i;
        }
        GUILayout.EndHorizontal();
    }
}
