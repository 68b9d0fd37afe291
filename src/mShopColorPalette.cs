/*
 * Displays one color set in the shop: its name, its cost, up to ten color swatches and a lock
 * icon. The icon's visibility follows mDataManager's availability flag for the set's UNIQUE_ID.
 * OnClickColor sets that flag when it is not yet set and shows the icon.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class mShopColorPalette : MonoBehaviour {

    public Text _Display_Name;
    public Text _Cost_Field;

    public int BTN_ID;

    public mColorSet _Data;

    public List<Image> _Colors = new List<Image>();

    public Image _Lock_Icon;

    public void SetData()
    {
        
    }

    public void SetData(mColorSet _Color_Data)
    {
        _Data = _Color_Data;
        _Display_Name.text = _Data._Name;
        _Cost_Field.text = _Data._Cost.ToString();

        // Turns all ten swatches back on first, so a palette reused for a set with more colors
        // shows them again. This needs _Colors to hold at least ten images.
        for (int i = 0; i < 10; i++)
        {
            _Colors[i].gameObject.SetActive(true);
        }

        for (int i = 0; i < _Data._Colors.Count; i++)
        {
            // If the set has more colors than there are swatch images, the extra colors are not
            // shown.
            if(i >= _Colors.Count)
            {
                break;

            }
            _Colors[i].color = _Data._Colors[i];
        }

        // Hides the swatches past the set's color count. For example, a 6-color set leaves
        // swatches 6 to 9 hidden.
        if(_Data._Colors.Count < 10)
        {
            for (int i = _Data._Colors.Count; i < 10; i++)
            {
                _Colors[i].gameObject.SetActive(false);

            }
        }

        if (mDataManager.instance.isColorIDAvailable(_Data.UNIQUE_ID))
        {
            _Lock_Icon.gameObject.SetActive(true);
        }
        else
        {
            _Lock_Icon.gameObject.SetActive(false);
        }
    }

    public void OnClickColor()
    {
        if(mDataManager.instance.isColorIDAvailable(_Data.UNIQUE_ID))
        {
            
        }
        else
        {
            // Sets the flag before showing the icon, so a later SetData for this set also shows
            // it.
            mDataManager.instance.SetColorIDAvailable(_Data.UNIQUE_ID, true);
            _Lock_Icon.gameObject.SetActive(true);
        }
    }
}
