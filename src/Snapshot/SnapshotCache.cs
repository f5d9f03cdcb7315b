/*
 * Wraps a native cache whose entries pair an input point with an output point and a snapshot file
 * name. Push and Update send that triple to native functions, and Pull returns the matching entry
 * for a point, or null when native code returns a zero pointer. Entries exposes all stored entries
 * as a container wrapper. Ownership follows the same rule as Snapshot: only an instance from the
 * public constructor releases its native object on dispose.
 */
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Internal;
using System;

namespace Melmedex.Rom.Interop.Snapshot
{
    public sealed class SnapshotCache : Persistable, IDisposable
    {
        private bool _disposed;
        /// <summary>
        /// True only for caches built by the public constructor, which are the only ones released
        /// through the factory on dispose.
        /// </summary>
        private readonly bool _mustCallRelease = false;

        public SnapshotCache(): base(Build())
        {
            _mustCallRelease = true;
        }

        private SnapshotCache(IntPtr ptr): base(ptr)
        {
            _mustCallRelease = false;
        }

        public void Clear()
        {
            DoCall(Internal.Wrapper.RomSnapshotCacheClear);
        }

        public Container<SnapshotCacheEntry> Entries
        {
            get
            {
                var entries = DoCallRet<IntPtr>(Internal.Wrapper.RomSnapshotCacheGetEntries);
                // Wraps the native entries container fresh on each read.
                return GetObjectWrapper<Container<SnapshotCacheEntry>>(entries);
            }
        }

        public SnapshotCacheEntry Pull(PointBase point)
        {
            var snapshotCacheEntry = DoCallRet<IntPtr, IntPtr>(Internal.Wrapper.RomSnapshotCachePull, point.Ptr);
            // A zero pointer means no entry matched, so the caller gets null instead of a wrapper.
            if (snapshotCacheEntry != IntPtr.Zero)
                return GetObjectWrapper<SnapshotCacheEntry>(snapshotCacheEntry);

            return null;
        }

        public bool Push(PointBase inputPoint, PointBase outputPoint, string snapshotFile)
        {
            // Both points' Ptr values are read, so neither point may be null here.
            return DoCallRet<IntPtr, IntPtr, string, bool>(Internal.Wrapper.RomSnapshotCachePush,
                inputPoint.Ptr, outputPoint.Ptr, snapshotFile);
        }

        public void RemoveParameter(string parameterId)
        {
            DoCall(Internal.Wrapper.RomSnapshotCacheRemoveParameter, parameterId);
        }

        public uint RemoveEntriesWithSnapshot(string snapshotName)
        {
            return DoCallRet<string, uint>(Internal.Wrapper.RomSnapshotCacheRemoveEntriesWithSnapshot,
                snapshotName);
        }

        public bool Update(PointBase inputPoint, PointBase outputPoint, string snapshotFile)
        {
            // Unlike Push, Update accepts a null outputPoint and passes a zero pointer for it;
            // inputPoint must still be non-null.
            return DoCallRet<IntPtr, IntPtr, string, bool>(Internal.Wrapper.RomSnapshotCacheUpdate,
                inputPoint.Ptr, outputPoint != null ? outputPoint.Ptr : IntPtr.Zero, snapshotFile);
        }

        //
        // Implementation of IDisposable
        //

        private void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            // Releases only a native object this wrapper created through Build.
            if (_mustCallRelease)
                DoCall(Internal.Wrapper.RomFactoryRelease);

            RemoveFromCache();

            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~SnapshotCache()
        {
            Dispose(false);
        }

        private static IntPtr Build()
        {
            return BuildWithFactory(Internal.Wrapper.RomFactoryCreateSnapshotCache);
        }
    }
}
