/*
 * Holds an element's id and integer type code, plus a connectivity offset and length.
 */
namespace Melmedex.Rom.Interop.Mesh.Shared
{
  public struct SharedElement
  {
    public int Id;
    public int Type;
    public int ConnectivityOffset;
    public int ConnectivityLength;
  }
}
