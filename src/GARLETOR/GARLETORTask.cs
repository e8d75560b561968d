using System;
using System.Runtime.InteropServices;

namespace GARLETOR
{
    /// <summary>
    /// Invoked from native code, so the delegate passed in must stay referenced for as long as the
    /// task can still call back, or the garbage collector may collect it.
    /// </summary>
    public delegate void GarletorTaskCallBack(UInt32 connID, En_GARLETOR_LinkTaskState eTaskState, IntPtr pGarletorTask, IntPtr data, Int32 iLength);

    // Información Tareas de envio(El uso en la aplicación externa es diferente)
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct GARLETORSocketTask
    {
        public GARLETOR_Görev_Kontrolü ControlCode;	// I  Control Code
        public uint DataCounted;					    // IO  Tamaño de transferencia total de datos
        public uint DataCur;						        // IO  Tamaño de datos procesados
        public En_GARLETOR_LinkTaskState eTaskState;		// O  Estado de la tarea
        public En_GARLETOR_LinkTaskError eTaskError;		// O  Error Code
        public int sysErrorCode;					// O system error message: when eTaskError is TE_DATA_SEND
        public int Port;						        // I: Port number
        /// <summary>
        /// IntPtr makes this field follow pointer size, so the layout differs between 32 and 64 bit
        /// processes.
        /// </summary>
        public IntPtr ConnID;					        // O  Socket ID utilizado about en la comunicación real
        [MarshalAs(UnmanagedType.LPStr)]
        public string address;			// I~O  IP direccion
        [MarshalAs(UnmanagedType.LPStr)]
        public string filename;			// I  nombre de archivo

        /// <summary>
        /// Pointer-sized, which changes the structure size with process bitness.
        /// </summary>
        public IntPtr extra;					// I  tarea de extensión Informacion
    }

    /// <summary>
    /// Native task lifecycle, from creation to destruction.
    /// </summary>
    static class GARLETORTask
    {
        /// <summary>
        /// The callback delegate must be kept alive by the caller while the task runs.
        /// </summary>
        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static IntPtr Create_GARLETORTask(
           GARLETOR_Görev_Kontrolü eSTC,
           [MarshalAs(UnmanagedType.LPStr)]string pszFilename,      // Ruta del archivo (Seleccione Servidor de descarga archivos / cliente, el nombre de archivo al enviar)
           [MarshalAs(UnmanagedType.LPStr)]string pszIPaddr,        // serverYayin ip direccion
           ushort pusPort,          // servicio de Puertos
           IntPtr pExtra,					// task extended information
           GarletorTaskCallBack fnSTCB,	// tarea de devolución de llamada
           bool bAutoFree					// Si liberar la tarea automática devolución de llamada sea completa
           );

        [DllImport(GARLETORSocketLibrary.DllName, CharSet = CharSet.Ansi, SetLastError = true)]
        extern public static void Destroy_GARLETORTask(IntPtr pGarletorTask);	// Destruir Tarea
    }
    public enum En_GARLETOR_LinkTaskState
    {
        TS_OK = 0,
        TS_START =1,
        TS_SEND = 2,
        TS_RECEIVE = 3,
        TS_WAIT = 4,
        TS_STOPPING = 5,
        TS_STOPPED = 6,
    };

    public enum En_GARLETOR_LinkTaskError
    {
        TS_OK = 0,			// Transferir exitosa
        TE_FILE_NOT_FOUND,  // Cuando no se encuentra el archivo
        TE_UNSUPPORTED_OPERATION,	// Total de estado no contiene el número de error correspondiente	
        TE_DATA_SEND,		// enviar error de datos Si el conjunto en 'sysErrorCode'
        TE_BAD_DATA, 		// Análisis al recibir los datos de error
        TE_DATA_TOO_LONG,	// TE_BAD_DATA error de recepción superior a 30 K
        TE_EMPTY_DATA,  // recibir datos errores
    };

    /// <summary>
    /// Codes are grouped by offset: download codes start at 1, upload codes are the download code
    /// plus 60, and clear codes are the download code plus 90, for example PLU is 2, 62 and 92.
    /// </summary>
    public enum GARLETOR_Görev_Kontrolü    // control_code
    {
        DWL_NIL = 0,
        DWL_INF = 1,	// INF (Net)
        DWL_PLU = 2,	// PLU (Mercancía)
        DWL_TMT = 3,	// TMT (Tabla tiempo)
        DWL_TMS = 4,	// TMS (Horario)
        DWL_SCP = 5,	// SCP (Referencia negativo)
        DWL_UNT = 6,	// UNT (unidad)
        DWL_CLS = 7,	// CLS (Tabla de grupos)
        DWL_SAL = 8,	// SAL (Subtabla de grupos)
        DWL_BAR = 9,	// BAR (Codigo de barras)
        DWL_DPT = 13,	// DPT (Departamento)
        DWL_VIP = 15,	// VIP (Clase a la Balanza)
        DWL_TIM = 16,	// Time(CST)
        DWL_LAB = 19,                 // LAB (etiqueta diseño formato)
        UPL_INF = 61,	// INF Carga
        UPL_PLU = 62,	// PLU Carga
        UPL_TMT = 63,	// TMT Carga
        UPL_TMS = 64,	// TMS Carga
        UPL_SCP = 65,	// SCP Carga
        UPL_UNT = 66,	// UNT Carga
        UPL_CLS = 67,	// CLS Carga
        UPL_SAL = 68,	// SAL Carga
        UPL_BAR = 69,	// BAR Carga
        UPL_DPT = 73,	// DPT Carga
        UPL_VIP = 75,	// VIP Carga
        UPL_TIM = 76,	// Time (CST) Carga
        UPL_LAB = 79,                 // LAB (etiqueta diseño formato) Carga
        UPL_REP = 80,                 // Informe de datos Carga (Sniffer)
        CLR_INF = 91,	// INF eliminar
        CLR_PLU = 92,	// PLU eliminar
        CLR_TMT = 93,	// TMT eliminar
        CLR_TMS = 94,	// TMS eliminar
        CLR_SCP = 95,	// SCP eliminar
        CLR_UNT = 96,	// UNT eliminar
        CLR_CLS = 97,	// CLS eliminar
        CLR_SAL = 98,	// SAL eliminar
        CLR_BAR = 99,	// BAR eliminar
        CLR_DPT = 103,	// DPT eliminar
        CLR_VIP = 105,	// VIP eliminar
        CLR_TIM = 106,	// Time (CST) eliminar
        CLR_LAB = 109,                 // LAB (etiqueta diseño formato) eliminar

        /// <summary>
        /// Negative value used to mark an error.
        /// </summary>
        DWL_ERR = -1
    }
}
