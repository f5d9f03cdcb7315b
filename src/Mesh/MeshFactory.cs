using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Interfaces.Mesh;

namespace Melmedex.Rom.Interop.Mesh
{
  /// <summary>
  /// Mesh factory.
  /// </summary>
  public static class MeshFactory
  {
    /// <summary>
    /// Creates a new mesh.
    /// </summary>
    public static IMeshBuilder CreateNewMesh(MeshDataCfg cfg)
    {
      var mesh = new Mesh();
      // Mesh data is initialized from the configuration before the builder is handed out.
      mesh.InitializeMeshData(cfg);
      return mesh;
    }

    /// <summary>
    /// Creates a disposable object that represents a loaded mesh.
    /// </summary>
    public static IRomMesh LoadMesh(string meshFilePath)
    {
      var mesh = new Mesh();
      // The caller owns the returned mesh and is responsible for disposing it.
      mesh.ResumeFromFile(meshFilePath);
      return mesh;
    }

  }
}
