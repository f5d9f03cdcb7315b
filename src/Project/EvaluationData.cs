/*
 * Wraps a native evaluation-data object that holds the results of field evaluations and scalar
 * values computed from them. The results go into a pinned managed buffer whose address
 * AllocateArrays hands to the native object, so native code can fill it in place. AllocateArrays
 * runs lazily on first access to Values or GetResultCopy, and Field also calls it before each
 * evaluation. Later calls return early, so the buffer is sized once from ResultSize. An explicit
 * Dispose frees the buffer, and both the Dispose and finalizer paths remove the wrapper from the
 * cache.
 */
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Interfaces.Project;
using System;
using System.Collections.Generic;

namespace Melmedex.Rom.Interop.Project
{
    public sealed class EvaluationData : RomObject, IDisposable, IEvaluationData
    {
        private EvaluationData(IntPtr ptr) : base(ptr) { }

        public void ClearScalarValues()
        {
            DoCall(Internal.Wrapper.RomEvaluationDataClearScalarValues);
        }

        public void ComputeScalarValues(ScalarProcessingFlag scalarValues)
        {
            DoCall(Internal.Wrapper.RomEvaluationDataComputeScalarValues, scalarValues);
        }

        public double GetScalarValue(ScalarProcessingFlag scalarValue)
        {
            return DoCallRet<ScalarProcessingFlag, double>(Internal.Wrapper.RomEvaluationDataGetScalarValue, scalarValue);
        }

        public SupportCfg SupportConfiguration
        {
            get { return GetAsMember<SupportCfg>(Internal.Wrapper.RomEvaluationDataGetConfiguration); }
        }

        public uint ResultSize
        {
            get
            {
                return DoCallRet<uint>(Internal.Wrapper.RomEvaluationDataGetResultSize);
            }
        }

        /// <summary>
        /// Constructs the PinnedArrays that receive simulation outputs. Must be called before evaluation.
        /// </summary>
        internal void AllocateArrays()
        {
            // The buffer is created and registered only once; repeated calls from Field
            // evaluations and property reads return here.
            if (_isAllocated)
                return;

            // ResultSize is a native uint, but a managed array is indexed by int, so sizes above
            // Int32.MaxValue are rejected before the cast below.
            if (ResultSize > Int32.MaxValue)
                throw new IndexOutOfRangeException("The C# ROM API does not handle results bigger than " + Int32.MaxValue + ".");

            _result = new PinnedArray<double>((int)ResultSize);
            // The native object keeps this address, so the buffer must stay alive and pinned for
            // as long as evaluations may write into it.
            DoCall(Internal.Wrapper.RomEvaluationDataSetResultTable, _result.AddrOfPinnedArray);

            // The flag is set only after both steps succeed, so if either throws, the next call
            // tries again.
            _isAllocated = true;
        }

        public string SupportId
        {
            get
            { 
                //Ignore exceptions.
                return RetToString(DoNoThrowCall<IntPtr>(Internal.Wrapper.RomEvaluationDataGetSupportId), false);
            }
        }

        public IReadOnlyList<double> Values
        {
            get
            {
                AllocateArrays();
                // Returns the live pinned buffer rather than a copy, so its contents change with
                // later evaluations on this object.
                return _result;
            }
        }

        /// <summary>
        /// Gets a copy of the evaluation result table.
        /// </summary>
        /// <returns>An array containing the evaluation result.</returns>
        public IList<double> GetResultCopy()
        {
            AllocateArrays();
            return _result.GetArrayCopy();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            // The pinned buffer is another managed object, so it is disposed only on an explicit
            // Dispose and not from the finalizer.
            if (disposing)
            {
                if (_result != null)
                    _result.Dispose();
            }

            // Runs on both the explicit and the finalizer path, and before _disposed is set, so a
            // second call returns early above.
            RemoveFromCache();

            _disposed = true;
        }

        ~EvaluationData()
        {
            Dispose(false);
        }

        private bool _disposed;
        private bool _isAllocated;
        private PinnedArray<double> _result;
    }
}
