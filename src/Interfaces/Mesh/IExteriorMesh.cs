using System.Collections.Generic;

namespace Melmedex.Rom.Interop.Interfaces.Mesh
{
    public interface IExteriorMesh : IMeshBase
    {
        /// <summary>
        /// Whole region for exterior support.
        /// </summary>
        IRegion WholeRegion { get; }

        /// <summary>
        /// Each element into exterior support has only one face belonging to this support.
        /// This property returns this id for each element in Exterior mesh elements.
        /// Note: This own face has the same id as its element in Exterior mesh.
        /// </summary>
        IReadOnlyList<int> FaceToElementId { get; }
    }
}
