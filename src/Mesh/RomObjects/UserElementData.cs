/*
 * Wraps native user element data that can carry polygon data, polyhedron data, both or neither,
 * depending on its configuration. AllocateArrays builds and allocates a wrapper only for each part
 * whose configuration section is present, and leaves the other null. Dispose frees whichever parts
 * exist and removes this object from the cache.
 */
using System;

using Melmedex.Rom.Interop.Internal;
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Configuration;

namespace Melmedex.Rom.Interop.Mesh.RomObjects
{
    internal sealed class UserElementData : RomObject, IDisposable
    {
        private bool _disposed;
        private bool _isAllocated;

        private PolygonData _polygonData;
        private PolyhedronData _polyhedronData;

        private UserElementData(IntPtr ptr) : base(ptr) { }

        internal UserElementDataCfg Configuration
        {
            get
            {
                var cfgPtr = DoCallRet(Wrapper.RomUserElementDataGetConfiguration);
                return GetObjectWrapper<UserElementDataCfg>(cfgPtr);
            }
        }

        internal PolyhedronData PolyhedronData
        {
            get { return _polyhedronData; }
        }

        internal PolygonData PolygonData
        {
            get { return _polygonData; }
        }

        internal void AllocateArrays()
        {
            if (_isAllocated) return;

            // The configuration is read once and given to both builders, so each asks the same
            // object for its own section.
            var cfg = Configuration;
            BuildPolygonData(cfg);
            BuildPolyhedronData(cfg);

            // Set after both builders return. If either throws, a later call runs both again.
            _isAllocated = true;
        }

        private void BuildPolygonData(UserElementDataCfg cfg)
        {
            PolygonDataCfg polygonCfg;
            // A false result means there is no polygon section, so PolygonData stays null. The
            // returned section itself is not used here.
            if (!cfg.TryGetPolygonDataCfg(out polygonCfg)) return;

            _polygonData = BuildAsMember<PolygonData>(Wrapper.RomUserElementDataGetMutablePolygonData);
            // The child's arrays are allocated right after its wrapper is built, so PolygonData is
            // ready to use whenever it is non-null.
            PolygonData.AllocateArrays();
        }

        private void BuildPolyhedronData(UserElementDataCfg cfg)
        {
            PolyhedronDataCfg polyhedronCfg;
            // As with polygons, no polyhedron section means PolyhedronData stays null.
            if (!cfg.TryGetPolyhedronDataCfg(out polyhedronCfg)) return;

            _polyhedronData = BuildAsMember<PolyhedronData>(Wrapper.RomUserElementDataGetMutablePolyhedronData);
            PolyhedronData.AllocateArrays();
        }

        private void Dispose(bool disposing)
        {
            if (_disposed) return;

            if (disposing)
            {
                // Both parts are checked for null because either can be absent, or not yet built
                // if AllocateArrays never ran.
                var polyhedronData = PolyhedronData;
                if (polyhedronData != null) { polyhedronData.Dispose(); }

                var polygonData = PolygonData;
                if (polygonData != null) {polygonData.Dispose(); }
            }

            RemoveFromCache();
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~UserElementData()
        {
            Dispose(false);
        }
    }
}
