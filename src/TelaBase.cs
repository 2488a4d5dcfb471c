/*
 * Base class for screens: caches the GameController and redoes the layout from OnGUI whenever the
 * resolution changes or after Init.
 */
using UnityEngine;

public abstract class TelaBase : MonoBehaviour {

    protected GameController _gc;

    protected bool _wasInitialized = false;

    public bool IsDisabling { get; protected set; }

    public bool IsInitializing { get; protected set; }

    private void Awake() {
        _gc = GameController.GetInstance();
    }

    public virtual void Reset() { }

    public virtual void Init() {
        enabled = true;
        _wasInitialized = false;
        IsDisabling = false;
    }

    public virtual void Disable() {
        enabled = false;
    }

    protected virtual void Resize() {
        // Counts as laid out only once PropWidth is nonzero; until then, every OnGUI call runs
        // Resize again.
        _wasInitialized = Mathf.Abs(ScreenResolution.PropWidth) * 1000 > 0;
    }

    protected virtual void OnGUI() {
        if (ScreenResolution.Resize || !_wasInitialized)
            Resize();
    }
}
