using System;

namespace Melmedex.Rom.Interop.Configuration
{
    /// <summary>
    /// Configuration of a snapshot: its supports and components.
    /// </summary>
    public sealed class SnapshotCfg : Configuration
    {
        /// <summary>
        /// Private: only GetObjectWrapper builds it, by reflection, for pointers the library
        /// returns.
        /// </summary>
        private SnapshotCfg(IntPtr ptr) : base(ptr) { }
    }
}
