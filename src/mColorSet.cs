using System.Collections.Generic;
using UnityEngine;

public class mColorSet : MonoBehaviour {

    //This represents a collection of color data
    public List<Color> _Colors = new List<Color>();
    public bool isDefault;
    public string UNIQUE_ID = string.Empty;
    public string _Name = string.Empty;
    public int _Cost;
}
