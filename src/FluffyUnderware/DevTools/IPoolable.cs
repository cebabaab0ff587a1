namespace FluffyUnderware.DevTools
{
    /// <summary>
    /// Objects of type IPoolable can be pooled using the DTObjectPool
    /// </summary>
    public interface IPoolable
    {
        /// <summary>
        /// Implementers must supply both hooks, even if one stays empty.
        /// </summary>
        void OnBeforePush();
        void OnAfterPop();
    }
}
