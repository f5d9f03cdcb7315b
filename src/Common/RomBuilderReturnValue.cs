namespace Melmedex.Rom.Interop.Common
{
/// <summary>
/// Enum type defining all the Rom Builder return Values.
/// </summary>
public enum RomBuilderReturnValue
{
    ///<summary>RomBuilderSucceeded: Rom Builder returned with the successful marker</summary> 
  RomBuilderSucceeded = 0,

    ///<summary>UnknownRomBuilderReturnValue: Unknown return value</summary>
  UnknownRomBuilderReturnValue = 1,

    ///<summary>RomBuilderAborted: Rom Builder returned with an aborment value</summary>
  RomBuilderAborted = 2,

    ///<summary>RomBuilderInterrupted: Rom Builder returned because the execution has been interrupted somehow</summary>
  RomBuilderInterrupted = 3,

    ///<summary>RomBuilderExceptionCaugth: Rom Builder returned with an exception caugth</summary>
  RomBuilderExceptionCaugth = 4,

    ///<summary>RomBuilderFailed: Rom Builder returned with a failure case</summary>
  RomBuilderFailed = 5,

    ///<summary>RomBuilderPartiallySucceeded: Rom Builder returned with all the DOE points computed but not the post-processing</summary>
  RomBuilderPartiallySucceeded = 6
}
}
