/*
 * Plots daily sales and expenses as two line series over a fixed number of days, with a labelled
 * divider marker for the latest value of each. Init must run first: it caches the background's
 * position and scale and creates both sets of line segments. ResetaGraficos then starts a run.
 * Each InsereResultadoDiario call stores one day, rescales every point when a new maximum appears,
 * and redraws the segments. Vertical positions are fractions of the background height, measured
 * from Zero.
 */
using UnityEngine;
using UnityEngine.UI;


public class GraficoMonetario : MonoBehaviour
{
    #region Properties
    public Transform GraficoFundo;
    public Material MaterialLinhasMeta;
    public Material MaterialLinhasResultado;
    public RectTransform rtDivider1, rtDivider2;
    public GameObject parentMeta, parentResultado;

    private Text txtVendas, txtDespesas;

    Vector3 _graphScale;
    Vector3 _graphPos;
    Vector3[] _pontosDespesa;
    Vector3[] _pontosVendas;
    LinhaLR[] _linhasDespesas;
    LinhaLR[] _linhasVendas;
    int _dia;
    int _limite;
    float[] _despesas;
    float[] _vendas;
    float _maiorResultado;
    float _base;
    Vector2 _sizeDividerParent;
    Vector3 _divPosDefault;

    /// <summary>
    /// Baseline y: the bottom edge of the background raised by two line widths.
    /// </summary>
    float Zero
    {
        get
        {
            return LineSize * 2 + _graphPos.y -  Size / 2;
        }
    }

    float Size
    {
        get
        {
            return _graphScale.y;
        }
    }
    float LineSize = 2;
    #endregion

    #region Main Methods

    public void Init(int limite)
    {
        _graphPos = transform.position;
        _graphScale = GraficoFundo.transform.localScale;
        _limite = limite;
        // Both series start flat at Zero, with their segments visible until ResetaGraficos hides
        // them.
        parentMeta = InitPontosLinhas("LinhasMeta", MaterialLinhasMeta, ref _pontosDespesa, ref _linhasDespesas);
        parentResultado = InitPontosLinhas("LinhasResultado", MaterialLinhasResultado, ref _pontosVendas, ref _linhasVendas);

        _sizeDividerParent = (rtDivider1.transform.parent).GetComponent<RectTransform>().sizeDelta;
        // The default divider spot is left by half the divider's width, at the bottom of its
        // parent.
        _divPosDefault = new Vector3(-rtDivider1.sizeDelta.x/2, -_sizeDividerParent.y / 2, 0);
        rtDivider1.transform.localPosition = _divPosDefault;
        rtDivider2.transform.localPosition = _divPosDefault;

        txtVendas = rtDivider1.GetComponentInChildren<Text>();
        txtDespesas = rtDivider2.GetComponentInChildren<Text>();

        txtVendas.color = MaterialLinhasResultado.color;
        txtDespesas.color = MaterialLinhasMeta.color;

        GraficoFundo.gameObject.SetActive(false);
    }
 
    public void ResetaGraficos(int limite, float despesaInicial)
    {
        _dia = 0;
        _base = 1;
        _limite = limite;
        // There is one slot per day plus the starting point, so after a reset
        // InsereResultadoDiario can run at most limite times.
        _vendas = new float[_limite+1];
        _despesas = new float[_limite+1];


        _pontosVendas = new Vector3[_limite+1];
        _pontosDespesa = new Vector3[_limite+1];

        // Points run from the left edge to the right edge, as in InitPontosLinhas.
        float minX = _graphPos.x - _graphScale.x / 2;

        for (int i = 0; i < _limite+1; i++)
        {
            float t = (float)i / (float)(_limite);
            _pontosVendas[i].x = minX + _graphScale.x * t;
            _pontosDespesa[i].x = minX + _graphScale.x * t;
        }

        // Hides every segment; each one is shown again only when the day it ends on is inserted.
        for (int i = 0; i < _linhasVendas.Length; i++)
        {
            _linhasVendas[i].SetActive(false);
            _linhasDespesas[i].SetActive(false);
        }
        _vendas[0] = 0;
        _despesas[0] = despesaInicial;

        _pontosVendas[0].y = Zero;
        // With _maiorResultado at twice the starting expense and _base at 1, the starting expense
        // sits at half height.
        _pontosDespesa[0].y = Zero + (Size * 0.5f);

        _maiorResultado = despesaInicial * 2;

        rtDivider1.transform.localPosition = _divPosDefault + (Vector3.up * (rtDivider1.pivot.y));
        rtDivider2.transform.localPosition = _divPosDefault + (Vector3.up * (rtDivider2.pivot.y));
        txtVendas.text = "Vendas: ";
        txtDespesas.text = "Despesas: ";
    }

