/*
 * Holds the native library name that every DllImport here references.
 */
using System.Runtime.InteropServices;             	// for DLL Imports

namespace GARLETOR
{
    static class GARLETORSocketLibrary
    {
        public const string DllName = "SDLSYNC";
    }
}
