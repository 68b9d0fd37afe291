/*
 * Turns the unlocked customization sets into one save string and applies such a string back as
 * unlocks. SeralizeSaveData writes four groups in a fixed order (helmet, upper, lower, stick), and
 * UnlockSeralizedData reads the groups back in that same order. Each set's own PlayerPrefs entry
 * is the shared state between the two methods.
 */
using System.Collections.Generic;
using UnityEngine;

public class mCustomizeDataManager : MonoBehaviour {
    
    /// <summary>
    /// Set to the most recently awakened instance, so it is only usable after Awake has run.
    /// </summary>
    public static mCustomizeDataManager instance;
    public int _DEFAULT_SET = 2;
	public List<mCustomizeSetData> _Upper_Sets = new List<mCustomizeSetData>();
	public List<mCustomizeSetData> _Lower_Sets = new List<mCustomizeSetData>();
	public List<mCustomizeSetData> _Helmet_Sets = new List<mCustomizeSetData>();
	public List<mCustomizeSetData> _Stick_Sets = new List<mCustomizeSetData>();

    private void Awake() {
        instance = this;
    }

    /// <summary>
    /// Each group is the comma-joined _ID of every unlocked set in list order, and the groups are
    /// joined by '*'; for example, helmets A and B unlocked, upper C, lower D and stick E give
    /// "A,B*C*D*E". Sets with UNLOCKED_DEFAULT count as unlocked, so they are always included.
    /// </summary>
    public string SeralizeSaveData() {
        string _Seralized_Data = string.Empty;

        List<mCustomizeSetData> _Unlocked = new List<mCustomizeSetData>();
        //Process the data for each type
        for (int i = 0; i < _Helmet_Sets.Count; i++) {
            if (_Helmet_Sets[i].isUnlocked()) {
                _Unlocked.Add(_Helmet_Sets[i]);
            }
        }
        // Every group needs at least one unlocked set, because index 0 is read directly; an empty
        // group throws ArgumentOutOfRangeException.
        _Seralized_Data += _Unlocked[0]._ID;
        for (int i = 1; i < _Unlocked.Count; i++) {
            _Seralized_Data += "," + _Unlocked[i]._ID;
        }
        _Unlocked.Clear();
        // The '*' separators mark the group order that UnlockSeralizedData relies on, so
        // reordering these blocks would apply IDs to the wrong equipment type.
        _Seralized_Data += "*"; //Delimiter

        for (int i = 0; i < _Upper_Sets.Count; i++) {
            if (_Upper_Sets[i].isUnlocked()) {
                _Unlocked.Add(_Upper_Sets[i]);
            }
        }
        _Seralized_Data += _Unlocked[0]._ID;
        for (int i = 1; i < _Unlocked.Count; i++) {
            _Seralized_Data += "," + _Unlocked[i]._ID;
        }
        _Unlocked.Clear();
        _Seralized_Data += "*"; //Delimiter

        for (int i = 0; i < _Lower_Sets.Count; i++) {
            if (_Lower_Sets[i].isUnlocked()) {
                _Unlocked.Add(_Lower_Sets[i]);
            }
        }
        _Seralized_Data += _Unlocked[0]._ID;
        for (int i = 1; i < _Unlocked.Count; i++) {
            _Seralized_Data += "," + _Unlocked[i]._ID;
        }
        _Unlocked.Clear();
        _Seralized_Data += "*"; //Delimiter

        for (int i = 0; i < _Stick_Sets.Count; i++) {
            if (_Stick_Sets[i].isUnlocked()) {
                _Unlocked.Add(_Stick_Sets[i]);
            }
        }
        _Seralized_Data += _Unlocked[0]._ID;
        for (int i = 1; i < _Unlocked.Count; i++) {
            _Seralized_Data += "," + _Unlocked[i]._ID;
        }
        // No '*' follows the stick group, so a full string splits into exactly four parts.
        return _Seralized_Data;
    }

    /// <summary>
    /// The string needs at least four '*'-separated parts, or reading a missing part throws
    /// IndexOutOfRangeException. The method only sets unlocks to true and never locks anything. IDs
    /// that match no set are ignored, and an ID shared by several sets unlocks only the first one
    /// because of the break.
    /// </summary>
    public void UnlockSeralizedData(string _Serial) {
        string[] _Main_Split = _Serial.Split(new char[] { '*' });
        string[] _Split = _Main_Split[0].Split(new char[] { ',' });
        for (int i = 0; i < _Split.Length; i++) {
            for (int j = 0; j < _Helmet_Sets.Count; j++) {
                if (_Helmet_Sets[j]._ID.Equals(_Split[i])) {
                    _Helmet_Sets[j].SetUnlocked(true);
                    break;
                }
            }
        }
        // Group 1 holds the upper sets, matching the second block written by SeralizeSaveData.
        _Split = _Main_Split[1].Split(new char[] { ',' });
        for (int i = 0; i < _Split.Length; i++) {
            for (int j = 0; j < _Upper_Sets.Count; j++) {
                if (_Upper_Sets[j]._ID.Equals(_Split[i])) {
                    _Upper_Sets[j].SetUnlocked(true);
                    break;
                }
            }
        }
        _Split = _Main_Split[2].Split(new char[] { ',' });
        for (int i = 0; i < _Split.Length; i++) {
            for (int j = 0; j < _Lower_Sets.Count; j++) {
                if (_Lower_Sets[j]._ID.Equals(_Split[i])) {
                    _Lower_Sets[j].SetUnlocked(true);
                    break;
                }
            }
        }
        _Split = _Main_Split[3].Split(new char[] { ',' });
        for (int i = 0; i < _Split.Length; i++) {
            for (int j = 0; j < _Stick_Sets.Count; j++) {
                if (_Stick_Sets[j]._ID.Equals(_Split[i])) {
                    _Stick_Sets[j].SetUnlocked(true);
                    break;
                }
            }
        }
    }
}
