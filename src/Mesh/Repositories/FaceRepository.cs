using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Interfaces.Mesh;
using Melmedex.Rom.Interop.Mesh.Crawlers;
using Melmedex.Rom.Interop.Mesh.RomObjects;
using Melmedex.Rom.Interop.Mesh.Wrappers;

using INode = Melmedex.Rom.Interop.Interfaces.Mesh.INode;

namespace Melmedex.Rom.Interop.Mesh.Repositories
{
    /// <summary>
    /// Faces are added through AddFace until Build. After that the collection is read-only and
    /// faces can be looked up by id.
    /// </summary>
    internal class FaceRepository : IFaceQuery, IReadOnlyList<IFace>
    {
        #region Private Attributes
        private readonly IMeshQuery _meshQuery;
        private readonly FaceData _faceData;

        private FaceDataCrawler _faceBuilder;

        /// <summary>
        /// Stores if the collection is read only
        /// </summary>
        private bool _isReadOnly;

        /// <summary>
        /// An array to index the ids using an array of int of length "range-offset" 
        /// <para>(with "range" being the maximum id range of the ids within the collection and "offset" being the lowest id) </para>
        /// </summary>
        private IIdIndexer _faceIndexer;

        /// <summary>
        /// A List where the index stands for the index of the face and the value stands for the connectivity offset
        /// </summary>
        private List<int> _connectivityOffsets;
        private readonly MeshState _meshState;
        #endregion

        internal FaceRepository(IMeshQuery meshQuery, FaceData faceData, MeshState meshState)
        {
            _meshQuery = meshQuery;
            _faceData = faceData;
            _meshState = meshState;
        }
        #region Public common properties
        /// <summary>
        /// Gets whether or not the collection has been built yet. If build was called, the collection doesn't allow adding elements
        /// </summary>
        public bool IsReadOnly { get => _isReadOnly; private set => _isReadOnly = value; }

        #endregion

        #region Creation Methods

        public IFaceDefinition AddFace(int faceId)
        {
            if (IsReadOnly) throw new InvalidOperationException("Cannot add face in read only mode.");
            // MoveNext returns null once the capacity configured in FaceData is used up.
            if (FaceBuilder.MoveNext() == null) throw new IndexOutOfRangeException("Cannot not add face, limit has been reached.");
            FaceBuilder.Id = faceId;
            return FaceBuilder.Current;
        }

        private FaceDataCrawler FaceBuilder
        {
            get
            {
                // AddFace, CreateIndexer and Build all share this one crawler. Build and
                // CreateIndexer reset it.
                if(_faceBuilder == null) _faceBuilder = new FaceDataCrawler(_faceData);
                return _faceBuilder;
            }
        }
        #endregion
        #region To be used by Mesh
        /// <summary>
        /// Builds the different face collection as specified. SHOULD be called right after adding all the desired faces
        /// </summary>
        internal void Build()
        {
            // The indexer and the offsets list must exist before the loop below fills them.
            IsReadOnly = true;
            CreateIndexer();
            CreateConnectivityOffsets();
            FaceBuilder.Reset();

            while (FaceBuilder.MoveNext() != null)
            {
                // The face index is the number of offsets already recorded, so indices follow
                // crawl order.
                _faceIndexer.TrySetIndex(FaceBuilder.Id, _connectivityOffsets.Count);
                _connectivityOffsets.Add(FaceBuilder.CurrentConnectivityIndex);
            }
        }


        #endregion
        #region Collection Methods
        public int GetFaceId(int faceIndex)
        {
            return _faceData.FaceIds[faceIndex];
        }
        public int GetFaceIndexById(int faceId)
        {
            // GetFaceById treats -1 as "not found". The indexer only exists after Build.
            _faceIndexer.TryGetIndex(faceId, out int index);
            return index;
        }
        public int GetNodeCount(int faceIndex)
        {
            // The first connectivity entry of each face is its node count.
            return _faceData.ConnectivityTable[_connectivityOffsets[faceIndex]];
        }
        public ElementType GetFaceType(int faceIndex)
        {
            // The face type depends only on the node count. For example, two faces with 4 nodes
            // each get the same type.
            return FaceHelper.GetFaceTypeFromNodeCount(GetNodeCount(faceIndex));
        }
        public IFace GetFaceById(int faceId)
        {
            int index = GetFaceIndexById(faceId);
            return index != -1 ? new FaceWrapper(this, index) : null;
        }
        public IReadOnlyList<INode> GetNodesConnectedToFace(int faceIndex)
        {
            // Skip the leading count entry and read exactly that many nodes. For example, [3, a,
            // b, c] gives a, b, c.
            IEnumerable<int> nodeIndices = _faceData.ConnectivityTable.CreateSegment(_connectivityOffsets[faceIndex] + 1, _faceData.ConnectivityTable[_connectivityOffsets[faceIndex]]);
            // In RawData the entries are node ids and are resolved by id. Otherwise they are node
            // indices and are wrapped directly.
            if (_meshState == MeshState.RawData) return nodeIndices.Select(id => _meshQuery.NodeQuery.GetNodeById(id)).ToList();
            return nodeIndices.Select(index => new NodeWrapper(_meshQuery.NodeQuery, index)).ToList();
        }

        public IReadOnlyList<IEdge> GetEdgesConnectedToFace(int faceIndex)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IElement> GetElementsConnectedToFace(int faceIndex)
        {
            throw new NotImplementedException();
        }


        #endregion;

        #region IEnumerationSupport
        public IEnumerator<IFace> GetEnumerator()
        {
            return new GenericEnumerator<IFace>(this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        #region IReadOnlyList Support

        // Property
        /// <summary>
        /// Gets the number of faces in the mesh.
        /// </summary>
        public int Count => _faceData.FaceIds.Count;

        /// <summary>
        /// Accesses the faces by index, where 0 is the index of the first face added.
        /// </summary>
        public IFace this[int index] => new FaceWrapper(this, index);
        #endregion

        #region Private Methods

        private void CreateIndexer()
        {
            FaceDataCrawler crawler = FaceBuilder;
            crawler.Reset();
            int minId = int.MaxValue;
            int maxId = 0;

            while (crawler.MoveNext() != null)
            {
                if(crawler.Id < minId) minId = crawler.Id;
                if(crawler.Id > maxId) maxId = crawler.Id;
            }

            // The array indexer, offset by minId, is used when the id span equals MaxRange. For
            // example, ids 20..29 with MaxRange 10 give a span of 10. Any other span uses the
            // dictionary.
            if (maxId - minId +1 == crawler.MaxRange)
            {
                _faceIndexer = new IdIndexerByArray(minId, Count);
                return;
            }
            _faceIndexer = new IdIndexerByDictionary(Count);
        }

        internal void CreateConnectivityOffsets()
        {
            // Capacity is set to Count because Build adds exactly one offset per face.
            _connectivityOffsets = new List<int>(Count);
        }
        #endregion
    }
}
