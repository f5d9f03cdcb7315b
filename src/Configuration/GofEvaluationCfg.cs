using System;

using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Internal;
using Melmedex.Rom.Interop.Interfaces.Common;

namespace Melmedex.Rom.Interop.Configuration
{
    /// <summary>
    /// GoFEvaluationConfiguration interface allows to customize configuration of GoFEvaluation objects.
    /// </summary>
    public sealed class GofEvaluationCfg : Configuration, IPersistable, IDisposable
    {
        #region Constructors

        /// <summary>
        /// Constructor that creates a new configuration.
        /// </summary>
        public GofEvaluationCfg() : base(BuildWithFactory(Wrapper.RomFactoryCreateGofEvaluationConfiguration))
        {
            // This instance was built by the factory, so Dispose must release it.
            _mustCallRelease = true;
        }

        /// <summary>
        /// This wraps an existing native object that the instance does not own, so Dispose skips
        /// the factory release.
        /// </summary>
        private GofEvaluationCfg(IntPtr ptr) : base(ptr)
        {
            _mustCallRelease = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Allows to set the path to the project file (xml format).
        /// If setting "" then no project is used.
        /// If a project is set, then the project prevails over all the other configurations
        /// </summary>
        public string ProjectFilePath
        {
            get { return RetToString(Wrapper.RomGofEvaluationCfgGetProjectFilePath(Ptr), false); }
            set { DoCall(Wrapper.RomGofEvaluationCfgSetProjectFilePath, value); }
        }

        /// <summary>
        /// Allows setting the path to the SnapshotCache file (bin format).
        /// If setting "" then no SnapshotCache is used.
        /// </summary>
        public string SnapshotCacheFilePath
        {
            get { return RetToString(Wrapper.RomGofEvaluationCfgGetSnapshotCacheFilePath(Ptr), false); }
            set { DoCall(Wrapper.RomGofEvaluationCfgSetSnapshotCacheFilePath, value); }
        }

        /// <summary>
        /// Allows setting the path to the generic simulation results file (gof format).
        /// If setting "" then no gof is used.
        /// </summary>
        public string GofFilePath
        {
            get { return RetToString(Wrapper.RomGofEvaluationCfgGetGofFilePath(Ptr), false); }
            set { DoCall(Wrapper.RomGofEvaluationCfgSetGofFilePath, value); }
        }

        #endregion

        /// <inheritdoc/>
        public void Save(string filename)
        {
            // Save, Resume and GetHash go through the shared persistable native entry points, the
            // same ones MeshDataCfg uses.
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

        #region IDisposable implementation

        /// <summary>
        /// Indicates the release status of the unmanaged library's objects.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Indicates the release status of the unmanaged library's objects.
        /// </summary>
        private readonly bool _mustCallRelease;

        private void Dispose(bool disposing)
        {
            // This guard makes repeated Dispose calls, or the finalizer after an explicit Dispose,
            // do nothing.
            if (_disposed)
            {
                return;
            }

            // Call Release function only for objects created by factory
            if (_mustCallRelease)
            {
                // Only instances created by this wrapper are released; releasing a wrapped pointer
                // would release an object this wrapper does not own.
                DoCall(Wrapper.RomFactoryRelease);
            }

            // RemoveFromCache runs whether or not the release above happened, for both owned and
            // wrapped instances.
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

            // After explicit disposal the finalizer has nothing left to do, so it is suppressed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizer.
        /// </summary>
        ~GofEvaluationCfg() 
        {
            // This runs only when Dispose was never called, since Dispose suppresses finalization.
            Dispose(false);
        }

        #endregion
    }
}
