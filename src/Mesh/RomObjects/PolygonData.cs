/*
 * Wraps a native polygon-data object. AllocateArrays reads the polygon configuration, creates
 * pinned int arrays for ids and the connectivity table sized from its Count and
 * ConnectivityTableSize, and registers their addresses with the native object. The ids buffer is
 * registered through RomPolygonDataSetIds and is exposed as ElementIds. Both properties are null
 * until allocation; Dispose frees the buffers and calls RemoveFromCache.
 */
using System;
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Mesh.RomObjects
{
    internal sealed class PolygonData : RomObject, IDisposable
    {
        private bool _disposed;

        private bool _isAllocated;

        private PinnedArray<int> _elementIds;

        private PinnedArray<int> _connectivityTable;

        private PolygonData(IntPtr ptr)
            : base(ptr)
        {
        }

        internal PolygonDataCfg Configuration
        {
            get
            {
                var cfgPtr = DoCallRet(Wrapper.RomPolygonDataGetConfiguration);
                return GetObjectWrapper<PolygonDataCfg>(cfgPtr);
            }
        }

        internal PinnedArray<int> ElementIds
        {
            get { return _elementIds; }
        }

        internal PinnedArray<int> ConnectivityTable
        {
            get { return _connectivityTable; }
        }

        internal void AllocateArrays()
        {
            if (_isAllocated)
            {
                return;
            }

            PolygonDataCfg cfg = Configuration;
            // Example: a Count of 3 and a ConnectivityTableSize of 9 give a 3-slot id array and a
            // 9-slot table.
            _elementIds = new PinnedArray<int>((int) cfg.Count);
            _connectivityTable = new PinnedArray<int>((int) cfg.ConnectivityTableSize);

            DoCall(Wrapper.RomPolygonDataSetIds, _elementIds.AddrOfPinnedArray);
            DoCall(Wrapper.RomPolygonDataSetConnectivityTable, _connectivityTable.AddrOfPinnedArray);

            _isAllocated = true;
        }

        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            // Buffers are freed only on the Dispose path; the finalizer path just calls
            // RemoveFromCache.
            if (disposing)
            {
                if (_elementIds != null)
                {
                    _elementIds.Dispose();
                }

                if (_connectivityTable != null)
                {
                    _connectivityTable.Dispose();
                }
            }

            RemoveFromCache();

            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~PolygonData()
        {
            Dispose(false);
        }
    }
}
