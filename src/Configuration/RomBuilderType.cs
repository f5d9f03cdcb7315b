namespace Melmedex.Rom.Interop.Configuration
{
/// <summary> RomBuilderType defines what type of RomBuilder is being requested (Surrogate or surrogate with refinement)</summary>
public enum RomBuilderType
{
    /// <summary> Used if we don't know what type of Rom Builder we have</summary>
    UNKNOWN_ROMBUILDER_TYPE = 0,
    /// <summary> RomBuilder as a SVD_SURROGATE builder</summary>
    SVD_SURROGATE = 1,
    /// <summary> RomBuilder as a SVD_SURROGATE_WITH_REFINEMENT builder</summary>
    SVD_SURROGATE_WITH_REFINEMENT = 2
}
}
