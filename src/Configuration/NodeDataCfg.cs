using System;

using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Configuration
{
    /// <summary>
    /// Configuration for <see cref="Mesh.RomObjects.NodeData"/>.
    /// </summary>
    public sealed class NodeDataCfg : Common.RomObject
    {
        #region Constructor

        /// <summary>
        /// This class derives from RomObject rather than Configuration, so node data configuration
        /// has no Check method. Instances are reached through MeshDataCfg.NodeDataCfg.
        /// </summary>
        private NodeDataCfg(IntPtr ptr) : base(ptr) { }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets how many nodes there are.
        /// </summary>
        public uint Count
        {
            get { return DoCallRet(Wrapper.RomNodeDataCfgGetCount); }
            set { DoCall(Wrapper.RomNodeDataCfgSetCount, value); }
        }

        /// <summary>
        /// Gets or sets node dimension.
        /// </summary>
        public int Dimension
        {
            get { return DoCallRet(Wrapper.RomNodeDataCfgGetDimension); }
            set { DoCall(Wrapper.RomNodeDataCfgSetDimension, value); }
        }
        
        /// <summary>
        /// Gets the coordinate table size.
        /// </summary>
        public uint CoordinateTableSize
        {
            // This property is read-only here, because no setter is exposed.
            get { return DoCallRet(Wrapper.RomNodeDataCfgGetCoordinateTableSize); }
        }

        #endregion
    }
}
