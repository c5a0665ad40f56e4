/*
 * Stand-in for the board vendor's KSOC_Lib: the status codes, enums, event arguments and the
 * log helper that the EVK FW Update Tool uses, written from its calls.
 */
using System;

namespace KSOC_Lib
{
    public enum KKT_Class_State
    {
        KKT_CLASS_OK = 0,
        KKT_CLASS_FAIL,
        KKT_CLASS_DEVICE_NOT_FOUND,
        KKT_CLASS_DEVICE_NOT_CONNECTED,
        KKT_CLASS_SERIAL_COMM_API_SERIAL_RESPONSE_CHECKSUM_ERROR,
        KKT_CLASS_CUSTOM_UART_RSP_DATA_NOT_MATCH,
    }

    public enum Kit_Communication_Type
    {
        VCP0,
        SPI,
    }

    public enum KKT_USB_Device_Index
    {
        KKT_USB_DEVICE_0,
    }

    public enum KSOC_Chip_Type
    {
        NONE,
        K60168A_WITHOUT_BL,
        K60168A_WITH_BL,
        K60168A_WITH_NEW_BL,
        K60168B,
        K60169,
    }

    public enum MassDataProc_Type
    {
        MassData_Original,
        MassData_Diff,
    }

    public enum Ksoc_Config_Type
    {
        KSOC_CONFIG_LOG_MODE,
    }

    public class MsgEventArgs : EventArgs
    {
        public MsgEventArgs(string msg)
        {
            Msg = msg;
        }

        public string Msg { get; }
    }

    public class RegActionLogEventArgs : EventArgs
    {
    }

    public static class CodeHelp
    {
        /* Every KSOC_Integration hands these messages on through its MsgEventNotified event. */
        internal static event EventHandler<MsgEventArgs> MsgLogged;

        public static void OutputLogMsg(string msg)
        {
            Console.WriteLine(msg);
            MsgLogged?.Invoke(null, new MsgEventArgs(msg));
        }
    }
}
