using System;

using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Configuration
{
    /// <summary>
    /// Base class of the configuration objects.
    /// </summary>
    public class Configuration : Common.RomObject
    {
        #region Constructor

        /// <summary>
        /// Creates the configuration for an unmanaged object.
        /// </summary>
        /// <param name="ptr">Pointer to unmanaged object.</param>
        protected Configuration(IntPtr ptr) : base(ptr) { }

        #endregion

        #region Methods

        /// <summary>
        /// Checks the configuration.
        /// </summary>
        public void Check()
        {
            // Validation happens entirely in the native library. This base class adds no checks of
            // its own, so every derived configuration shares this one entry point.
            DoCall(Wrapper.RomConfigurationCheck);
        }

        #endregion
    }
}
