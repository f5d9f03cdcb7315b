using System;

using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Configuration
{
    /// <summary>
    /// Configuration used to create <see cref="Mesh.RomObjects.UserElementData"/>: polygons and polyhedra.
    /// </summary>
    public sealed class UserElementDataCfg : Configuration
    {
        /// <summary>
        /// Built only by reflection through GetObjectWrapper.
        /// </summary>
        private UserElementDataCfg(IntPtr ptr) : base(ptr) { }

        /// <summary>
        /// Configures the polygon data.
        /// </summary>
        public PolygonDataCfg ConfigurePolygonData()
        {
            // Created by the library inside this configuration. While it is alive, the cache gives
            // the same wrapper to later TryGetPolygonDataCfg calls.
            return BuildAsMember<PolygonDataCfg>(Wrapper.RomUserElementDataCfgConfigurePolygonData);
        }

        /// <summary>
        /// Configures the polyhedron data.
        /// </summary>
        public PolyhedronDataCfg ConfigurePolyhedronData()
        {
            return BuildAsMember<PolyhedronDataCfg>(Wrapper.RomUserElementDataCfgConfigurePolyhedronData);
        }

        /// <summary>
        /// Gets the polygon data configuration if it exists.
        /// </summary>
        /// <param name="output">Output configuration.</param>
        /// <returns>
        /// <c>true</c> if the configuration exists; <c>false</c> otherwise.
        /// </returns>
        public bool TryGetPolygonDataCfg(out PolygonDataCfg output)
        {
            IntPtr ptr;
            // The Try call returns a bool, not an error handle, so a missing configuration never
            // throws.
            bool ok = Wrapper.RomUserElementDataCfgTryGetPolygonDataCfg(Ptr, out ptr);
            // ptr is wrapped whatever ok says. A zero ptr gives null.
            output = GetObjectWrapper<PolygonDataCfg>(ptr);
            return ok;
        }

        /// <summary>
        /// Gets the polyhedron data configuration if it exists.
        /// </summary>
        /// <param name="output">Output configuration.</param>
        /// <returns>
        /// <c>true</c> if the configuration exists; <c>false</c> otherwise.
        /// </returns>
        public bool TryGetPolyhedronDataCfg(out PolyhedronDataCfg output)
        {
            IntPtr ptr;
            // Same pattern as the polygon case: no error handle, and a zero pointer gives null.
            bool ok = Wrapper.RomUserElementDataCfgTryGetPolyhedronDataCfg(Ptr, out ptr);
            output = GetObjectWrapper<PolyhedronDataCfg>(ptr);
            return ok;
        }
    }
}
