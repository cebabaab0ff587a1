/*
 * Adds path length and closed-state queries to slot request processing.
 */
namespace FluffyUnderware.Curvy.Generator
{
    public interface IOnRequestPath : IOnRequestProcessing
    {
        float PathLength { get; }
        bool PathIsClosed { get; }
    }
}
