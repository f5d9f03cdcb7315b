/*
 * Represents one configured region. Its solver Id and caption come from RegionCfg, its mesh
 * queries come from MeshBase over RegionData, and its supports are looked up in the whole mesh's
 * support repository. BuildSupports must run before Supports or GetSupportByType, since both read
 * the map it fills.
 */
using System.Linq;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Interfaces.Mesh;
using Melmedex.Rom.Interop.Mesh.RomObjects;
using System.Collections.Generic;

namespace Melmedex.Rom.Interop.Mesh
{
  /// <summary>
  /// Internal mesh region.
  /// </summary>
  internal class Region : MeshBase, IRegion
  {
    readonly RegionCfg _cfg;
    private readonly Mesh _mesh;
    private Dictionary<SupportEntityType, int> _supportIndexesByType;
    private ExteriorMesh _exteriorMesh;
    internal Region(RegionCfg cfg, Mesh mesh, RegionData regionData) : base(regionData, mesh)
    {
      _cfg = cfg;
      _mesh = mesh;
    }

    internal RegionCfg Configuration => _cfg;

    internal void BuildSupports()
    {
      // Keyed by entity type, so if two support configurations share a type, the later one's index
      // replaces the earlier one.
      _supportIndexesByType = new Dictionary<SupportEntityType, int>(_cfg.SupportCfgs.Count);
      foreach (var supportCfg in _cfg.SupportCfgs)
      {
        _supportIndexesByType[supportCfg.EntitiesType] =
          _mesh.SupportQuery.GetSupportIndexById(supportCfg.SolverId);
      }
    }

    internal void BuildRegion()
    {
      // A region without data gets no repositories and no exterior mesh.
      if (_regionData == null) { return; }
      BuildRepositories();
      if (_regionData.ExteriorMesh == null) { return; }
      _exteriorMesh = new ExteriorMesh(_regionData.ExteriorMesh, this, _mesh);
      _exteriorMesh.BuildRegion();
    }

    /// <inheritdoc/>
    public string SolverId => _cfg.SolverId;

    /// <inheritdoc/>
    public string Caption { get => _cfg.Caption; set => _cfg.Caption = value; }

    /// <inheritdoc/>
    public IReadOnlyList<ISupport> Supports =>
      _supportIndexesByType.Values.Select(index => _mesh.SupportQuery[index]).ToList().AsReadOnly();

    /// <inheritdoc/>
    public IExteriorMesh ExteriorMesh => _exteriorMesh;

    /// <inheritdoc/>
    public ISupport GetSupportByType(SupportEntityType type) =>
      _supportIndexesByType.TryGetValue(type, out int index) ? _mesh.SupportQuery[index] : null;

    /// <summary>
    /// Searches every support of the whole mesh, not only those configured for this region.
    /// </summary>
    public ISupport GetSupportById(string supportId) => _mesh.SupportQuery.GetSupportById(supportId);
  }
}
