using System;

using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Configuration
{
    /// <summary>
    /// Configuration of a region of a mesh and of its supports.
    /// </summary>
    public sealed class RegionCfg : SolverConfiguration
    {
        #region Constructor

        /// <summary>
        /// Built only by reflection through GetObjectWrapper.
        /// </summary>
        private RegionCfg(IntPtr ptr) : base(ptr) { }

        #endregion

        #region Methods and Properties

        /// <summary>
        /// Adds a support to the region.
        /// </summary>
        public SupportCfg AddSupport()
        {
            // The library creates the support inside this region. Its wrapper is looked up in, or
            // added to, the cache.
            return BuildAsMember<SupportCfg>(Wrapper.RomRegionCfgAddSupport);
        }

        /// <summary>
        /// Caption.
        /// </summary>
        public string Caption
        {
            // The caption stays owned by the region, so it is read without release.
            get { return RetToString(Wrapper.RomRegionCfgGetCaption(Ptr), false); }
            // Library errors are thrown as RomException.
            set { DoCall(Wrapper.RomRegionCfgSetCaption, value); }
        }

        /// <summary>
        /// A container with the <see cref="SupportCfg"/> of this region.
        /// </summary>
        public Container<SupportCfg> SupportCfgs
        {
            get { return GetAsMember<Container<SupportCfg>>(Wrapper.RomRegionCfgGetSupportCfgs); }
        }

        #endregion
    }
}
