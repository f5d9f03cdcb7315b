/*
 * Wraps a native edge-data object and gives it managed storage. AllocateArrays reads the edge
 * configuration, creates pinned int arrays for edge ids and the connectivity table sized from it,
 * and registers their addresses with the native object. EdgeIds and ConnectivityTable return those
 * same arrays and are null until allocation. Dispose frees the arrays and calls RemoveFromCache.
 */
using System;
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Mesh.RomObjects
{
    internal sealed class EdgeData : RomObject, IDisposable
    {
        private bool _disposed;

        /// <summary>
        /// Set only after both buffers are registered, so a repeat AllocateArrays call returns
        /// early and keeps the buffers whose addresses the native side already holds.
        /// </summary>
        private bool _isAllocated;

        private PinnedArray<int> _edgeIds;

        private PinnedArray<int> _connectivityTable;

        public EdgeData(IntPtr ptr)
            : base(ptr)
        {
        }

        internal EdgeDataCfg Configuration
        {
            get
            {
                // Every read asks the native object for its configuration pointer again and wraps
                // it; no configuration is kept in a field.
                var cfgPtr = DoCallRet(Wrapper.RomEdgeDataGetConfiguration);
                return GetObjectWrapper<EdgeDataCfg>(cfgPtr);
            }
        }

        internal PinnedArray<int> EdgeIds
        {
            get { return _edgeIds; }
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

            EdgeDataCfg cfg = Configuration;
            // Both lengths come from the configuration, so a Count of 12 yields a 12-slot id
            // array; the table length is the configured ConnectivityTableSize and is not derived
            // from Count.
            _edgeIds = new PinnedArray<int>((int) cfg.Count);
            _connectivityTable = new PinnedArray<int>((int) cfg.ConnectivityTableSize);

            DoCall(Wrapper.RomEdgeDataSetIds, _edgeIds.AddrOfPinnedArray);
            DoCall(Wrapper.RomEdgeDataSetConnectivityTable, _connectivityTable.AddrOfPinnedArray);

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
                if (_edgeIds != null)
                {
                    _edgeIds.Dispose();
                }

                if (_connectivityTable != null)
                {
                    _connectivityTable.Dispose();
                }
            }

            // Runs on both the Dispose and finalizer paths, while the managed buffers are freed
            // only when disposing is true.
            RemoveFromCache();

            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~EdgeData()
        {
            Dispose(false);
        }
    }
}
