namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// Defines how to calculate the normal orientations of a spline.
    /// </summary>
    public enum CurvyOrientationSwirl
    {
        /// <summary>
        /// Normals will be calculated automatically
        /// </summary>
        None = 0,
        /// <summary>
        /// Once
        /// </summary>
        /// <remarks>
        /// Normals will be calculated automatically, connections will be ignored
        /// </remarks>
        Segment = 1,
        /// <summary>
        /// Needs Connection Testing
        /// </summary>
        /// <remarks>
        /// <para>Rotate once per group</para>
        /// <para>Please note: This mode is slow and will need some more calculation time on long paths with many control points.</para>
        /// </remarks>
        AnchorGroup = 2,
        /// <summary>
        /// Needs Connection Testing
        /// </summary>
        /// <remarks>
        /// All connected splines will be treated equally
        /// </remarks>
        AnchorGroupAbs = 3
    }
}
