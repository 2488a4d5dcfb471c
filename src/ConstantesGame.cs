/*
 * Writes the inspector-set game rules to Resources/Data/RegrasGame.xml under the project data path
 * when the component wakes.
 */
using UnityEngine;
using NorvaTia;

public class ConstantesGame : MonoBehaviour
{
	public RegrasGame constantes;


	public ConstantesGame()
	{

	}

	void Awake()
	{
		XmlHelper.CreateXML(Application.dataPath + "/Resources/Data/", "RegrasGame.xml", constantes.XmlSerialize());
	}
}
