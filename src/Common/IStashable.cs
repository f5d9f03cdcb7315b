namespace Melmedex.Rom.Interop.Common
{
/// <summary>Objects Implementing IStashable have internal data to be stashed</summary>
public interface IStashable
{
    /// <summary>Stash internal data to optimize objects lifetime.</summary>
    /// <returns>True if the data was stashed</returns>
    bool Stash();
}
}
