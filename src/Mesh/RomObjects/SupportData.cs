/*
 * Wraps native support data holding entity ids. On first use it allocates a pinned int array with
 * EntityCount entries and registers that array's address with the native object.
 */
using System;

using Melmedex.Rom.Interop.Internal;
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Configuration;

namespace Melmedex.Rom.Interop.Mesh.RomObjects
{
    internal sealed class SupportData : RomObject, IDisposable
    {
        private bool _disposed;
        private bool _isAllocated;

        private PinnedArray<int> _entityIds;

        private SupportData(IntPtr ptr) : base(ptr) { }

        internal PinnedArray<int> EntityIds
        {
            get
            {
                // Reading EntityIds triggers allocation if it has not happened yet, so callers
                // need no separate AllocateArrays step.
                AllocateArrays();
                return _entityIds;
            }
        }

        internal SupportCfg Configuration
        {
            get
            {
                var cfgPtr = DoCallRet(Wrapper.RomSupportDataGetConfiguration);
                return GetObjectWrapper<SupportCfg>(cfgPtr);
            }
        }

        internal void AllocateArrays()
        {
            if (_isAllocated) return;

            // Sized from the entity count in the native configuration, which is fetched afresh on
            // each read.
            _entityIds = new PinnedArray<int>((int)Configuration.EntityCount);

            DoCall(Wrapper.RomSupportDataSetEntities, _entityIds.AddrOfPinnedArray);

            _isAllocated = true;
        }

        private void Dispose(bool disposing)
        {
            if (_disposed) { return; }

            // The array is freed only on an explicit Dispose, and only if it was allocated.
            if (disposing && _entityIds != null) { _entityIds.Dispose(); }

            RemoveFromCache();
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~SupportData()
        {
            Dispose(false);
        }
    }
}
