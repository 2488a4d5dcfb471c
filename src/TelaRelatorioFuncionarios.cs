/*
 * Lists every employee using a fixed pool of row objects, one per slot of the total maximum staff
 * across all regions. Awake builds the pool from the template row and its clones, and Start
 * parents the clones under the template's parent, stacks them downward and numbers them.
 * AtualizaPainel scrolls to the top, sizes the content to the employee count, fills one row per
 * employee and hides the rest. Opening and closing use a scale and fade animation, and closing
 * sets the management screen back to none.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TelaRelatorioFuncionarios : MonoBehaviour
{
    #region Variables
    public CanvasGroup GrupoGeral;

    public GameObject GrupoEdicao;
    public GameObject GrupoTreinamento;

    public RectTransform ReferenciaFuncionarioUI;

    public RectTransform RtTreinoGanho;

    public RectTransform RtFuncionarios;
    public Scrollbar SbFuncionarios;

    List<HolderFuncionarioUI> _funcionariosUI;

    bool _animando;
    bool _painelAberto;
    bool _wasInitialized;
    FuncionarioController _fc;
    GerenciaEmpresa _ge;
    #endregion

    #region Properties
    public int TreinoId { get; private set; }
    #endregion

    #region Funcoes Unity
    void Awake()
    {
        _fc = GameController.GetInstance().GetFuncionarioController();
        _ge = GameController.GetInstance().GetTelaController().GetTelaGerenciamento();

        RegioesController rc = GameController.GetInstance().GetRegioesController();
        // Pool size is the sum of PessoalMax over all regions; with regions of 3 and 5 it is 8
        // rows, the template plus 7 clones.
        int totalPessoalMaximo = 0;
        for (int i = 0; i < rc.RegioesData.Count; i++)
        {
            totalPessoalMaximo += rc.RegioesData[i].PessoalMax;
        }
        _funcionariosUI = new List<HolderFuncionarioUI>();
        // The template itself is the first row, so the list has at least one entry even when the
        // total is 0.
        _funcionariosUI.Add(ReferenciaFuncionarioUI.GetComponent<HolderFuncionarioUI>());
        ReferenciaFuncionarioUI.name = "Funcionario UI 0";
        for (int i = 1; i < totalPessoalMaximo; i++)
        {
            // Clones are created without a parent; Start attaches them to the template's parent.
            _funcionariosUI.Add(Instantiate(ReferenciaFuncionarioUI).GetComponent<HolderFuncionarioUI>());
        }
    }
    void Start()
    {
        if (!_wasInitialized)
        {
            RectTransform reference = ReferenciaFuncionarioUI;
            for (int i = 1; i < _funcionariosUI.Count; i++)
            {
                _funcionariosUI[i].name = "Funcionario UI " + i;
                _funcionariosUI[i].transform.SetParent(reference.transform.parent);
                // Each row sits one row height below the previous; with height 50 and the template
                // at y 0, rows land at -50, -100 and so on.
                _funcionariosUI[i].transform.localPosition = reference.transform.localPosition - Vector3.up * reference.rect.height;
                reference = _funcionariosUI[i].GetComponent<RectTransform>();
            }
            for (int i = 0; i < _funcionariosUI.Count; i++)
            {
                _funcionariosUI[i].id = i;
            }
            _wasInitialized = true;
        }
    }
    #endregion

    #region Funcoes
    public void AbrirPainel()
    {
        if (_animando)
            return;

        if (_painelAberto) return;
        StartCoroutine(AnimarPainel());
        AtualizaPainel();
    }
    public void AtualizaPainel()
    {
        // Resets the scrollbar and moves the list's top edge to the top of the visible area, so it
        // reopens scrolled to the start.
        SbFuncionarios.value = 1f;
        RectTransform rtLista = RtFuncionarios.transform.parent.GetComponent<RectTransform>();
        RtFuncionarios.transform.localPosition = new Vector3(RtFuncionarios.transform.localPosition.x, rtLista.sizeDelta.y / 2, 0f);

        RectTransform referenceRt = ReferenciaFuncionarioUI.transform.parent.GetComponent<RectTransform>();
        // Content height is row height times employee count; 6 employees at height 50 give 300.
        referenceRt.sizeDelta = new Vector2(referenceRt.rect.width, ReferenciaFuncionarioUI.rect.height * _fc.TodosFuncionarios.Count);

        for (int i = 0; i < _funcionariosUI.Count; i++)
        {
            // Only as many employees as there are pool rows can be shown; rows beyond the employee
            // count are hidden.
            if (i < _fc.TodosFuncionarios.Count)
            {
                _funcionariosUI[i].gameObject.SetActive(true);
                _funcionariosUI[i].EditaDados(_fc.TodosFuncionarios[i], _fc.ImagemFuncionario(_fc.TodosFuncionarios[i]));

            }
            else
                _funcionariosUI[i].gameObject.SetActive(false);
        }
    }
    public void ButtonOK()
    {
        if (_animando)
            return;

        if (!_painelAberto) return;
        StartCoroutine(AnimarPainel());
    }
    IEnumerator AnimarPainel()
    {
        _animando = true;
        GrupoGeral.gameObject.SetActive(true);
        float aceleracao = 2f;
        // The flag still holds the state before the animation, so true here means closing.
        if (_painelAberto)
        {
            LeanTween.scale(GrupoGeral.gameObject, new Vector3(_ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas), _ge.DuracaoAnimacaoTelas / aceleracao).setEase(_ge.easeInTelas);
        }
        else
        {
            GrupoGeral.transform.localScale = new Vector3(_ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas);
            LeanTween.scale(GrupoGeral.gameObject, new Vector3(1f, 1f, 1f), _ge.DuracaoAnimacaoTelas / aceleracao).setEase(_ge.easeOutTelas);
        }

        float t = 0f;
        while (t < _ge.DuracaoAnimacaoTelas)
        {
            t += Time.deltaTime * aceleracao;
            if (_painelAberto)
            {
                GrupoGeral.alpha = Mathf.Lerp(1f, 0f, t / _ge.DuracaoAnimacaoTelas);
            }
            else
            {
                GrupoGeral.alpha = Mathf.Lerp(0f, 1f, t / _ge.DuracaoAnimacaoTelas);
            }
            yield return null;
        }
        _animando = false;
        // Flipped only after the loop; on close the alpha, scale and active state are reset for
        // the next opening.
        _painelAberto = !_painelAberto;
        if (_painelAberto)
        {
            GrupoGeral.alpha = 1f;
        }
        else
        {
            GrupoGeral.alpha = 0f;
            GrupoGeral.transform.localScale = new Vector3(_ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas);
            GrupoGeral.gameObject.SetActive(false);
            // Closing sets the management screen back to the none option.
            _ge.MudaTelaGerenciamento(GerenciaEmpresa.OpcaoTelaGerenciamento.none);
        }
    }
    #endregion

}
