/*
 * Read-only view of one snapshot cache entry. Its input point, output point and snapshot file name
 * are fetched from native code on every access.
 */
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Internal;
using System;

namespace Melmedex.Rom.Interop.Snapshot
{
    public sealed class SnapshotCacheEntry : RomObject
    {
        private SnapshotCacheEntry(IntPtr ptr) : base(ptr)
        {
        }

        public Point InputPoint
        {
            get
            {
                var point = DoCallRet<IntPtr>(Internal.Wrapper.RomSnapshotCacheEntryGetInputPoint);
                // Returns a new lookup each time; the point wraps memory owned by the native
                // entry, not by the caller.
                return GetObjectWrapper<Point>(point);
            }
        }

        public Point OutputPoint
        {
            get
            {
                var point = DoCallRet<IntPtr>(Internal.Wrapper.RomSnapshotCacheEntryGetOutputPoint);
                return GetObjectWrapper<Point>(point);
            }
        }

        public string SnapshotFile
        {
            get
            {
                // Read through DoNoThrowCall, and the returned native string pointer is converted
                // by RetToString.
                return RetToString(DoNoThrowCall<IntPtr>(Internal.Wrapper.RomSnaspshotCacheEntryGetSnapshotFile), false);
            }
        }
    }
}
