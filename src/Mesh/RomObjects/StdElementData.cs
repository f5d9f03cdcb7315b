/*
 * Allocates three pinned int arrays sized from the native configuration: element ids and element
 * types with Count entries each, and a connectivity table with ConnectivityTableSize entries. It
 * then passes their addresses to the native element data. The arrays stay null until
 * AllocateArrays runs. Dispose frees them and removes the wrapper from the cache.
 */
using System;

using Melmedex.Rom.Interop.Internal;
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Configuration;

namespace Melmedex.Rom.Interop.Mesh.RomObjects
{
    internal sealed class StdElementData : RomObject, IDisposable
    {
        private bool _disposed;
        private bool _isAllocated;

        private PinnedArray<int> _elementIds;
        private PinnedArray<int> _elementTypes;
        private PinnedArray<int> _connectivityTable;

        private StdElementData(IntPtr ptr) : base(ptr) { }

        internal StdElementDataCfg Configuration
        {
            get
            {
                // The configuration is fetched from the native side on every read, so
                // AllocateArrays reads it once into a local and uses that copy for all three
                // sizes.
                var cfgPtr = DoCallRet(Wrapper.RomStdElementDataGetConfiguration);
                return GetObjectWrapper<StdElementDataCfg>(cfgPtr);
            }
        }

        internal PinnedArray<int> ElementIds
        {
            get { return _elementIds; }
        }

        internal PinnedArray<int> ElementTypes
        {
            get { return _elementTypes; }
        }

        internal PinnedArray<int> ConnectivityTable
        {
            get { return _connectivityTable; }
        }

        internal void AllocateArrays()
        {
            if (_isAllocated) return;

            var cfg = Configuration;

            _elementIds = new PinnedArray<int>((int)cfg.Count);
            _elementTypes = new PinnedArray<int>((int)cfg.Count);
            // The connectivity table has its own size from the configuration, separate from the
            // element count.
            _connectivityTable = new PinnedArray<int>((int)cfg.ConnectivityTableSize);

            // All three arrays are created before any address is registered. Each address is taken
            // from a pinned array, so it does not move while that array is alive.
            DoCall(Wrapper.RomStdElementDataSetIds, _elementIds.AddrOfPinnedArray);
            DoCall(Wrapper.RomStdElementDataSetTypes, _elementTypes.AddrOfPinnedArray);
            DoCall(Wrapper.RomStdElementDataSetConnectivityTable, _connectivityTable.AddrOfPinnedArray);

            // Set only after all three addresses are registered. A failure earlier lets a later
            // call allocate again.
            _isAllocated = true;
        }

        private void Dispose(bool disposing)
        {
            if (_disposed) return;

            if (disposing)
            {
                // Each array is checked for null because Dispose can run before AllocateArrays.
                if (_elementIds != null) { _elementIds.Dispose(); }
                if (_elementTypes != null) { _elementTypes.Dispose(); }
                if (_connectivityTable != null) { _connectivityTable.Dispose(); }
            }

            RemoveFromCache();
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~StdElementData()
        {
            Dispose(false);
        }
    }
}
