/*
 * Central hub of the scene. GetInstance finds the object tagged GameController once and keeps it
 * in a static field, and each Get...Controller method looks up its controller on that object on
 * first use and caches it. Awake sets the shared currency format and UI colors and stops game
 * time; Start then initializes the employee, company and screen controllers in that order. Update
 * moves focus on Tab, OnGUI draws DebugLog, and CriaListaCampos builds a month-by-column grid of
 * Text fields.
 */
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using NorvaTia;

/// <summary>
/// Controller Geral do Game
/// </summary>
[RequireComponent(typeof(ScreenResolution), typeof(Login))]
public class GameController : MonoBehaviour
{
    public const string GameID = "6";

    private static GameController _instance;

    private TelaController _telaController;
    private EmpresaController _empresaController;
    private FuncionarioController _funcionarioController;
    private PopUpController _popUpController;
    private PopUpExplicacaoController _explicacaoController;
    private Login _loginController;
    private RegioesController _regioesController;
    private MarketingController _marketingController;
    private AudioController _audioController;
    private TutorialController _tutorialController;
    private FadeController _fadeController;

    public static bool IsDebug = false;

    /// <summary>
    /// 0 when SetDefaultTimeScale gets null, 1 for true and 6 for false.
    /// </summary>
    public static int TimeScale { get; private set; }

    /// <summary>
    /// Shared by the currency strings built with ToString("C", GameController.NFI) in these
    /// controllers.
    /// </summary>
    public static NumberFormatInfo NFI;

    public static Color CGreen;
    public static Color CYellow;
    public static Color CRed;
    public static Color CBlue;

    public EventSystem eventSystem { get; private set; }

    /// <summary>
    /// Adiciona ao debug do game um texto
    /// </summary>
    public string DebugLog { get; set; }

    void Awake()
    {
        GameController.NFI = new CultureInfo("en-US", true).NumberFormat;
        // Pattern 2 puts the minus sign after the currency symbol, so -5 prints as $-5.00 instead
        // of in the culture's default form.
        GameController.NFI.CurrencyNegativePattern = 2;

        // Channels are given out of 255 and divided down to Color's 0..1 range.
        CBlue = new Color(65f / 255f, 100f / 255f, 130f / 255f);
        CGreen = new Color(107f / 255f, 164f / 255f, 0);
        CYellow = new Color(236f / 255f, 164f / 255f, 0);
        CRed = new Color(145f / 255f, 28f / 255f, 28f / 255f);

        eventSystem = base.GetComponentInChildren<EventSystem>();

        // Time stays at 0 until SetDefaultTimeScale is called.
        TimeScale = 0;
    }

    public static void SetDefaultTimeScale(bool? tempoNormal = true)
    {
        // The default argument is true, so a call with no argument sets a value of 1.
        TimeScale = tempoNormal.HasValue ? (tempoNormal.Value ? 1 : 6) : 0;
    }

    void Start()
    {
        GetInstance();
        // The employee controller initializes first, building its training tiers and scene holder
        // lists before the company and screen controllers run Init.
        this.GetFuncionarioController().Init();
        this.GetEmpresaController().Init(true);
        this.GetTelaController().Init();
    }

    void OnGUI()
    {
        // Used if NFI is still null at draw time: Brazilian formatting with the same negative
        // pattern.
        if (NFI == null)
        {
            GameController.NFI = new CultureInfo("pt-BR", true).NumberFormat;
            GameController.NFI.CurrencyNegativePattern = 2;
        }

        // DebugLog is drawn over the whole screen on every GUI pass.
        GUI.Label(new Rect(0, 0, Screen.width, Screen.height), this.DebugLog);
    }

    void Update()
    {
        // Controla TAB entre campos InputFields
        if (Input.GetKeyDown(KeyCode.Tab) && eventSystem.currentSelectedGameObject)
        {
            // Tab follows the selectable below the current one in UI navigation, not a fixed tab
            // order.
            var next = eventSystem.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnDown();
            if (next != null)
            {
                InputField inputfield = next.GetComponent<InputField>();
                if (inputfield != null)
                {
                    // A simulated click puts the input field into edit mode, so typing can start
                    // at once instead of the field only being highlighted.
                    inputfield.OnPointerClick(new PointerEventData(eventSystem));
                }

                // Se aperta a tecla Tab faz com que o eventSytem troque o foco
                eventSystem.SetSelectedGameObject(next.gameObject, new BaseEventData(eventSystem));
            }
        }
    }

    public FadeController GetFadeController()
    {
        // Cached after the first lookup that finds something; a null result is looked up again on
        // the next call. The other getters follow the same pattern.
        if (this._fadeController == null)
            this._fadeController = GetInstance().GetComponentInChildren<FadeController>();

        return this._fadeController;
    }

    public TutorialController GetTutorialController()
    {
        if (this._tutorialController == null)
            this._tutorialController = GetInstance().GetComponentInChildren<TutorialController>();

        return this._tutorialController;
    }

    public AudioController GetAudioController()
    {
        if (this._audioController == null)
            this._audioController = GetInstance().GetComponentInChildren<AudioController>();

        return this._audioController;
    }

