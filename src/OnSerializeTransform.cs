/// <summary>
/// Specifies what transform values a PhotonView should synchronize.
/// </summary>
public enum OnSerializeTransform
{
    /// <summary>
    /// Only position is synchronized.
    /// </summary>
    OnlyPosition,

    /// <summary>
    /// Only rotation is synchronized.
    /// </summary>
    OnlyRotation,

    /// <summary>
    /// Only scale is synchronized.
    /// </summary>
    OnlyScale,

    /// <summary>
    /// Position and rotation are synchronized.
    /// </summary>
    PositionAndRotation,

    /// <summary>
    /// Position, rotation and scale are synchronized.
    /// </summary>
    All,
}
