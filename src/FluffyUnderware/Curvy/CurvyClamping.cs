namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// Modes that apply when a position is out of range (i.e.: less than 0 or greater than length)
    /// </summary>
    public enum CurvyClamping
    {
        /// <summary>
        /// Don't touch (FollowMode only), else clamp
        /// </summary>
        Clamp = 0,
        /// <summary>
        /// Loop
        /// </summary>
        Loop = 1,
        /// <summary>
        /// Ping-Pong
        /// </summary>
        PingPong = 2
    }
}
