namespace Melmedex.Rom.Interop.Configuration
{
/// <summary> MeshState is the state of the Mesh Associated to a ROM
/// </summary>
public enum MeshState
{
    /// <summary>The state of the Mesh is unknown</summary>
    UnknownState = 0,
    /// <summary>The Mesh is composed of raw data readed from a mesh file</summary>
    RawData      = 1,
    /// <summary>The Mesh is indexed</summary>
    Indexed      = 2,
    /// <summary>The Mesh is complete (Deprecated)</summary>
    /// <remarks> This state is depreated and will warn user as a result of reading a DX rom project that don't know the exterior mesh . use ExteriorMesh instead.</remarks>
    Complete     = 3,
    /// <summary>The Mesh is exteriorMesh</summary>
    ExteriorMesh = 4
}
}
