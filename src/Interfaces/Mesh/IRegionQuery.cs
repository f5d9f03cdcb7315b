/*
 * Internal region lookup by string id, returning an index or a region, plus access by position.
 */
namespace Melmedex.Rom.Interop.Interfaces.Mesh
{
    internal interface IRegionQuery
    {
        int GetRegionIndexById(string regionId);
        IRegion GetRegionById(string regionId);

        // This property get index automatically.
        IRegion this[int index] { get; }
    }
}
