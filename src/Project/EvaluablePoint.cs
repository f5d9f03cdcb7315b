/*
 * A point type accepted by field evaluation; all of its behaviour comes from PointBase.
 */
using Melmedex.Rom.Interop.Interfaces.Project;
using System;

namespace Melmedex.Rom.Interop.Project
{
    public sealed class EvaluablePoint : Snapshot.PointBase, IEvaluablePoint
    {
        private EvaluablePoint(IntPtr ptr) : base(ptr) { }
    }
}
