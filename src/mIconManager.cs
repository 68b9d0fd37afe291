/*
 * Indexes the inspector-listed icons by ID and saves or restores which icons are unlocked as one
 * '*'-joined string. Awake builds the lookup table. The save methods ask mDataManager for the icon
 * list and unlock state rather than using this class's own list.
 */
using System.Collections.Generic;
using UnityEngine;

public class mIconManager : MonoBehaviour
{
    public static mIconManager instance;

    /*--------------------------------------------------------------------------
    Use this script as a way to build over all icons
    ---------------------------------------------------------------------------*/

    //--------------run-time assignments----------------
    public Dictionary<string, mIconData> _Icon_Table = new Dictionary<string, mIconData>();
    public List<mIconData> _All_Icons = new List<mIconData>();

    void Awake()
    {
        instance = this;
        // Loading in Awake makes GetIconData and GetIcon usable from other objects' Start.
        LoadIcons();
    }

    private void LoadIcons()
    {
        for (int i = 0; i < _All_Icons.Count; i++)
        {
            // Dictionary.Add throws on a duplicate _ID, so every icon needs a unique ID.
            _Icon_Table.Add(_All_Icons[i]._ID, _All_Icons[i]);
        }
    }

    public mIconData GetIconData(string id)
    {
        // A missing ID throws KeyNotFoundException rather than returning null.
        return _Icon_Table[id];
    }

    public Sprite GetIcon(string id)
    {
        return _Icon_Table[id]._Image;
    }

   

    public string SeralizeSaveData()
    {
        string ret = string.Empty;

        // This local variable hides the field of the same name, so the list comes from
        // mDataManager.
        List<mIconData> _All_Icons = mDataManager.instance.GetAllIcons();
        List<mIconData> _Owned_Icons = new List<mIconData>();

        for (int i = 0; i < _All_Icons.Count; i++)
        {
            if (mDataManager.instance.isIconUnlocked(_All_Icons[i]._ID))
                _Owned_Icons.Add(_All_Icons[i]);
        }

        if (_Owned_Icons.Count == 0) return ret;

        // IDs are joined with '*'. For example, unlocked "a", "b" and "c" give "a*b*c", and no
        // unlocked icons give an empty string. An ID containing '*' would be split apart on load.
        ret += _Owned_Icons[0]._ID;

        for (int i = 1; i < _Owned_Icons.Count; i++)
        {
            ret += "*" + _Owned_Icons[i]._ID;
        }
        return ret;

    }

    public void UnlockSeralizedData(string _Serial)
    {
        string[] split = _Serial.Split(new char[] { '*' });

        List<mIconData> _All_Icons = mDataManager.instance.GetAllIcons();
        for (int i = 0; i < split.Length; i++)
        {
            for (int x = 0; x < _All_Icons.Count; x++)
            {
                // Only unlocks. An icon that is absent from the string is left in its current
                // state, not locked.
                if (_All_Icons[x]._ID == split[i])
                {
                    mDataManager.instance.SetIconUnLocked(_All_Icons[x]._ID, true);
                }
            }
        }
    }
}
