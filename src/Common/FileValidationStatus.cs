namespace Melmedex.Rom.Interop.Common
{
/// <summary>
/// Enum type defining all the possible verifications status for the file validation process.
/// </summary>
public enum FileValidationStatus
{
    ///<summary>File Validation Status: Ok</summary>
  FileStatusOk = 0,

    ///<summary>File Validation Status: issues with generating a meshid file</summary>
  FileStatusInfo = 1,

    ///<summary>File Validation Status: issues with the PyTHON_PATH or PATH environment variables</summary>
  FileStatusWarning = 2,

    ///<summary>File Validation Status: issues with the output zip file . ex) self-contained error.</summary>
  FileStatusError = 3,
}
}
