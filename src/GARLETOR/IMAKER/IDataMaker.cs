using System;
using GARLETOR.IPARSER;

namespace GARLETOR.IMAKER
{
    /// <summary>
    /// Managed wrapper for one native record; Dispose releases the native handle.
    /// </summary>
    public interface IDataMaker : IDisposable
    {
        IntPtr MakerPtr { get; }
        bool isEmpty { get; }
        string ErrorMessage { get; }

        string FormatAsString { get; }
        bool SetItem(Int32 iIndex, string pszItemStr);
        /// <summary>
        /// Changing the type resets the data, all items are cleared.
        /// </summary>
        /// <param name="eSDC"> must be any of En_GARLETOR_DataCode </param>
        /// <returns>false if passing/receiving a null pointer</returns>
        bool ResetType(En_GARLETOR_DataCode eSDC);
        /// <summary>
        /// Bounds are text whose meaning depends on the matching privilege value.
        /// </summary>
        bool SetDiscountToPLU(En_PLU_Privileges dwLowerBound, string lpszLowerBound, En_PLU_Privileges dwUpperBound, string lpszUpperBound);
        bool SetActivityRuleToPLU(Int32 ID, En_PLU_DiscountMode ePDM, En_PLU_WeekDay ePWD, string lpszUpperBound, string lpszLowerBound, string lpszDiscountAmount);
    }
}
