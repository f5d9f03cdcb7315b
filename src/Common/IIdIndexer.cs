/*
 * Declares an internal contract mapping integer ids to integer indexes through try-style lookup
 * and assignment.
 */
namespace Melmedex.Rom.Interop.Common
{
internal interface IIdIndexer
{
    bool TryGetIndex( int id, out int index );
    bool TrySetIndex( int id, int index );
}
}
