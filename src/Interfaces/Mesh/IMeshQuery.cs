/*
 * Groups the four internal query objects for nodes, edges, faces and elements.
 */
namespace Melmedex.Rom.Interop.Interfaces.Mesh
{
    internal interface IMeshQuery
    {
        INodeQuery NodeQuery { get; }
        IEdgeQuery EdgeQuery { get; }
        IFaceQuery FaceQuery { get; }
        IElementQuery ElementQuery { get; }
    }
}
