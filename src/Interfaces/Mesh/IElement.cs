namespace Melmedex.Rom.Interop.Interfaces.Mesh
{
using System.Collections.Generic;
using Melmedex.Rom.Interop.Mesh;

/// <summary>Class that represents an instance of an element in the Mesh Object.</summary>
public interface IElement
{
  /// <summary>Unique id for the element as defined in the mesh.</summary>
  int Id { get; }

  /// <summary>Index as defined in the Mesh Object.</summary>
  int Index { get; }

  /// <summary>Collection of nodes of the element with properties.</summary>
  IReadOnlyList<INode> Nodes { get; }

  /// <summary>Collection of node Ids of the element in order.</summary>
  IReadOnlyList<int> NodeIds { get; }

  /// <summary>Number of nodes in the element.</summary>
  int NodeCount { get; }

  /// <summary>Collection of edges of the element in order with properties.</summary>
  IReadOnlyList<IEdge> Edges { get; }

  /// <summary>Collection of faces of the element in order with properties.</summary>
  IEnumerable<IFace> Faces { get; }

  /// <summary>Number of faces in the element.</summary>
  int FaceCount { get; }

  /// <summary>Type of the element.</summary>
  ElementType Type { get; }
}
}
