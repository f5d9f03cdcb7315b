/*
 * Gives each mesh element kind a fixed integer value from 0 to 22; explicit values keep codes
 * stable if members are reordered.
 */
namespace Melmedex.Rom.Interop.Mesh
{
  public enum ElementType
  {
    Point0 = 0,

    Line2 = 1,
    Line3 = 2,

    Beam3 = 3,
    Beam4 = 4,

    Tri3 = 5,
    Tri6 = 6,

    Quad4 = 7,
    Quad8 = 8,

    Tet4 = 9,
    Tet10 = 10,

    Hex8 = 11,
    Hex20 = 12,

    Wedge6 = 13,
    Wedge15 = 14,

    Pyramid5 = 15,
    Pyramid13 = 16,

    GroupTopology = 17,

    Polygon  = 18,
    Polyhedron = 19,

    /// <summary>
    /// The members above use 0 through 19, so this value, 20, equals their count.
    /// </summary>
    NumElementTypes = 20,
    MixedNoPolyhedra  = 21,
    MixedNoPolygon  = 22,
  }
}
