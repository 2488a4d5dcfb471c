/*
 * Copies the alpha of a referenced CanvasGroup onto the material color of every Renderer under
 * this object. It does this once in Awake and again in Update whenever the alpha changes.
 */
using UnityEngine;

public class DuplicateCanvaGroupAlpha : MonoBehaviour {
    public CanvasGroup GrupoReferencia;
    private Renderer[] _renderes;
    private int _prevAlpha;

    // Use this for initialization
    private void Awake() {
        bool activeSelf = gameObject.activeSelf;
        // The object is activated briefly because GetComponentsInChildren skips inactive objects
        // by default. Its earlier active state is restored afterwards.
        gameObject.SetActive(true);
        _renderes = GetComponentsInChildren<Renderer>();
        _prevAlpha = (int)(GrupoReferencia.alpha * 1000);
        for(int i = 0; i < _renderes.Length; i++) {
            Color c = _renderes[i].material.color;
            c.a = GrupoReferencia.alpha;
            _renderes[i].material.color = c;
        }
        gameObject.SetActive(activeSelf);
    }

    // Update is called once per frame
    private void Update() {
        // The alpha is scaled by 1000 and truncated, so changes below 0.001 are not applied. For
        // example, 0.5004 and 0.5009 both give 500.
        int _currentAlpha = (int)(GrupoReferencia.alpha * 1000);
        if(_currentAlpha > _prevAlpha || _currentAlpha < _prevAlpha) {
            _prevAlpha = _currentAlpha;
            for(int i = 0; i < _renderes.Length; i++) {
                Color c = _renderes[i].material.color;
                c.a = GrupoReferencia.alpha;
                _renderes[i].material.color = c;
            }
        }
    }
}
