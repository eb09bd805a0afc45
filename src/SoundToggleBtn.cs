/*
 * Mute toggle where isOn means muted. PlayerPrefs "SoundToggle" stores 1 for sound on (the default
 * when unset) and 0 for muted; Start restores the toggle and the AudioListener volume, and
 * OnValueChanged saves each change.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundToggleBtn : MonoBehaviour {

    // Use this for initialization
    void Start () {
        if(PlayerPrefs.GetInt("SoundToggle", 1) == 1) {
            GetComponent<Toggle>().isOn = false;
            AudioListener.volume = 1;
        }
        else {
            GetComponent<Toggle>().isOn = true;
            AudioListener.volume = 0;
        }
    }

    public void OnValueChanged (bool flag) {
        if(flag) {
            PlayerPrefs.SetInt("SoundToggle", 0);
            AudioListener.volume = 0;
        }
        else {
            PlayerPrefs.SetInt("SoundToggle", 1);
            AudioListener.volume = 1;
        }
    }
}
