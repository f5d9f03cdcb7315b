/*
 * Internal support lookup by string id, returning an index or a support, plus access by position.
 */
namespace Melmedex.Rom.Interop.Interfaces.Mesh
{
    internal interface ISupportQuery
    {
        int GetSupportIndexById(string supportId);
        ISupport GetSupportById(string supportId);

        // This property get index automatically.
        ISupport this[int index] { get; }
    }
}
