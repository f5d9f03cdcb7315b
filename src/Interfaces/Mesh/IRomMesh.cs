using System;
using System.Collections.Generic;

namespace Melmedex.Rom.Interop.Interfaces.Mesh
{
    public interface IRomMesh : IMeshBase, IDisposable
    {
        string Unit { get; }

        int NodeDimension { get; }

        /// <summary>
        /// Gets exterior mesh. If it is not available, returns null.
        /// </summary>
        /// <returns>Exterior mesh. null if it is not available for this mesh.</returns>
        IExteriorMesh GetExteriorMesh();

        /// <summary>
        /// Each mesh can have or not a exterior mesh.
        /// </summary>
        bool HasExteriorMesh { get; }

        /// <summary>
        /// Get all regions from this mesh.
        /// </summary>
        IReadOnlyList<IRegion> AllRegions { get; }

        /// <summary>
        /// Get region by solverId.
        /// </summary>
        /// <param name="solverId">region solverId</param>
        /// <returns>IRegion object. null if this region does not exist into this mesh.</returns>
        IRegion GetRegionById(string solverId);

        /// <summary>
        /// Get support by solverId.
        /// </summary>
        /// <param name="solverId">support solverId.</param>
        /// <returns>ISupport object. null if it does not exist into this mesh.</returns>
        ISupport GetSupportById(string solverId);

        void Save(string meshFilePath);

        void BuildExteriorMesh();
    }
}
