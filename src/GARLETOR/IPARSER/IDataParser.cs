/*
 * Contract for a disposable wrapper around a native parser: parse by file name, then read item and
 * sub-item text by index.
 */
using System;

namespace GARLETOR.IPARSER
{
    public interface IDataParser : IDisposable
    {
        IntPtr ParserPtr { get; }

        // Performs parsing operation of given source.
        int Parse(string filename);
        string GetItemTextFormIndex(Int32 iItemID, Int32 iDatIndex);
        string GetSubItemTextFormIndex(Int32 iItemID, Int32 iSubItemID, Int32 iDatIndex);
        Int32 GetSubItemCount(Int32 iItemID);
    }
}
