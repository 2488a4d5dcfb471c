/*
 * Wires the accounting screen. Init activates the object, initializes the four sub-screens with
 * the shared controller, binds the tab buttons to MudaTela and the arrow buttons to the
 * controller's year step, then deactivates itself. MudaTela hides the open sub-screen and
 * re-enables its button before showing the chosen one and disabling that button, so the disabled
 * button marks the open tab. AtualizaHistoricos passes a year, or no year, to all four
 * sub-screens.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class HolderContabilidade : MonoBehaviour {
    public enum EnumTelasContabilidade { FluxoDeCaixa = 0, Balancete = 1, HistoricoBalancete = 2, DRE = 3 }
    [HideInInspector]
    public CanvasGroup Grupo;
    public HolderContFluxo fluxoUI;
    public HolderContBalancete balanceteUI;
    public HolderContHistBalancete histBalanceteUI;
    public HolderContDRE dreUI;
    public Button btFluxo;
    public Button btBalancete;
    public Button btHistBalancete;
    public Button btDRE;
    public Button btEsquerda;
    public Button btDireita;
    public Text txtAno;
    private GameObject _telaAtual;
    private Button _btAtual;

    public void Init(TelaContabilidade controller) {
        gameObject.SetActive(true);
        Grupo = GetComponent<CanvasGroup>();
        // Init treats the cash-flow sub-screen as open, so the first MudaTela call hides it and
        // re-enables btFluxo.
        _telaAtual = fluxoUI.gameObject;
        _btAtual = btFluxo;
        fluxoUI.Init(controller);
        balanceteUI.Init(controller);
        histBalanceteUI.Init(controller);
        dreUI.Init(controller);
        // Assigning a new ButtonClickedEvent drops listeners set in the Inspector or by an earlier
        // Init, so calling Init again does not stack handlers.
        btFluxo.onClick = new Button.ButtonClickedEvent(); btFluxo.onClick.AddListener(() => { MudaTela(EnumTelasContabilidade.FluxoDeCaixa); });
        btBalancete.onClick = new Button.ButtonClickedEvent(); btBalancete.onClick.AddListener(() => { MudaTela(EnumTelasContabilidade.Balancete); });
        btHistBalancete.onClick = new Button.ButtonClickedEvent(); btHistBalancete.onClick.AddListener(() => { MudaTela(EnumTelasContabilidade.HistoricoBalancete); });
        btDRE.onClick = new Button.ButtonClickedEvent(); btDRE.onClick.AddListener(() => { MudaTela(EnumTelasContabilidade.DRE); });
        btEsquerda.onClick = new Button.ButtonClickedEvent(); btEsquerda.onClick.AddListener(() => { controller.SomaAno(false); });
        btDireita.onClick = new Button.ButtonClickedEvent(); btDireita.onClick.AddListener(() => { controller.SomaAno(true); });
        gameObject.SetActive(false);
    }

    private void MudaTela(EnumTelasContabilidade tela) {
        _telaAtual.SetActive(false);
        _btAtual.interactable = true;
        switch(tela) {
            case EnumTelasContabilidade.FluxoDeCaixa:
                _btAtual = btFluxo;
                _telaAtual = fluxoUI.gameObject;
                break;
            case EnumTelasContabilidade.Balancete:
                _btAtual = btBalancete;
                _telaAtual = balanceteUI.gameObject;
                break;
            case EnumTelasContabilidade.HistoricoBalancete:
                _btAtual = btHistBalancete;
                _telaAtual = histBalanceteUI.gameObject;
                break;
            case EnumTelasContabilidade.DRE:
                _btAtual = btDRE;
                _telaAtual = dreUI.gameObject;
                break;
            // An int outside 0 to 3 from the public overload returns here after the current screen
            // was already hidden and its button re-enabled, so no tab is left shown.
            default: return;
        }
        _telaAtual.SetActive(true);
        _btAtual.interactable = false;
    }
    /// <summary>
    /// Takes the enum's numeric value; for example, 3 opens DRE.
    /// </summary>
    public void MudaTela(int tela) {
        MudaTela((EnumTelasContabilidade)tela);
    }
    /// <summary>
    /// Any negative year takes the else branch, where the sub-screens are called without a year.
    /// For the balance sheet, Atualiza is called rather than AtualizaHistorico.
    /// </summary>
    public void AtualizaHistoricos(int ano = -1) {
        if(ano > -1) {
            fluxoUI.AtualizaHistorico(ano);
            histBalanceteUI.AtualizaHistorico(ano);
            dreUI.AtualizaHistorico(ano);
            balanceteUI.Atualiza(ano);
        }
        else {
            fluxoUI.AtualizaHistorico();
            histBalanceteUI.AtualizaHistorico();
            dreUI.AtualizaHistorico();
            balanceteUI.Atualiza();
        }
    }
}
