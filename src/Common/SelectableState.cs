namespace Melmedex.Rom.Interop.Common
{
/// <summary> Denotes the current selectable state of an object. </summary>
public enum SelectableState
{
    /// <summary> Denotes if an object is Enabled </summary>
    Enabled,
    /// <summary> Denotes if an object is Disabled </summary>
    Disabled
}
}
