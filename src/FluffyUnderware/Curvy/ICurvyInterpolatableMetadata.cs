/*
 * Metadata exposing a boxed value and object-typed interpolation toward other metadata.
 */
namespace FluffyUnderware.Curvy
{
    public interface ICurvyInterpolatableMetadata : ICurvyMetadata
    {
        object Value { get; }
        object InterpolateObject(ICurvyMetadata b, float f);
    }
}
