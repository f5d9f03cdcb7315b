namespace Melmedex.Rom.Interop.Interfaces.Project
{
    /// <summary>
    /// Evaluable point is a point resulting by applying an Evaluable Space to a
    /// Parametric Space.
    /// </summary>
    public interface IEvaluablePoint
    {
        double GetValue(string parameterId);
        bool TryGetValue(string parameterId, out double value);

        void SetValue(string parameterId, double value);
        bool HasValue(string parameterId);
    }
}
