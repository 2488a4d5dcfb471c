/*
 * Presents a summary of the company setup before play starts, filled from the company data, the
 * chosen profile and the first purchased region. Init writes every field and starts a coroutine
 * that scales the panel up from zero while fading it in. ButtonOK and ButtonVoltar start the
 * leaving coroutine only when no transition is running. Advancing converts the profile's
 * percentages to fractions, applies the profile and fades to the main game; going back asks for
 * confirmation and returns to the company-details screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TelaResumo : TelaBase {

	#region Declaracoes

	public CanvasGroup Grupo;
	public Text SaldoInicial;
	public Text CapitalDeGiro;
	public Text AplicacaoInicial;
	public Text RendimentoAplicacao;
	public Text LimiteEmprestimo;
	public Text JurosEmprestimo;
	public Text ChequeEspecial;
	public Text JurosChequeEspecial;
	public Text CMV;
	public Text Impostos;
	public Text CompraMinima;
	public Text DespesasMensais;
	public Text DespesasPessoa;
	public Text AtivoImobilizado;
	public Text Funcionarios;
	public Text EstoqueInicial;
	public Text DespesasRegiao;
	public Text SalarioMedio;
	public Text FuncionariosRegiao;
	public Text EstoqueArmazenavel;
	public Text RecebimentoVista;
	public Text Recebimento30;
	public Text Recebimento60;
	public Text Recebimento90;
	public Text Recebimento120;

	private EmpresaController _ec;

	public float FadeAlphaDuration = 1f;

	#endregion

	#region Inicialize

	public override void Init() {
		base.Init();
		_wasInitialized = false;

		_ec = GameController.GetInstance().GetEmpresaController();
		var emp = _ec.DataEmpresa;
		var per = _ec.Perfil;
		var reg = _ec.DataEmpresa.RegioesCompradas[0];

		SaldoInicial.text = emp.CapitalInicial.ToString("C", GameController.NFI);
		CapitalDeGiro.text = emp.CapitalDeGiro.ToString("C", GameController.NFI);
		AplicacaoInicial.text = emp.AplicacaoAtual.ToString("C", GameController.NFI);
		// Percent values below 1 use "0.0" so a leading zero appears, giving 0.5 rather than .5.
		// Larger values use "#.0", so 12.34 becomes 12.3.
		RendimentoAplicacao.text = per.prRendAplicacao.ToString(per.prRendAplicacao < 1 ? "0.0" : "#.0") + "%";
		LimiteEmprestimo.text = emp.LimiteEmprestimo.ToString("C", GameController.NFI);
		JurosEmprestimo.text = per.prJurosEmprestimo.ToString(per.prJurosEmprestimo < 1 ? "0.0" : "#.0") + "%";
		// The stored overdraft value is negated before display, so its sign is shown reversed.
		ChequeEspecial.text = (per.ChequeEspecial * -1f).ToString("C", GameController.NFI);
		JurosChequeEspecial.text = per.prJurosChequeEspecial.ToString(per.prJurosChequeEspecial < 1 ? "0.0" : "#.0") + "%";
		CMV.text = per.prCMV.ToString(per.prCMV < 1 ? "0.0" : "#.0") + "%";
		Impostos.text = per.prImposto.ToString(per.prImposto < 1 ? "0.0" : "#.0") + "%";
		CompraMinima.text = per.CompraMinima.ToString("C", GameController.NFI);
		// Monthly expenses shown here are the region's general expenses plus its staff expenses.
		// The two parts also appear separately below.
		DespesasMensais.text = (reg.Despesas + reg.DespesasPessoal).ToString("C", GameController.NFI);
		DespesasPessoa.text = reg.DespesasPessoal.ToString("C", GameController.NFI);
		AtivoImobilizado.text = reg.invEquipamento.CustoTotal.ToString("C", GameController.NFI);
		// Shown as the current staff count over the region's maximum.
		Funcionarios.text = (reg.funcionarios.Count + " / " + reg.PessoalMax);
		EstoqueInicial.text = emp.EstoqueAtual.ToString("C", GameController.NFI);
		DespesasRegiao.text = (reg.Despesas).ToString("C", GameController.NFI);
		SalarioMedio.text = (reg.SalarioMin).ToString("C", GameController.NFI);
		FuncionariosRegiao.text = (reg.PessoalMin + " / " + reg.PessoalMax);
		EstoqueArmazenavel.text = (reg.EstoqueArmazenavel).ToString("C", GameController.NFI);

		RecebimentoVista.text = per.Recebimento.fVista.ToString(per.Recebimento.fVista < 1 ? "0.0" : "#.0") + "%";
		Recebimento30.text = per.Recebimento.f30Dias.ToString(per.Recebimento.f30Dias < 1 ? "0.0" : "#.0") + "%";
		Recebimento60.text = per.Recebimento.f60Dias.ToString(per.Recebimento.f60Dias < 1 ? "0.0" : "#.0") + "%";
		Recebimento90.text = per.Recebimento.f90Dias.ToString(per.Recebimento.f90Dias < 1 ? "0.0" : "#.0") + "%";
		Recebimento120.text = per.Recebimento.f120Dias.ToString(per.Recebimento.f120Dias < 1 ? "0.0" : "#.0") + "%";

		StartCoroutine(Initialize());
	}

	IEnumerator Initialize() {
		float timer = 0f;

		// IsInitializing blocks both buttons until the scale-and-fade finishes.
		IsInitializing = true;
		Grupo.gameObject.SetActive(true);
		Grupo.transform.localPosition = Vector3.zero;
		Grupo.transform.localScale = Vector3.zero;
		
		LeanTween.scale(Grupo.gameObject, new Vector3(1, 1, 1), FadeAlphaDuration).setEase(_gc.GetTelaController().TweenOutTelaPerfil);

		// Alpha rises linearly from 0 to 1 over FadeAlphaDuration, alongside the eased scale
		// tween.
		while (timer < FadeAlphaDuration) {
			timer += Time.deltaTime;
			Grupo.alpha = Mathf.Lerp(0, 1, timer / FadeAlphaDuration);
			yield return null;
		}

		IsInitializing = false;
	}
	#endregion
	#region Disable
	IEnumerator Disabling(bool avancar) {
		float timer = 0f;

		IsDisabling = true;

		// This is half of 960 plus the panel width. A 600-wide panel gives 780, moved right when
		// going back and left (-780) when advancing.
		float destino = (960f + Grupo.GetComponent<RectTransform>().rect.width) / 2f;

		if (avancar) {
			destino *= -1;
			// Advancing uses twice the usual duration for the slide and the fade.
			float tempo = FadeAlphaDuration * 2f;

			DataPerfil perfil = _gc.GetEmpresaController().Perfil;
			// The profile holds these rates and the receivable splits as percentages while this
			// screen displays them. Dividing by 100 before SetPerfil hands them on as fractions,
			// so 12.5 becomes 0.125.
			perfil.prCMV /= 100f;
			perfil.prJurosEmprestimo /= 100f;
			perfil.prImposto /= 100f;
			perfil.prRendAplicacao /= 100f;
			perfil.prJurosChequeEspecial /= 100f;
			perfil.Recebimento.f120Dias /= 100;
			perfil.Recebimento.f30Dias /= 100;
			perfil.Recebimento.f60Dias /= 100;
			perfil.Recebimento.f90Dias /= 100;
			perfil.Recebimento.fVista /= 100;
			_gc.GetEmpresaController().SetPerfil();

			_gc.GetFadeController().StartFade(FadeController.FadeTo.MainGame);

			LeanTween.moveLocalX(Grupo.gameObject, destino, tempo).setEase(_gc.GetTelaController().TweenInTelaPerfil);

			while (timer < tempo) {
				timer += Time.deltaTime;
				Grupo.alpha = Mathf.Lerp(1, 0, timer / tempo);
				yield return null;
			}

			Grupo.gameObject.SetActive(false);
		} else {
			PopUpController pergunta = _gc.GetPopUpController().Pergunta("Tem certeza que deseja alterar os dados inseridos?", "Sim", "Não");
			// Waits one frame at a time until the popup has a yes or no answer.
			while (pergunta.Resposta.HasValue == false) {
				yield return null;
			}
			// On no, the panel stays visible and only IsDisabling is cleared.
			if (pergunta.Resposta.Value) {
				_gc.GetTelaController().SetTela(EnumTelas.DetalhesEmpresa);
				_gc.GetTelaController().GetTelaMapa().Reset();

				LeanTween.moveLocalX(Grupo.gameObject, destino, FadeAlphaDuration).setEase(_gc.GetTelaController().TweenInTelaPerfil);

				while (timer < FadeAlphaDuration) {
					timer += Time.deltaTime;
					Grupo.alpha = Mathf.Lerp(1, 0, timer / FadeAlphaDuration);
					yield return null;
				}

				Grupo.gameObject.SetActive(false);
			}
		}

		IsDisabling = false;
	}

	public void ButtonOK() {
		// Clicks during either transition are ignored, so a second click cannot start an
		// overlapping transition.
		if (IsDisabling == false && IsInitializing == false) {
			StartCoroutine(Disabling(true));
		}
	}

	public void ButtonVoltar() {
		if (IsDisabling == false && IsInitializing == false) {
			StartCoroutine(Disabling(false));
		}
	}

	#endregion
}
