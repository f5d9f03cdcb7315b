/*
 * Wraps a native parameter of a parametric space. Every member delegates to the ParameterCfg
 * returned by Configuration, so reads and writes go to that configuration object and this class
 * stores nothing itself. SolverId, MinValue, MaxValue and DefaultEvaluableValue can only be read.
 * Caption, Quantity, Unit, DefaultValue and WorkbenchId can also be set. Enable and Disable change
 * the enabled state through the same configuration.
 */
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Interfaces.Common;
using Melmedex.Rom.Interop.Interfaces.Project;
using System;

namespace Melmedex.Rom.Interop.Project
{
    public sealed class Parameter : Common.RomObject, ISelectable, IParameter, IIdentifiableByWorkbench
    {
        public Parameter(IntPtr ptr) : base(ptr) { }

        public ParameterCfg Configuration
        {
            get { return GetAsMember<ParameterCfg>(Internal.Wrapper.RomParameterGetConfiguration); }
        }

        public bool IsEnabled
        {
            get
            {
                return Configuration.IsEnabled;
            }
        }

        /// <summary>
        /// Read separately from the configuration rather than computed as the negation of
        /// IsEnabled.
        /// </summary>
        public bool IsDisabled
        {
            get
            {
                return Configuration.IsDisabled;
            }
        }

        /// <summary>
        /// Delegates to the configuration; read the result back through IsEnabled or IsDisabled.
        /// </summary>
        public void Enable()
        {
            Configuration.Enable();
        }

        public void Disable()
        {
            Configuration.Disable();
        }

        public string SolverId
        {
            get { return Configuration.SolverId; }
        }

        public string Caption
        {
            get { return Configuration.Caption; }
            set { Configuration.Caption = value; }
        }

        public string Quantity
        {
            get { return Configuration.Quantity; }
            set { Configuration.Quantity = value; }
        }

        public string Unit
        {
            get { return Configuration.Unit; }
            set { Configuration.Unit = value; }
        }

        public double MaxValue
        {
            get { return Configuration.MaxValue; }
        }
        public double MinValue
        {
            get { return Configuration.MinValue; }
        }

        public double DefaultValue
        {
            get { return Configuration.DefaultValue; }
            set { Configuration.DefaultValue = value; }
        }

        /// <summary>
        /// Has no setter, unlike DefaultValue; this value can only be read.
        /// </summary>
        public double DefaultEvaluableValue
        {
            get { return Configuration.DefaultEvaluableValue; }
        }

        /// <summary>
        /// Getter and setter both go through Configuration, which backs the
        /// IIdentifiableByWorkbench implementation.
        /// </summary>
        public string WorkbenchId
        {
            get { return Configuration.WorkbenchId; }
            set { Configuration.WorkbenchId = value; }
        }
    }
}
