/*
 * Wraps a native node-data object and gives it managed storage. AllocateArrays reads the node
 * configuration, creates a pinned int array for node ids and a pinned double array for
 * coordinates, and registers both addresses with the native object. NodeIds and NodeCoordinates
 * return those arrays and are null before allocation. Dispose frees them and calls
 * RemoveFromCache.
 */
using System;
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Mesh.RomObjects
{
    internal sealed class NodeData : RomObject, IDisposable
    {
        private bool _disposed;

        private bool _isAllocated;

        private PinnedArray<int> _nodeIds;

        private PinnedArray<double> _nodeCoordinates;

        private NodeData(IntPtr ptr)
            : base(ptr)
        {
        }

        internal NodeDataCfg Configuration
        {
            get
            {
                var cfgPtr = DoCallRet(Wrapper.RomNodeDataGetConfiguration);
                return GetObjectWrapper<NodeDataCfg>(cfgPtr);
            }
        }

        internal PinnedArray<int> NodeIds
        {
            get { return _nodeIds; }
        }

        internal PinnedArray<double> NodeCoordinates
        {
            get { return _nodeCoordinates; }
        }

        internal void AllocateArrays()
        {
            if (_isAllocated)
            {
                return;
            }

            NodeDataCfg cfg = Configuration;
            _nodeIds = new PinnedArray<int>((int) cfg.Count);
            // The coordinate length comes from CoordinateTableSize rather than from Count, so it
            // is taken as configured and not computed here.
            _nodeCoordinates = new PinnedArray<double>((int) cfg.CoordinateTableSize);

            DoCall(Wrapper.RomNodeDataSetIds, _nodeIds.AddrOfPinnedArray);
            DoCall(Wrapper.RomNodeDataSetCoordinateTable, _nodeCoordinates.AddrOfPinnedArray);

            // Set last, after both addresses are registered, so a repeat call returns early and
            // keeps the registered buffers.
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
                if (_nodeIds != null)
                {
                    _nodeIds.Dispose();
                }

                if (_nodeCoordinates != null)
                {
                    _nodeCoordinates.Dispose();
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

        ~NodeData()
        {
            Dispose(false);
        }
    }
}
