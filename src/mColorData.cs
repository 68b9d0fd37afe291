using UnityEngine;

public class mColorData : MonoBehaviour {

    //This data object is to reference a single color within the game
    //that the player can use to paint their jersey
    public string _Name = string.Empty;
    public Color _Color;
    public int _Cost;

    /// <summary>
    /// The key depends only on _Name, so colours sharing a name share one unlock state. Any nonzero
    /// value counts as unlocked, and a missing key means locked.
    /// </summary>
    public bool isUnlocked() {
        int i = PlayerPrefs.GetInt("COLOR_UNLOCKED_ID_" + _Name, 0);
        if (i == 0) {
            return false;
        } else {
            return true;
        }
    }

    public void SetUnlocked(bool b) {
        int i = 0;
        if (b) {
            i = 1;
        }
        PlayerPrefs.SetInt("COLOR_UNLOCKED_ID_" + _Name, i);
    }

}
