/*
 * Presents one node as an INode from a node query and an index, rejecting a null query or a
 * negative index at construction. Each property forwards the index to the query on every read, so
 * coordinates and connections reflect the query's current answers.
 */
using System;
using System.Collections.Generic;
using Melmedex.Rom.Interop.Interfaces.Mesh;

namespace Melmedex.Rom.Interop.Mesh.Wrappers
{
    internal class NodeWrapper : INode
    {
        private readonly INodeQuery _query;

        private readonly int _nodeIndex;

        internal NodeWrapper(INodeQuery query, int nodeIndex)
        {
            if (query == null)
            {
                throw new ArgumentNullException(nameof(query), "Given INodeQuery must not be null.");
            }

            _query = query;

            // Zero passes this check, so index 0 is accepted while -1 throws
            // ArgumentOutOfRangeException; no upper bound is checked here.
            if (nodeIndex < 0)
            {
                throw new ArgumentOutOfRangeException("Given index must be positive.");
            }

            _nodeIndex = nodeIndex;
        }

        public INodeQuery Query
        {
            get { return _query; }
        }

        public int Index
        {
            get { return _nodeIndex; }
        }

        public int Id
        {
            get { return Query.GetNodeId(_nodeIndex); }
        }

        public IList<double> Coordinates
        {
            // Returns whatever list the query gives; this wrapper does not copy it.
            get { return Query.GetNodeCoordinates(_nodeIndex); }
        }

        public IReadOnlyList<IEdge> ConnectedEdges
        {
            get { return Query.GetEdgesConnectedToNode(_nodeIndex); }
        }

        public IReadOnlyList<IFace> ConnectedFaces
        {
            get { return Query.GetFacesConnectedToNode(_nodeIndex); }
        }

        public IReadOnlyList<IElement> ConnectedElements
        {
            get { return Query.GetElementsConnectedToNode(_nodeIndex); }
        }
    }
}
