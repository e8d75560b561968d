/*
 * Declares P/Invoke bindings into the native library for building a single data record, plus a
 * delegate type for releasing a native object by pointer. Create_MDSData returns a native handle
 * for a given En_GARLETOR_DataCode, the other calls take that handle as their first argument, and
 * Destroy_MDSData releases it, since the garbage collector does not track that memory.
 */
using System;
using System.Runtime.InteropServices;		// for DLL Imports

namespace GARLETOR
{
    public delegate void DestroyObjDelegate(IntPtr ptr);

    static class Data
    {
        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static IntPtr Create_MDSData(En_GARLETOR_DataCode eSDC);

        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static void Destroy_MDSData(IntPtr pGarletorData);

        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static bool MDSData_ResetType(IntPtr pGarletorData, En_GARLETOR_DataCode eSDC);

        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static bool MDSData_SetItem(IntPtr pGarletorData, Int32 iIndex, [In][MarshalAs(UnmanagedType.LPStr)] string pszItemStr);

        /// <summary>
        /// Format and GetLastError return raw native pointers rather than managed strings; callers
        /// convert them, for example with Marshal.PtrToStringAnsi.
        /// </summary>
        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static IntPtr MDSData_Format(IntPtr pGarletorData);

        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static IntPtr MDSData_GetLastError(IntPtr pGarletorData);

        /// <summary>
        /// Each bound is a pair of an En_PLU_Privileges value and its text; both strings are
        /// marshalled as ANSI LPStr.
        /// </summary>
        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static bool MDSData_SetDiscountToPLU(IntPtr pBuilder, En_PLU_Privileges dwLowerBound, [In][MarshalAs(UnmanagedType.LPStr)] string lpszLowerBound, En_PLU_Privileges dwUpperBound, [In][MarshalAs(UnmanagedType.LPStr)] string lpszUpperBound);

        /// <summary>
        /// The upper bound comes before the lower bound here, the reverse of SetDiscountToPLU, so
        /// arguments must follow this order; ePWD takes En_PLU_WeekDay bit values.
        /// </summary>
        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static bool MDSData_SetActivityRuleToPLU(IntPtr pBuilder, Int32 ID, En_PLU_DiscountMode ePDM, En_PLU_WeekDay ePWD, [In][MarshalAs(UnmanagedType.LPStr)] string lpszUpperBound, [In][MarshalAs(UnmanagedType.LPStr)] string lpszLowerBound, [In][MarshalAs(UnmanagedType.LPStr)] string lpszDiscountAmount);
    }
}
