/*
 * Walks any IReadOnlyList by position: MoveNext advances a cursor that starts before the first
 * item, and Current reads the list at that cursor, so changes to the list show up during
 * enumeration.
 */
using System.Collections;
using System.Collections.Generic;

namespace Melmedex.Rom.Interop.Common
{
    /// <summary>
    /// Enumerates the items of a read-only list by index.
    /// </summary>
    /// <typeparam name="T">Type of the items.</typeparam>
    internal sealed class GenericEnumerator<T> : IEnumerator<T>
    {
        private readonly IReadOnlyList<T> _list;
        /// <summary>
        /// -1 places the cursor before the first item, so the first MoveNext lands on index 0.
        /// </summary>
        private int _index = -1;

        internal GenericEnumerator(IReadOnlyList<T> list)
        {
            _list = list;
        }

        public T Current
        {
            get { return _list[_index]; }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public bool MoveNext()
        {
            // The increment happens before the comparison: with an empty list the first call moves
            // to 0 and returns false.
            return ++_index < _list.Count;
        }

        public void Reset()
        {
            _index = -1;
        }

        public void Dispose() { }
    }
}
