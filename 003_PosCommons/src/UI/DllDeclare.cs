/*
 * Declares constants and native entry points for driving a weighing scale through two native
 * libraries: one for the serial or USB HID link, and one for the scale protocol on top of it.
 * Every method is a P/Invoke stub using cdecl. Its parameter list must match the native export
 * exactly, or arguments are misread and the stack is corrupted. Two mutable statics hold
 * process-wide settings that any caller can change. LocalPrinter, next to it, lists the installed
 * printers with the default first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

namespace PosCommons.UI
{
    /// <summary>
    /// All members are static; the class holds no instance state.
    /// </summary>
    public class DllDeclare
    {
        /*-- Comm port type --*/
        public const int PORT_TYPE_USBHID = 0;
        public const int PORT_TYPE_UART = 1;

        /*-- USB HID device type --*/
        public const int NOT_HID_POS_SCALE = 0;
        public const int MT_HID_POS_SCALE = 1;
        public const int MT_HID_IBM_SCALE = 2;
        public const int MT_HID_SER_SCALE = 3;

        /*-- Comm port status --*/
        public const int COMM_PORT_CLOSED = 0;
        public const int COMM_PORT_OPENED = 1;

        /*-- protocol interface return value --*/
        public const int MT_PROTOCOL_RET_SUCCESS = 1;
        /// <summary>
        /// Success is 1 and failure is 0, the reverse of the common zero-means-success habit.
        /// Compare protocol results to MT_PROTOCOL_RET_SUCCESS rather than testing for zero.
        /// </summary>
        public const int MT_PROTOCOL_RET_FAILURE = 0;

        /*-- uart communication param --*/
        public const int UART_BIT_7 = 7;
        /// <summary>
        /// Data-bit and stop-bit constants equal their literal counts, while parity is a code from
        /// 0 to 2; they fit MtArivaComm_Init's dataBits, stopBit and Parity parameters.
        /// </summary>
        public const int UART_BIT_8 = 8;
        public const int UART_STOP_1 = 1;
        public const int UART_STOP_2 = 2;
        public const int UART_PARITY_NONE = 0;
        public const int UART_PARITY_EVEN = 1;
        public const int UART_PARITY_ODD = 2;

        /// <summary>
        /// Values for MtArivaComm_TrigerLog's logon argument.
        /// </summary>
        public const int LOG_TRIGGER_OFF = 0;
        public const int LOG_TRIGGER_ON = 1;

        public const int WGTINFO_WITH_TARE = 0;
        public const int WGTINFO_WITHOUT_TARE = 1;
        /// <summary>
        /// A public mutable static shared by all callers; it starts at WGTINFO_WITH_TARE (0).
        /// </summary>
        public static int s_wgtInfoWithTareFlag = WGTINFO_WITH_TARE;

        /// <summary>
        /// Protocol type codes are not consecutive (3, 23, 30, 31), so don't iterate over them as a
        /// range.
        /// </summary>
        public const int MT_PROTOCOL_TYPE_MT8217 = 3;
        public const int MT_PROTOCOL_TYPE_CONTRANS = 23;
        public const int MT_PROTOCOL_TYPE_POSHID = 30;
        public const int MT_PROTOCOL_TYPE_IBMHID = 31;

        /// <summary>
        /// Starts as CONTRANS (23). Assigning this field does not reach the native library; only
        /// MtProtocol_SetProtocolType does.
        /// </summary>
        public static int s_protocolType = MT_PROTOCOL_TYPE_CONTRANS;


        /// <summary>
        /// WEIGHT_GOOD (0) is the only non-error status. The error codes fall into groups by tens:
        /// 1–2, 10–13, 20–22 and 30–34.
        /// </summary>
        public const int WEIGHT_GOOD = 0;

	    public const int GENERAL_ERROR          = 1;
	    public const int PARITY_ERROR           = 2;

    	public const int INVALID_RECORD_NUM_ERROR      = 10;
	    public const int INVALID_UNIT_PRICE_ERROR      = 11;
	    public const int INVALID_TARE_VALUE_ERROR      = 12;
	    public const int INVALID_TEXT_ERROR            = 13;

	    public const int SCALE_IN_MOTION_ERROR  = 20;
    	public const int WEIGHT_NO_CHANGE_ERROR = 21;
	    public const int NO_VALID_ARTICLE_DATA_AVAILABLE = 22;

	    public const int WEIGHT_LESS_THAN_MIN_WEIGHT_ERROR = 30;
	    public const int WEIGHT_UNDERLOAD_ERROR = 31;
	    public const int WEIGHT_OVER_LOAD_ERROR = 32;
	    public const int TOTALPRICE_OVER_FLOW_ERROR = 33;
	    public const int INVALID_WEIGHT_ERROR = 34;

        /*-- comm interface --*/
        [DllImport("MtArivaComm.dll", EntryPoint = "MtArivaComm_Init", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MtArivaComm_Init(int port, int baudRate, int dataBits, int stopBit, int Parity);

        /// <summary>
        /// Cleanup takes no arguments and returns nothing, so the caller gets no report of whether
        /// it succeeded.
        /// </summary>
        [DllImport("MtArivaComm.dll", EntryPoint = "MtArivaComm_Cleanup", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MtArivaComm_Cleanup();

        [DllImport("MtArivaComm.dll", EntryPoint = "MtArivaComm_TrigerLog", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MtArivaComm_TrigerLog(int logon);

        /// <summary>
        /// Returns an int to compare with the PORT_TYPE constants; GetUsbHidType's result pairs
        /// with the HID device type constants.
        /// </summary>
        [DllImport("MtArivaComm.dll", EntryPoint = "MtArivaComm_GetPortType", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MtArivaComm_GetPortType();

        [DllImport("MtArivaComm.dll", EntryPoint = "MtArivaComm_GetUsbHidType", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MtArivaComm_GetUsbHidType();

        /// <summary>
        /// Uses CharSet.Unicode, so the StringBuilder goes to native code as a wide-character
        /// buffer that it writes into. Its Capacity sets the buffer size, so give it room before
        /// calling. The other imports use Auto, which changes nothing when only ints are passed.
        /// </summary>
        [DllImport("MtArivaComm.dll", EntryPoint = "MtArivaComm_GetVersion", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MtArivaComm_GetVersion(StringBuilder outVerStr);

        /// <summary>
        /// The receive and transmit counters are returned as plain ints, and
        /// ClearRxTxStatisticCount resets both at once.
        /// </summary>
        [DllImport("MtArivaComm.dll", EntryPoint = "MtArivaComm_GetRxStatisticCount", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MtArivaComm_GetRxStatisticCount();

        [DllImport("MtArivaComm.dll", EntryPoint = "MtArivaComm_GetTxStatisticCount", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MtArivaComm_GetTxStatisticCount();

        [DllImport("MtArivaComm.dll", EntryPoint = "MtArivaComm_ClearRxTxStatisticCount", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MtArivaComm_ClearRxTxStatisticCount();

        /*-- protocol interface --*/
        [DllImport("MtArivaProtocol.dll", EntryPoint = "MtProtocol_GetProtocolType", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MtProtocol_GetProtocolType();

        /// <summary>
        /// Takes one of the MT_PROTOCOL_TYPE codes; it returns nothing, so read the current type
        /// back with MtProtocol_GetProtocolType to check it.
        /// </summary>
        [DllImport("MtArivaProtocol.dll", EntryPoint = "MtProtocol_SetProtocolType", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MtProtocol_SetProtocolType(int type);

        /// <summary>
        /// Prices and tares cross the boundary as whole ints, with no fractional part.
        /// </summary>
        [DllImport("MtArivaProtocol.dll", EntryPoint = "MtProtocol_SetPrice", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MtProtocol_SetPrice(int price);

        [DllImport("MtArivaProtocol.dll", EntryPoint = "MtProtocol_SetPriceTare", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MtProtocol_SetPriceTare(int price, int tare);

        /// <summary>
        /// There are two start variants, with and without tare in the output, but only one stop
        /// call.
        /// </summary>
        [DllImport("MtArivaProtocol.dll", EntryPoint = "MtProtocol_StartContinueOutputScaleWgtInfo", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MtProtocol_StartContinueOutputScaleWgtInfo();

        [DllImport("MtArivaProtocol.dll", EntryPoint = "MtProtocol_StartContinueOutputScaleWgtTareInfo", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MtProtocol_StartContinueOutputScaleWgtTareInfo();

        [DllImport("MtArivaProtocol.dll", EntryPoint = "MtProtocol_StopContinueOutputScaleWgtInfo", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MtProtocol_StopContinueOutputScaleWgtInfo();

        [DllImport("MtArivaProtocol.dll", EntryPoint = "MtProtocol_DoScaleZero", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MtProtocol_DoScaleZero();

        [DllImport("MtArivaProtocol.dll", EntryPoint = "MtProtocol_DoScalePushbuttonTare", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MtProtocol_DoScalePushbuttonTare();

        /// <summary>
        /// The preset tare is passed as an int value, while the pushbutton variant takes none.
        /// </summary>
        [DllImport("MtArivaProtocol.dll", EntryPoint = "MtProtocol_DoScalePresetTare", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MtProtocol_DoScalePresetTare(int intare);

        [DllImport("MtArivaProtocol.dll", EntryPoint = "MtProtocol_DoScaleClearPresetTare", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MtProtocol_DoScaleClearPresetTare();

        /// <summary>
        /// A ref int is marshalled as a pointer to the caller's variable, which C# requires to be
        /// assigned before the call. The native code writes the status into it, and the return
        /// value reports the call's own outcome separately.
        /// </summary>
        [DllImport("MtArivaProtocol.dll", EntryPoint = "MtProtocol_GetScaleStatusCode", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MtProtocol_GetScaleStatusCode(ref int pStatus);

        /// <summary>
        /// All five outputs are written through pointers, so read them only after checking the
        /// return value.
        /// </summary>
        [DllImport("MtArivaProtocol.dll", EntryPoint = "MtProtocol_GetWgtPriceInfoData", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MtProtocol_GetWgtPriceInfoData(ref int pStatus, ref int pWgt, ref int pTare, ref int pUnitPrice, ref int pTotalPrice);

        /// <summary>
        /// Same as the call above without the price fields: status, weight and tare only.
        /// </summary>
        [DllImport("MtArivaProtocol.dll", EntryPoint = "MtProtocol_GetWgtInfoData", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MtProtocol_GetWgtInfoData(ref int pStatus, ref int pWgt, ref int pTare);
    }

    /// <summary>
    /// Builds the printer list that pickers show, with the default printer first.
    /// </summary>
    public class LocalPrinter
    {
        /// <summary>
        /// One PrintDocument is created when the type is first used. A new PrintDocument's
        /// PrinterSettings start on the system default printer, so its PrinterName gives the
        /// default.
        /// </summary>
        static System.Drawing.Printing.PrintDocument fPrintDocument = new System.Drawing.Printing.PrintDocument();
        public static string DefaultPrinter()
        {
            return fPrintDocument.PrinterSettings.PrinterName;
        }

        public static List<string> GetLocalPrinters()
        {
            // The default is added first, so it is always at index 0.
            List<string> sysPrinters = new List<string>();
            sysPrinters.Add(LocalPrinter.DefaultPrinter());
            foreach (string item in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                // Contains is an ordinal, case-sensitive linear scan that drops only the exact
                // copy of the default. For example, with default B and installed printers A, B and
                // C, the result is B, A, C.
                if (!sysPrinters.Contains(item))
                    sysPrinters.Add(item);
            }

            return sysPrinters;
        }
    }
}
