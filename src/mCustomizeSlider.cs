/*
 * Wraps a UI Slider so that a registered callback receives the slider's value as an int when
 * UpdateSlider runs; SetSlider positions the slider and label, and each enable resets both to
 * index 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class mCustomizeSlider : MonoBehaviour
{
    public delegate void SliderUpdateFunction(int val);

    public Text _Selected_Text;

    public Image _Sprite_Slider;
    public Image _Background_Slider;

    public Button _Left_Control;
    public Button _Right_Control;

    public Slider _Slider;

    private SliderUpdateFunction _SliderFunction;

    public void OnEnable()
    {
        this.SetSlider(0, 1, "NOT UPDATED");
    }

    public void SetFunction(SliderUpdateFunction _Func)
    {
        this._SliderFunction = _Func;
    }

    public void SetSlider(int _Index, int _Count, string _Name)
    {        
        this._Slider.value = _Index;
        this._Selected_Text.text = _Name;    
    }

    public void UpdateSlider()
    {
        if (this._SliderFunction != null)
        {
            // The cast truncates the float value toward zero.
            this._SliderFunction((int)this._Slider.value);
        }
    }
}
