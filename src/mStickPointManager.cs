/*
 * Holds eight Transform fields, assignable in the Inspector, naming stick poses such as idle,
 * sides and shooting.
 */
using UnityEngine;

public class mStickPointManager : MonoBehaviour
{
    public Transform Idle;
    public Transform Left;
    public Transform Left_Forward;
    public Transform Right;
    public Transform Right_Forward;
    public Transform Back;
    public Transform Shooting_1;
    public Transform Defense_Idle;
}
