using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Painel de campanhas de marketing: textos e gráficos da campanha e da região escolhidas; o botão chama TelaMarketing.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class HolderMarketing : MonoBehaviour
{
    [HideInInspector]
    public CanvasGroup Grupo;
    public Text txtRegiaoEscolhida;
    public Text txtCampanhaNome;
    public Text txtCustoTotal;
    public Text txtEntrada;
    public Text txtParcelas;
    public Text txtDuracao;
    public Text txtRisco;
    public Text txtSlDuracao;
    public Text txtPrDemandaPrevista;
    public Text txtPrDemandaAtendida;
    public Text txtPrDemandaEmpresa;
    public Text txtBtContratar;
    public Button btContratar;
    public GameObject goDuracao;
    public GameObject goDiasRestantes;
    public Slider slDiasRestantes;
    public HudClockGraph graphEmpresa;
    public HudClockGraph graphPrevisto;
    public HudClockGraph graphAtendida;

    public void Init(TelaMarketing controller)
    {
        gameObject.SetActive(true);
        Grupo = GetComponent<CanvasGroup>();
        // Os gráficos começam vazios; TelaMarketing passa a animá-los depois do Init.
        graphEmpresa.SetAngle(0);
        graphPrevisto.SetAngle(0);
        graphAtendida.SetAngle(0);
        btContratar.onClick = new Button.ButtonClickedEvent();
        btContratar.onClick.AddListener(() => { controller.ContratarCampanha(); });
        gameObject.SetActive(false);
    }
}
