/*
 * Builds the repository's regions in two passes. InitializeRegions creates one Region per
 * configuration, paired with the first RegionData whose Id equals its SolverId; it builds that
 * region's supports and indexes the region by SolverId. BuildRegions then builds every region, so
 * it needs InitializeRegions to have run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Mesh.RomObjects;

namespace Melmedex.Rom.Interop.Mesh.Repositories
{
    // This class is not user-facing (no interfaces are exposed)
    internal partial class RegionRepository
    {
        /// Builds the regions
        internal void InitializeRegions()
        {
            this._regions = new List<Region>(this._regionCfgs.Count);
            this._regionIndexesById = new Dictionary<string, int>(this._regionCfgs.Count);

            var regionIdx = 0;

            foreach (var regionCfg in this._regionCfgs)
            {
                var regionData = this._mesh.MeshData.RegionDatas.FirstOrDefault(rData => string.Equals(rData.Id, regionCfg.SolverId));
                var region = new Region(regionCfg, this._mesh, regionData);
                region.BuildSupports();

                this._regions.Add(region);
                // The indexer assignment means a repeated SolverId keeps the later index, while
                // both regions stay in the list.
                this._regionIndexesById[regionCfg.SolverId] = regionIdx++;
            }
        }

        // Builds regions
        internal void BuildRegions()
        {
            foreach (var region in this._regions)
                region.BuildRegion();
        }
    }
}
