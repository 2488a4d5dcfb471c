/*
 * Pairs a stock upgrade model's Id with the camera local position applied while that model is
 * active.
 */
using UnityEngine;

public class UpgradeHolder : MonoBehaviour {
    public int Id;
    public Vector3 PosicaoCamera;
}
