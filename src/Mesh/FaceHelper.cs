using System.Linq;

namespace Melmedex.Rom.Interop.Mesh
{
  /// <summary>
  /// Contains static members to get information about faces and face types.
  /// </summary>
  public static class FaceHelper
  {
    /// <summary>
    /// Returns an element type from the given face's node count.
    /// </summary>
    public static ElementType GetFaceTypeFromNodeCount(int nodeCount)
    {
      // Only 3, 4, 6 and 8 nodes map to fixed face types. Any other count, including zero or a
      // negative count, is treated as a polygon.
      switch (nodeCount)
      {
        case 3:
          return ElementType.Tri3;
        case 4:
          return ElementType.Quad4;
        case 6:
          return ElementType.Tri6;
        case 8:
          return ElementType.Quad8;
        default:
          return ElementType.Polygon;
      }
    }
  }
}
