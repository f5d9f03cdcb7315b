using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Melmedex.Rom.Interop.Common
{
    /// <summary>
    /// Array of fixed size, pinned in memory, whose address is handed to the unmanaged library.
    /// </summary>
    /// <typeparam name="T">Type of the items.</typeparam>
    internal sealed class PinnedArray<T> : IList<T>, IReadOnlyList<T>, IDisposable where T : struct
    {
        #region Attributes

        private readonly T[] _array;
        /// <summary>
        /// Not readonly because GCHandle is a struct. Free must act on the field itself so
        /// IsAllocated turns false; a second Dispose then skips Free.
        /// </summary>
        private GCHandle _handle;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates and pins an array of the given size.
        /// </summary>
        /// <param name="count">Number of items.</param>
        public PinnedArray(int count)
        {
            _array = new T[count];
            // Pinned so the GC never moves the array while the library holds its address. Alloc
            // throws ArgumentException when T holds references.
            _handle = GCHandle.Alloc(_array, GCHandleType.Pinned);
        }

        #endregion

        #region Methods and Properties

        /// <summary>
        /// Gets the address of the first item.
        /// </summary>
        public IntPtr AddrOfPinnedArray
        {
            // After Dispose the handle is freed, and this throws InvalidOperationException.
            get { return _handle.AddrOfPinnedObject(); }
        }

        /// <summary>
        /// Gets a view of a part of the array, over the same memory.
        /// </summary>
        /// <param name="offset">Index of the first item.</param>
        /// <param name="count">Number of items.</param>
        public ArraySegment<T> CreateSegment(int offset, int count)
        {
            // The segment shares the pinned memory, so writes through it reach the library. An
            // offset or count past the end throws.
            return new ArraySegment<T>(_array, offset, count);
        }

        /// <summary>
        /// Gets a copy of the array.
        /// </summary>
        public T[] GetArrayCopy()
        {
            // The copy is not pinned, and changes to it never reach the library.
            return (T[])_array.Clone();
        }

        /// <summary>
        /// Unpins the array.
        /// </summary>
        public void Dispose()
        {
            // Makes a second Dispose a no-op. There is no finalizer, so the array stays pinned
            // until Dispose runs.
            if (_handle.IsAllocated)
            {
                _handle.Free();
            }
        }

        #endregion

        #region IList<T>: a fixed size list over the array

        public T this[int index]
        {
            get { return _array[index]; }
            // Writes go straight into the memory the library sees.
            set { _array[index] = value; }
        }

        public int Count
        {
            get { return _array.Length; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public int IndexOf(T item) => Array.IndexOf(_array, item);

        public bool Contains(T item) => IndexOf(item) >= 0;

        public void CopyTo(T[] array, int arrayIndex) => _array.CopyTo(array, arrayIndex);

        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)_array).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// The pinned buffer cannot be resized, so every member that would change the size throws.
        /// </summary>
        public void Add(T item) => throw new NotSupportedException("The array has a fixed size.");

        public void Insert(int index, T item) => throw new NotSupportedException("The array has a fixed size.");

        public bool Remove(T item) => throw new NotSupportedException("The array has a fixed size.");

        public void RemoveAt(int index) => throw new NotSupportedException("The array has a fixed size.");

        public void Clear() => throw new NotSupportedException("The array has a fixed size.");

        #endregion
    }
}
