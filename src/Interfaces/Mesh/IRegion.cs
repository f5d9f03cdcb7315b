using Melmedex.Rom.Interop.Configuration;
using System.Collections.Generic;

namespace Melmedex.Rom.Interop.Interfaces.Mesh
{
    public interface IRegion : IMeshBase
    {
        string SolverId { get; }
        string Caption { get; set; }
        IReadOnlyList<ISupport> Supports { get; }

        /// <summary>
        /// Each region can have or not an exterior mesh which is a whole mesh for
        /// exterior support. If this region does not have exterior mesh, returns null.
        /// </summary>
        IExteriorMesh ExteriorMesh { get; }

        ISupport GetSupportByType(SupportEntityType type);
        ISupport GetSupportById(string solverId);
    }
}
