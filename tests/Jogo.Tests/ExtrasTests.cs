/*
 * Checks features around the main game: the credits panel, the sound toggle, hover explanations,
 * interface and office sounds, and saving and loading the rules data files. Each test starts its
 * own session through Sessao, drives it with text commands and then checks Unity state directly,
 * such as the listener volume, audio source flags and component enabled states. The last test
 * rewrites XML files under Resources/Data and restores their saved text in a finally block,
 * whether the assertions pass or not.
 */
using System;
using System.IO;
using UnityEngine;
using NorvaTia;
using Xunit;
using static Sessao;

public class ExtrasTests
{
    /// <summary>
    /// Read through GameController.GetInstance() on every access, so a test that starts a new
    /// session gets that session's controller.
    /// </summary>
    static AudioController Audio { get { return GameController.GetInstance().GetAudioController(); } }

    [Fact]
    public void OsCreditosAbremEFecham()
    {
        var jogador = Sessao.Iniciar();
        var creditos = GameController.GetInstance().GetComponentInChildren<TelaCreditos>();
        jogador.Rodar("call TelaCreditos.AbrirPainel", "wait 1");
        // One unit after opening, the panel group's alpha is 1; closing it deactivates the group's
        // object.
        Assert.Equal(1f, creditos.Grupo.alpha);
        jogador.Rodar("call TelaCreditos.ButtonFechar", "wait 1");
        Assert.False(creditos.Grupo.gameObject.activeSelf);
    }

    [Fact]
    public void OBotaoDeSomDesligaELigaTodoOSom()
    {
        var jogador = Sessao.Iniciar();
        // The toggle sets the global listener volume to 0 and swaps the start-screen button to its
        // disabled sprite; a second call restores both.
        jogador.Execute("call AudioController.ChangeAudioEnable");
        Assert.Equal(0f, AudioListener.volume);
        Assert.Same(Audio.sprDisabled, Audio.imgBtAudioIni.sprite);
        jogador.Execute("call AudioController.ChangeAudioEnable");
        Assert.Equal(1f, AudioListener.volume);
        Assert.Same(Audio.sprEnabled, Audio.imgBtAudioIni.sprite);
    }

    [Fact]
    public void AExplicacaoApareceAoApontarESomeAoSair()
    {
        var jogador = Rapida();
        // Pointing at the capital label shows its explanation pop-up and plays that pop-up's
        // sound; leaving the label removes the text.
        Assert.Contains("PopUpExplicacaoController/PopUp/Conteudo: \"Capital de giro", jogador.Rodar("point GerenciaEmpresa.txtCapitalDeGiroMain", "wait 1", "show"));
        Assert.True(Audio.asPopUpExplicacao.isPlaying);
        Assert.DoesNotContain("Capital de giro:", jogador.Rodar("leave GerenciaEmpresa.txtCapitalDeGiroMain", "wait 1", "show"));
    }

    [Fact]
    public void BotoesETelasTocamSeusSons()
    {
        var jogador = Rapida();
        // During play, the main-game music is unmuted and the settings music is muted.
        Assert.False(Audio.bgMainGame.mute);
        Assert.True(Audio.bgConfiguracao.mute);
        jogador.Rodar("point GerenciaEmpresa.btPlayPauseMain");
        Assert.True(Audio.asMouseOver.isPlaying);
        jogador.Rodar("call GerenciaEmpresa.MudaTelaGerenciamento 1", "wait 1");
        Assert.True(Audio.asWindowOpen.isPlaying);
        jogador.Rodar("call TelaRH.ButtonFechar", "wait 1");
        Assert.True(Audio.asWindowClose.isPlaying);
    }

    [Fact]
    public void OEscritorioAndaComOTempoESeusSonsSeguemAVelocidade()
    {
        var jogador = Rapida();
        var externos = GameController.GetInstance().GetFuncionarioController().GrupoEquipamentos.transform.parent.GetComponentInChildren<FuncionariosExternos>();
        var chefe = externos.anmChefe.GetComponent<FuncionarioHolder>();
        Assert.True(chefe.enabled);
        // Starting play and accelerating disables the boss's FuncionarioHolder. The boss's speech
        // and the footstep sound started afterwards play at pitch 1.6, following the accelerated
        // speed.
        jogador.Rodar("call GerenciaEmpresa.ButtonPlayPauseExterno", "call GerenciaEmpresa.ButtonAcelerar", "call AudioChefe.PlayFala", "call AudioFuncionarioFalando.PlayPassos", "wait 0.3");
        Assert.False(chefe.enabled);
        Assert.Equal(1.6f, Audio.asChefeFala.pitch);
        Assert.True(Audio.bgPassosFemininos.isPlaying);
        Assert.Equal(1.6f, Audio.bgPassosFemininos.pitch);
    }

    [Fact]
    public void AsFerramentasGravamOsDadosEOJogoOsLeDeVolta()
    {
        // The four files are read first so the finally block can restore each of them, including
        // RegrasGame.xml, which is deleted next.
        string pasta = Path.Combine(Application.dataPath, "Resources", "Data");
        string[] nomes = { "RegrasGame.xml", "RegrasFuncionariosData.xml", "RegioesData.xml", "MarketingData.xml" };
        string[] originais = Array.ConvertAll(nomes, n => File.ReadAllText(Path.Combine(pasta, n)));
        try
        {
            File.Delete(Path.Combine(pasta, "RegrasGame.xml"));
            // Starting with --ferramentas while RegrasGame.xml is absent writes it again. The
            // comparison re-serialises the file's content, so it must match the serialised
            // defaults of a new RegrasGame.
            Sessao.Iniciar("--ferramentas");
            Assert.Equal(new RegrasGame().XmlSerialize(), File.ReadAllText(Path.Combine(pasta, "RegrasGame.xml")).XmlDeserialize<RegrasGame>().XmlSerialize());

            // The changes are made in memory and saved by each controller. A new quick start must
            // then show them, and a further Load on the staff controller keeps the saved value.
            Rapida();
            GameController gc = GameController.GetInstance();
            gc.GetMarketingController().OpcoesMarketing[0].Nome = "Campanha gravada";
            gc.GetRegioesController().RegioesData[1].name = "Região gravada";
            gc.GetFuncionarioController().Regras.PeriodoDeExperiencia = 99;
            gc.GetMarketingController().Save();
            gc.GetRegioesController().Save();
            gc.GetFuncionarioController().Save();

            Rapida();
            gc = GameController.GetInstance();
            Assert.Equal("Campanha gravada", gc.GetMarketingController().OpcoesMarketing[0].Nome);
            Assert.Equal("Região gravada", gc.GetRegioesController().RegioesData[1].name);
            Assert.Equal(99, gc.GetFuncionarioController().Regras.PeriodoDeExperiencia);
            gc.GetFuncionarioController().Load();
            Assert.Equal(99, gc.GetFuncionarioController().Regras.PeriodoDeExperiencia);
        }
        finally
        {
            for (int i = 0; i < nomes.Length; i++)
                File.WriteAllText(Path.Combine(pasta, nomes[i]), originais[i]);
        }
    }
}
