/*
 * Presents the unmanaged parametric space configuration as a read-only indexed container of
 * ParameterCfg objects. Count, the indexer and IndexOf each call the shared container wrapper
 * entries on this object's pointer. Enumeration and Contains are built on top of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Interfaces.Common;
using Melmedex.Rom.Interop.Interfaces.Project;
using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Configuration
{
    /// <summary>
    /// This object is used to configure a <see cref="IParametricSpace"/>.
    /// </summary>
    public sealed class ParametricSpaceCfg : Configuration, IContainer<ParameterCfg>
    {
        #region Constructor

        private ParametricSpaceCfg(IntPtr ptr) : base(ptr) { }

        #endregion

        #region Enumerator and indexary operator

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        
        /// <inheritdoc />
        public IEnumerator<ParameterCfg> GetEnumerator()
        {
            // Count is read once before the loop, so afterwards each iteration makes only the
            // native call for its item.
            int count = Count;
            for (int i = 0; i < count;  i++)
            {
                yield return this[i];
            }
        }

        #endregion

        #region IContainer<ParameterCfg>

        /// <inheritdoc />
        public int Count 
        {
            get { return (int)DoCallRet(Wrapper.RomContainerGetCount); }
        }

        /// <inheritdoc />
        public ParameterCfg this[int index] 
        {
            get 
            {
                // The index is cast to uint, so a negative index such as -1 reaches the native
                // call as 4294967295.
                IntPtr ptr = DoCallRet(Wrapper.RomContainerGetObject, (uint)index);
                return GetObjectWrapper<ParameterCfg>(ptr);
            }
        }

        /// <inheritdoc />
        public bool Contains(ParameterCfg item)
        {
            // This relies on IndexOf returning a negative value for an item that is absent.
            return IndexOf(item) >= 0;
        }

        /// <inheritdoc />
        public int IndexOf(ParameterCfg obj) 
        {
            // obj.Ptr is read directly, so a null item throws NullReferenceException before any
            // native call.
            return DoCallRet(Wrapper.RomContainerIndexOf, obj.Ptr);
        }

        #endregion
    }
}
