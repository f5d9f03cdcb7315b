using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Melmedex.Rom.Interop.Common
{
    /// <summary>
    /// Array of fixed size, pinned in memory, whose address is handed to the unmanaged library.
    /// </summary>
    /// <typeparam name="T">Type of the items.</typeparam>
    internal sealed class PinnedArray<T> : Collection<T>, IDisposable where T : struct
    {
        #region Attributes

        private readonly T[] _array;
        private GCHandle _handle;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates and pins an array of the given size.
        /// </summary>
        /// <param name="count">Number of items.</param>
        public PinnedArray(int count) : this(new T[count]) { }

        private PinnedArray(T[] array) : base(array)
        {
            _array = array;
            _handle = GCHandle.Alloc(array, GCHandleType.Pinned);
        }

        #endregion

        #region Methods and Properties

        /// <summary>
        /// Gets the address of the first item.
        /// </summary>
        public IntPtr AddrOfPinnedArray
        {
            get { return _handle.AddrOfPinnedObject(); }
        }

        /// <summary>
        /// Gets a view of a part of the array, over the same memory.
        /// </summary>
        /// <param name="offset">Index of the first item.</param>
        /// <param name="count">Number of items.</param>
        public ArraySegment<T> CreateSegment(int offset, int count)
        {
            return new ArraySegment<T>(_array, offset, count);
        }

        /// <summary>
        /// Gets a copy of the array.
        /// </summary>
        public T[] GetArrayCopy()
        {
            return (T[])_array.Clone();
        }

        /// <summary>
        /// Unpins the array.
        /// </summary>
        public void Dispose()
        {
            if (_handle.IsAllocated)
            {
                _handle.Free();
            }
        }

        #endregion
    }
}
