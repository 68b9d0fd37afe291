using System.Collections.Generic;
using UnityEngine;

// This manages all utility math, defines constants and can translate between a global set of values and a local one
public class mMathConstants
{
    // Return the perpendicular left vector from a given vector v1 
    public static Vector3 GetPerpendicularDirectionLeft(Vector3 _V)
    {
        // The y component is dropped, so the result is a planar vector rotated 90 degrees from _V.
        // A _V with no x or z gives a zero vector.
        return new Vector3(-_V.z, 0, _V.x).normalized;
    }

    // Return the perderpendicular right vector from a given vector v1
    public static Vector3 GetPerpendicularDirectionRight(Vector3 _V)
    {
        return new Vector3(_V.z, 0, -_V.x).normalized;
    }

    // Quick method to get the angle between two transform positions 
    public static float GetAngleBetweenTwoTransforms(Transform A, Transform B)
    {
        // Measures the unsigned angle, 0..180 degrees on the x-z plane, between B's facing and the
        // direction from B to A.
        Vector2 _V2 = (new Vector2(A.position.x, A.position.z) - new Vector2(B.position.x, B.position.z)).normalized;

        // Angle between B and V2 normlaized
        float _Angle = Vector2.Angle(_V2, new Vector2(B.forward.x, B.forward.z));

        return _Angle;
    }

    // Quick method to calulcate angle between (excluding Y dim - planar calc);
    public static float GetAngleBetweenTwoVectors(Vector3 A, Vector3 B)
    {
        Vector2 _V2 = new Vector2(A.x, A.z).normalized;

        // Angle between B and V2 normlaized
        float _Angle = Vector2.Angle(_V2, new Vector2(B.x, B.z));

        return _Angle;
    }

    // Get a signed angle between point p1 and p2 (x,z)
    public static float GetSignedAngle(Vector3 p1, Vector3 p2)
    {
        // Gives degrees in -180..180, measured from +x toward +z. For example, (0,0,0) to (0,0,1)
        // gives 90.
        float angle = Mathf.Atan2(p2.z - p1.z, p2.x - p1.x) * 180 / Mathf.PI;

        return angle;
    }

    // Find the closest player to the ball in global context
    public static mPlayer FindClosestPlayerToBall(List<mPlayer> _Players)
    {
        // Return value
        mPlayer _ret = null;

        // Minimum distance in a float space per player
        float _minimum = 999f;

        // Ball position in global space
        Vector3 _BP = mBall.instance.transform.position;

        // Zero out Y axis
        _BP = new Vector3(_BP.x, 0, _BP.z);

        // Only players nearer than 999 units can be chosen. An empty list, or one where every
        // player is farther, returns null. On an exact tie, the first player in the list is kept.
        for (int _x = 0; _x < _Players.Count; _x++)
        {
            // Fetch player's world transform
            Vector3 _PP = _Players[_x].GetObject().transform.position;

            // Zero out the Y axis
            _PP = new Vector3(_PP.x, 0, _PP.z);

            float _dist = Vector3.Distance(_PP, _BP);

            if (_dist < _minimum)
            {
                _minimum = _dist;

                _ret = _Players[_x];
            }
        }

        return _ret;
    }

    // Implementation of ease shot (removing use of Vector3.Lerp to drive easying
    public static Vector3 ShotLerp(Vector3 Start, Vector3 End, Vector3 Start_Velocity, float _Time)
    {
        // Result of output global space
        Vector3 _result = Vector3.zero;

        // Position derived from start-t-velocity-parameterized
        float _px = Start_Velocity.x * _Time;
        // Horizontal motion is linear in time. Only the vertical axis gets the quadratic term.
        float _pz = Start_Velocity.z * _Time;

        // Position derived from y-t-velocity parameterized
        float _py = Start_Velocity.y * _Time;

        // Grav velocity at time t
        float _grav = (0.5f * STAT_SCALER_CONSTS._SHOT_GRAVITY * Mathf.Pow(_Time, 2));

        // Y-Offset
        float _yoff = _py + _grav;

        // Ajust posirintion in global space
        _result = new Vector3(Start.x + _px, Start.y + _yoff, Start.z + _pz);

        return _result;

   }   
}
