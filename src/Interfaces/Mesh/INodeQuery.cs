/*
 * Internal node lookups: coordinates and connectivity take a node index, GetNodeById takes an id,
 * and GetNodeId and GetNodeIndexById convert between the two.
 */
using System.Collections.Generic;

namespace Melmedex.Rom.Interop.Interfaces.Mesh
{
    internal interface INodeQuery
    {
        int GetNodeId(int nodeIndex);

        int GetNodeIndexById(int nodeId);

        INode GetNodeById(int nodeId);

        IList<double> GetNodeCoordinates(int nodeIndex);

        IReadOnlyList<IEdge> GetEdgesConnectedToNode(int nodeIndex);

        IReadOnlyList<IFace> GetFacesConnectedToNode(int nodeIndex);

        IReadOnlyList<IElement> GetElementsConnectedToNode(int nodeIndex);
    }
}
