/*
 * Keeps two running logs of player notices, one with a date before each entry and one without, and
 * shows the dateless one in a small box or the dated one in an enlarged box. The box size is
 * animated indirectly: LeanTween scales a hidden GameObject, and a coroutine copies that object's
 * x and y scale into the container's width and height each frame. Awake sets _gc and that object,
 * and Init relies on _gc, clears both logs and locates the scrollbar's CanvasGroup. InsertLog
 * prepends, so the newest entry is always on top, and it can flash the background green or red.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LogsController : TelaBase
{
    /// <summary>
    /// Width and height of the box when expanded, reached at the end of ChangeContainer's showing
    /// branch.
    /// </summary>
    public float SizeX = 890;
    public float SizeY = 431;
    public float Delay = 0.5f;
    public RectTransform ContainerLogs;
    public Image ImgBackgroung;
    public Text TextContainer;
    public Button BtButtonToActivate;
    public LeanTweenType tweenIn;
    public LeanTweenType tweenOut;

    /// <summary>
    /// Collapsed width and height, also used as the reference object's starting scale so the first
    /// expansion tweens from this size.
    /// </summary>
    float _defaultSizeX = 235, _defaultSizeY = 150;
    /// <summary>
    /// Never shown; its localScale x and y serve only as the two animated numbers read by
    /// ChangeContainer.
    /// </summary>
    GameObject _referenceObject;

    CanvasGroup _slTextos;

    GerenciaEmpresa _empresa;
    EmpresaController _ec;
    /// <summary>
    /// Entries without dates, shown while collapsed; _dataLogString holds the same entries with
    /// dates, shown while expanded.
    /// </summary>
    string _logString;
    string _dataLogString;

    public bool Showing { get; private set; }

    void Awake()
    {
        bool active = ContainerLogs.gameObject.activeSelf;
        // The container is switched on for this setup and put back to its previous active state at
        // the end of Awake.
        ContainerLogs.gameObject.SetActive(true);

        TextContainer.text = string.Empty;
        _gc = GameController.GetInstance();
        _ec = _gc.GetEmpresaController();
        _referenceObject = new GameObject("*referencia_TweenLog");
        _referenceObject.transform.localScale = new Vector3(_defaultSizeX, _defaultSizeY, 1);

        ContainerLogs.gameObject.SetActive(active);
    }
    public override void Init()
    {
        base.Init();
        _logString = string.Empty;
        _dataLogString = string.Empty;
        TextContainer.text = string.Empty;
        _empresa = _gc.GetTelaController().GetTelaGerenciamento();

        bool active = ContainerLogs.gameObject.activeSelf;
        ContainerLogs.gameObject.SetActive(true);
        // Only the first Scrollbar found is used, because the loop breaks after one pass; its
        // CanvasGroup is stored and hidden until the box expands, and ChangeContainer needs it to
        // exist.
        Component[] scrollBar = ContainerLogs.GetComponentsInChildren(typeof(Scrollbar), true);
        for (int i = 0; i < scrollBar.Length; i++)
        {
            _slTextos = scrollBar[i].GetComponent<CanvasGroup>();
            _slTextos.gameObject.SetActive(false);
            break;
        }
        ContainerLogs.gameObject.SetActive(active);

        Showing = false;
    }
    /// <summary>
    /// Função chamada pelo OnClick do Button, para chamar a CoRotina com a animação e a Troca de Texto.
    /// </summary>
    public void ButtonChangeContainer()
    {
        StartCoroutine(ChangeContainer());
    }
    private IEnumerator ChangeContainer()
    {
        // Disabling the button until the coroutine ends keeps a second click from starting an
        // overlapping animation.
        BtButtonToActivate.interactable = false;

        // The flag is flipped before branching, so a true value here means the box is now
        // expanding.
        Showing = !Showing;

        if (Showing)
        {
            _slTextos.gameObject.SetActive(true);
            _slTextos.alpha = 1f;
            TextContainer.text = _dataLogString;
            _empresa.MudaTelaGerenciamento(GerenciaEmpresa.OpcaoTelaGerenciamento.Log);
            // The tween moves the reference object's scale from its current value to the expanded
            // size over Delay seconds, with the loop below sampling it.
            LeanTween.scale(_referenceObject, new Vector3(SizeX, SizeY, 1), Delay).setEase(tweenOut);
            _empresa.ButtonPlayPause(false);
            float currentDelay = 0;
            // Runs about Delay seconds of frames, for example roughly 30 frames with Delay 0.5 at
            // 60 frames per second.
            while (currentDelay < Delay)
            {
                Vector3 ls = _referenceObject.transform.localScale;
                currentDelay += Time.deltaTime;
                ContainerLogs.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, ls.x);
                ContainerLogs.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, ls.y);
                yield return null;
            }
            // Snaps to the exact target, since the last sampled scale can fall short of it.
            ContainerLogs.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, SizeX);
            ContainerLogs.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, SizeY);
        }
        else
        {
            _empresa.MudaTelaGerenciamento(GerenciaEmpresa.OpcaoTelaGerenciamento.none);
            LeanTween.scale(_referenceObject, new Vector3(_defaultSizeX, _defaultSizeY, 1), Delay).setEase(tweenIn);
            // middleDelay falls twice as fast as currentDelay, so the scrollbar fades out over the
            // first half of the shrink; with Delay 0.5 it reaches zero after about 0.25 seconds
            // and is then deactivated.
            float currentDelay = Delay;
            float middleDelay = currentDelay;
            while (currentDelay > 0f)
            {
                Vector3 ls = _referenceObject.transform.localScale;
                ContainerLogs.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, ls.x);
                ContainerLogs.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, ls.y);
                currentDelay -= Time.deltaTime;
                if (middleDelay > 0)
                {
                    middleDelay -= Time.deltaTime * 2;
                    // Alpha is middleDelay as a share of Delay; once middleDelay goes negative,
                    // Lerp clamps the result to 0.
                    _slTextos.alpha = Mathf.Lerp(0f, 1f, middleDelay / Delay);
                }
                else if (_slTextos.gameObject.activeSelf)
                {
                    _slTextos.gameObject.SetActive(false);
                }
                yield return null;
            }
            // The dateless text is swapped in only after the shrink finishes, so the long dated
            // text stays visible while the box contracts.
            TextContainer.text = _logString;
            ContainerLogs.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _defaultSizeX);
            ContainerLogs.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _defaultSizeY);
        }
        BtButtonToActivate.interactable = true;
    }

    /// <summary>
    /// Fades the background from green (good) or red (bad) back to white over 0.5 seconds; at t
    /// 0.25 the color is halfway between.
    /// </summary>
    IEnumerator blinkColor(bool good)
    {
        float t = 0.5f;
        Color c = good ? GameController.CGreen : GameController.CRed;
        while (t > 0f)
        {
            t -= Time.deltaTime;
            ImgBackgroung.color = Color.Lerp(Color.white, c, t / 0.5f);
            yield return null;
        }
        ImgBackgroung.color = Color.white;
    }
    /// <summary>
    /// Insere o texto no início, e já coloca na tela(porque já faz a alteração de texto de acordo com o estado). Serve para avisar o Jogador sobre alguma mudança, seja boa ou ruim, e recebe a data a ser colocada antes do texto.
    /// </summary>
    public void InsertLog(string texto, string data, bool? goodOrBad = null)
    {
        // Each entry is a bullet, the date, a colon and the text, then a blank line; adding "A"
        // then "B" gives "• B", blank line, "• A".
        _dataLogString = "• " + data + ": " + texto + "\n\n" + _dataLogString;
        _logString = "• " + texto + "\n\n" + _logString;
        if (Showing)
            TextContainer.text = _dataLogString;
        else
            TextContainer.text = _logString;
        // Null leaves the background alone; true flashes green and false flashes red.
        if (goodOrBad != null)
            StartCoroutine(blinkColor((bool)goodOrBad));
    }
    /// <summary>
    /// Insere o texto no início, e já coloca na tela(porque já faz a alteração de texto de acordo com o estado). Serve para avisar o Jogador sobre alguma mudança, seja boa ou ruim. Ele já coloca a data atual.
    /// </summary>
    public void InsertLog(string texto, bool? goodOrBad = null)
    {
        // Uses the company controller's current date; the rest matches the overload that takes a
        // date.
        string data = _ec.Data;
        _dataLogString = "• " + data + ": " + texto + "\n\n" + _dataLogString;
        _logString = "• " + texto + "\n\n" + _logString;
        if (Showing)
            TextContainer.text = _dataLogString;
        else
            TextContainer.text = _logString;
        if (goodOrBad != null)
            StartCoroutine(blinkColor((bool)goodOrBad));
    }
}
