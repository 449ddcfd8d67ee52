/// <summary>
/// Log Levels describe the importance of log messages. Useful to debug as well as to inform about errors.
/// </summary>
public enum PhotonLogLevel
{
    /// <summary>Error. Something went wrong (that should not happen in most cases).</summary>
    ErrorsOnly,

    /// <summary>Info. Use this during development of your app but skip when releasing.</summary>
    Informational,

    /// <summary>Debug. Only use this for special cases.</summary>
    Full,
}
