/*
 * Walks the faces of one polyhedron inside a PolyhedronData ConnectivityTable, starting from a
 * base index that holds the face count. Each face is a node count followed by its node ids.
 * Offsets are kept relative to the base, so the first face header is at offset 1 and each next one
 * at the previous offset plus its count plus one. The owning polyhedron crawler calls Initialize
 * for each polyhedron and reads CurrentSize after draining the faces to find where the next
 * polyhedron starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Melmedex.Rom.Interop.Interfaces.Mesh;
using Melmedex.Rom.Interop.Mesh.RomObjects;

namespace Melmedex.Rom.Interop.Mesh.Crawlers
{
    /// <summary>
    /// Not user-facing.
    /// </summary>
    internal class PolyhedronFaceDataCrawler : IEnumerator<IPolygonDefinition>, IPolygonDefinition
    {
        private readonly PolyhedronData _data;
        /// <summary>
        /// Number of faces stepped onto since the last reset. It is 0 while reset, and one more
        /// than the face count once the walk ends on the count limit.
        /// </summary>
        private int _currentFaceCount;
        /// <summary>
        /// Table index of the polyhedron's face count; stays 0 until Initialize is called.
        /// </summary>
        private int _baseIndex;
        /// <summary>
        /// Offset of the current face's header from _baseIndex, or -1 while reset.
        /// </summary>
        private int _currentFaceOffset;
        private IList<int> _nodeIds;
        private bool _endReached;

        internal PolyhedronFaceDataCrawler(PolyhedronData data)
        {
            this._data = data;
            this.Reset();
        }

        #region IPolygonDefinition members

        public int NodeCount
        {
            get
            {
                this.CheckCrawlerIsReset();
                this.CheckEndReached();
                return this._data.ConnectivityTable[this._baseIndex + this._currentFaceOffset];
            }
            set
            {
                this.CheckCrawlerIsReset();
                this.CheckEndReached();
                var oldNodeCount = this._data.ConnectivityTable[this._baseIndex + this._currentFaceOffset];
                // A changed positive count must fit in the table after the header. Changing it
                // also relocates every later face of this polyhedron and the polyhedron's end.
                if (oldNodeCount != value && value > 0)
                    this.CheckRemainingSpace(value);
                this._data.ConnectivityTable[this._baseIndex + this._currentFaceOffset] = value;
                if (oldNodeCount != value)
                    this.UpdateNodeIds();
            }
        }

        /// <summary>
        /// Faces inside a polyhedron carry no id, so both accessors throw.
        /// </summary>
        public int Id { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        public IList<int> NodeIds
        {
            get
            {
                this.CheckCrawlerIsReset();
                this.CheckEndReached();
                return this._nodeIds;
            }
        }

        public ElementType Type => ElementType.Polygon;

        #endregion

        #region Specific members

        public int CurrentFaceIndex => this._currentFaceCount - 1;

        internal int CurrentSize
        {
            get
            {
                this.CheckCrawlerIsReset();

                // Offset of the current face's last node id from the base. Example: a face at
                // offset 5 with 3 nodes gives 8.
                return this._currentFaceOffset + this._data.ConnectivityTable[this._baseIndex + this._currentFaceOffset];
            }
        }

        /// <summary>
        /// The face count stored at the base index, read afresh on each call, so a changed
        /// FaceCount takes effect at once.
        /// </summary>
        public int MaxRange => this._data.ConnectivityTable[this._baseIndex];

        #endregion

        internal void Initialize(int baseIndex)
        {
            this._baseIndex = baseIndex;
            this.Reset();
        }

        #region Crawling members

        /// if moving past the span of the current face, recalculates the 
        ///  connectivity index.
        public PolyhedronFaceDataCrawler MoveNext()
        {
            this._currentFaceCount++;
            // The count check comes before the offset moves, so ending on the face count leaves
            // the crawler on the last face, which CurrentSize relies on.
            if (!this.CheckFaceCount())
            {
                this._endReached = true;
                return null;
            }

            //If already initialized, we jump over the node ids of this face
            if (this._currentFaceOffset > -1)
                this._currentFaceOffset += this.NodeCount + 1;
            //First face is right after the face count
            else
                this._currentFaceOffset = 1;

            if (!this.CheckOffset())
            {
                this._endReached = true;
                return null;
            }

            this.UpdateNodeIds();

            return this;
        }

        public PolyhedronFaceDataCrawler Reset()
        {
            this._currentFaceOffset = -1;
            this._currentFaceCount = 0;
            this._nodeIds = null;
            this._endReached = false;

            return this;
        }
        void IEnumerator.Reset()
        {
            this.Reset();
        }

        #endregion

        #region IEnumerator members

        public IPolygonDefinition Current => this;
        object IEnumerator.Current => this.Current;
        bool IEnumerator.MoveNext()
        {
            return this.MoveNext() != null;
        }

        #endregion

        #region IDisposable members

        public void Dispose()
        {
            //// Nothing to do yet
        }

        #endregion

        private void UpdateNodeIds()
        {
            var nodeCount = this.NodeCount;
            //Checking that there is enough space remaining for the number of nodes in this face
            if (nodeCount > 0)
                this.CheckRemainingSpace(nodeCount);
            //Otherwise, it is undesined at the moment and can only happen if user asks 
            //  one of the nodeIds after setting the faceCount to zero.
            //  We allow it for now in case users wants to change number of nodes.
            else
                nodeCount = this._data.ConnectivityTable.Count - this._baseIndex - this._currentFaceOffset - 1;

            // Example: base 9 and a face at offset 1 with 4 nodes gives entries 11 to 14.
            this._nodeIds = this._data.ConnectivityTable.CreateSegment(this._baseIndex + this._currentFaceOffset + 1, nodeCount);
        }

        private void CheckCrawlerIsReset()
        {
            if (this._currentFaceOffset < 0)
                throw new InvalidOperationException("Crawler has been reset, its properties are not available until it moves again.");
        }

        private bool CheckFaceCount()
        {
            return this._currentFaceCount <= this.MaxRange;
        }

        private bool CheckOffset()
        {
            // The header and at least one node id must lie inside the table.
            return this._currentFaceOffset + this._baseIndex <= this._data.ConnectivityTable.Count - 2;
        }

        private void CheckRemainingSpace(int spaceRequired)
        {
            if (spaceRequired > this._data.ConnectivityTable.Count - this._baseIndex - this._currentFaceOffset - 1)
                throw new IndexOutOfRangeException("Crawler is moving too far: there is no remaining space for node ids.");
        }

        private void CheckEndReached()
        {
            if (this._endReached)
                throw new InvalidOperationException("Crawler has reached the end of polyhedron face data.");
        }
    }
}
