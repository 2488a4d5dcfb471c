/*
 * Holds Inspector references to four texts, two images and a button; it contains no logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class HolderExpansaoEstoque : MonoBehaviour {
    // referência dos campos texto. 
    public Text txtCusto;
    public Text txtLimiteGanho;
    public Text txtNivel;
    public Text txtBotao;
    public Image imgFundo;
    public Image imgBt;
    public Button btExpandir;
}
