/*
 * Wraps a native snapshot whose per-component, per-support data is reached through
 * GetComponentData. A snapshot made with the public constructor owns its native object, which the
 * factory creates. It releases that object through RomFactoryRelease on Dispose or finalization. A
 * wrapper made around an existing pointer by the private constructor only removes itself from the
 * cache. Initialize passes a SnapshotCfg's pointer to native code.
 */
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Internal;
using Melmedex.Rom.Interop.Common;
using System;

namespace Melmedex.Rom.Interop.Snapshot
{
    public sealed class Snapshot : Persistable, IDisposable
    {
        private bool _disposed;
        /// <summary>
        /// True only for snapshots created by the public constructor, which therefore own their
        /// native object.
        /// </summary>
        private readonly bool _mustCallRelease = false;

        public Snapshot(): base(Build())
        { 
            _mustCallRelease = true;
        }

        private Snapshot(IntPtr ptr): base(ptr)
        {
            _mustCallRelease = false;
        }


        public SnapshotCfg Configuration
        {
            get
            {
                return GetObjectWrapper<SnapshotCfg>(DoCallRet<IntPtr>(Internal.Wrapper.RomSnapshotGetConfiguration));
            }
        }

        public void Initialize(SnapshotCfg cfg)
        {
            DoCall(Internal.Wrapper.RomSnapshotInitialize, cfg.Ptr);
        }

        public bool Filled
        {
            get
            { 
                return DoCallRet<bool>(Internal.Wrapper.RomSnapshotIsFilled);
            }
        }

        public SnapshotComponentData GetComponentData(string componentId, string supportId)
        {
            var nativePtr = DoCallRet<string, string, IntPtr>(Internal.Wrapper.RomSnapshotGetComponentData,
                componentId, supportId);

            // Wraps whatever pointer native code returns; unlike SnapshotCache.Pull, a zero
            // pointer is not turned into null here.
            return GetObjectWrapper<SnapshotComponentData>(nativePtr);
        }

        //
        // Implementation of IDisposable
        //

        private void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            // Only objects this wrapper created are released, so wrappers around pointers obtained
            // elsewhere never free them.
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

        ~Snapshot()
        {
            Dispose(false);
        }

        private static IntPtr Build()
        {
            // Runs before the base constructor, so the native object exists before the wrapper is
            // registered with its pointer.
            return BuildWithFactory(Internal.Wrapper.RomFactoryCreateSnapshot);
        }
    }
}
