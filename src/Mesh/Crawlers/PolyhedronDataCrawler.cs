/*
 * Walks a PolyhedronData whose ConnectivityTable stores each polyhedron as a face count followed
 * by its faces, each face being a node count and its node ids; element ids sit in the parallel
 * ElementIds list. A single PolyhedronFaceDataCrawler is shared across polyhedra: MoveNext points
 * it at the new polyhedron's start, and it then walks that polyhedron's faces. A polyhedron's
 * length is only known from its faces, so moving on drains the face crawler to its last face and
 * takes the span from there.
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
    internal class PolyhedronDataCrawler : IEnumerator<IPolyhedronDefinition>, IPolyhedronDefinition
    {
        private readonly PolyhedronData _data;
        private int _currentIndex;
        private int _currentConnectivityIndex;
        /// <summary>
        /// Owned and reused for every polyhedron; its base index is set by Initialize on each
        /// successful move.
        /// </summary>
        private readonly PolyhedronFaceDataCrawler _faceCrawler;
        private bool _endReached;

        internal PolyhedronDataCrawler(PolyhedronData data)
        {
            this._data = data;
            this._faceCrawler = new PolyhedronFaceDataCrawler(data);
            this.Reset();
        }

        #region IElementDefinition members

        public int Id
        {
            get
            {
                this.CheckCrawlerIsReset();
                this.CheckEndReached();
                return this._data.ElementIds[this._currentIndex];
            }
            set
            {
                this.CheckCrawlerIsReset();
                this.CheckEndReached();
                this._data.ElementIds[this._currentIndex] = value;
            }
        }

        #endregion

        #region IPolyhedronDefinition members

        public IList<int> NodeIds => throw new InvalidOperationException("A polyhedron must be defined by its faces.");

        public int CurrentConnectivityIndex => this._currentConnectivityIndex;

        /// <summary>
        /// Raises FaceCount, then advances the face crawler one step. The returned face is the one
        /// after the crawler's position. That is the newly counted face only when the crawler sits
        /// on the previous last face, or, for a count raised from 0, when it is reset.
        /// </summary>
        public IPolygonDefinition AddFace()
        {
            this.FaceCount++;

            var faceCrawler = this.FaceCrawler;
            faceCrawler.MoveNext();

            return faceCrawler.Current;
        }

        public int FaceCount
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
                // Each face needs at least two entries: at index 10 in a table of 15, 4 entries
                // remain, so a face count of 3, needing 6, throws.
                this.CheckRemainingSpace(value);
                this._data.ConnectivityTable[this._currentConnectivityIndex] = value;
            }
        }

        #endregion

        public ElementType Type => throw new NotSupportedException();

        public PolyhedronFaceDataCrawler FaceCrawler
        {
            get
            {
                this.CheckCrawlerIsReset();
                this.CheckEndReached();

                return this._faceCrawler;
            }
        }

        public int MaxRange => (int)this._data.Configuration.Count;

        #region Crawling members

        /// if moving past the span of the current polyhedron, recalculates the 
        ///  connectivity index.
        public PolyhedronDataCrawler MoveNext()
        {
            this._currentIndex++;
            // Runs the face crawler on from its current position until it stops, leaving it on the
            // last face so CurrentSize can give the polyhedron's extent.
            if (this._currentConnectivityIndex > -1)
            {
                while (this.FaceCrawler.MoveNext() != null) ;
                // Example: [2, 3,10,11,12, 3,13,14,15] at base 0 has faces at offsets 1 and 5.
                // Draining stops with the offset at 5, CurrentSize is 5+3 = 8, and the next
                // polyhedron starts at 0+8+1 = 9.
                this._currentConnectivityIndex += this.FaceCrawler.CurrentSize + 1;
            }
            else
                this._currentConnectivityIndex = 0;

            if (!this.CheckIndexes())
            {
                this._endReached = true;
                return null;
            }

            // Sets the face crawler's base to this polyhedron and resets it, so the faces restart
            // at the first one.
            this.FaceCrawler.Initialize(this._currentConnectivityIndex);

            return this;
        }

        public PolyhedronDataCrawler Reset()
        {
            // Resetting also resets the face crawler, though its base index stays until the next
            // Initialize.
            this._faceCrawler.Reset();
            this._currentIndex = -1;
            this._currentConnectivityIndex = -1;
            this._endReached = false;

            return this;
        }
        void IEnumerator.Reset()
        {
            this.Reset();
        }

        #endregion

        #region IEnumerator members

        public IPolyhedronDefinition Current => this;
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

        private void CheckCrawlerIsReset()
        {
            if (this._currentIndex < 0 ||
                this._currentConnectivityIndex < 0)
                throw new InvalidOperationException("Crawler has been reset, its properties are not available until it moves again.");
        }

        private void CheckRemainingSpace(int faceCount)
        {
            var remainingSpace = this._data.ConnectivityTable.Count - this._currentConnectivityIndex - 1;

            //// For each face defined, we need at least two node ids with its node count

            if (remainingSpace < faceCount * 2)
                throw new IndexOutOfRangeException($"Not enough space remaining to complete polyhedron definition (Remaining: {remainingSpace}; Required: {faceCount * 2}).");
        }

        private bool CheckIndexes()
        {
            if (this._currentIndex >= this._data.ElementIds.Count) return false;

            //// At least we need the node count for the first face
            if (this._currentConnectivityIndex > this._data.ConnectivityTable.Count - 3) return false;

            return true;
        }

        private void CheckEndReached()
        {
            if (this._endReached)
                throw new InvalidOperationException("Crawler has reached the end of polyhedron data.");
        }
    }
}
