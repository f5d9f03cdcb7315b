/*
 * Maps integer ids to item indexes in two ways. One uses an array for ids in a known contiguous
 * range. The other uses a dictionary for any ids. Both report a missing id as index -1 with false.
 */
using System.Collections.Generic;

namespace Melmedex.Rom.Interop.Common
{
    /// <summary>
    /// Indexes ids that lie in a contiguous range with an array; an unknown id gives index -1.
    /// </summary>
    internal sealed class IdIndexerByArray : IIdIndexer
    {
        private readonly int _minId;
        private readonly int[] _indexes;

        internal IdIndexerByArray(int minId, int count)
        {
            _minId = minId;
            _indexes = new int[count];
            for (int i = 0; i < count; i++)
            {
                // -1 marks a free slot, so storing -1 as an index later makes that id read as
                // unknown.
                _indexes[i] = -1;
            }
        }

        public bool TryGetIndex(int id, out int index)
        {
            // With minId 100 and count 5, id 103 gives offset 3; id 99 gives -1 and id 105 gives
            // 5, and both fall outside and yield -1.
            int offset = id - _minId;
            index = offset >= 0 && offset < _indexes.Length ? _indexes[offset] : -1;
            return index != -1;
        }

        public bool TrySetIndex(int id, int index)
        {
            int offset = id - _minId;
            // An id outside the range is refused and nothing is stored.
            if (offset < 0 || offset >= _indexes.Length)
            {
                return false;
            }
            _indexes[offset] = index;
            return true;
        }
    }

    /// <summary>
    /// Indexes any ids with a dictionary; an unknown id gives index -1.
    /// </summary>
    internal sealed class IdIndexerByDictionary : IIdIndexer
    {
        private readonly Dictionary<int, int> _indexes;

        internal IdIndexerByDictionary(int capacity)
        {
            _indexes = new Dictionary<int, int>(capacity);
        }

        public bool TryGetIndex(int id, out int index)
        {
            if (_indexes.TryGetValue(id, out index))
            {
                return true;
            }
            // TryGetValue leaves 0 in the out value on a miss; it is replaced by -1 so both
            // indexers report a miss the same way.
            index = -1;
            return false;
        }

        public bool TrySetIndex(int id, int index)
        {
            // The indexer assigns rather than adds, so setting a duplicate id replaces its index
            // and every id is accepted.
            _indexes[id] = index;
            return true;
        }
    }
}
