/*
 * Wraps a native element-data object whose configuration may or may not include standard and user
 * element data. AllocateArrays reads the configuration once and, for each part the configuration
 * reports, obtains the native sub-object through BuildAsMember and lets it allocate its own
 * arrays. A part the configuration lacks is skipped and its property stays null. Dispose disposes
 * whichever parts were built, then calls RemoveFromCache.
 */
using System;
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Mesh.RomObjects
{
    internal sealed class ElementData : RomObject, IDisposable
    {
        private bool _disposed;

        /// <summary>
        /// Guards AllocateArrays so the sub-objects are built once; without it a second call would
        /// replace them and their arrays.
        /// </summary>
        private bool _isAllocated;

        private StdElementData _stdData;

        private UserElementData _userData;

        private ElementData(IntPtr ptr)
            : base(ptr)
        {
        }

        internal ElementDataCfg Configuration
        {
            get
            {
                var cfgPtr = DoCallRet(Wrapper.RomElementDataGetConfiguration);
                return GetObjectWrapper<ElementDataCfg>(cfgPtr);
            }
        }

        internal StdElementData StdElementData
        {
            get { return _stdData; }
        }

        internal UserElementData UserElementData
        {
            get { return _userData; }
        }

        internal void AllocateArrays()
        {
            if (_isAllocated)
            {
                return;
            }

            ElementDataCfg cfg = Configuration;

            BuildStdElementData(cfg);
            BuildUserElementData(cfg);

            _isAllocated = true;
        }

        private void BuildStdElementData(ElementDataCfg cfg)
        {
            StdElementDataCfg stdCfg;

            // The out value is not used here; only whether the configuration has standard element
            // data decides if the sub-object is built.
            if (!cfg.TryGetStdElementDataCfg(out stdCfg))
            {
                return;
            }

            // The property read on the next line returns this field, so the assignment must come
            // first.
            _stdData = BuildAsMember<StdElementData>(Wrapper.RomElementDataGetMutableStdElementData);
            StdElementData.AllocateArrays();
        }

        private void BuildUserElementData(ElementDataCfg cfg)
        {
            UserElementDataCfg userCfg;

            if (!cfg.TryGetUserElementDataCfg(out userCfg))
            {
                return;
            }

            _userData = BuildAsMember<UserElementData>(Wrapper.RomElementDataGetMutableUserElementData);
            UserElementData.AllocateArrays();
        }

        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                // Null when the configuration had no standard part or AllocateArrays never ran,
                // hence the null checks.
                StdElementData stdData = StdElementData;

                if (stdData != null)
                {
                    stdData.Dispose();
                }

                UserElementData userData = UserElementData;

                if (userData != null)
                {
                    userData.Dispose();
                }
            }

            RemoveFromCache();

            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~ElementData()
        {
            Dispose(false);
        }
    }
}
