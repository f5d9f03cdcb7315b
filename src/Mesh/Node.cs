/*
 * Holds a node's Id and its coordinate list, both fixed at construction.
 */
using System;
using System.Collections.Generic;
using Melmedex.Rom.Interop.Interfaces.Mesh;

namespace Melmedex.Rom.Interop.Mesh
{
  /// <summary>
  /// Internal node.
  /// </summary>
  class Node : INode
  {
    private readonly int _id;
    private readonly IList<double> _coordinates;
    internal Node(int id, IList<double> coordinates)
    {
      _id = id;
      // The list is kept by reference, not copied, so later changes by the caller to that list
      // show through Coordinates, and changes through Coordinates reach the caller's list.
      _coordinates = coordinates;
    }
    /// <inheritdoc/>
    public int Index => throw new NotImplementedException();

    /// <inheritdoc/>
    public int Id => _id;

    /// <inheritdoc/>
    public IList<double> Coordinates => _coordinates;

    /// <inheritdoc/>
    public IReadOnlyList<IEdge> ConnectedEdges => throw new NotImplementedException();

    /// <inheritdoc/>
    public IReadOnlyList<IFace> ConnectedFaces => throw new NotImplementedException();

    /// <inheritdoc/>
    public IReadOnlyList<IElement> ConnectedElements => throw new NotImplementedException();
  }
}
