using ExitGames.Client.GUI;

namespace ExitGames.Client.Photon
{
    /// <summary>Options to define how Matchmaking should most appropriately handle the room searching and joining process.</summary>
    public enum MatchmakingMode : byte
    {
        /// <summary>Fills up rooms (oldest first) to get players together as fast as possible. Default.</summary>
        /// <remarks>Makes most sense with MaxPlayers > 0 and games that can only start with more players.</remarks>
        FillRoom = 0,
        
        /// <summary>Distributes players across available rooms sequentially but takes filter into account. Without filter, rooms get players evenly distributed.</summary>
        SerialMatching = 1,
        
        /// <summary>Joins a (fully) random room. Expected MaxPlayers parameter of OpJoinRandom must be 0. Ignores filter.</summary>
        /// <remarks>Makes most sense for games that start with 2 people (2-player card games) or where players can join the ongoing game.</remarks>
        RandomMatching = 2
    }
}

namespace ExitGames.Client.Photon
{
    /// <summary>Options for join modes possible when using the Photon matchmaking system.</summary>
    public enum JoinMode : byte
    {
        /// <summary>Regular join of an existing room.</summary>
        Default = 0,
        /// <summary>Joins the room or creates it when a room of that name is not existing already.</summary>
        CreateIfNotExists = 1,
        /// <summary>Joins the room or rejoins it if the player was in it before.</summary>
        JoinOrRejoin = 2,
        /// <summary>Only rejoins a room the player was in before.</summary>
        RejoinOnly = 3
    }
}

namespace NativeDialogModes {

	/// <summary>Specifies options to handle the Facebook Native Dialog in Unity Plugin</summary>
	public enum eModes {
		/// <summary>WebView Dialog Mode</summary>
		WEBVIEW_DIALOG_MODE = 0,
		/// <summary>Fast app switching share Dialog Mode</summary>
		FAST_APP_SWITCH_SHARE_DIALOG = 1
	};

} // end of namespace NativeDialogModes

namespace ExitGames.Client.Photon
{
    /// <summary>Flags to select which kind of properties are affected.</summary>
    [System.Flags]
    public enum PropertyTypeFlag : byte
    {
        /// <summary>Defines that no properties are selected through this flag.</summary>
        None = 0x00,
        /// <summary>Defines that game properties shall be selected.</summary>
        Game = 0x01, // 0b_0000_0001
        /// <summary>Defines that actor properties shall be selected.</summary>
        Actor = 0x02, // 0b_0000_0010
        /// <summary>Defines that game and actor properties shall be selected.</summary>
        GameAndActor = Game | Actor
    }
}

namespace ExitGames.Client.Photon
{
    /// <summary>Used to define how Photon events should get raised to other players.</summary>
    public enum ReceiverGroup : byte
    {
        /// <summary>
        /// Default value: Will send event to everyone else (excluding the sender).
        /// </summary>
        Others = 0,
        
        /// <summary>
        /// Will send event to everyone in the same room, including the sender.
        /// </summary>
        All = 1,

        /// <summary>
        /// Will send event only to the Master Client.
        /// </summary>
        MasterClient = 2,
    }
}
