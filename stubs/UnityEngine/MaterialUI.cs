// Stand-in for MaterialUI.RadioConfig (a third-party Material Design UI asset, not served by any registry):
// only what src/ calls, a radio button that checks the Toggle on its own object.
using UnityEngine;
using UnityEngine.UI;

namespace MaterialUI
{
    public class RadioConfig : MonoBehaviour
    {
        // Sets the radio's Toggle; in a ToggleGroup, checking it unchecks the other radios.
        public void ToggleCheckbox(bool state)
        {
            Toggle toggle = GetComponent<Toggle>();
            if (toggle != null) toggle.isOn = state;
        }
    }
}
