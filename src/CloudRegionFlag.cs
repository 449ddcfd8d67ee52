/// <summary>Flags for selecting a cloud region to connect to.</summary>
[System.FlagsAttribute]
public enum CloudRegionFlag
{
    /// <summary>European region.</summary>
    eu = 1 << 0,

    /// <summary>US region.</summary>
    us = 1 << 1,

    /// <summary>Asian region.</summary>
    asia = 1 << 2,

    /// <summary>Japanese region.</summary>
    jp = 1 << 3,

    /// <summary>Australian region.</summary>
    au = 1 << 4,
}
