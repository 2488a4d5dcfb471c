/*
 * Connects the finance screen's buttons to TelaFinanceiro. Init stores the controller, activates
 * the object and initializes the investment and loan panels. It then adds listeners that send each
 * click through the Button methods, which forward it to the controller. Init must run before any
 * click, because the forwarders use the stored controller.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class HolderFinanceiro : MonoBehaviour {
    [HideInInspector]
    public CanvasGroup Grupo;
    public HolderFinanceiroTaxas taxasUI;
    public HolderFinanceiroAplicacao aplicacaoUI;
    public HolderFinanceiroEmprestimo emprestimoUI;
    public GameObject goMovimentoHistorico;
    public GameObject goGrupoAno;
    public Button btTaxas;
    public Button btAplicacao;
    public Button btEmprestimo;
    public Button btMovimentacao;
    public Button btHistorico;
    public Button btAnoMenos;
    public Button btAnoMais;
    public Text txtAno;
    private TelaFinanceiro _telaFinanceiro;

    public void Init(TelaFinanceiro telaFinanceiro) {
        _telaFinanceiro = telaFinanceiro;
        gameObject.SetActive(true);
        aplicacaoUI.Init();
        emprestimoUI.Init();
        Grupo = GetComponent<CanvasGroup>();
        // Listeners are added to the existing events rather than replacing them, so calling Init
        // again adds duplicate handlers and one click runs the action twice.
        btTaxas.onClick.AddListener(() => { ButtonMudaTela(0); });
        btAplicacao.onClick.AddListener(() => { ButtonMudaTela(1); });
        btEmprestimo.onClick.AddListener(() => { ButtonMudaTela(2); });
        btMovimentacao.onClick.AddListener(() => { ButtonMudaExibicao(false); });
        btHistorico.onClick.AddListener(() => { ButtonMudaExibicao(true); });
        btAnoMais.onClick.AddListener(() => { ButtonAnoMais(true); });
        btAnoMenos.onClick.AddListener(() => { ButtonAnoMais(false); });
        // The ids 0 to 3 are cast to TelaFinanceiro.AcaoFinanceiro, so what each one means depends
        // on that enum's numeric values.
        aplicacaoUI.btSacar.onClick.AddListener(() => { ButtonAcao(0); });
        aplicacaoUI.btDepositar.onClick.AddListener(() => { ButtonAcao(1); });
        emprestimoUI.btSacar.onClick.AddListener(() => { ButtonAcao(2); });
        emprestimoUI.btPagar.onClick.AddListener(() => { ButtonAcao(3); });
    }

    public void ButtonAcao(int acaoId) {
        _telaFinanceiro.ButtonAcao((TelaFinanceiro.AcaoFinanceiro)acaoId);
    }
    public void ButtonFechar() {
        _telaFinanceiro.ButtonFechar();
    }
    public void ButtonMudaTela(int id) {
        _telaFinanceiro.ButtonMudaTela(id);
    }
    public void ButtonMudaExibicao(bool mostraHistorico) {
        _telaFinanceiro.ButtonMudaExibicao(mostraHistorico);
    }
    public void ButtonAnoMais(bool anoMais) {
        _telaFinanceiro.ButtonMudaAno(anoMais);
    }
}
