/*
 * Wraps a native face-data object and supplies it with managed buffers. AllocateArrays reads the
 * face configuration, creates pinned int arrays for face ids and the face connectivity table, and
 * passes each address to the native object. A third buffer for connectivity to elements is created
 * and registered only when the configuration asks for a non-zero size. The buffer properties
 * return those same arrays and are null before allocation; Dispose frees whichever exist and calls
 * RemoveFromCache.
 */
using System;
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Mesh.RomObjects
{
    internal sealed class FaceData : RomObject, IDisposable
    {
        private bool _disposed;

        private bool _isAllocated;

        private PinnedArray<int> _faceIds;

        private PinnedArray<int> _connectivityTable;

        /// <summary>
        /// Stays null when ConnectivityToElementSize is 0, so ConnectivityToElement can be null
        /// even after allocation.
        /// </summary>
        private PinnedArray<int> _connecToElement;

        public FaceData(IntPtr ptr)
            : base(ptr)
        {
        }

        internal FaceDataCfg Configuration
        {
            get
            {
                var cfgPtr = DoCallRet(Wrapper.RomFaceDataGetConfiguration);
                return GetObjectWrapper<FaceDataCfg>(cfgPtr);
            }
        }

        internal PinnedArray<int> FaceIds
        {
            get { return _faceIds; }
        }

        internal PinnedArray<int> ConnectivityTable
        {
            get { return _connectivityTable; }
        }

        internal PinnedArray<int> ConnectivityToElement
        {
            get { return _connecToElement; }
        }

        internal void AllocateArrays()
        {
            if (_isAllocated)
            {
                return;
            }

            FaceDataCfg cfg = Configuration;
            _faceIds = new PinnedArray<int>((int) cfg.Count);
            _connectivityTable = new PinnedArray<int>((int) cfg.ConnectivityTableSize);

            DoCall(Wrapper.RomFaceDataSetIds, _faceIds.AddrOfPinnedArray);
            DoCall(Wrapper.RomFaceDataSetConnectivityTable, _connectivityTable.AddrOfPinnedArray);

            // Example: a size of 0 skips this block and registers no buffer with the native side;
            // a size of 8 creates and registers an 8-slot array.
            if (cfg.ConnectivityToElementSize > 0)
            {
                _connecToElement = new PinnedArray<int>((int) cfg.ConnectivityToElementSize);
                DoCall(Wrapper.RomFaceDataSetConnectivityToElement, _connecToElement.AddrOfPinnedArray);
            }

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
                if (_faceIds != null)
                {
                    _faceIds.Dispose();
                }

                if (_connectivityTable != null)
                {
                    _connectivityTable.Dispose();
                }

                // Needed because this buffer may never have been created.
                if (_connecToElement != null)
                {
                    _connecToElement.Dispose();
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

        ~FaceData()
        {
            Dispose(false);
        }
    }
}
