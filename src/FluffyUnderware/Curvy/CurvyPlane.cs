namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// Plane a spline control point can move in when transformed
    /// </summary>
    public enum CurvyPlane
    {
        /// <summary>
        /// No explicit values are given, so XY is 0, XZ is 1 and YZ is 2. Order matters.
        /// </summary>
        XY,
        XZ,
        YZ
    }
}
