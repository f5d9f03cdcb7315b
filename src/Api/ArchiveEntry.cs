namespace Melmedex.Rom.Interop.Api
{
using System;
using Common;
using Internal;

/// <summary> ArchiveEntry is a class that represent a file defined as member of an Archive </summary>
public sealed class ArchiveEntry : RomObject
{
    /// <summary>
    /// The constructor is private, so instances cannot be created with new from outside the class.
    /// Each one wraps a native handle passed to the RomObject base.
    /// </summary>
    private ArchiveEntry( IntPtr ptr ) : base( ptr ) { }

    #region API Function Wrappers

    /// <summary> Extract the file associated to a given Archive Entry </summary>
    /// <param name="destinationFolder">Folder where the file will be extracted to</param>
    /// <param name="fileName">The name of the extracted file (including extension)</param>
    /// <returns>Returns the target file name of the extracted file</returns>
    public String Extract( String destinationFolder = "", String fileName = "" )
    {
        // Both strings are passed to the native call unchanged, including the empty defaults.
        // Unlike the getters, this goes through DoCallRet rather than DoNoThrowCall.
        return RetToString( DoCallRet<String, String, IntPtr>( Wrapper.RomArchiveEntryExtract, destinationFolder, fileName ), false );
    }

    #endregion

    #region Getters

    /// <summary> Name of the file that the Archive Entry must contain. Empty if undefined (sometimes the case for the default view). </summary>
    public String FileName { get { return RetToString( DoNoThrowCall<IntPtr>( Wrapper.RomArchiveEntryGetFileName ), false ); } }

    /// <summary> Extension of the file that the Archive Entry must contain. Empty if undefined (sometimes the case for the default view). </summary>
    public String FileExtension { get { return RetToString( DoNoThrowCall<IntPtr>( Wrapper.RomArchiveEntryGetFileExtension ), false ); } }
    #endregion
}
}
