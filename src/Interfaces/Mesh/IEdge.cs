namespace Melmedex.Rom.Interop.Interfaces.Mesh
{
using System.Collections.Generic;

/// <summary>Class that represents an instance of an edge in the Mesh Object.</summary>
public interface IEdge
{
  /// <summary>Id number for the edge.</summary>
  /// <value>Id number for the edge.</value>
  int Id { get; }

  /// <summary>True if the edge has more than two connected nodes.</summary>
  /// <value>True if the edge has are more than two nodes.</value>
  bool IsQuadratic { get; }

  /// <summary>Collection of nodes of the edge in ccw order.</summary>
  /// <value>Collection of nodes of the edge in ccw order.</value>
  IReadOnlyList<INode> Nodes { get; }

  /// <summary>Collection of faces that include this edge.</summary>
  /// <value>Collection of faces that include this edge.</value>
  IReadOnlyList<IFace> ConnectedFaces { get; }

  /// <summary>Collection of elements that include this edge.</summary>
  /// <value>Collection of elements that include this edge.</value>
  IReadOnlyList<IElement> ConnectedElements { get; }
}
}
