// Stand-in for Curvy: its interpolation enum, the type of CurvySpline.Interpolation.
namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// The interpolation method used when appoximating the spline
    /// </summary>
    public enum CurvyInterpolation
    {
        /// <summary>
        /// Line only. A little faster and more accurate, but will look rather angular.
        /// </summary>
        Linear = 0,
        /// <summary>
        /// Default interpolation. Will give you a smooth curve that runs through all points, but the direction will be guessed at turning points.
        /// </summary>
        CatmullRom = 1,
        /// <summary>
        /// Will provide curves that are just as smooth as with the CatmullRom interpolation, which you can tweak in several ways.
        /// </summary>
        TCB = 2,
        /// <summary>
        /// Bezier interpolation
        /// </summary>
        Bezier = 3
    }
}
