/*
 * Describes one equipment set with its material, cost, type and unlock state. The unlock state
 * lives in PlayerPrefs under a key made from a fixed prefix, the type and _ID; for example, type
 * HELM with ID "7" gives "UNLOCKABLE_SET_HELM_7". isUnlocked and SetUnlocked build this key the
 * same way, so the two must stay in step.
 */
using UnityEngine;

public class mCustomizeSetData : MonoBehaviour {

    public string _Name = string.Empty;
    public string _ID = string.Empty;
    private Material _Clone;
    public Material _Reference_Material;
    public int _Cost;

    public bool UNLOCKED_DEFAULT;

    public enum _EQUIPMENT_TYPE {
            UPPER,
            LOWER,
            HELM,
            STICK
        };

    public _EQUIPMENT_TYPE _Type;

    private void Awake() {
        _Clone = new Material(_Reference_Material);
    }

    /// <summary>
    /// A new copy of the reference material is made on every call, so each caller gets its own
    /// instance.
    /// </summary>
    public Material GetMaterial() {
        return new Material(_Reference_Material);
    }

    public bool isUnlocked() {

        string _Search_String = "UNLOCKABLE_SET_";
        if (_Type == _EQUIPMENT_TYPE.UPPER) {
            _Search_String += "UPPER_";
        } else if (_Type == _EQUIPMENT_TYPE.LOWER) {
            _Search_String += "LOWER_";
        } else if (_Type == _EQUIPMENT_TYPE.HELM) {
            _Search_String += "HELM_";
        } else {
            // STICK, and any value not handled above, falls into this branch.
            _Search_String += "STICK_";
        }
        _Search_String += _ID;
        // UNLOCKED_DEFAULT is checked first, so calling SetUnlocked(false) cannot lock a default
        // set, and only a stored value of exactly 1 counts as unlocked.
        if (UNLOCKED_DEFAULT || PlayerPrefs.GetInt(_Search_String, 0) == 1) {
            return true;
        } else {
            return false;
        }
    }

    public void SetUnlocked(bool b) {
        int i = 0;
        if (b) {
            i = 1;
        }
        string _Search_String = "UNLOCKABLE_SET_";
        if (_Type == _EQUIPMENT_TYPE.UPPER) {
            _Search_String += "UPPER_";
        }else if (_Type == _EQUIPMENT_TYPE.LOWER) {
            _Search_String += "LOWER_";
        }else if (_Type == _EQUIPMENT_TYPE.HELM) {
            _Search_String += "HELM_";
        }else {
            _Search_String += "STICK_";
        }
        _Search_String += _ID;
        PlayerPrefs.SetInt(_Search_String, i);
    }

}
