namespace Melmedex.Rom.Interop.Configuration
{
    using Melmedex.Rom.Interop.Common;
    using System;
    using System.Linq;
    using M = Melmedex.Rom.Interop.Internal.Wrapper;

    /// <summary>
    /// Describes and sets a complete polyhedron data configuration.
    /// </summary>
    public sealed class PolyhedronDataCfg : Configuration
    {
        /// <summary>
        /// Constructor from an existing polyhedron data configuration.
        /// This should not be called directly.
        /// </summary>
        /// <param name="ptr">pointer to the polyhedron data configuration</param>
        private PolyhedronDataCfg(IntPtr ptr) : base(ptr)
        {
        }

        /// <summary>
        /// Gets or sets the polyhedron element count.
        /// </summary>
        public uint Count
        {
            get
            {
                // The count is read back from the native configuration each time; this class keeps
                // no cached copy.
                return DoCallRet<uint>(M.RomPolyhedronDataCfgGetCount);
            }
            set
            {
                // Setting the count does not touch ConnectivityTableSize here, so the caller sets
                // both.
                DoCall<uint>(M.RomPolyhedronDataCfgSetCount, value);
            }
        }

        /// <summary>
        /// Gets or sets the polyhedron element connectivity table size.
        /// </summary>
        public uint ConnectivityTableSize
        {
            get
            {
                // The type argument must stay uint to match the property, since it fixes how the
                // native result is returned.
                return DoCallRet<uint>(M.RomPolyhedronDataCfgGetConnectivityTableSize);
            }
            set
            {
                DoCall<uint>(M.RomPolyhedronDataCfgSetConnectivityTableSize, value);
            }
        }
    }
}
