/*
 * Shows demand bars for one bought region at a time, with buttons that step through the company's
 * bought regions. Init wires the buttons and must run before AtualizaDadosRegiao.
 * AtualizaDadosRegiao sizes the bars from the current region's data and from the first running
 * campaign aimed at that region.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class IndicadorDemanda : MonoBehaviour {
    public HolderDemanda holder;

    EmpresaController _ec;
    MarketingController _mc;
    int _regiaoAtualId;

    public void Init()
    {
        _ec = GameController.GetInstance().GetEmpresaController();
        _mc = GameController.GetInstance().GetMarketingController();
        _regiaoAtualId = 0;
        // Requires at least one bought region, since index 0 is read directly.
        holder.txtRegiao.text = _ec.DataEmpresa.RegioesCompradas[_regiaoAtualId].name;
        // Replacing the click events instead of adding to them keeps repeated Init calls from
        // stacking listeners.
        holder.btDireita.onClick = new Button.ButtonClickedEvent();
        holder.btDireita.onClick.AddListener(() => { MudaRegiao(true); });
        holder.btEsquerda.onClick = new Button.ButtonClickedEvent();
        holder.btEsquerda.onClick.AddListener(() => { MudaRegiao(false); });
    }

    public void AtualizaDadosRegiao()
    {
        DataRegiao regiao = _ec.DataEmpresa.RegioesCompradas[_regiaoAtualId];
        float maxValue = holder.rtReference.sizeDelta.x;

        // Bar widths are fractions of the reference width: demand 0.4 on a 200-unit reference
        // gives 80.
        holder.rtDemanda.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, maxValue * regiao.DemandaDaEmpresa);
        holder.rtDemandaAtendida.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, maxValue * regiao.DemandaAtendida);
        holder.rtMarketing.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 0);
        for (int i = 0; i < _mc.CampanhasEmAndamento.Count; i++)
        {
            CampanhaDeMarketing c = _mc.CampanhasEmAndamento[i];
            // Only a campaign's first region is compared, and the first match found sets the
            // marketing bar.
            if (c.RegioesAfetadaId[0] == _regiaoAtualId)
            {
                // Daily demand times duration is the campaign's whole expected return, drawn on
                // top of the region's current demand.
                holder.rtMarketing.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, maxValue * (c.DemandaObtidaDiariamente * c.DuracaoDias + regiao.DemandaDaEmpresa));
                break;
            }
        }
    }

    public void MudaRegiao(bool avanca)
    {
        if (avanca)
        {
            _regiaoAtualId++;
            if (_regiaoAtualId > _ec.DataEmpresa.RegioesCompradas.Count-1)//max regiooes
            {
                _regiaoAtualId = 0;
            }
        }
        else
        {
            _regiaoAtualId--;
            // Stepping past either end wraps around to the other end of the bought regions.
            if (_regiaoAtualId < 0)
            {
                _regiaoAtualId = _ec.DataEmpresa.RegioesCompradas.Count-1;
            }
        }
        holder.txtRegiao.text = _ec.DataEmpresa.RegioesCompradas[_regiaoAtualId].name;
        AtualizaDadosRegiao();
    }
}
