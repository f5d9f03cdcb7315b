namespace Melmedex.Rom.Interop.Configuration
{
/// <summary>Rom type enumeration.</summary>
public enum RomType
{
    /// <summary>Not defined Rom type.</summary>
    UnknownRomType = 0,

    /// <summary>Demo Rom type.</summary>
    DemoRom,

    /// <summary>Sparse reduced basis static structural rom type.</summary>
    SvdDxGarsRom
}
}
