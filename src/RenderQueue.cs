/*
 * Applies Queue as the renderer's sorting order at start, and again on any frame where it differs
 * from the last value applied.
 */
using UnityEngine;

public class RenderQueue : MonoBehaviour {
    public int Queue;

    int _previous;

    void Start()
    {
        GetComponent<Renderer>().sortingOrder = Queue;
        _previous = Queue;
    }

    void Update()
    {
        if (_previous < Queue || _previous > Queue)
        {
            GetComponent<Renderer>().sortingOrder = Queue;
            _previous = Queue;
        }
    }
}
