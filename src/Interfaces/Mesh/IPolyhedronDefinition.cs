/*
 * Polyhedron element definition that adds polygon faces and exposes a face count.
 */
namespace Melmedex.Rom.Interop.Interfaces.Mesh
{
    public interface IPolyhedronDefinition : IElementDefinition
    {
        IPolygonDefinition AddFace();
        int FaceCount { get; }
    }
}
