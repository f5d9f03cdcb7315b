/*
 * Presents one edge as an IEdge by pairing an edge query with an index. Every property except
 * IsQuadratic forwards that index to the query at each read, so results are not cached here.
 */
using System.Collections.Generic;
using Melmedex.Rom.Interop.Interfaces.Mesh;

namespace Melmedex.Rom.Interop.Mesh.Wrappers
{
    internal class EdgeWrapper : IEdge
    {
        private readonly IEdgeQuery _query;

        /// <summary>
        /// Passed to the query unchecked; its validity rests with the caller and the query.
        /// </summary>
        private readonly int _index;

        internal EdgeWrapper(IEdgeQuery query, int index)
        {
            _query = query;
            _index = index;
        }

        public IEdgeQuery Query
        {
            get { return _query; }
        }

        public int Index
        {
            get { return _index; }
        }

        public int Id
        {
            get { return Query.GetEdgeId(Index); }
        }

        public bool IsQuadratic
        {
            // Fixed to false for every edge; the query is not consulted.
            get { return false; }
        }

        public IReadOnlyList<INode> Nodes
        {
            get { return Query.GetNodesConnectedToEdge(Index); }
        }

        public IReadOnlyList<IFace> ConnectedFaces
        {
            get { return Query.GetFacesConnectedToEdge(Index); }
        }

        public IReadOnlyList<IElement> ConnectedElements
        {
            get { return Query.GetElementsConnectedToEdge(Index); }
        }
    }
}
