/*
 * Wraps a native field. Its metadata properties read and write through the FieldCfg that
 * Configuration obtains on each access, and the wrapper keeps no state of its own. The two
 * evaluation methods pass a point and a result object to native code. They accept only the
 * concrete EvaluablePoint and EvaluationData types because they need those objects' native
 * pointers. Before each native call they make sure the result buffer is allocated, so the result
 * has somewhere to land.
 */
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Interfaces.Project;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Rom.Interop.Project
{
    public sealed class Field : Common.RomObject, IField, IStashable
    {
        public Field(IntPtr ptr) : base(ptr) { }

        public FieldCfg Configuration
        {
            get { return GetAsMember<FieldCfg>(Internal.Wrapper.RomFieldGetConfiguration); }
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

        public IReadOnlyList<IFieldComponent> Components
        {
            get { return Configuration.ComponentCfgs; }
        }

        public IReadOnlyList<string> SupportIds
        {
            // Builds a new list on every read by projecting each support configuration identifier
            // to its Id.
            get { return Configuration.SupportCfgIds.Select(identifier => identifier.Id).ToList(); }
        }

        public void EvaluateMagnitude(IEvaluablePoint point, IEvaluationData result)
        {
            // A different IEvaluationData implementation has no native pointer to pass, so it is
            // rejected with ArgumentException.
            var evaluationData = result as EvaluationData;
            if (evaluationData == null)
                throw new ArgumentException("Argument result is not an EvaluationData.", "result");

            var evaluablePoint = point as EvaluablePoint;
            if (evaluablePoint == null)
                throw new ArgumentException("Argument point is not an EvaluablePoint.", "point");

            // Must come before the native call, because AllocateArrays registers the buffer that
            // receives the magnitude; it does nothing if the buffer is already allocated.
            evaluationData.AllocateArrays();

            DoCall(Internal.Wrapper.RomFieldEvaluateMagnitude, evaluablePoint.Ptr, evaluationData.Ptr);
        }

        public void Evaluate(IEvaluablePoint point, string componentId, IEvaluationData result)
        {
            var evaluationData = result as EvaluationData;
            if (evaluationData == null)
                throw new ArgumentException("Argument result is not an EvaluationData.", "result");

            var evaluablePoint = point as EvaluablePoint;
            if (evaluablePoint == null)
                throw new ArgumentException("Argument point is not an EvaluablePoint.", "point");

            // Same ordering rule as EvaluateMagnitude: the result buffer is registered before
            // native code writes the component values.
            evaluationData.AllocateArrays();

            // componentId is passed to native code unchecked; this method does not validate it.
            DoCall(Internal.Wrapper.RomFieldEvaluate, evaluablePoint.Ptr, componentId, evaluationData.Ptr);
        }

        /// <summary>
        /// Releases the memory of the field.
        /// </summary>
        /// <returns>True if the memory was cleared.</returns>
        public bool TryClearMemory()
        {
            // Unlike the other members, this calls the native function directly with Ptr instead
            // of going through DoCall or DoCallRet.
            return Internal.Wrapper.RomFieldTryClearMemory(Ptr);
        }

        public bool Stash()
        {
            return DoCallRet<bool>(Internal.Wrapper.RomStashableStash);
        }
    }
}
