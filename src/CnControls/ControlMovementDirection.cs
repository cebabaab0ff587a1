using System;

namespace CnControls
{
    /// <summary>
    /// Defines options for controlling valid movement direction.
    /// </summary>
    [FlagsAttribute]
    public enum ControlMovementDirection
    {
        Horizontal = 1 << 0,
        Vertical = 1 << 1,
        /// <summary>
        /// Both sets both bits (value 3), so test single directions with a bitwise AND.
        /// </summary>
        Both = Horizontal | Vertical
    }
}
