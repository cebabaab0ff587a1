namespace FluffyUnderware.DevTools
{
    /// <summary>
    /// Message types
    /// </summary>
    public enum DTMessageType
    {
        /// <summary>
        /// None is the first member and has value zero, the default.
        /// </summary>
        None,
        Info,
        Warning,
        Error
    }
}
