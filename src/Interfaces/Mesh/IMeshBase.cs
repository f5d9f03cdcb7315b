using System.Collections.Generic;

namespace Melmedex.Rom.Interop.Interfaces.Mesh
{
    /// <summary>
    /// Interface for whole mesh, its exterior mesh and regions.
    /// All function inside this interface are to access mesh information about elements.
    /// Element means Node, Edge, Face, and Element (Cell). 
    /// </summary>
    public interface IMeshBase
    {
        /// <summary>
        /// This returns the whole mesh.
        /// If this interface is from whole mesh, so returns this.
        /// </summary>
        IRomMesh WholeMesh { get; }

        /// <summary>
        /// This returns the list of element nodes. Element id and index are not always the same.
        /// Index means the position in the array. Id means what has been created in ROM Building.
        /// </summary>
        IReadOnlyList<INode> Nodes { get; }

        /// <summary>
        /// Count of nodes.
        /// </summary>
        int NodeCount { get; }

        /// <summary>
        /// This returns the list of element edges.
        /// </summary>
        IReadOnlyList<IEdge> Edges { get; }

        /// <summary>
        /// Count of edges.
        /// </summary>
        int EdgeCount { get; }

        /// <summary>
        /// This returns the list of element faces.
        /// </summary>
        IReadOnlyList<IFace> Faces { get; }

        /// <summary>
        /// Count of faces.
        /// </summary>
        int FaceCount { get; }

        /// <summary>
        /// This returns the list of elements.
        /// </summary>
        IReadOnlyList<IElement> Elements { get; }

        /// <summary>
        /// Count of elements.
        /// </summary>
        int ElementCount { get; }

        /// <summary>
        /// Gets node by Id. Returns null if no node id exists in this mesh.
        /// </summary>
        /// <param name="nodeId">node Id</param>
        /// <returns>node object if node id exists. null is node does not exists in this mesh.</returns>
        INode GetNodeById(int nodeId);

        /// <summary>
        /// Gets edge by Id. Returns null if no edge id exists in this mesh.
        /// </summary>
        /// <param name="edgeId">edge Id</param>
        /// <returns>edge object if edge id exists. null is edge does not exists in this mesh.</returns>
        IEdge GetEdgeById(int edgeId);

        /// <summary>
        /// Gets face by Id. Returns null if no face id exists in this mesh.
        /// </summary>
        /// <param name="faceId">face Id</param>
        /// <returns>face object if face id exists. null is face does not exists in this mesh.</returns>
        IFace GetFaceById(int faceId);

        /// <summary>
        /// Gets element by Id. Returns null if no element id exists in this mesh.
        /// </summary>
        /// <param name="elementId">element Id</param>
        /// <returns>element object if element id exists. null is element does not exists in this mesh.</returns>
        IElement GetElementById(int elementId);
    }
}
