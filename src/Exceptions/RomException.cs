using System;

namespace Melmedex.Rom.Interop.Exceptions
{
    /// <summary>
    /// Error reported by the unmanaged ROM library.
    /// </summary>
    public sealed class RomException : Exception
    {
        /// <summary>
        /// Creates the exception with the description given by the unmanaged library.
        /// </summary>
        /// <param name="message">Description of the error.</param>
        public RomException(string message) : base(message) { }
    }
}
