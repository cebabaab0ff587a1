namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// Position modes for controlling a CurvySpline
    /// </summary>
    public enum CurvyPositionMode
    {
        /// <summary>
        /// Relative mode: 0 is the beginning of the spline, 1 the end
        /// </summary>
        Relative = 0,
        /// <summary>
        /// World Unit mode: 0 is the beginning of the spline, Spline.Length the end
        /// </summary>
        WorldUnits = 1
    }
}
