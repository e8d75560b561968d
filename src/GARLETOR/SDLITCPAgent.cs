/*
 * Defines the code enums that the native bindings share, plus the ITcpAgent contract for a managed
 * TCP agent wrapper. Parser codes and data codes are separate enums. Both map PLU to 2 and DPT to
 * 13, but only the parser enum has INF and REP, and the data enum starts at PLU. The PLU enums
 * feed the discount and activity-rule calls in Data, and ITcpAgent mirrors the Agent P/Invoke set,
 * with the native handle exposed as SenderPtr.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Runtime.InteropServices;		// for IntPtr, DLLImport	

namespace GARLETOR
{
    public enum En_GARLETOR_Parser_DataCode
    {
        eSPDT_INF = 1,
        eSPDT_PLU = 2,
        eSPDT_TMT = 3,
        eSPDT_TMS = 4,
        eSPDT_SCP = 5,
        eSPDT_UNT = 6,
        eSPDT_CLS = 7,
        eSPDT_SAL = 8,
        eSPDT_BAR = 9,
        eSPDT_DPT = 13,
        eSPDT_VIP = 15,
        eSPDT_TIM = 16,
        eSPDT_REP = 20
    };

    public enum En_GARLETOR_DataCode
    {
        /// <summary>
        /// Implicit values count up from 0x02, giving TMT=3, TMS=4, SCP=5, UNT=6, CLS=7, SAL=8 and
        /// BAR=9, which match the parser codes of the same names; later members are set explicitly
        /// because 10 to 12 and 14 are skipped.
        /// </summary>
        eSDT_PLU = 0x02,
        eSDT_TMT, 	// TMT:time table
        eSDT_TMS, 	// TMS:time slots
        eSDT_SCP, 	// SCP:shortcut price 5
        eSDT_UNT, 	// UNT:unit type reference
        eSDT_CLS, 	// CLS:group reference
        eSDT_SAL, 	// SAL:group sub reference
        eSDT_BAR, 	// BAR:bar code reference 9
        eSDT_DPT = 13,// DPT:department reference
        eSDT_VIP = 15,// VIP:scale class parameter
        eSDT_TIM = 16 // TIM:time parameter
    }

    public enum En_PLU_DiscountMode
    {
        DM_DISABLE = 0,
        /// <summary>
        /// Implicit values give DM_QUANTITY_RANGE=1 and DM_SLOT_TIME=2.
        /// </summary>
        DM_QUANTITY_RANGE,
        DM_SLOT_TIME
    }

    public enum En_PLU_Privileges
    {
        P_SYS = 0,
        P_NO_LIMIT,
        P_UNIT_PRICE,
        P_COUNT_WEIGHT
    }

    public enum En_PLU_WeekDay
    {
        /// <summary>
        /// Each day is a single bit, from Sunday at 1 up to Saturday at 64, so a set of days is an
        /// OR of members; for example, Mon|Fri gives 2|32, which is 34.
        /// </summary>
        WD_Sun = (1 << 0),
        WD_Mon = (1 << 1),
        WD_Tue = (1 << 2),
        WD_Wed = (1 << 3),
        WD_Thu = (1 << 4),
        WD_Fri = (1 << 5),
        WD_Sat = (1 << 6),
    }

    interface ITcpAgent : IDisposable
    {
        IntPtr SenderPtr { get; }

        bool Start(string address, bool Async);
        bool HasStarted { get; }
        bool Stop();
        bool Wait(Int32 dwMilliseconds);
        bool Connect(out IntPtr connID, IntPtr pGarletorTask);
        bool IsConnected(IntPtr connID);
        bool Disconnect(IntPtr connId, bool bForce);
        bool DisconnectSilenceConnections(UInt32 dwPeriod, bool bForce);
        bool DisconnectLongConnections(UInt32 dwPeriod, bool bForce);
        UInt32 ConnectionCount { get; }
        /// <summary>
        /// Returns a list, unlike GARLETOR_Agent_GetAllConnectionIDs, which needs an array the
        /// caller has already sized.
        /// </summary>
        List<IntPtr> GetAllConnectionIds();
        bool GetConnectionGARLETORTask(IntPtr connId, out IntPtr extra);
        SocketError ErrorCode();
    };
}
