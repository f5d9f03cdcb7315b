/*
 * Wraps a native parametric space as a read-only indexed collection of Parameter wrappers, and
 * also exposes its configuration and current evaluable point. Count, the indexer and IndexOf each
 * call a native container function. GetObjectWrapper turns the pointers that come back into
 * managed Parameter objects. Explicit interface members let the same methods serve
 * IParametricSpace and the IParameter and IEvaluablePoint interface types.
 */
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Interfaces.Common;
using Melmedex.Rom.Interop.Interfaces.Project;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Melmedex.Rom.Interop.Project
{
    public sealed class ParametricSpace : Common.RomObject, IContainer<Parameter>, IParametricSpace
    {
        private ParametricSpace(IntPtr ptr) : base(ptr) { }

        public ParametricSpaceCfg Configuration
        {
            get { return GetAsMember<ParametricSpaceCfg>(Internal.Wrapper.RomParametricSpaceGetConfiguration); }
        }

        public EvaluablePoint EvaluablePoint
        {
            get { return GetAsMember<EvaluablePoint>(Internal.Wrapper.RomParametricSpaceGetCurrentEvaluablePoint); }
        }

        public bool TryGetParameter(string parameterId, out Parameter parameter)
        {
            IntPtr ptr;
            // parameter is assigned from ptr whatever the outcome, so check the returned bool, not
            // parameter, to tell whether the id was found.
            var ret = Internal.Wrapper.RomParametricSpaceTryGetParameter(Ptr, parameterId, out ptr);
            parameter = GetObjectWrapper<Parameter>(ptr);
            return ret;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<Parameter> GetEnumerator()
        {
            // Count is read once, and each element then comes from a separate native lookup
            // through the indexer.
            int count = Count;
            for(int i=0; i<count; i++)
            {
                yield return this[i];
            }
        }

        public int Count
        {
            get
            {
                return (int)DoCallRet<uint>(Internal.Wrapper.RomContainerGetCount);
            }
        }

        public Parameter this[int index]
        {
            get
            {
                // The index is cast to uint, so a negative index such as -1 reaches native code as
                // 4294967295 rather than being rejected here.
                return GetObjectWrapper<Parameter>(DoCallRet<uint, IntPtr>
                    (Internal.Wrapper.RomContainerGetObject, (uint)index));
            }
        }

        public bool Contains(Parameter item)
        {
            // Any negative index returned by IndexOf counts as absent.
            return IndexOf(item) >= 0;
        }

        public int IndexOf(Parameter obj)
        {
            // obj.Ptr is read directly, so a null item throws NullReferenceException before the
            // native call.
            return DoCallRet<IntPtr, int>(Internal.Wrapper.RomContainerIndexOf, obj.Ptr);
        }

        IEvaluablePoint IParametricSpace.EvaluablePoint
        {
            get
            {
                return EvaluablePoint;
            }
        }

        IParameter IReadOnlyList<IParameter>.this[int index]
        {
            get
            {
                return this[index];
            }
        }

        IEnumerator<IParameter> IEnumerable<IParameter>.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
