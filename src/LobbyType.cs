/// <summary>
/// Byte-backed lobby kinds; the numbering skips 1, giving the values 0, 2 and 3.
/// </summary>
public enum LobbyType : byte
{
    Default = 0, SqlLobby = 2, AsyncRandomLobby = 3,
}
