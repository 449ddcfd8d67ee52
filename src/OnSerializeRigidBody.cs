/// <summary>
/// Specifies what rigidbody values a PhotonView should synchronize.
/// </summary>
public enum OnSerializeRigidBody
{
    /// <summary>
    /// Only velocity is synchronized.
    /// </summary>
    OnlyVelocity,

    /// <summary>
    /// Only angular velocity is synchronized.
    /// </summary>
    OnlyAngularVelocity,

    /// <summary>
    /// Both velocity and angular velocity are synchronized.
    /// </summary>
    All,
}
