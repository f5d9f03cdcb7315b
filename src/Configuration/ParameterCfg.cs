/*
 * Exposes one unmanaged parameter configuration to managed code. Caption, quantity, unit, the min,
 * max and default values, the workbench id and the enabled state are each read or written by a
 * direct wrapper call on the object's pointer, and none of them is held on the managed side.
 * Instances come only from wrapping an existing pointer, for example when ParametricSpaceCfg
 * resolves an item of its container. The domain test is also delegated, so how MinValue, MaxValue
 * and a tested value relate is decided natively.
 */
using System;

using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Interfaces.Common;

using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Configuration
{
    /// <summary>
    /// Configuration to create <see cref="IParameter"/>.
    /// </summary>
    public sealed class ParameterCfg : SolverConfiguration, IIdentifiableByWorkbench
    {
        #region Constructor
        
        /// <summary>
        /// The constructor is private, so a ParameterCfg is only built by the base wrapper lookup
        /// from a native pointer.
        /// </summary>
        private ParameterCfg(IntPtr ptr) : base(ptr) { }

        #endregion

        #region IIdentifiableByWorkbench properties

        /// <inheritdoc/>
        public string WorkbenchId 
        { 
            // The string getters pass Ptr straight to the wrapper and convert the returned value
            // with RetToString, instead of going through DoCallRet.
            get { return RetToString(Wrapper.RomGetWorkbenchId(Ptr), false); }
            set { DoCall(Wrapper.RomSetWorkbenchId, value); }
        }

        #endregion

        #region ISelectable properties

        /// <inheritdoc/>
        public void Enable()
        {
            // Enable and Disable use the same selectable wrapper entries as FieldCfg, so the state
            // lives on the native object.
            DoCall(Wrapper.RomSelectableEnable);
        }

        /// <inheritdoc/>
        public void Disable()
        {
            DoCall(Wrapper.RomSelectableDisable);
        }

        /// <inheritdoc/>
        public bool IsEnabled
        {
            // IsEnabled and IsDisabled are separate native queries, and neither is computed from
            // the other on the managed side.
            get { return DoCallRet(Wrapper.RomSelectableIsEnabled); }
        }

        /// <inheritdoc/>
        public bool IsDisabled
        {
            get { return DoCallRet(Wrapper.RomSelectableIsDisabled); }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Caption.
        /// </summary>
        public string Caption
        {
            get { return RetToString(Wrapper.RomParameterCfgGetCaption(Ptr), false); }
            set { DoCall(Wrapper.RomParameterCfgSetCaption, value); }
        }

        /// <summary>
        /// Default value to use automatically if none was set.
        /// </summary>
        public double DefaultEvaluableValue
        {
            // This is read-only and separate from DefaultValue below, which can be set.
            get { return DoCallRet(Wrapper.RomParameterCfgGetDefaultEvaluableValue); }
        }

        /// <summary>
        /// Quantity.
        /// </summary>
        public string Quantity
        {
            get { return RetToString(Wrapper.RomParameterCfgGetQuantity(Ptr), false); }
            set { DoCall(Wrapper.RomParameterCfgSetQuantity, value); }
        }

        /// <summary>
        /// Unit type.
        /// </summary>
        public string Unit
        {
            get { return RetToString(Wrapper.RomParameterCfgGetUnit(Ptr), false); }
            set { DoCall(Wrapper.RomParameterCfgSetUnit, value); }
        }

        /// <summary>
        /// Max value.
        /// </summary>
        public double MaxValue
        {
            // The setters pass values through unchanged, so nothing here checks that MinValue
            // stays at or below MaxValue.
            get { return DoCallRet(Wrapper.RomParameterCfgGetMaxValue); }
            set { DoCall(Wrapper.RomParameterCfgSetMaxValue, value); }
        }

        /// <summary>
        /// Min value.
        /// </summary>
        public double MinValue
        {
            get { return DoCallRet(Wrapper.RomParameterCfgGetMinValue); }
            set { DoCall(Wrapper.RomParameterCfgSetMinValue, value); }
        }

        /// <summary>
        /// Default value.
        /// </summary>
        public double DefaultValue
        {
            get { return DoCallRet(Wrapper.RomParameterCfgGetDefaultValue); }
            set { DoCall(Wrapper.RomParameterCfgSetDefaultValue, value); }
        }

        #endregion

        #region Methods
      
        /// <summary>
        /// Checks whether the given value is defined in the parameter's domain or not.
        /// </summary>
        public bool ValueBelongsToParameterDomain(double value)
        {
            // The whole domain decision is made by the native call, with the value passed as
            // given.
            return DoCallRet(Wrapper.RomParameterCfgValueBelongsToParameterDomain, value);
        }
        
        #endregion
    }
}
