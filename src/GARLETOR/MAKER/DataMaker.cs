/*
 * Wraps one native data packet handle: the constructor creates it from a data code, every property
 * and method passes that handle to the matching native Data call, and disposal destroys it. Native
 * string results are converted to managed strings through PtrToAnsiString. After disposal the
 * handle is zero, so isEmpty reports true.
 */
using System;

using GARLETOR.C.Wrapper;
using GARLETOR.IMAKER;

namespace GARLETOR.MAKER
{
    public class DataMaker : IDataMaker, IDisposable
    {
        /// <summary>
        /// Native handle set by Create and zeroed by Destroy; DataPackMaker.Add reads it through
        /// IDataMaker to push this packet into a pack.
        /// </summary>
        public IntPtr MakerPtr { get; protected set; } = IntPtr.Zero;
        private bool _disposed;

        public DataMaker(En_GARLETOR_DataCode eSDC)
        {
            // Throws when the native create returns a zero handle, so a constructed instance never
            // starts empty.
            if (!Create(eSDC))
            {
                throw new InitializationException("未能正确初始化");
            }
        }

        private bool Create(En_GARLETOR_DataCode eSDC)
        {
            // A handle already held is kept and counts as success, so no second native packet is
            // created.
            if (MakerPtr != IntPtr.Zero) return true;

            MakerPtr = Data.Create_MDSData(eSDC);
            return MakerPtr != IntPtr.Zero;
        }

        private void Destroy()
        {
            Data.Destroy_MDSData(MakerPtr);
            MakerPtr = IntPtr.Zero;
        }

        public bool isEmpty => MakerPtr == IntPtr.Zero;

        /// <summary>
        /// Reads the last error the native side recorded for this handle as a managed string.
        /// </summary>
        public string ErrorMessage => Data.MDSData_GetLastError(MakerPtr).PtrToAnsiString();
        /// <summary>
        /// 返回数据包的文本形式
        /// </summary>
        public string FormatAsString => Data.MDSData_Format(MakerPtr).PtrToAnsiString();

        /// <summary>
        /// 设置分片CSV数据包的指定分片
        /// </summary>
        /// <param name="iIndex">分片索引（从0开始）</param>
        /// <param name="pszItemStr">分片对应的CSV格式串，不能为空，且必须以半角逗号结尾</param>
        /// <returns></returns>
        public bool SetItem(int iIndex, string pszItemStr)
        {
            return Data.MDSData_SetItem(MakerPtr, iIndex, pszItemStr);
        }

        /// <summary>
        /// 重置数据包为指定类型
        /// </summary>
        /// <param name="eSDC"></param>
        /// <returns></returns>
        public bool ResetType(En_GARLETOR_DataCode eSDC)
        {
            // Passes the existing handle and does not reassign MakerPtr, so no new native packet
            // is made here.
            return Data.MDSData_ResetType(MakerPtr, eSDC);
        }

        /// <summary>
        /// 设置PLU优惠
        /// </summary>
        /// <param name="dwLowerBound">系统优惠下限开关</param>
        /// <param name="lpszLowerBound">系统优惠下限</param>
        /// <param name="dwUpperBound">系统优惠上限开关</param>
        /// <param name="lpszUpperBound">系统优惠上限</param>
        /// <returns></returns>
        public bool SetDiscountToPLU(En_PLU_Privileges dwLowerBound, string lpszLowerBound, En_PLU_Privileges dwUpperBound, string lpszUpperBound)
        {
            return Data.MDSData_SetDiscountToPLU(MakerPtr, dwLowerBound, lpszLowerBound, dwUpperBound, lpszUpperBound);
        }

        /// <summary>
        /// 设置PLU活动
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="ePDM"></param>
        /// <param name="ePWD"></param>
        /// <param name="lpszUpperBound"></param>
        /// <param name="lpszLowerBound"></param>
        /// <param name="lpszDiscountAmount"></param>
        /// <returns></returns>
        public bool SetActivityRuleToPLU(int ID, En_PLU_DiscountMode ePDM, En_PLU_WeekDay ePWD, string lpszUpperBound, string lpszLowerBound, string lpszDiscountAmount)
        {
            return Data.MDSData_SetActivityRuleToPLU(MakerPtr, ID, ePDM, ePWD, lpszUpperBound, lpszLowerBound, lpszDiscountAmount);
        }

        protected virtual void Dispose(bool disposing)
        {
            // This guard makes repeated Dispose calls no-ops, so the native destroy runs at most
            // once per instance.
            if (_disposed)
                return;

            if (disposing)
            {
            }
            // Destroy runs whether or not disposing is true, and it zeroes MakerPtr so isEmpty
            // reads true afterwards.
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
