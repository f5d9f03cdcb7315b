/*
 * A point type returned by snapshot cache entries, with its behaviour inherited from PointBase.
 */
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Internal;
using System;

namespace Melmedex.Rom.Interop.Snapshot
{
    public sealed class Point: PointBase
    {
        private Point(IntPtr ptr): base(ptr) { }
    }
}
