/*
 * Wraps an unmanaged component configuration as a field component, with its caption read and
 * written through the native wrapper on this object's pointer.
 */
using System;

using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Interfaces.Common;
using Melmedex.Rom.Interop.Interfaces.Project;
using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Configuration
{
    /// <summary>
    /// Configuration used to create <see cref="IFieldComponent"/>.
    /// </summary>
    public sealed class ComponentCfg : SolverConfiguration, IFieldComponent
    {
        #region Constructor
        
        /// <summary>
        /// The constructor is private, so instances come from the base builders, for example
        /// BuildAsMember in FieldCfg.AddComponent, not from callers.
        /// </summary>
        private ComponentCfg(IntPtr ptr) : base(ptr) { }

        #endregion

        #region Implementation of IFieldComponent

        /// <inheritdoc />
        public string Caption
        {
            // The getter goes through DoNoThrowCall while the setter uses DoCall, so the two
            // directions are dispatched differently.
            get { return RetToString(DoNoThrowCall(Wrapper.RomComponentCfgGetCaption), false); }
            set { DoCall(Wrapper.RomComponentCfgSetCaption, value); }
        }

        #endregion
    }
}
