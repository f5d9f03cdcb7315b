/*
 * Keeps the mesh elements, split into up to three optional stores: standard elements, polygons and
 * polyhedrons. Elements are added through crawlers that step through each store's preallocated
 * slots. `Build` then makes the collection read-only. It creates an id indexer and records each
 * element's connectivity offset under one global index, with standard elements first, then
 * polygons, then polyhedrons. Every query takes that global index, works out the element's
 * category and local position by counting, and reads the matching connectivity table at the
 * recorded offset. The add calls must come before `Build`, and the queries after it, because only
 * `Build` creates the offsets and the indexer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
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
    /// The global element index runs over all three stores in a fixed order. With 4 standard
    /// elements, 2 polygons and 3 polyhedrons, indices 0–3 are standard, 4–5 are polygons and 6–8
    /// are polyhedrons.
    /// </summary>
    internal class ElementRepository : IElementQuery, IReadOnlyList<IElement>
    {
        #region Private Attributes

        /// <summary>
        /// Used only to reach the node query when elements are asked for their nodes.
        /// </summary>
        private readonly IMeshQuery _mesh;
        private readonly StdElementData _stdData;
        private readonly PolygonData _polygonData;
        private readonly PolyhedronData _polyhedronData;
        /// <summary>
        /// The number of element inside the repository
        /// </summary>
        private readonly int _totalCount;
        /// <summary>
        /// Decides whether connectivity values are looked up as node ids or wrapped directly as
        /// node indices in `GetNodesConnectedToElement`.
        /// </summary>
        private readonly MeshState _meshState;

        /// <summary>
        /// Each crawler is created only when its store is present and stays null otherwise, so
        /// every use must first check the matching `Has...` property.
        /// </summary>
        private readonly StdElementDataCrawler _stdBuilder;
        private readonly PolyhedronDataCrawler _polyhedronBuilder;
        private readonly PolygonDataCrawler _polygonBuilder;

        /// <summary>
        /// Stores if the collection is read only
        /// </summary>
        private bool _isReadOnly;

        /// <summary>
        /// An array to index the ids using an array of int of length "range-offset" 
        /// <para>(with "range" being the maximum id range of the ids within the collection and "offset" being the lowest id) </para>
        /// </summary>
        private IIdIndexer _idIndexer;

        /// <summary>
        /// A List where the index stands for the index of the elements and the value stands for the connectivity offsets
        /// </summary>
        private List<int> _connectivityOffsets;

        /// <summary>
        /// A list containing the connectivity lengths of polyhedrons
        /// </summary>
        private List<int> _polyhedronConnecLengths;
        #endregion
        internal ElementRepository(
            IMeshQuery mesh,
            StdElementData stdData,
            PolygonData polygonData,
            PolyhedronData polyhedronData,
            MeshState meshState)
        {
            _mesh = mesh;
            _stdData = stdData;
            _polygonData = polygonData;
            _polyhedronData = polyhedronData;
            // The total is the sum of the `ElementIds` counts of the stores present, fixed at
            // construction. For example, 10 standard ids, 3 polygon ids and 2 polyhedron ids give
            // 15. It sizes the offsets list and feeds the indexer choice.
            _totalCount = 0;
            _meshState = meshState;

            if (HasStandardElements)
            {
                _totalCount += _stdData.ElementIds.Count;
                _stdBuilder = new StdElementDataCrawler(_stdData);
            }

            if (HasPolygonElements)
            {
                _totalCount += _polygonData.ElementIds.Count;
                _polygonBuilder = new PolygonDataCrawler(_polygonData);
            }

            if (HasPolyhedronElements)
            {
                _totalCount += _polyhedronData.ElementIds.Count;
                _polyhedronBuilder = new PolyhedronDataCrawler(_polyhedronData);
            }
        }

        #region Public Common Properties

        /// <summary>
        /// Gets whether or not the collection has been built yet. If build was called, the collection doesn't allow adding elements
        /// </summary>
        public bool IsReadOnly { get => _isReadOnly; private set => _isReadOnly = value; }


        /// <summary>
        /// Returns whether or not standard elements are supported by this instance
        /// </summary>
        public bool HasStandardElements => _stdData != null;

        /// <summary>
        /// Returns whether or not polygons are supported by this instance
        /// </summary>
        public bool HasPolygonElements => _polygonData != null;

        /// <summary>
        /// Returns whether or not polyhedrons are supported by this instance
        /// </summary>
        public bool HasPolyhedronElements => _polyhedronData != null;

        /// <inheritdoc />
        public int PolygonCount => HasPolygonElements ? _polygonData.ElementIds.Count : 0;

        /// <summary>
        /// A missing store counts as zero, so the index thresholds in `GetElementType` and
        /// `GetLocalIndex` collapse and that category is simply skipped.
        /// </summary>
        public int PolyhedronCount => HasPolyhedronElements ? _polyhedronData.ElementIds.Count : 0;

        public int StandardElementCount => HasStandardElements ? _stdData.ElementIds.Count : 0;
        #endregion

        #region Creation Methods
        /// <inheritdoc />
        public IElementDefinition AddStandardElement(int id, ElementType type)
        {
            // The read-only check comes first, so after `Build` this throws even when standard
            // elements are configured.
            if (IsReadOnly) throw new InvalidOperationException("The collection is currently read only.");
            if (!HasStandardElements) throw new InvalidOperationException("Mesh was not configured for standard elements.");
            switch (type)
            {
                case ElementType.Point0:
                case ElementType.Line2:
                case ElementType.Line3:
                case ElementType.Beam3:
                case ElementType.Beam4:
                case ElementType.Tri3:
                case ElementType.Tri6:
                case ElementType.Quad4:
                case ElementType.Quad8:
                case ElementType.Tet4:
                case ElementType.Tet10:
                case ElementType.Hex8:
                case ElementType.Hex20:
                case ElementType.Wedge6:
                case ElementType.Wedge15:
                case ElementType.Pyramid5:
                case ElementType.Pyramid13:
                    // `MoveNext` returns null once the store has no free slot left. Otherwise the
                    // crawler now stands on the new slot, and the type and id are assigned through
                    // it before its current definition is returned for further filling.
                    if (_stdBuilder.MoveNext() == null) throw new IndexOutOfRangeException("Limit of standard elements has been reached according to the configuration.");
                    _stdBuilder.Type = type;
                    _stdBuilder.Id = id;
                    return _stdBuilder.Current;

                // Polygons and polyhedrons live in their own stores, so they are refused here and
                // must be added through their own methods.
                case ElementType.Polygon:
                    throw new InvalidEnumArgumentException("Polygon is not a standard element, AddPolygon() must be used instead.");
                case ElementType.Polyhedron:
                    throw new InvalidEnumArgumentException("Polyhedron is not a standard element, AddPolyhedron() must be used instead.");
                // These enum values cannot be added as elements at all, so they are refused with a
                // message naming the value.
                case ElementType.GroupTopology:
                case ElementType.NumElementTypes:
                case ElementType.MixedNoPolyhedra:
                case ElementType.MixedNoPolygon:
                    throw new InvalidEnumArgumentException("Cannot add element, this value of the enum is not supported:" + type);

                // Any value not listed above falls through to this case.
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <inheritdoc />
        public IPolygonDefinition AddPolygon(int id)
        {
            if (IsReadOnly) throw new InvalidOperationException("The collection is currently read only.");
            if (!HasPolygonElements) throw new InvalidOperationException("Mesh was not configured for polygons.");
            // Same advance-then-assign pattern as for standard elements. The id is written at the
            // crawler's new position, and the returned definition is filled in by the caller.
            if (_polygonBuilder.MoveNext() == null) throw new IndexOutOfRangeException("Limit of polygons has been reached according to the configuration.");
            _polygonBuilder.Id = id;
            return _polygonBuilder.Current;
        }

        /// <inheritdoc />
        public IPolyhedronDefinition AddPolyhedron(int id)
        {
            if (IsReadOnly) throw new InvalidOperationException("The collection is currently read only.");
            if (!HasPolyhedronElements) throw new InvalidOperationException("Mesh was not configured for polyhedrons.");
            if (_polyhedronBuilder.MoveNext() == null) throw new IndexOutOfRangeException("Limit of polyhedrons has been reached according to the configuration.");
            _polyhedronBuilder.Id = id;
            return _polyhedronBuilder.Current;
        }

        /// <summary>
        /// The capacities match the final sizes: one offset per element of any kind, and one stored
        /// length per polyhedron.
        /// </summary>
        internal void CreateConnectivityHelpers()
        {
            _connectivityOffsets = new List<int>(_totalCount);
            _polyhedronConnecLengths = new List<int>(PolyhedronCount);
        }
        #endregion
        #region To be used by Mesh

        /// <summary>
        /// Builds the different element collection as specified. Must be called right after adding all the desired elements
        /// </summary>
        internal void Build()
        {
            // Setting read-only first means every later add call throws, so the stores cannot
            // change while offsets are being recorded.
            IsReadOnly = true;
            // The indexer and the helper lists must exist before the three build loops, because
            // those loops call `TrySetIndex` and add to the lists. The order of the three loops
            // fixes the global index order that `GetElementType` and `GetLocalIndex` assume.
            // Reordering them would make every later lookup read the wrong store.
            CreateIndexer();
            CreateConnectivityHelpers();
            BuildStandardElements();
            BuildPolygons();
            BuildPolyhedrons();
        }

        private void BuildStandardElements()
        {
            if (!HasStandardElements) return;
            // `Reset` rewinds the crawler that was left at the last added element, so the walk
            // starts again from the first one.
            _stdBuilder.Reset();
            while (_stdBuilder.MoveNext() != null)
            {
                // The global index is the number of offsets recorded so far. With 5 standard
                // elements already recorded, the first polygon gets index 5, and polygon offsets
                // continue after the standard ones.
                _idIndexer.TrySetIndex(_stdBuilder.Id, _connectivityOffsets.Count);
                _connectivityOffsets.Add(_stdBuilder.CurrentConnectivityIndex);
            }
        }
        private void BuildPolygons()
        {
            if (!HasPolygonElements) return;
            _polygonBuilder.Reset();
            while (_polygonBuilder.MoveNext() != null)
            {
                _idIndexer.TrySetIndex(_polygonBuilder.Id, _connectivityOffsets.Count);
                _connectivityOffsets.Add(_polygonBuilder.CurrentConnectivityIndex);
            }
        }
        private void BuildPolyhedrons()
        {
            if (!HasPolyhedronElements) return;
            _polyhedronBuilder.Reset();
            while (_polyhedronBuilder.MoveNext() != null)
            {
                while (_polyhedronBuilder.FaceCrawler.MoveNext() != null) ;
                // The empty loop above walks through every face of the current polyhedron, so the
                // crawler's size reflects the whole element before its offset and length are read.
                _idIndexer.TrySetIndex(_polyhedronBuilder.Id, _connectivityOffsets.Count);
                _connectivityOffsets.Add(_polyhedronBuilder.CurrentConnectivityIndex);
                // Lengths are appended in polyhedron order only, so this list is indexed by local
                // polyhedron index, not by global index.
                _polyhedronConnecLengths.Add(_polyhedronBuilder.FaceCrawler.CurrentSize + 1); // Must add one because the first one is not counted by the crawler
            }
        }
        #endregion
        #region Collection Methods

        /// <inheritdoc />
        public int GetElementId(int elementIndex)
        {
            // The category decides which store's id list to read, and the local index gives the
            // position inside that list.
            ElementType type = GetElementType(elementIndex);
            int localIndex = GetLocalIndex(elementIndex);
            // IF Polyhedron
            if (type == ElementType.Polyhedron)
            {
                return _polyhedronData.ElementIds[localIndex];
            }
            // IF Polygon
            if (type == ElementType.Polygon)
            {
                return _polygonData.ElementIds[localIndex];
            }
            // IF Standard element
            return _stdData.ElementIds[localIndex];
        }

        /// <inheritdoc />
        public int GetElementIndexById(int elementId)
        {
            // The Boolean result is not used. `GetElementById` treats an index of -1 as not found.
            _idIndexer.TryGetIndex(elementId, out int index);
            return index;
        }

        /// <inheritdoc />
        public ElementType GetElementType(int elementIndex)
        {
            // Only standard elements have a per-element type stored. Polygons and polyhedrons are
            // recognised by where the index falls. With 4 standard elements and 2 polygons, index
            // 3 reads `ElementTypes[3]`, 4 and 5 give `Polygon`, and anything from 6 up gives
            // `Polyhedron`.
            if (elementIndex < StandardElementCount)
            {
                return (ElementType)_stdData.ElementTypes[elementIndex];
            }
            return elementIndex < PolygonCount + StandardElementCount ? ElementType.Polygon : ElementType.Polyhedron;
        }

        /// <inheritdoc />
        public int GetNodeCount(int elementIndex)
        {
            ElementType type = GetElementType(elementIndex);
            // IF Polygon
            if (type == ElementType.Polygon)
            {
                // A polygon's connectivity starts with its node count, followed by that many node
                // values. Here only the leading count is read.
                return _polygonData.ConnectivityTable[_connectivityOffsets[elementIndex]];
            }
            // IF Polyhedron
            if (type == ElementType.Polyhedron)
            {
                // The polyhedron's connectivity segment, of the length recorded in `Build`, is
                // decoded into its node values, and their count is returned.
                return ElementHelper.ExtractNodeIdsFromPolyhedronConnectivity(_polyhedronData.ConnectivityTable.CreateSegment(_connectivityOffsets[elementIndex], _polyhedronConnecLengths[GetLocalIndex(elementIndex)])).Count;
            }
            // ELSE standard elements

            if (!ElementHelper.NodeCountByType.TryGetValue(type, out int nodeCount)) throw new ArgumentOutOfRangeException("Element type is not a valid type: " + type);

            // A standard element's node count comes from a fixed per-type table, not from its
            // connectivity.
            return nodeCount;
        }

        /// <inheritdoc />
        public int GetFaceCount(int elementIndex)
        {
            ElementType type = GetElementType(elementIndex);
            // IF Polyhedron
            if (type == ElementType.Polyhedron)
            {
                // A polyhedron's connectivity starts with its face count. Other types take theirs
                // from a per-type table.
                return _polyhedronData.ConnectivityTable[_connectivityOffsets[elementIndex]];
            }
            // ELSE standard elements
            if (!ElementHelper.FaceCountByType.TryGetValue(type, out int faceCount)) throw new ArgumentOutOfRangeException("Element type is not a valid type: " + type);

            return faceCount;
        }

        public IElement GetElementById(int elementId)
        {
            int index = GetElementIndexById(elementId);
            // An id not in the indexer gives -1 and so null. Otherwise a new wrapper is built over
            // this repository and the index.
            return index != -1 ? this[index] : null;
        }

        public IReadOnlyList<INode> GetNodesConnectedToElement(int elementIndex)
        {
            ICollection<int> nodeIds = GetNodeConnectivityOfElement(elementIndex);
            // In the raw-data state, and in the default state, connectivity values are taken as
            // node ids and resolved through the node query. In any other state they are wrapped
            // directly as node indices.
            if (_meshState == MeshState.RawData || _meshState == default(MeshState)) return nodeIds.Select(id => _mesh.NodeQuery.GetNodeById(id)).ToList();
            return nodeIds.Select(index => new NodeWrapper(_mesh.NodeQuery, index)).ToList();
        }

        private ICollection<int> GetNodeConnectivityOfElement(int elementIndex)
        {
            ICollection<int> nodeIndices;
            ElementType type = GetElementType(elementIndex);
            // IF Polygon
            if (type == ElementType.Polygon)
            {
                // The `+1` skips the leading count, and the count becomes the length. For a table
                // `[3, 7, 8, 9]` at offset 0, the segment starts at 1 with length 3 and yields 7,
                // 8, 9.
                nodeIndices = _polygonData.ConnectivityTable.CreateSegment(_connectivityOffsets[elementIndex] + 1, _polygonData.ConnectivityTable[_connectivityOffsets[elementIndex]]);
            }
            // IF Polyhedron
            else if (type == ElementType.Polyhedron)
            {
                nodeIndices = ElementHelper.ExtractNodeIdsFromPolyhedronConnectivity(_polyhedronData.ConnectivityTable.CreateSegment(_connectivityOffsets[elementIndex], _polyhedronConnecLengths[GetLocalIndex(elementIndex)]));
            }
            // ELSE standard elements
            else nodeIndices = _stdData.ConnectivityTable.CreateSegment(_connectivityOffsets[elementIndex], GetNodeCount(elementIndex));

            // Standard elements use a segment whose length is the type's node count, since their
            // connectivity has no leading count.
            return nodeIndices;
        }

        public IReadOnlyList<IEdge> GetEdgesConnectedToElement(int elementIndex)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IFace> GetFacesConnectedToElement(int elementIndex)
        {
            throw new NotImplementedException();
        }
    

        #endregion;

        #region IEnumerationSupport
        public IEnumerator<IElement> GetEnumerator()
        {
            return new GenericEnumerator<IElement>(this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        #region IReadOnlyList Support

        // Property
        /// <summary>
        /// Gets the number of elements in the mesh.
        /// </summary>
        public int Count => _totalCount;

        /// <summary>
        /// Accesses the elements by index, where 0 is the index of the first element added.
        /// </summary>
        public IElement this[int index] => new ElementWrapper(this, index);
        #endregion
        #region Private Methods


        /// <summary>
        /// All ids from every store are scanned for the lowest and highest values. An array indexer
        /// offset by the lowest id is used when the id range is exactly as wide as the element
        /// count. For example, ids 100–149 for 50 elements give 149 − 100 + 1 = 50, so an array is
        /// used. Ids {1, 5, 9} for 3 elements give a width of 9, so a dictionary is used instead.
        /// </summary>
        private void CreateIndexer()
        {
            int minId = int.MaxValue;
            int maxId = 0;
            if (HasStandardElements) FindExtremumIds(_stdData.ElementIds, ref minId, ref maxId);
            if (HasPolygonElements) FindExtremumIds(_polygonData.ElementIds, ref minId, ref maxId);
            if (HasPolyhedronElements) FindExtremumIds(_polyhedronData.ElementIds, ref minId, ref maxId);

            if(maxId-minId + 1 == _totalCount)
            {
                _idIndexer = new IdIndexerByArray(minId, _totalCount);
                return;
            }
            _idIndexer = new IdIndexerByDictionary(_totalCount);
        }

        /// <summary>
        /// The bounds are passed by reference, so successive calls over the three stores combine
        /// into one range.
        /// </summary>
        private void FindExtremumIds(IReadOnlyList<int> ids, ref int min, ref int max)
        {
            int totalIdCount = ids.Count;
            for (int i = 0; i < totalIdCount; i++)
            {
                int id = ids[i];
                if (id < min) min = id;
                if (id > max) max = id;
            }
        }

        /// <summary>
        /// Finds the local element index for the specific collection of elements using the global index. Needs to be used for the std, polygon or polyhedron data
        /// </summary>
        /// <param name="elementIndex"> The global element index </param>
        /// <returns> The local index correct for the specific collection of the element </returns>
        private int GetLocalIndex(int elementIndex)
        {
            // Global indices past the standard block are shifted down by the sizes of the earlier
            // blocks. With 4 standard elements and 2 polygons, index 5 becomes polygon 1, and
            // index 7 becomes 7 − 4 − 2 = 1, the second polyhedron.
            if (elementIndex < StandardElementCount)
            {
                return elementIndex;
            }
            return elementIndex < PolygonCount + StandardElementCount ? elementIndex - StandardElementCount : elementIndex - StandardElementCount - PolygonCount;
        }

        /// <summary>
        /// Finds the connectivity length of the polyhedron at the desired connectivity offset
        /// </summary>
        /// <param name="connectivityOffset"> The connectivity offset of the polyhedron</param>
        /// <returns> The size of the connectivity of the polyhedron element </returns>
        private int FindPolyhedronConnectivityLength(int connectivityOffset)
        {
            int initialPosition = connectivityOffset;
            int faceCount = _polyhedronData.ConnectivityTable[connectivityOffset];
            for (int i = 0; i < faceCount; ++i)
            {
                connectivityOffset+= _polyhedronData.ConnectivityTable[connectivityOffset += 1];
            }
            return connectivityOffset - initialPosition +1;
        }
        #endregion
    }
}
