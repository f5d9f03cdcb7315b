/*
 * Internal face lookups on the same pattern as the element queries: most methods take a face
 * index, GetFaceById takes an id, and GetFaceId and GetFaceIndexById convert between the two.
 */
using System.Collections.Generic;
using Melmedex.Rom.Interop.Mesh;

namespace Melmedex.Rom.Interop.Interfaces.Mesh
{
    internal interface IFaceQuery
    {
        int GetFaceId(int faceIndex);

        int GetFaceIndexById(int faceId);

        int GetNodeCount(int faceIndex);

        ElementType GetFaceType(int faceIndex);

        IFace GetFaceById(int faceId);

        IReadOnlyList<INode> GetNodesConnectedToFace(int faceIndex);

        IReadOnlyList<IEdge> GetEdgesConnectedToFace(int faceIndex);

        IReadOnlyList<IElement> GetElementsConnectedToFace(int faceIndex);
    }
}
