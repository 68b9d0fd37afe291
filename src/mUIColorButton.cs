/*
 * One color swatch button. SetData stores the color data and its index and paints the background.
 * A click goes to FreshLaunchController while its fresh launch screen is open, and to
 * mUIUniformManager otherwise.
 */
using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// Description: Used to compose one of the many color options
/// </summary>
public class mUIColorButton : MonoBehaviour {

    public mColorData _Color;
    public Image _Background;

    public int _Index_ID;

    public void SetData(mColorData n_Color, int index)
    {
        _Color = n_Color;
        _Background.color = _Color._Color;
        _Index_ID = index;
    }

    public void OnClickColor()
    {
        if(FreshLaunchController.instance.isFreshLaunchOpen)
        {
            FreshLaunchController.instance.ClickColor(this);
            // Returning here stops the uniform manager from also handling the click.
            return;
        }

        mUIUniformManager.instance.ClickColor(this);
    }
}
