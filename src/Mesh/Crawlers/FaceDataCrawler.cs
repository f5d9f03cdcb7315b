/*
 * Walks a FaceData whose ConnectivityTable stores each face as a node count followed by that many
 * node ids, with face ids held in the parallel FaceIds list. Because faces vary in size, each
 * face's start is found by adding the previous face's count plus one, so faces can only be reached
 * in order from the start. The crawler is its own Current and exposes the face under it through
 * Id, NodeCount, NodeIds and Type. All of these throw before the first MoveNext and after MoveNext
 * has returned null, until Reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Rom.Interop.Interfaces.Mesh;
using Melmedex.Rom.Interop.Mesh.RomObjects;

namespace Melmedex.Rom.Interop.Mesh.Crawlers
{
    /// <summary>
    /// Not user-facing. Public for now to look at what data should be exposed.
    /// </summary>
    public class FaceDataCrawler : IEnumerator<IFaceDefinition>, IFaceDefinition
    {
        private readonly FaceData _data;
        private int _currentIndex;
        /// <summary>
        /// Index of the current face's count entry in ConnectivityTable, or -1 while reset.
        /// </summary>
        private int _currentConnectivityIndex;
        private IList<int> _nodeIds;
        private bool _endReached;

        internal FaceDataCrawler(FaceData data)
        {
            this._data = data;
            this.Reset();
        }

        #region IFaceDefinition members

        public int Id
        {
            get
            {
                this.CheckCrawlerIsReset();
                this.CheckEndReached();
                return this._data.FaceIds[this._currentIndex];
            }
            set
            {
                this.CheckCrawlerIsReset();
                this.CheckEndReached();
                this._data.FaceIds[this._currentIndex] = value;
            }
        }

        public int NodeCount
        {
            get
            {
                this.CheckCrawlerIsReset();
                this.CheckEndReached();
                return this._data.ConnectivityTable[this._currentConnectivityIndex];
            }
            set
            {
                this.CheckCrawlerIsReset();
                this.CheckEndReached();
                var oldNodeCount = this._data.ConnectivityTable[this._currentConnectivityIndex];
                // A new positive count must fit in the entries after the count slot; a count of 0
                // skips the check. Writing it also moves where MoveNext will look for the next
                // face, since the next start is this index plus the count plus one.
                if (oldNodeCount != value && value > 0)
                    this.CheckRemainingSpace(value);
                this._data.ConnectivityTable[this._currentConnectivityIndex] = value;
                // NodeIds is rebuilt only when the count changed, so it spans the new number of
                // entries.
                if (oldNodeCount != value)
                    this.UpdateNodeIds();
            }
        }

        public IList<int> NodeIds
        {
            get
            {
                this.CheckCrawlerIsReset();
                this.CheckEndReached();
                return this._nodeIds;
            }
        }

        internal int CurrentConnectivityIndex => this._currentConnectivityIndex;

        /// <summary>
        /// Derived on each read from NodeCount through FaceHelper, so it throws under the same
        /// conditions as NodeCount.
        /// </summary>
        public ElementType Type => FaceHelper.GetFaceTypeFromNodeCount(this.NodeCount);
        #endregion

        /// <summary>
        /// Taken from the data's Configuration; MoveNext does not consult it.
        /// </summary>
        public int MaxRange => (int)this._data.Configuration.Count;

        #region Crawling members

        /// if moving past the span of the current face, recalculates the 
        ///  connectivity index.
        public FaceDataCrawler MoveNext()
        {
            this._currentIndex++;
            // Example: for table [3,10,11,12,4,20,21,22,23], the first face starts at 0, the next
            // at 0+3+1 = 4, and the one after at 4+4+1 = 9, where CheckIndexes ends the walk.
            if (this._currentConnectivityIndex > -1)
                this._currentConnectivityIndex += this._data.ConnectivityTable[this._currentConnectivityIndex] + 1;
            else
                this._currentConnectivityIndex = 0;

            if (!this.CheckIndexes())
            {
                this._endReached = true;
                return null;
            }

            this.UpdateNodeIds();

            return this;
        }

        public FaceDataCrawler Reset()
        {
            this._currentIndex = -1;
            this._currentConnectivityIndex = -1;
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

        public IFaceDefinition Current => this;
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
                nodeCount = this._data.ConnectivityTable.Count - this._currentConnectivityIndex - 1;

            // Example: a face at index 4 with count 4 gets entries 5 to 8.
            this._nodeIds = this._data.ConnectivityTable.CreateSegment(this._currentConnectivityIndex + 1, nodeCount);
        }

        private void CheckCrawlerIsReset()
        {
            if (this._currentIndex < 0 ||
                this._currentConnectivityIndex < 0)
                throw new InvalidOperationException("Crawler has been reset, its properties are not available until it moves again.");
        }

        private void CheckRemainingSpace(int spaceRequired)
        {
            // Counts the entries after the count slot: with 9 entries and a face at 4, 4 remain,
            // so a count of 5 throws.
            var remainingSpace = this._data.ConnectivityTable.Count - this._currentConnectivityIndex - 1;

            if (spaceRequired > remainingSpace)
                throw new IndexOutOfRangeException($"Not enough space remaining to add {spaceRequired} nodes to a face (remaining space: {remainingSpace}).");
        }

        private bool CheckIndexes()
        {
            if (this._currentIndex >= this._data.FaceIds.Count) return false;
            // At least the count and one node id must remain from the face start.
            if (this._currentConnectivityIndex > this._data.ConnectivityTable.Count - 2) return false;

            return true;
        }

        private void CheckEndReached()
        {
            if (this._endReached)
                throw new InvalidOperationException("Crawler has reached the end of face data.");
        }
    }
}
