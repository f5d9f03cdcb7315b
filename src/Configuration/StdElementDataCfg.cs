namespace Melmedex.Rom.Interop.Configuration
{
    using Melmedex.Rom.Interop.Common;
    using System;
    using System.Linq;
    using M = Melmedex.Rom.Interop.Internal.Wrapper;

    /// <summary>
    /// Describes and sets a complete standard elements data configuration.
    /// </summary>
    public sealed class StdElementDataCfg : Configuration
    {
        /// <summary>
        /// Constructor from an existing standard elements data configuration.
        /// This should not be called directly.
        /// </summary>
        /// <param name="ptr">pointer to the standard elements data configuration</param>
        private StdElementDataCfg(IntPtr ptr) : base(ptr)
        {
        }

        /// <summary>
        /// Gets or sets the standard element count.
        /// </summary>
        public uint Count
        {
            get
            {
                // Every read goes to the native configuration; this class holds no copy of the
                // count.
                return DoCallRet<uint>(M.RomStdElementDataCfgGetCount);
            }
            set
            {
                // Count and ConnectivityTableSize are written by separate calls; nothing here
                // keeps them consistent with each other.
                DoCall<uint>(M.RomStdElementDataCfgSetCount, value);
            }
        }

        /// <summary>
        /// Gets or sets the standard element connectivity table size.
        /// </summary>
        public uint ConnectivityTableSize
        {
            get
            {
                // The type argument must stay uint to match the property, since it fixes how the
                // native result is returned.
                return DoCallRet<uint>(M.RomStdElementDataCfgGetConnectivityTableSize);
            }
            set
            {
                DoCall<uint>(M.RomStdElementDataCfgSetConnectivityTableSize, value);
            }
        }
    }
}