    public void InsereResultadoDiario(float vendas, float despesas)
    {
        int diaChecar = _dia+1;

        bool mudouMaior = false;

        if (_maiorResultado < vendas || _maiorResultado < despesas)
        {
            mudouMaior = true;
            _maiorResultado = vendas > despesas ? vendas : despesas;
            // Rescale factor: with a starting expense of 100 and a new maximum of 400, _base is
            // 0.5, so the maximum plots at 0.5 of the height and the starting expense at 0.125.
            _base = _despesas[0] * 2 / _maiorResultado;
        }

        _vendas[diaChecar] = vendas;
        _despesas[diaChecar] = despesas;

        _linhasVendas[_dia].SetActive(true);
        _linhasDespesas[_dia].SetActive(true);

        if (mudouMaior)
        {
            // A new maximum changes every point's height, so all stored days are recomputed and
            // every segment up to the new day is redrawn. Otherwise only the new point and its
            // segment change.
            for (int i = 0; i <= diaChecar; i++)
            {
                _pontosVendas[i].y = Zero + Size * (_base * (_vendas[i] / _maiorResultado));
                _pontosDespesa[i].y = Zero + Size * (_base * (_despesas[i] / _maiorResultado));
            }
            for (int j = 0; j < diaChecar; j++)
            {
                _linhasVendas[j].AtualizaLinha(_pontosVendas[j], _pontosVendas[j+1]);
                _linhasDespesas[j].AtualizaLinha(_pontosDespesa[j], _pontosDespesa[j + 1]);
            }
        }
        else
        {
            _pontosVendas[diaChecar].y = Zero + Size * (_base * (_vendas[diaChecar] / _maiorResultado));
            _pontosDespesa[diaChecar].y = Zero + Size * (_base * (_despesas[diaChecar] / _maiorResultado));

            _linhasVendas[_dia].AtualizaLinha(_pontosVendas[_dia], _pontosVendas[_dia + 1]);
            _linhasDespesas[_dia].AtualizaLinha(_pontosDespesa[_dia], _pontosDespesa[_dia + 1]);
        }

        txtVendas.text = "Vendas: " + vendas.ToString("C", GameController.NFI);
        txtDespesas.text = "Despesas: " + despesas.ToString("C", GameController.NFI);

        // Dividers sit at the new day's values, the ones their labels show.
        rtDivider1.transform.localPosition = _divPosDefault + (Vector3.up * (_sizeDividerParent.y * _base *(_vendas[diaChecar] / _maiorResultado)));
        rtDivider2.transform.localPosition = _divPosDefault + (Vector3.up * (_sizeDividerParent.y * _base *(_despesas[diaChecar] / _maiorResultado)));

        // Advancing last keeps _dia as the index of the latest stored point.
        _dia = diaChecar;
    }

    /// <summary>
    /// Creates a named group under the background and fills pontos and linhas through ref, so Init
    /// can build both series with one method.
    /// </summary>
    GameObject InitPontosLinhas(string parentName, Material mat, ref Vector3[] pontos, ref LinhaLR[] linhas)
    {
        GameObject grupoLinhas = new GameObject(parentName);
        grupoLinhas.layer = LayerMask.NameToLayer("OverUI");

        grupoLinhas.transform.parent = GraficoFundo.transform;
        grupoLinhas.transform.localPosition = Vector3.zero;

        
        pontos = new Vector3[_limite + 1];
        float minX = _graphPos.x - _graphScale.x / 2;

        for (int i = 0; i < _limite+1; i++)
        {
            float t = (float)i / (float)(_limite);
            pontos[i].x = minX + _graphScale.x * t;
            // Points are spaced evenly across the background width; with limite 10, each step is a
            // tenth of it.
            pontos[i].y = Zero;
        }

        linhas = new LinhaLR[_limite];
        for (int i = 0; i < _limite; i++)
        {
            linhas[i] = new LinhaLR();
            linhas[i].CalculaLinha(i, grupoLinhas.transform, mat, false, LineSize);
            linhas[i].AtualizaLinha(pontos[i], pontos[i+1]);
        }

        return grupoLinhas;
    }
    #endregion
}
