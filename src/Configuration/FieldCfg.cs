using System;

using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Interfaces.Common;
using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Configuration
{
    /// <summary>
    /// Configuration used to create a field.
    /// </summary>
    public sealed class FieldCfg : SolverConfiguration, ISelectable
    {
        #region Constructor

        /// <summary>
        /// Private, so code outside this class cannot construct a FieldCfg from a raw pointer.
        /// </summary>
        private FieldCfg(IntPtr ptr) : base(ptr) { }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a component configuration to the field configuration.
        /// </summary>
        public ComponentCfg AddComponent()
        {
            // Returns the wrapper for the added component so the caller can set its Caption
            // directly.
            return BuildAsMember<ComponentCfg>(Wrapper.RomFieldCfgAddComponent);
        }

        /// <summary>
        /// Adds a supported configuration identified by a ID.
        /// </summary>
        /// <param name="supportId">Set of supports (e.g. Element, Vertex, …).</param>
        public void AddSupport(string supportId)
        {
            DoCall(Wrapper.RomFieldCfgAddSupport, supportId);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Caption.
        /// </summary>
        public string Caption
        {
            // String getters here pass Ptr to the wrapper function directly, while the setters go
            // through DoCall.
            get { return RetToString(Wrapper.RomFieldCfgGetCaption(Ptr), false); }
            set { DoCall(Wrapper.RomFieldCfgSetCaption, value); }
        }

        /// <summary>
        /// A container with the <see cref="ComponentCfg"/> of this object.
        /// </summary>
        public Container<ComponentCfg> ComponentCfgs
        {
            get
            {
                // The container is fetched from the native side on every read, so hold the
                // returned wrapper instead of reading this property inside a loop.
                IntPtr ptr = DoCallRet(Wrapper.RomFieldCfgGetComponentCfgs);
                return GetObjectWrapper<Container<ComponentCfg>>(ptr);
            }
        }

        /// <summary>
        /// Quantity.
        /// </summary>
        public string Quantity
        {
            get { return RetToString(Wrapper.RomFieldCfgGetQuantity(Ptr), false); }
            set { DoCall(Wrapper.RomFieldCfgSetQuantity, value); }
        }

        /// <summary>
        /// ID of support configuration.
        /// </summary>
        public Container<SolverIdentifier> SupportCfgIds
        {
            get
            {
                // Like ComponentCfgs, this container is fetched anew on every read.
                IntPtr ptr = DoCallRet(Wrapper.RomFieldCfgGetSupportCfgIds);
                return GetObjectWrapper<Container<SolverIdentifier>>(ptr);
            }
        }

        /// <summary>
        /// Unit type.
        /// </summary>
        public string Unit
        {
            get { return RetToString(Wrapper.RomFieldCfgGetUnit(Ptr), false); }
            set { DoCall(Wrapper.RomFieldCfgSetUnit, value); }
        }

        /// <summary>
        /// Returns whether this field is enabled in the evaluation or not.
        /// </summary>
        public bool IsEnabled
        {
            // IsEnabled and IsDisabled are separate native queries; neither is derived from the
            // other in this class.
            get { return DoCallRet(Wrapper.RomSelectableIsEnabled); }
        }

        /// <summary>
        /// Returns whether this field is disabled in the evaluation or not.
        /// </summary>
        public bool IsDisabled
        {
            get { return DoCallRet(Wrapper.RomSelectableIsDisabled); }
        }

        /// <summary>
        /// Sets field as enabled.
        /// </summary>
        public void Enable()
        {
            // Enable and Disable use the shared selectable entry points, the same ones
            // ParameterCfg uses.
            DoCall(Wrapper.RomSelectableEnable);
        }

        /// <summary>
        /// Sets field as disabled.
        /// </summary>
        public void Disable()
        {
            DoCall(Wrapper.RomSelectableDisable);
        }

        #endregion
    }
}
