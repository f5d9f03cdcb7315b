using System;

namespace Melmedex.Rom.Interop.Configuration
{
    /// <summary>
    /// Configuration of the ROM builder.
    /// </summary>
    public sealed class RomBldCfg : Configuration
    {
        /// <summary>
        /// Private: only GetObjectWrapper builds it, by reflection, for pointers the library
        /// returns.
        /// </summary>
        private RomBldCfg(IntPtr ptr) : base(ptr) { }
    }
}
