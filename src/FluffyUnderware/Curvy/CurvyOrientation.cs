namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// An orientation mode indicates how a TSpline defines the orientation of its tangent normals (actual rotation and direction of arrows in editor)
    /// </summary>
    public enum CurvyOrientation
    {
        /// <summary>
        /// Normal will be calculated on the fly. Depending on the interpolation, mesh outputs (i.e. Extruder) might look weird.
        /// </summary>
        None = 0,
        /// <summary>
        /// <para>NormalDirection will be calculated based on the position of the control points, so mesh outputs (i.e. Extruder) should look more natural than with 'None'.</para><para>This can be used to edit TSplines in different output perspectives, but visually it's easier to work with a static normal.</para>
        /// </summary>
        Dynamic = 1,
        /// <summary>
        /// Values are set explicitly, so stored settings keep their meaning even if members are
        /// reordered.
        /// </summary>
        Static = 2 //!< Normals will be defined explicitly by the user
    }
}
