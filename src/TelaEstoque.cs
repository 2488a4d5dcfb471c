/*
 * Runs the inventory panel, which has three tabs. The purchase tab splits an order value across
 * five payment terms and keeps their percentages from going over 100. It then applies volume and
 * per-term discounts and hands purchase or warehouse expansion requests to GerenciaEmpresa through
 * NovaAcao. The structure tab colors each expansion level by the current warehouse level, and the
 * history tab lists monthly stock records for one year at a time. Awake caches the controllers and
 * discount table that Start and every later call read. AbrirPainel refreshes the panel and opens
 * it, and Update closes it once the management screen leaves Estoque.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using NorvaTia;

public class TelaEstoque : MonoBehaviour {
	public HolderEstoqueUI estoqueUI;

	private GameController _gc;
	private GerenciaEmpresa _ge;
	private EmpresaController _ec;

	/// <summary>
	/// Current tab; its integer values match the 0, 1 and 2 passed by the tab buttons.
	/// </summary>
	private AbasEstoque abaAtual;

	/// <summary>
	/// True while AnimarPainel runs; opening, closing and tab changes return early while it is set.
	/// </summary>
	private bool _animando;
	/// <summary>
	/// Flipped at the start of AnimarPainel, not at the end, so it already holds the target state
	/// during the animation.
	/// </summary>
	private bool _painelAberto;

	/// <summary>
	/// Percentage per payment term. Index 0 is cash, 1 to 4 are 30/60/90/120 days, in the same
	/// order as holdersCompraEstoque and _descontosCompra.
	/// </summary>
	private int[] _parcelamento;
	/// <summary>
	/// Discount fraction per payment term, taken off that term's share of the cost in
	/// AtualizaTotalCompra.
	/// </summary>
	private float[] _descontosCompra;
	/// <summary>
	/// Out target for int.TryParse; it is copied to TotalCompra only when parsing succeeds.
	/// </summary>
	private int _totalCompraRef;

	/// <summary>
	/// Ordered amount set from outside through SetaEncomendas; it sizes rtBarraCompra in
	/// AtualizaEstoque.
	/// </summary>
	private int _totalEncomendado;

	public int TotalCompra { get; private set; }
	/// <summary>
	/// Cost after the volume discount and the per-term discounts; used for the credit check and the
	/// confirmation text.
	/// </summary>
	public float TotalCompraComDesconto { get; private set; }

	/// <summary>
	/// Term fractions, built in ButtonComprar only when a purchase passes every check.
	/// </summary>
	public Compromisso.SParciais Parciais { get; private set; }

	/// <summary>
	/// Zero-based year shown in the history tab; year n covers monthly records n*12 to n*12+11.
	/// </summary>
	private int _anoExibido;

	/// <summary>
	/// Slider rect and fill rect captured in Start; AtualizaEstoque skips the bar placement until
	/// they exist.
	/// </summary>
	private Rect _rectSlEstoqueAtual;
	private RectTransform _rtEstoqueAtual;

	/// <summary>
	/// Colors for expansion levels already done (Concl), the next one available (Disp) and the
	/// locked ones (Inds).
	/// </summary>
	private Color corConclFonte;
	private Color corConclBt;
	private Color corConclFundo;

	private Color corDispFont;
	private Color corDispFundo;

	private Color corIndsFonte;
	private Color corIndsBt;
	private Color corIndsFundo;

	private enum AbasEstoque {
		Compra = 0,
		Estrutura,
		Historico
	}

	void Awake () {
		this._gc = GameController.GetInstance ();
		this._ec = GameController.GetInstance ().GetEmpresaController ();
		this._ge = GameController.GetInstance ().GetTelaController ().GetTelaGerenciamento ();

		// All terms start at zero, so the buy button stays disabled until the percentages add up
		// to 100.
		this._parcelamento = new int[5];

		// Order must match the _parcelamento indices: cash, 30, 60, 90, 120 days.
		this._descontosCompra = new float[5] {
			EmpresaController.ConstantesGame.DescontoCompraEstoqueVista,
			EmpresaController.ConstantesGame.DescontoCompraEstoque30,
			EmpresaController.ConstantesGame.DescontoCompraEstoque60,
			EmpresaController.ConstantesGame.DescontoCompraEstoque90,
			EmpresaController.ConstantesGame.DescontoCompraEstoque120
		};

		this.abaAtual = AbasEstoque.Compra;

		this.corConclFonte = Color.white;
		this.corConclBt = new Color(33f / 255f, 66f / 255f, 92f / 255, 1f);
		this.corConclFundo = GameController.CBlue;

		this.corDispFont = GameController.CBlue;
		this.corDispFundo = Color.white;

		this.corIndsFonte = new Color(214f / 255f, 214f / 255f, 214f / 255f, 1f);
		this.corIndsBt = new Color(214f / 255f, 214f / 255f, 214f / 255f, 0.5f);
		this.corIndsFundo = Color.white;
	}

	// Use this for initialization
	void Start () {
		// Start runs after Awake, so _ec is ready for CustoExpansao below.
		estoqueUI.Init (this);

		this._rtEstoqueAtual = estoqueUI.slEstoqueAtual.fillRect;
		this._rectSlEstoqueAtual = estoqueUI.slEstoqueAtual.GetComponent<RectTransform> ().rect;

		estoqueUI.btAbaCompra.onClick.AddListener(delegate () { ButtonMudarExibicao (0); });
		estoqueUI.btAbaEstrutura.onClick.AddListener(delegate () { ButtonMudarExibicao(1);	});
		estoqueUI.btAbaHistorico.onClick.AddListener(delegate () { ButtonMudarExibicao(2); });

		// Enabled later only by AtualizaTotalCompra, once the term percentages reach 100.
		estoqueUI.btComprarEstoque.interactable = false;

		estoqueUI.btFechar.onClick.AddListener(delegate { ButtonFechar (); });
		estoqueUI.btComprarEstoque.onClick.AddListener(delegate { ButtonComprar(); });

		// The string keys passed here are decoded by the switch statements in OnValueChange and
		// OnEndEdit and must match their cases.
		estoqueUI.ifCompraEstoque.onValueChange.AddListener(delegate (string a) { OnValueChange ("IF_CompraEstoque"); });
		estoqueUI.ifCompraEstoque.onEndEdit.AddListener(delegate (string a) { OnEndEdit ("IF_CompraEstoque"); });

		estoqueUI.btAnoMais.onClick.AddListener(delegate { ButtonSeta(true); });
		estoqueUI.btAnoMenos.onClick.AddListener (delegate { ButtonSeta (false); });

		// Discount fractions are shown as whole percentages; the int cast truncates any fraction.
		estoqueUI.holdersCompraEstoque [0].AtualizaDesconto ((int)(EmpresaController.ConstantesGame.DescontoCompraEstoqueVista * 100));
		estoqueUI.holdersCompraEstoque [1].AtualizaDesconto((int)(EmpresaController.ConstantesGame.DescontoCompraEstoque30 * 100));
		estoqueUI.holdersCompraEstoque [2].AtualizaDesconto((int)(EmpresaController.ConstantesGame.DescontoCompraEstoque60 * 100));
		estoqueUI.holdersCompraEstoque [3].AtualizaDesconto((int)(EmpresaController.ConstantesGame.DescontoCompraEstoque90 * 100));
		estoqueUI.holdersCompraEstoque [4].AtualizaDesconto((int)(EmpresaController.ConstantesGame.DescontoCompraEstoque120 * 100));

		for (int i = 0; i < estoqueUI.holdersCompraEstoque.Length; i++) {
			// Copied into a local because a for loop's variable is shared by all its iterations;
			// without the copy every closure would see the final i.
			HolderCompraEstoqueUI holder = estoqueUI.holdersCompraEstoque [i];

			// "IF_"/"SL_" plus StringParaFuncoes must produce keys such as "IF_30Dias" that the
			// switches recognize.
			holder.ifPercentual.onValueChange.AddListener (delegate (string a) { OnValueChange ("IF_" + holder.StringParaFuncoes); });
			holder.ifPercentual.onEndEdit.AddListener (delegate (string a) { OnEndEdit ("IF_" + holder.StringParaFuncoes); });
			holder.slPercentual.onValueChanged.AddListener (delegate (float a) { OnValueChange ("SL_" + holder.StringParaFuncoes); });
		}

		for (int i = 0; i < estoqueUI.holdersExpansaoEstoque.Length; i++) {
			HolderExpansaoEstoque holder = estoqueUI.holdersExpansaoEstoque [i];

			// Replacing the event drops any listeners the button already had, so only
			// ButtonExpandir runs.
			holder.btExpandir.onClick = new Button.ButtonClickedEvent ();
			holder.btExpandir.onClick.AddListener (delegate { ButtonExpandir(); });

			// Holder i stands for warehouse level i+2, the level reached by expanding from level
			// i+1.
			holder.txtCusto.text = "Custo: " + _ec.CustoExpansao(i).ToString ("C", GameController.NFI);
			holder.txtLimiteGanho.text = "Limite de Estoque: + " + EmpresaController.ConstantesGame.EstoqueGanhoExpansao.ToString ("C", GameController.NFI);
			holder.txtNivel.text = "Armazém Nível " + (i + 2);
			holder.txtBotao.text = "Expandir Armazém";
				
			// Every holder starts in the locked look; AtualizaTudo later recolors the done and
			// available levels.
			holder.txtCusto.color = corIndsFonte;
			holder.txtLimiteGanho.color = corIndsFonte;
			holder.txtNivel.color = corIndsFonte;
			holder.imgFundo.color = corIndsFundo;
			holder.imgBt.enabled = true;
			holder.btExpandir.interactable = false;
			ColorBlock cb = holder.btExpandir.colors;
			cb.disabledColor = corIndsBt;
			holder.btExpandir.colors = cb;
		}

		// Hidden until AbrirPainel starts the open animation.
		this.estoqueUI.Grupo.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		// If another management screen is chosen while this panel is open, it closes; while an
		// animation runs, ButtonFechar returns and the check repeats next frame.
		if(this._painelAberto && this._ge.TelaGerenciamento != GerenciaEmpresa.OpcaoTelaGerenciamento.Estoque) {
			this.ButtonFechar();
		}
	}

	public void SetaEncomendas(int encomendas) {
		this._totalEncomendado = encomendas;
	}

	public void AtualizaTudo () {
		// Max is set before AtualizaEstoque writes the value, so the slider does not clamp the
		// value to an old, smaller capacity.
		estoqueUI.slEstoqueAtual.maxValue = _ec.DataEmpresa.EstoqueMaximo;
		this.estoqueUI.txtCompraMinima.text = "(Mín. $" + (int)this._ec.Perfil.CompraMinima + ")";

		this.AtualizaEstoque();

		this.estoqueUI.txtNivelAtual.text = "Nível Atual do Armazém: " + this._ec.DataEmpresa.EstoqueNivel + " / " + EmpresaController.ConstantesGame.EstoqueNivelMaximo;
		this.estoqueUI.txtEstoqueMax.text = "Capacidade Máxima do Armazém: " + this._ec.DataEmpresa.EstoqueMaximo.ToString("C", GameController.NFI);

		// Example at level 3: holders 0 and 1 are marked done, holder 2 becomes clickable, and the
		// loop stops at holder 3, which keeps its earlier look.
		for (int i = 0; i < estoqueUI.holdersExpansaoEstoque.Length; i++) {
			HolderExpansaoEstoque holder = estoqueUI.holdersExpansaoEstoque[i];
			ColorBlock cb = holder.btExpandir.colors;

			if(this._ec.DataEmpresa.EstoqueNivel > i + 1) {
				holder.txtBotao.text = "Expansão Concluída";
				
				holder.txtCusto.color = this.corConclFonte;
				holder.txtLimiteGanho.color = this.corConclFonte;
				holder.txtNivel.color = this.corConclFonte;
				holder.imgFundo.color = this.corConclFundo;
				holder.imgBt.enabled = false;
				holder.btExpandir.interactable = false;
				cb.disabledColor = this.corConclBt;
			} else if(i + 1 == this._ec.DataEmpresa.EstoqueNivel) {
				holder.txtCusto.color = this.corDispFont;
				holder.txtLimiteGanho.color = this.corDispFont;
				holder.txtNivel.color = this.corDispFont;
				holder.imgFundo.color = this.corDispFundo;
				holder.imgBt.enabled = true;
				holder.btExpandir.interactable = true;

			} else {
				// os próximos pararão em estado bloqueado.
				break;
			}
			// cb changes only in the done branch; the available branch writes the unchanged block
			// back.
			holder.btExpandir.colors = cb;
		}

		this.EscreveDadosHistorico();
	}

	public void AtualizaEstoque() {
		estoqueUI.slEstoqueAtual.value = this._ec.DataEmpresa.EstoqueAtual;
		estoqueUI.txtEstoqueAtual.text = this._ec.DataEmpresa.EstoqueAtual.ToString("C", GameController.NFI);

		// Null until Start has run.
		if (_rtEstoqueAtual != null) {
			// Puts the order bar near the right end of the filled area. Its width is the slider
			// width times the ordered amount over capacity, plus 7.
			estoqueUI.rtBarraCompra.transform.localPosition = _rtEstoqueAtual.localPosition + Vector3.right * (_rtEstoqueAtual.rect.width / 2 - 10);
			estoqueUI.rtBarraCompra.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, _rectSlEstoqueAtual.width * (this._totalEncomendado / this._ec.DataEmpresa.EstoqueMaximo) + 7);
		}
	}

	public void OnValueChange(string campo) {
		// Input fields map to 0–4 and sliders to 10–14; the offset of 10 tells the two apart
		// below.
		int id = -1;

		switch (campo) {
		case "IF_AVista":
			id = 0;
			break;
		case "SL_AVista":
			id = 10;
			break;
		case "IF_30Dias":
			id = 1;
			break;
		case "SL_30Dias":
			id = 11;
			break;
		case "IF_60Dias":
			id = 2;
			break;
		case "SL_60Dias":
			id = 12;
			break;
		case "IF_90Dias":
			id = 3;
			break;
		case "SL_90Dias":
			id = 13;
			break;
		case "IF_120Dias":
			id = 4;
			break;
		case "SL_120Dias":
			id = 14;
			break;
		case "IF_CompraEstoque":
			// If the text is not empty and cannot be parsed, TotalCompra keeps its previous value.
			if (int.TryParse(estoqueUI.ifCompraEstoque.text.FromCurrencyStringToInt(), out this._totalCompraRef)) {
				this.TotalCompra = this._totalCompraRef;
				this.AtualizaTotalCompra();
			} else if(string.IsNullOrEmpty(estoqueUI.ifCompraEstoque.text)) {
				this.TotalCompra = 0;
				this.AtualizaTotalCompra();
			}
			break;
		default:
			Debug.Log("Você escreveu '" + campo + "' e o campo não foi implementado");
			break;
		}

		if(id > -1) {
			// Drops the "IF_" or "SL_" prefix, leaving the term name that AjustaRecebimentos
			// switches on.
			campo = campo.Substring(3);

			if(id < 10) {
				// On a parse failure the percentage and slider are left unchanged.
				if(int.TryParse(estoqueUI.holdersCompraEstoque[id].ifPercentual.text.FromPercentString(), out _parcelamento[id])) {
					estoqueUI.holdersCompraEstoque[id].slPercentual.value = this._parcelamento[id];

					this.AjustaRecebimentos(campo);
				}
			} else {
				id -= 10;

				// Ignores slider callbacks while the paired input field is selected. The slider
				// write in the field branch above fires this callback, and returning here keeps it
				// from overwriting what the user is typing.
				if (this._gc.eventSystem.currentSelectedGameObject && this._gc.eventSystem.currentSelectedGameObject.gameObject == this.estoqueUI.holdersCompraEstoque[id].ifPercentual.gameObject) {
					return;
				}

				// The slider's float value is truncated to a whole percentage.
				this._parcelamento[id] = (int)this.estoqueUI.holdersCompraEstoque[id].slPercentual.value;

				this.AjustaRecebimentos(campo);
			}
		}
	}

	public void OnEndEdit(string campo) {
		int id = -1;

		switch (campo) {
		case "IF_AVista":
			id = 0;
			break;
		case "IF_30Dias":
			id = 1;
			break;
		case "IF_60Dias":
			id = 2;
			break;
		case "IF_90Dias":
			id = 3;
			break;
		case "IF_120Dias":
			id = 4;
			break;
		case "IF_CompraEstoque":
			// Reformats the field as currency from TotalCompra, the last parsed value. Persistent
			// listener 0 is switched off around the write and set back to RuntimeOnly afterward.
			estoqueUI.ifCompraEstoque.onValueChange.SetPersistentListenerState(0, UnityEventCallState.Off);
			estoqueUI.ifCompraEstoque.text = this.TotalCompra.ToString("C", GameController.NFI);
			// Writes the visible text component directly so the formatted value shows at once.
			estoqueUI.ifCompraEstoque.textComponent.text = estoqueUI.ifCompraEstoque.text;
			estoqueUI.ifCompraEstoque.onValueChange.SetPersistentListenerState(0, UnityEventCallState.RuntimeOnly);
			break;
		default:
			Debug.Log("Você escreveu '" + campo + "' e o campo não foi implementado");
			break;
		}

		if(id > -1) {
			estoqueUI.holdersCompraEstoque[id].ifPercentual.onValueChange.SetPersistentListenerState(0, UnityEventCallState.Off);
			// Shows the stored, possibly trimmed, percentage with a "%" sign.
			estoqueUI.holdersCompraEstoque[id].ifPercentual.text = _parcelamento[id] + "%";
			estoqueUI.holdersCompraEstoque[id].ifPercentual.textComponent.text = estoqueUI.holdersCompraEstoque[id].ifPercentual.text;
			estoqueUI.holdersCompraEstoque[id].ifPercentual.onValueChange.SetPersistentListenerState(0, UnityEventCallState.RuntimeOnly);
		}
	}

	/// <summary>
	/// Trims other terms one unit at a time, round-robin, until the total is 100. Example: 70, 30,
	/// 20 after editing cash gives a surplus of 20. Terms 1 and 2 lose one each pass, ending at 70,
	/// 20, 10.
	/// </summary>
	private void AjustaRecebimentos(string campo) {
		int total = 0;
		int id = -1;

		// Totals under 100 are left alone; the buy button simply stays disabled.
		for(int i = 0; i < 5; i++) { total += _parcelamento[i]; }
		if(total > 100) {
			int dif = total - 100;

			switch(campo) {
			case "AVista":
				id = 0;
				break;
			case "30Dias":
				id = 1;
				break;
			case "60Dias":
				id = 2;
				break;
			case "90Dias":
				id = 3;
				break;
			case "120Dias":
				id = 4;
				break;
			}

			while (dif > 0) {
				bool reduziu = false;
				for(int i = 0; i < 5; i++) {
					if(i != id && _parcelamento[i] > 0) {
						_parcelamento[i]--;
						dif--;
						reduziu = true;
						if(dif < 1) {
							break;
						}
					}
				}
				// When only the edited term is above zero, the surplus comes off that term, so a
				// typed 120 becomes 100.
				if (!reduziu) {
					if (id > -1) {
						_parcelamento[id] -= dif;
					}
					break;
				}
			}
		}

		// Writes every term back to its slider and field so they match the trimmed array.
		for (int i = 0; i < 5; i++) {
			estoqueUI.holdersCompraEstoque[i].slPercentual.value = this._parcelamento[i];

			estoqueUI.holdersCompraEstoque[i].ifPercentual.onValueChange.SetPersistentListenerState(0, UnityEventCallState.Off);
			estoqueUI.holdersCompraEstoque[i].ifPercentual.text = _parcelamento[i] + "%";
			estoqueUI.holdersCompraEstoque[i].ifPercentual.onValueChange.SetPersistentListenerState(0, UnityEventCallState.RuntimeOnly);
		}

		this.AtualizaTotalCompra();
	}

	private void AtualizaTotalCompra() {
		int totalPercentual = 0;
		float custoParcelaAtual;
		float custoTotal;
		float totalCustoDesconto;

		// Volume discount. Below 10× the minimum purchase there is none. From 10× up to 100× the
		// factor is Mathf.Lerp(0.99, 0.90, t), where t is how far past 10× the order is over a 90×
		// span; at exactly 10× that is 0.99. From 100× on the factor is a flat 0.9.
		if (TotalCompra < this._ec.Perfil.CompraMinima * 10) {
			custoTotal = this.TotalCompra;
		} else if (TotalCompra < this._ec.Perfil.CompraMinima * 100) {
			custoTotal = this.TotalCompra * Mathf.Lerp(0.99f, 0.90f, (TotalCompra - this._ec.Perfil.CompraMinima * 10) / (this._ec.Perfil.CompraMinima * 90));
		} else {
			custoTotal = this.TotalCompra * 0.9f;
		}

		this.TotalCompraComDesconto = custoTotal;

		for (int i = 0; i < 5; i++) {
			// Each term's share loses its own discount. Example: cost 1000 with 40% in cash and a
			// cash discount of 0.05 subtracts 1000 × 0.4 × 0.05 = 20.
			custoParcelaAtual = custoTotal * (this._parcelamento[i] / 100f) * this._descontosCompra[i];
			this.TotalCompraComDesconto -= custoParcelaAtual;
			totalPercentual += this._parcelamento[i];
		}

		for (int i = 0; i < 5; i++) {
			// Each row shows its share of the discounted total, so the rows add up to the grand
			// total when the percentages sum to 100.
			totalCustoDesconto = TotalCompraComDesconto * (_parcelamento[i] / 100f);

			this.estoqueUI.holdersCompraEstoque[i].txtTotal.text = totalCustoDesconto.ToString("C", GameController.NFI);
		}

		this.estoqueUI.txtValorTotalCompra.text = this.TotalCompraComDesconto.ToString("C", GameController.NFI);

		estoqueUI.btComprarEstoque.interactable = totalPercentual >= 100;

		// Total discount as a percentage of the face value TotalCompra.
		float percentDesconto = (1 - (this.TotalCompraComDesconto / this.TotalCompra)) * 100.0f;

		// A value within 0.1 of the next integer is rounded up and shown whole, so 4.95 shows as
		// 5%. Otherwise values above 0.1 go through ClearFloat(1), and smaller ones show nothing.
		if ((int)(percentDesconto + 0.1f) > (int)percentDesconto) {
			this.estoqueUI.txtDescontoTotalCompra.text = "(" + (int)(percentDesconto + 0.1f) + "% de desconto)";
		} else if (percentDesconto > 0.1f) {
			this.estoqueUI.txtDescontoTotalCompra.text = "(" + percentDesconto.ClearFloat (1) + "% de desconto)";
		} else {
			this.estoqueUI.txtDescontoTotalCompra.text = string.Empty;
		}
	}

	public void LimpaHoldersCompra() {
		// Both persistent listeners are off while the field is emptied, then set back to
		// RuntimeOnly.
		estoqueUI.ifCompraEstoque.onValueChange.SetPersistentListenerState(0, UnityEventCallState.Off);
		estoqueUI.ifCompraEstoque.onEndEdit.SetPersistentListenerState(0, UnityEventCallState.Off);
		estoqueUI.ifCompraEstoque.text = string.Empty;
		estoqueUI.ifCompraEstoque.onValueChange.SetPersistentListenerState(0, UnityEventCallState.RuntimeOnly);
		estoqueUI.ifCompraEstoque.onEndEdit.SetPersistentListenerState(0, UnityEventCallState.RuntimeOnly);

		for(int i = 0; i < estoqueUI.holdersCompraEstoque.Length; i++) {
			estoqueUI.holdersCompraEstoque[i].LimpaDados();
		}

		estoqueUI.txtDescontoTotalCompra.text = string.Empty;
		estoqueUI.txtValorTotalCompra.text = 0f.ToString ("C", GameController.NFI);

		// Totals are reset here, but _parcelamento is not touched by this method.
		TotalCompra = 0;
		TotalCompraComDesconto = 0;
	}

	public void AbrirPainel() {
		if (this._animando) {
			return;
		}

		if (_painelAberto) {
			return;
		}

		// Refreshes before showing, so levels, stock and history are current when the panel
		// appears.
		this.AtualizaTudo();
		this.LimpaHoldersCompra();
		// _anoExibido is kept across openings, so the arrow states are recomputed from it.
		this.estoqueUI.btAnoMenos.interactable = this._anoExibido > 0;
		this.estoqueUI.btAnoMais.interactable = this._anoExibido < this._ec.AnoLimite - 1;

		// Called before the coroutine starts because ButtonMudarExibicao returns early once
		// _animando is set.
		this.ButtonMudarExibicao (0);

		StartCoroutine (AnimarPainel ());
	}

	public void ButtonFechar () {
		if (this._animando) {
			return;
		}

		if (!this._painelAberto) 
			return;

		// Resets the management screen only if it still shows Estoque. When Update triggers the
		// close, the screen has already changed and is left as is.
		if (this._ge.TelaGerenciamento == GerenciaEmpresa.OpcaoTelaGerenciamento.Estoque) {
			this._ge.MudaTelaGerenciamento (GerenciaEmpresa.OpcaoTelaGerenciamento.none);
		}

		StartCoroutine (AnimarPainel ());
	}

	public void ButtonExpandir(){
		// Cost is asked for with -1, unlike the per-holder index used in Start.
		float custo = this._ec.CustoExpansao (-1);

		// A confirmable ExpandirEstoque action is offered only when ReceitaContinuariaValida
		// accepts the cost; the message shows the capacity after expansion.
		if(this._ge.ReceitaContinuariaValida(custo)) {
			var mensagem = "Você precisará investir " + custo.ToString ("C", GameController.NFI) + " para expandir seu armazém.";
			mensagem += " Ao fazer isso você poderá estocar até " + (this._ec.DataEmpresa.EstoqueMaximo + EmpresaController.ConstantesGame.EstoqueGanhoExpansao).ToString ("C", GameController.NFI) + " em mercadoria. Deseja confirmar a ação?";

			this._ge.NovaAcao (true, GerenciaEmpresa.Acoes.ExpandirEstoque, mensagem, "Sim", "Não");
		} else {
			this._ge.NovaAcao (false, GerenciaEmpresa.Acoes.none, "Você não tem saldo e/ou crédito suficiente para realizar esta ação.", "Sim", "Não");
		}
	}

	public void ButtonComprar(){
		// Checks run in order: minimum purchase, room for the face value plus current stock, then
		// whether the discounted cost is affordable.
		if (this.TotalCompra < this._ec.Perfil.CompraMinima) {
			this._ge.NovaAcao (false, GerenciaEmpresa.Acoes.none, "Você não pode realizar uma encomenda cujo valor seja inferior à " + this._ec.Perfil.CompraMinima.ToString ("C", GameController.NFI) + ".", "Sim", "Não");
		} else if (this.TotalCompra + this._ec.DataEmpresa.EstoqueAtual > this._ec.DataEmpresa.EstoqueMaximo) {
			this._ge.NovaAcao (false, GerenciaEmpresa.Acoes.none, "Você não tem espaço para armazenar esta quantia de estoque. (Limite atual " + this._ec.DataEmpresa.EstoqueMaximo.ToString("C", GameController.NFI) + ")", "Sim", "Não");
		} else if (this._ge.ReceitaContinuariaValida(this.TotalCompraComDesconto)) {
			// Whole percentages become fractions, so 40 becomes 0.4.
			this.Parciais = new Compromisso.SParciais{
				fVista = this._parcelamento[0] / 100f,
				f30Dias = this._parcelamento[1] / 100f,
				f60Dias = this._parcelamento[2] / 100f,
				f90Dias = this._parcelamento[3] / 100f,
				f120Dias = this._parcelamento[4] / 100f
			};

			_ge.NovaAcao (true, GerenciaEmpresa.Acoes.ComprarEstoque, "Você está prestes à encomendar " + this.TotalCompra.ToString ("C", GameController.NFI) + " em estoque, ao custo de " + this.TotalCompraComDesconto.ToString ("C", GameController.NFI) + ". Deseja confirma à ação?", "Sim", "Não");
		} else {
			this._ge.NovaAcao (false, GerenciaEmpresa.Acoes.none, "Você não tem saldo e/ou crédito suficiente para realizar esta compra.", "Sim", "Não");
		}
	}

	IEnumerator AnimarPainel () {
		this._animando = true;
		// _animando blocks other calls until the last line of this coroutine runs.
		this._painelAberto = !_painelAberto;

		// Activated even when closing, so the fade-out and shrink stay visible.
		this.estoqueUI.Grupo.gameObject.SetActive(true);

		var aceleracao = 2f;

		if (this._painelAberto) {
			this.estoqueUI.Grupo.transform.localScale = new Vector3 (this._ge.EscalaMinimaTelas, this._ge.EscalaMinimaTelas, this._ge.EscalaMinimaTelas);

			// The scale tween lasts DuracaoAnimacaoTelas divided by the acceleration factor of 2.
			LeanTween.scale (this.estoqueUI.Grupo.gameObject, new Vector3(1f, 1f, 1f), _ge.DuracaoAnimacaoTelas / aceleracao).setEase (_ge.easeOutTelas);
		} else {
			LeanTween.scale (this.estoqueUI.Grupo.gameObject, new Vector3 (this._ge.EscalaMinimaTelas, this._ge.EscalaMinimaTelas, this._ge.EscalaMinimaTelas), _ge.DuracaoAnimacaoTelas / aceleracao).setEase (_ge.easeInTelas);
		}

		float time = 0f;

		while (time < _ge.DuracaoAnimacaoTelas) {
			// With acceleration 2, the fade lasts DuracaoAnimacaoTelas/2 seconds, the same as the
			// scale tween; alpha follows time as a share of the duration.
			time += Time.deltaTime * aceleracao;

			if (this._painelAberto) {
				this.estoqueUI.Grupo.alpha = Mathf.Lerp (0f, 1f, time / _ge.DuracaoAnimacaoTelas);
			} else {
				this.estoqueUI.Grupo.alpha = Mathf.Lerp (1f, 0f, time / _ge.DuracaoAnimacaoTelas);
			}

			yield return null;
		}

		// Final values are set exactly, since the loop may not run at all when the duration is
		// zero.
		if (this._painelAberto) {
			this.estoqueUI.Grupo.alpha = 1f;
		} else {
			this.estoqueUI.Grupo.alpha = 0f;
			// When closing, the scale is left at the minimum so the next opening grows from it,
			// and the group is deactivated.
			this.estoqueUI.Grupo.transform.localScale = new Vector3 (this._ge.EscalaMinimaTelas, this._ge.EscalaMinimaTelas, this._ge.EscalaMinimaTelas);
			this.estoqueUI.Grupo.gameObject.SetActive (false);
		}

		this._animando = false;
	}

	public void ButtonMudarExibicao(int abaAberta) {
		if (this._animando) {
			return;
		}

		// Every panel is hidden and every tab button enabled first. Then the chosen panel is shown
		// and its button disabled, so the active tab cannot be clicked again.
		this.abaAtual = (AbasEstoque)abaAberta;

		this.estoqueUI.rtCompra.gameObject.SetActive (false);
		estoqueUI.btAbaCompra.interactable = true;
		this.estoqueUI.rtEstutura.gameObject.SetActive(false);
		estoqueUI.btAbaEstrutura.interactable = true;
		this.estoqueUI.rtHistorico.gameObject.SetActive(false);
		estoqueUI.btAbaHistorico.interactable = true;

		this.estoqueUI.rtEstoqueAtual.gameObject.SetActive (true);

		switch (abaAtual) {
		case AbasEstoque.Compra:
			this.estoqueUI.rtCompra.gameObject.SetActive(true);
			estoqueUI.btAbaCompra.interactable = false;
			break;
		case AbasEstoque.Estrutura:
			this.estoqueUI.rtEstutura.gameObject.SetActive(true);
			estoqueUI.btAbaEstrutura.interactable = false;
			break;
		case AbasEstoque.Historico:
			// Only the history tab hides the current-stock bar.
			this.estoqueUI.rtEstoqueAtual.gameObject.SetActive (false);
			this.estoqueUI.rtHistorico.gameObject.SetActive(true);
			estoqueUI.btAbaHistorico.interactable = false;
			break;
		// An out-of-range value leaves every tab panel hidden, with only the stock bar shown.
		default:
			break;
		}
	}

	public void ButtonSeta(bool setaDireita) {
		if (setaDireita) {
			this._anoExibido++;
		} else {
			this._anoExibido--;
		}

		// Keeps the year in 0 to AnoLimite-1. With AnoLimite 3, years 0–2 are shown as "Ano 1" to
		// "Ano 3".
		this._anoExibido = Mathf.Clamp (this._anoExibido, 0, this._ec.AnoLimite - 1);

		this.estoqueUI.btAnoMenos.interactable = this._anoExibido > 0;
		this.estoqueUI.btAnoMais.interactable = this._anoExibido < this._ec.AnoLimite - 1;

		this.estoqueUI.txtAno.text = "Ano " + (this._anoExibido + 1);

		EscreveDadosHistorico ();
	}

	private void EscreveDadosHistorico() {
		// Starts at -1 and is incremented before each write, so txtCamposHistorico is filled as
		// 0–59: five fields per month, twelve months, month by month.
		int id = -1;

		// Month index is year*12 plus the month, so year 1 reads RegistroMensal entries 12 to 23.
		for (int i = this._anoExibido * 12; i < 12 + this._anoExibido * 12; i++) {
			id++;

			estoqueUI.txtCamposHistorico [id].text = this._ec.Historico.RegistroMensal [i].RegEstoque.EstoqueInicial.ToString("C", GameController.NFI);
			id++;
			estoqueUI.txtCamposHistorico [id].text = this._ec.Historico.RegistroMensal [i].RegEstoque.EstoqueAdquirido.ToString("C", GameController.NFI);
			id++;
			estoqueUI.txtCamposHistorico [id].text = this._ec.Historico.RegistroMensal [i].RegEstoque.EstoqueVendido.ToString("C", GameController.NFI);
			id++;
			estoqueUI.txtCamposHistorico [id].text = this._ec.Historico.RegistroMensal [i].RegEstoque.MediaEstoqueVendido.ToString("C", GameController.NFI);
			id++;
			estoqueUI.txtCamposHistorico [id].text = this._ec.Historico.RegistroMensal [i].RegEstoque.EstoqueFinal.ToString("C", GameController.NFI);
		}
	}
}
