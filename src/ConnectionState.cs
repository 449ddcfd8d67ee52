/// <summary>
/// The State a PeerBase can be in.
/// </summary>
public enum ConnectionState
{
    /// <summary>The peer is not connected.</summary>
    Disconnected = 0,

    /// <summary>The client is currently connecting to the remote endpoint.</summary>
    Connecting = 1,

    /// <summary>The client is connected to the remote endpoint.</summary>
    Connected = 2,

    /// <summary>The client is currently disconnecting from the remote endpoint.</summary>
    Disconnecting = 3,

    /// <summary>The client is initializing the application.</summary>
    InitializingApplication = 4,
}
