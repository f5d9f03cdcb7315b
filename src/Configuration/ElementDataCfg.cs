using System;

using Melmedex.Rom.Interop.Mesh.RomObjects;
using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Configuration
{
    /// <summary>
    /// Configuration used to create <see cref="ElementData"/> .
    /// </summary>
    public sealed class ElementDataCfg : Configuration
    {
        /// <summary>
        /// Default Constructor.
        /// </summary>
        /// <param name="ptr">Pointer to unmanaged object.</param>
        public ElementDataCfg(IntPtr ptr) : base(ptr) { }
        
        /// <summary>
        /// Configures the kind of element data that is supported.
        /// </summary>
        public StdElementDataCfg ConfigureStdElementData()
        {
            return BuildAsMember<StdElementDataCfg>(Wrapper.RomElementDataCfgConfigureStdElementData);
        }

        /// <summary>
        /// Configures the kind of element data that is not supported internally.
        /// </summary>
        public UserElementDataCfg ConfigureUserElementData()
        {
            return BuildAsMember<UserElementDataCfg>(Wrapper.RomElementDataCfgConfigureUserElementData);
        }
        
        /// <summary>
        /// Gets the configuration for <see cref="StdElementData"/> object if exists.
        /// </summary>
        /// <param name="output">Output contiguration.</param>
        /// <returns>
        /// <c>true</c> if exists your configuration; <c>false</c> otherwise.
        /// </returns>
        public bool TryGetStdElementDataCfg(out StdElementDataCfg output)
        {
            IntPtr ptr;
            // The wrapper function is called directly with Ptr rather than through DoCall, and its
            // bool result is handed to the caller unchanged.
            bool ok = Wrapper.RomElementDataCfgTryGetStdElementDataCfg(Ptr, out ptr);
            // output is wrapped from whatever pointer came back, even when ok is false, so callers
            // must test the return value before using output.
            output = GetObjectWrapper<StdElementDataCfg>(ptr);
            return ok;
        }

        /// <summary>
        /// Gets the configuration for <see cref="UserElementData"/> object if exists.
        /// </summary>
        /// <param name="output">Output configuration.</param>
        /// <returns>
        /// <c>true</c> if exists your configuration; <c>false</c> otherwise.
        /// </returns>
        public bool TryGetUserElementDataCfg(out UserElementDataCfg output)
        {
            IntPtr ptr;
            // This follows the same pattern as TryGetStdElementDataCfg: check the returned bool
            // before touching output.
            bool ok = Wrapper.RomElementDataCfgTryGetUserElementDataCfg(Ptr, out ptr);
            output = GetObjectWrapper<UserElementDataCfg>(ptr);
            return ok;
        }
    }
}
