/*
 * A point that the caller creates and owns. The public constructor builds a native user point
 * through the factory, and Dispose or the finalizer releases it. A wrapper made from an existing
 * pointer only removes itself from the cache.
 */
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Internal;
using System;

namespace Melmedex.Rom.Interop.Snapshot
{
    /// <summary>
    /// ROM snapshot user point
    /// </summary>
    public sealed class UserPoint : PointBase, IDisposable
    {
        private bool _disposed;
        /// <summary>
        /// True only when the public constructor built the native point, which makes this wrapper
        /// responsible for releasing it.
        /// </summary>
        private readonly bool _mustCallRelease = false;

        public UserPoint(): base(Build())
        {
            _mustCallRelease = true;
        }

        private UserPoint(IntPtr ptr): base(ptr)
        {
            _mustCallRelease = false;
        }

        private void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            // Only a point created here is released, so wrapped pointers owned elsewhere are left
            // alone.
            if (_mustCallRelease)
                DoCall(Internal.Wrapper.RomFactoryRelease);

            // Runs whether or not the point is owned, and before _disposed is set, so repeated
            // Dispose calls return early.
            RemoveFromCache();

            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~UserPoint()
        {
            Dispose(false);
        }

        private static IntPtr Build()
        {
            return BuildWithFactory(Internal.Wrapper.RomFactoryCreateUserPoint);
        }
    }
}
