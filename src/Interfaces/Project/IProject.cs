/*
 * Disposable project contract exposing its fields, mesh and project file paths, support ids and
 * parametric space, with evaluation data and support objects looked up by string support id.
 */
using Melmedex.Rom.Interop.Interfaces.Mesh;
using System;
using System.Collections.Generic;

namespace Melmedex.Rom.Interop.Interfaces.Project
{
    public interface IProject : IDisposable
    {
        IReadOnlyList<IField> Fields { get; }
        string MeshFilePath { get; }

        string ProjectFilePath { get; }

        IReadOnlyList<string> SupportIds { get; }

        /// <summary>
        /// Functions to access parameters.
        /// </summary>
        IParametricSpace ParametricSpace { get; }

        IEvaluationData GetEvaluationData(string supportId);
        ISupport GetSupportData(string supportId);
    }
}
