using System;
using System.Collections.Generic;
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Interfaces.Mesh;
using Melmedex.Rom.Interop.Mesh.Crawlers;
using Melmedex.Rom.Interop.Mesh.RomObjects;
using Melmedex.Rom.Interop.Mesh.Wrappers;

namespace Melmedex.Rom.Interop.Mesh.Repositories
{
    /// <summary>
    /// Node lookups over NodeData. Nodes are added through AddNode, then Build freezes the
    /// collection and creates the id-to-index mapping.
    /// </summary>
    internal class NodeRepository : INodeQuery, IReadOnlyList<INode>
    {
        #region Private Attributes

        private readonly IMeshQuery _mesh;
        private readonly NodeData _nodeData;
        private NodeDataCrawler _nodeCrawler;

        /// <summary>
        /// Stores if the collection is read only
        /// </summary>
        private bool _isReadOnly;

        /// <summary>
        /// An array to index the ids using an array of int of length "range-offset" 
        /// <para>(with "range" being the maximum id range of the ids within the collection and "offset" being the lowest id) </para>
        /// </summary>
        private IIdIndexer _nodeIndexer;
        private MeshState _meshState;
        #endregion

        internal NodeRepository(IMeshQuery mesh, NodeData nodeData, MeshState meshState)
        {
            _mesh = mesh;
            _nodeData = nodeData;
            _meshState = meshState;
        }
        #region Public Common Properties
        /// <summary>
        /// Gets whether or not the collection has been built yet. If build was called, the collection doesn't allow adding elements
        /// </summary>
        public bool IsReadOnly
        {
            get => _isReadOnly;
            private set => _isReadOnly = value;
        }

        #endregion

        /// <summary>
        /// Created on first use and shared by AddNode and CreateIndexer, so both move the same
        /// crawler.
        /// </summary>
        private NodeDataCrawler NodeBuilder
        {
            get
            {
                if(_nodeCrawler == null) _nodeCrawler = new NodeDataCrawler(_nodeData, _nodeData.Configuration.Dimension);
                return _nodeCrawler;
            }
        }
        #region Creation Methods

        public INode AddNode(int nodeId)
        {
            // Adding is only allowed before Build, because Build sets IsReadOnly.
            if (IsReadOnly) throw new InvalidOperationException("Cannot add node in read only mode.");
            // A null from MoveNext means no free slot remains. Otherwise the crawler now points at
            // the new slot, which receives the id.
            if (NodeBuilder.MoveNext() == null) throw new IndexOutOfRangeException("Cannot not add node, limit has been reached.");
            NodeBuilder.Id = nodeId;
            return NodeBuilder.Current;
        }

        #endregion
        #region To be used by Mesh
        /// <summary>
        /// Builds the different node collection as specified. Must be called right after adding all the desired nodes
        /// </summary>
        internal void Build()
        {
            // Set first so that no node can be added once the index has been built.
            IsReadOnly = true;
            CreateIndexer();

            // Index i is the position in NodeIds, which is the order in which nodes were added.
            for (int i = 0; i < _nodeData.NodeIds.Count; i++)
            {
                _nodeIndexer.TrySetIndex(_nodeData.NodeIds[i], i);
            }        
        }
        #endregion
        #region Collection Methods
        public int GetNodeId(int nodeIndex)
        {
            return _nodeData.NodeIds[nodeIndex];
        }
        public int GetNodeIndexById(int nodeId)
        {
            // Calling this before Build fails here, because the indexer is created only by Build.
            if (_nodeIndexer == null) throw new NullReferenceException("Repository must be built to access the index of ids.");
            _nodeIndexer.TryGetIndex(nodeId, out int index);
            return index;
        }
        public INode GetNodeById(int nodeId)
        {
            int index = GetNodeIndexById(nodeId);
            // -1 is treated as "id not found".
            if (index != -1) return new NodeWrapper(this, index);
            return null;
        }
        
        public IList<double> GetNodeCoordinates(int nodeIndex)
        {
            // Coordinates are stored flat, with Dimension values per node. With Dimension 3, node
            // index 2 covers entries 6 to 8.
            return _nodeData.NodeCoordinates.CreateSegment(_nodeData.Configuration.Dimension*nodeIndex, _nodeData.Configuration.Dimension);
        }

        public IReadOnlyList<IEdge> GetEdgesConnectedToNode(int nodeIndex)
        {
            throw new NotImplementedException();
        }
        public IReadOnlyList<IFace> GetFacesConnectedToNode(int nodeIndex)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IElement> GetElementsConnectedToNode(int nodeIndex)
        {
            throw new NotImplementedException();
        }

        #endregion;

        #region IEnumerationSupport
        public IEnumerator<INode> GetEnumerator()
        {
            return new GenericEnumerator<INode>(this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        #region IReadOnlyList Support

        // Property
        /// <summary>
        /// Gets the number of nodes in the mesh.
        /// </summary>
        public int Count => _nodeData.NodeIds.Count;

        /// <summary>
        /// Accesses the nodes by index, where 0 is the index of the first node added.
        /// </summary>
        public INode this[int index] => new NodeWrapper(this, index);
        #endregion

        #region Private Methods

        private void CreateIndexer()
        {
            NodeDataCrawler crawler = NodeBuilder;
            // Reset so the scan starts at the first node, wherever AddNode left the crawler.
            crawler.Reset();
            int minId = int.MaxValue;
            int maxId = 0;

            while (crawler.MoveNext() != null)
            {
                if(crawler.Id < minId) minId = crawler.Id;
                if(crawler.Id > maxId) maxId = crawler.Id;
            }

            // The array indexer is used only when the ids span exactly MaxRange consecutive
            // values. Ids 10..14 with MaxRange 5 give 14-10+1 = 5, so an array offset by 10 is
            // used. Ids 10, 20, 30 with MaxRange 3 give 21, so the dictionary is used.
            if (maxId - minId + 1 == crawler.MaxRange)
            {
                _nodeIndexer = new IdIndexerByArray(minId, crawler.MaxRange);
                return;
            }
            _nodeIndexer = new IdIndexerByDictionary(crawler.MaxRange);
        }
        #endregion
    }
}
