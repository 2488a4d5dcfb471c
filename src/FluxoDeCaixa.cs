/*
 * Screen whose Init builds a fresh Manager from the month count and clears _wasInitialized.
 */
using UnityEngine;

public class FluxoDeCaixa : TelaBase {
    private enum m_EFluxodeCaixa {
        Entradas,
        Saidas
    }
    public Manager m_oManager;
    public void Init(int qntMeses) {
        m_oManager = new Manager(qntMeses);
        _wasInitialized = false;
    }


}
