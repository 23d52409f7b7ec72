/*
 * Appends timestamped message entries to a per-day text log under the wmLog folder of the
 * application base directory, creating the folder and the day's file on first use.
 */
using System;
using System.IO;

namespace PosCommons
{
    public class LogHelpler
    {

        #region 写消息日志
        /// <summary>
        /// 写消息日志 增量记录日志
        /// </summary>
        /// <param name="msg"></param>
        public static void WriteLog(string msg)
        {
            string filePath = AppDomain.CurrentDomain.BaseDirectory + "\\wmLog";///得到当前程序运行的路径！
            // The name comes from the local date, so there is one file per day and calls after
            // midnight start a new file.
            string fileName = filePath + "\\" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt";//当前写入文件名
            if (!Directory.Exists(filePath))//文件夹不存在则创建文件夹
            {
                Directory.CreateDirectory(filePath);
            }
            if (!File.Exists(fileName))//文件不存在则创建文件
            {
                File.Create(fileName).Close();//创建文件并自动关闭IO系统
            }
            try
            {
               // Each entry is four lines: message, time, a star separator and a blank line.
               using (StreamWriter sw = File.AppendText(fileName))
                {
                    sw.WriteLine("消息：" + msg);
                    sw.WriteLine("时间：" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    sw.WriteLine("**************************************************");
                    sw.WriteLine();
                    sw.Flush();
                    sw.Close();
                    sw.Dispose();
                };
            }
            catch (IOException ex)
            {
                // Only IOException is caught, and then the message and the exception are appended
                // instead; other exceptions, or a second failure here, reach the caller.
                using (StreamWriter sw = File.AppendText(fileName))
                {
                    sw.WriteLine("消息：" + msg);
                    sw.WriteLine("异常：" + ex.Message);
                    sw.WriteLine("时间：" + System.DateTime.Now.ToString("yyy-MM-dd HH:mm:ss"));
                    sw.WriteLine("**************************************************");
                    sw.WriteLine();
                    sw.Flush();
                    sw.Close();
                    sw.Dispose();
                }
            }
        }


        #endregion

    }
}
