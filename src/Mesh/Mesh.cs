using System;
using System.IO;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Interfaces.Mesh;
using Melmedex.Rom.Interop.Mesh.RomObjects;
using Melmedex.Rom.Interop.Mesh.Repositories;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Rom.Interop.Mesh
{
  /// <summary>
  /// Represents ROM project mesh.
  /// </summary>
  internal class Mesh : IRomMesh, IMeshBuilder, IMeshQuery
  {
    #region Private fields

    private MeshData _meshData;
    /// <summary>
    /// Replaced by the configuration's state when data is initialized; repositories get the state
    /// current at that time.
    /// </summary>
    private MeshState _meshState = MeshState.RawData;
    private bool _isReadOnly;
    private string _meshFilePath;

    /// <summary>
    /// These stay null until InitializeMeshData or ResumeFromFile runs, so members backed by
    /// repositories need one of them first.
    /// </summary>
    private NodeRepository _nodeRepository;
    private EdgeRepository _edgeRepository;
    private FaceRepository _faceRepository;
    private ElementRepository _elementRepository;
    private SupportRepository _supportRepository;
    private RegionRepository _regionRepository;
    private ExteriorMesh _exteriorMesh;

    #endregion

    #region Constructors

    #region Builder constructors

    /// <summary>
    /// Constructor to be used when building a new mesh from scratch.
    /// </summary>
    public Mesh()
    {
    }

    #endregion

    #endregion

    #region Public properties

    /// <summary>
    /// Whether the mesh object is read-only.
    /// <para>
    /// Mesh data cannot be loaded when initialized in read-only mode.
    /// </para>
    /// </summary>
    public bool IsReadOnly
    {
      // Only Build sets this, and it is never cleared.
      get { return _isReadOnly; }
      private set { _isReadOnly = value; }
    }

    /// <summary>
    /// The associated MeshData object.
    /// </summary>
    internal MeshData MeshData => _meshData;

    /// <summary>
    /// Region query object for internal operations that only need to query
    /// objects from the repositories of regions.
    /// </summary>
    internal IRegionQuery RegionQuery => _regionRepository;

    /// <summary>
    /// Support query object for internal operations that only need to query
    /// objects from the repositories of supports.
    /// </summary>
    internal ISupportQuery SupportQuery => _supportRepository;

    /// <summary>
    /// The currently set mesh state.
    /// </summary>
    internal MeshState MeshState => _meshState;

    #endregion

    #region Internal methods

    /// <summary>
    /// Initializes mesh data.
    /// </summary>
    internal void InitializeMeshData(MeshDataCfg cfg)
    {
      // Arrays are allocated before Initialize because the repositories are created over NodeData,
      // EdgeData and the other data objects.
      _meshData = new MeshData(cfg);
      _meshData.AllocateArrays();
      // Read before Initialize, which hands this state to each repository.
      _meshState = _meshData.Configuration.MeshState;
      Initialize();
    }

    /// <summary>
    /// Initializes mesh data.
    /// </summary>
    internal void InitializeMeshData(string romMeshFilePath)
    {
      // Same order as the configuration overload: allocate, take the state, then create the
      // repositories.
      _meshData = new MeshData(romMeshFilePath);
      _meshData.AllocateArrays();
      _meshState = _meshData.Configuration.MeshState;
      Initialize();
    }

    /// <summary>
    /// Resume mesh from a file.
    /// </summary>
    public void ResumeFromFile(string meshFilePath)
    {
      // Checked first so a missing file fails before the current mesh data is replaced.
      if (!File.Exists(meshFilePath))
      {
        throw new FileNotFoundException("The given file was not found.", meshFilePath);
      }
      _meshFilePath = meshFilePath;
      InitializeMeshData(_meshFilePath);
      // Resume fills the allocated arrays, then Build freezes the mesh, so a resumed mesh always
      // ends read-only.
      _meshData.Resume(meshFilePath);
      Build();
    }

    /// <summary>
    /// Initializes the interop mesh object to be hooked together with the commmon
    /// mesh data after the common mesh data has been allocated.
    /// </summary>
    private void Initialize()
    {
      _nodeRepository = new NodeRepository(this, _meshData.NodeData, _meshState);
      _edgeRepository = new EdgeRepository(this, _meshData.EdgeData, _meshState);
      _faceRepository = new FaceRepository(this, _meshData.FaceData, _meshState);
      // Polygon and polyhedron data are optional; without user element data the element repository
      // gets null for both.
      PolygonData polygonData = _meshData.ElementData.UserElementData == null
        ? null
        : _meshData.ElementData.UserElementData.PolygonData;
      PolyhedronData polyhedronData = _meshData.ElementData.UserElementData == null
        ? null
        : _meshData.ElementData.UserElementData.PolyhedronData;
      _elementRepository = new ElementRepository(
        this, _meshData.ElementData.StdElementData, polygonData, polyhedronData, _meshState);
      _supportRepository = new SupportRepository(_meshData.SupportDatas);
      // Supports are built right away, while regions are only initialized here and built later in
      // Build.
      _supportRepository.BuildSupports();
      _regionRepository = new RegionRepository(this, _meshData.Configuration.RegionCfgs);
      _regionRepository.InitializeRegions();
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Freezes the current mesh data by making it read-only
    /// and building query tables for the mesh entities.
    /// </summary>
    public IRomMesh Build()
    {
      // The read-only flag is set before any repository builds. Regions are built last, after the
      // element, face, edge and node repositories.
      IsReadOnly = true;
      _elementRepository.Build();
      _faceRepository.Build();
      _edgeRepository.Build();
      _nodeRepository.Build();
      _regionRepository.BuildRegions();
      return this;
    }

    /// <summary>
    /// Saves mesh data to the given binary file.
    /// </summary>
    public void Save(string meshFilePath)
    {
      // Writes the current mesh data whether or not Build has run.
      _meshData.Save(meshFilePath);
    }

    #endregion

    #region IRomMesh implementation

    /// <inheritdoc/>
    public IRomMesh WholeMesh => this;

    /// <inheritdoc/>
    public IReadOnlyList<INode> Nodes => _nodeRepository;

    /// <inheritdoc/>
    public int NodeCount => _meshData.NodeData.NodeIds.Count;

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
    public string Unit => _meshData.Configuration.Unit;

    /// <inheritdoc/>
    public int NodeDimension => _meshData.Configuration.NodeDataCfg.Dimension;

    /// <inheritdoc/>
    public IExteriorMesh GetExteriorMesh()
    {
      // Created once and cached. Returns null while the mesh data has no exterior mesh, e.g.
      // before BuildExteriorMesh; later calls return the cached object.
      if (_exteriorMesh == null && _meshData.ExteriorMesh != null)
      {
        _exteriorMesh = new ExteriorMesh(_meshData.ExteriorMesh, null, this);
        _exteriorMesh.BuildRegion();
      }
      return _exteriorMesh;
    }

    /// <inheritdoc/>
    public bool HasExteriorMesh => _meshData.HasExteriorMesh;

    /// <inheritdoc/>
    public IReadOnlyList<IRegion> AllRegions => _regionRepository;

    /// <inheritdoc/>
    public IRegion GetRegionById(string solverId) => RegionQuery.GetRegionById(solverId);
    #endregion

    #region IMeshBuilder implementation

    /// <inheritdoc/>
    public INode AddNode(int nodeId)
    {
      return _nodeRepository.AddNode(nodeId);
    }

    /// <inheritdoc/>
    public IEdgeDefinition AddEdge(int edgeId)
    {
      return _edgeRepository.AddEdge(edgeId);
    }

    /// <inheritdoc/>
    public IFaceDefinition AddFace(int faceId)
    {
      return _faceRepository.AddFace(faceId);
    }

    /// <inheritdoc/>
    public IElementDefinition AddStandardElement(int id, ElementType type)
    {
      return _elementRepository.AddStandardElement(id, type);
    }

    /// <inheritdoc/>
    public IPolygonDefinition AddPolygon(int id)
    {
      return _elementRepository.AddPolygon(id);
    }

    /// <inheritdoc/>
    public IPolyhedronDefinition AddPolyhedron(int id)
    {
      return _elementRepository.AddPolyhedron(id);
    }
    #endregion

    #region Support query

    /// <inheritdoc/>
    public IReadOnlyList<ISupport> Supports => _supportRepository;

    /// <inheritdoc/>
    public ISupport GetSupportById(string solverId)
    {
      return SupportQuery.GetSupportById(solverId);
    }

    #endregion

    #region Region query

    /// <inheritdoc/>
    public IReadOnlyList<IRegion> Regions => _regionRepository;

    #endregion

    #region Mesh builder

    /// <summary>
    /// Builds exterior mesh to the current mesh.
    /// </summary>
    public void BuildExteriorMesh()
    {
      // An exterior mesh object already cached by GetExteriorMesh is not replaced.
      _meshData.BuildExteriorMesh();
    }

    #endregion

    #region IMeshQuery

    /// <inheritdoc/>
    public INodeQuery NodeQuery => _nodeRepository;

    /// <inheritdoc/>
    public IEdgeQuery EdgeQuery => _edgeRepository;

    /// <inheritdoc/>
    public IFaceQuery FaceQuery => _faceRepository;

    /// <inheritdoc/>
    public IElementQuery ElementQuery => _elementRepository;

    #endregion

    #region IDisposable implementation
    /// <summary>
    /// Dispose and release memory.
    /// </summary>
    public void Dispose()
    {
      // Managed resources.
      if (_meshData != null)
      {
        // Only the mesh data is released; a mesh that was never initialized has nothing to
        // dispose.
        _meshData.Dispose();
      }
    }
    #endregion
  }
}