    public RegioesController GetRegioesController()
    {
        if (this._regioesController == null)
            this._regioesController = GetInstance().GetComponentInChildren<RegioesController>();

        return this._regioesController;
    }

    public PopUpExplicacaoController GetExplicacaoController()
    {
        if (this._explicacaoController == null)
            this._explicacaoController = GetInstance().GetComponentInChildren<PopUpExplicacaoController>();

        return this._explicacaoController;
    }

    public PopUpController GetPopUpController()
    {
        if (this._popUpController == null)
            this._popUpController = GetInstance().GetComponentInChildren<PopUpController>();

        return this._popUpController;
    }

    public Login GetLoginController()
    {
        // Login is a required component on this same object, so GetComponent is used instead of a
        // child search.
        if (this._loginController == null)
            this._loginController = GetInstance().GetComponent<Login>();

        return this._loginController;
    }

    public FuncionarioController GetFuncionarioController()
    {
        if (this._funcionarioController == null)
            this._funcionarioController = GetInstance().GetComponentInChildren<FuncionarioController>();

        return this._funcionarioController;
    }

    public MarketingController GetMarketingController()
    {
        if (this._marketingController == null)
            this._marketingController = GetInstance().GetComponentInChildren<MarketingController>();

        return this._marketingController;
    }

    public EmpresaController GetEmpresaController()
    {
        if (this._empresaController == null)
            this._empresaController = GetInstance().GetComponentInChildren<EmpresaController>();

        return this._empresaController;
    }

    public TelaController GetTelaController()
    {
        if (this._telaController == null)
            this._telaController = GetInstance().GetComponentInChildren<TelaController>();

        return this._telaController;
    }

    public static GameController GetInstance()
    {
        // Busca o controller pela tag GameController
        if (_instance == null)
            _instance = GameObject.FindWithTag("GameController").GetComponent<GameController>();

        return _instance;
    }

    /// <summary>
    /// Returns rows in month order, each row in column order, so month m and column c sit at index
    /// m × colunas + c; with 3 columns, index 4 is the second month's second column. referencia
    /// becomes column 0 of the first row and is moved under the new group.
    /// </summary>
    public static Text[] CriaListaCampos(RectTransform referencia, GameObject firstParent, int colunas, float distX, float distY)
    {
        var grupoMeses = new GameObject("Meses");
        grupoMeses.transform.SetParent(firstParent.transform);
        grupoMeses.transform.localPosition = new Vector3(0, 0, 0);

        // One group per month; row 0 is built first and the other 11 are clones of it.
        GameObject[] gruposCampos = new GameObject[12];
        gruposCampos[0] = new GameObject(EmpresaController.ConstantesGame.Meses[0]);
        gruposCampos[0].transform.SetParent(grupoMeses.transform);
        gruposCampos[0].transform.localPosition = Vector3.zero;

        var list = new List<Text>();

        referencia.name = "Campo_0";
        var text_Campo_0 = referencia.GetComponentInChildren<Text>();
        text_Campo_0.name = "Text_" + referencia.name;
        list.Add(text_Campo_0);

        // Cria as colunas
        for (int j = 1; j < colunas; j++)
        {
            var objetoCampo = Instantiate(referencia);
            // Parenting next to the reference first puts the offset in the reference's local
            // space; the later SetParent keeps that world position.
            objetoCampo.transform.SetParent(referencia.transform.parent);
            objetoCampo.transform.localPosition = referencia.transform.localPosition + new Vector3(distX * j, 0, 0);
            objetoCampo.transform.SetParent(gruposCampos[0].transform);
            objetoCampo.name = "Campo_" + j;

            var textCampo = objetoCampo.GetComponentInChildren<Text>();
            textCampo.name = "Text_" + objetoCampo.name;
            list.Add(textCampo);
        }

        // retorna o texCampo ao pai para poder duplicar
        referencia.transform.SetParent(gruposCampos[0].transform);

        // Cria Linhas
        for (int k = 1; k < 12; k++)
        {
            // Row 0 already holds the reference and its column copies, so each clone copies the
            // whole row; each clone is shifted down by distY per row.
            gruposCampos[k] = Instantiate(gruposCampos[0]);
            gruposCampos[k].name = EmpresaController.ConstantesGame.Meses[k];
            gruposCampos[k].transform.SetParent(grupoMeses.transform);
            gruposCampos[k].transform.localPosition = gruposCampos[0].transform.localPosition - new Vector3(0, distY * k, 0);

            var novaLista = new List<Text>();
            var textos = gruposCampos[k].GetComponentsInChildren<Text>();
            foreach (var texto in textos)
            {
                novaLista.Add(texto);
            }
            // Texts in cloned rows are sorted by column number to keep the column order of row 0
            // (shorter names first, so Text_Campo_2 comes before Text_Campo_10).
            novaLista = novaLista.OrderBy(x => x.name.Length).ThenBy(x => x.name).ToList();

            for (int i = 0; i < novaLista.Count; i++)
            {
                list.Add(novaLista[i]);
            }
        }

        // For colunas of at least 1, the array holds 12 × colunas texts.
        return list.ToArray();
    }
}
