/*
 * Controls the panel for opening branches in regions. It shows the selected region's data,
 * animates the panel open and closed, steps through regions and starts the rent action. Awake
 * fetches the shared controllers, Start fills and hides the panel once, and Update closes it when
 * the management screen leaves the Filiais option. The flags _animando and _painelAberto gate
 * AbrirPainel and ButtonFechar, so a call during an animation, or in the wrong state, does
 * nothing. Only AnimarPainel flips _painelAberto.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class TelaFilial : MonoBehaviour
{
    public HolderFilial filialUI;
    
    GerenciaEmpresa _ge;
    RegioesController _rc;
    PopUpController _popUp;
    /// <summary>
    /// True while AnimarPainel runs; the open and close calls both return early while it is set.
    /// </summary>
    bool _animando = false;
    bool _painelAberto = false;
    /// <summary>
    /// Makes Start initialise the holder, fill the panel and hide it only once.
    /// </summary>
    bool _wasInitialized = false;
    /// <summary>
    /// Index into _rc.RegioesData of the region on display; MudaRegiao(bool) wraps it back inside
    /// the list bounds.
    /// </summary>
    public int RegiaoAtualId = 0;

    public TelaFilial()
    {

    }

    #region Unity
    void Awake()
    {
        _ge = GameController.GetInstance().GetTelaController().GetTelaGerenciamento();
        _rc = GameController.GetInstance().GetRegioesController();
        _popUp = GameController.GetInstance().GetPopUpController();
    }

    void Start()
    {
        if (!_wasInitialized)
        {
            _wasInitialized = true;
            filialUI.Init(this);

            Atualiza();
            // The panel starts hidden; AnimarPainel reactivates it before each animation.
            filialUI.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // Switching the management screen to another option closes this panel on the next frame.
        if (_painelAberto && _ge.TelaGerenciamento != GerenciaEmpresa.OpcaoTelaGerenciamento.Filiais)
        {
            ButtonFechar();
        }
    }
    #endregion

    #region Public Methods

    public void Atualiza()
    {
        _rc.AtualizaRegioesAbertas(filialUI.imgRegioes);
        filialUI.EscreveDadosRegiao(_rc.RegioesData[RegiaoAtualId], false);
    }

    public void AbrirPainel()
    {
        if (_animando)
        {
            return;
        }

        if (_painelAberto)
        {
            return;
        }

        Atualiza();
        StartCoroutine(AnimarPainel());
    }

    public void ButtonFechar()
    {
        if (_animando)
        {
            return;
        }

        if (!_painelAberto)
        {
            return;
        }

        // The screen is reset only if it still shows Filiais, so a close started from Update does
        // not overwrite the option the player just chose.
        if (_ge.TelaGerenciamento == GerenciaEmpresa.OpcaoTelaGerenciamento.Filiais)
        {
            _ge.MudaTelaGerenciamento(GerenciaEmpresa.OpcaoTelaGerenciamento.none);    
        }

        StartCoroutine(AnimarPainel());
    }
    #endregion
    IEnumerator AnimarPainel()
    {
        _animando = true;
        // Flipped first, so the rest of the coroutine reads the state being animated towards.
        _painelAberto = !_painelAberto;
        filialUI.gameObject.SetActive(true);
        float aceleracao = 2.0f;
        if (_painelAberto)
        {

            // Opening starts from the minimum scale so the tween grows the group to full size
            // while alpha fades in.
            filialUI.Grupo.transform.localScale = new Vector3(_ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas);
            LeanTween.scale(filialUI.Grupo.gameObject, new Vector3(1, 1, 1), _ge.DuracaoAnimacaoTelas / aceleracao).setEase(_ge.easeOutTelas);
        }
        else
        {
            LeanTween.scale(filialUI.Grupo.gameObject, new Vector3(_ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas), _ge.DuracaoAnimacaoTelas / aceleracao).setEase(_ge.easeInTelas);
        }

        float t = 0.0f;

        // Time advances at aceleracao (2x), so the loop lasts DuracaoAnimacaoTelas / 2 seconds,
        // matching the scale tween; alpha follows t as a share of the duration.
        while (t < _ge.DuracaoAnimacaoTelas)
        {
            t = t + Time.deltaTime * aceleracao;
            if (_painelAberto)
            {
                filialUI.Grupo.alpha = Mathf.Lerp(0, 1, t / _ge.DuracaoAnimacaoTelas);
            }
            else
            {
                filialUI.Grupo.alpha = Mathf.Lerp(1, 0, t / _ge.DuracaoAnimacaoTelas);
            }
            yield return null;
        }
        if (_painelAberto)
        {
            filialUI.Grupo.alpha = 1;
        }
        else
        {
            // Closing restores the minimum scale and deactivates the object, matching the state
            // Start leaves it in.
            filialUI.Grupo.alpha = 0;
            filialUI.Grupo.transform.localScale = new Vector3(_ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas, _ge.EscalaMinimaTelas);
            filialUI.gameObject.SetActive(false);
        }
        _animando = false;
        yield break;
    }    

    public void AlugaFilial()
    {
        // Rejections are checked in order: region not released, already bought, then whether the
        // opening cost can be paid.
        if(!_rc.RegioesData[RegiaoAtualId].liberadaParaCompra)
        {
            _popUp.Show("A região não está liberada para compra!", string.Empty);
            return;
        }
        if(_rc.RegioesData[RegiaoAtualId].comprada)
        {
            _popUp.Show("Você já se estabeleceu na região em questão", string.Empty);
            return;
        }
        // The confirmation text shows the monthly expense and the opening cost, both formatted as
        // currency with GameController.NFI.
        if (_ge.ReceitaContinuariaValida(_rc.CustoParaAbrir(RegiaoAtualId)))
        {
            _ge.NovaAcao(true, GerenciaEmpresa.Acoes.AlugarLocal, "Ao abrir uma filial na " + _rc.RegioesData[RegiaoAtualId].name + " você passará a ter um custo mensal de  " + _rc.RegioesData[RegiaoAtualId].Despesas.ToString("C", GameController.NFI) + " e precisará investir " + _rc.CustoParaAbrir(RegiaoAtualId).ToString("C", GameController.NFI) + ". Deseja continuar?", "Sim", "Não");
        }
        else
        {
            _popUp.Show("Você não tem saldo ou crédito para abrir um filia na região em questão", string.Empty);
        }
    }

    public void MudaRegiao(int regiaoID)
    {
        RegiaoAtualId = regiaoID;
        filialUI.EscreveDadosRegiao(_rc.RegioesData[RegiaoAtualId], true);
    }

    public void MudaRegiao(bool avanca)
    {
        RegiaoAtualId += avanca ? 1 : -1;
        // Wraps around both ends: with 5 regions, stepping back from 0 gives -1, which becomes 4,
        // and stepping forward from 4 gives 5, which becomes 0.
        if (RegiaoAtualId < 0)
            RegiaoAtualId = _rc.RegioesData.Count - 1;
        else if (RegiaoAtualId > _rc.RegioesData.Count - 1)
            RegiaoAtualId = 0;

        filialUI.EscreveDadosRegiao(_rc.RegioesData[RegiaoAtualId], false);
    }

}
