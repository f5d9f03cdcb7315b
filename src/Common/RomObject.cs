using System;
using System.Reflection;
using System.Runtime.InteropServices;

using Melmedex.Rom.Interop.Exceptions;
using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Common
{
    /// <summary>
    /// Base class of every object that wraps an object of the unmanaged ROM library.
    /// </summary>
    public class RomObject
    {
        #region Delegates

        /// <summary>
        /// Factory functions write the new object into the union and return an error handle, zero
        /// on success.
        /// </summary>
        internal delegate IntPtr FactoryCall(ref Wrapper.RomUnion union);
        /// <summary>
        /// Like FactoryCall, but for objects created inside an existing one, whose pointer comes
        /// first.
        /// </summary>
        internal delegate IntPtr MemberCall(IntPtr ptr, ref Wrapper.RomUnion union);
        /// <summary>
        /// Native calls return an error handle and write their result to ret. ret is used only once
        /// the handle is zero.
        /// </summary>
        internal delegate IntPtr OutCall<TR>(IntPtr ptr, out TR ret);
        internal delegate IntPtr OutCall<T1, TR>(IntPtr ptr, T1 arg1, out TR ret);
        internal delegate IntPtr OutCall<T1, T2, TR>(IntPtr ptr, T1 arg1, T2 arg2, out TR ret);
        internal delegate IntPtr OutCall<T1, T2, T3, TR>(IntPtr ptr, T1 arg1, T2 arg2, T3 arg3, out TR ret);

        #endregion

        #region Attributes

        /// <summary>
        /// Wrappers already built, by pointer to their unmanaged object.
        /// </summary>
        private static readonly WeakRomObjectCache Cache = new WeakRomObjectCache();

        #endregion

        #region Constructors

        static RomObject()
        {
            // Applies to every DllImport in this assembly. On Windows, or for other names,
            // returning IntPtr.Zero keeps the default search; elsewhere DLL_NAME loads SO_NAME. It
            // is set once, in the static constructor, so it covers calls made after RomObject is
            // first touched.
            NativeLibrary.SetDllImportResolver(typeof(RomObject).Assembly, (name, assembly, path) =>
                name == Wrapper.DLL_NAME && !OperatingSystem.IsWindows()
                    ? NativeLibrary.Load(Wrapper.SO_NAME, assembly, path)
                    : IntPtr.Zero);
        }

        /// <summary>
        /// Creates the wrapper of an unmanaged object.
        /// </summary>
        /// <param name="ptr">Pointer to unmanaged object.</param>
        protected RomObject(IntPtr ptr)
        {
            Ptr = ptr;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Pointer to the unmanaged object.
        /// </summary>
        internal IntPtr Ptr { get; }

        #endregion

        #region Static methods

        /// <summary>
        /// Creates an unmanaged object with a factory function.
        /// </summary>
        internal static IntPtr BuildWithFactory(FactoryCall call)
        {
            // union.ptr is read only after the error check. On error nothing is returned.
            var union = new Wrapper.RomUnion();
            ThrowIfException(call(ref union));
            return union.ptr;
        }

        /// <summary>
        /// Reads a string returned by the unmanaged library, and releases it when asked.
        /// </summary>
        /// <param name="ptr">Pointer to the string.</param>
        /// <param name="release">Whether the string must be released.</param>
        internal static string RetToString(IntPtr ptr, bool release)
        {
            // A null pointer gives null, not an empty string.
            if (ptr == IntPtr.Zero)
            {
                return null;
            }

            // Read as UTF-8 up to the first zero byte, and copied before any release frees it.
            string str = Marshal.PtrToStringUTF8(ptr);
            if (release)
            {
                // Only for strings the caller owns. Strings still held by a library object are
                // read with release set to false.
                Wrapper.RomFactoryReleaseString(ptr);
            }
            return str;
        }

        /// <summary>
        /// Throws the error returned by the unmanaged library, if any, and releases it.
        /// </summary>
        /// <param name="error">Error handle; null when the call succeeded.</param>
        protected static void ThrowIfException(IntPtr error)
        {
            if (error == IntPtr.Zero)
            {
                return;
            }

            // The description belongs to the exception object. It is read without release and
            // copied before the exception is released.
            string message = RetToString(Wrapper.RomGetExceptionDescription(error), false);
            Wrapper.RomReleaseException(error);
            // Thrown only after the release, so the handle is not kept. The message may be null.
            throw new RomException(message);
        }

        /// <summary>
        /// Gets the wrapper of an unmanaged object: null for a null pointer, else the cached one or a new one.
        /// </summary>
        internal static T GetObjectWrapper<T>(IntPtr ptr) where T : RomObject
        {
            if (ptr == IntPtr.Zero)
            {
                return null;
            }

            // One lock covers lookup and insert, so two threads get the same wrapper for one
            // pointer.
            lock (Cache)
            {
                // Pull throws for a type that is not sealed. A cached wrapper of another type for
                // this pointer is dropped and replaced.
                T obj = Cache.Pull<T>(ptr);
                if (obj == null)
                {
                    // NonPublic lets it reach the private (IntPtr) constructor each wrapper
                    // declares. A type without one throws MissingMethodException.
                    obj = (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public,
                                                      null, new object[] { ptr }, null);
                    Cache.Push(obj);
                }
                return obj;
            }
        }

        #endregion

        #region Calls

        /// <summary>
        /// Removes this wrapper from the cache of wrappers.
        /// </summary>
        protected void RemoveFromCache()
        {
            // Uses the same lock as GetObjectWrapper, so a removal cannot interleave with a
            // lookup.
            lock (Cache)
            {
                Cache.Remove(Ptr);
            }
        }

        internal void DoCall(Func<IntPtr, IntPtr> call)
        {
            // Every call passes through ThrowIfException, so library errors surface as
            // RomException.
            ThrowIfException(call(Ptr));
        }

        internal void DoCall<T1>(Func<IntPtr, T1, IntPtr> call, T1 arg1)
        {
            ThrowIfException(call(Ptr, arg1));
        }

        internal void DoCall<T1, T2>(Func<IntPtr, T1, T2, IntPtr> call, T1 arg1, T2 arg2)
        {
            ThrowIfException(call(Ptr, arg1, arg2));
        }

        internal void DoCall<T1, T2, T3>(Func<IntPtr, T1, T2, T3, IntPtr> call, T1 arg1, T2 arg2, T3 arg3)
        {
            ThrowIfException(call(Ptr, arg1, arg2, arg3));
        }

        internal TR DoNoThrowCall<TR>(Func<IntPtr, TR> call)
        {
            // The return value is the result itself, not an error handle, so nothing is checked.
            return call(Ptr);
        }

        internal TR DoCallRet<TR>(OutCall<TR> call)
        {
            ThrowIfException(call(Ptr, out TR ret));
            return ret;
        }

        internal TR DoCallRet<T1, TR>(OutCall<T1, TR> call, T1 arg1)
        {
            ThrowIfException(call(Ptr, arg1, out TR ret));
            return ret;
        }

        internal TR DoCallRet<T1, T2, TR>(OutCall<T1, T2, TR> call, T1 arg1, T2 arg2)
        {
            ThrowIfException(call(Ptr, arg1, arg2, out TR ret));
            return ret;
        }

        internal TR DoCallRet<T1, T2, T3, TR>(OutCall<T1, T2, T3, TR> call, T1 arg1, T2 arg2, T3 arg3)
        {
            ThrowIfException(call(Ptr, arg1, arg2, arg3, out TR ret));
            return ret;
        }

        // A type argument cannot be inferred from the out parameter of a method group:
        // these forms serve the calls written without type arguments.
        internal IntPtr DoCallRet(OutCall<IntPtr> call) => DoCallRet<IntPtr>(call);
        internal uint DoCallRet(OutCall<uint> call) => DoCallRet<uint>(call);
        internal int DoCallRet(OutCall<int> call) => DoCallRet<int>(call);
        internal bool DoCallRet(OutCall<bool> call) => DoCallRet<bool>(call);
        internal double DoCallRet(OutCall<double> call) => DoCallRet<double>(call);
        internal Configuration.MeshState DoCallRet(OutCall<Configuration.MeshState> call) => DoCallRet<Configuration.MeshState>(call);
        internal IntPtr DoCallRet(OutCall<string, IntPtr> call, string arg1) => DoCallRet<string, IntPtr>(call, arg1);
        internal IntPtr DoCallRet(OutCall<uint, IntPtr> call, uint arg1) => DoCallRet<uint, IntPtr>(call, arg1);
        internal int DoCallRet(OutCall<IntPtr, int> call, IntPtr arg1) => DoCallRet<IntPtr, int>(call, arg1);
        internal bool DoCallRet(OutCall<double, bool> call, double arg1) => DoCallRet<double, bool>(call, arg1);

        internal T GetAsMember<T>(OutCall<IntPtr> call) where T : RomObject
        {
            // A zero pointer from the library comes back as null.
            return GetObjectWrapper<T>(DoCallRet<IntPtr>(call));
        }

        internal T GetAsMember<T1, T>(OutCall<T1, IntPtr> call, T1 arg1) where T : RomObject
        {
            return GetObjectWrapper<T>(DoCallRet<T1, IntPtr>(call, arg1));
        }

        internal T BuildAsMember<T>(MemberCall call) where T : RomObject
        {
            // The union starts zeroed. Its pointer is read only after the error check.
            var union = new Wrapper.RomUnion();
            ThrowIfException(call(Ptr, ref union));
            return GetObjectWrapper<T>(union.ptr);
        }

        #endregion
    }
}
