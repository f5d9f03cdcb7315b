namespace Melmedex.Rom.Interop.Configuration
{
    using Melmedex.Rom.Interop.Common;
    using System;
    using System.Linq;
    using M = Melmedex.Rom.Interop.Internal.Wrapper;

    /// <summary>
    /// Describes and sets a complete polygon data configuration.
    /// </summary>
    public sealed class PolygonDataCfg : Configuration
    {
        /// <summary>
        /// Constructor from an existing polygon data configuration.
        /// This should not be called directly.
        /// </summary>
        /// <param name="ptr">pointer to the polygon data configuration</param>
        private PolygonDataCfg(IntPtr ptr) : base(ptr)
        {
        }

        /// <summary>
        /// Gets or sets the polygon element count.
        /// </summary>
        public uint Count
        {
            get
            {
                // The value lives only in the native configuration; this class holds no copy of
                // it, so every read is a new native call.
                return DoCallRet<uint>(M.RomPolygonDataCfgGetCount);
            }
            set
            {
                // Count and ConnectivityTableSize are set through separate calls, and nothing here
                // adjusts the table size to match a new count.
                DoCall<uint>(M.RomPolygonDataCfgSetCount, value);
            }
        }

        /// <summary>
        /// Gets or sets the polygon element connectivity table size.
        /// </summary>
        public uint ConnectivityTableSize
        {
            get
            {
                // The type argument must stay uint to match the property, since it fixes how the
                // native result is returned.
                return DoCallRet<uint>(M.RomPolygonDataCfgGetConnectivityTableSize);
            }
            set
            {
                DoCall<uint>(M.RomPolygonDataCfgSetConnectivityTableSize, value);
            }
        }
    }
}
