namespace Melmedex.Rom.Interop.Configuration
{
/// <summary>Accuracy control type enumeration.</summary>
public enum RomAccuracyControlType
{
    /// <summary>Not defined accuracy control type.</summary>
    UnknownAccuracyControlType = 0,

    /// <summary>The accuracy is controlled be the mode count.</summary>
    ModeCount,

    /// <summary>The accuracy is controlled by the Maximum Allowable Error.</summary>
    MaxRelativeError
}
}
