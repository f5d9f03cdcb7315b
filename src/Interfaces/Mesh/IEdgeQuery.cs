namespace Melmedex.Rom.Interop.Interfaces.Mesh
{
using System.Collections.Generic;

/// <summary>Class that represents an instance of an edge in the Mesh Object.</summary>
internal interface IEdgeQuery
{
  /// <summary>Index of the edge.</summary>
  /// <param name="edgeIndex">Node index number.</param>
  /// <returns>Id number of the edge.</returns>
  int GetEdgeId( int edgeIndex );

  /// <summary>Index of the edge.</summary>
  /// <param name="edgeId">Edge id number.</param>
  /// <returns>Index number of the edge.</returns>
  int GetEdgeIndexById( int edgeId );

  /// <summary>Returns a given Edge.</summary>
  /// <param name="edgeId">Edge id number.</param>
  /// <returns>Edge of the selected Id.</returns> 
  IEdge GetEdgeById( int edgeId );

  /// <summary>Collection of nodes of an edge in ccw order.</summary>
  /// <param name="edgeIndex">Node index number.</param>
  /// <returns>Collection of nodes of an edge in ccw order.</returns>
  IReadOnlyList<INode> GetNodesConnectedToEdge( int edgeIndex );

  /// <summary>Collection of faces that include a given edge.</summary>
  /// <param name="edgeIndex">Node index number.</param>
  /// <returns>Collection of faces that include an edge.</returns>
  IReadOnlyList<IFace> GetFacesConnectedToEdge( int edgeIndex );

  /// <summary>Collection of elements that include a given edge.</summary>
  /// <param name="edgeIndex">Node index number.</param>
  /// <returns>Collection of elements that include a given edge.</returns>
  IReadOnlyList<IElement> GetElementsConnectedToEdge( int edgeIndex );
}
}
