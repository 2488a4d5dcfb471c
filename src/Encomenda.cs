/*
 * Serializable plain data: two day counts and a value.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
public class Encomenda {
    public int diasParaEntrega;
    public int diasParaEntregaRestante;
    public float valor;
}
