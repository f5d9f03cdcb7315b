/*
 * Wraps a list of SupportData as read-only ISupport objects and looks them up by SolverId. The id
 * dictionary is filled by BuildSupports, which uses Add, so a repeated SolverId throws there. Id
 * lookups throw until BuildSupports has run.
 */
using System.Collections;
using System.Collections.Generic;
using Melmedex.Rom.Interop.Interfaces.Mesh;

namespace Melmedex.Rom.Interop.Mesh.Repositories
{
    internal partial class SupportRepository : ISupportQuery, IReadOnlyList<ISupport>
    {
        private readonly IReadOnlyList<RomObjects.SupportData> _supports;
        private Dictionary<string, int> _supportIndexesById;

        // Constructor
        internal SupportRepository(IReadOnlyList<RomObjects.SupportData> supports)
        {
            this._supports = supports;
        }

        #region IReadOnlyList members

        public IEnumerator<ISupport> GetEnumerator()
        {
            return new Common.GenericEnumerator<ISupport>(this);
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public int Count => this._supports.Count;
        /// <summary>
        /// Each access wraps the data in a new Support, so two reads of one index give distinct
        /// objects.
        /// </summary>
        public ISupport this[int index] => new Support(this._supports[index]);

        public int GetSupportIndexById(string supportId)
        {
            // Returns -1 for an unknown id.
            return this._supportIndexesById.TryGetValue(supportId, out var supportIdx) ? supportIdx : -1;
        }

        public ISupport GetSupportById(string supportId)
        {
            return this._supportIndexesById.TryGetValue(supportId, out var supportIdx) ? new Support(this._supports[supportIdx]) : null;
        }

        #endregion
    }
}
