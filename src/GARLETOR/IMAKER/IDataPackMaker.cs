/*
 * Contract for a disposable wrapper that collects IDataMaker records and exposes its native pack
 * handle.
 */
using System;
using GARLETOR.IPARSER;

namespace GARLETOR.IMAKER
{
    public interface IDataPackMaker : IDisposable
    {
        IntPtr _MakerPackPtr { get; }

        bool isEmpty { get; }
        string ErrorMessage { get; }

        bool Add(IDataMaker pData);
        void Clear();
        bool SaveFile(string pszFileName);
    }
}
