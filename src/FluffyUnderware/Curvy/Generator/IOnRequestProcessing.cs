using UnityEngine;
using FluffyUnderware.DevTools;

namespace FluffyUnderware.Curvy.Generator
{
    /// <summary>
    /// Interface to be used on all IO routines that support RequestProcessing from their targets
    /// </summary>
    /// <remarks>
    /// <para>Idea behind this:</para>
    /// <para>A module's output can be used in many places without the necessity of copying the data (Mesh, NavMesh, Curves). 
    /// Another even more powerful concept is RequestProcessing, which allows to pass all parameters for deformations as a request, 
    /// saving even more memory.</para>
    /// <para>Modules' parameter intercept (i.e. Input Processing Extension IPE) can use RequestProcessing for additional effect without adding unnecessary memory overhead.</para>
    /// <para>The intercepting components can also pass on the request, creating a chain of modifications.</para>
    /// <para>In the field, this currently is used with Deformer on Intercepts, Limiters and Output</para>
    /// </remarks>
    public interface IOnRequestProcessing
    {
        /// <summary>
        /// <para>Called on request of a slot's data.</para>
        /// </summary>
        /// <param name="requestedBy">Slot the data will be used for</param>
        /// <param name="requestedSlot">Slot the request was made from</param>
        /// <param name="requests">Additional requests</param>
        /// <returns></returns>
        CGData[] OnSlotDataRequest(CGModuleInputSlot requestedBy, CGModuleOutputSlot requestedSlot, params CGDataRequestParameter[] requests);
    }
}
