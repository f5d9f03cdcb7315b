/*
 * Presents a mesh's edges, stored in an EdgeData block, as a read-only list of edge wrappers, and
 * answers id-to-index lookups and edge-to-node connectivity. Edges are added through AddEdge,
 * which moves a lazily created crawler over EdgeData to the next slot and stamps the given id on
 * it. Build then locks the repository and walks the same crawler again to fill an id-to-index
 * lookup. Lookups by id only work after Build, because that is the only place the indexer is
 * created. Wrappers from the indexer, the enumerator and GetEdgeById are built from this
 * repository and an edge index.
 */
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Exceptions;
using Melmedex.Rom.Interop.Interfaces.Mesh;
using Melmedex.Rom.Interop.Mesh.Crawlers;
using Melmedex.Rom.Interop.Mesh.RomObjects;
using Melmedex.Rom.Interop.Mesh.Wrappers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Rom.Interop.Mesh.Repositories
{
    internal class EdgeRepository : IEdgeQuery, IReadOnlyList<IEdge>
    {
        private readonly EdgeData _edgeData;
        private readonly IMeshQuery _meshQuery;
        private EdgeDataCrawler _edgeBuilder;
        private IIdIndexer _edgeIndexer;
        private readonly MeshState _meshState;

        internal EdgeRepository(IMeshQuery meshQuery, EdgeData edgeData, MeshState meshState)
        {
            _edgeData = edgeData;
            _meshQuery = meshQuery;
            _meshState = meshState;
        }

        public bool IsReadOnly { get; private set; }

        public IEdgeDefinition AddEdge(int edgeId)
        {
            if (IsReadOnly) { throw new InvalidOperationException("Cannot add edge in read only mode."); }
            // A null from MoveNext means the crawler has run past the last slot EdgeData has room
            // for, so no further edge can be added.
            if (EdgeBuilder.MoveNext() == null) { throw new IndexOutOfRangeException("Cannot not add edge, limit has been reached."); }

            // The id is written to the slot the crawler just moved to, and that slot's definition
            // is returned for the caller to fill in.
            EdgeBuilder.Id = edgeId;
            return EdgeBuilder.Current;
        }

        private EdgeDataCrawler EdgeBuilder
        {
            get
            {
                // Created once and reused, so successive AddEdge calls keep advancing from the
                // same position.
                if (_edgeBuilder == null) { _edgeBuilder = new EdgeDataCrawler(_edgeData); }
                return _edgeBuilder;
            }
        }

        internal void Build()
        {
            // Set before indexing so AddEdge can no longer move the shared crawler while Build and
            // later lookups rely on it.
            IsReadOnly = true;
            CreateIndexer();

            // CreateIndexer leaves the crawler at its end. Reset rewinds it so this pass gives
            // indices 0, 1, 2 and so on in crawl order.
            EdgeBuilder.Reset();
            int i = 0;
            while (EdgeBuilder.MoveNext() != null)
            {
                _edgeIndexer.TrySetIndex(EdgeBuilder.Id, i++);
            }
        }

        public int GetEdgeId(int edgeIndex)
        {
            return _edgeData.EdgeIds[edgeIndex];
        }

        public int GetEdgeIndexById(int edgeId)
        {
            int edgeIndex;
            _edgeIndexer.TryGetIndex(edgeId, out edgeIndex);
            return edgeIndex;
        }

        public IEdge GetEdgeById(int edgeId)
        {
            // An index of -1 from the indexer marks an unknown id, and null is returned instead of
            // a wrapper.
            int index = GetEdgeIndexById(edgeId);
            return index != -1 ? new EdgeWrapper(this, index) : null;
        }

        public IReadOnlyList<INode> GetNodesConnectedToEdge(int edgeIndex)
        {
            // Each edge takes two consecutive table entries, so edge 3 reads entries 6 and 7.
            var connectedNodes = _edgeData.ConnectivityTable.CreateSegment(2 * edgeIndex, 2);
            // In RawData state the entries are node ids resolved through the node query. Otherwise
            // they are used directly as node indices.
            if (_meshState == MeshState.RawData)
            {
                return connectedNodes.Select(id => _meshQuery.NodeQuery.GetNodeById(id)).ToList();
            }
            return connectedNodes.Select(index => new NodeWrapper(_meshQuery.NodeQuery, index)).ToList();
        }

        public IReadOnlyList<IFace> GetFacesConnectedToEdge(int edgeIndex)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IElement> GetElementsConnectedToEdge(int edgeIndex)
        {
            throw new NotImplementedException();
        }

        public IEnumerator<IEdge> GetEnumerator()
        {
            return new GenericEnumerator<IEdge>(this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public int Count
        {
            // Taken from the size of EdgeIds, not from the number of AddEdge calls.
            get { return _edgeData.EdgeIds.Count; }
        }

        public IEdge this[int index]
        {
            // The index is not checked here. A wrapper is created for any value.
            get { return new EdgeWrapper(this, index); }
        }

        private void CreateIndexer()
        {
            var edgeBuilder = EdgeBuilder;
            edgeBuilder.Reset();

            // minId starts at the largest int and maxId at 0, so the first visited id narrows the
            // range from both sides.
            int minId = Int32.MaxValue;
            int maxId = 0;
            while (edgeBuilder.MoveNext() != null)
            {
                if (edgeBuilder.Id < minId) { minId = edgeBuilder.Id; }
                if (edgeBuilder.Id > maxId) { maxId = edgeBuilder.Id; }
            }

            // An array indexer offset by minId is used only when the ids fill exactly MaxRange
            // consecutive values. For example, ids 5 to 9 give 9-5+1 = 5, which matches a MaxRange
            // of 5. Any other spread falls back to a dictionary.
            if (maxId - minId + 1 == edgeBuilder.MaxRange) // Array indexing optimization
                _edgeIndexer = new IdIndexerByArray(minId, Count);
            else
                _edgeIndexer = new IdIndexerByDictionary(Count);
        }
    }
}
