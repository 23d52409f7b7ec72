/*
 * Declares the Win32 SetLocalTime call and the structure it takes, for setting the machine's local
 * clock.
 */
using System.Runtime.InteropServices;//win32 Api调用

namespace PosCommons.CommonMethod
{
    public class DataTimeUtil
    {
        /// <summary>
        /// Sequential layout keeps these eight 16-bit fields in the order the Win32 SYSTEMTIME
        /// structure expects.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct Systemtime
        {
            public short year;
            public short month;
            public short dayOfWeek;
            public short day;
            public short hour;
            public short minute;
            public short second;
            public short milliseconds;
        }
        //API函数声明
        [DllImport("kernel32.dll")]
        private static extern bool SetLocalTime(ref Systemtime time);
    }
}
