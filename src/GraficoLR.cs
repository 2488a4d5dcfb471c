/*
 * Draws an AnimationCurve as a polyline of line segments across a canvas quad and tracks the mouse
 * over that quad. Awake caches the canvas half-size, which both the tracking line and SetLine's
 * bounds use. SetLine rebuilds the segments under a fresh holder. Each frame, Update moves a
 * reading line under the cursor and publishes its horizontal position as LeituraAtual.
 */
using UnityEngine;

public class GraficoLR : MonoBehaviour {
    #region Properties
    public Transform canvas;
    public Transform linhaAcompanhamento;
    public Transform linhaLeitura;
    public Material lineMat;

    private GameObject _lineHolder;
    private Vector3 _limP, _limN;
    private Vector3 _canSize;
    private Renderer _leituraRenderer;
    /// <summary>
    /// Segment count for SetLine. It is a float so that i/_passos divides as a float, giving 16
    /// samples from 0 to 1.
    /// </summary>
    private float _passos = 15;
    #endregion

    public bool activeSelf { get; private set; }
    public float LeituraAtual;

    #region Main Methods
    void Awake () {
        _leituraRenderer = linhaLeitura.GetComponent<Renderer>();
        _canSize = canvas.transform.localScale / 2;
        MoveLinhaAcompanhamento(0);
    }


    public void SetActive(bool state)
    {
        activeSelf = state;
        gameObject.SetActive(state);
    }

    public void MoveLinhaAcompanhamento(float value)
    {
        // value is a 0..1 fraction of the canvas width, and Lerp clamps it, so 0.5 puts the line
        // at the center.
        linhaAcompanhamento.localPosition = new Vector3(Mathf.Lerp(-_canSize.x, _canSize.x, value), 0 , -.01f);
    }

    public void SetLine(AnimationCurve curve, float lineSize)
    {
        // Destroying the previous holder removes the old segments before the new curve is drawn.
        if (_lineHolder)
            Destroy(_lineHolder);

        _lineHolder = new GameObject("lineHolder");
        _lineHolder.transform.parent = transform;
        _lineHolder.transform.localPosition = Vector3.zero;

        Vector3 canPos = canvas.transform.position;

        _limP = new Vector3(canPos.x + _canSize.x, canPos.y + _canSize.y, canPos.z - 1);
        _limN = new Vector3(canPos.x - _canSize.x, canPos.y - _canSize.y, canPos.z - 1);

        Vector3 oldPoint = GetNewPoint(0, curve);
        for (int i = 1; i <= _passos; i++)
        {
            Vector3 newPoint = GetNewPoint(i/_passos, curve);

            LinhaLR linha = new LinhaLR(oldPoint, newPoint);
            linha.CalculaLinha(i-1, _lineHolder.transform, lineMat, false, lineSize);
            oldPoint = newPoint;
        }
    }
    #endregion Main Methods

    #region Updates
    void Update()
    {
        Vector3 mousePos = Input.mousePosition;
        Vector3 mouseInWorld = Camera.main.ScreenToWorldPoint(mousePos);
        Vector3 canPos = canvas.position;
        Vector3 canScale = canvas.localScale;

        bool mouseSobreCanvas = false;
        if (mouseInWorld.x > canPos.x - canScale.x / 2 && mouseInWorld.x < canPos.x + canScale.x / 2 &&
            mouseInWorld.y > canPos.y - canScale.y / 2 && mouseInWorld.y < canPos.y + canScale.y / 2)
        {
            mouseSobreCanvas = true;
        }
        if (mouseSobreCanvas)
        {
            linhaLeitura.position = new Vector3(mouseInWorld.x, canPos.y, canPos.z);
            _leituraRenderer.enabled = true;
            // Normalizes the cursor against the canvas width: at the center t is 0, so the reading
            // is 0.5, and near the left edge the reading approaches 0.
            float t = (mouseInWorld.x - canPos.x) / (canScale.x);
            LeituraAtual = t + .5f;
        }
        else
        {
            _leituraRenderer.enabled = false;
            // -1 marks that the cursor is off the canvas.
            LeituraAtual = -1;
        }
    }
    #endregion

    #region Auxiliar Methods
    Vector3 GetNewPoint(float p, AnimationCurve curve)
    {
        float X = Mathf.Lerp(_limN.x, _limP.x, p);
        // Curve values are read as a 0..1 fraction of the height, and Lerp clamps anything outside
        // that range to the edges.
        float Y = Mathf.Lerp(_limN.y, _limP.y, curve.Evaluate(p));
        return new Vector3(X, Y, _limP.z);
    }
    #endregion
}
