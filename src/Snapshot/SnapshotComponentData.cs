/*
 * Wraps the native data for one component on one support within a snapshot, as returned by
 * Snapshot.GetComponentData. Values are added by entity id and read back either by position,
 * through GetValue, or by entity id. ExpectedEntityValueCount and AssignedEntityValueCount come
 * from native code, so callers can compare how many values have been assigned with how many are
 * expected.
 */
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Internal;
using System;

namespace Melmedex.Rom.Interop.Snapshot
{
    public sealed class SnapshotComponentData : RomObject
    {
        private SnapshotComponentData(IntPtr ptr): base(ptr)
        {
        }

        public string ComponentId
        {
            get
            {
                // String getters use DoNoThrowCall, then convert the returned native pointer with
                // RetToString.
                return RetToString(DoNoThrowCall<IntPtr>(Internal.Wrapper.RomSnapshotComponentDataGetComponentId), false);
            }
        }

        public string SupportId
        {
            get
            {
                return RetToString(DoNoThrowCall<IntPtr>(Internal.Wrapper.RomSnapshotComponentDataGetSupportId), false);
            }
        }

        public uint ExpectedEntityValueCount
        {
            get
            {
                return DoCallRet<uint>(Internal.Wrapper.RomSnapshotComponentDataGetExpectedEntityValueCount);
            }
        }

        public uint AssignedEntityValueCount
        {
            get
            {
                return DoCallRet<uint>(Internal.Wrapper.RomSnapshotComponentDataGetAssignedEntityValueCount);
            }
        }

        public void AddValue(uint entityId, double value)
        {
            DoCall(Internal.Wrapper.RomSnapshotComponentDataAddValue, entityId, value);
        }

        public void ClearMemory()
        {
            DoCall(Internal.Wrapper.RomSnapshotComponentDataClearMemory);
        }

        /// <summary>
        /// entityIndex is a position, and both the entity id and the value at that position are
        /// returned; use GetValueByEntityId to look up by id.
        /// </summary>
        public void GetValue(uint entityIndex, out uint entityId, out double value)
        {
            // Calls the native function directly so that it can fill two out parameters, then
            // passes the returned error code to ThrowIfException.
            var error = Internal.Wrapper.RomSnapshotComponentDataGetValue(Ptr, entityIndex, out entityId, out value);
            ThrowIfException(error);
        }

        public double GetValueByEntityId(uint entityId)
        {
            return DoCallRet<uint, double>(Internal.Wrapper.RomSnapshotComponentDataGetValueByEntityId, entityId);
        }
    }
}
