/*
 * Declares a mesh face as an id, a node count and its node ids.
 */
using System.Collections.Generic;

namespace Melmedex.Rom.Interop.Interfaces.Mesh
{
    public interface IFaceDefinition
    {
        int Id { get; }
        int NodeCount { get; set; }
        IList<int> NodeIds { get; }
    }
}
