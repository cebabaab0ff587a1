using System;
using UnityEngine;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;
using FluffyUnderware.DevTools;

namespace FluffyUnderware.Curvy.Generator
{
    /// <summary>
    /// Defines how a reference should be choosen
    /// </summary>
    public enum CGReferenceMode
    {
        /// <summary>
        /// Referenced through a source slot
        /// </summary>
        Source = 0,
        /// <summary>
        /// Use the reference of this module
        /// </summary>
        Self = 1
    }

    public enum CGColliderEnum
    {
        None = 0,
        Mesh = 1,
        Box = 2,
        Sphere = 3
	}

    public enum CGUVEnum
    {
        U = 0,
        V = 1
    }

    /// <summary>
    /// Yes is 0, so an uninitialized field of this type reads as Yes, not Auto.
    /// </summary>
    public enum CGYesNoAuto
    {
        Yes = 0,
        No = 1,
        Auto = 2
    }

    /// <summary>
    /// Off is 0, the value an unset field holds.
    /// </summary>
    public enum CGKeepAspectMode
    {
        Off = 0,
        /// <summary>
        /// Repeat along the u axis (x)
        /// </summary>
        ScaleU = 1,
        /// <summary>
        /// Repeat along the v axis (y)
        /// </summary>
        ScaleV = 2
    }

    /// <summary>
    /// Create and Destroy both take the module and a context string, so one loader can serve
    /// several modules.
    /// </summary>
    public interface ICGResourceLoader
    {
        /// <summary>
        /// Create an item
        /// </summary>
        Component Create(CGModule module, string context);
        void Destroy(CGModule module, Component obj, string context, bool kill);
    }

    public interface ICGResourceCollection
    {
        /// <summary>
        /// Number of items
        /// </summary>
        int Count { get; }
        /// <summary>
        /// Array of items
        /// </summary>
        Component[] ItemsArray { get; }
    }

    public interface IExternalInput
    {
        /// <summary>
        /// Type supports IPE injection
        /// </summary>
        bool SupportsIPE { get; }
    }
}
