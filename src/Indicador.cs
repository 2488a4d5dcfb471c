/*
 * Draws one labelled, editable text row inside Box with immediate-mode GUI and returns the text as
 * edited; the caller must keep that text and pass it back on the next call for edits to persist.
 */
using UnityEngine;

public class Indicador {
    public Rect Box;
    public string Label;

    public string Draw(string text, GUIStyle labelStyle = null, GUIStyle boxStyle = null, Color? color = null)
    {
        GUILayout.BeginArea(Box);
        GUILayout.BeginHorizontal();
        GUI.color = color.HasValue ? color.Value : Color.white;
        GUILayout.Label(Label + ": ", labelStyle ?? GUI.skin.label, GUILayout.Width(Box.width * 0.48f));
        text = GUILayout.TextField(text, boxStyle ?? GUI.skin.textField, GUILayout.Width(Box.width * 0.48f));
        GUI.color = Color.white;
        GUILayout.EndHorizontal();
        GUILayout.EndArea();
        return text;
    }
}
