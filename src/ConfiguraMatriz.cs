/*
 * Drives the headquarters-choosing screen as a series of panels indexed by _telaAtual. On the
 * first panel the player steps through explanation texts, which also tint the first region on the
 * map. Stepping past the last text swaps to the next panel, picks up its toggles and an arrow
 * image that Update keeps bobbing until a region is rented. EscreveDadosRegiao shows the selected
 * region's data, and ButtonAlugar rents it through the management screen and unlocks the next
 * button. The exit coroutine slides the panel away while requesting the next or previous screen.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ConfiguraMatriz : TelaBase
{
    public float FadeAlphaDuration = 1f;
    public CanvasGroup[] Grupos;
    public CanvasGroup[] Textos;
    public GameObject[] RegioesHolder;
    public CanvasGroup RadioButtonsExplicacao;
    public Text NomeRegiao;
    public Text DespesaMensal;
    public Text SalarioEncargos;
    public Text NumeroFuncionarios;
    public Text EstoqueArmazenavel;
    public Text Demanda;
    public Button BtProximo, BtAlugar;
    public Image ImgCadeado;

    /// <summary>
    /// Set by Disabling to the direction of the last exit. Initialize uses it to decide whether to
    /// reposition the panel.
    /// </summary>
    [HideInInspector]
    public bool _avancar = false;
    private Toggle[] _toogles;
    private Image[] _regioes;
    private RectTransform _flechaIndicadora;
    private GerenciaEmpresa _ge;
    private RegioesController _rc;
    private Vector3 _flechaPosInicial, _flechaPosFinal;
    private int _telaAtual = 0, _explicacaoAtual = 0;
    private bool _flechaSobe = false, _matrizComprada = false, _pegouFlecha = false;

    private float _flechaTimer = 0;

    /// <summary>
    /// Index into the regions controller's data, -1 while nothing is selected.
    /// </summary>
    public int RegiaoSelecionada
    {
        get;
        private set;
    }

    /// <summary>
    /// Rewinds the explanations to the first text and forgets the rental.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        _explicacaoAtual = 0;
        _telaAtual = 0;
        _matrizComprada = false;
        _avancar = false;

        for (int i = 0; i < Textos.Length; i++)
        {
            Textos[i].alpha = 0;
        }
        Textos[0].alpha = 1;
    }

    void Awake()
    {
        RegiaoSelecionada = -1;
        _gc = GameController.GetInstance();
        _rc = _gc.GetRegioesController();
        _ge = _gc.GetTelaController().GetTelaGerenciamento();
    }

    /// <summary>
    /// Fetches and initializes the regions controller only if Awake has not already stored one.
    /// </summary>
    public void Load()
    {
        if (_rc == null)
        {
            _rc = GameController.GetInstance().GetRegioesController();
            _rc.Init();
        }
    }
    public override void Init()
    {
        base.Init();
        // Panels from index 2 on are not animated in.
        if (_telaAtual < 2)
        {
            StartCoroutine(Initialize());
        }
        _rc = GameController.GetInstance().GetRegioesController();
        _rc.Init();
        AtualizaRegioesAbertas();
        // Clears the highlight on the first region when nothing has been rented yet.
        if (!_matrizComprada)
        {
            _regioes[0].color = Color.white;
        }
        // Clearing IsDisabling here also stops a pending Disabling from deactivating the panel,
        // since its final wait and hide both depend on that flag.
        IsDisabling = false;
        _wasInitialized = false;
    }

    IEnumerator Initialize()
    {

        float t = 0;
        IsInitializing = true;
        Grupos[_telaAtual].gameObject.SetActive(true);
        float p = (960 + Grupos[_telaAtual].GetComponent<RectTransform>().rect.width) / 2;
        // After a forward exit the panel stays at its off-left position and slides back in from
        // there. Otherwise it enters from the right.
        if (!_avancar)
        {
            Grupos[_telaAtual].transform.localPosition = Vector3.right * (p);
        }
        LeanTween.moveLocalX(Grupos[_telaAtual].gameObject, 0, FadeAlphaDuration).setEase(_gc.GetTelaController().TweenOutTelaPerfil);

        while (t < FadeAlphaDuration)
        {
            t += Time.deltaTime;
            Grupos[_telaAtual].alpha = Mathf.Lerp(0, 1, t / FadeAlphaDuration);
            yield return null;
        }

        IsInitializing = false;
        if (GameController.IsDebug)
        {
            // Debug mode advances the explanations, picks the first region, rents it and
            // continues.
            for(int i = 0; i < 4; i++)
            {
                ButtonProximaExplicacao();
            }
            _toogles[0].onValueChanged.Invoke(true);
            ButtonAlugar();
            ButtonOK();
        }
    }

    IEnumerator Disabling(bool avancar)
    {

        float t = 0;
        IsDisabling = true;
        _avancar = avancar;

        if (avancar)
        {
            float x = (960 + Grupos[_telaAtual].GetComponent<RectTransform>().rect.width) / 2;
            LeanTween.moveLocalX(Grupos[_telaAtual].gameObject, -x, FadeAlphaDuration).setEase(_gc.GetTelaController().TweenInTelaPerfil);
            _gc.GetTelaController().SetTela(EnumTelas.DistribuiValores);
        }
        else
        {
            float x = 960;
            Rect r = Grupos[_telaAtual].GetComponent<RectTransform>().rect;
            x += r.width;
            x /= 2;
            LeanTween.moveLocalX(Grupos[_telaAtual].gameObject, x, FadeAlphaDuration).setEase(_gc.GetTelaController().TweenOutTelaPerfil);
            _gc.GetTelaController().SetTela(EnumTelas.SelecaoPerfil);
        }

        while (t < FadeAlphaDuration)
        {
            t += Time.deltaTime;
            Grupos[_telaAtual].alpha = Mathf.Lerp(1, 0, t / FadeAlphaDuration);
            yield return null;
        }

        // Extra half-second hold. If Init clears IsDisabling meanwhile, the wait ends and the
        // panel is left active.
        while (t < (FadeAlphaDuration + .5f) && IsDisabling)
        {
            t += Time.deltaTime;
            yield return null;
        }
        if (IsDisabling)
        {
            Grupos[_telaAtual].gameObject.SetActive(false);
        }

        IsDisabling = false;
    }

    void Update()
    {
        if (!_matrizComprada && _flechaIndicadora != null)
        {
            // The timer swings between 0 and about 0.5, so the arrow rises about half its height
            // above rest: a 40-unit arrow moves about 20.
            _flechaIndicadora.localPosition = Vector3.Lerp(_flechaPosInicial, _flechaPosFinal, _flechaTimer);
            if (_flechaSobe)
            {
                _flechaTimer += Time.deltaTime;
                _flechaSobe = (_flechaTimer < .5f);
            }
            else
            {
                _flechaTimer -= Time.deltaTime;
                _flechaSobe = (_flechaTimer < 0);
            }
        }
    }

    /// <summary>
    /// Reveals the next text. Text 1 tints the first region yellow, text 2 turns it green and text
    /// 3 shows the radio-button help. Once the texts run out, it hides this panel and shows the
    /// next at the same spot, fully opaque.
    /// </summary>
    public void ButtonProximaExplicacao()
    {
            _explicacaoAtual++;
            if (_explicacaoAtual < Textos.Length)
            {
                Textos[_explicacaoAtual].alpha = 1;
                switch (_explicacaoAtual)
                {
                    case 1:
                        _regioes[0].color = GameController.CYellow;
                        break;
                    case 2:
                        _regioes[0].color = GameController.CGreen;
                        break;
                    case 3:
                        RadioButtonsExplicacao.alpha = 1;
                        break;
                }
            }
            else
            {
                Grupos[_telaAtual].gameObject.SetActive(false);
                _telaAtual++;
                Grupos[_telaAtual].gameObject.SetActive(true);
                Grupos[_telaAtual].transform.localPosition = Grupos[_telaAtual - 1].transform.localPosition;
                Grupos[_telaAtual].alpha = 1;

                _toogles = Grupos[_telaAtual].GetComponentsInChildren<Toggle>();
                _regioes[0].color = GameController.CYellow;
                AtualizaRegioesAbertas();
                // The arrow is found by the image name Flecha only on the first pass. Its rest and
                // top positions are captured once, so later passes do not shift them.
                if(_flechaIndicadora == null)
                {
                    Image[] imagens = Grupos[_telaAtual].GetComponentsInChildren<Image>();
                    foreach(Image img in imagens)
                    {
                        if(img.name.Equals("Flecha"))
                        {
                            _flechaIndicadora = img.GetComponent<RectTransform>();
                        }
                    }
                }
                _flechaIndicadora.gameObject.SetActive(true);
                _flechaIndicadora.GetComponent<Image>().color = Color.white;
                _flechaSobe = true;
                if(!_pegouFlecha)
                {
                    _pegouFlecha = true;
                    _flechaPosInicial = _flechaIndicadora.transform.localPosition;
                    _flechaPosFinal = _flechaPosInicial + Vector3.up * _flechaIndicadora.rect.height;
                }
            }
    }

    public void ButtonMudaRegiao(bool avancar)
    {
        // EscreveDadosRegiao wraps the index, so stepping past either end cycles round before the
        // matching toggle is switched on.
        EscreveDadosRegiao(RegiaoSelecionada + (avancar ? 1 : -1));
        _toogles[RegiaoSelecionada].isOn = true;
        _toogles[RegiaoSelecionada].GetComponent<MaterialUI.RadioConfig>().ToggleCheckbox(true);
    }

    public void ButtonVoltar()
    {
        if (!IsInitializing && !IsDisabling)
        {
            StartCoroutine(Disabling(false));
        }
    }

    public void ButtonAlugar()
    {
        if (!IsInitializing && !IsDisabling)
        {
            if (RegiaoSelecionada > -1)
            {
                _regioes[RegiaoSelecionada].color = GameController.CGreen;
                _ge.AddRegiao(RegiaoSelecionada, false);
                // Only the first two panels treat the rental as the headquarters: the next button
                // unlocks and the arrow is hidden.
                if (_telaAtual < 2)
                {
                    BtProximo.interactable = true;
                    _matrizComprada = true;
                    _flechaIndicadora.gameObject.SetActive(false);
                }
            }
            else
            {
                _gc.GetPopUpController().Show("Você precisa selecionar a região antes de alugar");

            }
        }
    }

    public void ButtonOK()
    {
        if (!IsInitializing && !IsDisabling)
        {
            StartCoroutine(Disabling(true));
        }
    }

    private void AtualizaRegioesAbertas()
    {
        _regioes = RegioesHolder[_telaAtual].GetComponentsInChildren<Image>();
        // The first region is always open for purchase. Later panels let the controller color the
        // rest.
        _rc.RegioesData[0].liberadaParaCompra = true;
        if (_telaAtual > 1)
        {
            _rc.AtualizaRegioesAbertas(_regioes);
        }
    }

    public void EscreveDadosRegiao(int id)
    {
        // Out-of-range ids wrap: with 5 regions, -1 becomes 4 and 5 becomes 0.
        if (id < 0)
        {
            id = _rc.RegioesData.Count - 1;
        }
        else if (id >= _rc.RegioesData.Count)
        {
            id = 0;
        }

        DataRegiao d = _rc.RegioesData[id];
        RegiaoSelecionada = id;
        NomeRegiao.text = d.name;
        DespesaMensal.text = d.Despesas.ToString("C", GameController.NFI);
        SalarioEncargos.text = d.SalarioMin.ToString("C", GameController.NFI);
        NumeroFuncionarios.text = d.PessoalMin + " - " + d.PessoalMax;
        EstoqueArmazenavel.text = d.EstoqueArmazenavel.ToString("C", GameController.NFI);
        Demanda.text = d.DemandaDeMercado.ToString("C", GameController.NFI);

        // A locked region shows the padlock and cannot be rented. An unlocked one can be rented
        // only if it is not already bought.
        if (d.liberadaParaCompra)
        {
            ImgCadeado.gameObject.SetActive(false);
            BtAlugar.interactable = !d.comprada;
        }
        else
        {
            ImgCadeado.gameObject.SetActive(true);
            BtAlugar.interactable = false;
        }
    }
}
