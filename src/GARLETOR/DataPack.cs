/*
 * Declares P/Invoke bindings for a native pack that collects data records. A pack is created for
 * one data code, and records are added to it by native handle with Push. SaveFile then writes the
 * pack to the given path, and Destroy_MDSDataPack releases the pack.
 */
using System;
using System.Runtime.InteropServices;		// for DLL Imports

namespace GARLETOR
{
    static class DataPack
    {
        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static IntPtr Create_MDSDataPack(En_GARLETOR_DataCode eSDC);

        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static void Destroy_MDSDataPack(IntPtr pGarletorDataPack);

        /// <summary>
        /// pGarletorData is a record handle, such as one returned by Data.Create_MDSData, not a
        /// managed object.
        /// </summary>
        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static bool MDSDataPack_Push(IntPtr pGarletorDataPack, IntPtr pGarletorData);

        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static void MDSDataPack_Clear(IntPtr pGarletorDataPack);

        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static bool MDSDataPack_SaveFile(IntPtr pGarletorDataPack, [In][MarshalAs(UnmanagedType.LPStr)] string pszItemStr);

        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static IntPtr MDSDataPack_GetLastError(IntPtr pGarletorDataPack);
    }
}
