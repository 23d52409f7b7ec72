/*
 * Part of a form that records exceptions to a daily log file and looks up display names of
 * material statuses. createLog captures the live call stack, writes one block per calling frame
 * that repeats the exception's message and stack trace, and appends the result to a dated file in
 * a log folder beside the program, creating both the folder and the file when absent.
 * getStoreStatus reads the parameter table by category and item code and returns the first match's
 * name, or an empty string. Dispose releases the designer component container before the base
 * form's own cleanup.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using PosCommons;
using PosCommons.Moudule;
using PosCommons.Database;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using MainProject;
using PosCommons.Model.DistributeModel;
using PosCommons.Model;
using Newtonsoft.Json;
using MES.WMS.Common;
using System.Diagnostics;

namespace ManualDistribute
{
    public partial class AutoDeliveryForm : BaseForm
    {

        #region 错误记录
        /// <summary>
        /// 错误记录
        /// </summary>
        /// <param name="e"></param>
        public void createLog(Exception e)
        {
            // Passing true captures file and line information where debug symbols exist; this
            // trace is the current call path at logging time, not the path where the exception was
            // thrown.
            StackTrace s = new StackTrace(true);

            String log = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + System.Environment.NewLine;

            StackFrame[] StackFrames = s.GetFrames();

            // Frame 0 is createLog itself, so starting at 1 begins with its caller and walks
            // outward to the outermost frame.
            for (int i = 1; i < StackFrames.Length; i++)
            {
                System.Reflection.MethodBase mb = s.GetFrame(i).GetMethod();
                // GetFileLineNumber yields 0 when no symbol information is available, so the
                // logged line number can read 0.
                String rowNumber = s.GetFrame(i).GetFileLineNumber().ToString();

                log += "模块名:" + mb.Module.ToString() + System.Environment.NewLine;
                log += "命名空间名:" + mb.DeclaringType.Namespace + System.Environment.NewLine;
                log += "类名:" + mb.DeclaringType.Name + System.Environment.NewLine;
                log += "方法名:" + mb.Name + System.Environment.NewLine;
                log += "错误行号:" + rowNumber + System.Environment.NewLine;
                // Message and the exception's own trace are written again inside every frame
                // block, so a five-frame call path repeats them five times.
                log += "异常原因：" + e.Message + System.Environment.NewLine;
                log += "异常详情：" + e.StackTrace + System.Environment.NewLine;

            }
            log += System.Environment.NewLine + System.Environment.NewLine;

            // 获取执行目录+文件名
            string path = AppDomain.CurrentDomain.BaseDirectory;
            string dir = path + "log";

            // 创建目录
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            // Gives one file per calendar day, so every error logged on the same day lands in the
            // same file.
            string filePath = dir + "\\" + System.DateTime.Now.ToString("yyyy-MM-dd") + ".log";

            // 判断文件是否已存在
            if (!File.Exists(filePath))
            {
                FileStream fs = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                fs.Close();
            }

            // 创建错误日志文件
            FileStream fss = new FileStream(filePath, FileMode.Append);
            // Closing the writer flushes the buffered text and also closes the underlying
            // FileStream.
            StreamWriter write = new StreamWriter(fss);
            // 保存
            write.WriteLine(log);
            // 关闭
            write.Close();
        }
        #endregion
        /// <summary>
        /// 获取物料状态 
        /// </summary>
        private string getStoreStatus(string statusType, string storeStatus)
        {
            string retStatus = "";
            StringBuilder sb = new StringBuilder();

            sb.Append(" SELECT * FROM ZDEV_PARAM_CONTENT ");
            sb.Append(" WHERE  FL_CODE=@FL_CODE  AND FX_CODE=@FX_CODE ");

            // Values are bound as parameters, with statusType matched against FL_CODE and
            // storeStatus against FX_CODE.
            System.Data.SqlClient.SqlParameter[] parameters = {
			    new System.Data.SqlClient.SqlParameter("@FL_CODE", statusType),
                  new System.Data.SqlClient.SqlParameter("@FX_CODE", storeStatus)};

            DataBase db = new DataBase();
            List<ZdevParamContent> statusModel = db.GetDataSql<ZdevParamContent>(sb.ToString(), parameters);
            // When several rows match, only the first row's FX_NAME is used; when none match,
            // callers receive an empty string rather than null.
            if (statusModel.Count > 0)
            {
                retStatus = statusModel[0].FX_NAME;
            }
            else
            {
                retStatus = "";
            }
            return retStatus;
        }

        #region 非设计器生成代码
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
        protected override void Dispose(bool disposing)
        {
            // components is null when the designer created no container, so it is disposed only
            // when present and only during explicit disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
