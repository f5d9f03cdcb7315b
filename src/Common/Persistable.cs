using System;

using Melmedex.Rom.Interop.Interfaces.Common;
using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Common
{
    /// <summary>
    /// Base class of the objects that the unmanaged library saves to and reads from a file.
    /// </summary>
    public class Persistable : RomObject, IPersistable
    {
        #region Constructor

        /// <summary>
        /// Creates the wrapper of an unmanaged persistable object.
        /// </summary>
        /// <param name="ptr">Pointer to unmanaged object.</param>
        protected Persistable(IntPtr ptr) : base(ptr) { }

        #endregion

        #region IPersistable interface

        /// <inheritdoc/>
        public void Save(string filename)
        {
            // The filename goes to the library as is. Any error it reports is thrown as
            // RomException.
            DoCall(Wrapper.RomPersistableSave, filename);
        }

        /// <inheritdoc/>
        public void Resume(string filename)
        {
            DoCall(Wrapper.RomPersistableResume, filename);
        }

        /// <inheritdoc/>
        public int GetHash()
        {
            // The hash is only returned when the library reports no error.
            return DoCallRet(Wrapper.RomPersistableGetHash);
        }

        #endregion
    }
}
