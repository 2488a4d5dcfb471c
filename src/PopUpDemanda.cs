/*
 * Fills and positions one shared pop-up with a region's company demand and served demand, shown
 * both as percentages and as clock graphs. Region triggers call ChangeView on hover and
 * DisableView on exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpDemanda : MonoBehaviour
{
    [HideInInspector]
    public CanvasGroup Grupo;

    public GameObject grupoGraficos;

    private Transform _defaultParent;
    public Text txtDemandaEmpresa;
    public Text txtDemandaAtendida;

    public HudClockGraph graphDemandaEmpresa;
    public HudClockGraph graphDemandaAtendida;

    private RegioesController _rc;

    private Vector2 _size;

    private void Awake()
    {
        Grupo = GetComponent<CanvasGroup>();
        _defaultParent = this.transform.parent;
        _size = Grupo.GetComponent<RectTransform>().sizeDelta;
        _rc = GameController.GetInstance().GetRegioesController();
    }

    public void DisableView()
    {
        Grupo.gameObject.SetActive(false);
    }

    public void ChangeView(Transform parent, Vector3 size, int regiaoId)
    {
        Grupo.gameObject.SetActive(true);

        // A region past the end of the list, or one with no data, returns after the group is
        // already active.
        if (regiaoId > _rc.RegioesData.Count - 1) { return; }
        if (_rc.RegioesData[regiaoId] == null) { return; }

        DataRegiao reg = _rc.RegioesData[regiaoId];

        // Parenting to the hovered element makes localPosition relative to it, and SetParent keeps
        // the world position by default, so reparenting back keeps the placement. With scale 1, a
        // 200 by 100 pop-up and a 50 by 30 trigger, the offset is (125, -65).
        Grupo.transform.SetParent(parent);
        var scale = Grupo.transform.localScale;

        Grupo.transform.localPosition = new Vector3((scale.x * _size.x / 2) + (size.x / 2), (scale.y * (-_size.y / 2)) - (size.y / 2), 0);
        Grupo.transform.SetParent(_defaultParent);

        if (reg.comprada)
        {
            // Fractions become truncated percentages, so 0.456 shows "45%".
            txtDemandaEmpresa.text = (int)(reg.DemandaDaEmpresa * 100) + "%";
            txtDemandaAtendida.text = (int)(reg.DemandaAtendida * 100) + "%";

            graphDemandaEmpresa.LerpGraph(reg.DemandaDaEmpresa, 0f);
            graphDemandaAtendida.LerpGraph(reg.DemandaAtendida, 0.5f);
        }
        else
        {
            txtDemandaEmpresa.text = "0%";
            txtDemandaAtendida.text = "0%";

            graphDemandaEmpresa.SetAngle(0);
            graphDemandaAtendida.SetAngle(0);
        }
    }
}
