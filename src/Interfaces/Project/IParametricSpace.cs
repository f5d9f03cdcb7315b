using System.Collections.Generic;

namespace Melmedex.Rom.Interop.Interfaces.Project
{
    /// <summary>
    /// An object that contains its dimension and its ranges. The Parametric Space is
    /// the initial state of the point.
    /// </summary>
    public interface IParametricSpace : IReadOnlyList<IParameter>
    {
        IEvaluablePoint EvaluablePoint { get; }
    }
}
