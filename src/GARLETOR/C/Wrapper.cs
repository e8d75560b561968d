using System;
using System.Runtime.InteropServices;

namespace GARLETOR.C.Wrapper
{
    /// <summary>
    /// Thrown by the wrappers when the native SDK gives back no handle.
    /// </summary>
    public class InitializationException : Exception
    {
        public InitializationException(string message) : base(message)
        {
        }
    }

    public static class PtrExtensions
    {
        /// <summary>
        /// Copies native ANSI text into a managed string; a zero pointer gives null.
        /// </summary>
        public static string PtrToAnsiString(this IntPtr ptr)
        {
            return Marshal.PtrToStringAnsi(ptr);
        }
    }
}
