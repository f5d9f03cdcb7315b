/*
 * Gives parts of a mesh, such as regions and exterior meshes, their own node, edge, face and
 * element repositories over the subset data in RegionData, while the mesh state comes from the
 * owning whole mesh. The query members simply forward to those repositories. The repositories are
 * created and built by BuildRepositories, which subclasses call from their own BuildRegion, so no
 * query member may be used before that call.
 */
using Melmedex.Rom.Interop.Interfaces.Mesh;
using System.Collections.Generic;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Mesh.Repositories;
using Melmedex.Rom.Interop.Mesh.RomObjects;

namespace Melmedex.Rom.Interop.Mesh
{
  /// <summary>
  /// Common base for mesh components that have mesh relation.
  /// </summary>
  internal abstract class MeshBase : IMeshBase, IMeshQuery
  {
    #region Private fields

    /// <summary>
    /// Set by InitializeRepositories, so a repeated BuildRepositories call rebuilds the existing
    /// repositories instead of creating new ones.
    /// </summary>
    private bool _isInitialized;
    /// <summary>
    /// Owning mesh; supplies the MeshState given to every repository and is returned as WholeMesh.
    /// </summary>
    private readonly Mesh _wholeMesh;
    /// <summary>
    /// Subset data for this part; protected so subclasses can read pieces such as FaceData or
    /// ExteriorMesh directly.
    /// </summary>
    protected readonly RegionData _regionData;

    /// <summary>
    /// These four stay null until BuildRepositories runs, and every query member below dereferences
    /// them.
    /// </summary>
    private NodeRepository _nodeRepository;
    private EdgeRepository _edgeRepository;
    private FaceRepository _faceRepository;
    private ElementRepository _elementRepository;
    #endregion

    #region Constructors

    protected MeshBase(RegionData regionData, Mesh wholeMesh)
    {
      _wholeMesh = wholeMesh;
      _regionData = regionData;
    }

    #endregion

    #region IMeshBase

    /// <summary>
    /// Every mesh has a whole mesh, i.e. for for the whole mesh
    /// it is the object itself.
    /// </summary>
    public IRomMesh WholeMesh => _wholeMesh;
    #endregion

    #region IMeshQuery

    /// <inheritdoc/>
    public IReadOnlyList<INode> Nodes => _nodeRepository;

    /// <inheritdoc/>
    public int NodeCount => _nodeRepository.Count;

    /// <inheritdoc/>
    public IReadOnlyList<IEdge> Edges => _edgeRepository;

    /// <inheritdoc/>
    public int EdgeCount => _edgeRepository.Count;

    /// <inheritdoc/>
    public IReadOnlyList<IFace> Faces => _faceRepository;

    /// <inheritdoc/>
    public int FaceCount => _faceRepository.Count;

    /// <inheritdoc/>
    public IReadOnlyList<IElement> Elements => _elementRepository;

    /// <inheritdoc/>
    public int ElementCount => _elementRepository.Count;

    /// <inheritdoc/>
    public INode GetNodeById(int nodeId)
    {
      return _nodeRepository.GetNodeById(nodeId);
    }

    /// <inheritdoc/>
    public IEdge GetEdgeById(int edgeId)
    {
      return _edgeRepository.GetEdgeById(edgeId);
    }

    /// <inheritdoc/>
    public IFace GetFaceById(int faceId)
    {
      return _faceRepository.GetFaceById(faceId);
    }

    /// <inheritdoc/>
    public IElement GetElementById(int elementId)
    {
      return _elementRepository.GetElementById(elementId);
    }

    /// <inheritdoc/>
    public INodeQuery NodeQuery => _nodeRepository;

    /// <inheritdoc/>
    public IEdgeQuery EdgeQuery => _edgeRepository;

    /// <inheritdoc/>
    public IFaceQuery FaceQuery => _faceRepository;

    /// <inheritdoc/>
    public IElementQuery ElementQuery => _elementRepository;

    #endregion

    #region Protected methods
    /// <summary>
    /// Initializes repositories.
    /// </summary>
    protected void InitializeRepositories()
    {
      // Each repository gets this object as its owner rather than the whole mesh, but takes its
      // MeshState from the whole mesh.
      _nodeRepository = new NodeRepository(this, _regionData.NodeData, _wholeMesh.MeshState);
      _edgeRepository = new EdgeRepository(this, _regionData.EdgeData, _wholeMesh.MeshState);
      _faceRepository = new FaceRepository(this, _regionData.FaceData, _wholeMesh.MeshState);
      // When UserElementData is null, both polygon and polyhedron data are passed as null to the
      // element repository.
      PolygonData polygonData = _regionData.ElementData.UserElementData == null
        ? null
        : _regionData.ElementData.UserElementData.PolygonData;
      PolyhedronData polyhedronData = _regionData.ElementData.UserElementData == null
        ? null
        : _regionData.ElementData.UserElementData.PolyhedronData;
      _elementRepository = new ElementRepository(
        this, _regionData.ElementData.StdElementData, polygonData, polyhedronData, _wholeMesh.MeshState);
      _isInitialized = true;
    }

    /// <summary>
    /// Creates the repositories on the first call only, then builds them in node, edge, face,
    /// element order.
    /// </summary>
    protected void BuildRepositories()
    {
      if (!_isInitialized) { InitializeRepositories(); }
      _nodeRepository.Build();
      _edgeRepository.Build();
      _faceRepository.Build();
      _elementRepository.Build();
    }
    #endregion
  }
}
