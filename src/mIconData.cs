#pragma warning disable 0414 

using UnityEngine;

/// <summary>
/// _ID is the dictionary key and the save token, so it has to be unique and must not contain '*'.
/// </summary>
public class mIconData : MonoBehaviour
{
    /*--------------------------------------------------------------------------
    Use this script as a way to store icon data
    ---------------------------------------------------------------------------*/
    //---------------serialized assignments------------
    public Sprite _Image;
    public string _ID;
    public string _DISPLAY_NAME;
    public int _Cost;
}
