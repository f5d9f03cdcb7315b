/*
 * Walks standard element data one element at a time and exposes the current element's id, type and
 * node ids as a view over the ElementIds and ElementTypes lists and the shared ConnectivityTable.
 * The same instance is both the enumerator and its current item, so Current returns this, and each
 * move changes what values read earlier refer to. Two cursors advance together: _currentIndex by
 * one per element, and _currentConnectivityIndex by the node count of the type being left. After
 * Reset both cursors are -1 and the element properties throw until the next move.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Interfaces.Mesh;
using Melmedex.Rom.Interop.Mesh.RomObjects;

namespace Melmedex.Rom.Interop.Mesh.Crawlers
{
    /// <summary>
    /// The Type element of this crawler does not preserve its state when it changes.
    /// This means that the element node ids will be updated when the element Type changes.
    /// Avoid expensive internal calculations by changing Type only when you need to.
    /// </summary>
    /// <summary>
    /// Class that implements <see cref="IElementDefinition"/> for <see cref="StdElementData"/> objects.
    /// </summary>
    internal class StdElementDataCrawler : IEnumerator<IElementDefinition>, IElementDefinition
    {
        #region Attributes

        /// <summary>Standard element data wrapper.</summary>
        private readonly StdElementData _data;

        /// <summary>Index pointing to the elment id and element type lists.</summary>
        private int _currentIndex;

        /// <summary>Index pointing to the connectivity table.</summary>
        private int _currentConnectivityIndex;

        /// <summary>Element node ids.</summary>
        private IList<int> _nodeIds;

        /// <summary>True if it is the end of element data, false otherwise.</summary>
        private bool _endReached;

        #endregion

        #region Constructor

        /// <summary>
        /// Default constructor used by <see cref="StdElementData.GetEnumerator"/> method.
        /// </summary>
        /// <param name="data"><see cref="StdElementData"/> object.</param>
        internal StdElementDataCrawler(StdElementData data)
        {
            _data = data;
            // Starts before the first element, so the first MoveNext lands on index 0.
            Reset();
        }

        #endregion

        #region IElementDefinition

        /// <inheritdoc/>
        public int Id
        {
            get
            {
                CheckCrawlerIsReset();
                CheckEndReached();
                return _data.ElementIds[_currentIndex];
            }
            set
            {
                CheckCrawlerIsReset();
                CheckEndReached();
                // Writes go straight into the data's ElementIds list at the current position.
                _data.ElementIds[_currentIndex] = value;
            }
        }

        /// <inheritdoc/>
        public ElementType Type
        {
            get
            {
                CheckCrawlerIsReset();
                CheckEndReached();
                return (ElementType)_data.ElementTypes[_currentIndex];
            }
            set
            {
                CheckCrawlerIsReset();
                CheckEndReached();
                // Rejects unsupported or user-only types before anything is written.
                CheckElementType(value);
                // The old type is captured before it is overwritten, so its node count can be
                // compared with the new one.
                var oldType = (ElementType)_data.ElementTypes[_currentIndex];
                _data.ElementTypes[_currentIndex] = (int)value;

                // The node-id segment is rebuilt only when the node count changes. It starts at
                // the same connectivity index with the new length, and the connectivity index
                // itself does not move.
                if (ElementHelper.NodeCountByType[oldType] != ElementHelper.NodeCountByType[value])
                {
                    UpdateNodeIds();
                }
            }
        }

        /// <inheritdoc/>
        public IList<int> NodeIds
        {
            get
            {
                CheckCrawlerIsReset();
                CheckEndReached();
                return _nodeIds;
            }
        }

        /// <inheritdoc/>
        public int CurrentConnectivityIndex
        {
            get { return _currentConnectivityIndex; }
        }

        /// <inheritdoc/>
        public int MaxRange
        {
            // This is the configured element count, not the length of ElementIds.
            get { return (int)_data.Configuration.Count; }
        }

        #endregion

        #region Methods

        /// <inheritdoc/>
        public StdElementDataCrawler MoveNext()
        {
            // The first move sets the connectivity index to 0. Later moves add the node count of
            // the element being left; for example, a 4-node element at offset 0 moves the next
            // element to offset 4. Once the end is reached, calling this again throws from the
            // Type getter, because _endReached is set.
            if (_currentConnectivityIndex > - 1)
            {
                _currentConnectivityIndex += ElementHelper.NodeCountByType[Type];
            }
            else
            {
                _currentConnectivityIndex = 0;
            }

            _currentIndex++;

            // Iteration ends when either the element list or the connectivity table is exhausted.
            if (!CheckIndexes())
            {
                _endReached = true;
                // Returns null so that the non-generic MoveNext below can report false.
                return null;
            }

            UpdateNodeIds();

            return this;
        }

        #region IEnumerator

        /// <inheritdoc/>
        public StdElementDataCrawler Reset()
        {
            _currentIndex = -1;
            _currentConnectivityIndex = -1;
            // Clears the node ids so that no segment from before the reset stays reachable.
            _nodeIds = null;
            _endReached = false;
            return this;
        }

        /// <inheritdoc/>
        void System.Collections.IEnumerator.Reset()
        {
            Reset();
        }

        #endregion

        #endregion

        #region Properties and methods for IEnumerator

        public IElementDefinition Current
        {
            get { return this; }
        }

        object System.Collections.IEnumerator.Current
        {
            get { return Current; }
        }

        bool System.Collections.IEnumerator.MoveNext()
        {
            return MoveNext() != null;
        }

        /// <summary>
        /// The crawler owns no resources, so disposing it does nothing.
        /// </summary>
        public void Dispose() { }

        #endregion

        #region Other Methods

        private void UpdateNodeIds()
        {
            int count = ElementHelper.NodeCountByType[Type];
            CheckRemainingSpace(count);
            // The node ids are a segment of count entries taken from the connectivity table at the
            // current offset.
            _nodeIds = _data.ConnectivityTable.CreateSegment(_currentConnectivityIndex, count);
        }

        private void CheckCrawlerIsReset()
        {
            // A negative cursor means the crawler has not moved since the last Reset.
            if (_currentIndex < 0 || _currentConnectivityIndex < 0)
            {
                throw new InvalidOperationException("Crawler has been reset, its properties are not available until it moves again.");
            }
        }

        private void CheckRemainingSpace(int spaceRequired)
        {
            // For example, with a table of 10 entries, offset 8 and a type needing 4 nodes,
            // remaining is 2, so this throws.
            int remaining = _data.ConnectivityTable.Count - _currentConnectivityIndex;

            if (remaining < spaceRequired)
            {
                throw new IndexOutOfRangeException($"Not enough space remaining to add this type of element. Remaining: {remaining}; Required: {spaceRequired}.");
            }
        }

        private bool CheckIndexes()
        {
            if (_currentIndex >= _data.ElementIds.Count)
            {
                return false;
            }

            // This is the same as testing whether the offset is at or beyond the end of the table.
            if (_currentConnectivityIndex > _data.ConnectivityTable.Count - 1)
            {
                return false;
            }

            return true;
        }

        private static void CheckElementType(ElementType type)
        {
            // Only the listed values are rejected, and every other ElementType passes.
            switch (type)
            {
                case ElementType.GroupTopology:
                case ElementType.NumElementTypes:
                case ElementType.MixedNoPolyhedra:
                case ElementType.MixedNoPolygon:
                    throw new InvalidEnumArgumentException("This value of the enum is not supported:" + type);

                case ElementType.Polygon:
                case ElementType.Polyhedron:
                    throw new InvalidEnumArgumentException("Use AddUserElement() for polygons and polyhedrons.");
            }
        }

        private void CheckEndReached()
        {
            if (_endReached)
            {
                throw new InvalidOperationException("Crawler has reached the end of standard element data.");
            }
        }

        #endregion
    }
}
