/*
 * Holds the map's point transforms and line list. In the editor, while SimulaLigacoes is set, it
 * draws each line as a gizmo between its two points.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapaRT : MonoBehaviour {
    public RectTransform PontosHolder;
    public RectTransform[] Pontos;

    [HideInInspector]
    public bool SimulaLigacoes;
    [HideInInspector]
    public string[] PontosOpcoes;
    [HideInInspector]
    public List<LinhaRT> Linhas;

    public void OnDrawGizmos()
    {
        if (SimulaLigacoes)
        {
            for (int i = 0; i < Linhas.Count; i++)
            {
                Gizmos.DrawLine(Linhas[i].Ponto1.position, Linhas[i].Ponto2.position);
            }
        }
    }
}
