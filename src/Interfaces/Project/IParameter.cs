using Melmedex.Rom.Interop.Interfaces.Common;

namespace Melmedex.Rom.Interop.Interfaces.Project
{
    public interface IParameter : IIdentifiableByWorkbench
    {
        bool IsEnabled { get; }
        bool IsDisabled { get; }

        string Caption { get; set; }
        string Quantity { get; set; }
        string Unit { get; set; }

        double MaxValue { get; }
        double MinValue { get; }

        double DefaultValue { get; set; }

        /// <summary>
        /// This is a get only property. Default evaluation value inside original range.
        /// </summary>
        double DefaultEvaluableValue { get; }

        string SolverId { get; }

        void Enable();
        void Disable();
    }
}
