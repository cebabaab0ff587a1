namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// Available methods called on Unity's Update cycle
    /// </summary>
    public enum CurvyUpdateMethod
    {
        /// <summary>
        /// Update
        /// </summary>
        Update = 0,
        /// <summary>
        /// LateUpdate
        /// </summary>
        LateUpdate = 1,
        /// <summary>
        /// FixedUpdate
        /// </summary>
        FixedUpdate = 2
    }
}
