/// <summary>
/// Used to configure what PhotonView.OnSerializeView() will sync inPhotonTransformView.
/// </summary>
public enum OnSerializeTransform
{
    /// <summary>
    /// Synchronizes only position; rotation and scale aren't synchronized.
    /// </summary>
    OnlyPosition,

    /// <summary>
    /// Synchronizes only rotation; position and scale aren't synchronized.
    /// </summary>
    OnlyRotation,

    /// <summary>
    /// Synchronizes only scale; rotation and scale aren't synchronized.
    /// </summary>
    OnlyScale,

    /// <summary>
    /// Synchronizes both position and rotation, but not scale.
    /// </summary>
    PositionAndRotation,

    /// <summary>
    /// Synchronizes all: position, rotation and scale.
    /// </summary>
    All
}
