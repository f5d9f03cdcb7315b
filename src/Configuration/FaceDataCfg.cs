using System;

using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Configuration
{
    /// <summary>
    /// Configuration used to create <see cref="Mesh.RomObjects.FaceData"/> .
    /// </summary>
    public sealed class FaceDataCfg : Configuration
    {
        #region Constructor

        /// <summary>
        /// Private, so a raw pointer cannot be wrapped from outside. Instances are reached through
        /// MeshDataCfg.FaceDataCfg.
        /// </summary>
        private FaceDataCfg(IntPtr ptr) : base(ptr) { }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the number of faces.
        /// </summary>
        public uint Count
        {
            get { return DoCallRet(Wrapper.RomFaceDataCfgGetCount); }
            set { DoCall(Wrapper.RomFaceDataCfgSetCount, value); }
        }

        /// <summary>
        /// Gets or sets face connectivity table size.
        /// </summary>
        public uint ConnectivityTableSize
        {
            get { return DoCallRet(Wrapper.RomFaceDataCfgGetConnectivityTableSize); }
            set { DoCall(Wrapper.RomFaceDataCfgSetConnectivityTableSize, value); }
        }
        
        /// <summary>
        /// Gets the number of faces connecting each element.
        /// </summary>
        public uint ConnectivityToElementSize
        {
            // This property is read-only here, because no setter is exposed. The native getter is
            // named for the face-to-element table.
            get { return DoCallRet(Wrapper.RomFaceDataCfgGetConnectFaceToElementTableSize); }
        }

        #endregion
    }
}
