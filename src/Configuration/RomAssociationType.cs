namespace Melmedex.Rom.Interop.Configuration
{
/// <summary>How points are written in the DE scheme and in its outputs.</summary>
public enum RomAssociationType
{
/// <summary>Not defined association point type.</summary>
  UnknownRomAssociationType = 0,

/// <summary>Global points are the points configured in the project's parameters.</summary>
  Global,

/// <summary>Local points are the ones added when several outputs need several sets of parameters. Also called an Extra DOE. Inputs are associated with their corresponding outputs sub-table. They are value-based rather than index-based.</summary>
  Local
}
}
