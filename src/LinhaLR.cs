/*
 * Wraps a two-point LineRenderer that is serialized by point ids. CalculaLinha creates the
 * GameObject and renderer, and it must run before SetActive, SetMaterial or AtualizaLinha, which
 * all use the renderer it stores. Endpoints come from the Ponto transforms when those are set, and
 * otherwise from the stored vectors.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;


[Serializable]
public class LinhaLR
{
    #region Propriedades

    [XmlIgnoreAttribute]
    public Transform Ponto1;
    [XmlIgnoreAttribute]
    Vector3 _ponto1P;
    public int Ponto1Id;
    [XmlIgnoreAttribute]
    public Transform Ponto2;
    [XmlIgnoreAttribute]
    Vector3 _ponto2P;
    public int Ponto2Id;
    [XmlIgnoreAttribute]
    private LineRenderer _renderer;

    #endregion Propriedades

    public LinhaLR() { }

    /// <summary>
    /// Stores the endpoints that CalculaLinha uses when no Ponto transforms are assigned.
    /// </summary>
    public LinhaLR(Vector3 ponto1, Vector3 ponto2)
    {
        _ponto1P = ponto1;
        _ponto2P = ponto2;
    }

    public void SetActive(bool state)
    {
        _renderer.enabled = state;
    }

    public void SetMaterial(Material m)
    {
        _renderer.material = m;
    }

    public void AtualizaLinha(Vector3 ponto1, Vector3 ponto2)
    {
        _ponto1P = ponto1;
        _ponto2P = ponto2;
        _renderer.SetPosition(0, _ponto1P);
        _renderer.SetPosition(1, _ponto2P);
    }

    #region Métodos

    /// <summary>
    /// With useWorldSpace false, positions are read relative to the line's own transform, which
    /// sits at the parent's origin with no rotation.
    /// </summary>
    public GameObject CalculaLinha(int id, Transform parent, Material material, bool useWorldSpace, float size = 2)
    {
        GameObject objetoLinha = new GameObject("Linha_" + id);
        LineRenderer lineRenderer = objetoLinha.AddComponent<LineRenderer>();
        objetoLinha.layer = LayerMask.NameToLayer("OverUI");


        objetoLinha.transform.parent = parent;
        objetoLinha.transform.localPosition = Vector3.zero;
        objetoLinha.transform.localRotation = Quaternion.identity;

        if (Ponto1 == null)
            lineRenderer.SetPosition(0, _ponto1P);
        else
        {
            lineRenderer.SetPosition(0, Ponto1.position);
        }

        if (Ponto2 == null)
            lineRenderer.SetPosition(1, _ponto2P);
        else
        {
            lineRenderer.SetPosition(1, Ponto2.position);
        }

        lineRenderer.material = material;
        lineRenderer.useWorldSpace = useWorldSpace;
        // Sets the same width at both ends of the line.
        lineRenderer.SetWidth(size, size);

        _renderer = lineRenderer;

        return objetoLinha;
    }
    #endregion Métodos
}
