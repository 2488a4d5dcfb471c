/*
 * Checks the screen size every frame and publishes its ratio to a 960 by 540 reference. Resize is
 * true on the frame a change is found and is cleared on the next unchanged frame.
 */
using UnityEngine;

public class ScreenResolution : MonoBehaviour
{
    public const float ScreenDefaultWidth = 960f;
    public const float ScreenDefaultHeight = 540f;

    public static bool Resize { get; private set; }

    public static float PropSize { get; private set; }
    public static float PropWidth { get; private set; }
    public static float PropHeight { get; private set; }
    public static Rect FullScreen { get; private set; }

    private Vector2 _screenSize;

    void Awake()
    {
        enabled = true;
    }

    void LateUpdate()
    {
        // Before the first measurement PropWidth is zero, so a sentinel width forces a recompute.
        if (PropWidth == 0f) _screenSize.x = -1f;

        if (Screen.width != _screenSize.x || Screen.height != _screenSize.y)
        {
            Resize = true;

            PropWidth = Screen.width / ScreenDefaultWidth;
            PropHeight = Screen.height / ScreenDefaultHeight;

            // PropSize is the smaller ratio: 1920 by 1200 gives 2 and about 2.22, so 2.
            PropSize = PropWidth < PropHeight ? PropWidth : PropHeight;

            _screenSize = new Vector2(Screen.width, Screen.height);

            FullScreen = new Rect(0f, 0f, Screen.width, Screen.height);
        }
        else
        {
            if (Resize) Resize = false;
        }
    }
}
