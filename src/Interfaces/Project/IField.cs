using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Interfaces.Common;
using System.Collections.Generic;

namespace Melmedex.Rom.Interop.Interfaces.Project
{
    public interface IField : IStashable
    {
        string SolverId { get; }

        string Caption { get; set; }

        string Quantity { get; set; }

        string Unit { get; set; }

        IReadOnlyList<IFieldComponent> Components { get; }

        IReadOnlyList<string> SupportIds { get; }

        /// <summary>
        /// Evaluates magnitude from field.
        /// </summary>
        /// <param name="point">evaluable point (parameters values)</param>
        /// <param name="result">IEvaluationData with result</param>
        void EvaluateMagnitude(IEvaluablePoint point, IEvaluationData result);

        /// <summary>
        /// Evaluates specific component from field.
        /// </summary>
        /// <param name="point">point with parameters values</param>
        /// <param name="componentId">componentId in evaluation.</param>
        /// <param name="result">IEvaluationData with result</param>
        void Evaluate(IEvaluablePoint point, string componentId, IEvaluationData result);

        /// <summary>
        /// Try to clear memory used in evaluation (Only in native part). Managed memory
        /// will be erased by GC automatically.
        /// </summary>
        /// <returns>true if it cleared. false if it is not possible</returns>
        bool TryClearMemory();
    }
}
