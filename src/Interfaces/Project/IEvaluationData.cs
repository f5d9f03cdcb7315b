using System.Collections.Generic;
using Melmedex.Rom.Interop.Project;

namespace Melmedex.Rom.Interop.Interfaces.Project
{
    /// <summary>
    /// Evaluation data is a part of field. This represents evaluated field. Reading after
    /// applying evaluable space and extrapolation into outside points.
    /// </summary>
    public interface IEvaluationData
    {
        /// <summary>
        /// Clears scalar values.
        /// </summary>
        void ClearScalarValues();

        /// <summary>
        /// Computes scalars, like Min and Max values.
        /// </summary>
        /// <param name="scalarValues">Scalar flag.</param>
        void ComputeScalarValues(ScalarProcessingFlag scalarValues);

        /// <summary>
        /// Gets scalar results.
        /// </summary>
        /// <param name="scalarValue">scalar flag.</param>
        /// <returns>scalar data (ex. min value)</returns>
        double GetScalarValue(ScalarProcessingFlag scalarValue);

        /// <summary>
        /// After evaluation, this returns number of results.
        /// </summary>
        uint ResultSize { get; }

        /// <summary>
        /// Getting solverId. Name of the support from this evaluation data.
        /// </summary>
        string SupportId { get; }

        /// <summary>
        /// List of values. Value is magnitude across all components.
        /// </summary>
        IReadOnlyList<double> Values { get; }

        /// <summary>
        /// Get the copy of the evaluated values from this evaluation data.
        /// </summary>
        /// <returns>Copy of evaluation data values.</returns>
        IList<double> GetResultCopy();
    }
}
