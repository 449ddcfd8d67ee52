/// <summary>
/// Internal kinds of room request, from creating a room to joining or creating one on demand.
/// </summary>
internal enum JoinType
{
    CreateGame = 0,
    JoinGame = 1,
    JoinRandomGame = 2,
    JoinOrCreateOnDemand = 3,
}
