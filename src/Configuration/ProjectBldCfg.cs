namespace Melmedex.Rom.Interop.Configuration
{
    using Melmedex.Rom.Interop.Common;
    using Melmedex.Rom.Interop.Interfaces.Common;
    using Melmedex.Rom.Interop.Internal;
    using System;
    using System.Linq;
    using M = Melmedex.Rom.Interop.Internal.Wrapper;

    /// <summary>
    /// Describes and sets a project builder configuration.
    /// Project builder configuration is a container for two main configurations: the complete project configuration
    /// and the ROM builder configuration. The project and ROM builder configuration can be set independently.
    /// The project builder configuration encapsulates a ROM builder configuration.
    /// </summary>
    public sealed class ProjectBldCfg : Configuration, IDisposable, IPersistable
    {
        /// <summary>
        /// Set after the first full run, so later Dispose calls and the finalizer do nothing.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// True only for a configuration made here through the factory. One wrapped from a library
        /// pointer is never released here.
        /// </summary>
        private readonly bool _mustCallRelease;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ProjectBldCfg()
            : base(BuildWithFactory(M.RomFactoryCreateProjectBldConfiguration))
        {
            // Made by the factory, so this wrapper owns it and releases it on Dispose or
            // finalization.
            _mustCallRelease = true;
        }

        /// <summary>
        /// Constructor from an existing project builder configuration.
        /// </summary>
        /// <param name="ptr">pointer to the project builder configuration</param>
        private ProjectBldCfg(IntPtr ptr) : base(ptr)
        {
            // Reached by reflection from GetObjectWrapper. The library keeps ownership.
            _mustCallRelease = false;
        }

        /// <summary>
        /// Gets or sets the project configuration.
        /// </summary>
        public ProjectCfg ProjectCfg
        {
            get
            {
                return GetAsMember<ProjectCfg>(M.RomProjectBldCfgGetProjectCfg);
            }
            set
            {
                // value must not be null, since its pointer is read. The library receives only
                // that pointer.
                DoCall<IntPtr>(M.RomProjectBldCfgSetProjectCfg, value.Ptr);
            }
        }

        /// <summary>
        /// Gets or sets the full path to the .project file.
        /// </summary>
        public string ProjectFilePath
        {
            get
            {
                // The path stays owned by the configuration, so it is read without release.
                return RetToString(M.RomProjectBldCfgGetProjectFilePath(Ptr), false);
            }
            set
            {
                DoCall<string>(M.RomProjectBldCfgSetProjectFilePath, value);
            }
        }

        /// <summary>
        /// Gets the ROM builder configuration.
        /// </summary>
        public RomBldCfg RomBldCfg
        {
            get
            {
                return GetAsMember<RomBldCfg>(M.RomProjectBldCfgGetRomBldCfg);
            }
        }

        /// <summary>
        /// Saves the object to a file with path specified in filename.
        /// </summary>
        /// <param name="filename">Path to where the object has to be saved</param>
        public void Save(string filename)
        {
            // Same native call as Persistable.Save. Library errors are thrown as RomException.
            DoCall<string>(M.RomPersistableSave, filename);
        }

        /// <summary>
        /// Resume the object from the file with path specified in filename.
        /// </summary>
        /// <param name="filename"> Path to the file from where the object has to be restored</param>
        public void Resume(string filename)
        {
            DoCall<string>(M.RomPersistableResume, filename);
        }

        /// <summary>
        /// Gets the hash value of the object, used to check if it changed since last save or resume.
        /// </summary>
        /// <returns>The hash value of the object</returns>
        public int GetHash()
        {
            // The explicit type argument picks the generic DoCallRet directly.
            return DoCallRet<int>(M.RomPersistableGetHash);
        }

        /// <summary>
        /// The disposing flag is not read, so the native release also runs from the finalizer.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (_mustCallRelease)
            {
                DoCall(M.RomFactoryRelease);
            }

            // Removed from the cache even when nothing is released, so the pointer no longer maps
            // to this wrapper.
            RemoveFromCache();

            _disposed = true;
        }

        /// <summary>
        /// Releases the resources that are currently used.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs the release for configurations that were never disposed.
        /// </summary>
        ~ProjectBldCfg()
        {
            Dispose(false);
        }
    }
}
