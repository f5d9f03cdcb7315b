using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Rom.Interop.Mesh
{
  /// <summary>
  /// Contains static members to get information about elements and element types.
  /// </summary>
  public static class ElementHelper
  {
    #region Static properties

    /// <summary>Node counts by element type.</summary>
    public static readonly IReadOnlyDictionary<ElementType, int> NodeCountByType =
      new Dictionary<ElementType, int>
      {
        [ElementType.Point0] =      1,
        [ElementType.Line2] =       2,
        [ElementType.Line3] =       3,
        [ElementType.Beam3] =       3,
        [ElementType.Beam4] =       4,
        [ElementType.Tri3] =        3,
        [ElementType.Tri6] =        6,
        [ElementType.Quad4] =       4,
        [ElementType.Quad8] =       8,
        [ElementType.Tet4] =        4,
        [ElementType.Tet10] =       10,
        [ElementType.Hex8] =        8,
        [ElementType.Hex20] =       20,
        [ElementType.Wedge6] =      6,
        [ElementType.Wedge15] =     15,
        [ElementType.Pyramid5] =    5,
        [ElementType.Pyramid13] =   13,
      };

    /// <summary>Face counts by element type.</summary>
    public static readonly IReadOnlyDictionary<ElementType, int> FaceCountByType =
      new Dictionary<ElementType, int>
      {
        [ElementType.Point0] =    0,
        [ElementType.Line2] =     0,
        [ElementType.Line3] =     0,
        [ElementType.Beam3] =     0,
        [ElementType.Beam4] =     0,
        [ElementType.Tri3] =      1,
        [ElementType.Tri6] =      1,
        [ElementType.Quad4] =     1,
        [ElementType.Quad8] =     1,
        [ElementType.Polygon] =   1,
        [ElementType.Tet4] =      4,
        [ElementType.Tet10] =     4,
        [ElementType.Hex8] =      6,
        [ElementType.Hex20] =     6,
        [ElementType.Wedge6] =    5,
        [ElementType.Wedge15] =   5,
        [ElementType.Pyramid5] =  5,
        [ElementType.Pyramid13] = 5,
      };
    #endregion

    #region Internal methods

    /// <summary>
    /// Collects used node Ids by the polyhedron element.
    /// </summary>
    /// <param name="connectivity">
    /// Connectivity data in CGNS standard format as defined for a polyhedron element.
    /// <para>
    /// The connectivity stream
    /// consists of the four records below:
    /// 1) Number of faces.
    /// 2) Number of nodes per face record for each face. Nodes are repeated for every face.
    /// 3) Node Ids per face for every face.
    /// 4) Face connectivity count. Equals to total node count.
    /// </para>
    /// </param>
    internal static ICollection<int> ExtractNodeIdsFromPolyhedronConnectivity(
      IList<int> connectivity)
    {
      // The smallest stream that can describe a face is three values: the face count, one node
      // count and one node Id.
      if (connectivity == null || connectivity.Count < 3)
      {
        throw new ArgumentException("Given connectivity is invalid.");
      }
      int index = 0;
      // The stream is read as a face count, then for each face its node count directly followed by
      // that face's node Ids. Example: [2, 3, 1, 2, 3, 3, 2, 3, 4] gives {1, 2, 3, 4}.
      int faceCount = connectivity[index++];
      // Nodes shared by several faces are added once, so the result holds distinct Ids in no set
      // order.
      var nodeIds = new HashSet<int>();
      // A face count of zero or less returns an empty set. Values after the last face are not
      // read.
      for (int i = 0; i < faceCount; ++ i)
      {
        int nodeCount = connectivity[index++];
        for (int j = 0; j < nodeCount; ++j)
        {
          nodeIds.Add(connectivity[index++]);
        }
      }
      return nodeIds;
    }
    #endregion
  }
}
