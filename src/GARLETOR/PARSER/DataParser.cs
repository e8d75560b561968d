/*
 * Holds a native parser handle created from a parser data code: Parse passes a file name to the
 * native parser, and the text getters and GetSubItemCount query it by item, sub-item and data
 * index. Native strings come back through PtrToAnsiString, and Dispose releases the handle once
 * and zeroes it.
 */
using System;

using GARLETOR.C.Wrapper;
using GARLETOR.IPARSER;

namespace GARLETOR.PARSER
{
    public class DataParser : IDataParser, IDisposable
    {
        public IntPtr ParserPtr { get; protected set; } = IntPtr.Zero;
        private bool _disposed;

        public DataParser(En_GARLETOR_Parser_DataCode eSDC)
        {
            if (!Create(eSDC))
            {
                throw new InitializationException("未能正确初始化");
            }
        }

        private bool Create(En_GARLETOR_Parser_DataCode eSDC)
        {
            if (ParserPtr != IntPtr.Zero) return true;

            ParserPtr = MDSParser.Create_MDSParser(eSDC);
            return ParserPtr != IntPtr.Zero;
        }

        private void Destroy()
        {
            MDSParser.Destroy_MDSDataPack(ParserPtr);
            ParserPtr = IntPtr.Zero;
        }

        public int Parse(string filename)
        {
            // Returns the native integer result unchanged.
            return MDSParser.MDSParser_Parse(ParserPtr, filename);
        }

        public string GetItemTextFormIndex(int iItemID, int iDatIndex)
        {
            // Both indices go straight to the native call with no range check here, and the
            // returned text pointer is converted to a managed string.
            return MDSParser.MDSParser_GetItemTextFormIndex(ParserPtr, iItemID, iDatIndex).PtrToAnsiString();
        }

        public string GetSubItemTextFormIndex(int iItemID, int iSubItemID, int iDatIndex)
        {
            return MDSParser.MDSParser_GetSubItemTextFormIndex(ParserPtr, iItemID, iSubItemID, iDatIndex).PtrToAnsiString();
        }

        public int GetSubItemCount(int iItemID)
        {
            return MDSParser.MDSParser_GetSubItemCount(ParserPtr, iItemID);
        }


        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
            }
            // Runs for both disposing values and leaves ParserPtr at zero.
            Destroy();
            _disposed = true;
        }

        public virtual void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
