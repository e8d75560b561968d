/*
 * Declares P/Invoke bindings for the native parser. A parser handle is created for one
 * En_GARLETOR_Parser_DataCode, and MDSParser_Parse is then run on a file name. After that, the
 * text getters and the sub-item count read results from the same handle by item ID, sub-item ID
 * and data index.
 */
using System;
using System.Runtime.InteropServices;		// for __in, __out, IntPtr, etc

namespace GARLETOR
{
    static class MDSParser
    {
        /// <summary>
        /// The parser's type codes come from En_GARLETOR_Parser_DataCode, not En_GARLETOR_DataCode.
        /// </summary>
        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static IntPtr Create_MDSParser(En_GARLETOR_Parser_DataCode eDatType);

        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static void Destroy_MDSDataPack([In]IntPtr pMDSParser);

        /// <summary>
        /// The file name is marshalled as an ANSI string because of CharSet.Ansi; the Int32 result
        /// is passed through unchanged.
        /// </summary>
        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static Int32 MDSParser_Parse([In]IntPtr pParser, string filename);

        /// <summary>
        /// Both text getters return native char pointers rather than strings, so callers convert
        /// them, for example with Marshal.PtrToStringAnsi.
        /// </summary>
        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static IntPtr MDSParser_GetItemTextFormIndex([In]IntPtr pParser, Int32 iItemID, Int32 iDatIndex);

        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static IntPtr MDSParser_GetSubItemTextFormIndex([In]IntPtr pParser, Int32 iItemID, Int32 iSubItemID, Int32 iDatIndex);

        /// <summary>
        /// Gives the number of sub-items for one item, which bounds the iSubItemID values used with
        /// MDSParser_GetSubItemTextFormIndex.
        /// </summary>
        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static Int32 MDSParser_GetSubItemCount([In]IntPtr pParser, Int32 iItemID);
    }
}
