/*
 * Loops a scene of an employee visiting the boss: the door opens, the visitor walks in, talks and
 * walks out, and the male and female animators take turns each cycle. Awake reads the three phase
 * lengths and starts the first cycle. Update moves a timer scaled by GameController.TimeScale,
 * only while the GerenciaEmpresa screen is shown, through entrando, falando and saindo, and sets
 * each animator's State parameter. The boss's FuncionarioHolder is off during the talk.
 */
using UnityEngine;

public class FuncionariosExternos : MonoBehaviour {
    public Animator anmPorta, anmChefe, anmFuncHomem, anmFuncMulher;

    FuncionarioHolder _funcChefe;
    bool _ativarFuncHomem;
    float _timerAnimacao;
    float _timerEntrando, _timerConversando, _timerSaindo;
    AnmFuncionario _estadoAnimacao = AnmFuncionario.entrando;
    TelaController _telaController;

    enum AnmFuncionario {
        entrando,
        falando,
        saindo
    }

    void Awake () {
        // Both visitors are timed by the male controller's first three clips, read as enter, talk
        // and exit.
        _timerEntrando = anmFuncHomem.runtimeAnimatorController.animationClips[0].length;
        _timerConversando = anmFuncHomem.runtimeAnimatorController.animationClips[1].length;
        _timerSaindo = anmFuncHomem.runtimeAnimatorController.animationClips[2].length;
        _funcChefe = anmChefe.GetComponent<FuncionarioHolder>();

        anmFuncHomem.gameObject.SetActive(false);
        anmFuncMulher.gameObject.SetActive(false);
        _telaController = GameController.GetInstance().GetTelaController();
        // _ativarFuncHomem starts false, so the first visitor is the female one.
        Play();
    }

    public void Play() {
        anmPorta.SetInteger("State", 1);
        if(_ativarFuncHomem) {
            anmFuncMulher.gameObject.SetActive(false);
            anmFuncHomem.gameObject.SetActive(true);
            anmFuncHomem.transform.localPosition = Vector3.zero;
            anmFuncHomem.SetInteger("State", 1);
        }
        else {
            anmFuncHomem.gameObject.SetActive(false);
            anmFuncMulher.gameObject.SetActive(true);
            anmFuncMulher.transform.localPosition = Vector3.zero;
            anmFuncMulher.SetInteger("State", 1);
        }
    }

    void Update() {
        // On other screens the timer stops, so the cycle resumes where it left off.
        if(_telaController.TelaAtualTipo != EnumTelas.GerenciaEmpresa)
            return;
        
        _timerAnimacao += Time.deltaTime * GameController.TimeScale;
        
        switch(_estadoAnimacao) {
            case AnmFuncionario.entrando:
                if(_timerAnimacao > _timerEntrando) {
                    _timerAnimacao = 0;
                    if(_ativarFuncHomem)
                        anmFuncHomem.SetInteger("State", 0);
                    else
                        anmFuncMulher.SetInteger("State", 0);
                    anmPorta.SetInteger("State", 0);
                    anmChefe.SetInteger("State", 0);
                    _funcChefe.enabled = false;
                    _estadoAnimacao = AnmFuncionario.falando;
                }
                break;
            case AnmFuncionario.falando:
                if(_timerAnimacao > _timerConversando) {
                    _timerAnimacao = 0;
                    _estadoAnimacao = AnmFuncionario.saindo;
                    _funcChefe.enabled = true;
                    // The integer Random.Range excludes its maximum, so the boss gets State 1, 2
                    // or 3.
                    anmChefe.SetInteger("State", Random.Range(1, 4));
                }
                break;
            case AnmFuncionario.saindo:
                if(_timerAnimacao > _timerSaindo) {
                    _timerAnimacao = 0;
                    _estadoAnimacao = AnmFuncionario.entrando;
                    // Switches the visitor before Play, so the next cycle uses the other animator.
                    _ativarFuncHomem = !_ativarFuncHomem;
                    Play();
                }
                else if(_timerAnimacao + (_ativarFuncHomem ? 5 : 3) > _timerSaindo) {
                    if(_ativarFuncHomem)
                        anmFuncHomem.gameObject.SetActive(false);
                    else
                        anmFuncMulher.gameObject.SetActive(false);
                }
                break;
        }
    }
}
