/*
 * Internal node record: an id, a coordinates offset, and an elements offset with a count.
 */
namespace Melmedex.Rom.Interop.Mesh.Shared
{
  internal struct SharedNode
  {
    public int Id;
    public int CoordinatesOffset;
    public int ElementsOffset;
    public int ElementsCount;
  }
}
