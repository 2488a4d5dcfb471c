/*
 * Holds Inspector references to a region label, two arrow buttons and four RectTransforms; it has
 * no logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class HolderDemanda : MonoBehaviour {
    public Text txtRegiao;
    public Button btDireita;
    public Button btEsquerda;
    public RectTransform rtReference;
    public RectTransform rtDemanda;
    public RectTransform rtDemandaAtendida;
    public RectTransform rtMarketing;
}
