namespace FluffyUnderware.DevTools
{
    /// <summary>
    /// The DTSingleton interface defines requirements for DevTool Singletons
    /// </summary>
    public interface IDTSingleton
    {
        /// <summary>
        /// The newer instance arrives typed as IDTSingleton, so implementers must cast it to their
        /// own type.
        /// </summary>
        void MergeDoubleLoaded(IDTSingleton newInstance);
    }
}
