/*
 * Fills one employee row from a Funcionario. It sets a status text with a day count chosen by
 * status, the face sprite, id, salary and region name, the performance and training sliders, the
 * performance fill color and which action buttons are enabled. The region lookup uses the
 * RegioesController fetched in Awake, so EditaDados needs Awake to have run.
 */
using UnityEngine;
using UnityEngine.UI;

public class HolderFuncionarioUI : MonoBehaviour {
    public int id;
    public Image ImgRosto;
    public Text TxtId;
    public Text TxtStatus;
    public Text TxtSalario;
    public Text txtRegiao;
    public Button BtAumento;
    public Button BtTreinar;
    public Button BtDemitir;
    public Slider SlRendimento;
    public Slider SlTreinamento;
    private Image fill;
    private RegioesController _rc;
    private void Awake() {
        _rc = GameController.GetInstance().GetRegioesController();
    }
    public void EditaDados(Funcionario data, Sprite spriteRosto) {
        switch(data.Status) {
            case Funcionario.EnumStatus.EmContratacao:
                // DiasNaEmpresa is shown as an absolute value; for example, -3 prints "+3 dias".
                TxtStatus.text = "Em Contratação (+" + Mathf.Abs(data.DiasNaEmpresa) + " dias)";
                break;
            case Funcionario.EnumStatus.EmExperiencia:
                TxtStatus.text = "Em Experiência (+" + data.PeriodoDeExperienciaRestante + " dias)";
                break;
            case Funcionario.EnumStatus.Demitido:
                TxtStatus.text = "Em Demissão (+" + data.DiasParaDemissao + " dias)";
                break;
            default:
                // Any status not handled in this switch leaves the previous status text unchanged.
                if(data.Status == Funcionario.EnumStatus.Trabalhando) TxtStatus.text = "Trabalhando (" + data.DiasNaEmpresa + " dias)";
                else if(data.Status == Funcionario.EnumStatus.EmTreinamento) TxtStatus.text = "Em Treinamento (+" + data.DiasDeTreinamentoRestante + " dias)";
                break; 
        }
        ImgRosto.sprite = spriteRosto;
        TxtId.text = data.Id.ToString();
        TxtSalario.text = data.SalarioAtual.ToString("C", GameController.NFI);
        SlRendimento.value = data.Rendimento;
        // If txtRegiao is unassigned, the region is skipped. Otherwise RegiaoId indexes
        // RegioesData directly.
        if(txtRegiao != null) txtRegiao.text = _rc.RegioesData[data.RegiaoId].name;
        // The fill image is looked up on the first call.
        if(fill == null) {
            fill = SlRendimento.fillRect.GetComponent<Image>();
        }
        if(data.Status == Funcionario.EnumStatus.Trabalhando) {
            // A working employee with Rendimento at or below 0.5 keeps the previous fill color.
            // From 0.5 to 0.75 the color goes from red to green; for example, 0.625 gives a factor
            // of 0.5, which is halfway. From 0.75 it goes from green to blue and reaches blue at
            // 1.0.
            if(data.Rendimento > 0.5)
                if(data.Rendimento < 0.75f)
                    fill.color = Color.Lerp(GameController.CRed, GameController.CGreen, (data.Rendimento - 0.5f) / 0.25f);
                else
                    fill.color = Color.Lerp(GameController.CGreen, GameController.CBlue, (data.Rendimento - 0.75f) / 0.25f);
        }
        else fill.color = Color.gray;
        if(data.TreinoAtual != null) {
            if(data.TreinoAtual.concluido) SlTreinamento.value = data.TreinoAtual.ganhoRendimento + data.Rendimento - data.TreinoAtual.ganhoParcial;
            else SlTreinamento.value = data.TreinoAtual.ganhoRendimento + data.TreinoAtual.rendimentoPosTreino + data.Rendimento;
        }
        else {
            // With no current training, the training slider drops to zero.
            SlTreinamento.value = 0f;
        }
        // Only BtAumento is null-checked, so BtTreinar and BtDemitir are expected to be assigned
        // whenever it is.
        if(BtAumento != null) {
            if(data.Status == Funcionario.EnumStatus.Trabalhando) {
                BtAumento.interactable = true;
                BtTreinar.interactable = data.TreinoAtual == null;
                BtDemitir.interactable = true;
            }
            else {
                BtAumento.interactable = false;
                BtTreinar.interactable = false;
                // Among employees who are not working, only those still on trial can be dismissed.
                BtDemitir.interactable = data.Status == Funcionario.EnumStatus.EmExperiencia;
            }
        }
    }
}
