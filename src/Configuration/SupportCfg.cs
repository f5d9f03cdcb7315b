namespace Melmedex.Rom.Interop.Configuration
{
    using Melmedex.Rom.Interop.Common;
    using System;
    using System.Linq;
    using M = Melmedex.Rom.Interop.Internal.Wrapper;

    /// <summary>
    /// Describes and sets a complete support definition data.
    /// </summary>
    public sealed class SupportCfg : SolverConfiguration
    {
        /// <summary>
        /// Constructor from an existing support data configuration.
        /// This should not be called directly.
        /// </summary>
        /// <param name="ptr">pointer to the support data configuration</param>
        private SupportCfg(IntPtr ptr) : base(ptr)
        {
        }

        /// <summary>
        /// Gets or sets the supported entity type (vertex, node or element).
        /// </summary>
        public SupportEntityType EntitiesType
        {
            get
            {
                // The enum value comes straight from the native call, and this getter makes no
                // check against the named SupportEntityType members.
                return DoCallRet<SupportEntityType>(M.RomSupportCfgGetEntitiesType);
            }
            set
            {
                // No check against the defined members is made here before the value is handed to
                // the native setter.
                DoCall<SupportEntityType>(M.RomSupportCfgSetEntitiesType, value);
            }
        }

        /// <summary>
        /// Gets or sets the support entity count.
        /// </summary>
        public uint EntityCount
        {
            get
            {
                // EntityCount is kept apart from EntitiesType; nothing here ties the count to the
                // chosen entity type.
                return DoCallRet<uint>(M.RomSupportCfgGetEntityCount);
            }
            set
            {
                DoCall<uint>(M.RomSupportCfgSetEntityCount, value);
            }
        }
    }
}
