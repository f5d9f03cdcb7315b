/*
 * Walks an EdgeData one edge at a time. Edge ids come from EdgeIds at the edge index, and each
 * edge's two node ids sit in ConnectivityTable at twice that index. The crawler is itself the
 * current element, so Current returns the same instance, and its Id and NodeIds change with every
 * MoveNext. Reset puts it before the first edge. MoveNext must run before any property is read,
 * and once it returns null the properties throw until Reset is called again.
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
    public class EdgeDataCrawler : IEnumerator<IEdgeDefinition>, IEdgeDefinition
    {
        private readonly EdgeData _data;
        /// <summary>
        /// _currentIndex indexes EdgeIds and _currentConnectivityIndex points at the edge's first
        /// node in ConnectivityTable; both are -1 while reset.
        /// </summary>
        private int _currentIndex;
        private int _currentConnectivityIndex;
        private IList<int> _nodeIds;
        private bool _endReached;

        internal EdgeDataCrawler(EdgeData data)
        {
            this._data = data;
            this.Reset();
        }

        #region IEdgeDefinition members

        public int Id
        {
            get
            {
                this.CheckCrawlerIsReset();
                this.CheckEndReached();
                return this._data.EdgeIds[this._currentIndex];
            }
            set
            {
                this.CheckCrawlerIsReset();
                this.CheckEndReached();
                this._data.EdgeIds[this._currentIndex] = value;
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
        #endregion

        /// <summary>
        /// Reported from the data's Configuration; the walk itself is bounded by the array lengths,
        /// not by this value.
        /// </summary>
        public int MaxRange => (int)this._data.Configuration.Count;

        #region Crawling members

        public EdgeDataCrawler MoveNext()
        {
            // The first move after Reset takes the connectivity index from -1 to 0; later moves
            // step by 2, so edge 3 starts at entry 6.
            this._currentIndex++;
            if (this._currentConnectivityIndex > -1)
                this._currentConnectivityIndex += 2;
            else
                this._currentConnectivityIndex = 0;

            // Whichever of EdgeIds and the connectivity table runs out first ends the walk.
            if (!this.CheckIndexes())
            {
                this._endReached = true;
                return null;
            }

            this.UpdateNodeIds();

            return this;
        }

        public EdgeDataCrawler Reset()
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

        #region IEnumerator<T> members

        public IEdgeDefinition Current => this;
        object IEnumerator.Current => this.Current;
        bool IEnumerator.MoveNext()
        {
            // Maps the null end marker of the public MoveNext to false for foreach.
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
            //Unlike for faces, we know the node count (2)
            var nodeCount = 2;
            this.CheckRemainingSpace(nodeCount);

            this._nodeIds = this._data.ConnectivityTable.CreateSegment(this._currentConnectivityIndex, nodeCount);
        }

        private void CheckCrawlerIsReset()
        {
            if (this._currentIndex < 0 ||
                this._currentConnectivityIndex < 0)
                throw new InvalidOperationException("Crawler has been reset, its properties are not available until it moves again.");
        }

        private void CheckRemainingSpace(int spaceRequired)
        {
            var remainingSpace = this._data.ConnectivityTable.Count - this._currentConnectivityIndex;

            if (spaceRequired > remainingSpace)
                throw new IndexOutOfRangeException($"Not enough space remaining to add {spaceRequired} nodes to an edge (remaining space: {remainingSpace}).");
        }

        private bool CheckIndexes()
        {
            if (this._currentIndex >= this._data.EdgeIds.Count) return false;
            // Requires two entries from the edge start: with a table of 6 entries, index 4 passes
            // (4 ≤ 4) and index 6 ends the walk.
            if (this._currentConnectivityIndex > this._data.ConnectivityTable.Count - 2) return false;

            return true;
        }

        private void CheckEndReached()
        {
            if (this._endReached)
                throw new InvalidOperationException("Crawler has reached the end of edge data.");
        }
    }
}
