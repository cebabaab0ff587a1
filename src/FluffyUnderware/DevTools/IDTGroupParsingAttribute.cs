namespace FluffyUnderware.DevTools
{
    /// <summary>
    /// Derive from this attribute to set a specific path for your property to be parsed by DTAttributeParser
    /// </summary>
    public interface IDTGroupParsingAttribute
    {
        /// <summary>
        /// The path has only a getter, so the implementing attribute fixes it.
        /// </summary>
        string Path { get; }
    }
}
