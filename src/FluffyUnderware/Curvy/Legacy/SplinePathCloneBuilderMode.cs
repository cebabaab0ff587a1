/*
 * Two clone modes with explicit values: individual is zero, group is one.
 */
namespace FluffyUnderware.Curvy.Legacy
{
    public enum SplinePathCloneBuilderMode
    {
        CloneIndividual=0,
        CloneGroup=1
    }
}
