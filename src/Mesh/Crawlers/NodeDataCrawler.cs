/*
 * Walks a NodeData one node at a time, pairing each id in NodeIds with a slice of NodeCoordinates
 * that holds dimension values, starting at index times dimension. Unlike the element crawlers,
 * Current builds a new Node from the current Id and Coordinates on each read. It therefore throws
 * under the same conditions as those properties: before the first MoveNext and after MoveNext has
 * returned null.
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
    /// Not user-facing.
    /// </summary>
    internal class NodeDataCrawler : IEnumerator<INode>
    {
        private readonly NodeData _data;
        private int _currentIndex;
        private IList<double> _coordinates;
        /// <summary>
        /// Number of coordinates per node, fixed at construction; it sets both the slice length and
        /// the stride between nodes.
        /// </summary>
        private readonly int _dimension;
        private bool _endReached;

        internal NodeDataCrawler(NodeData data, int dimension)
        {
            this._data = data;
            this._dimension = dimension;
            this.Reset();
        }

        #region INode members

        public int Id
        {
            get
            {
                this.CheckCrawlerIsReset();
                this.CheckEndReached();
                return this._data.NodeIds[this._currentIndex];
            }
            set
            {
                this.CheckCrawlerIsReset();
                this.CheckEndReached();
                this._data.NodeIds[this._currentIndex] = value;
            }
        }

        public IList<double> Coordinates
        {
            get
            {
                this.CheckCrawlerIsReset();
                this.CheckEndReached();
                return this._coordinates;
            }
        }
        #endregion

        /// <summary>
        /// From the data's Configuration; the walk is bounded by the array lengths instead.
        /// </summary>
        public int MaxRange => (int)this._data.Configuration.Count;

        #region Crawling members

        public NodeDataCrawler MoveNext()
        {
            // Check that we are not at the end of data
            this._currentIndex++;

            if (!this.CheckIndexes())
            {
                this._endReached = true;
                return null;
            }

            // Example: with dimension 3, node 2 reads coordinates 6, 7 and 8.
            this._coordinates = this._data.NodeCoordinates.CreateSegment(this._currentIndex * this._dimension, this._dimension);

            return this;
        }

        public NodeDataCrawler Reset()
        {
            this._currentIndex = -1;
            this._coordinates = null;
            this._endReached = false;

            return this;
        }
        void IEnumerator.Reset()
        {
            this.Reset();
        }

        #endregion

        #region IEnumerator<T> members

        /// <summary>
        /// Each read allocates a new Node, so reading Current twice in one step gives two objects.
        /// </summary>
        public INode Current => new Node(this.Id, this.Coordinates);
        object IEnumerator.Current => this.Current;
        bool IEnumerator.MoveNext()
        {
            return this.MoveNext() != null;
        }

        #endregion

        private void CheckCrawlerIsReset()
        {
            if (this._currentIndex < 0)
                throw new InvalidOperationException("Crawler has been reset, its properties are not available until it moves again.");
        }

        private bool CheckIndexes()
        {
            if (this._currentIndex >= this._data.NodeIds.Count) return false;
            // Ensures a full slice remains: with 9 coordinates and dimension 3, index 2 starts at
            // 6 ≤ 6 and passes, while index 3 starts at 9 and ends the walk.
            if (this._currentIndex * this._dimension > this._data.NodeCoordinates.Count - this._dimension) return false;

            return true;
        }

        private void CheckEndReached()
        {
            if (this._endReached)
                throw new InvalidOperationException("Crawler has reached the end of node data.");
        }

        #region IDisposable members

        public void Dispose()
        {
            //// Nothing to do yet
        }

        #endregion
    }
}
