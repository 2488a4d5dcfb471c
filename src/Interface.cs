/*
 * Draws a Unity immediate-mode GUI for a one-year financial planning exercise and keeps all of its
 * figures in a Manager object. The figures are spread over five tabs: an opening balance sheet,
 * monthly estimates with payment terms, investments and loans, a monthly cash flow and a closing
 * balance sheet. On each OnGUI pass the selected tab is drawn, whatever the user typed is parsed
 * by LerValor and written back into Manager fields, and then Manager's SetInitialValues and
 * UpdateValues are called. As a result, the read-only figures shown during a pass are the ones
 * left by those calls at the end of the previous pass. Start fills Manager with sample figures
 * through SetValues; the start screen either keeps them or overwrites part of them from
 * PlayerPrefs, and both of its buttons schedule SaveGameState to repeat. A pop-up window edits
 * lists of asset items and writes the summed worth of each list into the matching Manager total.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// As a MonoBehaviour, Unity calls Start once before the first OnGUI, and then calls OnGUI one or
/// more times per frame, once for each GUI event. Every member below is driven from those two entry
/// points, or from the invoke that the start screen schedules.
/// </summary>
public class Interface : MonoBehaviour {

	/* Variaveis Públicas */
	public Texture m_oLorrizoLogo;
	/// <summary>
	/// GUI.BeginScrollView returns the new offset and ItemWindow stores it back here, which is what
	/// lets the scroll position survive from pass to pass. All three item lists share this one
	/// offset, so switching category keeps the same scroll position.
	/// </summary>
	public Vector2 m_oScrollPosition = Vector2.zero;
	/* Variaveis Privadas */
	private Manager m_oManager;
	/// <summary>
	/// START is the enum's first member, so the field's default value shows the start screen first.
	/// No tab toggle leads back to START, so the start screen is seen only once per run.
	/// </summary>
	private m_EPanel m_eCurrentPanel;
	/// <summary>
	/// Selects which half of the cash flow tab is shown. It defaults to Entradas, its first member,
	/// and keeps its value while other tabs are open.
	/// </summary>
	private m_EFluxodeCaixa m_eCurrentFluxo;
	/// <summary>
	/// Tells ItemWindow which list to draw and sum. Each of the three asset buttons on the opening
	/// balance tab sets it together with the window title.
	/// </summary>
	private m_EItem m_eCurrentItem;
	/// <summary>
	/// This initial text is never shown, because the window opens only from an asset button, and
	/// each of those buttons sets the title first.
	/// </summary>
	private string m_strItemWindowTitle = "Moveis e Utencilios";
	/// <summary>
	/// Twelve names indexed 0 to 11, matching the month rows that the Estimativas, Investimentos
	/// and Fluxo de Caixa tabs draw from the Manager's month entries.
	/// </summary>
	private string[] m_vsMonths;
	/// <summary>
	/// While this is true, OnGUI opens the item window on every pass. An asset button sets it and
	/// the Concluir button inside the window clears it.
	/// </summary>
	private bool m_bnShowItemWindow;
	/// <summary>
	/// These three lists hold boxed SItem values, one per row of the item window. They exist only
	/// in this object: SaveGameState stores just the Manager totals derived from them, not the
	/// rows.
	/// </summary>
	private ArrayList m_vMaquinas;
	private ArrayList m_vMoveis;
	private ArrayList m_vInformatica;
	/// <summary>
	/// Loaded once in Start. The as cast leaves it null if the resource is missing or is not a
	/// Texture2D, in which case the window keeps no custom background.
	/// </summary>
	private Texture2D m_oBackground;

	/* Enumeradores */
	private enum m_EPanel{START, BalancoInicial, Estimativas, InvestimentosEmprestimos, FluxoDeCaixa, BalancoFinal}
	private enum m_EFluxodeCaixa{Entradas, Saidas}
	private enum m_EItem{Maquinas, Moveis, Informatica}

	/// <summary>
	/// A value type: reading one out of an ArrayList yields a copy. ItemWindow therefore builds a
	/// fresh SItem for each row and stores it back by index, rather than changing fields in place.
	/// A row is worth fValue times nQuantity.
	/// </summary>
	struct SItem
	{
		public string strName;
		public int nQuantity;
		public float fValue;
	}

	/// <summary>
	/// SetValues must run after the Manager is constructed, because it writes straight into Manager
	/// fields and month entries. It also runs before any OnGUI, so the first screen already holds
	/// the sample data.
	/// </summary>
	void Start () 
	{
		// The manager is built with 16 months: the 12 of the year, which the month names and the
		// panels' indices 0 through 11 show, and four more for what falls due up to 120 days later.
		m_oManager = new Manager (16);
		m_vsMonths = new string[12];
		m_vsMonths [0] = "Janeiro";
		m_vsMonths [1] = "Fevereiro";
		m_vsMonths [2] = "Março";
		m_vsMonths [3] = "Abril";
		m_vsMonths [4] = "Maio";
		m_vsMonths [5] = "Junho";
		m_vsMonths [6] = "Julho";
		m_vsMonths [7] = "Agosto";
		m_vsMonths [8] = "Setembro";
		m_vsMonths [9] = "Outubro";
		m_vsMonths [10] = "Novembro";
		m_vsMonths [11] = "Dezembro";

		// The three lists start empty, so the item window first opens with no rows, showing only
		// the Novo Item and Concluir buttons.
		m_vMaquinas = new ArrayList ();
		m_vMoveis = new ArrayList ();
		m_vInformatica = new ArrayList ();

		// The path is relative to a Resources folder and carries no file extension, which is the
		// form Resources.Load expects.
		m_oBackground = Resources.Load ("ArtsContents/Texture/Misc/TEX_nBlack", typeof(Texture2D)) as Texture2D;

		/* Inserindo os dados do Lab */
		SetValues ();
	}
	
	/// <summary>
	/// Because this runs once per GUI event, every statement here, including the two Manager calls
	/// at the end, runs several times per frame. The styles are rebuilt on each pass because
	/// GUI.skin can only be used from inside OnGUI. Order of work: the optional item window, the
	/// frame box, the selected tab's controls, and finally the Manager recomputation.
	/// </summary>
	void OnGUI () 
	{
		/* Tamanho e Posição das Janelas carregadas em abas Pop-up */
		GUIStyle oWindow = new GUIStyle (GUI.skin.window);
		// The texture is set for both the normal and the on state, so the window looks the same
		// whether or not it has focus.
		oWindow.normal.background = m_oBackground;
		oWindow.onNormal.background = m_oBackground;

		if (m_bnShowItemWindow == true) 
		{
			// The position is fixed at 230,100 and the size at 400 by 400. The rect that
			// GUI.Window returns goes only into this local variable, so the window is placed at
			// the same spot on every pass.
			Rect oItemWindowRec = new Rect (230, 100, 400, 400);
			// Window id 0 is the only window used. Unity draws windows above the ordinary
			// controls, so calling it ahead of the panel does not hide it behind the tab's fields.
			// ItemWindow is passed as the function that draws the window's contents.
			oItemWindowRec = GUI.Window (0, oItemWindowRec, ItemWindow, m_strItemWindowTitle, oWindow);
		}

		/* Caixa de Texto com Titulo do Lab */
		GUIStyle oTitleBoxStyle = new GUIStyle (GUI.skin.box);
		oTitleBoxStyle.alignment = TextAnchor.UpperCenter;
		oTitleBoxStyle.fontSize = 30;

		/* Estilos de GUI */
		GUIStyle oTitleStyle = new GUIStyle (GUI.skin.label);
		// The styles below are shared by every tab. oTitleStyle is for right-aligned row labels,
		// oTextStyle for value boxes, oSubTitleStyle for headings and oTotalStyle for bold column
		// heads and totals. oTextStyle is also given to read-only labels so that they look like
		// boxes.
		oTitleStyle.alignment = TextAnchor.MiddleRight;
		oTitleStyle.fontSize = 18;

		GUIStyle oTextStyle = new GUIStyle (GUI.skin.textField);
		oTextStyle.alignment = TextAnchor.MiddleCenter;
		oTextStyle.fontSize = 18;

		GUIStyle oSubTitleStyle = new GUIStyle (GUI.skin.label);
		oSubTitleStyle.alignment = TextAnchor.MiddleCenter;
		oSubTitleStyle.fontSize = 22;

		GUIStyle oTotalStyle = new GUIStyle (GUI.skin.label);
		oTotalStyle.fontStyle = FontStyle.Bold;
		oTotalStyle.alignment = TextAnchor.MiddleCenter;
		oTotalStyle.fontSize = 18;

		// Passed to GUI.Toggle so that the tab toggles are drawn as buttons. A toggle given true
		// is drawn pressed, which is how the current tab is marked.
		GUIStyle oPanelButton = new GUIStyle (GUI.skin.button);
		oPanelButton.fontSize = 18;
	
		// A frame inset 10 pixels from the screen edges, drawn on every tab and on the start
		// screen. It is recomputed from Screen.width and Screen.height on each pass, so it follows
		// window resizes.
		GUI.Box (new Rect (10, 7, (Screen.width-20), (Screen.height-20)), string.Empty);

		// One case draws per pass. When a toggle changes m_eCurrentPanel, the rest of the current
		// case still draws in that pass, and the new tab appears on the next one.
		switch (m_eCurrentPanel) 
		{

		// The opening balance tab. Assets are on the left and liabilities are anchored to the
		// right edge. Bancos, Aplicacoes and Pavilhao can be edited, the three asset totals open
		// the item window, and everything else is shown read-only.
		case m_EPanel.BalancoInicial:

		/* Botoes de Paineis */
		GUI.Toggle (new Rect (20, 10, 130, 45), true, "Balanço Inicial", oPanelButton);
		if(GUI.Toggle (new Rect (175, 10, 130, 45), false, "Estimativas", oPanelButton))
		{
			m_eCurrentPanel = m_EPanel.Estimativas;
		}
		if(GUI.Toggle (new Rect (330, 10, 130, 45), false, "Investimentos \ne Emprestimos", oPanelButton))
		{
			m_eCurrentPanel = m_EPanel.InvestimentosEmprestimos;
		}
		if(GUI.Toggle (new Rect (485, 10, 130, 45), false, "Fluxo de Caixa", oPanelButton))
		{
			m_eCurrentPanel = m_EPanel.FluxoDeCaixa;
		}
		// Anchored to the right edge: with a screen 800 pixels wide the Balanço Final toggle sits
		// at x = 650. The other four toggles sit 155 pixels apart from x = 20.
		if(GUI.Toggle (new Rect ((Screen.width-150), 10, 130, 45), false, "Balanço Final", oPanelButton))
		{
			m_eCurrentPanel = m_EPanel.BalancoFinal;
		}
		
		/* Classificacao Ativos */
		GUI.Label (new Rect (180, 50, 80, 30), "Ativos", oSubTitleStyle);
		// Asset rows are 30 pixels apart starting at y = 80, with labels ending at x = 215 and
		// value boxes starting at x = 220.
		GUI.Label (new Rect (30, 80, 185, 30), "Bancos:", oTitleStyle);
		GUI.Label (new Rect (30, 110, 185, 30), "Aplicacoes financeiras:", oTitleStyle);
		GUI.Label (new Rect (30, 140, 185, 30), "Duplicatas a receber:", oTitleStyle);
		GUI.Label (new Rect (30, 170, 185, 30), "Estoque:", oTitleStyle);
		GUI.Label (new Rect (30, 200, 185, 30), "Pavilhao industrial:", oTitleStyle);
		GUI.Label (new Rect (30, 230, 185, 30), "Maquinas:", oTitleStyle);
		GUI.Label (new Rect (30, 260, 185, 30), "Moveis e utencilios:", oTitleStyle);
		GUI.Label (new Rect (30, 290, 185, 30), "Informatica:", oTitleStyle);
		GUI.Label (new Rect (30, 320, 185, 30), "Total:", oTotalStyle);

		/* Ativos / Valores */
		m_oManager.m_fBancos = LerValor (GUI.TextField (new Rect (220, 80, 120, 30), m_oManager.m_fBancos.ToString ("N1"), oTextStyle), m_oManager.m_fBancos);
		m_oManager.m_fAplicacoes = LerValor (GUI.TextField (new Rect (220, 110, 120, 30), m_oManager.m_fAplicacoes.ToString ("N1"), oTextStyle), m_oManager.m_fAplicacoes);
		// Duplicatas and Estoque are labels styled as boxes, so they cannot be changed on this
		// tab. SetValues gives both of them 0.
		GUI.Label (new Rect (220, 140, 120, 30), m_oManager.m_fDuplicatasReceber.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect (220, 170, 120, 30), m_oManager.m_fEstoque.ToString ("N1"), oTextStyle);
		m_oManager.m_PavilhaoIndustrial = LerValor (GUI.TextField (new Rect (220, 200, 120, 30), m_oManager.m_PavilhaoIndustrial.ToString ("N1"), oTextStyle), m_oManager.m_PavilhaoIndustrial);
		// The three asset totals are drawn as buttons showing the current sum. A click selects the
		// list, sets the window title and opens the item window. The figure itself changes only
		// inside ItemWindow, where it is recomputed from the list's rows.
		if (GUI.Button (new Rect (220, 230, 120, 30), m_oManager.m_fMaquinas.ToString ("N1"), oTextStyle)) 
		{
			m_eCurrentItem = m_EItem.Maquinas;
			m_strItemWindowTitle = "Maquinas";
			m_bnShowItemWindow = true;
		}
		if (GUI.Button (new Rect (220, 260, 120, 30), m_oManager.m_fMoveisUtencilios.ToString ("N1"), oTextStyle)) 
		{
			m_eCurrentItem = m_EItem.Moveis;
			m_strItemWindowTitle = "Moveis e Utencilios";
			m_bnShowItemWindow = true;
		}
		if (GUI.Button (new Rect (220, 290, 120, 30), m_oManager.m_fInformatica.ToString ("N1"), oTextStyle)) 
		{
			m_eCurrentItem = m_EItem.Informatica;
			m_strItemWindowTitle = "Informatica";
			m_bnShowItemWindow = true;
		}
		// The returned text of this text field is discarded, so anything typed is replaced from
		// the Manager on the next pass. Every GUI.TextField whose result is not assigned behaves
		// this way, including all of those on the closing balance tab.
		GUI.TextField (new Rect (220, 320, 120, 30), m_oManager.m_fBalancoInicialAtivoTotal.ToString ("N1"), oTextStyle);

		/* Classificacao Passivo */
		GUI.Label (new Rect ((Screen.width-360+140), 50, 90, 30), "Passivos", oSubTitleStyle);
		GUI.Label (new Rect ((Screen.width-360), 80, 185, 30), "Fornecedores:", oTitleStyle);
		GUI.Label (new Rect ((Screen.width-360), 110, 185, 30), "Salarios + Encargos:", oTitleStyle);
		GUI.Label (new Rect ((Screen.width-360), 140, 185, 30), "Demais despesas:", oTitleStyle);
		GUI.Label (new Rect ((Screen.width-360), 170, 185, 30), "Impostos:", oTitleStyle);
		GUI.Label (new Rect ((Screen.width-360), 200, 185, 30), "Emprestimos:", oTitleStyle);
		GUI.Label (new Rect ((Screen.width-360+90), 230, 185, 30), "Patrimonio Liquido", oTotalStyle);
		GUI.Label (new Rect ((Screen.width-360), 260, 185, 30), "Capital:", oTitleStyle);
		GUI.Label (new Rect ((Screen.width-360), 290, 185, 30), "Resultado:", oTitleStyle);
		GUI.Label (new Rect ((Screen.width-360), 320, 185, 30), "Total:", oTotalStyle);

		/* Passivos / Valores */
		GUI.Label (new Rect ((Screen.width-360+190), 80, 120, 30), m_oManager.m_fFornecedores.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ((Screen.width-360+190), 110, 120, 30), m_oManager.m_fSalariosEncargos.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ((Screen.width-360+190), 140, 120, 30), m_oManager.m_fDemaisDespesas.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ((Screen.width-360+190), 170, 120, 30), m_oManager.m_fImpostos.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ((Screen.width-360+190), 200, 120, 30), m_oManager.m_fEmprestimos.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ((Screen.width-360+190), 260, 120, 30), m_oManager.m_fCapital.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ((Screen.width-360+190), 290, 120, 30), m_oManager.m_fResultado.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ((Screen.width-360+190), 320, 120, 30), m_oManager.m_fBalancoInicialPassivoTotal.ToString ("N1"), oTextStyle);

		break;

		// The estimates tab. Each kind of figure has a column, and each month has a row 30 pixels
		// apart from y = 80, so month i sits at y = 80 + 30 i and December (i = 11) lands at 410.
		// Below the month rows are the payment-term boxes, and at the bottom right are two single
		// rates.
		case m_EPanel.Estimativas:

		/* Botoes de Paineis */
		GUI.Toggle (new Rect (175, 10, 130, 45), true, "Estimativas", oPanelButton);
		if(GUI.Toggle (new Rect (20, 10, 130, 45), false, "Balanço Inicial", oPanelButton))
		{
			m_eCurrentPanel = m_EPanel.BalancoInicial;
		}
		if(GUI.Toggle (new Rect (330, 10, 130, 45), false, "Investimentos \ne Emprestimos", oPanelButton))
		{
			m_eCurrentPanel = m_EPanel.InvestimentosEmprestimos;
		}
		if(GUI.Toggle (new Rect (485, 10, 130, 45), false, "Fluxo de Caixa", oPanelButton))
		{
			m_eCurrentPanel = m_EPanel.FluxoDeCaixa;
		}
		if(GUI.Toggle (new Rect ((Screen.width-150), 10, 130, 45), false, "Balanço Final", oPanelButton))
		{
			m_eCurrentPanel = m_EPanel.BalancoFinal;
		}

		/* Estimativas de Receitas */
		GUI.Label (new Rect ( 120, 50, 85, 30), "Receitas", oTotalStyle);
		GUI.Label (new Rect ( 210, 50, 85, 30), "Compras", oTotalStyle);
		GUI.Label (new Rect ( 300, 50, 85, 30), "Estoque", oTotalStyle);
		GUI.Label (new Rect ( 390, 50, 85, 30), "Impostos", oTotalStyle);
		GUI.Label (new Rect ( 480, 50, 85, 30), "Despesas", oTotalStyle);
		GUI.Label (new Rect ( 570, 50, 85, 30), "Salarios", oTotalStyle);
		GUI.Label (new Rect ( 660, 50, 85, 30), "CMV", oTotalStyle);

		/* Valores das Receitas */
		m_oManager.m_AlMeses [0].m_fReceita = LerValor (GUI.TextField (new Rect (120, 80, 85, 30), m_oManager.m_AlMeses [0].m_fReceita.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [0].m_fReceita);
		m_oManager.m_AlMeses [1].m_fReceita = LerValor (GUI.TextField (new Rect (120, 110, 85, 30), m_oManager.m_AlMeses [1].m_fReceita.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [1].m_fReceita);
		m_oManager.m_AlMeses [2].m_fReceita = LerValor (GUI.TextField (new Rect (120, 140, 85, 30), m_oManager.m_AlMeses [2].m_fReceita.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [2].m_fReceita);
		m_oManager.m_AlMeses [3].m_fReceita = LerValor (GUI.TextField (new Rect (120, 170, 85, 30), m_oManager.m_AlMeses [3].m_fReceita.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [3].m_fReceita);
		m_oManager.m_AlMeses [4].m_fReceita = LerValor (GUI.TextField (new Rect (120, 200, 85, 30), m_oManager.m_AlMeses [4].m_fReceita.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [4].m_fReceita);
		m_oManager.m_AlMeses [5].m_fReceita = LerValor (GUI.TextField (new Rect (120, 230, 85, 30), m_oManager.m_AlMeses [5].m_fReceita.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [5].m_fReceita);
		m_oManager.m_AlMeses [6].m_fReceita = LerValor (GUI.TextField (new Rect (120, 260, 85, 30), m_oManager.m_AlMeses [6].m_fReceita.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [6].m_fReceita);
		m_oManager.m_AlMeses [7].m_fReceita = LerValor (GUI.TextField (new Rect (120, 290, 85, 30), m_oManager.m_AlMeses [7].m_fReceita.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [7].m_fReceita);
		m_oManager.m_AlMeses [8].m_fReceita = LerValor (GUI.TextField (new Rect (120, 320, 85, 30), m_oManager.m_AlMeses [8].m_fReceita.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [8].m_fReceita);
		m_oManager.m_AlMeses [9].m_fReceita = LerValor (GUI.TextField (new Rect (120, 350, 85, 30), m_oManager.m_AlMeses [9].m_fReceita.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [9].m_fReceita);
		m_oManager.m_AlMeses [10].m_fReceita = LerValor (GUI.TextField (new Rect (120, 380, 85, 30), m_oManager.m_AlMeses [10].m_fReceita.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [10].m_fReceita);
		m_oManager.m_AlMeses [11].m_fReceita = LerValor (GUI.TextField (new Rect (120, 410, 85, 30), m_oManager.m_AlMeses [11].m_fReceita.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [11].m_fReceita);
		// Payment terms are stored as fractions and edited as percentages: 0.15 is shown as 15.0,
		// and typing 20 stores 0.2. When the text does not parse, LerValor returns the fallback it
		// was given, the fraction times 100, and dividing by 100 restores the stored fraction;
		// that only works because the fallback is scaled the same way as the text. The five term
		// boxes sit at y = 460, 486, 512, 538 and 564.
		m_oManager.m_stReceita.fVista = LerValor (GUI.TextField (new Rect (120, 460, 85, 25), (m_oManager.m_stReceita.fVista*100).ToString("N1"), oTextStyle), m_oManager.m_stReceita.fVista*100)/100;
		m_oManager.m_stReceita.f30Dias = LerValor (GUI.TextField (new Rect (120, 486, 85, 25), (m_oManager.m_stReceita.f30Dias*100).ToString("N1"), oTextStyle), m_oManager.m_stReceita.f30Dias*100)/100;
		m_oManager.m_stReceita.f60Dias = LerValor (GUI.TextField (new Rect (120, 512, 85, 25), (m_oManager.m_stReceita.f60Dias*100).ToString("N1"), oTextStyle), m_oManager.m_stReceita.f60Dias*100)/100;
		m_oManager.m_stReceita.f90Dias = LerValor (GUI.TextField (new Rect (120, 538, 85, 25), (m_oManager.m_stReceita.f90Dias*100).ToString("N1"), oTextStyle), m_oManager.m_stReceita.f90Dias*100)/100;
		m_oManager.m_stReceita.f120Dias = LerValor (GUI.TextField (new Rect (120, 564, 85, 25), (m_oManager.m_stReceita.f120Dias*100).ToString("N1"), oTextStyle), m_oManager.m_stReceita.f120Dias*100)/100;

		/* Valores das Compras */
		m_oManager.m_AlMeses [0].m_fCompra = LerValor (GUI.TextField (new Rect (210, 80, 85, 30), m_oManager.m_AlMeses [0].m_fCompra.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [0].m_fCompra);
		m_oManager.m_AlMeses [1].m_fCompra = LerValor (GUI.TextField (new Rect (210, 110, 85, 30), m_oManager.m_AlMeses [1].m_fCompra.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [1].m_fCompra);
		m_oManager.m_AlMeses [2].m_fCompra = LerValor (GUI.TextField (new Rect (210, 140, 85, 30), m_oManager.m_AlMeses [2].m_fCompra.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [2].m_fCompra);
		m_oManager.m_AlMeses [3].m_fCompra = LerValor (GUI.TextField (new Rect (210, 170, 85, 30), m_oManager.m_AlMeses [3].m_fCompra.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [3].m_fCompra);
		m_oManager.m_AlMeses [4].m_fCompra = LerValor (GUI.TextField (new Rect (210, 200, 85, 30), m_oManager.m_AlMeses [4].m_fCompra.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [4].m_fCompra);
		m_oManager.m_AlMeses [5].m_fCompra = LerValor (GUI.TextField (new Rect (210, 230, 85, 30), m_oManager.m_AlMeses [5].m_fCompra.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [5].m_fCompra);
		m_oManager.m_AlMeses [6].m_fCompra = LerValor (GUI.TextField (new Rect (210, 260, 85, 30), m_oManager.m_AlMeses [6].m_fCompra.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [6].m_fCompra);
		m_oManager.m_AlMeses [7].m_fCompra = LerValor (GUI.TextField (new Rect (210, 290, 85, 30), m_oManager.m_AlMeses [7].m_fCompra.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [7].m_fCompra);
		m_oManager.m_AlMeses [8].m_fCompra = LerValor (GUI.TextField (new Rect (210, 320, 85, 30), m_oManager.m_AlMeses [8].m_fCompra.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [8].m_fCompra);
		m_oManager.m_AlMeses [9].m_fCompra = LerValor (GUI.TextField (new Rect (210, 350, 85, 30), m_oManager.m_AlMeses [9].m_fCompra.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [9].m_fCompra);
		m_oManager.m_AlMeses [10].m_fCompra = LerValor (GUI.TextField (new Rect (210, 380, 85, 30), m_oManager.m_AlMeses [10].m_fCompra.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [10].m_fCompra);
		m_oManager.m_AlMeses [11].m_fCompra = LerValor (GUI.TextField (new Rect (210, 410, 85, 30), m_oManager.m_AlMeses [11].m_fCompra.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [11].m_fCompra);
		m_oManager.m_stCompra.fVista = LerValor (GUI.TextField (new Rect (210, 460, 85, 25), (m_oManager.m_stCompra.fVista*100).ToString("N1"), oTextStyle), m_oManager.m_stCompra.fVista*100)/100;
		m_oManager.m_stCompra.f30Dias = LerValor (GUI.TextField (new Rect (210, 486, 85, 25), (m_oManager.m_stCompra.f30Dias*100).ToString("N1"), oTextStyle), m_oManager.m_stCompra.f30Dias*100)/100;
		m_oManager.m_stCompra.f60Dias = LerValor (GUI.TextField (new Rect (210, 512, 85, 25), (m_oManager.m_stCompra.f60Dias*100).ToString("N1"), oTextStyle), m_oManager.m_stCompra.f60Dias*100)/100;
		m_oManager.m_stCompra.f90Dias = LerValor (GUI.TextField (new Rect (210, 538, 85, 25), (m_oManager.m_stCompra.f90Dias*100).ToString("N1"), oTextStyle), m_oManager.m_stCompra.f90Dias*100)/100;
		m_oManager.m_stCompra.f120Dias = LerValor (GUI.TextField (new Rect (210, 564, 85, 25), (m_oManager.m_stCompra.f120Dias*100).ToString("N1"), oTextStyle), m_oManager.m_stCompra.f120Dias*100)/100;

		/* Valores do Estoque */
		GUI.Label (new Rect ( 300, 80, 85, 30), m_oManager.m_AlMeses [0].m_fEstoque.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 300, 110, 85, 30), m_oManager.m_AlMeses [1].m_fEstoque.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 300, 140, 85, 30), m_oManager.m_AlMeses [2].m_fEstoque.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 300, 170, 85, 30), m_oManager.m_AlMeses [3].m_fEstoque.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 300, 200, 85, 30), m_oManager.m_AlMeses [4].m_fEstoque.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 300, 230, 85, 30), m_oManager.m_AlMeses [5].m_fEstoque.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 300, 260, 85, 30), m_oManager.m_AlMeses [6].m_fEstoque.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 300, 290, 85, 30), m_oManager.m_AlMeses [7].m_fEstoque.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 300, 320, 85, 30), m_oManager.m_AlMeses [8].m_fEstoque.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 300, 350, 85, 30), m_oManager.m_AlMeses [9].m_fEstoque.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 300, 380, 85, 30), m_oManager.m_AlMeses [10].m_fEstoque.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 300, 410, 85, 30), m_oManager.m_AlMeses [11].m_fEstoque.ToString ("N1"), oTextStyle);

		/* Valores do Imposto */
		GUI.Label (new Rect ( 390, 80, 85, 30), m_oManager.m_AlMeses [0].m_fImposto.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 390, 110, 85, 30), m_oManager.m_AlMeses [1].m_fImposto.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 390, 140, 85, 30), m_oManager.m_AlMeses [2].m_fImposto.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 390, 170, 85, 30), m_oManager.m_AlMeses [3].m_fImposto.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 390, 200, 85, 30), m_oManager.m_AlMeses [4].m_fImposto.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 390, 230, 85, 30), m_oManager.m_AlMeses [5].m_fImposto.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 390, 260, 85, 30), m_oManager.m_AlMeses [6].m_fImposto.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 390, 290, 85, 30), m_oManager.m_AlMeses [7].m_fImposto.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 390, 320, 85, 30), m_oManager.m_AlMeses [8].m_fImposto.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 390, 350, 85, 30), m_oManager.m_AlMeses [9].m_fImposto.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 390, 380, 85, 30), m_oManager.m_AlMeses [10].m_fImposto.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 390, 410, 85, 30), m_oManager.m_AlMeses [11].m_fImposto.ToString ("N1"), oTextStyle);
		m_oManager.m_stImposto.fVista = LerValor (GUI.TextField (new Rect (390, 460, 85, 25), (m_oManager.m_stImposto.fVista*100).ToString("N1"), oTextStyle), m_oManager.m_stImposto.fVista*100)/100;
		m_oManager.m_stImposto.f30Dias = LerValor (GUI.TextField (new Rect (390, 486, 85, 25), (m_oManager.m_stImposto.f30Dias*100).ToString("N1"), oTextStyle), m_oManager.m_stImposto.f30Dias*100)/100;

		/* Valores da Despesa */
		m_oManager.m_AlMeses [0].m_fDespesaComAluguel = LerValor (GUI.TextField (new Rect (480, 80, 85, 30), m_oManager.m_AlMeses [0].m_fDespesaComAluguel.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [0].m_fDespesaComAluguel);
		m_oManager.m_AlMeses [1].m_fDespesaComAluguel = LerValor (GUI.TextField (new Rect (480, 110, 85, 30), m_oManager.m_AlMeses [1].m_fDespesaComAluguel.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [1].m_fDespesaComAluguel);
		m_oManager.m_AlMeses [2].m_fDespesaComAluguel = LerValor (GUI.TextField (new Rect (480, 140, 85, 30), m_oManager.m_AlMeses [2].m_fDespesaComAluguel.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [2].m_fDespesaComAluguel);
		m_oManager.m_AlMeses [3].m_fDespesaComAluguel = LerValor (GUI.TextField (new Rect (480, 170, 85, 30), m_oManager.m_AlMeses [3].m_fDespesaComAluguel.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [3].m_fDespesaComAluguel);
		m_oManager.m_AlMeses [4].m_fDespesaComAluguel = LerValor (GUI.TextField (new Rect (480, 200, 85, 30), m_oManager.m_AlMeses [4].m_fDespesaComAluguel.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [4].m_fDespesaComAluguel);
		m_oManager.m_AlMeses [5].m_fDespesaComAluguel = LerValor (GUI.TextField (new Rect (480, 230, 85, 30), m_oManager.m_AlMeses [5].m_fDespesaComAluguel.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [5].m_fDespesaComAluguel);
		m_oManager.m_AlMeses [6].m_fDespesaComAluguel = LerValor (GUI.TextField (new Rect (480, 260, 85, 30), m_oManager.m_AlMeses [6].m_fDespesaComAluguel.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [6].m_fDespesaComAluguel);
		m_oManager.m_AlMeses [7].m_fDespesaComAluguel = LerValor (GUI.TextField (new Rect (480, 290, 85, 30), m_oManager.m_AlMeses [7].m_fDespesaComAluguel.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [7].m_fDespesaComAluguel);
		m_oManager.m_AlMeses [8].m_fDespesaComAluguel = LerValor (GUI.TextField (new Rect (480, 320, 85, 30), m_oManager.m_AlMeses [8].m_fDespesaComAluguel.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [8].m_fDespesaComAluguel);
		m_oManager.m_AlMeses [9].m_fDespesaComAluguel = LerValor (GUI.TextField (new Rect (480, 350, 85, 30), m_oManager.m_AlMeses [9].m_fDespesaComAluguel.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [9].m_fDespesaComAluguel);
		m_oManager.m_AlMeses [10].m_fDespesaComAluguel = LerValor (GUI.TextField (new Rect (480, 380, 85, 30), m_oManager.m_AlMeses [10].m_fDespesaComAluguel.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [10].m_fDespesaComAluguel);
		m_oManager.m_AlMeses [11].m_fDespesaComAluguel = LerValor (GUI.TextField (new Rect (480, 410, 85, 30), m_oManager.m_AlMeses [11].m_fDespesaComAluguel.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [11].m_fDespesaComAluguel);
		m_oManager.m_stDespesa.fVista = LerValor (GUI.TextField (new Rect (480, 460, 85, 25), (m_oManager.m_stDespesa.fVista*100).ToString("N1"), oTextStyle), m_oManager.m_stDespesa.fVista*100)/100;
		m_oManager.m_stDespesa.f30Dias = LerValor (GUI.TextField (new Rect (480, 486, 85, 25), (m_oManager.m_stDespesa.f30Dias*100).ToString("N1"), oTextStyle), m_oManager.m_stDespesa.f30Dias*100)/100;

		/* Valores do Salario e Encargos */
		m_oManager.m_AlMeses [0].m_fSalarioEncargos = LerValor (GUI.TextField (new Rect (570, 80, 85, 30), m_oManager.m_AlMeses [0].m_fSalarioEncargos.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [0].m_fSalarioEncargos);
		m_oManager.m_AlMeses [1].m_fSalarioEncargos = LerValor (GUI.TextField (new Rect (570, 110, 85, 30), m_oManager.m_AlMeses [1].m_fSalarioEncargos.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [1].m_fSalarioEncargos);
		m_oManager.m_AlMeses [2].m_fSalarioEncargos = LerValor (GUI.TextField (new Rect (570, 140, 85, 30), m_oManager.m_AlMeses [2].m_fSalarioEncargos.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [2].m_fSalarioEncargos);
		m_oManager.m_AlMeses [3].m_fSalarioEncargos = LerValor (GUI.TextField (new Rect (570, 170, 85, 30), m_oManager.m_AlMeses [3].m_fSalarioEncargos.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [3].m_fSalarioEncargos);
		m_oManager.m_AlMeses [4].m_fSalarioEncargos = LerValor (GUI.TextField (new Rect (570, 200, 85, 30), m_oManager.m_AlMeses [4].m_fSalarioEncargos.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [4].m_fSalarioEncargos);
		m_oManager.m_AlMeses [5].m_fSalarioEncargos = LerValor (GUI.TextField (new Rect (570, 230, 85, 30), m_oManager.m_AlMeses [5].m_fSalarioEncargos.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [5].m_fSalarioEncargos);
		m_oManager.m_AlMeses [6].m_fSalarioEncargos = LerValor (GUI.TextField (new Rect (570, 260, 85, 30), m_oManager.m_AlMeses [6].m_fSalarioEncargos.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [6].m_fSalarioEncargos);
		m_oManager.m_AlMeses [7].m_fSalarioEncargos = LerValor (GUI.TextField (new Rect (570, 290, 85, 30), m_oManager.m_AlMeses [7].m_fSalarioEncargos.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [7].m_fSalarioEncargos);
		m_oManager.m_AlMeses [8].m_fSalarioEncargos = LerValor (GUI.TextField (new Rect (570, 320, 85, 30), m_oManager.m_AlMeses [8].m_fSalarioEncargos.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [8].m_fSalarioEncargos);
		m_oManager.m_AlMeses [9].m_fSalarioEncargos = LerValor (GUI.TextField (new Rect (570, 350, 85, 30), m_oManager.m_AlMeses [9].m_fSalarioEncargos.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [9].m_fSalarioEncargos);
		m_oManager.m_AlMeses [10].m_fSalarioEncargos = LerValor (GUI.TextField (new Rect (570, 380, 85, 30), m_oManager.m_AlMeses [10].m_fSalarioEncargos.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [10].m_fSalarioEncargos);
		m_oManager.m_AlMeses [11].m_fSalarioEncargos = LerValor (GUI.TextField (new Rect (570, 410, 85, 30), m_oManager.m_AlMeses [11].m_fSalarioEncargos.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [11].m_fSalarioEncargos);
		m_oManager.m_stSalarioEncargos.fVista = LerValor (GUI.TextField (new Rect (570, 460, 85, 25), (m_oManager.m_stSalarioEncargos.fVista*100).ToString("N1"), oTextStyle), m_oManager.m_stSalarioEncargos.fVista*100)/100;
		m_oManager.m_stSalarioEncargos.f30Dias = LerValor (GUI.TextField (new Rect (570, 486, 85, 25), (m_oManager.m_stSalarioEncargos.f30Dias*100).ToString("N1"), oTextStyle), m_oManager.m_stSalarioEncargos.f30Dias*100)/100;

		/* Valores do CMV */
		GUI.Label (new Rect ( 660, 80, 85, 30), m_oManager.m_AlMeses [0].m_fCMV.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 660, 110, 85, 30), m_oManager.m_AlMeses [1].m_fCMV.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 660, 140, 85, 30), m_oManager.m_AlMeses [2].m_fCMV.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 660, 170, 85, 30), m_oManager.m_AlMeses [3].m_fCMV.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 660, 200, 85, 30), m_oManager.m_AlMeses [4].m_fCMV.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 660, 230, 85, 30), m_oManager.m_AlMeses [5].m_fCMV.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 660, 260, 85, 30), m_oManager.m_AlMeses [6].m_fCMV.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 660, 290, 85, 30), m_oManager.m_AlMeses [7].m_fCMV.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 660, 320, 85, 30), m_oManager.m_AlMeses [8].m_fCMV.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 660, 350, 85, 30), m_oManager.m_AlMeses [9].m_fCMV.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 660, 380, 85, 30), m_oManager.m_AlMeses [10].m_fCMV.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 660, 410, 85, 30), m_oManager.m_AlMeses [11].m_fCMV.ToString ("N1"), oTextStyle);

		/* Meses e sua Relação com Pagamentos */
		GUI.Label (new Rect ( 20, 80, 90, 30), m_vsMonths[0] , oTitleStyle);
		GUI.Label (new Rect ( 20, 110, 90, 30), m_vsMonths[1], oTitleStyle);
		GUI.Label (new Rect ( 20, 140, 90, 30), m_vsMonths[2], oTitleStyle);
		GUI.Label (new Rect ( 20, 170, 90, 30), m_vsMonths[3], oTitleStyle);
		GUI.Label (new Rect ( 20, 200, 90, 30), m_vsMonths[4], oTitleStyle);
		GUI.Label (new Rect ( 20, 230, 90, 30), m_vsMonths[5], oTitleStyle);
		GUI.Label (new Rect ( 20, 260, 90, 30), m_vsMonths[6], oTitleStyle);
		GUI.Label (new Rect ( 20, 290, 90, 30), m_vsMonths[7], oTitleStyle);
		GUI.Label (new Rect ( 20, 320, 90, 30), m_vsMonths[8], oTitleStyle);
		GUI.Label (new Rect ( 20, 350, 90, 30), m_vsMonths[9], oTitleStyle);
		GUI.Label (new Rect ( 20, 380, 90, 30), m_vsMonths[10], oTitleStyle);
		GUI.Label (new Rect ( 20, 410, 90, 30), m_vsMonths[11], oTitleStyle);
		// These labels head the term boxes. Receitas and Compras fill all five rows, while
		// Impostos, Despesas and Salarios fill only the first two.
		GUI.Label (new Rect ( 20, 434, 150, 30), "Condiçoes(%)", oTotalStyle);
		GUI.Label (new Rect ( 20, 460, 90, 30), "a vista", oTitleStyle);
		GUI.Label (new Rect ( 20, 485, 90, 30), "30 Dias", oTitleStyle);
		GUI.Label (new Rect ( 20, 510, 90, 30), "60 Dias", oTitleStyle);
		GUI.Label (new Rect ( 20, 535, 90, 30), "90 Dias", oTitleStyle);
		GUI.Label (new Rect ( 20, 560, 90, 30), "120 Dias", oTitleStyle);

		/* Outras Porcentagens Importantes */
		GUI.Label (new Rect ( 660, 440, 120, 30), "Imposto (%)", oTotalStyle);
		// Two single rates, edited as percentages in the same way as the terms. SetValues gives
		// 0.06 and 0.45, which are shown as 6.0 and 45.0. Neither rate is among SaveGameState's
		// keys.
		m_oManager.m_fImpostoPercentual = LerValor (GUI.TextField (new Rect (680, 470, 85, 25), (m_oManager.m_fImpostoPercentual*100).ToString("N1"), oTextStyle), m_oManager.m_fImpostoPercentual*100)/100;
		GUI.Label (new Rect ( 660, 510, 100, 30), "CMV (%)", oTotalStyle);
		m_oManager.m_fCMVPercentual = LerValor (GUI.TextField (new Rect (680, 540, 85, 25), (m_oManager.m_fCMVPercentual*100).ToString("N1"), oTextStyle), m_oManager.m_fCMVPercentual*100)/100;

		break;

		// The investments and loans tab. There are twelve month rows 30 pixels apart from y = 100.
		// The columns are three kinds of investment, then loans and applications, each entered per
		// month beside a read-only accumulated figure. The two interest rates sit below the rows.
		case m_EPanel.InvestimentosEmprestimos:

		/* Botoes de Paineis */
		GUI.Toggle (new Rect (330, 10, 130, 45), true, "Investimentos \ne Emprestimos", oPanelButton);
		if(GUI.Toggle (new Rect (175, 10, 130, 45), false, "Estimativas", oPanelButton))
		{
			m_eCurrentPanel = m_EPanel.Estimativas;
		}
		if(GUI.Toggle (new Rect (20, 10, 130, 45), false, "Balanço Inicial", oPanelButton))
		{
			m_eCurrentPanel = m_EPanel.BalancoInicial;
		}
		if(GUI.Toggle (new Rect (485, 10, 130, 45), false, "Fluxo de Caixa", oPanelButton))
		{
			m_eCurrentPanel = m_EPanel.FluxoDeCaixa;
		}
		if(GUI.Toggle (new Rect ((Screen.width-150), 10, 130, 45), false, "Balanço Final", oPanelButton))
		{
			m_eCurrentPanel = m_EPanel.BalancoFinal;
		}

		/* Titulos */
		GUI.Label (new Rect ( 110, 60, 130, 40), "Investimento Moveis", oTotalStyle);
		GUI.Label (new Rect ( 224, 60, 130, 40), "Investimento Informatica", oTotalStyle);
		GUI.Label (new Rect ( 340, 60, 130, 40), "Investimento Imoveis", oTotalStyle);
		// The newline splits the heading into two lines, and the tabs spread Mes and Acum. over
		// the monthly box and the accumulated label beneath them.
		GUI.Label (new Rect ( 480, 60, 130, 40), "Emprestimo\nMes\t\tAcum.", oTotalStyle);
		GUI.Label (new Rect ( 640, 60, 130, 40), "Aplicacoes\nMes\t\tAcum.", oTotalStyle);

		/* Meses */
		GUI.Label (new Rect ( 20, 100, 90, 30), m_vsMonths[0] , oTitleStyle);
		GUI.Label (new Rect ( 20, 130, 90, 30), m_vsMonths[1], oTitleStyle);
		GUI.Label (new Rect ( 20, 160, 90, 30), m_vsMonths[2], oTitleStyle);
		GUI.Label (new Rect ( 20, 190, 90, 30), m_vsMonths[3], oTitleStyle);
		GUI.Label (new Rect ( 20, 220, 90, 30), m_vsMonths[4], oTitleStyle);
		GUI.Label (new Rect ( 20, 250, 90, 30), m_vsMonths[5], oTitleStyle);
		GUI.Label (new Rect ( 20, 280, 90, 30), m_vsMonths[6], oTitleStyle);
		GUI.Label (new Rect ( 20, 310, 90, 30), m_vsMonths[7], oTitleStyle);
		GUI.Label (new Rect ( 20, 340, 90, 30), m_vsMonths[8], oTitleStyle);
		GUI.Label (new Rect ( 20, 370, 90, 30), m_vsMonths[9], oTitleStyle);
		GUI.Label (new Rect ( 20, 400, 90, 30), m_vsMonths[10], oTitleStyle);
		GUI.Label (new Rect ( 20, 430, 90, 30), m_vsMonths[11], oTitleStyle);

		/* Investimentos, Emprestimos e Aplicacoes */
		m_oManager.m_AlMeses [0].m_fInvestimentoEquipamento = LerValor (GUI.TextField (new Rect ( 135, 100, 85, 30), m_oManager.m_AlMeses [0].m_fInvestimentoEquipamento.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [0].m_fInvestimentoEquipamento);
		m_oManager.m_AlMeses [1].m_fInvestimentoEquipamento = LerValor (GUI.TextField (new Rect ( 135, 130, 85, 30), m_oManager.m_AlMeses [1].m_fInvestimentoEquipamento.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [1].m_fInvestimentoEquipamento);
		m_oManager.m_AlMeses [2].m_fInvestimentoEquipamento = LerValor (GUI.TextField (new Rect ( 135, 160, 85, 30), m_oManager.m_AlMeses [2].m_fInvestimentoEquipamento.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [2].m_fInvestimentoEquipamento);
		m_oManager.m_AlMeses [3].m_fInvestimentoEquipamento = LerValor (GUI.TextField (new Rect ( 135, 190, 85, 30), m_oManager.m_AlMeses [3].m_fInvestimentoEquipamento.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [3].m_fInvestimentoEquipamento);
		m_oManager.m_AlMeses [4].m_fInvestimentoEquipamento = LerValor (GUI.TextField (new Rect ( 135, 220, 85, 30), m_oManager.m_AlMeses [4].m_fInvestimentoEquipamento.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [4].m_fInvestimentoEquipamento);
		m_oManager.m_AlMeses [5].m_fInvestimentoEquipamento = LerValor (GUI.TextField (new Rect ( 135, 250, 85, 30), m_oManager.m_AlMeses [5].m_fInvestimentoEquipamento.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [5].m_fInvestimentoEquipamento);
		m_oManager.m_AlMeses [6].m_fInvestimentoEquipamento = LerValor (GUI.TextField (new Rect ( 135, 280, 85, 30), m_oManager.m_AlMeses [6].m_fInvestimentoEquipamento.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [6].m_fInvestimentoEquipamento);
		m_oManager.m_AlMeses [7].m_fInvestimentoEquipamento = LerValor (GUI.TextField (new Rect ( 135, 310, 85, 30), m_oManager.m_AlMeses [7].m_fInvestimentoEquipamento.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [7].m_fInvestimentoEquipamento);
		m_oManager.m_AlMeses [8].m_fInvestimentoEquipamento = LerValor (GUI.TextField (new Rect ( 135, 340, 85, 30), m_oManager.m_AlMeses [8].m_fInvestimentoEquipamento.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [8].m_fInvestimentoEquipamento);
		m_oManager.m_AlMeses [9].m_fInvestimentoEquipamento = LerValor (GUI.TextField (new Rect ( 135, 370, 85, 30), m_oManager.m_AlMeses [9].m_fInvestimentoEquipamento.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [9].m_fInvestimentoEquipamento);
		m_oManager.m_AlMeses [10].m_fInvestimentoEquipamento = LerValor (GUI.TextField (new Rect ( 135, 400, 85, 30), m_oManager.m_AlMeses [10].m_fInvestimentoEquipamento.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [10].m_fInvestimentoEquipamento);
		m_oManager.m_AlMeses [11].m_fInvestimentoEquipamento = LerValor (GUI.TextField (new Rect ( 135, 430, 85, 30), m_oManager.m_AlMeses [11].m_fInvestimentoEquipamento.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [11].m_fInvestimentoEquipamento);

		// Informatica investment per month, at x = 260. This is a monthly input, separate from the
		// Informatica asset total that the item window computes.
		m_oManager.m_AlMeses [0].m_fInvestimentoInformatica = LerValor (GUI.TextField (new Rect ( 260, 100, 85, 30), m_oManager.m_AlMeses [0].m_fInvestimentoInformatica.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [0].m_fInvestimentoInformatica);
		m_oManager.m_AlMeses [1].m_fInvestimentoInformatica = LerValor (GUI.TextField (new Rect ( 260, 130, 85, 30), m_oManager.m_AlMeses [1].m_fInvestimentoInformatica.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [1].m_fInvestimentoInformatica);
		m_oManager.m_AlMeses [2].m_fInvestimentoInformatica = LerValor (GUI.TextField (new Rect ( 260, 160, 85, 30), m_oManager.m_AlMeses [2].m_fInvestimentoInformatica.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [2].m_fInvestimentoInformatica);
		m_oManager.m_AlMeses [3].m_fInvestimentoInformatica = LerValor (GUI.TextField (new Rect ( 260, 190, 85, 30), m_oManager.m_AlMeses [3].m_fInvestimentoInformatica.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [3].m_fInvestimentoInformatica);
		m_oManager.m_AlMeses [4].m_fInvestimentoInformatica = LerValor (GUI.TextField (new Rect ( 260, 220, 85, 30), m_oManager.m_AlMeses [4].m_fInvestimentoInformatica.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [4].m_fInvestimentoInformatica);
		m_oManager.m_AlMeses [5].m_fInvestimentoInformatica = LerValor (GUI.TextField (new Rect ( 260, 250, 85, 30), m_oManager.m_AlMeses [5].m_fInvestimentoInformatica.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [5].m_fInvestimentoInformatica);
		m_oManager.m_AlMeses [6].m_fInvestimentoInformatica = LerValor (GUI.TextField (new Rect ( 260, 280, 85, 30), m_oManager.m_AlMeses [6].m_fInvestimentoInformatica.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [6].m_fInvestimentoInformatica);
		m_oManager.m_AlMeses [7].m_fInvestimentoInformatica = LerValor (GUI.TextField (new Rect ( 260, 310, 85, 30), m_oManager.m_AlMeses [7].m_fInvestimentoInformatica.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [7].m_fInvestimentoInformatica);
		m_oManager.m_AlMeses [8].m_fInvestimentoInformatica = LerValor (GUI.TextField (new Rect ( 260, 340, 85, 30), m_oManager.m_AlMeses [8].m_fInvestimentoInformatica.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [8].m_fInvestimentoInformatica);
		m_oManager.m_AlMeses [9].m_fInvestimentoInformatica = LerValor (GUI.TextField (new Rect ( 260, 370, 85, 30), m_oManager.m_AlMeses [9].m_fInvestimentoInformatica.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [9].m_fInvestimentoInformatica);
		m_oManager.m_AlMeses [10].m_fInvestimentoInformatica = LerValor (GUI.TextField (new Rect ( 260, 400, 85, 30), m_oManager.m_AlMeses [10].m_fInvestimentoInformatica.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [10].m_fInvestimentoInformatica);
		m_oManager.m_AlMeses [11].m_fInvestimentoInformatica = LerValor (GUI.TextField (new Rect ( 260, 430, 85, 30), m_oManager.m_AlMeses [11].m_fInvestimentoInformatica.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [11].m_fInvestimentoInformatica);

		// Property investment per month, at x = 365. SetValues does not set any month of this
		// column.
		m_oManager.m_AlMeses [0].m_fInvestimentoImoveis = LerValor (GUI.TextField (new Rect ( 365, 100, 85, 30), m_oManager.m_AlMeses [0].m_fInvestimentoImoveis.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [0].m_fInvestimentoImoveis);
		m_oManager.m_AlMeses [1].m_fInvestimentoImoveis = LerValor (GUI.TextField (new Rect ( 365, 130, 85, 30), m_oManager.m_AlMeses [1].m_fInvestimentoImoveis.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [1].m_fInvestimentoImoveis);
		m_oManager.m_AlMeses [2].m_fInvestimentoImoveis = LerValor (GUI.TextField (new Rect ( 365, 160, 85, 30), m_oManager.m_AlMeses [2].m_fInvestimentoImoveis.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [2].m_fInvestimentoImoveis);
		m_oManager.m_AlMeses [3].m_fInvestimentoImoveis = LerValor (GUI.TextField (new Rect ( 365, 190, 85, 30), m_oManager.m_AlMeses [3].m_fInvestimentoImoveis.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [3].m_fInvestimentoImoveis);
		m_oManager.m_AlMeses [4].m_fInvestimentoImoveis = LerValor (GUI.TextField (new Rect ( 365, 220, 85, 30), m_oManager.m_AlMeses [4].m_fInvestimentoImoveis.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [4].m_fInvestimentoImoveis);
		m_oManager.m_AlMeses [5].m_fInvestimentoImoveis = LerValor (GUI.TextField (new Rect ( 365, 250, 85, 30), m_oManager.m_AlMeses [5].m_fInvestimentoImoveis.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [5].m_fInvestimentoImoveis);
		m_oManager.m_AlMeses [6].m_fInvestimentoImoveis = LerValor (GUI.TextField (new Rect ( 365, 280, 85, 30), m_oManager.m_AlMeses [6].m_fInvestimentoImoveis.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [6].m_fInvestimentoImoveis);
		m_oManager.m_AlMeses [7].m_fInvestimentoImoveis = LerValor (GUI.TextField (new Rect ( 365, 310, 85, 30), m_oManager.m_AlMeses [7].m_fInvestimentoImoveis.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [7].m_fInvestimentoImoveis);
		m_oManager.m_AlMeses [8].m_fInvestimentoImoveis = LerValor (GUI.TextField (new Rect ( 365, 340, 85, 30), m_oManager.m_AlMeses [8].m_fInvestimentoImoveis.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [8].m_fInvestimentoImoveis);
		m_oManager.m_AlMeses [9].m_fInvestimentoImoveis = LerValor (GUI.TextField (new Rect ( 365, 370, 85, 30), m_oManager.m_AlMeses [9].m_fInvestimentoImoveis.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [9].m_fInvestimentoImoveis);
		m_oManager.m_AlMeses [10].m_fInvestimentoImoveis = LerValor (GUI.TextField (new Rect ( 365, 400, 85, 30), m_oManager.m_AlMeses [10].m_fInvestimentoImoveis.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [10].m_fInvestimentoImoveis);
		m_oManager.m_AlMeses [11].m_fInvestimentoImoveis = LerValor (GUI.TextField (new Rect ( 365, 430, 85, 30), m_oManager.m_AlMeses [11].m_fInvestimentoImoveis.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [11].m_fInvestimentoImoveis);

		// Monthly loan amounts are entered at x = 454. The accumulated column beside them is read
		// from the Manager and is never written by this class.
		m_oManager.m_AlMeses [0].m_fEmprestimo = LerValor (GUI.TextField (new Rect ( 454, 100, 85, 30), m_oManager.m_AlMeses [0].m_fEmprestimo.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [0].m_fEmprestimo);
		m_oManager.m_AlMeses [1].m_fEmprestimo = LerValor (GUI.TextField (new Rect ( 454, 130, 85, 30), m_oManager.m_AlMeses [1].m_fEmprestimo.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [1].m_fEmprestimo);
		m_oManager.m_AlMeses [2].m_fEmprestimo = LerValor (GUI.TextField (new Rect ( 454, 160, 85, 30), m_oManager.m_AlMeses [2].m_fEmprestimo.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [2].m_fEmprestimo);
		m_oManager.m_AlMeses [3].m_fEmprestimo = LerValor (GUI.TextField (new Rect ( 454, 190, 85, 30), m_oManager.m_AlMeses [3].m_fEmprestimo.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [3].m_fEmprestimo);
		m_oManager.m_AlMeses [4].m_fEmprestimo = LerValor (GUI.TextField (new Rect ( 454, 220, 85, 30), m_oManager.m_AlMeses [4].m_fEmprestimo.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [4].m_fEmprestimo);
		m_oManager.m_AlMeses [5].m_fEmprestimo = LerValor (GUI.TextField (new Rect ( 454, 250, 85, 30), m_oManager.m_AlMeses [5].m_fEmprestimo.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [5].m_fEmprestimo);
		m_oManager.m_AlMeses [6].m_fEmprestimo = LerValor (GUI.TextField (new Rect ( 454, 280, 85, 30), m_oManager.m_AlMeses [6].m_fEmprestimo.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [6].m_fEmprestimo);
		m_oManager.m_AlMeses [7].m_fEmprestimo = LerValor (GUI.TextField (new Rect ( 454, 310, 85, 30), m_oManager.m_AlMeses [7].m_fEmprestimo.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [7].m_fEmprestimo);
		m_oManager.m_AlMeses [8].m_fEmprestimo = LerValor (GUI.TextField (new Rect ( 454, 340, 85, 30), m_oManager.m_AlMeses [8].m_fEmprestimo.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [8].m_fEmprestimo);
		m_oManager.m_AlMeses [9].m_fEmprestimo = LerValor (GUI.TextField (new Rect ( 454, 370, 85, 30), m_oManager.m_AlMeses [9].m_fEmprestimo.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [9].m_fEmprestimo);
		m_oManager.m_AlMeses [10].m_fEmprestimo = LerValor (GUI.TextField (new Rect ( 454, 400, 85, 30), m_oManager.m_AlMeses [10].m_fEmprestimo.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [10].m_fEmprestimo);
		m_oManager.m_AlMeses [11].m_fEmprestimo = LerValor (GUI.TextField (new Rect ( 454, 430, 85, 30), m_oManager.m_AlMeses [11].m_fEmprestimo.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [11].m_fEmprestimo);

		// Read-only running loan totals come from the Manager's month entries; they change only
		// through its recomputation.
		GUI.Label (new Rect ( 540, 100, 85, 30), m_oManager.m_AlMeses [0].m_fEmprestimoAcumulado.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 540, 130, 85, 30), m_oManager.m_AlMeses [1].m_fEmprestimoAcumulado.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 540, 160, 85, 30), m_oManager.m_AlMeses [2].m_fEmprestimoAcumulado.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 540, 190, 85, 30), m_oManager.m_AlMeses [3].m_fEmprestimoAcumulado.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 540, 220, 85, 30), m_oManager.m_AlMeses [4].m_fEmprestimoAcumulado.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 540, 250, 85, 30), m_oManager.m_AlMeses [5].m_fEmprestimoAcumulado.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 540, 280, 85, 30), m_oManager.m_AlMeses [6].m_fEmprestimoAcumulado.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 540, 310, 85, 30), m_oManager.m_AlMeses [7].m_fEmprestimoAcumulado.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 540, 340, 85, 30), m_oManager.m_AlMeses [8].m_fEmprestimoAcumulado.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 540, 370, 85, 30), m_oManager.m_AlMeses [9].m_fEmprestimoAcumulado.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 540, 400, 85, 30), m_oManager.m_AlMeses [10].m_fEmprestimoAcumulado.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 540, 430, 85, 30), m_oManager.m_AlMeses [11].m_fEmprestimoAcumulado.ToString ("N1"), oTextStyle);

		// Monthly applications. SetValues gives negative figures for the first four months, from
		// -27000 to -12000. float.TryParse accepts a leading minus sign, so negative entries are
		// kept; they are shown with N1 as, for example, -27,000.0.
		m_oManager.m_AlMeses [0].m_fAplicacoes = LerValor (GUI.TextField (new Rect ( 625, 100, 83, 30), m_oManager.m_AlMeses [0].m_fAplicacoes.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [0].m_fAplicacoes);
		m_oManager.m_AlMeses [1].m_fAplicacoes = LerValor (GUI.TextField (new Rect ( 625, 130, 83, 30), m_oManager.m_AlMeses [1].m_fAplicacoes.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [1].m_fAplicacoes);
		m_oManager.m_AlMeses [2].m_fAplicacoes = LerValor (GUI.TextField (new Rect ( 625, 160, 83, 30), m_oManager.m_AlMeses [2].m_fAplicacoes.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [2].m_fAplicacoes);
		m_oManager.m_AlMeses [3].m_fAplicacoes = LerValor (GUI.TextField (new Rect ( 625, 190, 83, 30), m_oManager.m_AlMeses [3].m_fAplicacoes.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [3].m_fAplicacoes);
		m_oManager.m_AlMeses [4].m_fAplicacoes = LerValor (GUI.TextField (new Rect ( 625, 220, 83, 30), m_oManager.m_AlMeses [4].m_fAplicacoes.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [4].m_fAplicacoes);
		m_oManager.m_AlMeses [5].m_fAplicacoes = LerValor (GUI.TextField (new Rect ( 625, 250, 83, 30), m_oManager.m_AlMeses [5].m_fAplicacoes.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [5].m_fAplicacoes);
		m_oManager.m_AlMeses [6].m_fAplicacoes = LerValor (GUI.TextField (new Rect ( 625, 280, 83, 30), m_oManager.m_AlMeses [6].m_fAplicacoes.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [6].m_fAplicacoes);
		m_oManager.m_AlMeses [7].m_fAplicacoes = LerValor (GUI.TextField (new Rect ( 625, 310, 83, 30), m_oManager.m_AlMeses [7].m_fAplicacoes.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [7].m_fAplicacoes);
		m_oManager.m_AlMeses [8].m_fAplicacoes = LerValor (GUI.TextField (new Rect ( 625, 340, 83, 30), m_oManager.m_AlMeses [8].m_fAplicacoes.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [8].m_fAplicacoes);
		m_oManager.m_AlMeses [9].m_fAplicacoes = LerValor (GUI.TextField (new Rect ( 625, 370, 83, 30), m_oManager.m_AlMeses [9].m_fAplicacoes.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [9].m_fAplicacoes);
		m_oManager.m_AlMeses [10].m_fAplicacoes = LerValor (GUI.TextField (new Rect ( 625, 400, 83, 30), m_oManager.m_AlMeses [10].m_fAplicacoes.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [10].m_fAplicacoes);
		m_oManager.m_AlMeses [11].m_fAplicacoes = LerValor (GUI.TextField (new Rect ( 625, 430, 83, 30), m_oManager.m_AlMeses [11].m_fAplicacoes.ToString ("N1"), oTextStyle), m_oManager.m_AlMeses [11].m_fAplicacoes);

		// Read-only accumulated applications, at x = 708, right of the monthly boxes.
		GUI.Label (new Rect ( 708, 100, 83, 30), m_oManager.m_AlMeses [0].m_fAplicacoesAcumuladas.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 708, 130, 83, 30), m_oManager.m_AlMeses [1].m_fAplicacoesAcumuladas.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 708, 160, 83, 30), m_oManager.m_AlMeses [2].m_fAplicacoesAcumuladas.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 708, 190, 83, 30), m_oManager.m_AlMeses [3].m_fAplicacoesAcumuladas.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 708, 220, 83, 30), m_oManager.m_AlMeses [4].m_fAplicacoesAcumuladas.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 708, 250, 83, 30), m_oManager.m_AlMeses [5].m_fAplicacoesAcumuladas.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 708, 280, 83, 30), m_oManager.m_AlMeses [6].m_fAplicacoesAcumuladas.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 708, 310, 83, 30), m_oManager.m_AlMeses [7].m_fAplicacoesAcumuladas.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 708, 340, 83, 30), m_oManager.m_AlMeses [8].m_fAplicacoesAcumuladas.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 708, 370, 83, 30), m_oManager.m_AlMeses [9].m_fAplicacoesAcumuladas.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 708, 400, 83, 30), m_oManager.m_AlMeses [10].m_fAplicacoesAcumuladas.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 708, 430, 83, 30), m_oManager.m_AlMeses [11].m_fAplicacoesAcumuladas.ToString ("N1"), oTextStyle);

		/* Juros */
		GUI.Label (new Rect (Screen.width/4, 500, 185, 30), "Juros Emprestimo (%)", oTitleStyle);
		// Both rates are edited as percentages, so 0.03 is shown as 3.0. Neither rate is saved, so
		// after Continuar they keep SetValues' 0.03 and 0.01.
		m_oManager.m_fJurosEmprestimos = LerValor (GUI.TextField (new Rect (Screen.width/4+190, 500, 130, 30), (m_oManager.m_fJurosEmprestimos*100).ToString("N1"), oTextStyle), m_oManager.m_fJurosEmprestimos*100)/100;
		GUI.Label (new Rect (Screen.width/4, 530, 185, 30), "Juros Aplicaçoes (%)", oTitleStyle);
		m_oManager.m_fJurosAplicacoes = LerValor (GUI.TextField (new Rect (Screen.width/4+190, 530, 130, 30), (m_oManager.m_fJurosAplicacoes*100).ToString("N1"), oTextStyle), m_oManager.m_fJurosAplicacoes*100)/100;

		break;

		// A read-only view of the closing figures that the Manager computes. Its layout mirrors
		// the opening balance tab, with an income statement added below at a quarter of the screen
		// width.
		case m_EPanel.BalancoFinal:

		/* Botoes de Paineis */
		GUI.Toggle (new Rect ((Screen.width-150), 10, 130, 45), true, "Balanço Final", oPanelButton);
		if(GUI.Toggle (new Rect (175, 10, 130, 45), false, "Estimativas", oPanelButton))
		{
			m_eCurrentPanel = m_EPanel.Estimativas;
		}
		if(GUI.Toggle (new Rect (330, 10, 130, 45), false, "Investimentos \ne Emprestimos", oPanelButton))
		{
			m_eCurrentPanel = m_EPanel.InvestimentosEmprestimos;
		}
		if(GUI.Toggle (new Rect (485, 10, 130, 45), false, "Fluxo de Caixa", oPanelButton))
		{
			m_eCurrentPanel = m_EPanel.FluxoDeCaixa;
		}
		if(GUI.Toggle (new Rect (20, 10, 130, 45), false, "Balanço Inicial", oPanelButton))
		{
			m_eCurrentPanel = m_EPanel.BalancoInicial;
		}

		/* Ativos Final */
		GUI.Label (new Rect (180, 50, 80, 30), "Ativos", oSubTitleStyle);
		GUI.Label (new Rect (30, 80, 185, 30), "Bancos:", oTitleStyle);
		GUI.Label (new Rect (30, 110, 185, 30), "Aplicacoes financeiras:", oTitleStyle);
		GUI.Label (new Rect (30, 140, 185, 30), "Duplicatas a receber:", oTitleStyle);
		GUI.Label (new Rect (30, 170, 185, 30), "Estoque:", oTitleStyle);
		GUI.Label (new Rect (30, 200, 185, 30), "Pavilhao industrial:", oTitleStyle);
		GUI.Label (new Rect (30, 230, 185, 30), "Maquinas:", oTitleStyle);
		GUI.Label (new Rect (30, 260, 185, 30), "Moveis e utencilios:", oTitleStyle);
		GUI.Label (new Rect (30, 290, 185, 30), "Informatica:", oTitleStyle);
		GUI.Label (new Rect (30, 320, 185, 30), "Total:", oTotalStyle);

		/* Ativos / Valores */
		GUI.TextField (new Rect (220, 80, 120, 30), m_oManager.m_fBancosFinal.ToString ("N1"), oTextStyle);
		GUI.TextField (new Rect (220, 110, 120, 30), m_oManager.m_fAplicacoesFinanceitasFinal.ToString ("N1"), oTextStyle);
		GUI.TextField (new Rect (220, 140, 120, 30), m_oManager.m_fDuplicatasReceberFinal.ToString ("N1"), oTextStyle);
		GUI.TextField (new Rect (220, 170, 120, 30), m_oManager.m_fEstoqueFinal.ToString ("N1"), oTextStyle);
		GUI.TextField (new Rect (220, 200, 120, 30), m_oManager.m_fPavilhaoIndustrialFinal.ToString ("N1"), oTextStyle);
		// This row reads m_fMaquinas, the same field the Maquinas row of the opening tab shows,
		// while the neighbouring rows read their Final counterparts.
		GUI.TextField (new Rect (220, 230, 120, 30), m_oManager.m_fMaquinas.ToString ("N1"), oTextStyle);
		GUI.TextField (new Rect (220, 260, 120, 30), m_oManager.m_fMoveisUtenciliosFinal.ToString ("N1"), oTextStyle);
		GUI.TextField (new Rect (220, 290, 120, 30), m_oManager.m_fInformaticaFinal.ToString ("N1"), oTextStyle);
		GUI.TextField (new Rect (220, 320, 120, 30), m_oManager.m_fTotalAtivo.ToString ("N1"), oTextStyle);

		/* Passivo Final */
		GUI.Label (new Rect ((Screen.width-360+140), 50, 90, 30), "Passivos", oSubTitleStyle);
		GUI.Label (new Rect ((Screen.width-360), 80, 185, 30), "Fornecedores:", oTitleStyle);
		GUI.Label (new Rect ((Screen.width-360), 110, 185, 30), "Salarios + Encargos:", oTitleStyle);
		GUI.Label (new Rect ((Screen.width-360), 140, 185, 30), "Demais despesas:", oTitleStyle);
		GUI.Label (new Rect ((Screen.width-360), 170, 185, 30), "Impostos:", oTitleStyle);
		GUI.Label (new Rect ((Screen.width-360), 200, 185, 30), "Emprestimos:", oTitleStyle);
		GUI.Label (new Rect ((Screen.width-360+90), 230, 185, 30), "Patrimonio Liquido", oTotalStyle);
		GUI.Label (new Rect ((Screen.width-360), 260, 185, 30), "Capital:", oTitleStyle);
		GUI.Label (new Rect ((Screen.width-360), 290, 185, 30), "Resultado:", oTitleStyle);
		GUI.Label (new Rect ((Screen.width-360), 320, 185, 30), "Total:", oTotalStyle);

		/* Passivos / Valores */
		GUI.TextField (new Rect ((Screen.width-360+190), 80, 120, 30), m_oManager.m_fFornecedoresFinal.ToString ("N1"), oTextStyle);
		GUI.TextField (new Rect ((Screen.width-360+190), 110, 120, 30), m_oManager.m_fSalariosEncargosFinalPassivo.ToString ("N1"), oTextStyle);
		GUI.TextField (new Rect ((Screen.width-360+190), 140, 120, 30), m_oManager.m_fDemaisDespesasFinal.ToString ("N1"), oTextStyle);
		GUI.TextField (new Rect ((Screen.width-360+190), 170, 120, 30), m_oManager.m_fImpostosFinalPassivo.ToString ("N1"), oTextStyle);
		GUI.TextField (new Rect ((Screen.width-360+190), 200, 120, 30), m_oManager.m_fEmprestimosFinal.ToString ("N1"), oTextStyle);
		// Capital reads the same Manager field as the opening balance, while the other liability
		// rows read their Final fields.
		GUI.TextField (new Rect ((Screen.width-360+190), 260, 120, 30), m_oManager.m_fCapital.ToString ("N1"), oTextStyle);
		GUI.TextField (new Rect ((Screen.width-360+190), 290, 120, 30), m_oManager.m_fResultadoPassivo.ToString ("N1"), oTextStyle);
		GUI.TextField (new Rect ((Screen.width-360+190), 320, 120, 30), m_oManager.m_fTotalPassivo.ToString ("N1"), oTextStyle);

		/* Demonstrativo de Resultado */
		GUI.Label (new Rect ( (Screen.width/4) , 350, 185, 30), "Receita", oTitleStyle);
		GUI.Label (new Rect ( (Screen.width/4) , 380, 185, 30), "Impostos (-)", oTitleStyle);
		GUI.Label (new Rect ( (Screen.width/4) , 410, 185, 30), "CMV (-)", oTitleStyle);
		GUI.Label (new Rect ( (Screen.width/4) , 440, 185, 30), "Despesas (-)", oTitleStyle);
		GUI.Label (new Rect ( (Screen.width/4) , 470, 185, 30), "Sal. Encargos (-)", oTitleStyle);
		GUI.Label (new Rect ( (Screen.width/4) , 500, 185, 30), "Receita Finan. (+)", oTitleStyle);
		GUI.Label (new Rect ( (Screen.width/4) , 530, 185, 30), "Desp. Finan. (-)", oTitleStyle);
		GUI.Label (new Rect ( (Screen.width/4) , 560, 185, 30), "Resultado:", oTitleStyle);

		// Each value box sits 190 pixels right of its label, at Screen.width / 4 + 190, and only
		// displays the Manager's figure.
		GUI.TextField (new Rect ( ((Screen.width/4+190)) , 350, 120, 30), m_oManager.m_fReceitaFinal.ToString ("N1"), oTextStyle);
		GUI.TextField (new Rect ( ((Screen.width/4+190)) , 380, 120, 30), m_oManager.m_fImpostosFinal.ToString ("N1"), oTextStyle);
		GUI.TextField (new Rect ( ((Screen.width/4+190)) , 410, 120, 30), m_oManager.m_fCMVFinal.ToString ("N1"), oTextStyle);
		GUI.TextField (new Rect ( ((Screen.width/4+190)) , 440, 120, 30), m_oManager.m_fDespesasFinal.ToString ("N1"), oTextStyle);
		GUI.TextField (new Rect ( ((Screen.width/4+190)) , 470, 120, 30), m_oManager.m_fSalariosEncargosFinal.ToString ("N1"), oTextStyle);
		GUI.TextField (new Rect ( ((Screen.width/4+190)) , 500, 120, 30), m_oManager.m_fReceitaFinanceiraFinal.ToString ("N1"), oTextStyle);
		GUI.TextField (new Rect ( ((Screen.width/4+190)) , 530, 120, 30), m_oManager.m_fDespesaFinanceiraFinal.ToString ("N1"), oTextStyle);
		GUI.TextField (new Rect ( ((Screen.width/4+190)) , 560, 120, 30), m_oManager.m_fResultadoFinal.ToString ("N1"), oTextStyle);

		break;

		// The cash flow tab. The Saldo Inicial and Saldo Final columns are drawn for both halves,
		// and the columns between them change with m_eCurrentFluxo. Month rows start at y = 150,
		// leaving room for the Entradas and Saidas toggles at y = 60 and the column heads at y =
		// 100.
		case m_EPanel.FluxoDeCaixa:
			
		/* Botoes de Paineis */
		GUI.Toggle (new Rect ( 485, 10, 130, 45), true, "Fluxo de Caixa", oPanelButton);
		if(GUI.Toggle (new Rect ( 175, 10, 130, 45), false, "Estimativas", oPanelButton))
		{
			m_eCurrentPanel = m_EPanel.Estimativas;
		}
		if(GUI.Toggle (new Rect ( 330, 10, 130, 45), false, "Investimentos \ne Emprestimos", oPanelButton))
		{
			m_eCurrentPanel = m_EPanel.InvestimentosEmprestimos;
		}
		if(GUI.Toggle (new Rect ( 20, 10, 130, 45), false, "Balanço Inicial", oPanelButton))
		{
			m_eCurrentPanel = m_EPanel.BalancoInicial;
		}
		if(GUI.Toggle (new Rect ((Screen.width-150), 10, 130, 45), false, "Balanço Final", oPanelButton))
		{
			m_eCurrentPanel = m_EPanel.BalancoFinal;
		}

		/* Mes */
		GUI.Label (new Rect ( 20, 150, 90, 30), m_vsMonths[0] , oTitleStyle);
		GUI.Label (new Rect ( 20, 180, 90, 30), m_vsMonths[1], oTitleStyle);
		GUI.Label (new Rect ( 20, 210, 90, 30), m_vsMonths[2], oTitleStyle);
		GUI.Label (new Rect ( 20, 240, 90, 30), m_vsMonths[3], oTitleStyle);
		GUI.Label (new Rect ( 20, 270, 90, 30), m_vsMonths[4], oTitleStyle);
		GUI.Label (new Rect ( 20, 300, 90, 30), m_vsMonths[5], oTitleStyle);
		GUI.Label (new Rect ( 20, 330, 90, 30), m_vsMonths[6], oTitleStyle);
		GUI.Label (new Rect ( 20, 360, 90, 30), m_vsMonths[7], oTitleStyle);
		GUI.Label (new Rect ( 20, 390, 90, 30), m_vsMonths[8], oTitleStyle);
		GUI.Label (new Rect ( 20, 420, 90, 30), m_vsMonths[9], oTitleStyle);
		GUI.Label (new Rect ( 20, 450, 90, 30), m_vsMonths[10], oTitleStyle);
		GUI.Label (new Rect ( 20, 480, 90, 30), m_vsMonths[11], oTitleStyle);

		/* Saldo Inicial */
		GUI.Label (new Rect ( 120, 100, 90, 50), "Saldo Inicial", oTotalStyle);
		// The opening cash for each month, read-only, at x = 120.
		GUI.Label (new Rect ( 120, 150, 85, 30), m_oManager.m_AlMeses [0].m_fSaldoInicial.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 120, 180, 85, 30), m_oManager.m_AlMeses [1].m_fSaldoInicial.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 120, 210, 85, 30), m_oManager.m_AlMeses [2].m_fSaldoInicial.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 120, 240, 85, 30), m_oManager.m_AlMeses [3].m_fSaldoInicial.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 120, 270, 85, 30), m_oManager.m_AlMeses [4].m_fSaldoInicial.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 120, 300, 85, 30), m_oManager.m_AlMeses [5].m_fSaldoInicial.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 120, 330, 85, 30), m_oManager.m_AlMeses [6].m_fSaldoInicial.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 120, 360, 85, 30), m_oManager.m_AlMeses [7].m_fSaldoInicial.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 120, 390, 85, 30), m_oManager.m_AlMeses [8].m_fSaldoInicial.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 120, 420, 85, 30), m_oManager.m_AlMeses [9].m_fSaldoInicial.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 120, 450, 85, 30), m_oManager.m_AlMeses [10].m_fSaldoInicial.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 120, 480, 85, 30), m_oManager.m_AlMeses [11].m_fSaldoInicial.ToString ("N1"), oTextStyle);


		/* Saldo Final */
		GUI.Label (new Rect ( 690, 100, 90, 50), "Saldo Final", oTotalStyle);
		// The closing cash for each month, read-only, at x = 690, the right edge of the table.
		GUI.Label (new Rect ( 690, 150, 85, 30), m_oManager.m_AlMeses [0].m_fSaldoFinal.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 690, 180, 85, 30), m_oManager.m_AlMeses [1].m_fSaldoFinal.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 690, 210, 85, 30), m_oManager.m_AlMeses [2].m_fSaldoFinal.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 690, 240, 85, 30), m_oManager.m_AlMeses [3].m_fSaldoFinal.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 690, 270, 85, 30), m_oManager.m_AlMeses [4].m_fSaldoFinal.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 690, 300, 85, 30), m_oManager.m_AlMeses [5].m_fSaldoFinal.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 690, 330, 85, 30), m_oManager.m_AlMeses [6].m_fSaldoFinal.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 690, 360, 85, 30), m_oManager.m_AlMeses [7].m_fSaldoFinal.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 690, 390, 85, 30), m_oManager.m_AlMeses [8].m_fSaldoFinal.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 690, 420, 85, 30), m_oManager.m_AlMeses [9].m_fSaldoFinal.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 690, 450, 85, 30), m_oManager.m_AlMeses [10].m_fSaldoFinal.ToString ("N1"), oTextStyle);
		GUI.Label (new Rect ( 690, 480, 85, 30), m_oManager.m_AlMeses [11].m_fSaldoFinal.ToString ("N1"), oTextStyle);

		// The same toggle pattern as the tabs, one level down: the pressed toggle marks the
		// current half, and clicking the other switches to it on the next pass. The choice
		// persists, so returning to this tab shows the half viewed last.
		switch (m_eCurrentFluxo) 
		{
			case m_EFluxodeCaixa.Entradas:

			/* Mudar entre Entrada e Saida dos Valores */
			GUI.Toggle (new Rect ( 160, 60, 130, 30), true, "Entradas", oPanelButton);
			if(GUI.Toggle (new Rect ( 580, 60, 130, 30), false, "Saidas", oPanelButton))
			{
					m_eCurrentFluxo = m_EFluxodeCaixa.Saidas;
			}

		
			/* Classificação Entradas */
			GUI.Label (new Rect ( 240, 100, 115, 50), "Receitas Operacionais", oTotalStyle);
			// Operating receipts per month, read-only, at x = 250.
			GUI.Label (new Rect ( 250, 150, 85, 30), m_oManager.m_AlMeses [0].m_fEntradas.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 250, 180, 85, 30), m_oManager.m_AlMeses [1].m_fEntradas.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 250, 210, 85, 30), m_oManager.m_AlMeses [2].m_fEntradas.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 250, 240, 85, 30), m_oManager.m_AlMeses [3].m_fEntradas.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 250, 270, 85, 30), m_oManager.m_AlMeses [4].m_fEntradas.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 250, 300, 85, 30), m_oManager.m_AlMeses [5].m_fEntradas.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 250, 330, 85, 30), m_oManager.m_AlMeses [6].m_fEntradas.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 250, 360, 85, 30), m_oManager.m_AlMeses [7].m_fEntradas.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 250, 390, 85, 30), m_oManager.m_AlMeses [8].m_fEntradas.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 250, 420, 85, 30), m_oManager.m_AlMeses [9].m_fEntradas.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 250, 450, 85, 30), m_oManager.m_AlMeses [10].m_fEntradas.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 250, 480, 85, 30), m_oManager.m_AlMeses [11].m_fEntradas.ToString ("N1"), oTextStyle);

			GUI.Label (new Rect ( 385, 100, 115, 50), "Receitas Financeiras", oTotalStyle);
			// Financial receipts per month, read-only, at x = 400.
			GUI.Label (new Rect ( 400, 150, 85, 30), m_oManager.m_AlMeses [0].m_fReceitaFinanceira.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 400, 180, 85, 30), m_oManager.m_AlMeses [1].m_fReceitaFinanceira.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 400, 210, 85, 30), m_oManager.m_AlMeses [2].m_fReceitaFinanceira.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 400, 240, 85, 30), m_oManager.m_AlMeses [3].m_fReceitaFinanceira.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 400, 270, 85, 30), m_oManager.m_AlMeses [4].m_fReceitaFinanceira.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 400, 300, 85, 30), m_oManager.m_AlMeses [5].m_fReceitaFinanceira.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 400, 330, 85, 30), m_oManager.m_AlMeses [6].m_fReceitaFinanceira.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 400, 360, 85, 30), m_oManager.m_AlMeses [7].m_fReceitaFinanceira.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 400, 390, 85, 30), m_oManager.m_AlMeses [8].m_fReceitaFinanceira.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 400, 420, 85, 30), m_oManager.m_AlMeses [9].m_fReceitaFinanceira.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 400, 450, 85, 30), m_oManager.m_AlMeses [10].m_fReceitaFinanceira.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 400, 480, 85, 30), m_oManager.m_AlMeses [11].m_fReceitaFinanceira.ToString ("N1"), oTextStyle);


			GUI.Label (new Rect ( 550, 100, 90, 50), "Total Entradas", oTotalStyle);
			// Total receipts per month, read-only, at x = 550, just left of Saldo Final.
			GUI.Label (new Rect ( 550, 150, 85, 30), m_oManager.m_AlMeses [0].m_fEntradasTotal.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 550, 180, 85, 30), m_oManager.m_AlMeses [1].m_fEntradasTotal.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 550, 210, 85, 30), m_oManager.m_AlMeses [2].m_fEntradasTotal.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 550, 240, 85, 30), m_oManager.m_AlMeses [3].m_fEntradasTotal.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 550, 270, 85, 30), m_oManager.m_AlMeses [4].m_fEntradasTotal.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 550, 300, 85, 30), m_oManager.m_AlMeses [5].m_fEntradasTotal.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 550, 330, 85, 30), m_oManager.m_AlMeses [6].m_fEntradasTotal.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 550, 360, 85, 30), m_oManager.m_AlMeses [7].m_fEntradasTotal.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 550, 390, 85, 30), m_oManager.m_AlMeses [8].m_fEntradasTotal.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 550, 420, 85, 30), m_oManager.m_AlMeses [9].m_fEntradasTotal.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 550, 450, 85, 30), m_oManager.m_AlMeses [10].m_fEntradasTotal.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 550, 480, 85, 30), m_oManager.m_AlMeses [11].m_fEntradasTotal.ToString ("N1"), oTextStyle);

			break;

			// The outflows half: five read-only columns, for purchases, taxes, salaries, operating
			// expenses and financial expenses, between the two balance columns.
			case m_EFluxodeCaixa.Saidas:

		
			/* Mudar entre Entrada e Saida dos Valores */
			GUI.Toggle (new Rect ( 580, 60, 130, 30), true, "Saidas", oPanelButton);
			if(GUI.Toggle (new Rect ( 160, 60, 130, 30), false, "Entradas", oPanelButton))
			{
				m_eCurrentFluxo = m_EFluxodeCaixa.Entradas;
			}
		

			/* Classificação das Saidas */
			GUI.Label (new Rect ( 207, 100, 90, 50), "Compras", oTotalStyle);
			// Purchase payments per month, at x = 207.
			GUI.Label (new Rect ( 207, 150, 85, 30), m_oManager.m_AlMeses [0].m_fComprasSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 207, 180, 85, 30), m_oManager.m_AlMeses [1].m_fComprasSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 207, 210, 85, 30), m_oManager.m_AlMeses [2].m_fComprasSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 207, 240, 85, 30), m_oManager.m_AlMeses [3].m_fComprasSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 207, 270, 85, 30), m_oManager.m_AlMeses [4].m_fComprasSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 207, 300, 85, 30), m_oManager.m_AlMeses [5].m_fComprasSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 207, 330, 85, 30), m_oManager.m_AlMeses [6].m_fComprasSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 207, 360, 85, 30), m_oManager.m_AlMeses [7].m_fComprasSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 207, 390, 85, 30), m_oManager.m_AlMeses [8].m_fComprasSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 207, 420, 85, 30), m_oManager.m_AlMeses [9].m_fComprasSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 207, 450, 85, 30), m_oManager.m_AlMeses [10].m_fComprasSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 207, 480, 85, 30), m_oManager.m_AlMeses [11].m_fComprasSaida.ToString ("N1"), oTextStyle);

			GUI.Label (new Rect ( 295, 100, 90, 50), "Impostos", oTotalStyle);
			// Tax payments per month, at x = 295.
			GUI.Label (new Rect ( 295, 150, 85, 30), m_oManager.m_AlMeses [0].m_fImpostosSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 295, 180, 85, 30), m_oManager.m_AlMeses [1].m_fImpostosSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 295, 210, 85, 30), m_oManager.m_AlMeses [2].m_fImpostosSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 295, 240, 85, 30), m_oManager.m_AlMeses [3].m_fImpostosSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 295, 270, 85, 30), m_oManager.m_AlMeses [4].m_fImpostosSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 295, 300, 85, 30), m_oManager.m_AlMeses [5].m_fImpostosSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 295, 330, 85, 30), m_oManager.m_AlMeses [6].m_fImpostosSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 295, 360, 85, 30), m_oManager.m_AlMeses [7].m_fImpostosSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 295, 390, 85, 30), m_oManager.m_AlMeses [8].m_fImpostosSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 295, 420, 85, 30), m_oManager.m_AlMeses [9].m_fImpostosSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 295, 450, 85, 30), m_oManager.m_AlMeses [10].m_fImpostosSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 295, 480, 85, 30), m_oManager.m_AlMeses [11].m_fImpostosSaida.ToString ("N1"), oTextStyle);

			GUI.Label (new Rect ( 385, 100, 90, 50), "Salarios\nEncargos", oTotalStyle);
			// Salary and charge payments per month, at x = 385.
			GUI.Label (new Rect ( 385, 150, 85, 30), m_oManager.m_AlMeses [0].m_fSalarioEncargosSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 385, 180, 85, 30), m_oManager.m_AlMeses [1].m_fSalarioEncargosSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 385, 210, 85, 30), m_oManager.m_AlMeses [2].m_fSalarioEncargosSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 385, 240, 85, 30), m_oManager.m_AlMeses [3].m_fSalarioEncargosSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 385, 270, 85, 30), m_oManager.m_AlMeses [4].m_fSalarioEncargosSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 385, 300, 85, 30), m_oManager.m_AlMeses [5].m_fSalarioEncargosSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 385, 330, 85, 30), m_oManager.m_AlMeses [6].m_fSalarioEncargosSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 385, 360, 85, 30), m_oManager.m_AlMeses [7].m_fSalarioEncargosSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 385, 390, 85, 30), m_oManager.m_AlMeses [8].m_fSalarioEncargosSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 385, 420, 85, 30), m_oManager.m_AlMeses [9].m_fSalarioEncargosSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 385, 450, 85, 30), m_oManager.m_AlMeses [10].m_fSalarioEncargosSaida.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 385, 480, 85, 30), m_oManager.m_AlMeses [11].m_fSalarioEncargosSaida.ToString ("N1"), oTextStyle);

			GUI.Label (new Rect ( 470, 100, 110, 50), "Despesas\nOpeacionais", oTotalStyle);
			// The column headed as operating expenses reads m_fDespesasDemais, at x = 485.
			GUI.Label (new Rect ( 485, 150, 85, 30), m_oManager.m_AlMeses [0].m_fDespesasDemais.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 485, 180, 85, 30), m_oManager.m_AlMeses [1].m_fDespesasDemais.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 485, 210, 85, 30), m_oManager.m_AlMeses [2].m_fDespesasDemais.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 485, 240, 85, 30), m_oManager.m_AlMeses [3].m_fDespesasDemais.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 485, 270, 85, 30), m_oManager.m_AlMeses [4].m_fDespesasDemais.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 485, 300, 85, 30), m_oManager.m_AlMeses [5].m_fDespesasDemais.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 485, 330, 85, 30), m_oManager.m_AlMeses [6].m_fDespesasDemais.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 485, 360, 85, 30), m_oManager.m_AlMeses [7].m_fDespesasDemais.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 485, 390, 85, 30), m_oManager.m_AlMeses [8].m_fDespesasDemais.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 485, 420, 85, 30), m_oManager.m_AlMeses [9].m_fDespesasDemais.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 485, 450, 85, 30), m_oManager.m_AlMeses [10].m_fDespesasDemais.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 485, 480, 85, 30), m_oManager.m_AlMeses [11].m_fDespesasDemais.ToString ("N1"), oTextStyle);

			GUI.Label (new Rect ( 580, 100, 100, 50), "Despesas\nFinanceiras", oTotalStyle);
			// Financial expenses per month, at x = 590.
			GUI.Label (new Rect ( 590, 150, 85, 30), m_oManager.m_AlMeses [0].m_fDespesaFinanceiras.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 590, 180, 85, 30), m_oManager.m_AlMeses [1].m_fDespesaFinanceiras.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 590, 210, 85, 30), m_oManager.m_AlMeses [2].m_fDespesaFinanceiras.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 590, 240, 85, 30), m_oManager.m_AlMeses [3].m_fDespesaFinanceiras.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 590, 270, 85, 30), m_oManager.m_AlMeses [4].m_fDespesaFinanceiras.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 590, 300, 85, 30), m_oManager.m_AlMeses [5].m_fDespesaFinanceiras.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 590, 330, 85, 30), m_oManager.m_AlMeses [6].m_fDespesaFinanceiras.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 590, 360, 85, 30), m_oManager.m_AlMeses [7].m_fDespesaFinanceiras.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 590, 390, 85, 30), m_oManager.m_AlMeses [8].m_fDespesaFinanceiras.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 590, 420, 85, 30), m_oManager.m_AlMeses [9].m_fDespesaFinanceiras.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 590, 450, 85, 30), m_oManager.m_AlMeses [10].m_fDespesaFinanceiras.ToString ("N1"), oTextStyle);
			GUI.Label (new Rect ( 590, 480, 85, 30), m_oManager.m_AlMeses [11].m_fDespesaFinanceiras.ToString ("N1"), oTextStyle);

			break;
		}

		// This break ends the outer FluxoDeCaixa case; the breaks inside the inner switch only
		// leave that inner switch.
		break;

		// The title screen, shown until Novo or Continuar is pressed. Because no tab toggle
		// returns here, each run can schedule SaveGameState at most once.
		case m_EPanel.START:

			// These two styles are built only in this case, because nothing else uses them.
			GUIStyle oLorrizoTitle = new GUIStyle (GUI.skin.label);
			oLorrizoTitle.fontStyle = FontStyle.Bold;
			oLorrizoTitle.alignment = TextAnchor.MiddleCenter;
			oLorrizoTitle.fontSize = 30;
			GUIStyle oButtonStyle = new GUIStyle (GUI.skin.button);
			oButtonStyle.fontStyle = FontStyle.Bold;
			oButtonStyle.alignment = TextAnchor.MiddleCenter;
			oButtonStyle.fontSize = 20;

			// The logo is drawn at a fixed 512 by 128 pixels, at 150,100, above the title label.
			GUI.DrawTexture (new Rect (150, 100, 512, 128), m_oLorrizoLogo);
			GUI.Label (new Rect (150, 230, 500, 128), "Laboratorio de Objetos de Aprendizagem", oLorrizoTitle);

			// Novo keeps the sample figures that Start loaded. Either button then schedules
			// SaveGameState, first after 15 seconds and then every 20 seconds. InvokeRepeating
			// finds the method by its name string, which the compiler does not check, so renaming
			// SaveGameState without changing the string stops the saves.
			if(GUI.Button (new Rect (250, 380, 130, 40), "Novo", oButtonStyle))
			{
				m_eCurrentPanel = m_EPanel.BalancoInicial;
				InvokeRepeating ("SaveGameState", 15, 20);
			}

			// Continuar reads PlayerPrefs before the repeating save is scheduled, so the stored
			// values are loaded before the first save can overwrite them.
			if(GUI.Button (new Rect (450, 380, 130, 40), "Continuar", oButtonStyle))
			{
				m_eCurrentPanel = m_EPanel.BalancoInicial;
				LoadGameState();
				InvokeRepeating ("SaveGameState", 15, 20);
			}
		break;

		}

		// Called at the end of every pass, on every tab and on the start screen, after the current
		// tab has written its inputs into the Manager. The read-only figures drawn on the next
		// pass come from these two calls.
		m_oManager.SetInitialValues ();
		m_oManager.UpdateValues ();
	}

	/* ItemWindow */
	void ItemWindow(int nWindowId)
	{
		// GUI.Window calls this with the window id, unused here, and the coordinates are relative
		// to the window. The scroll view fills the whole 400 by 400 window over content 4000
		// pixels tall, with the vertical bar always shown. Rows start at y = 50 and step by 40, so
		// with n items the buttons sit at y = 50 + 40 n; up to 98 items keep the buttons inside
		// the content.
		m_oScrollPosition = GUI.BeginScrollView (new Rect(0, 0, 400,400), m_oScrollPosition, new Rect (0, 0, 300, 4000), false, true);

			GUI.Label (new Rect (10, 20, 120, 30), "Nome");
			GUI.Label (new Rect (240, 20, 85, 30), "Valor");
			GUI.Label (new Rect (300, 20, 85, 30), "Quantidade");

			// nPosY is the shared row cursor that places each row and then the buttons.
			// fValorTotal collects the worth of the rows that remain in the list.
			int nPosY = 50;
			float fValorTotal = 0;
					
		// Only the list for m_eCurrentItem is drawn and summed. Its sum replaces the matching
		// Manager total on every pass while the window is open, so any earlier figure is lost:
		// SetValues gives Moveis 80, but its list starts empty, so opening the Moveis window sets
		// the total to 0.
		switch (m_eCurrentItem) 
		{
			case m_EItem.Informatica:

				// Left unassigned here; all three fields are set from the row's boxes before the
				// struct is stored or read.
				SItem sNovoItem;

				// Rows are drawn in list order. Count is read afresh on each iteration, so a
				// removal inside the loop shortens it at once.
				for(int nCont = 0; nCont < m_vInformatica.Count; nCont++)
				{

					/* Dados Informatica */
					sNovoItem.strName = GUI.TextField (new Rect (10, nPosY, 200, 30), ((SItem)m_vInformatica[nCont]).strName);
					// The value field is shown with plain ToString, not "N1". An empty or
					// non-numeric entry keeps the value the item had.
					sNovoItem.fValue = LerValor (GUI.TextField (new Rect (215, nPosY, 80, 30), ((SItem)m_vInformatica[nCont]).fValue.ToString ()), ((SItem)m_vInformatica[nCont]).fValue);
					// Quantity is a whole number. A decimal point, an empty box or text keeps
					// the quantity the item had.
					sNovoItem.nQuantity = LerValor (GUI.TextField (new Rect (320, nPosY, 30, 30), ((SItem)m_vInformatica[nCont]).nQuantity.ToString ()), ((SItem)m_vInformatica[nCont]).nQuantity);
					// Stores the rebuilt struct back at the same index. Without this write the
					// edits would be lost, because the SItem read from the list was a copy.
					m_vInformatica[nCont] = sNovoItem;

					/* Remover */
					if( GUI.Button(new Rect (360, nPosY, 15, 30), "-"))
					{
						m_vInformatica.RemoveAt(nCont);
						// The removed item is not counted, and the next one, now at nCont, is
						// drawn in its place on this pass.
						nCont--;
						continue;
					}

					// Only rows that stay in the list move the cursor down and count toward the
					// total. For example, rows worth 1500 by 2 and 300 by 1 give 3000 + 300 =
					// 3300.
					nPosY += 40;
					fValorTotal += (sNovoItem.fValue * sNovoItem.nQuantity);
				}

				// Here the total is written before the Novo Item button, whereas Maquinas and
				// Moveis write theirs after it. A new row is worth 0 times 0, so the figure is the
				// same either way.
				m_oManager.m_fInformatica = fValorTotal;

				/* Add Informatica */
				if(GUI.Button(new Rect (20, nPosY, 100, 30), "Novo Item"))
				{
					SItem sItemTemp;
					sItemTemp = new SItem();
					sItemTemp.fValue = 0;
					sItemTemp.strName = " ";
					sItemTemp.nQuantity = 0;
					m_vInformatica.Add(sItemTemp);
				}

			break;

			// Same row handling as Informatica, on the Maquinas list; the result goes to
			// m_fMaquinas.
			case m_EItem.Maquinas:

				/* Dados Maquinas*/
				for(int nCont = 0; nCont < m_vMaquinas.Count; nCont++)
				{
					// sNovoItem is declared in the Informatica section. Its scope is
					// the whole switch block, so it is reused here. Each field is set before it is
					// read, which satisfies definite assignment.
					sNovoItem.strName = GUI.TextField (new Rect (10, nPosY, 200, 30), ((SItem)m_vMaquinas[nCont]).strName);
					// The value box shows the plain ToString form, and text that does not parse
					// keeps the previous value.
					sNovoItem.fValue = LerValor (GUI.TextField (new Rect (215, nPosY, 80, 30), ((SItem)m_vMaquinas[nCont]).fValue.ToString ()), ((SItem)m_vMaquinas[nCont]).fValue);
					sNovoItem.nQuantity = LerValor (GUI.TextField (new Rect (320, nPosY, 30, 30), ((SItem)m_vMaquinas[nCont]).nQuantity.ToString ()), ((SItem)m_vMaquinas[nCont]).nQuantity);
				
					// Writes the rebuilt copy back, as in the Informatica loop; without it this
					// row's edits would not persist.
					m_vMaquinas[nCont] = sNovoItem;

					if( GUI.Button(new Rect (360, nPosY, 15, 30), "-"))
					{
						m_vMaquinas.RemoveAt(nCont);
						// The removed item is not counted, and the next one, now at nCont, is
						// drawn in its place on this pass.
						nCont--;
						continue;
					}

					nPosY += 40;
					// Each remaining row adds value times quantity; a row with quantity 0 adds
					// nothing, whatever its value.
					fValorTotal += (sNovoItem.fValue * sNovoItem.nQuantity);
				}

				/* Add Maquinas */
				if(GUI.Button(new Rect (20, nPosY, 100, 30), "Novo Item"))
				{
					SItem sItemTemp;
					sItemTemp = new SItem();
					sItemTemp.fValue = 0;
					sItemTemp.strName = " ";
					sItemTemp.nQuantity = 0;
					m_vMaquinas.Add(sItemTemp);
				}

				// Written after the Novo Item button. A new row is worth 0, so the order does not
				// change the figure.
				m_oManager.m_fMaquinas = fValorTotal;

			break;

			// Same row handling again, on the Moveis list; the result goes to m_fMoveisUtencilios.
			case m_EItem.Moveis:
			
				/* Dados Moveis*/
				for(int nCont = 0; nCont < m_vMoveis.Count; nCont++)
				{
					sNovoItem.strName = GUI.TextField (new Rect (10, nPosY, 200, 30), ((SItem)m_vMoveis[nCont]).strName);
					sNovoItem.fValue = LerValor (GUI.TextField (new Rect (215, nPosY, 80, 30), ((SItem)m_vMoveis[nCont]).fValue.ToString ()), ((SItem)m_vMoveis[nCont]).fValue);
					sNovoItem.nQuantity = LerValor (GUI.TextField (new Rect (320, nPosY, 30, 30), ((SItem)m_vMoveis[nCont]).nQuantity.ToString ()), ((SItem)m_vMoveis[nCont]).nQuantity);
					// Writes the rebuilt copy back, for the same reason as in the other two loops.
					m_vMoveis[nCont] = sNovoItem;

					if( GUI.Button(new Rect (360, nPosY, 15, 30), "-"))
					{
						m_vMoveis.RemoveAt(nCont);
						// The removed item is not counted, and the next one, now at nCont, is
						// drawn in its place on this pass.
						nCont--;
						continue;
					}

					nPosY += 40;
					// Adds this row's value times quantity to the running total.
					fValorTotal += (sNovoItem.fValue * sNovoItem.nQuantity);
				}

				/* Add Moveis */
				if(GUI.Button(new Rect (20, nPosY, 100, 30), "Novo Item"))
				{
					SItem sItemTemp;
					sItemTemp = new SItem();
					sItemTemp.fValue = 0;
					sItemTemp.strName = " ";
					sItemTemp.nQuantity = 0;
					m_vMoveis.Add(sItemTemp);
				}

			// The Moveis total is written after its Novo Item button, like Maquinas.
			m_oManager.m_fMoveisUtencilios = fValorTotal;

			break;
		}
	
			// Concluir shares a row with Novo Item, 250 pixels to its right. It only hides the
			// window; the list and its rows remain for the next time the window opens.
			if( GUI.Button(new Rect (270, nPosY, 100, 30), "Concluir"))
			{
			m_bnShowItemWindow = false;
			}

		// Pairs with the BeginScrollView call at the top. This method has no early return, so the
		// two are always matched.
		GUI.EndScrollView ();
		
	}

	/* LerValor */
	// An empty or non-numeric entry keeps the current value, instead of throwing out of OnGUI.
	float LerValor(string strTexto, float fAtual)
	{
		// float.TryParse with no style argument follows the current culture and accepts group
		// separators and a leading sign. The grouped text that N1 produces therefore parses back
		// to the same number.
		float fValor;
		return float.TryParse (strTexto, out fValor) ? fValor : fAtual;
	}

	/// <summary>
	/// This overload is chosen when the fallback is an int and is used for item quantities.
	/// int.TryParse accepts a leading sign, so a negative quantity is kept and lowers the category
	/// total.
	/// </summary>
	int LerValor(string strTexto, int nAtual)
	{
		int nValor;
		return int.TryParse (strTexto, out nValor) ? nValor : nAtual;
	}

	/* SetValues */
	void SetValues()
	{
		/* Valores do lab inseridos no código para fins de teste e usabilidade */
		/* Variaveis - Balanco Inicial - Ativo */
		m_oManager.m_fBancos = 1000f;
		// Sample values written straight into the Manager, called once from Start. Continuar later
		// overwrites only the subset that LoadGameState reads; every other field keeps the values
		// set here.
		m_oManager.m_fAplicacoes = 99000f;
		m_oManager.m_fDuplicatasReceber = 0f;
		m_oManager.m_fEstoque = 0f;
		m_oManager.m_PavilhaoIndustrial = 0f;
		m_oManager.m_fMaquinas = 0f;
		m_oManager.m_fMoveisUtencilios = 80f;
		m_oManager.m_fInformatica = 0f;

		/* Variaveis - Balanco Inicial - Passivo */
		m_oManager.m_fFornecedores = 0f;
		// Opening liabilities are all set to 0, and the opening tab shows them read-only. Capital
		// is not set here.
		m_oManager.m_fSalariosEncargos = 0f;
		m_oManager.m_fDemaisDespesas = 0f;
		m_oManager.m_fImpostos = 0f;
		m_oManager.m_fEmprestimos = 0f;
		m_oManager.m_fResultado = 0f;

		/* Variaveis - Recebiveis, Fornecedores e Salario/Enc/Imp */
		m_oManager.m_strRecebiveis.f30Dias = 1;
		m_oManager.m_strRecebiveis.f60Dias = 0;
		m_oManager.m_strRecebiveis.f90Dias = 0;
		m_oManager.m_strRecebiveis.f120Dias = 0;

		m_oManager.m_strFornecedores.f30Dias = 1;
		m_oManager.m_strFornecedores.f60Dias = 0;
		m_oManager.m_strFornecedores.f90Dias = 0;
		m_oManager.m_strFornecedores.f120Dias = 0;

		m_oManager.m_strSalarioEncargoImposto.f30Dias = 1;
		m_oManager.m_strSalarioEncargoImposto.f60Dias = 0;
		m_oManager.m_strSalarioEncargoImposto.f90Dias = 0;
		m_oManager.m_strSalarioEncargoImposto.f120Dias = 0;

		/* Variaveis - Estimativas - Receita */
		m_oManager.m_AlMeses [0].m_fReceita = 2000;
		m_oManager.m_AlMeses [1].m_fReceita = 5000;
		m_oManager.m_AlMeses [2].m_fReceita = 9000;
		m_oManager.m_AlMeses [3].m_fReceita = 11000;
		m_oManager.m_AlMeses [4].m_fReceita = 17000;
		m_oManager.m_AlMeses [5].m_fReceita = 23000;
		m_oManager.m_AlMeses [6].m_fReceita = 25000;
		m_oManager.m_AlMeses [7].m_fReceita = 31000;
		m_oManager.m_AlMeses [8].m_fReceita = 33000;
		m_oManager.m_AlMeses [9].m_fReceita = 40000;
		m_oManager.m_AlMeses [10].m_fReceita = 45000;
		m_oManager.m_AlMeses [11].m_fReceita = 55000;
		
		// Each set of terms in these defaults adds up to 1: here 0.15 + 0.22 + 0.37 + 0.26 + 0 =
		// 1.00.
		m_oManager.m_stReceita.fVista = 0.15f;
		m_oManager.m_stReceita.f30Dias = 0.22f;
		m_oManager.m_stReceita.f60Dias = 0.37f;
		m_oManager.m_stReceita.f90Dias = 0.26f;
		m_oManager.m_stReceita.f120Dias = 0f;

		/* Variaveis - Estimativas - Compra */
		m_oManager.m_AlMeses [0].m_fCompra = 25000;
		m_oManager.m_AlMeses [1].m_fCompra = 14000;
		m_oManager.m_AlMeses [2].m_fCompra = 11000;
		m_oManager.m_AlMeses [3].m_fCompra = 17000;
		m_oManager.m_AlMeses [4].m_fCompra = 12000;
		m_oManager.m_AlMeses [5].m_fCompra = 11000;
		m_oManager.m_AlMeses [6].m_fCompra = 15000;
		m_oManager.m_AlMeses [7].m_fCompra = 12000;
		m_oManager.m_AlMeses [8].m_fCompra = 19000;
		m_oManager.m_AlMeses [9].m_fCompra = 21000;
		m_oManager.m_AlMeses [10].m_fCompra = 20000;
		m_oManager.m_AlMeses [11].m_fCompra = 24000;
		
		// Purchase terms also add up to 1: 0.40 + 0.35 + 0.15 + 0.10 + 0 = 1.00.
		m_oManager.m_stCompra.fVista = 0.40f;
		m_oManager.m_stCompra.f30Dias = 0.35f;
		m_oManager.m_stCompra.f60Dias = 0.15f;
		m_oManager.m_stCompra.f90Dias = 0.10f;
		m_oManager.m_stCompra.f120Dias = 0f;

		/* Variaveis - Estimativas - Impostos */
		m_oManager.m_stImposto.fVista = 0f;
		m_oManager.m_stImposto.f30Dias = 1f;
		m_oManager.m_stImposto.f60Dias = 0f;
		m_oManager.m_stImposto.f90Dias = 0f;
		m_oManager.m_stImposto.f120Dias = 0f;

		/* Variaveis - Estimativas - Despesas */
		m_oManager.m_AlMeses [0].m_fDespesaComAluguel = 9000;
		m_oManager.m_AlMeses [1].m_fDespesaComAluguel = 7000;
		m_oManager.m_AlMeses [2].m_fDespesaComAluguel = 6500;
		m_oManager.m_AlMeses [3].m_fDespesaComAluguel = 6000;
		m_oManager.m_AlMeses [4].m_fDespesaComAluguel = 5500;
		m_oManager.m_AlMeses [5].m_fDespesaComAluguel = 6300;
		m_oManager.m_AlMeses [6].m_fDespesaComAluguel = 6100;
		m_oManager.m_AlMeses [7].m_fDespesaComAluguel = 6200;
		m_oManager.m_AlMeses [8].m_fDespesaComAluguel = 5900;
		m_oManager.m_AlMeses [9].m_fDespesaComAluguel = 6700;
		m_oManager.m_AlMeses [10].m_fDespesaComAluguel = 6600;
		m_oManager.m_AlMeses [11].m_fDespesaComAluguel = 6300;

		// Expenses are split evenly, 0.5 + 0.5 = 1.00, between à vista and 30 days.
		m_oManager.m_stDespesa.fVista = 0.5f;
		m_oManager.m_stDespesa.f30Dias = 0.5f;
		m_oManager.m_stDespesa.f60Dias = 0f;
		m_oManager.m_stDespesa.f90Dias = 0f;
		m_oManager.m_stDespesa.f120Dias = 0f;

		/* Variaveis - Estimativas - Salario Encargo */
		m_oManager.m_AlMeses [0].m_fSalarioEncargos = 8000;
		m_oManager.m_AlMeses [1].m_fSalarioEncargos = 8000;
		m_oManager.m_AlMeses [2].m_fSalarioEncargos = 8000;
		m_oManager.m_AlMeses [3].m_fSalarioEncargos = 8000;
		m_oManager.m_AlMeses [4].m_fSalarioEncargos = 8000;
		m_oManager.m_AlMeses [5].m_fSalarioEncargos = 9000;
		m_oManager.m_AlMeses [6].m_fSalarioEncargos = 9000;
		m_oManager.m_AlMeses [7].m_fSalarioEncargos = 9000;
		m_oManager.m_AlMeses [8].m_fSalarioEncargos = 11000;
		m_oManager.m_AlMeses [9].m_fSalarioEncargos = 11000;
		m_oManager.m_AlMeses [10].m_fSalarioEncargos = 12000;
		m_oManager.m_AlMeses [11].m_fSalarioEncargos = 15000;

		// Salary terms add up to 0.4 + 0.6 = 1.00.
		m_oManager.m_stSalarioEncargos.fVista = 0.4f;
		m_oManager.m_stSalarioEncargos.f30Dias = 0.6f;
		m_oManager.m_stSalarioEncargos.f60Dias = 0f;
		m_oManager.m_stSalarioEncargos.f90Dias = 0f;
		m_oManager.m_stSalarioEncargos.f120Dias = 0f;

		/* Variaveis - Estimativas - Imposto e CMV */
		m_oManager.m_fImpostoPercentual = 0.06f;
		m_oManager.m_fCMVPercentual = 0.45f;

		/* Variaveis - Investimentos/Emprestimo/Aplicacao - Emprestimo */
		m_oManager.m_AlMeses [0].m_fEmprestimo = 0;
		m_oManager.m_AlMeses [1].m_fEmprestimo = 0;
		m_oManager.m_AlMeses [2].m_fEmprestimo = 0;
		m_oManager.m_AlMeses [3].m_fEmprestimo = 13000;
		m_oManager.m_AlMeses [4].m_fEmprestimo = 19000;
		m_oManager.m_AlMeses [5].m_fEmprestimo = 15000;
		m_oManager.m_AlMeses [6].m_fEmprestimo = 13000;
		m_oManager.m_AlMeses [7].m_fEmprestimo = 9000;
		m_oManager.m_AlMeses [8].m_fEmprestimo = 8000;
		m_oManager.m_AlMeses [9].m_fEmprestimo = 8000;
		m_oManager.m_AlMeses [10].m_fEmprestimo = 7000;
		m_oManager.m_AlMeses [11].m_fEmprestimo = 5000;

		/* Variaveis - Investimentos/Emprestimo/Aplicacao - Aplicacoes */
		m_oManager.m_AlMeses [0].m_fAplicacoes = -27000;
		m_oManager.m_AlMeses [1].m_fAplicacoes = -34000;
		m_oManager.m_AlMeses [2].m_fAplicacoes = -26000;
		m_oManager.m_AlMeses [3].m_fAplicacoes = -12000;
		m_oManager.m_AlMeses [4].m_fAplicacoes = 0;
		m_oManager.m_AlMeses [5].m_fAplicacoes = 0;
		m_oManager.m_AlMeses [6].m_fAplicacoes = 0;
		m_oManager.m_AlMeses [7].m_fAplicacoes = 0;
		m_oManager.m_AlMeses [8].m_fAplicacoes = 0;
		m_oManager.m_AlMeses [9].m_fAplicacoes = 0;
		m_oManager.m_AlMeses [10].m_fAplicacoes = 0;
		m_oManager.m_AlMeses [11].m_fAplicacoes = 0;

		/* Variaveis - Investimentos/Emprestimo/Aplicacao - Juros */
		m_oManager.m_fJurosEmprestimos = 0.03f;
		m_oManager.m_fJurosAplicacoes = 0.01f;

		/* Variaveis - Investimentos/Emprestimo/Aplicacao - Investimentos */
		m_oManager.m_AlMeses [0].m_fInvestimentoEquipamento = 10000;
		m_oManager.m_AlMeses [1].m_fInvestimentoEquipamento = 5000;
		m_oManager.m_AlMeses [2].m_fInvestimentoEquipamento = 0;
		m_oManager.m_AlMeses [3].m_fInvestimentoEquipamento = 0;
		m_oManager.m_AlMeses [4].m_fInvestimentoEquipamento = 0;

		// Informatica investment of 1000 in each of the first four months, then 0 at index 4.
		m_oManager.m_AlMeses [0].m_fInvestimentoInformatica = 1000;
		m_oManager.m_AlMeses [1].m_fInvestimentoInformatica = 1000;
		m_oManager.m_AlMeses [2].m_fInvestimentoInformatica = 1000;
		m_oManager.m_AlMeses [3].m_fInvestimentoInformatica = 1000;
		m_oManager.m_AlMeses [4].m_fInvestimentoInformatica = 0;
	}

	/* SaveGameState */
	void SaveGameState()
	{
		// Runs only through the InvokeRepeating call scheduled on the start screen. Each key
		// written here must match its key in LoadGameState letter for letter, because a key read
		// but never written loads as 0.
		PlayerPrefs.SetFloat ("Bancos", m_oManager.m_fBancos);
		PlayerPrefs.SetFloat ("Aplicacoes", m_oManager.m_fAplicacoes);
		PlayerPrefs.SetFloat ("PavilhaoIndustrial", m_oManager.m_PavilhaoIndustrial);
		PlayerPrefs.SetFloat ("Maquinas", m_oManager.m_fMaquinas);
		PlayerPrefs.SetFloat ("MoveisUtencilios", m_oManager.m_fMoveisUtencilios);
		PlayerPrefs.SetFloat ("Informatica", m_oManager.m_fInformatica);

		// The loop covers the months of the year, up to Count - 5 as in Manager.UpdateValues: with
		// 16 months, indices 0 through 11.
		for (int i = 0; i <= (m_oManager.m_AlMeses.Count - 5); i++) 
		{
			// Keys are the prefix plus the month index, for example Receita0 to Receita11.
			// Aplicacoes followed by an index never clashes with the plain Aplicacoes key used for
			// the opening balance.
			PlayerPrefs.SetFloat ("Receita" + i, m_oManager.m_AlMeses [i].m_fReceita);
			PlayerPrefs.SetFloat ("Compra" + i, m_oManager.m_AlMeses [i].m_fCompra);
			PlayerPrefs.SetFloat ("Despesa" + i, m_oManager.m_AlMeses [i].m_fDespesaComAluguel);
			PlayerPrefs.SetFloat ("SalarioEncargos" + i, m_oManager.m_AlMeses [i].m_fSalarioEncargos);
			PlayerPrefs.SetFloat ("InvestimentoMoveis" + i, m_oManager.m_AlMeses [i].m_fInvestimentoEquipamento);
			PlayerPrefs.SetFloat ("InvestimentoInformatica" + i, m_oManager.m_AlMeses [i].m_fInvestimentoInformatica);
			PlayerPrefs.SetFloat ("InvestimentoImoveis" + i, m_oManager.m_AlMeses [i].m_fInvestimentoImoveis);
			PlayerPrefs.SetFloat ("Emprestimo" + i, m_oManager.m_AlMeses [i].m_fEmprestimo);
			PlayerPrefs.SetFloat ("Aplicacoes" + i, m_oManager.m_AlMeses [i].m_fAplicacoes);
		}

		// All five revenue terms are stored as fractions, exactly as the Manager holds them.
		PlayerPrefs.SetFloat ("ReceitaVista", m_oManager.m_stReceita.fVista);
		PlayerPrefs.SetFloat ("Receita30d", m_oManager.m_stReceita.f30Dias);
		PlayerPrefs.SetFloat ("Receita60d", m_oManager.m_stReceita.f60Dias);
		PlayerPrefs.SetFloat ("Receita90d", m_oManager.m_stReceita.f90Dias);
		PlayerPrefs.SetFloat ("Receita120d", m_oManager.m_stReceita.f120Dias);

		// All five purchase terms are stored, under a Compras prefix.
		PlayerPrefs.SetFloat ("ComprasVista", m_oManager.m_stCompra.fVista);
		PlayerPrefs.SetFloat ("Compras30d", m_oManager.m_stCompra.f30Dias);
		PlayerPrefs.SetFloat ("Compras60d", m_oManager.m_stCompra.f60Dias);
		PlayerPrefs.SetFloat ("Compras90d", m_oManager.m_stCompra.f90Dias);
		PlayerPrefs.SetFloat ("Compras120d", m_oManager.m_stCompra.f120Dias);

		// Only the two tax terms that the tab can edit are stored.
		PlayerPrefs.SetFloat ("ImpostoVista", m_oManager.m_stImposto.fVista);
		PlayerPrefs.SetFloat ("Imposto30d", m_oManager.m_stImposto.f30Dias);

		// Only the two expense terms are stored, under a Despesas prefix.
		PlayerPrefs.SetFloat ("DespesasVista", m_oManager.m_stDespesa.fVista);
		PlayerPrefs.SetFloat ("Despesas30d", m_oManager.m_stDespesa.f30Dias);

		PlayerPrefs.SetFloat ("SalarioEncargosVista", m_oManager.m_stSalarioEncargos.fVista);
		// This key ends in 30s rather than the 30d the other terms use; LoadGameState reads the
		// same spelling, so the pair stays consistent.
		PlayerPrefs.SetFloat ("SalarioEncargos30s", m_oManager.m_stSalarioEncargos.f30Dias);

		// Writes the preferences to storage now, instead of waiting for Unity to do it when the
		// application quits.
		PlayerPrefs.Save ();
	}

	/* LoadGameState */
	void LoadGameState()
	{
		// Reads back the keys that SaveGameState writes. PlayerPrefs.GetFloat returns 0 for a
		// missing key, so if nothing has been saved yet, every field read here becomes 0, while
		// fields not read keep SetValues' values.
		m_oManager.m_fBancos = PlayerPrefs.GetFloat ("Bancos");
		m_oManager.m_fAplicacoes = PlayerPrefs.GetFloat ("Aplicacoes");
		m_oManager.m_PavilhaoIndustrial = PlayerPrefs.GetFloat ("PavilhaoIndustrial");
		// The three asset totals come back as plain numbers, but the item lists stay empty.
		// Opening the item window for a category replaces its total with the sum of the empty
		// list, which is 0.
		m_oManager.m_fMaquinas = PlayerPrefs.GetFloat ("Maquinas");
		m_oManager.m_fMoveisUtencilios = PlayerPrefs.GetFloat ("MoveisUtencilios");
		m_oManager.m_fInformatica = PlayerPrefs.GetFloat ("Informatica");

		// The loop bound must stay equal to the one in SaveGameState, so that every monthly key
		// written is read back into the same month index.
		for (int i = 0; i <= (m_oManager.m_AlMeses.Count - 5); i++) 
		{
			m_oManager.m_AlMeses [i].m_fReceita = PlayerPrefs.GetFloat ("Receita" + i);
			m_oManager.m_AlMeses [i].m_fCompra = PlayerPrefs.GetFloat ("Compra" + i);
			m_oManager.m_AlMeses [i].m_fDespesaComAluguel = PlayerPrefs.GetFloat ("Despesa" + i);
			m_oManager.m_AlMeses [i].m_fSalarioEncargos = PlayerPrefs.GetFloat ("SalarioEncargos" + i);
			m_oManager.m_AlMeses [i].m_fInvestimentoEquipamento = PlayerPrefs.GetFloat ("InvestimentoMoveis" + i);
			m_oManager.m_AlMeses [i].m_fInvestimentoInformatica = PlayerPrefs.GetFloat ("InvestimentoInformatica" + i);
			m_oManager.m_AlMeses [i].m_fInvestimentoImoveis = PlayerPrefs.GetFloat ("InvestimentoImoveis" + i);
			m_oManager.m_AlMeses [i].m_fEmprestimo = PlayerPrefs.GetFloat ("Emprestimo" + i);
			m_oManager.m_AlMeses [i].m_fAplicacoes = PlayerPrefs.GetFloat ("Aplicacoes" + i);
		}

		// Revenue terms return as fractions, ready for the percentage boxes to multiply by 100.
		m_oManager.m_stReceita.fVista = PlayerPrefs.GetFloat ("ReceitaVista");
		m_oManager.m_stReceita.f30Dias = PlayerPrefs.GetFloat ("Receita30d");
		m_oManager.m_stReceita.f60Dias = PlayerPrefs.GetFloat ("Receita60d");
		m_oManager.m_stReceita.f90Dias = PlayerPrefs.GetFloat ("Receita90d");
		m_oManager.m_stReceita.f120Dias = PlayerPrefs.GetFloat ("Receita120d");

		// Purchase terms are read with the same Compras keys that SaveGameState writes.
		m_oManager.m_stCompra.fVista = PlayerPrefs.GetFloat ("ComprasVista");
		m_oManager.m_stCompra.f30Dias = PlayerPrefs.GetFloat ("Compras30d");
		m_oManager.m_stCompra.f60Dias = PlayerPrefs.GetFloat ("Compras60d");
		m_oManager.m_stCompra.f90Dias = PlayerPrefs.GetFloat ("Compras90d");
		m_oManager.m_stCompra.f120Dias = PlayerPrefs.GetFloat ("Compras120d");

		// Only the two tax terms are read; the 60, 90 and 120 day tax terms keep their current
		// values.
		m_oManager.m_stImposto.fVista = PlayerPrefs.GetFloat ("ImpostoVista");
		m_oManager.m_stImposto.f30Dias = PlayerPrefs.GetFloat ("Imposto30d");

		// Only the two expense terms are read.
		m_oManager.m_stDespesa.fVista = PlayerPrefs.GetFloat ("DespesasVista");
		m_oManager.m_stDespesa.f30Dias = PlayerPrefs.GetFloat ("Despesas30d");

		// The salary terms are read with the same keys SaveGameState writes, including the one
		// ending in 30s.
		m_oManager.m_stSalarioEncargos.fVista = PlayerPrefs.GetFloat ("SalarioEncargosVista");
		m_oManager.m_stSalarioEncargos.f30Dias = PlayerPrefs.GetFloat ("SalarioEncargos30s");
	}
}
