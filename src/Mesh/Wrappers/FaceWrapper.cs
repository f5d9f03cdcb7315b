/*
 * Presents one face as an IFace from a face query and an index, and every property forwards the
 * index to the query when read. Index is internal, so only this assembly can read it, while Query
 * is public.
 */
using System.Collections.Generic;
using Melmedex.Rom.Interop.Interfaces.Mesh;

namespace Melmedex.Rom.Interop.Mesh.Wrappers
{
    internal class FaceWrapper : IFace
    {
        private readonly IFaceQuery _faceQuery;

        private readonly int _index;

        /// <summary>
        /// Neither argument is checked; a null query surfaces only when a property is read.
        /// </summary>
        internal FaceWrapper(IFaceQuery faceQuery, int index)
        {
            _faceQuery = faceQuery;
            _index = index;
        }

        public IFaceQuery Query
        {
            get { return _faceQuery; }
        }

        internal int Index
        {
            get { return _index; }
        }

        public int Id
        {
            get { return Query.GetFaceId(Index); }
        }

        public IReadOnlyList<INode> Nodes
        {
            get { return Query.GetNodesConnectedToFace(Index); }
        }

        public IReadOnlyList<IEdge> Edges
        {
            get { return Query.GetEdgesConnectedToFace(Index); }
        }

        public IReadOnlyList<IElement> ConnectedElements
        {
            get { return Query.GetElementsConnectedToFace(Index); }
        }

        public ElementType Type
        {
            get { return Query.GetFaceType(Index); }
        }
    }
}
