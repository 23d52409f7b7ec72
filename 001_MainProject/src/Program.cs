/*
 * Starts the Windows Forms app: it turns on visual styles and GDI+ text rendering, then runs the
 * message loop with OnLineLogin as the main form, while cfg exposes appSettings to other code.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Windows.Forms;

namespace MainProject
{
    static class Program
    {
        /// <summary>
        /// 程序配置(MainProject.exe.config 的 appSettings)，url 为后台地址，以 / 结尾
        /// </summary>
        public static NameValueCollection cfg = ConfigurationManager.AppSettings;

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This has to run before any window is created, so it comes before Application.Run.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new OnLineLogin());
        }
    }
}
