/*
 * Wraps a native polyhedron-data object. AllocateArrays reads the polyhedron configuration,
 * creates pinned int arrays for ids and the connectivity table, and registers their addresses with
 * the native object through RomPolyhedronDataSetIds and RomPolyhedronDataSetConnectivityTable.
 * ElementIds and ConnectivityTable return those arrays and are null before allocation. Dispose
 * frees them and calls RemoveFromCache.
 */
using System;
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Mesh.RomObjects
{
    internal sealed class PolyhedronData : RomObject, IDisposable
    {
        private bool _disposed;

        private bool _isAllocated;

        private PinnedArray<int> _elementIds;

        private PinnedArray<int> _connectivityTable;

        private PolyhedronData(IntPtr ptr)
            : base(ptr)
        {
        }

        internal PolyhedronDataCfg Configuration
        {
            get
            {
                var cfgPtr = DoCallRet(Wrapper.RomPolyhedronDataGetConfiguration);
                return GetObjectWrapper<PolyhedronDataCfg>(cfgPtr);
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

            PolyhedronDataCfg cfg = Configuration;
            _elementIds = new PinnedArray<int>((int) cfg.Count);
            // The table length is taken from ConnectivityTableSize as configured, independent of
            // Count.
            _connectivityTable = new PinnedArray<int>((int) cfg.ConnectivityTableSize);

            // The native object is handed these addresses, so the arrays must stay undisposed
            // while it uses them.
            DoCall(Wrapper.RomPolyhedronDataSetIds, _elementIds.AddrOfPinnedArray);
            DoCall(Wrapper.RomPolyhedronDataSetConnectivityTable, _connectivityTable.AddrOfPinnedArray);

            _isAllocated = true;
        }

        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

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

            // Marks the object after the cleanup so any later Dispose or finalizer call returns at
            // the guard above.
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~PolyhedronData()
        {
            Dispose(false);
        }
    }
}
