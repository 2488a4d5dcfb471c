/*
 * Tags an object with an integer Id set in the inspector.
 */
using UnityEngine;

public class EquipamentoHolder : MonoBehaviour {
	public int Id;
}
