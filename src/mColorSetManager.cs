/*
 * Holds the jersey color sets, single colors and default color indices; GetUnlockedColors returns
 * the whole _Colors list without checking unlock state.
 */
using System.Collections.Generic;
using UnityEngine;

public class mColorSetManager : MonoBehaviour {

    public int _Default_Primary;
    public int _Default_Secondary;
    public int _Default_Base;
    public List<mColorSet> _Color_Sets = new List<mColorSet>();
    public List<mColorData> _Colors = new List<mColorData>();
    public List<mColorData> GetUnlockedColors() {
        return _Colors;
    }
}
