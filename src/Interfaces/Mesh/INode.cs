/*
 * Node contract giving its id, its index, its coordinates as a modifiable IList, and the edges,
 * faces and elements connected to it.
 */
using System.Collections.Generic;

namespace Melmedex.Rom.Interop.Interfaces.Mesh
{
    public interface INode
    {
        int Id { get; }
        int Index { get; }
        IList<double> Coordinates { get; }

        IReadOnlyList<IEdge> ConnectedEdges { get; }
        IReadOnlyList<IFace> ConnectedFaces { get; }
        IReadOnlyList<IElement> ConnectedElements { get; }
    }
}
