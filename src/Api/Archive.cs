namespace Melmedex.Rom.Interop.Api
{
using System;
using Common;
using Internal;

/// <summary> Archive is a class that contains all files composing a ROM's archive. </summary>
public sealed class Archive : RomObject, IDisposable
{
    private bool _disposed;
    /// <summary>
    /// True only when this wrapper made the archive through the factory. Wrappers built around a
    /// pointer the library returns never release it.
    /// </summary>
    private readonly bool _mustCallRelease;

    /// <summary> Archive is a class that contains all files composing a ROM's archive. </summary>
    public Archive() : base( Build() ) { _mustCallRelease = true; }
    /// <summary>
    /// Reached only by reflection from GetObjectWrapper, for pointers the library hands out. Such
    /// objects stay owned by the library.
    /// </summary>
    private Archive( IntPtr ptr ) : base( ptr ) { _mustCallRelease = false; }

    #region API Function Wrappers
    /// <summary> Adds a file to the Archive. </summary>
    /// <param name="defaultViewFilePath">Path to the file</param>
    public void AddDefaultView( String defaultViewFilePath ) { DoCall( Wrapper.RomArchiveAddDefaultView, defaultViewFilePath ); }

    /// <summary> Adds a file to the Archive. </summary>
    /// <param name="licenseFilePath">Path to the file</param>
    public void AddLicenseFile( String licenseFilePath ) { DoCall( Wrapper.RomArchiveAddLicenseFile, licenseFilePath ); }

    /// <summary> Adds a file to the Archive. </summary>
    /// <param name="windowsDllFile">Path to the file</param>
    /// <param name="linuxSoFile">Path to the file</param>
    public void AddRomApiFiles( String windowsDllFile, String linuxSoFile ) { DoCall( Wrapper.RomArchiveAddRomApiFiles, windowsDllFile, linuxSoFile ); }

    /// <summary> Adds a file to the Archive. </summary>
    /// <param name="projectFile">Path to the file</param>
    /// <param name="meshFile">Path to the file</param>
    public void AddRomFiles( String projectFile, String meshFile ) { DoCall( Wrapper.RomArchiveAddRomFiles, projectFile, meshFile ); }

    /// <summary> Adds a file to the Archive. </summary>
    /// <param name="solverFile">Path to the file</param>
    public void AddSolverFile( String solverFile ) { DoCall( Wrapper.RomArchiveAddSolverFile, solverFile ); }

    /// <summary> Closes the archive and deletes the temporary folder.</summary>
    public void Close() { DoCall( Wrapper.RomArchiveClose ); }

    /// <summary> Opens an archive and registers the path of the temporary folder.</summary>
    /// <param name="filePath">Path to the archive</param>
    public void Open( String filePath ) { DoCall( Wrapper.RomArchiveOpen, filePath ); }
    #endregion

    #region Getters
    /// <summary> Returns an ArchiveEntry representing the Default View.</summary>
    public ArchiveEntry DefaultView { get { return GetAsMember<ArchiveEntry>( Wrapper.RomArchiveGetDefaultView ); } }

    /// <summary> Returns an ArchiveEntry representing a License File </summary>
    public ArchiveEntry LicenseFile { get { return GetAsMember<ArchiveEntry>( Wrapper.RomArchiveGetLicenseFile ); } }

    /// <summary> Returns an ArchiveEntry representing a Mesh File </summary>
    public ArchiveEntry MeshFile { get { return GetAsMember<ArchiveEntry>( Wrapper.RomArchiveGetMeshFile ); } }

    /// <summary> Returns an ArchiveEntry representing a Project (Rom) File </summary>
    public ArchiveEntry ProjectFile { get { return GetAsMember<ArchiveEntry>( Wrapper.RomArchiveGetProjectFile ); } }

    /// <summary> Returns a collection of solver files associated with the archive. </summary>
    public Container<ArchiveEntry> SolverFiles { get { return GetAsMember<Container<ArchiveEntry>>( Wrapper.RomArchiveGetSolverFiles ); } }

    #endregion

    #region IDispose Implementation

    /// <summary>
    /// Dispose and the finalizer run the same steps. The disposing flag is not read, so the native
    /// release also runs on the finalizer thread.
    /// </summary>
    private void Dispose( bool disposing )
    {
        if( _disposed ) return;
        if( _mustCallRelease )
            DoCall( Wrapper.RomFactoryRelease );
        // Drops the pointer from the wrapper cache, so a new object at the same address does not
        // get this disposed wrapper.
        RemoveFromCache();
        _disposed = true;
    }

    ///<inheritdoc/>
    public void Dispose()
    {
        Dispose( true );
        // Everything the finalizer would do has already run.
        GC.SuppressFinalize( this );
    }

    ///<summary>Class destructor. Releases resources from the API.</summary>
    ~Archive() { Dispose( false ); }

    /// <summary>
    /// Static because it runs inside the base constructor call. A factory error throws RomException
    /// and no wrapper is built.
    /// </summary>
    private static IntPtr Build()
    {
        return BuildWithFactory( Wrapper.RomFactoryCreateArchive );
    }

    #endregion
}


}
