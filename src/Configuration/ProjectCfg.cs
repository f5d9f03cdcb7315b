using System;

namespace Melmedex.Rom.Interop.Configuration
{
    /// <summary>
    /// Configuration of a ROM project, read-only once the project is created.
    /// </summary>
    public sealed class ProjectCfg : Configuration
    {
        /// <summary>
        /// Private: only GetObjectWrapper builds it, by reflection, for pointers the library
        /// returns.
        /// </summary>
        private ProjectCfg(IntPtr ptr) : base(ptr) { }
    }
}
