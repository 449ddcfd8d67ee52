/// <summary>
/// This interface is used by PhotonView's OnSerializeView method. The code doesn't matter, as long as it can deal with a PhotonStream to write or
/// read data from (which is what gets synchronized for this PhotonView).
/// </summary>
public interface IPunObservable
{
    /// <summary>
    /// Implementations receive the stream to fill or read, plus a PhotonMessageInfo describing the
    /// message that carries it.
    /// </summary>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}
