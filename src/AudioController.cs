/*
 * Holds the scene's sound sources and plays them on request, and switches all game audio on or off
 * from a button whose sprite shows the current state.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioController : MonoBehaviour {
    public AudioSource asMouseOver;
    public AudioSource asMouseClick;
    public AudioSource asWindowOpen;
    public AudioSource asWindowClose;
    public AudioSource asWindowSlide;
    public AudioSource asPopUpErroOpen;
    public AudioSource asPopUpOpen;
    public AudioSource asPopUpExplicacao;
    public AudioSource asMoneyIn;
    public AudioSource asMoneyOut;
    public AudioSource asSpeedUp;
    public AudioSource asDelivered;
    public AudioSource asExpanded;
    public AudioSource asMonthEnd;
    public AudioSource asAlert;
    public AudioSource asChefeFala;
    public AudioSource asPortaEntrar;
    public AudioSource asPortaSair;
    public AudioSource asHomemFalando;
    public AudioSource asMulherFalando;

    public AudioSource bgPassosFemininos;
    public AudioSource bgPassosMasculinos;
    public AudioSource bgFuncionarios;
    public AudioSource bgMainGame;
    public AudioSource bgConfiguracao;

    public Image imgBtAudioIni;
    public Sprite sprEnabled;
    public Sprite sprDisabled;

    private bool _volumeEnabled = true;

    /// <summary>
    /// Muting through AudioListener.volume silences every source at once, so no field above is
    /// touched; the flag starts true, so the first call mutes and swaps the button to sprDisabled.
    /// </summary>
    public void ChangeAudioEnable() {
        _volumeEnabled = !_volumeEnabled;
        AudioListener.volume = _volumeEnabled ? 1 : 0;
        imgBtAudioIni.sprite = _volumeEnabled ? sprEnabled : sprDisabled;
    }

    /// <summary>
    /// A source with no clip is skipped; PlayOneShot lets repeated calls overlap instead of
    /// restarting the sound.
    /// </summary>
    public void Play(AudioSource source) {
        if (source.clip)
            source.PlayOneShot(source.clip);
    }
}
