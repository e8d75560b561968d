/*
 * Wraps a native TCP agent handle and forwards each operation to the matching Agent call, covering
 * starting, connecting, querying, enumerating and closing connections. HasStarted guards Start and
 * Stop so a running agent is not started twice and an idle one is not stopped natively. Dispose
 * stops the agent before destroying the handle, then zeroes it.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;

using GARLETOR.C.Wrapper;


namespace GARLETOR.TcpAgent
{
    public  class TcpAgent : ITcpAgent, IDisposable
    {
        public IntPtr SenderPtr { get; protected set; } = IntPtr.Zero;
        private bool _disposed;

        public TcpAgent()
        {            
            if (!Create())
            {
                throw new InitializationException("未能正确初始化");
            }
        }

        private bool Create()
        {
            if (SenderPtr != IntPtr.Zero)
            {
                // A handle already held makes Create report failure, unlike the maker classes,
                // where it counts as success.
                return false;
            }
            else
            {
                SenderPtr = Agent.Create_GARLETOR_TcpAgent();
                if (SenderPtr == IntPtr.Zero)
                {
                    // With a zero handle, Destroy only runs Stop, which returns false without a
                    // native call.
                    Destroy();
                    return false;
                }
                else
                    return true;
            }
        }

        private void Destroy()
        {
            // The agent is stopped before its handle is destroyed.
            Stop();
            //关闭资源
            if (SenderPtr != IntPtr.Zero)
            {
                Agent.Destroy_GARLETOR_TcpAgent(SenderPtr);
                SenderPtr = IntPtr.Zero;
            }
        }

        public  virtual bool Start(string address, bool Async)
        {
            // An already started agent returns true without a native call, so address and Async
            // are ignored in that case.
            if (HasStarted)
            {
                return true;
            }
            else
                return Agent.GARLETOR_Agent_Start(SenderPtr, address, Async);
        }

        public bool HasStarted
        {
            get
            {
                // The zero handle is checked first, so the native query never receives a zero
                // handle after Destroy.
                return SenderPtr != IntPtr.Zero && Agent.GARLETOR_Agent_HasStarted(SenderPtr);
            }
        }

        public bool Stop()
        {
            return HasStarted && Agent.GARLETOR_Agent_Stop(SenderPtr);
        }

        public bool Wait(int dwMilliseconds)
        {
            return Agent.GARLETOR_Agent_Wait(SenderPtr, dwMilliseconds);
        }

        public bool Connect(out IntPtr connID, IntPtr pGarletorTask)
        {
            // An out parameter must be assigned before it can be passed by ref to the native call
            // that writes the connection ID.
            connID = IntPtr.Zero;
            return Agent.GARLETOR_Agent_Connect(SenderPtr, ref connID, pGarletorTask);
        }

        public bool IsConnected(IntPtr connID)
        {
            return Agent.GARLETOR_Agent_IsConnected(SenderPtr, connID);
        }

        public bool Disconnect(IntPtr connId, bool bForce)
        {
            return Agent.GARLETOR_Agent_Disconnect(SenderPtr, connId, bForce);
        }

        public bool DisconnectSilenceConnections(uint dwPeriod, bool bForce)
        {
            return Agent.GARLETOR_Agent_DisconnectSilenceConnections(SenderPtr, dwPeriod, bForce);
        }

        public bool DisconnectLongConnections(uint dwPeriod, bool bForce)
        {
            return Agent.GARLETOR_Agent_DisconnectLongConnections(SenderPtr, dwPeriod, bForce);
        }

        public uint ConnectionCount
        {
            get
            {
                return Agent.GARLETOR_Agent_GetConnectionCount(SenderPtr);
            }
        }

        public List<IntPtr> GetAllConnectionIds()
        {
            List<IntPtr> ConnectIds = new List<IntPtr>();
            // The count read here sizes the buffer, the native call may update count through ref,
            // and only that many entries are copied. Example: a ConnectionCount of 3 allocates
            // three slots; if the call writes back 2, the list holds two IDs. A zero count or a
            // failed call returns an empty list.
            uint count = ConnectionCount;
            if (count == 0) return ConnectIds;

            IntPtr[] connIds = new IntPtr[count];

            if (!Agent.GARLETOR_Agent_GetAllConnectionIDs(SenderPtr, connIds, ref count))
            { return ConnectIds; }

            for (int i = 0; i < count; i++)
            {
                ConnectIds.Add(connIds[i]);
            }
            return ConnectIds;
        }

        public bool GetConnectionGARLETORTask(IntPtr connId, out IntPtr extra)
        {
            extra = IntPtr.Zero;
            return Agent.GARLETOR_Agent_GetConnectionGarletorTask(SenderPtr, connId, ref extra);
        }

        public SocketError ErrorCode()
        {
            return Agent.GARLETOR_Agent_GetLastError(SenderPtr);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
            }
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
