namespace Melmedex.Rom.Interop.Configuration
{
/// <summary> SupportEntityType defines what type a Support Entity is</summary>
public enum SupportEntityType
{
    ///<summary> Unidentified type of support entity </summary>
    UnknownSupportEntityType = 0,

    ///<summary> Nodal support entity </summary>
    Node = 1,

    ///<summary> Element support entity</summary>
    Element = 2,

    ///<summary> Face support entity</summary>
    Face = 3,

    ///<summary>Edge support entity </summary>
    Edge = 4
}
}
