namespace Melmedex.Rom.Interop.Interfaces.Mesh
{
using System.Collections.Generic;
using Melmedex.Rom.Interop.Mesh;

/// <summary> Definition for the element as defined in the mesh.</summary>
public interface IElementDefinition
{
  /// <summary>Gets id number for the element.</summary>
  /// <value>Id number for the element.</value>
  int Id { get; }

  /// <summary>Ids of the nodes that are included in the element.</summary>
  IList<int> NodeIds { get; }

  /// <summary>The type of the element.</summary>
  ElementType Type { get; }
}
}
