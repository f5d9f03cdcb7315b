using System;

using Melmedex.Rom.Interop.Interfaces.Common;
using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Configuration
{
    /// <summary>
    /// Base class of the configurations identified by the solver.
    /// </summary>
    public class SolverConfiguration : Configuration, IIdentifiableBySolver
    {
        #region Constructor

        /// <summary>
        /// Creates the configuration for an unmanaged object.
        /// </summary>
        /// <param name="ptr">Pointer to unmanaged object.</param>
        protected SolverConfiguration(IntPtr ptr) : base(ptr) { }

        #endregion

        #region IIdentifiableBySolver properties

        /// <inheritdoc/>
        public string SolverId
        {
            // RomGetSolverId returns the string itself, not an error handle. The string is not
            // released here.
            get { return RetToString(Wrapper.RomGetSolverId(Ptr), false); }
            // Library errors are thrown as RomException.
            set { DoCall(Wrapper.RomSetSolverId, value); }
        }

        #endregion
    }
}
