namespace Melmedex.Rom.Interop.Interfaces.Common
{
/// <summary>Interface for persistence of the class.</summary>
public interface IPersistable
{
  /// <summary>Saves the object to a file.</summary>
  /// <param name="filename">Savefile name.</param>
  void Save( string filename );

  /// <summary>Reads the object from a file.</summary>
  /// <param name="filename">Savefile name.</param>
  void Resume( string filename );

  /// <summary> Compute a 32 bits hash based on the value of the object </summary>
  /// <returns> The hash. Return 0 when the hash can't be computed. </returns>
  int GetHash();
}
}
