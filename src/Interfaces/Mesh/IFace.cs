/*
 * Read-only face contract giving its id and element type, the nodes and edges that make it up, and
 * the elements that share it.
 */
using Melmedex.Rom.Interop.Mesh;
using System.Collections.Generic;

namespace Melmedex.Rom.Interop.Interfaces.Mesh
{
    public interface IFace
    {
        int Id { get; }

        IReadOnlyList<INode> Nodes { get; }

        IReadOnlyList<IEdge> Edges { get; }

        IReadOnlyList<IElement> ConnectedElements { get; }

        ElementType Type { get; }
    }
}
