/*
 * Draws a UI line between two transforms by stretching a copy of a prefab image from Ponto1 toward
 * Ponto2. Clear destroys the drawn line. The ids are what gets serialized in place of the
 * transforms.
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LinhaRT
{
    public int Ponto1Id;
    public int Ponto2Id;
    [XmlIgnoreAttribute]
    public Transform Ponto1;
    [XmlIgnoreAttribute]
    public Transform Ponto2;
    
    [XmlIgnoreAttribute]
    public Image LinhaRenderer { get; private set; }

    public void SetColor(Color c)
    {
        LinhaRenderer.color = c;
    }

    public void Clear()
    {
        if (LinhaRenderer)
        {
            // Destroy works only in play mode, so the editor path uses DestroyImmediate.
            if (Application.isPlaying)
                Object.Destroy(LinhaRenderer.gameObject);
            else
                Object.DestroyImmediate(LinhaRenderer.gameObject);
        }
    }
    public void CalculaLinha(int id, RectTransform prefab, RectTransform parent)
    {
        RectTransform clone = Object.Instantiate<RectTransform>(prefab);
        clone.name = "Linha_" + Ponto1Id + Ponto2Id;

        clone.transform.SetParent(parent);

        clone.position = Ponto1.position;
        // Turns the clone's right axis toward Ponto2 and sets its width to the distance between
        // the points, so both endpoints must be assigned.
        clone.localRotation = Quaternion.FromToRotation(Vector3.right, Ponto2.position - Ponto1.position);
        clone.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Vector2.Distance(Ponto1.position, Ponto2.position));
        LinhaRenderer = clone.GetComponentInChildren<Image>();
        SetColor(new Color(1, 1, 1, 0.5f));
    }
}
