namespace Melmedex.Rom.Interop.Interfaces.Mesh
{
using System.Collections.Generic;


/// <summary> EdgeData for the edge as defined in the mesh. </summary>
public interface IEdgeDefinition
{
  /// <summary>Gets id number for the edge.</summary>
  /// <value>Id number for the edge.</value>
  int Id { get; }

  /// <summary>Ids of the nodes that are included in the edge.</summary>
  IList<int> NodeIds { get; }
}
}
