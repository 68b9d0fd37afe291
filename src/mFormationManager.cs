using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Set up from editor hierarchies; Init has to run before any lookup, because the name lists and
/// database start empty.
/// </summary>
public class mFormationManager : MonoBehaviour
{
    /*--------------------------------------------------------------------------
     This class is used to construct formations for team presets.
     They are serailized in the editor via gameobject trees:
          -root data parent(offense)
          -root data parent(defense)
          -root data parent(midfield)
          -root data parent(special)

     Each root can have many children.
     Each child is a formation transform data holder.
     ----------------------------------------------------------------------------*/
    public enum FORMATIONT_TYPE
    {
        Offense,
        Defense,
        Midfield,
        Special
    }
    public enum Position_Names
    {
        Midfielder_1,
        Midfielder_2,
        Midfielder_3,
        Attacker_1,
        Attacker_2,
        Attacker_3,
        Defender_1,
        Defender_2,
        Defender_3,
        Goalie,
        Sub
    }

    //==============================data==========================================
    //--------------cache-----------------
    public static mFormationManager instance;

    //--------------serialized assigns-----------------
    public GameObject _Offense_Root;
    public GameObject _Defense_Root;
    public GameObject _Midfield_Root;
    public GameObject _Special_Root;

    //--------------run time-----------------
    private Dictionary<string, Formation_Data> _Database = new Dictionary<string, Formation_Data>();
    private List<string> o_Names = new List<string>();
    private List<string> d_Names = new List<string>();
    private List<string> m_Names = new List<string>();

    //=============================================================================
    //=========================main calls========================================
    //=============================================================================
    public void Init()
    {
        // Set first so the instance exists while the roots are being read.
        instance = this;

        // GetComponentsInChildren also finds a Formation_Data on the root itself, and includes
        // inactive children only when asked.
        Formation_Data[] _Datas = _Offense_Root.GetComponentsInChildren<Formation_Data>();

        for (int i = 0; i < _Datas.Length; i++)
        {
            Add(_Datas[i], FORMATIONT_TYPE.Offense);
        }

        Formation_Data[] _Datas2 = _Defense_Root.GetComponentsInChildren<Formation_Data>();

        for (int i = 0; i < _Datas2.Length; i++)
        {
            Add(_Datas2[i], FORMATIONT_TYPE.Defense);
        }


        Formation_Data[] _Datas3 = _Midfield_Root.GetComponentsInChildren<Formation_Data>();

        for (int i = 0; i < _Datas3.Length; i++)
        {
            // Midfield formations are filed as Midfield here, so they are listed in m_Names.
            Add(_Datas3[i], FORMATIONT_TYPE.Midfield);
        }

        Formation_Data[] _Datas4 = _Special_Root.GetComponentsInChildren<Formation_Data>();

        for (int i = 0; i < _Datas4.Length; i++)
        {
            Add(_Datas4[i], FORMATIONT_TYPE.Special);
        }
    }
    //=============================================================================
    //preconditions: Instantiation and noone will call before init
    private void Add(Formation_Data _Data, FORMATIONT_TYPE _Type)
    {
        switch (_Type)
        {
            case FORMATIONT_TYPE.Offense:
                o_Names.Add(_Data.name);
                break;
            case FORMATIONT_TYPE.Defense:
                d_Names.Add(_Data.name);
                break;
            case FORMATIONT_TYPE.Midfield:
                m_Names.Add(_Data.name);
                break;
            default:
                break;
        }
        // Dictionary.Add throws on a duplicate _Name, even when the two are from different roots.
        _Database.Add(_Data._Name, _Data);
    }

    /// <summary>
    /// Returns the live list, so callers that change it change the manager's own copy.
    /// </summary>
    public List<string> GetMidfieldKeys()
    {
        return m_Names;
    }

    public List<string> GetDefenseKeys()
    {
        return d_Names;
    }

    public List<string> GetOffenseKeys()
    {
        return o_Names;
    }

    /// <summary>
    /// Throws KeyNotFoundException for an unknown key instead of returning null.
    /// </summary>
    public Formation_Data GetFormation(string key)
    {
        return _Database[key];
    }
}
