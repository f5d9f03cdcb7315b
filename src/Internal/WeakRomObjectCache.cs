/*
 * Maps native pointers to weak references of their managed wrappers, so a pointer can be resolved
 * back to an existing wrapper without keeping that wrapper alive.
 */
using System;
using System.Collections.Generic;

namespace Melmedex.Rom.Interop.Internal
{
    internal sealed class WeakRomObjectCache
    {        
        private readonly Dictionary<IntPtr, WeakReference> _cache = new Dictionary<IntPtr, WeakReference>();

        public void Remove(IntPtr objPtr)
        {
            if (objPtr != IntPtr.Zero)
            {
                _cache.Remove(objPtr);
            }
        }

        public void Push(Common.RomObject obj)
        {
            if (obj.Ptr != IntPtr.Zero)
            {
                // Removing first lets Push replace an existing entry for the same pointer, since
                // Add alone throws on a duplicate key.
                _cache.Remove(obj.Ptr);
                _cache.Add(obj.Ptr, new WeakReference(obj));
            }
        }

        public T Pull<T>(IntPtr ptr) where T : Common.RomObject 
        {
            // Requiring a sealed T makes a successful type test mean the cached object is exactly
            // T.
            if (!typeof(T).IsSealed)
            {
                throw new Exception(String.Format("ROM.API internal error: {0} is not a sealed type.", typeof(T)));
            }

            WeakReference wkRef;

            if (_cache.TryGetValue(ptr, out wkRef))
            {
                if(wkRef.Target is T obj && wkRef.IsAlive)
                {
                    return obj;
                }
                // A collected entry, or one holding another type, is dropped, and null is
                // returned. Zero pointers are never stored, so Pull of zero also returns null.
                _cache.Remove(ptr);
            }
            return default(T);
        }
    }
}
