namespace FluffyUnderware.DevTools
{
    /// <summary>
    /// Available Methods for validating a value
    /// </summary>
    public enum DTValueClamping
    {
        /// <summary>
        /// None is zero, so an unset field of this type selects None.
        /// </summary>
        None,
        Min,
        Max,
        Range
    }
}
