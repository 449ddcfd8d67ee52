/// <summary>
/// Options to define how Ownership Transfer is handled per PhotonView.
/// </summary>
/// <remarks>
/// This setting affects how RequestOwnership and TransferOwnership work (as they are implemented locally).
/// Note that Ownership Transfer is an option that has be implemented on both sides:
/// All clients must be set to allow some PhotonView's ownership to be transfered and that makes them send
/// ownership requests to the current owner.
/// The current owner must set a PhotonView's ownershipTransfer value to be set away from Fixed. Changes are not
/// sent automatically via network.
/// 
/// Note that Ownership Transfer is not an security feature: Each client can claim ownership of any PhotonView.
/// </remarks>
public enum OwnershipOption
{
    /// <summary>
    /// Ownership can't be transfered (PhotonView.TransferOwnership() will fail). Ownership can still be requested by other peers.
    /// </summary>
    Fixed, //0b00

    /// <summary>
    /// Ownership possession will be transferred without the current owner's consent.
    /// </summary>
    Takeover, //0b01

    /// <summary>
    /// The current owner has to confirm ownership transfer (by calling PhotonView.TransferOwnership()).
    /// </summary>
    Request //0b10
}
