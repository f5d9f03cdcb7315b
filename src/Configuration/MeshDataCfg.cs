using System;

using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Internal;
using Melmedex.Rom.Interop.Interfaces.Common;

namespace Melmedex.Rom.Interop.Configuration
{
    /// <summary>
    /// Configuration used to create a <see cref="Mesh.RomObjects.MeshData"/>.
    /// </summary>
    public sealed class MeshDataCfg : Configuration, IPersistable, IDisposable
    {
        #region Attributes

        /// <summary>
        /// Indicates the release status of the unmanaged library's objects.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Indicates the release status of the unmanaged library's objects.
        /// </summary>
        private readonly bool _mustCallRelease;

        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// This creates new configuration (non-managed).
        /// </summary>
        public MeshDataCfg() : base(Build())
        {
            // This instance is owned because it was built by the factory through Build, so Dispose
            // releases it.
            _mustCallRelease = true;
        }

        /// <summary>
        /// This wraps a pointer the instance does not own. Dispose removes it from the cache but
        /// never calls the factory release.
        /// </summary>
        private MeshDataCfg(IntPtr ptr) : base(ptr)
        {
            _mustCallRelease = false;
        }

        #endregion

        #region Methods and Properties

        /// <summary>
        /// Adds a region to the mesh configuration.
        /// </summary>
        public RegionCfg AddRegion()
        {
            // Returns the wrapper for the new region so its settings can be filled in directly.
            return BuildAsMember<RegionCfg>(Wrapper.RomMeshDataCfgAddRegion);
        }

        /// <summary>
        /// Gets the element data configuration.
        /// </summary>
        public ElementDataCfg ElementDataCfg
        {
            // Every read calls the native configure function again and nothing is cached in this
            // class, so store the result when setting several values.
            get { return BuildAsMember<ElementDataCfg>(Wrapper.RomMeshDataCfgConfigureElementData); }
        }

        /// <summary>
        /// Gets the node data configuration.
        /// </summary>
        public NodeDataCfg NodeDataCfg
        {
            get { return BuildAsMember<NodeDataCfg>(Wrapper.RomMeshDataCfgConfigureNodeData); }
        }

        /// <summary>
        /// Gets the edge data configuration.
        /// </summary>
        public EdgeDataCfg EdgeDataCfg
        {
            get { return BuildAsMember<EdgeDataCfg>(Wrapper.RomMeshDataCfgConfigureEdgeData); }
        }

        /// <summary>
        /// Gets the face data configuration.
        /// </summary>
        public FaceDataCfg FaceDataCfg
        {
            get { return BuildAsMember<FaceDataCfg>(Wrapper.RomMeshDataCfgConfigureFaceData); }
        }

        /// <summary>
        /// Gets a container with mesh settings.
        /// </summary>
        public Container<RegionCfg> RegionCfgs
        {
            get
            {
                // The container is fetched anew on every read; the same applies to SupportCfgs.
                IntPtr ptr = DoCallRet(Wrapper.RomMeshDataCfgGetRegionCfgs);
                return GetObjectWrapper<Container<RegionCfg>>(ptr);
            }
        }

        /// <summary>
        /// Gets a container with mesh settings.
        /// </summary>
        public Container<SupportCfg> SupportCfgs
        {
            get
            {
                IntPtr ptr = DoCallRet(Wrapper.RomMeshDataCfgGetSupportCfgs);
                return GetObjectWrapper<Container<SupportCfg>>(ptr);
            }
        }

        /// <summary>
        /// Gets a support configuration identified by a ID.
        /// </summary>
        /// <param name="supportId">Set of supports (e.g. Element, Vertex, …).</param>
        public SupportCfg GetSupportCfg(string supportId)
        {
            // supportId is passed to the native lookup as is, with no validation in this class.
            IntPtr ptr = DoCallRet(Wrapper.RomMeshDataCfgGetSupportCfg, supportId);
            return GetObjectWrapper<SupportCfg>(ptr);
        }

        /// <summary>
        /// Gets or sets a mesh unit.
        /// </summary>
        public string Unit
        {
            get { return RetToString(Wrapper.RomMeshDataCfgGetUnit(Ptr), false); }
            set { DoCall(Wrapper.RomMeshDataCfgSetUnit, value); }
        }

        /// <summary>
        /// Gets the state of the mesh in this configuration.
        /// </summary>
        public MeshState MeshState
        {
            // This property is read-only here, because no setter is exposed.
            get { return DoCallRet(Wrapper.RomMeshDataCfgGetMeshState); }
        }

        #endregion

        #region Destructor

        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls, or the finalizer after Dispose, return here.
            if (_disposed)
            {
                return;
            }

            // Call Release function only for objects created by factory
            if (_mustCallRelease)
            {
                // Only owned objects are released; a wrapped pointer is never passed to the
                // factory release.
                DoCall(Wrapper.RomFactoryRelease);
            }

            RemoveFromCache();
            _disposed = true;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing or
        /// resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            // This prevents the finalizer from running Dispose a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizer.
        /// </summary>
        ~MeshDataCfg()
        {
            // This is reached only when Dispose was not called before collection.
            Dispose(false);
        }

        #endregion

        #region IPersistable interface

        /// <inheritdoc/>
        public void Save(string filename)
        {
            // Persistence uses the shared persistable native calls, the same ones GofEvaluationCfg
            // uses.
            DoCall(Wrapper.RomPersistableSave, filename);
        }

        /// <inheritdoc/>
        public void Resume(string filename)
        {
            DoCall(Wrapper.RomPersistableResume, filename);
        }

        /// <inheritdoc/>
        public int GetHash()
        {
            return DoCallRet(Wrapper.RomPersistableGetHash);
        }

        #endregion

        private static IntPtr Build()
        {
            // A base-constructor argument cannot use instance members, so the factory call lives
            // in a static helper.
            return BuildWithFactory(Wrapper.RomFactoryCreateMeshDataCfg);
        }
    }
}
