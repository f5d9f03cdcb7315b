/*
 * Internal element lookups: type, node and face counts and connected nodes, edges and faces take
 * an element index, GetElementById takes an id, and GetElementId and GetElementIndexById convert
 * between the two.
 */
using System.Collections.Generic;
using Melmedex.Rom.Interop.Mesh;

namespace Melmedex.Rom.Interop.Interfaces.Mesh
{
    internal interface IElementQuery
    {
        int GetElementId(int elementIndex);
        int GetElementIndexById(int elementId);
        ElementType GetElementType(int elementIndex);
        int GetNodeCount(int elementIndex);
        int GetFaceCount(int elementIndex);
        IElement GetElementById(int elementId);
        IReadOnlyList<INode> GetNodesConnectedToElement(int elementIndex);
        IReadOnlyList<IEdge> GetEdgesConnectedToElement(int elementIndex);
        IReadOnlyList<IFace> GetFacesConnectedToElement(int elementIndex);
    }
}
