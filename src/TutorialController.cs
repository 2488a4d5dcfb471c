/*
 * Steps through a list of tutorial balloons. Each call to ProximoTutorial hides the previous
 * step's linked object and shows the next step's text, image, balloon flip, position and size. It
 * then activates that step's object, and after the last step it hides the whole group.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialController : MonoBehaviour
{
	public GameObject goGrupoTutorial;
	public Text txtTutorial;
	public Image imgFundo;
	public Image imgBalao;
	public RectTransform rtBalao;

	public TutorialData[] tutoriais;

	private GameObject _currentObject;

	/// <summary>
	/// Starts at -1, so the first ProximoTutorial shows step 0.
	/// </summary>
	private int _tutorialAtual = -1;

	public void Init()
	{
		goGrupoTutorial.SetActive(true);

		ProximoTutorial();

		// When IsDebug is set, the first step is still prepared, linked object included, but the
		// group is hidden.
		if (GameController.IsDebug)
			goGrupoTutorial.SetActive(false);
	}

	public void ProximoTutorial()
	{
		_tutorialAtual++;

		if (_currentObject != null)
			_currentObject.SetActive(false);

		if (_tutorialAtual < tutoriais.Length)
		{
			string str = tutoriais[_tutorialAtual].texto;

			// Turns a literal \n into a line break and the bracket markers into rich-text colour
			// tags, so [#-]ff0000[-#]Hi[/#] becomes <color=#ff0000>Hi</color>.
			str = str.Replace("\\n", "\n");
			str = str.Replace("[#-]", "<color=#");
			str = str.Replace("[-#]", ">");
			str = str.Replace("[/#]", "</color>");

			txtTutorial.text = str;
			imgFundo.sprite = tutoriais[_tutorialAtual].imagem;
			imgBalao.transform.localScale = new Vector3(tutoriais[_tutorialAtual].inverterHor ? -1 : 1,
																									tutoriais[_tutorialAtual].inverterVer ? -1 : 1,
						1);
			rtBalao.localPosition = tutoriais[_tutorialAtual].position;
			rtBalao.sizeDelta = new Vector2(tutoriais[_tutorialAtual].size.x, tutoriais[_tutorialAtual].size.y);
			_currentObject = tutoriais[_tutorialAtual].activateGameObject;

			if (_currentObject != null)
				_currentObject.SetActive(true);
		}
		else
		{
			goGrupoTutorial.SetActive(false);
		}
	}

	[System.Serializable]
	public class TutorialData
	{
		public string texto;
		public Sprite imagem;
		public bool inverterHor;
		public bool inverterVer;
		/// <summary>
		/// The balloon size defaults to 512 by 128, and only x and y are applied.
		/// </summary>
		public Vector3 size = new Vector3(512, 128, 1);
		public Vector3 position;
		public GameObject activateGameObject;
	}
}
