/*
 * Picks random portrait parts and resolves stored part indices back to sprites and colours.
 * BuildRandomHead writes one random index per table into a player's data, and the Get methods turn
 * those indices back into assets from the same inspector-filled lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class mHeadshotManager : MonoBehaviour
{
    public static mHeadshotManager instance;

    public Sprite _Bronze;
    public Sprite _Silver;
    public Sprite _Gold;
    public Sprite _Platinum;
    public Sprite _Diamond;

    public Sprite half_Bronze;
    public Sprite half_Silver;
    public Sprite half_Gold;
    public Sprite half_Platinum;
    public Sprite half_Diamond;

    public List<Sprite> _Head_Table_ = new List<Sprite>();
    public List<Sprite> _Hair_Table = new List<Sprite>();
    public List<Sprite> _Beard_Table = new List<Sprite>();
    public List<Color> _Color_Table = new List<Color>();
    //------------------------------------------------------------
    void Awake()
    {
        // Callers reach these tables through this static, so no call may come before Awake.
        instance = this;
    }

    //------------------------------------------------------------
    public void BuildRandomHead(mPlayerData _Player)
    {
        // Each index is drawn from its own table's count, so an index stays valid only while that
        // table's order and length are unchanged.
        _Player._Headshot_ID = GetRandomHead();
        _Player._Hair_ID = GetRandomHair();
        _Player._Beard_ID = GetRandomBeard();
        _Player._Hair_Color_ID = GetRandomColor();
    }

    public int GetRandomHead()
    {
        // The integer Random.Range excludes its upper bound, so the result runs from 0 to Count -
        // 1. An empty table returns 0, which GetHead would then reject as out of range.
        int _index = UnityEngine.Random.Range(0, _Head_Table_.Count);
        return _index;
    }

    public Sprite GetHead(int id)
    {
        return _Head_Table_[id];
    }

    public int GetRandomBeard()
    {
        int _index = UnityEngine.Random.Range(0, _Beard_Table.Count);
        return _index;
    }

    public Sprite GetBeard(int id)
    {
        return _Beard_Table[id];
    }

    public int GetRandomHair()
    {
        int _index = UnityEngine.Random.Range(0, _Hair_Table.Count);
        return _index;
    }

    public Sprite GetHair(int id)
    {
        return _Hair_Table[id];
    }

    public int GetRandomColor()
    {
        int _index = UnityEngine.Random.Range(0, _Color_Table.Count);
        return _index;
    }
    public Color GetHairColor(int id)
    {
        return _Color_Table[id];
    }
}
