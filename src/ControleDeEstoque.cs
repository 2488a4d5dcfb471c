using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ControleDeEstoque : MonoBehaviour {

    public GameObject GrupoDeCaixas;
    public GameObject GrupoDeUpgrades;
    List<EstoqueHolder> _grupos;
    List<UpgradeHolder> _upgrades; 

    // Use this for initialization
    public void Init() {
        // Upgrades are sorted by Id so list index follows the upgrade level.
        _upgrades = new List<UpgradeHolder>();

        foreach(var t in GrupoDeUpgrades.GetComponentsInChildren(typeof(UpgradeHolder), true)) {
            _upgrades.Add((UpgradeHolder)t);
        }
        
        _upgrades = (from u in _upgrades
                 orderby u.Id ascending
                 select u).ToList();

        _grupos = new List<EstoqueHolder>();
        
        foreach(var t in GrupoDeCaixas.GetComponentsInChildren(typeof(EstoqueHolder), true)) {
            _grupos.Add((EstoqueHolder)t);
        }
        
        // Sorted by id so index k is the k-th stock tier; Init must run before AtualizaEstoque.
        _grupos = (from g in _grupos
                 orderby g.id ascending
                 select g).ToList();
        
        foreach(EstoqueHolder g in _grupos) {
            g.Init();
        }
    }
    
    public void AtualizaEstoque(float estoque) {
        // Example: 50000 stock at 20000 per tier gives 2.5, so two groups are full and the third
        // is half full.
        float grupo = estoque / EmpresaController.ConstantesGame.EstoqueGanhoExpansao;

        if(grupo > 1) {
            // The groups below the last one are full; the last one takes what is left, from just
            // above 0 up to 1 (a whole number of tiers fills it).
            int cheios = Mathf.CeilToInt(grupo) - 1;
            _grupos[cheios].SetaCaixas(grupo - cheios); //Primeiro grupo que estará
            for(int i=0; i< _grupos.Count; i++) { //Percorre todos os graus e desativa qualquer coisa que não vá entrar das calulos acima
                if(i<cheios)
                    _grupos[i].SetaCaixas(1);
                else if(i>cheios)
                    _grupos[i].SetaGrupo(false);
            }
        }
        else {
            if(estoque > 0) {
                // With grupo at most 1 only group 0 holds stock.
                _grupos[0].SetaCaixas(grupo);
                for(int i=1; i< _grupos.Count; i++) //Percorre todos os graus e desativa qualquer coisa que não vá entrar das calulos acima
                    _grupos[i].SetaGrupo(false);
            }
            else {
                for(int i=0; i< _grupos.Count; i++) //Percorre todos os graus e desativa qualquer coisa que não vá entrar das calulos acima
                    _grupos[i].SetaGrupo(false);
            }
        }
    }
    
    public void ExpandeEstoque(int nivel) {
        // Levels start at 1 while the list starts at 0; level 0 or one past the list goes out of
        // range.
        nivel--;
        for(int i=0; i< _upgrades.Count; i++) { //Percorre todos os graus e desativa qualquer coisa que não vá entrar das calulos acima
            _upgrades[i].gameObject.SetActive(i == nivel);
        }
        Camera.main.transform.localPosition = _upgrades[nivel].PosicaoCamera;
    }
}
