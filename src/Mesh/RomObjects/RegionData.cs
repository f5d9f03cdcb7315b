/*
 * Wraps a native region object and builds managed wrappers for its node, edge, face and element
 * data. It also builds an optional exterior mesh, which is itself a RegionData allocated the same
 * way. The data properties only return fields set by AllocateArrays, so they stay null until it
 * has run. Dispose releases the child wrappers and removes this object from the cache.
 */
using System;
using Melmedex.Rom.Interop.Internal;
using Melmedex.Rom.Interop.Common;

namespace Melmedex.Rom.Interop.Mesh.RomObjects
{
    internal sealed class RegionData : RomObject, IDisposable
    {
        private bool _disposed;
        private bool _isAllocated;

        private NodeData _nodeData;
        private EdgeData _edgeData;
        private FaceData _faceData;
        private ElementData _elemData;
        private RegionData _exteriorMesh;

        public RegionData(IntPtr ptr) : base(ptr) { }

        public string Id
        {
            get
            {
                return RetToString(DoNoThrowCall(Wrapper.RomRegionDataGetSolverId), false);
            }
        }

        internal NodeData NodeData
        {
            get { return _nodeData; }
        }

        internal EdgeData EdgeData
        {
            get { return _edgeData; }
        }

        internal FaceData FaceData
        {
            get { return _faceData; }
        }

        internal ElementData ElementData
        {
            get { return _elemData; }
        }

        internal RegionData ExteriorMesh
        {
            get { return _exteriorMesh; }
        }

        internal void AllocateArrays()
        {
            // Repeated calls return at once, so child wrappers are not built twice.
            if (_isAllocated) return;

            _nodeData = BuildAsMember<NodeData>(Wrapper.RomRegionDataGetMutableNodeData);
            _nodeData.AllocateArrays();

            _edgeData = BuildAsMember<EdgeData>(Wrapper.RomRegionDataGetMutableEdgeData);
            _edgeData.AllocateArrays();

            _faceData = BuildAsMember<FaceData>(Wrapper.RomRegionDataGetMutableFaceData);
            _faceData.AllocateArrays();

            _elemData = BuildAsMember<ElementData>(Wrapper.RomRegionDataGetMutableElementData);
            _elemData.AllocateArrays();

            // The native side reports whether an exterior mesh exists. Without one, ExteriorMesh
            // stays null.
            bool hasExteriorMesh = DoCallRet(Wrapper.RomRegionDataHasExteriorMesh);

            if (hasExteriorMesh)
            {
                _exteriorMesh = BuildAsMember<RegionData>(Wrapper.RomRegionDataGetMutableExteriorMesh);
                // The nested region allocates its own children in turn, including any exterior
                // mesh of its own.
                ExteriorMesh.AllocateArrays();
            }

            // Set only after every child has been built. If one throws, a later call starts again
            // from the node data.
            _isAllocated = true;
        }

        private void Dispose(bool disposing)
        {
            if (_disposed) return;

            // Child wrappers are disposed only on an explicit Dispose. The finalizer path skips
            // them and only removes this object from the cache.
            if (disposing)
            {
                var nodeData = NodeData;
                if (nodeData != null) { nodeData.Dispose(); }

                var edgeData = EdgeData;
                if (edgeData != null) { edgeData.Dispose(); }

                var faceData = FaceData;
                if (faceData != null) { faceData.Dispose(); }

                var elemData = ElementData;
                if (elemData != null) { elemData.Dispose(); }

                var exteriorMesh = ExteriorMesh;
                if (exteriorMesh != null) { exteriorMesh.Dispose(); }
            }

            // Runs on both the explicit and the finalizer path, and the flag then makes any later
            // call a no-op.
            RemoveFromCache();
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~RegionData()
        {
            Dispose(false);
        }
    }
}
