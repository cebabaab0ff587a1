/*
 * Typed variant returning U when interpolating toward other metadata by f.
 */
namespace FluffyUnderware.Curvy
{
    public interface ICurvyInterpolatableMetadata<U> : ICurvyMetadata, ICurvyInterpolatableMetadata
    {
        U Interpolate(ICurvyMetadata b, float f);
    }
}
