/*
 * Shows modal popups: Show displays a message and Pergunta asks a yes/no question whose answer
 * lands in Resposta. Both set Open, pause through GerenciaEmpresa, enable the screen blocker and
 * grow the panel from zero scale with an elastic tween.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpController : MonoBehaviour
{
    public GameObject BlockScreen;
    public RectTransform PopUp;
    public RectTransform PopUpPergunta;

    public Text Conteudo;
    public Text Titulo;
    public Text ConteudoPergunta;
    public Text BtSim;
    public Text BtNao;

    public bool? Resposta { get; private set; }
    public bool Open { get; private set; }

    private GameController _gc;
    private AudioController _ac;
    private GerenciaEmpresa _ge;

    void Awake()
    {
        this._gc = GameController.GetInstance();
        this._ac = this._gc.GetAudioController();
        this._ge = this._gc.GetTelaController().GetTelaGerenciamento();
    }

    /// <summary>
    /// An empty title becomes "Ops..." and plays the error sound; a given title plays the normal
    /// open sound. Returns itself for chaining.
    /// </summary>
    public PopUpController Show(string message, string titulo = "")
    {
        this.Open = true;
        this._ge.ButtonPlayPause(false);

        if (string.IsNullOrEmpty(titulo))
        {
            titulo = "Ops...";
            this._ac.Play(this._ac.asPopUpErroOpen);
        }
        else
        {
            this._ac.Play(this._ac.asPopUpOpen);
        }

        BlockScreen.SetActive(true);
        this.PopUp.gameObject.SetActive(true);
        this.PopUp.transform.localScale = Vector3.zero;

        this.Conteudo.text = message;
        this.Titulo.text = titulo;

        LeanTween.scale(PopUp.gameObject, new Vector3(1, 1, 1), 1).setEase(LeanTweenType.easeOutElastic);

        this._gc.eventSystem.SetSelectedGameObject(this.PopUp.gameObject);

        return this;
    }

    public PopUpController Pergunta(string message, string txtSim = "Sim", string txtNao = "Não")
    {
        this.Open = true;
        this._ge.ButtonPlayPause(false);
        this._ac.Play(this._ac.asPopUpOpen);

        BlockScreen.SetActive(true);
        this.PopUpPergunta.gameObject.SetActive(true);
        this.PopUpPergunta.transform.localScale = Vector3.zero;

        this.ConteudoPergunta.text = message;
        this.BtSim.text = txtSim;
        this.BtNao.text = txtNao;

        // Stays null until a button calls DeterminaResposta, so callers wait for a non-null value.
        this.Resposta = null;

        LeanTween.scale(PopUpPergunta.gameObject, new Vector3(1, 1, 1), 1).setEase(LeanTweenType.easeOutElastic);

        this._gc.eventSystem.SetSelectedGameObject(this.PopUpPergunta.gameObject);

        return this;
    }

    /// <summary>
    /// Hides both panels and the blocker; play is not resumed here.
    /// </summary>
    public void Close()
    {
        this.Open = false;
        this._ac.Play(this._ac.asWindowClose);
        this.PopUp.gameObject.SetActive(false);
        this.PopUpPergunta.gameObject.SetActive(false);
        BlockScreen.SetActive(false);
    }

    /// <summary>
    /// Clears the answer so a later check of Resposta sees no reply.
    /// </summary>
    public void End()
    {
        this.Resposta = null;
    }

    /// <summary>
    /// Stores the answer before closing, so it can still be read after the panel is hidden.
    /// </summary>
    public void DeterminaResposta(bool resposta)
    {
        this.Resposta = resposta;
        Close();
    }
}
