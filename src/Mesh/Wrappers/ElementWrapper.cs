/*
 * Presents one element as an IElement by holding an element query and the element's index. Each
 * property hands that index to the query on every read, so values are fetched fresh rather than
 * stored. Unlike NodeWrapper, the constructor checks neither argument.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.Rom.Interop.Interfaces.Mesh;

namespace Melmedex.Rom.Interop.Mesh.Wrappers
{
    internal class ElementWrapper : IElement
    {
        private readonly IElementQuery _query;

        private readonly int _elementIndex;

        internal ElementWrapper(IElementQuery query, int elementIndex)
        {
            _query = query;
            _elementIndex = elementIndex;
        }

        public IElementQuery Query
        {
            get { return _query; }
        }

        public int Index
        {
            get { return _elementIndex; }
        }

        public int Id
        {
            get { return Query.GetElementId(_elementIndex); }
        }

        public IReadOnlyList<INode> Nodes
        {
            get { return Query.GetNodesConnectedToElement(_elementIndex); }
        }

        public IReadOnlyList<int> NodeIds
        {
            // Builds a new list on each read by fetching the connected nodes and taking each
            // node's Id; for example, nodes with ids 5, 9 and 2 give the list 5, 9, 2 in the order
            // the query returns them.
            get { return Query.GetNodesConnectedToElement(_elementIndex).Select(node => node.Id).ToList(); }
        }

        public int NodeCount
        {
            get { return Query.GetNodeCount(_elementIndex); }
        }

        public IReadOnlyList<IEdge> Edges
        {
            get { return Query.GetEdgesConnectedToElement(_elementIndex); }
        }

        public IEnumerable<IFace> Faces
        {
            get { return Query.GetFacesConnectedToElement(_elementIndex); }
        }

        public int FaceCount
        {
            get { return Query.GetFaceCount(_elementIndex); }
        }

        public ElementType Type
        {
            get { return Query.GetElementType(_elementIndex); }
        }
    }
}
