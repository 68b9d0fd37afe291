/*
 * Holds the state of one pass: the players involved, the target point, the accuracy rating and its
 * timing values. Clone makes a copy that can be changed without touching the original's value
 * fields.
 */
using UnityEngine;

public class mPassingData
{
    public enum PASS_ACCURACY_COLOR
    {
        Green,
        Yellow,
        Red
    }
    public PASS_ACCURACY_COLOR _Pass_Color;
    public float _Pass_Distance;
    public float _Pass_Accuracy;
    public bool hasBeenInterrupted;
    /// <summary>
    /// Object references, so a clone points at the same player controls as the original.
    /// </summary>
    public mPlayerControl _Poker;
    public mPlayerControl _Origin;
    public mPlayerControl _Target;
    public Vector3 _Pass_Target;
    public Vector3 _Origin_Vector;
    public float _Duration;
    public float _Network_Lag;
    public float _Time_Stamp;
    public float _Arch_Height;
    public float _Completion_Time;
    //----------------Methods---------------------------------
    public mPassingData() { }

    public mPassingData Clone()
    {
        // The copy is shallow. hasBeenInterrupted is not listed here, so a clone always starts
        // with it false.
        return new mPassingData
        {
            _Pass_Color = this._Pass_Color,
            _Pass_Distance = this._Pass_Distance,
            _Pass_Accuracy = this._Pass_Accuracy,
            _Origin = this._Origin,
            _Target = this._Target,
            _Poker = this._Poker,
            _Pass_Target = this._Pass_Target,
            _Duration = this._Duration,
            _Network_Lag = this._Network_Lag,
            _Time_Stamp = this._Time_Stamp,
            _Origin_Vector = this._Origin_Vector,
            _Arch_Height = this._Arch_Height,
            _Completion_Time = this._Completion_Time
        };
    }
}
