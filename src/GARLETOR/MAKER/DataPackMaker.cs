/*
 * Owns a native data pack handle that collects data packets: the constructor creates it from a
 * data code, Add pushes a DataMaker's handle into it, Clear empties it and SaveFile writes it out
 * as a DAT file. Disposal destroys the handle once and zeroes it.
 */
using System;

using GARLETOR.C.Wrapper;
using GARLETOR.IMAKER;

namespace GARLETOR.MAKER
{
    public class DataPackMaker : IDataPackMaker, IDisposable
    {
        public IntPtr _MakerPackPtr { get; protected set; } = IntPtr.Zero;
        private bool _disposed;

        public DataPackMaker(En_GARLETOR_DataCode eSDC)
        {
            if (!Create(eSDC))
            {
                throw new InitializationException("未能正确初始化");
            }
        }

        private bool Create(En_GARLETOR_DataCode eSDC)
        {
            // An existing handle is kept and reported as success.
            if (_MakerPackPtr != IntPtr.Zero) return true;

            _MakerPackPtr = DataPack.Create_MDSDataPack(eSDC);
            return _MakerPackPtr != IntPtr.Zero;
        }

        private void Destroy()
        {
            DataPack.Destroy_MDSDataPack(_MakerPackPtr);
            _MakerPackPtr = IntPtr.Zero;
        }

        public bool isEmpty => _MakerPackPtr == IntPtr.Zero;

        public string ErrorMessage => DataPack.MDSDataPack_GetLastError(_MakerPackPtr).PtrToAnsiString();
        /// <summary>
        /// 添加一个MDSData到数据包中
        /// </summary>
        /// <param name="pData"></param>
        /// <returns></returns>
        public bool Add(IDataMaker pData)
        {
            // pData must be non-null, since its MakerPtr is read before the native push.
            return DataPack.MDSDataPack_Push(_MakerPackPtr, pData.MakerPtr);
        }

        /// <summary>
        /// 清空本对象中包含的Data
        /// </summary>
        public void Clear()
        {
             // The native result is not returned, so callers cannot tell whether clearing
             // succeeded.
             DataPack.MDSDataPack_Clear(_MakerPackPtr);
        }

        /// <summary>
        /// 保存为DAT文件
        /// </summary>
        /// <param name="pszFileName"></param>
        /// <returns></returns>
        public bool SaveFile(string pszFileName)
        {
            return DataPack.MDSDataPack_SaveFile(_MakerPackPtr, pszFileName);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
            }
            // Runs for both disposing values and zeroes _MakerPackPtr, so isEmpty reads true
            // afterwards.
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
