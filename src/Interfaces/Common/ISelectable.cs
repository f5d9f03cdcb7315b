namespace Melmedex.Rom.Interop.Interfaces.Common
{
/// <summary> a boolean mixin defining a selectable object. </summary>
public interface ISelectable
{
    /// <summary> Indicates if this design point is selected. </summary>
    bool IsEnabled { get; }

    /// <summary> Indicates if this design point is not selected. </summary>
    bool IsDisabled { get; }

    /// <summary> Select this design point. </summary>
    void Enable();

    /// <summary> Deselect this design point. </summary>
    void Disable();
}
}
