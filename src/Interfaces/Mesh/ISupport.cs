/*
 * A support has a settable solver id, a read-only entity type and a list of entity ids.
 */
using Melmedex.Rom.Interop.Configuration;
using System.Collections.Generic;

namespace Melmedex.Rom.Interop.Interfaces.Mesh
{
    public interface ISupport
    {
        string SolverId { get; set; }
        SupportEntityType Type { get; }
        IList<int> EntityIds { get; }
    }
}
