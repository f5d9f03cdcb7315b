using System;
using System.Collections.Generic;

namespace Melmedex.Rom.Interop.Mesh.Repositories
{
    // This class is not user-facing (no interfaces are exposed)
    internal partial class SupportRepository
    {
        /// Builds the supports
        internal void BuildSupports()
        {
            this._supportIndexesById = new Dictionary<string, int>(this._supports.Count);

            for (var i = 0; i < this._supports.Count; i++)
                this._supportIndexesById.Add(this._supports[i].Configuration.SolverId, i);
        }
    }
}
