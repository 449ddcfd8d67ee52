/*
 * Holds a friend's name, online flag and room, with setters usable only inside the assembly. A
 * friend counts as in a room only when online with a non-empty room.
 */
using System;


public class FriendInfo
{
    public string Name { get; protected internal set; }

    public bool IsOnline { get; protected internal set; }

    public string Room { get; protected internal set; }

    public bool IsInRoom { get { return this.IsOnline && !String.IsNullOrEmpty(this.Room); } }

    public override string ToString()
    {
        return String.Format("{0}\t is: {1}", this.Name, (!this.IsOnline) ? "offline" : this.IsInRoom ? "playing" : "on master");
    }
}
