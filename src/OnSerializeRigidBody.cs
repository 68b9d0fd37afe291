/// <summary>
/// Used to configure what PhotonView.OnSerialize() will sync for PhotonRigidbodyView.
/// </summary>
public enum OnSerializeRigidBody
{
    /// <summary>
    /// Synchronizes rigidbody.velocity.
    /// </summary>
    OnlyVelocity,

    /// <summary>
    /// Synchronizes rigidbody2D.angularVelocity.
    /// </summary>
    OnlyAngularVelocity,

    /// <summary>
    /// Synchronizes rigidbody.velocity and rigidbody2D.angularVelocity.
    /// </summary>
    All
}
