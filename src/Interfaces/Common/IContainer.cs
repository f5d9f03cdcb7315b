namespace Melmedex.Rom.Interop.Interfaces.Common
{
using System.Collections.Generic;
using Melmedex.Rom.Interop.Common;

/// <summary>Interface for container classes.</summary>
/// <typeparam name="T">RomObject type that is type of the items in the container.</typeparam>
public interface IContainer<T>: IReadOnlyList<T> where T : RomObject
{
  /// <summary>Checks if item is found in the container. This can take O(n) time.</summary>
  /// <param name="item">Item to be checked.</param>
  /// <returns>True if item is found.</returns>
  bool Contains( T item );

  /// <summary>Gets index of item in the container. This can take O(n) time.</summary>
  /// <param name="obj">Item whose index to be found.</param>
  /// <returns>The index of the item if it is found, -1 otherwise.</returns>
  int IndexOf( T obj );
}
}
