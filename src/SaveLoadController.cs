/*
 * A MonoBehaviour whose Awake and Update do nothing.
 */
using UnityEngine;
using System.Xml.Serialization;
using NorvaTia;

public class SaveLoadController : MonoBehaviour
{

	void Awake()
	{
	}

	void Update() { }
}
