namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// Modes for setting the bezier direction mode for connections
    /// </summary>
    public enum ConnectionHeadingEnum
    {
        /// <summary>
        /// Minus Direction
        /// </summary>
        Minus = -1,
        /// <summary>
        /// Sharp Point
        /// </summary>
        Sharp = 0,
        /// <summary>
        /// Plus Direction
        /// </summary>
        Plus = 1,
        /// <summary>
        /// Automatic Direction
        /// </summary>
        Auto = 2
    }

    /// <summary>
    /// Available bezier modes for connections
    /// </summary>
    public enum CurvyBezierModeEnum
    {
        /// <summary>
        /// Free bezier mode
        /// </summary>
        None = 0,
        /// <summary>
        /// Same direction
        /// </summary>
        Direction = 1,
        /// <summary>
        /// Same direction and bezier length
        /// </summary>
        Length = 2,
        /// <summary>
        /// Bezier handles will adjust automatically when connections are changing
        /// </summary>
        Connections = 4
    }
}
