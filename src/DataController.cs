/*
 * Loads four XML rule texts into static strings that other classes read, either straight from the
 * assigned TextAssets or by downloading each one with its TextAsset as the fallback. The online
 * coroutine fetches the files one after another, checks that each one parses and appends progress
 * lines to textFeedback. A static flag marks completion and survives scene loads, so a later
 * instance skips loading, and after an online load the initial menu scene is opened.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using NorvaTia;

public class DataController : MonoBehaviour {
    public bool SempreCarregaLocal = false;
    public Text textFeedback;
    float _timer = 0;
    int _pontilhado = 0;
    string _pontos;
    private static bool _LoadCompleto;
    public TextAsset xmlRegrasGame;
    /// <summary>
    /// Filled during loading and read elsewhere, for example parsed by EmpresaController.Awake;
    /// null until a load has run.
    /// </summary>
    public static string _RegrasGame;
    public TextAsset xmlRegrasFuncionarios;
    public static string _RegrasFuncionarios;
    public TextAsset xmlRegioesData;
    public static string _RegioesData;
    public TextAsset xmlMarketingData;
    public static string _MarketingData;

    void Awake() {
        if (_LoadCompleto) {
            return;
        }

        if (SempreCarregaLocal)
            CarregaLocal();
        else
            StartCoroutine(CarregaOnline());
    }

    /// <summary>
    /// Only the online path reports completion here; it polls the static flag each frame because
    /// the coroutine finishes several frames after Awake.
    /// </summary>
    void Update() {
        if (SempreCarregaLocal)
            return;

        if (_LoadCompleto) {
            textFeedback.text = "Arquivos carregados!";
        }
    }

    /// <summary>
    /// Takes every text from the bundled TextAssets without checking that it parses. The scene
    /// change below is skipped whenever SempreCarregaLocal is set, as it is on the call from Awake.
    /// </summary>
    private void CarregaLocal() {
        _RegrasGame = xmlRegrasGame.text;
        _RegrasFuncionarios = xmlRegrasFuncionarios.text;
        _RegioesData = xmlRegioesData.text;
        _MarketingData = xmlMarketingData.text;
        _LoadCompleto = true;
        if (!SempreCarregaLocal) {
            SceneManager.LoadScene((int)SCENE.MenuInicial);
        }
    }

    IEnumerator CarregaOnline() {
        //Lá em baixo é desnecessário, já que os arquivos estão no Assets, porém em uma build final
        //temos que baixar os arquivos
        string path = "http://content.example/LucroSA/Xml/";
        // Each file gets its own five-second budget, reset before each download and counted down
        // by Time.deltaTime one frame at a time.
        const float timeDefault = 5f;
        float timer = timeDefault;
        WWW www = new WWW(path + "RegrasGameData.xml");
        while (timer > 0 && !www.isDone) {
            timer -= Time.deltaTime;
            yield return null; //Para a coroutine até o próximo frame
        }

        // A download counts only if it finished with time left, reported no error and returned
        // bytes; for example, a file still arriving after 5 s, or an empty response, falls back to
        // the TextAsset.
        if (timer > 0 && string.IsNullOrEmpty(www.error) && www.bytesDownloaded > 0) {
            _RegrasGame = www.text;
            textFeedback.text += "\nRegrasGameData.xml carregado com sucesso";
        } else {
            _RegrasGame = xmlRegrasGame.text;
            textFeedback.text += "\nRegrasGameData.xml carregado localmente";
        }
        www.Dispose();

        // The parsed object only checks the text; the static string, not this result, is what the
        // rest of the game reads.
        var regrasGame = NorvaTia.V_Extension.XmlDeserialize<RegrasGame>(_RegrasGame);
        if (regrasGame != null) {
            textFeedback.text += "\nRegrasGameData.xml convertido com sucesso!";
        } else {
            textFeedback.text += "\nRegrasGameData.xml não pode ser convertido!";
            // Of the four files, only this one is reloaded from the local copy when its text fails
            // to parse; for the others the text stays as it was loaded.
            _RegrasGame = xmlRegrasGame.text;
            textFeedback.text += "\nRegrasGameData.xml carregado localmente";
            regrasGame = NorvaTia.V_Extension.XmlDeserialize<RegrasGame>(_RegrasGame);
            if (regrasGame != null) {
                textFeedback.text += "\nRegrasGameData.xml convertido com sucesso!";
            } else {
                textFeedback.text += "\nRegrasGameData.xml não pode ser convertido!";
            }
        }

        timer = timeDefault;
        www = new WWW(path + "RegrasFuncionariosData.xml");
        while (timer > 0 && !www.isDone) {
            timer -= Time.deltaTime;
            yield return null; //Para a coroutine até o próximo frame
        }

        if (timer > 0 && string.IsNullOrEmpty(www.error) && www.bytesDownloaded > 0) {
            _RegrasFuncionarios = www.text;
            textFeedback.text += "\nRegrasFuncionariosData.xml carregado com sucesso";
        } else {
            _RegrasFuncionarios = xmlRegrasFuncionarios.text;
            textFeedback.text += "\nRegrasFuncionariosData.xml.xml carregado localmente";
        }
        www.Dispose();

        var regrasFuncionarios = NorvaTia.V_Extension.XmlDeserialize<RegrasFuncionarios>(_RegrasFuncionarios);
        if (regrasFuncionarios != null) {
            textFeedback.text += "\nRegrasFuncionariosData.xml convertido com sucesso!";
        } else {
            textFeedback.text += "\nRegrasFuncionariosData.xml não pode ser convertido!";
        }

        timer = timeDefault;
        www = new WWW(path + "RegioesData.xml");
        while (timer > 0 && !www.isDone) {
            timer -= Time.deltaTime;
            yield return null; //Para a coroutine até o próximo frame
        }

        if (timer > 0 && string.IsNullOrEmpty(www.error) && www.bytesDownloaded > 0) {
            _RegioesData = www.text;
            textFeedback.text += "\nRegioesData.xml carregado com sucesso";
        } else {
            _RegioesData = xmlRegioesData.text;
            textFeedback.text += "\nRegioesData.xml.xml carregado localmente";
        }
        www.Dispose();

        var regioes = NorvaTia.V_Extension.XmlDeserialize<System.Collections.Generic.List<DataRegiao>>(_RegioesData);
        if (regioes != null) {
            textFeedback.text += "\nRegioesData.xml convertido com sucesso!";
        } else {
            textFeedback.text += "\nRegioesData.xml não pode ser convertido!";
        }

        timer = timeDefault;
        www = new WWW(path + "MarketingData.xml");
        while (timer > 0 && !www.isDone) {
            timer -= Time.deltaTime;
            yield return null; //Para a coroutine até o próximo frame
        }

        if (timer > 0 && string.IsNullOrEmpty(www.error) && www.bytesDownloaded > 0) {
            _MarketingData = www.text;
            textFeedback.text += "\nMarketingData.xml carregado com sucesso";
        } else {
            _MarketingData = xmlMarketingData.text;
            textFeedback.text += "\nMarketingData.xml.xml carregado localmente";
        }
        www.Dispose();

        var campanhas = NorvaTia.V_Extension.XmlDeserialize<System.Collections.Generic.List<CampanhaDeMarketing>>(_MarketingData);
        if (campanhas != null) {
            textFeedback.text += "\nMarketingData.xml convertido com sucesso!";
        } else {
            textFeedback.text += "\nMarketingData.xml não pode ser convertido!";
        }

        // Set only after all four files are in place, so Update shows completion and later Awake
        // calls skip loading; the menu is loaded only when it is not already the active scene.
        _LoadCompleto = true;
        if (!SempreCarregaLocal) {
            if (SceneManager.GetActiveScene().buildIndex != (int)SCENE.MenuInicial)
                SceneManager.LoadScene((int)SCENE.MenuInicial);
        }
    }
}
