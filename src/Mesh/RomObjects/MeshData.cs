/*
 * Represents a whole native mesh and ties together its element, face, edge and node data, its
 * supports, regions and optional exterior mesh. The two internal constructors create the native
 * object through the factory, mark it as owned and initialize it from a configuration or from a
 * file; the private one only wraps an existing pointer. Element, face, edge and node sub-objects
 * are fetched lazily on first property read. AllocateArrays makes each of them allocate its
 * buffers and collects supports and, when an exterior mesh exists, regions. Dispose tears the
 * children down before releasing an owned native object.
 */
using System;
using System.Collections.Generic;
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Mesh.RomObjects
{
    internal sealed class MeshData : Persistable, IDisposable
    {
        private bool _disposed;

        /// <summary>
        /// True only for objects created through the factory here; it decides whether Dispose calls
        /// RomFactoryRelease, so a wrapper of an existing pointer never releases it.
        /// </summary>
        private readonly bool _mustCallRelease;

        private bool _isAllocated;

        /// <summary>
        /// Starts as an empty list so Dispose can loop over it even when PinRegionDatas never ran.
        /// </summary>
        private List<RegionData> _regionDatas = new List<RegionData>(0);

        private ElementData _elemData;

        private FaceData _faceData;

        private EdgeData _edgeData;

        private NodeData _nodeData;

        private RegionData _exteriorMesh;

        /// <summary>
        /// Null until AllocateArrays runs; Dispose checks for that.
        /// </summary>
        private List<SupportData> _supportDatas;

        internal MeshData(MeshDataCfg cfg)
            : this(Build())
        {
            // The private constructor sets this to false first; this assignment overrides it
            // because the native object came from the factory.
            _mustCallRelease = true;
            Initialize(cfg);
        }

        internal MeshData(string romMeshFilePath)
            : this(Build())
        {
            _mustCallRelease = true;
            InitializeFromBinaryFile(romMeshFilePath);
        }

        private MeshData(IntPtr ptr)
            : base(ptr)
        {
            _mustCallRelease = false;
        }

        internal MeshDataCfg Configuration
        {
            get
            {
                var cfgPtr = DoCallRet(Wrapper.RomMeshDataGetConfiguration);
                return GetObjectWrapper<MeshDataCfg>(cfgPtr);
            }
        }

        internal ElementData ElementData
        {
            // Built on first read and kept in the field, so later reads and Dispose see the same
            // wrapper.
            get { return _elemData ?? (_elemData = BuildAsMember<ElementData>(Wrapper.RomMeshDataGetMutableElementData)); }
        }

        internal NodeData NodeData
        {
            get { return _nodeData ?? (_nodeData = BuildAsMember<NodeData>(Wrapper.RomMeshDataGetMutableNodeData)); }
        }

        internal EdgeData EdgeData
        {
            get { return _edgeData ?? (_edgeData = BuildAsMember<EdgeData>(Wrapper.RomMeshDataGetMutableEdgeData)); }
        }

        internal FaceData FaceData
        {
            get { return _faceData ?? (_faceData = BuildAsMember<FaceData>(Wrapper.RomMeshDataGetMutableFaceData)); }
        }

        internal RegionData ExteriorMesh
        {
            get { return _exteriorMesh; }
        }

        internal IReadOnlyList<SupportData> SupportDatas
        {
            get { return _supportDatas; }
        }

        internal IReadOnlyList<RegionData> RegionDatas
        {
            get { return _regionDatas; }
        }

        internal bool HasExteriorMesh
        {
            // Asked from the native object at every read rather than stored.
            get { return DoCallRet(Wrapper.RomMeshDataHasExteriorMesh); }
        }

        internal void AllocateArrays()
        {
            if (_isAllocated)
            {
                return;
            }

            ElementData.AllocateArrays();
            FaceData.AllocateArrays();
            EdgeData.AllocateArrays();
            NodeData.AllocateArrays();
            PinSupportArrays();

            // HasExteriorMesh is checked only here; because the _isAllocated guard stops later
            // runs, an exterior mesh reported only after the first call never gets its regions or
            // arrays pinned.
            if (HasExteriorMesh)
            {
                PinRegionDatas();
                _exteriorMesh = BuildAsMember<RegionData>(Wrapper.RomMeshDataGetMutableExteriorMesh);
                // Reads the field assigned just above, so that assignment has to precede this
                // call.
                ExteriorMesh.AllocateArrays();
            }

            _isAllocated = true;
        }

        internal void BuildExteriorMesh()
        {
            // Only triggers the native build; nothing on the managed side is allocated or stored.
            DoCall(Wrapper.RomMeshDataBuildExteriorMesh);
        }

        private void Initialize(MeshDataCfg cfg)
        {
            DoCall(Wrapper.RomMeshDataInitialize, cfg.Ptr);
        }

        private void InitializeFromBinaryFile(string romMeshFilePath)
        {
            DoCall(Wrapper.RomMeshDataInitializeFromFile, romMeshFilePath);
        }

        private void PinSupportArrays()
        {
            var cPtr = DoCallRet(Wrapper.RomMeshDataGetSupportDatas);
            // The container's Count sizes the list up front; each support is added as enumerated,
            // without allocating arrays of its own here.
            var container = GetObjectWrapper<Container<SupportData>>(cPtr);
            _supportDatas = new List<SupportData>(container.Count);

            foreach (SupportData support in container)
            {
                _supportDatas.Add(support);
            }
        }

        private void PinRegionDatas()
        {
            var cPtr = DoCallRet(Wrapper.RomMeshDataGetRegionDatas);
            var container = GetObjectWrapper<Container<RegionData>>(cPtr);
            _regionDatas = new List<RegionData>(container.Count);

            foreach (RegionData region in container)
            {
                _regionDatas.Add(region);
                // Unlike supports, each region allocates its arrays as it is added.
                region.AllocateArrays();
            }
        }

        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                if (_elemData != null)
                {
                    _elemData.Dispose();
                }

                if (_faceData != null)
                {
                    _faceData.Dispose();
                }

                if (_edgeData != null)
                {
                    _edgeData.Dispose();
                }

                if (_nodeData != null)
                {
                    _nodeData.Dispose();
                }

                if (_exteriorMesh != null)
                {
                    _exteriorMesh.Dispose();
                }

                foreach (RegionData region in _regionDatas)
                {
                    region.Dispose();
                }

                if (_supportDatas != null)
                {
                    foreach (SupportData support in _supportDatas)
                    {
                        if (support != null)
                        {
                            support.Dispose();
                        }
                    }
                }
            }

            // Runs on both dispose and finalizer paths, after the children have been disposed on
            // the disposing path.
            if (_mustCallRelease)
            {
                DoCall(Wrapper.RomFactoryRelease);
            }

            RemoveFromCache();

            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~MeshData()
        {
            Dispose(false);
        }

        private static IntPtr Build()
        {
            return BuildWithFactory(Wrapper.RomFactoryCreateMeshData);
        }
    }
}
