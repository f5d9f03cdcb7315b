/*
 * Element definition for a polygon whose node count can be set.
 */
namespace Melmedex.Rom.Interop.Interfaces.Mesh
{
    public interface IPolygonDefinition : IElementDefinition
    {
        int NodeCount { get; set; }
    }
}
