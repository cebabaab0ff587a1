namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// Repeating order for cloning items on spline segments
    /// </summary>
    public enum CurvyRepeatingOrderEnum
    {
        /// <summary>
        /// Every segment will repeat the sequence
        /// </summary>
        Row = 1,
        /// <summary>
        /// Every segment gets one random repetition
        /// </summary>
        Random = 0
    }
}
