/*
 * Wraps a list held by the unmanaged library and reads it one call at a time. The count, each item
 * and each index lookup go to the library through the DoCall helpers of RomObject, and any error
 * comes back as a RomException. Items are turned into wrappers by GetObjectWrapper, so a pointer
 * seen again yields the cached wrapper. Enumeration goes through the indexer.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Melmedex.Rom.Interop.Interfaces.Common;
using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Common
{
    /// <summary>
    /// Container of objects owned by the unmanaged library.
    /// </summary>
    /// <typeparam name="T">Type of the items in the container.</typeparam>
    public sealed class Container<T> : RomObject, IContainer<T> where T : RomObject
    {
        #region Constructor

        /// <summary>
        /// Private, because wrappers are created by reflection in GetObjectWrapper from the
        /// unmanaged pointer.
        /// </summary>
        private Container(IntPtr ptr) : base(ptr) { }

        #endregion

        #region Enumerator and indexary operator

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <inheritdoc />
        public IEnumerator<T> GetEnumerator()
        {
            // The count is read once, so the loop makes one count call; items added during
            // enumeration are not visited.
            int count = Count;
            for (int i = 0; i < count; i++)
            {
                yield return this[i];
            }
        }

        #endregion

        #region IContainer<T>

        /// <inheritdoc />
        public int Count
        {
            get { return (int)DoCallRet(Wrapper.RomContainerGetCount); }
        }

        /// <inheritdoc />
        public T this[int index]
        {
            get
            {
                // The cast reinterprets a negative index as a large unsigned one (-1 becomes
                // 4294967295), leaving range checks to the library.
                IntPtr ptr = DoCallRet(Wrapper.RomContainerGetObject, (uint)index);
                return GetObjectWrapper<T>(ptr);
            }
        }

        /// <inheritdoc />
        public bool Contains(T item)
        {
            // Relies on IndexOf reporting an absent item with a negative number.
            return IndexOf(item) >= 0;
        }

        /// <inheritdoc />
        public int IndexOf(T obj)
        {
            // Items are matched by unmanaged pointer, not by wrapper instance.
            return DoCallRet(Wrapper.RomContainerIndexOf, obj.Ptr);
        }

        #endregion
    }
}
