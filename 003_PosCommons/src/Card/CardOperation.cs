/*
 * Drives a contactless card reader through the native functions declared below. ConnReader opens
 * the reader and keeps its handle in the shared static icdev. ReadCard uses that handle to find a
 * card, authenticate sector 0, read block 1 and decrypt its 16 bytes into a string. StopConn
 * closes the handle. ConnReader must succeed before ReadCard can do anything, and failures come
 * back as return values, not exceptions.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace PosCommons.Card
{
    public class CardOperation
    {
        /// <summary>
        /// Reader handle shared by all three methods; it is positive only after a successful
        /// ConnReader, and StopConn does not reset it.
        /// </summary>
        public static int icdev;

        /// <summary>
        /// The methods below treat a zero result from these calls as success, except rf_init, whose
        /// positive result is the handle itself.
        /// </summary>
        [DllImport("zxrf_32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 rf_init(Int16 port, Int32 baud);

        [DllImport("zxrf_32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int16 rf_exit(Int32 icdev);

        [DllImport("zxrf_32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short rf_beep(int icdev, int msec);

        [DllImport("zxrf_32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short rf_load_key(int icdev, int mode, int secnr, byte[] keybuff);

        [DllImport("zxrf_32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short rf_encrypt(byte[] key, byte[] ptrSource, int msgLen, byte[] ptrDest);

        [DllImport("zxrf_32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short rf_decrypt(byte[] key, byte[] ptrSource, int msgLen, byte[] ptrDest);

        [DllImport("zxrf_32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short rf_card(int icdev, int mode, byte[] snr);

        [DllImport("zxrf_32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short rf_authentication(int icdev, int mode, int secnr);

        [DllImport("zxrf_32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short rf_read(int icdev, int blocknr, byte[] databuff);

        [DllImport("zxrf_32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short rf_write(int icdev, int blocknr, byte[] databuff);

        public static int ConnReader()
        {
            try
            {
                // Opens port argument 2 at 115200 baud; any result that is not positive means no
                // reader, and the method reports 0.
                icdev = rf_init(2, 115200);
                if (icdev > 0)
                {
                    rf_beep(icdev, 25);//读卡器响声反馈
                    return icdev;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception e)
            {

                // A load or call failure, such as the native library not being found, is swallowed
                // and also reported as 0.
                return 0;
            }
        }

        public static String ReadCard()
        {
            try
            {
                // Without a prior successful ConnReader there is no handle, so the method returns
                // null without touching the reader.
                if (icdev > 0)
                {
                    string errorstr = null;
                    int st; //状态变量
                    int secnr = 0;

                    byte[] tagnum = new byte[5];//卡序列号
                    st = rf_card(icdev, 1, tagnum);//寻找感应区内的所有卡，并返回卡序列号,如果一次有多张卡的话，将返回一个序列号链表
                    if (st != 0)
                    {
                        errorstr = "寻卡失败";
                        // A failed card search returns this message text rather than null, so the
                        // caller gets a non-null string that is not card data.
                        return errorstr;
                    }

                    // Authentication must come before the block read; a failure at this step or
                    // any later one returns null.
                    st = rf_authentication(icdev, 0, secnr);//验证指定块密码
                    if (st != 0)
                        return null;

                    byte[] buffer = new byte[16];//读卡数据缓冲区

                    st = rf_read(icdev, 1, buffer);//读取块1数据到数据缓冲区
                    if (st != 0)
                        return null;

                    byte[] dest = new byte[16];
                    byte[] pkey = new byte[8];
                    // The 8-byte array allocated above is replaced here, so the key length is
                    // whatever the default encoding produces for this string.
                    pkey = System.Text.Encoding.Default.GetBytes("CARD_KEY");
                    st = rf_decrypt(pkey, buffer, 16, dest);
                    if (st != 0)
                        return null;


                    rf_beep(icdev, 50);//反馈

                    // All 16 decrypted bytes are converted with the default encoding, so any zero
                    // padding stays in the string as NUL characters.
                    return System.Text.Encoding.Default.GetString(dest);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                // Unlike the other two methods, this one shows an exception to the user before it
                // returns null.
                System.Windows.Forms.MessageBox.Show(e.Message);
                return null;
            }
        }

        public static int StopConn()
        {
            try
            {
                int stop = rf_exit(icdev);
                // Turns the native result into a flag: 0 from rf_exit becomes 1, and anything else
                // becomes 0.
                if (stop == 0)
                    return 1;
                else return 0;
            }
            catch (Exception e)
            {

                return 0;
            }
        }
    }
}
