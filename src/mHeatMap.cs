/*
 * Keeps an 86 by 48 grid of integer heat values centered on the ball's position on the field.
 * UpdateHeatMap stamps a square pyramid of heat around the ball, GetHeatAt reads one cell by world
 * coordinates, and ClearHeatMap zeroes the whole grid. A stamp never erases old values, so cells
 * outside the newest square keep their earlier heat until the grid is cleared.
 */
using System.Collections.Generic;
using UnityEngine;

public class mHeatMap {
    #region Fields
    static int _Length = 86;
    static int _Width = 48;

    int _Half_Length;
    int _Half_Width;
    
    int _Radius;
    Vector2 _Epicenter;
    Vector2 _World_Epicenter;

    /// <summary>
    /// Indexed [x, z] after shifting world coordinates by half the grid size, so x indices 0..85
    /// cover world x -43..42 and z indices 0..47 cover world z -24..23.
    /// </summary>
    int[,] _Heat_Map = new int[_Length, _Width];

    List<mHeatObject> _Agents = new List<mHeatObject>();

    #endregion
    #region Constructor
    public mHeatMap () {
        _Half_Length = _Length / 2;
        _Half_Width = _Width / 2;
    }

    #endregion
    #region GetterFuncs
    public Vector2 GetWorldEpicenter () {
        return _World_Epicenter;
    }
    public int GetLastRadius () {
        return _Radius;
    }

    #endregion
    #region Functions
    public void AddAgent (mPlayer _Player) {
        _Agents.Add(new mHeatObject(_Player));
    }

    public void ClearHeatMap () {
        for (int y_Heat = 0; y_Heat < _Width; y_Heat++) {
            for (int x_Heat = 0; x_Heat < _Length; x_Heat++) {
                _Heat_Map[x_Heat, y_Heat] = 0;
            }
        }
    }

    public void UpdateHeatMap (Vector2 n_Epicenter, int n_Radius) {
        _World_Epicenter = n_Epicenter;
        _Radius = n_Radius;

        // The grid center comes from the ball's position, not from n_Epicenter, which is only
        // stored for GetWorldEpicenter. The int cast truncates toward zero, so x = -0.7 becomes 0
        // + 43 = 43.
        int _CenterX = (int) mBall.instance.transform.position.x + _Half_Length;
        int _CenterY = (int) mBall.instance.transform.position.z + _Half_Width;
        _Epicenter = new Vector2(_CenterX, _CenterY);
        
        for (int y = _CenterY - _Radius; y <= _CenterY + _Radius; y++) {
            for (int x = _CenterX - _Radius; x <= _CenterX + _Radius; x++) {

                if (y < _Width && y >= 0 && x < _Length && x >= 0) {
                    // Heat is the smaller of the two distances to the square's edge, so the center
                    // cell gets the radius and the border gets 0. For example, radius 3, center
                    // (43,24) and cell (45,23) give min(1, 2) = 1.
                    int heatX = _Radius - Mathf.Abs(_CenterX - x);      // DIFFERENCE IN X
                    int heatY = _Radius - Mathf.Abs(_CenterY - y);      // DIFFERENCE IN Y
                    
                    if (heatX < heatY) {
                        _Heat_Map[x, y] = heatX;
                    }
                    else {
                        _Heat_Map[x, y] = heatY;
                    }
                }
            }
        }
    }

    public int GetHeatAt (int x, int z) {
        int _X = x + _Half_Length;
        int _Y = z + _Half_Width;
        
        // Coordinates outside the grid clamp to the nearest edge cell; for example, x = 50 maps to
        // 93 and reads column 85.
        if (_X >= _Length) { _X = _Length - 1; }
        if (_X < 0) { _X = 0; }
        if (_Y >= _Width) { _Y = _Width - 1; }
        if (_Y < 0) { _Y = 0; }

        return _Heat_Map[_X, _Y];
    }
    #endregion
}
