/*
 * Wraps the exterior-mesh data of the whole mesh or of one region as a queryable mesh, whose
 * repositories are filled only when BuildRegion runs.
 */
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Interfaces.Mesh;
using System.Collections.Generic;
using Melmedex.Rom.Interop.Mesh.RomObjects;

namespace Melmedex.Rom.Interop.Mesh
{
  internal class ExteriorMesh : MeshBase, IExteriorMesh
  {
    private readonly Region _wholeRegion;

    public ExteriorMesh(RegionData regionData, Region wholeRegion, Mesh wholeMesh)
      : base(regionData, wholeMesh)
    {
      _wholeRegion = wholeRegion;
    }

    /// <summary>
    /// Null for the whole mesh's exterior mesh built by Mesh.GetExteriorMesh; the owning region
    /// when built by Region.BuildRegion.
    /// </summary>
    public IRegion WholeRegion => _wholeRegion;

    public IReadOnlyList<int> FaceToElementId => _regionData.FaceData.ConnectivityToElement;

    internal void BuildRegion()
    {
      BuildRepositories();
    }
  }
}
