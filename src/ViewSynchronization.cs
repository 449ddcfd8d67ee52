/// <summary>
/// Defines how a PhotonView transforms incoming network updates.
/// </summary>
public enum ViewSynchronization
{
    /// <summary>Do not synchronize PhotonView position or rotation updates.</summary>
    Off,
    
    /// <summary>Reliable updates and delta encoding options to update PhotonView transforms.</summary>
    ReliableDeltaCompressed,
    
    /// <summary>Unreliable updates to update PhotonView transforms.</summary>
    Unreliable,
    
    /// <summary>Unreliable updates to update PhotonView transforms but only if the transform changes.</summary>
    UnreliableOnChange
}
