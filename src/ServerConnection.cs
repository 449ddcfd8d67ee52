/// <summary>
/// Defines which server to connect to or use.
/// </summary>
public enum ServerConnection
{
    /// <summary>This Player should connect only to the Master Server.</summary>
    MasterServer,
    
    /// <summary>This Player should connect only to the Game Server.</summary>
    GameServer,
    
    /// <summary>This Player should connect to the Name Server.</summary>
    NameServer,
}
