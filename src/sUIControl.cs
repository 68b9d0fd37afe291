/*
 * Shows three test-bed numbers as labelled UI text, reached through a static instance that Awake
 * points at the latest copy; each setter overwrites one field's whole text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Test bed read-out: shows the values sPlayerControl hands it each frame.
/// </summary>
public class sUIControl : MonoBehaviour
{
    public static sUIControl instance;

    public Text _Direction_Text;
    public Text _Off_Velocity_Text;
    public Text _Ball_Direction_Text;

    void Awake()
    {
        instance = this;
    }

    public void SetDirection(float _Direction)
    {
        // F1 keeps one decimal, so 12.345 shows as "Direction: 12.3"; the velocity setter uses F2
        // for two.
        _Direction_Text.text = "Direction: " + _Direction.ToString("F1");
    }

    public void SetOffVelocity(float _Velocity)
    {
        _Off_Velocity_Text.text = "Velocity: " + _Velocity.ToString("F2");
    }

    public void SetBallDirection(float _Ball_Direction)
    {
        _Ball_Direction_Text.text = "Ball Direction: " + _Ball_Direction.ToString("F1");
    }
}
