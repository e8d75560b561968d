using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;		// for __in, __out, IntPtr, etc


namespace GARLETOR
{
    /// <summary>
    /// Raw P/Invoke entry points for the native TCP agent; every call takes the handle returned by
    /// Create_GARLETOR_TcpAgent as pAgent.
    /// </summary>
    static class Agent
    {
        /// <summary>
        /// Strings are marshalled as ANSI, so characters outside the system code page in the bind
        /// address will not survive.
        /// </summary>
        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static bool GARLETOR_Agent_Start(IntPtr pAgent, string pszBindAddress, bool bAsyncConnect);

        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static bool GARLETOR_Agent_Stop(IntPtr pAgent);

        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static bool GARLETOR_Agent_Wait(IntPtr pAgent, [In]Int32 dwMilliseconds);

        /// <summary>
        /// connId is written back by the native side, which is why it is passed by ref.
        /// </summary>
        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static bool GARLETOR_Agent_Connect(IntPtr pAgent, ref IntPtr connId, IntPtr pGarletorTask);

        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static bool GARLETOR_Agent_Disconnect(IntPtr pAgent, IntPtr connId, [In]bool bForce);

        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static bool GARLETOR_Agent_DisconnectLongConnections(IntPtr pAgent, UInt32 dwPeriod, bool bForce);

        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static bool GARLETOR_Agent_DisconnectSilenceConnections(IntPtr pAgent, UInt32 dwPeriod, bool bForce);

        /// <summary>
        /// pExtra receives the task pointer that was attached to the connection when it was
        /// connected.
        /// </summary>
        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static bool GARLETOR_Agent_GetConnectionGarletorTask(IntPtr pAgent, IntPtr connId, ref IntPtr pExtra);

        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static bool GARLETOR_Agent_IsConnected(IntPtr pAgent, IntPtr connId);

        /// <summary>
        /// The native result is read directly as System.Net.Sockets.SocketError, so both must share
        /// the same numeric values.
        /// </summary>
        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static SocketError GARLETOR_Agent_GetLastError(IntPtr pAgent);

        /// <summary>
        /// Returns a pointer to native text, not a managed string; the caller has to marshal it.
        /// </summary>
        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static IntPtr GARLETOR_Agent_GetLastErrorDesc(IntPtr pAgent);

        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static UInt32 GARLETOR_Agent_GetConnectionCount(IntPtr pAgent);

        /// <summary>
        /// pIds must be allocated by the caller, and pdwCount carries its capacity in and the
        /// number of IDs written out, so size it from GARLETOR_Agent_GetConnectionCount first.
        /// </summary>
        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static bool GARLETOR_Agent_GetAllConnectionIDs(IntPtr pAgent, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.SysUInt), Out, In] IntPtr[] pIds, ref UInt32 pdwCount);

        /// <summary>
        /// Every handle created here must be released with Destroy_GARLETOR_TcpAgent, because the
        /// garbage collector does not track native memory.
        /// </summary>
        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static IntPtr Create_GARLETOR_TcpAgent();

        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static void Destroy_GARLETOR_TcpAgent(IntPtr pAgent);

        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static bool GARLETOR_Agent_HasStarted(IntPtr pAgent);

        /// <summary>
        /// A pointer obtained here is handed back through GARLETOR_PutFreeConstant so the native side
        /// can free it.
        /// </summary>
        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static IntPtr GARLETOR_GetConstant();

        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static void GARLETOR_PutFreeConstant(IntPtr pPtr);
    }

    public delegate IntPtr CreateAgentDelegate();
    public delegate IntPtr CreateObjDelegate(UInt32 arg1);
}
