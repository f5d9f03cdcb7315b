/*
 * Base wrapper for native points that map parameter ids to double values. Each method forwards to
 * a native point function and passes another point by its native pointer.
 */
using System;

namespace Melmedex.Rom.Interop.Snapshot
{
    public class PointBase : Melmedex.Rom.Interop.Common.RomObject
    {

        protected PointBase(IntPtr ptr): base(ptr)
        {
        }

        public void Clear()
        {
            DoCall(Internal.Wrapper.RomPointClear);
        }

        /// <summary>
        /// Copies this point's values into other; other must not be null, since its Ptr is read.
        /// </summary>
        public void CopyTo(PointBase other)
        {
            DoCall(Internal.Wrapper.RomPointCopyTo, other.Ptr);
        }

        /// <summary>
        /// This is an overload compared by native code, not an override of object.Equals, so
        /// hashing and default equality are unaffected.
        /// </summary>
        public bool Equals(PointBase other)
        {
            return DoCallRet<IntPtr, bool>(Internal.Wrapper.RomPointEquals, other.Ptr);
        }

        public double GetValue(string parameterId)
        {
            return DoCallRet<string, double>(Internal.Wrapper.RomPointGetValue, parameterId);
        }

        public bool HasValue(string parameterId)
        {
            return DoCallRet<string, bool>(Internal.Wrapper.RomPointHasValue, parameterId);
        }

        public void SetValue(string parameterId, double value)
        {
            DoCall(Internal.Wrapper.RomPointSetValue, parameterId, value);
        }

        /// <summary>
        /// Calls the native function directly with Ptr and fills value through the out argument,
        /// while the bool reports whether parameterId had a value.
        /// </summary>
        public bool TryGetValue(string parameterId, out double value)
        {
            return Internal.Wrapper.RomPointTryGetValue(Ptr, parameterId, out value);
        }
    }
}
