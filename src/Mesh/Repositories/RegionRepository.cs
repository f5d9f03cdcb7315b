/*
 * Exposes the mesh's regions as a read-only list and looks them up by solver id through a
 * dictionary of list positions. The list and the dictionary stay null until InitializeRegions
 * fills them, so lookups and Count throw before then.
 */
using System.Collections;
using System.Collections.Generic;
using Melmedex.Rom.Interop.Interfaces.Mesh;

namespace Melmedex.Rom.Interop.Mesh.Repositories
{
    internal partial class RegionRepository : IRegionQuery, IReadOnlyList<IRegion>
    {
        private readonly Mesh _mesh;
        private readonly IReadOnlyList<Configuration.RegionCfg> _regionCfgs;
        private List<Region> _regions;
        private Dictionary<string, int> _regionIndexesById;

        // Constructor
        internal RegionRepository(Mesh mesh, IReadOnlyList<Configuration.RegionCfg> regionCfgs)
        {
            this._mesh = mesh;
            this._regionCfgs = regionCfgs;
        }

        public int GetRegionIndexById(string regionId)
        {
            // Returns -1 for an unknown id; a null id makes the dictionary throw
            // ArgumentNullException.
            return this._regionIndexesById.TryGetValue(regionId, out var regionIdx) ? regionIdx : -1;
        }

        public IRegion GetRegionById(string regionId)
        {
            // Returns null when the id is not indexed, otherwise the region at the mapped
            // position.
            return this._regionIndexesById.TryGetValue(regionId, out var regionIdx) ? this._regions[regionIdx] : null;
        }

        #region IReadOnlyList members

        public IEnumerator<IRegion> GetEnumerator()
        {
            return new Common.GenericEnumerator<IRegion>(this);
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public int Count => this._regions.Count;
        public IRegion this[int index] => this._regions[index];

        #endregion
    }
}
