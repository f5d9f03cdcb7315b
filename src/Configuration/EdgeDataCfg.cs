using System;

using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Configuration
{
    /// <summary>
    /// Configuration used to create <see cref="Mesh.RomObjects.EdgeData"/> .
    /// </summary>
    public sealed class EdgeDataCfg : Configuration
    {
        #region Constructor

        /// <summary>
        /// Private, so a raw pointer cannot be wrapped from outside. Instances are reached through
        /// MeshDataCfg.EdgeDataCfg.
        /// </summary>
        private EdgeDataCfg(IntPtr ptr) : base(ptr) { }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the number of edges.
        /// </summary>
        public uint Count
        {
            // Count and ConnectivityTableSize are stored separately, and nothing here checks that
            // one is consistent with the other.
            get { return DoCallRet(Wrapper.RomEdgeDataCfgGetCount); }
            set { DoCall(Wrapper.RomEdgeDataCfgSetCount, value); }
        }

        /// <summary>
        /// Gets or sets edge connectivity table size.
        /// </summary>
        public uint ConnectivityTableSize
        {
            get { return DoCallRet(Wrapper.RomEdgeDataCfgGetConnectivityTableSize); }
            set { DoCall(Wrapper.RomEdgeDataCfgSetConnectivityTableSize, value); }
        }

        #endregion
    }
}
