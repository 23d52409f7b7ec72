/*
 * Prints delivery notes, waste notes and store-name labels by choosing one of four paper layouts
 * and handing the matching XtraReport to a ReportPrintTool. Public entry points get a layout code
 * from the static TemplatePrint.template cache, or else from the store lookup through DbBLL or
 * from the PSprintStyle key in pos.ini. They then call a private method for that layout. The first
 * layout found is written into that static cache, and every later call in the process reuses it,
 * whichever entry point stored it. Printer names are read from pos.ini once, when a Run is
 * constructed.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

using NLog;

using PosCommons.CommonMethod;
using PosCommons.Model;
using PosCommons.Model.UserModel;
using PosCommons.OperateIniFile;
using PosCommons.UI;

using PrintTemplate.BLL;
using PrintTemplate.Model;
using PrintTemplate.Template;

using System;
using System.Collections.Generic;

namespace PrintTemplate
{
    /// <summary>
    /// 运行程序
    /// </summary>
    public class Run
    {
        /// <summary>
        /// Class logger; every failure and routing message in this class is written at Error level,
        /// including the non-failure routing traces below.
        /// </summary>
        private Logger logger = LogManager.GetCurrentClassLogger();

            /// <summary>
            /// Label printer name, read once per instance from section System of pos.ini with an
            /// empty default; only OnLinePrintStoreName looks at it, and any non-empty value sends
            /// every online store-name label to this printer.
            /// </summary>
            private String TbName = OperateIniFile.ReadIniData("System", "TbName", "", @".\pos.ini");
        /// <summary>
        /// Printer for the online delivery reports and for both store-name label reports; it is
        /// trimmed at each use, so spaces around the value in pos.ini do no harm. Because it is
        /// read in the field initializer, an edit to pos.ini takes effect only for a Run created
        /// afterwards.
        /// </summary>
        private String PSprintName = OperateIniFile.ReadIniData("System", "PSprintName", "", @".\pos.ini");

        #region 发货单打印-BIG
        /// <summary>
        /// 发货单打印
        /// </summary>
        /// <returns></returns>
        private bool PrintDeliveryB(string docId)
        {
            // Builds and prints the large-layout delivery note for docId; no PrinterName is set
            // here, unlike the online variants, so PSprintName does not affect this note and the
            // report prints on its own PrinterName or the system default.
            try
            {
                DeliveryReportPrintB PrintForm = new DeliveryReportPrintB(docId);
                ReportPrintTool PrintTool = new ReportPrintTool(PrintForm);

                // Invoke the Print method to immediately print the report, without showing it in the Preview window.
                PrintTool.Report.CreateDocument(false);
                // The document was just generated synchronously (false means pages are not built
                // in the background), so Print sends complete pages. Hiding the margins warning
                // keeps printing from stopping on a dialog when margins fall outside the printer's
                // printable area.
                PrintTool.PrintingSystem.ShowMarginsWarning = false;
                // Print without arguments uses the report's PrinterName and shows no print dialog.
                PrintTool.Print();
            }
            catch (Exception ex)
            {
                // Appends the inner exception's text after the message; when InnerException is
                // null the concatenation adds nothing.
                this.logger.Error("PrintTemplate PrintDeliveryB:" + ex.Message + "获取导致当前异常的示例：" + ex.InnerException);
                return false;
            }

            return true;
        }
        /// <summary>
        /// 联系线发货单打印
        /// </summary>
        /// <returns></returns>
        private bool OnLinePrintDeliveryB(List<DeliveryHeaderPModel> headers, List<DeliveryItemPModel> items, List<DeliveryBModel> boxitems)
        {
            try
            {
                // Online variant: the report is filled from header, item and box lists the caller
                // already holds, not from a document id, and is sent explicitly to the PSprintName
                // printer.
                OnLineDeliveryReportPrintB PrintForm = new OnLineDeliveryReportPrintB(headers, items, boxitems);
                PrintForm.PrinterName = this.PSprintName.Trim();
                ReportPrintTool PrintTool = new ReportPrintTool(PrintForm);

                // Invoke the Print method to immediately print the report, without showing it in the Preview window.
                PrintTool.Report.CreateDocument(false);
                PrintTool.PrintingSystem.ShowMarginsWarning = false;
                PrintTool.Print();
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region 发货单打印-A5
        /// <summary>
        /// 发货单打印-A5
        /// </summary>
        /// <returns></returns>
        private bool PrintDeliveryA5(string docId)
        {
            try
            {
                // Same generate-then-print sequence as PrintDeliveryB, using the A5 delivery
                // report and the report's own printer.
                DeliveryReportPrintA5 PrintForm = new DeliveryReportPrintA5(docId);
                ReportPrintTool PrintTool = new ReportPrintTool(PrintForm);

                // Invoke the Print method to immediately print the report, without showing it in the Preview window.
                PrintTool.Report.CreateDocument(false);
                PrintTool.PrintingSystem.ShowMarginsWarning = false;
                PrintTool.Print();
            }
            catch (Exception ex)
            {
                this.logger.Error("PrintTemplate PrintDeliveryA5:" + ex.Message + "获取导致当前异常的示例：" + ex.InnerException);

                return false;
            }

            return true;
        }
        /// <summary>
        /// 联系线发货单打印-A5
        /// </summary>
        /// <returns></returns>
        private bool OnLinePrintDeliveryA5(List<DeliveryHeaderPModel> headers, List<DeliveryItemPModel> items, List<DeliveryBModel> boxitems)
        {
            try
            {
                // A5 report filled from the supplied lists and sent to PSprintName.
                OnLineDeliveryReportPrintA5 PrintForm = new OnLineDeliveryReportPrintA5(headers, items, boxitems);
                PrintForm.PrinterName = this.PSprintName.Trim();
                ReportPrintTool PrintTool = new ReportPrintTool(PrintForm);

                // Invoke the Print method to immediately print the report, without showing it in the Preview window.
                PrintTool.Report.CreateDocument(false);
                PrintTool.PrintingSystem.ShowMarginsWarning = false;
                PrintTool.Print();
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region 发货单打印-80
        /// <summary>
        /// 发货单打印-80
        /// </summary>
        /// <returns></returns>
        private bool PrintDelivery80(string docId)
        {
            try
            {
                // Same sequence with the 80 mm delivery report for docId; the printer is not set
                // here.
                DeliveryReportPrint80 PrintForm = new DeliveryReportPrint80(docId);
                ReportPrintTool PrintTool = new ReportPrintTool(PrintForm);

                // Invoke the Print method to immediately print the report, without showing it in the Preview window.
                PrintTool.Report.CreateDocument(false);
                PrintTool.PrintingSystem.ShowMarginsWarning = false;
                PrintTool.Print();
            }
            catch (Exception ex)
            {
                this.logger.Error("PrintTemplate PrintDelivery80:" + ex.Message + "获取导致当前异常的示例：" + ex.InnerException);

                return false;
            }

            return true;
        }
        /// <summary>
        ///联系线发货单打印-80
        /// </summary>
        /// <returns></returns>
        private bool OnLinePrintDelivery80(List<DeliveryHeaderPModel> headers, List<DeliveryItemPModel> items, List<DeliveryBModel> boxitems)
        {
            try
            {
                // 80 mm report filled from the supplied lists and sent to PSprintName.
                OnLineDeliveryReportPrint80 PrintForm = new OnLineDeliveryReportPrint80(headers, items, boxitems);
                PrintForm.PrinterName = this.PSprintName.Trim();
                ReportPrintTool PrintTool = new ReportPrintTool(PrintForm);

                // Invoke the Print method to immediately print the report, without showing it in the Preview window.
                PrintTool.Report.CreateDocument(false);
                PrintTool.PrintingSystem.ShowMarginsWarning = false;
                PrintTool.Print();
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region 打印门店名称
        /// <summary>
        /// Finds the layout and prints one store-name label. BIG, SMALL and A5 share the
        /// DeliveryStoreName report, and only 80 uses DeliveryStoreName80. The layout is found the
        /// same way as in PrintDeliveryTemplate, so whichever of them runs first fills the shared
        /// cache for the other.
        /// </summary>
        public bool PrintStoreName(string no, string storeName, string printgeo, string brandname)
        {
            try
            {
                string template = null;
                // A cached layout is used first, so the store lookup runs again on each call only
                // until some call caches a non-empty value.
                if (!string.IsNullOrEmpty(PosCommons.CommonMethod.TemplatePrint.template))
                {
                    template = PosCommons.CommonMethod.TemplatePrint.template;
                }
                else
                {
                    //查询集团配置模板
                    ReturnBaseModel returnBaseModel = DbBLL.PrintTemplate(UserLoginModel.PRODUCT_STORE_ID, ref template);
                    // The lookup signals success with flag "S"; any other flag shows the lookup's
                    // own message and prints nothing.
                    if (!returnBaseModel.flag.Equals("S"))
                    {
                        PosCommons.UI.MessageUtil.ShowMessageBox(returnBaseModel.msg, "信息提示", PosCommons.UI.MsgBoxType.Info, 0);
                        return false;
                    }
                }
                //获取不到模板
                if (string.IsNullOrEmpty(template))
                {
                    // Reached when the cache was empty and the lookup succeeded but left template
                    // null or empty.
                    PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员配置打印模板!", "信息提示", PosCommons.UI.MsgBoxType.Info, 0);
                    return false;
                }

                // Fills the process-wide cache only while it is empty, so a layout cached earlier
                // is never overwritten; nothing in this class clears it, so every later call keeps
                // the first layout found.
                if (string.IsNullOrEmpty(PosCommons.CommonMethod.TemplatePrint.template))
                {
                    PosCommons.CommonMethod.TemplatePrint.template = template;
                }

                // Matching is exact and case-sensitive: a stored "big" or " BIG" matches no branch
                // and ends at the final message box with false.
                if ("BIG".Equals(template))
                {
                    return this.PrintStoreNameTemp(no, storeName, printgeo, brandname);
                }
                else if ("SMALL".Equals(template))
                {
                    return this.PrintStoreNameTemp(no, storeName, printgeo, brandname);
                }
                else if ("A5".Equals(template))
                {
                    return this.PrintStoreNameTemp(no, storeName, printgeo, brandname);
                }
                else if ("80".Equals(template))
                {
                    // Only the 80 layout switches to the narrow label report; every other
                    // recognised code shares PrintStoreNameTemp.
                    return this.PrintStoreName80(no, storeName, printgeo, brandname);
                }
                else
                {
                    PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员配置正确的打印模板!", "信息提示", PosCommons.UI.MsgBoxType.Info, 0);

                    return false;
                }

            }
            catch (Exception ex)
            {
                this.logger.Error("PrintTemplate PrintStoreName:" + ex.Message + "获取导致当前异常的示例：" + ex.InnerException);

                return false;
            }
        }
            /// <summary>
            /// Online counterpart of PrintStoreName. The layout falls back to PSprintStyle in
            /// pos.ini instead of the store lookup. A layout of "0" prints nothing and returns
            /// true, and a configured TbName printer takes precedence over every layout code.
            /// </summary>
            public bool OnLinePrintStoreName(string no, string storeName, string printgeo, string brandname)
            {
            
            try
            {
                string template = null;
                if (!string.IsNullOrEmpty(PosCommons.CommonMethod.TemplatePrint.template))
                {
                    template = PosCommons.CommonMethod.TemplatePrint.template;
                }
                else
                {
                    // ReadIniData returns the "" default when the key is absent, which the
                    // emptiness check below turns into the configuration message.
                    template = OperateIniFile.ReadIniData("System", "PSprintStyle", "", @".\pos.ini");
                }
                //获取不到模板
                if (string.IsNullOrEmpty(template))
                {
                    PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员配置打印模板!", "信息提示", PosCommons.UI.MsgBoxType.Info, 0);
                    return false;
                }

                // The value read from pos.ini is cached here too, so later calls to PrintStoreName
                // or PrintDeliveryTemplate in the same process skip their store lookup and use it.
                if (string.IsNullOrEmpty(PosCommons.CommonMethod.TemplatePrint.template))
                {
                    PosCommons.CommonMethod.TemplatePrint.template = template;
                }

                // "0" returns true before any printer is used. Because "0" is also cached above, a
                // later PrintDeliveryTemplate call in the same process gets "0", matches none of
                // its four codes and shows the invalid-layout message.
                if (template.Equals("0"))
                {
                    return true;
                }
                else
                {

                  // An empty TbName is mapped to the marker "不打印", so the branch below runs only
                  // when a label printer is named; a pos.ini value exactly equal to "不打印"
                  // therefore acts like an empty one.
                  string  tbName = string.IsNullOrEmpty(this.TbName) ? "不打印" : this.TbName;

                    if (tbName != "不打印")
                    {
                        this.logger.Error("贴标打印");
                        // With a label printer named, the layout code is not consulted at all: for
                        // example, layout "80" with TbName set still prints DeliveryStoreNameTb on
                        // TbName.
                        return this.PrintStoreNameTempTb(no, storeName, printgeo, brandname);
                    }

                    // Reached only when TbName is empty; from here the dispatch matches
                    // PrintStoreName, with a routing trace logged for each code.
                    if ("BIG".Equals(template))
                    {
                        this.logger.Error("big贴标打印");
                        return this.PrintStoreNameTemp(no, storeName, printgeo, brandname);
                    }
                    else if ("SMALL".Equals(template))
                    {
                        this.logger.Error("small贴标打印");
                        return this.PrintStoreNameTemp(no, storeName, printgeo, brandname);
                    }
                    else if ("A5".Equals(template))
                    {
                        this.logger.Error("A5贴标打印");
                        return this.PrintStoreNameTemp(no, storeName, printgeo, brandname);
                    }
                    else if ("80".Equals(template))
                    {
                        this.logger.Error("贴标打印80");
                        return this.PrintStoreName80(no, storeName, printgeo, brandname);
                    }
                    else
                    {
                        PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员配置正确的打印模板!", "信息提示", PosCommons.UI.MsgBoxType.Info, 0);

                        return false;
                    }
                }


            }
            catch (Exception ex)
            {
            }
            return false;
        }
        /// <summary>
        /// 贴标打印
        /// </summary>
        /// <param name="no"></param>
        /// <param name="storeName"></param>
        /// <param name="printgeo"></param>
        /// <param name="brandname"></param>
        /// <returns></returns>
        public bool PrintStoreNameTempTb(string no, string storeName, string printgeo, string brandname)
        {
            try
            {
                // Prints the store-name label with the DeliveryStoreNameTb report on the TbName
                // printer; it is public and can be called directly, and with an empty TbName the
                // PrinterName is empty, so the system default printer is used.
                this.logger.Error("标签打印tb:" + storeName + "打印名称：" + this.TbName);
                OnLineDeliveryTb PrintForm = new OnLineDeliveryTb(no, storeName, printgeo, brandname);
                PrintForm.PrinterName = this.TbName.Trim();
                ReportPrintTool PrintTool = new ReportPrintTool(PrintForm);

                // Invoke the Print method to immediately print the report, without showing it in the Preview window.
                PrintTool.Report.CreateDocument(false);
                PrintTool.PrintingSystem.ShowMarginsWarning = false;
                PrintTool.Print();
            }
            catch (Exception ex)
            {
                this.logger.Error("PrintTemplate PrintStoreNameTemp:" + ex.Message + "获取导致当前异常的示例：" + ex.InnerException);

                return false;
            }

            return true;
        }
        



        public bool PrintStoreNameTemp(string no, string storeName, string printgeo, string brandname)
        {
            try
            {
                // Store-name label shared by the BIG, SMALL and A5 layouts, printed on
                // PSprintName.
                DeliveryStoreName PrintForm = new DeliveryStoreName(no, storeName, printgeo, brandname);
                PrintForm.PrinterName = this.PSprintName.Trim();
                ReportPrintTool PrintTool = new ReportPrintTool(PrintForm);

                // Invoke the Print method to immediately print the report, without showing it in the Preview window.
                PrintTool.Report.CreateDocument(false);
                PrintTool.PrintingSystem.ShowMarginsWarning = false;
                PrintTool.Print();
            }
            catch (Exception ex)
            {
                this.logger.Error("PrintTemplate PrintStoreNameTemp:" + ex.Message + "获取导致当前异常的示例：" + ex.InnerException);

                return false;
            }

            return true;
        }

        public bool PrintStoreName80(string no, string storeName, string printgeo, string brandname)
        {
            try
            {
                // Narrow store-name label used only for layout 80, printed on PSprintName.
                DeliveryStoreName80 PrintForm = new DeliveryStoreName80(no, storeName, printgeo, brandname);
                PrintForm.PrinterName = this.PSprintName.Trim();
                ReportPrintTool PrintTool = new ReportPrintTool(PrintForm);

                // Invoke the Print method to immediately print the report, without showing it in the Preview window.
                PrintTool.Report.CreateDocument(false);
                PrintTool.PrintingSystem.ShowMarginsWarning = false;
                PrintTool.Print();
            }
            catch (Exception ex)
            {
                this.logger.Error("PrintTemplate PrintStoreName80:" + ex.Message + "获取导致当前异常的示例：" + ex.InnerException);

                return false;
            }

            return true;
        }
        #endregion

        #region 发货单小票打印
        /// <summary>
        /// 发货单打印
        /// </summary>
        /// <returns></returns>
        private bool PrintDeliveryS(string docId)
        {
            try
            {
                // Small receipt-layout delivery note for docId, printed with the report's own
                // printer setting.
                DeliveryReportPrintS PrintForm = new DeliveryReportPrintS(docId);
                ReportPrintTool PrintTool = new ReportPrintTool(PrintForm);

                // Invoke the Print method to immediately print the report, without showing it in the Preview window.
                PrintTool.Report.CreateDocument(false);
                PrintTool.PrintingSystem.ShowMarginsWarning = false;
                PrintTool.Print();
            }
            catch (Exception ex)
            {
                this.logger.Error("PrintTemplate PrintDeliveryS:" + ex.Message + "获取导致当前异常的示例：" + ex.InnerException);
                return false;
            }

            return true;
        }
        /// <summary>
        /// 联系线发货单打印
        /// </summary>
        /// <returns></returns>
        private bool OnLinePrintDeliveryS(List<DeliveryHeaderPModel> headers, List<DeliveryItemPModel> items, List<DeliveryBModel> boxitems)
        {
            try
            {
                // Small receipt-layout delivery note filled from the supplied lists and sent to
                // PSprintName.
                OnLineDeliveryReportPrintS PrintForm = new OnLineDeliveryReportPrintS(headers, items, boxitems);
                PrintForm.PrinterName = this.PSprintName.Trim();
                ReportPrintTool PrintTool = new ReportPrintTool(PrintForm);

                // Invoke the Print method to immediately print the report, without showing it in the Preview window.
                PrintTool.Report.CreateDocument(false);
                PrintTool.PrintingSystem.ShowMarginsWarning = false;
                PrintTool.Print();
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region 发货单打印模板
        /// <summary>
        /// Prints a delivery note by document id. It looks up the layout like PrintStoreName (cache
        /// first, then the store lookup for UserLoginModel.PRODUCT_STORE_ID) and passes docId to
        /// one of four layout-specific methods. It returns false when the lookup fails, no layout
        /// is set or the code is not BIG, SMALL, A5 or 80; otherwise it returns the print method's
        /// result.
        /// </summary>
        public bool PrintDeliveryTemplate(string docId)
        {
            try
            {
                string template = null;
                if (!string.IsNullOrEmpty(PosCommons.CommonMethod.TemplatePrint.template))
                {
                    template = PosCommons.CommonMethod.TemplatePrint.template;
                }
                else
                {
                    //查询集团配置模板
                    ReturnBaseModel returnBaseModel = DbBLL.PrintTemplate(UserLoginModel.PRODUCT_STORE_ID, ref template);
                    if (!returnBaseModel.flag.Equals("S"))
                    {
                        PosCommons.UI.MessageUtil.ShowMessageBox(returnBaseModel.msg, "信息提示", PosCommons.UI.MsgBoxType.Info, 0);
                        return false;
                    }
                }
                //获取不到模板
                if (string.IsNullOrEmpty(template))
                {
                    PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员配置打印模板!", "信息提示", PosCommons.UI.MsgBoxType.Info, 0);
                    return false;
                }

                if (string.IsNullOrEmpty(PosCommons.CommonMethod.TemplatePrint.template))
                {
                    PosCommons.CommonMethod.TemplatePrint.template = template;
                }

                // Each code maps to its own report: a cached "SMALL", for example, prints
                // DeliveryReportPrintS, and that method's true or false is returned unchanged.
                if ("BIG".Equals(template))
                {
                    return this.PrintDeliveryB(docId);
                }
                else if ("SMALL".Equals(template))
                {
                    return this.PrintDeliveryS(docId);
                }
                else if ("A5".Equals(template))
                {
                    return this.PrintDeliveryA5(docId);
                }
                else if ("80".Equals(template))
                {
                    return PrintDelivery80(docId);
                }
                else
                {
                    PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员配置正确的打印模板!", "信息提示", PosCommons.UI.MsgBoxType.Info, 0);
                    return false;
                }
            }
            catch (Exception ex)
            {
                this.logger.Error("PrintTemplate PrintDeliveryTemplate:" + ex.Message + "获取导致当前异常的示例：" + ex.InnerException);

                return false;
            }
        }
        /// <summary>
        /// 联系线发货单打印模板
        /// </summary>
        /// <returns></returns>
        public bool OnLinePrintDeliveryTemplate(List<DeliveryHeaderPModel> headers, List<DeliveryItemPModel> items, List<DeliveryBModel> boxitems)
        {
            // Looks up the layout like OnLinePrintStoreName (cache, then PSprintStyle in pos.ini)
            // and prints the note from the supplied lists; TbName plays no part here, and a layout
            // of "0" returns true without printing.
            try
            {
                string template = null;
                if (!string.IsNullOrEmpty(PosCommons.CommonMethod.TemplatePrint.template))
                {
                    template = PosCommons.CommonMethod.TemplatePrint.template;
                }
                else
                {
                    // Read only when the cache is empty; if an offline call already cached the
                    // layout from the store lookup, that value is used and pos.ini is ignored.
                    template = OperateIniFile.ReadIniData("System", "PSprintStyle", "", @".\pos.ini");
                }

                //获取不到模板
                if (string.IsNullOrEmpty(template))
                {
                    PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员配置打印模板!", "信息提示", PosCommons.UI.MsgBoxType.Info, 0);
                    return false;
                }

                if (string.IsNullOrEmpty(PosCommons.CommonMethod.TemplatePrint.template))
                {
                    PosCommons.CommonMethod.TemplatePrint.template = template;
                }

                if (template.Equals("0"))
                {
                    return true;
                }
                else
                {
                    // Same four codes as PrintDeliveryTemplate, each routed to the online report
                    // variant that prints on PSprintName.
                    if ("BIG".Equals(template))
                    {
                        this.logger.Error("订单打印Big");
                        return this.OnLinePrintDeliveryB(headers, items, boxitems);
                    }
                    else if ("SMALL".Equals(template))
                    {
                        this.logger.Error("订单打印small");
                        return this.OnLinePrintDeliveryS(headers, items, boxitems);
                    }
                    else if ("A5".Equals(template))
                    {
                        this.logger.Error("订单打印A5");
                        return this.OnLinePrintDeliveryA5(headers, items, boxitems);
                    }
                    else if ("80".Equals(template))
                    {
                        this.logger.Error("订单打印80");
                        return OnLinePrintDelivery80(headers, items, boxitems);
                    }
                    else
                    {
                        PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员配置正确的打印模板!", "信息提示", PosCommons.UI.MsgBoxType.Info, 0);

                        return false;
                    }
                }


            }
            catch (Exception ex)
            {
            }

            return false;
        }
        #endregion

        #region 废料单打印-BIG
        /// <summary>
        /// 废料单打印
        /// </summary>
        /// <returns></returns>
        private bool PrintWasteDeliveryB(string docId)
        {
            try
            {
                // Large waste note for docId, built with the same generate-then-print sequence;
                // failures are logged and return false.
                WasteDeliveryReportPrintB PrintForm = new WasteDeliveryReportPrintB(docId);
                ReportPrintTool PrintTool = new ReportPrintTool(PrintForm);

                // Invoke the Print method to immediately print the report, without showing it in the Preview window.
                PrintTool.Report.CreateDocument(false);
                PrintTool.PrintingSystem.ShowMarginsWarning = false;
                PrintTool.Print();
            }
            catch (Exception ex)
            {
                this.logger.Error("PrintTemplate PrintWasteDeliveryB:" + ex.Message + "获取导致当前异常的示例：" + ex.InnerException);

                return false;
            }

            return true;
        }
        #endregion

        #region 废料单打印-小票
        /// <summary>
        /// 废料单打印
        /// </summary>
        /// <returns></returns>
        private bool PrintWasteDeliveryS(string docId)
        {
            try
            {
                // Small receipt-layout waste note for docId; failures are logged and return false.
                WasteDeliveryReportPrintS PrintForm = new WasteDeliveryReportPrintS(docId);
                ReportPrintTool PrintTool = new ReportPrintTool(PrintForm);

                // Invoke the Print method to immediately print the report, without showing it in the Preview window.
                PrintTool.Report.CreateDocument(false);
                PrintTool.PrintingSystem.ShowMarginsWarning = false;
                PrintTool.Print();
            }
            catch (Exception ex)
            {
                this.logger.Error("PrintTemplate PrintWasteDeliveryS:" + ex.Message + "获取导致当前异常的示例：" + ex.InnerException);

                return false;
            }

            return true;
        }
        #endregion

        #region 废料单打印模板
        /// <summary>
        /// 废料单打印模板
        /// </summary>
        /// <returns></returns>
        public bool PrintWasteDeliveryTemplate(string docId)
        {
            // Looks up the layout exactly as PrintDeliveryTemplate does, using the cache first and
            // then the store lookup, and fills the same shared cache; a code that is not BIG,
            // SMALL, A5 or 80 shows the configuration message and returns false.
            try
            {
                string template = null;
                if (!string.IsNullOrEmpty(PosCommons.CommonMethod.TemplatePrint.template))
                {
                    template = PosCommons.CommonMethod.TemplatePrint.template;
                }
                else
                {
                    //查询集团配置模板
                    ReturnBaseModel returnBaseModel = DbBLL.PrintTemplate(UserLoginModel.PRODUCT_STORE_ID, ref template);
                    if (!returnBaseModel.flag.Equals("S"))
                    {
                        PosCommons.UI.MessageUtil.ShowMessageBox(returnBaseModel.msg, "信息提示", PosCommons.UI.MsgBoxType.Info, 0);
                        return false;
                    }
                }
                //获取不到模板
                if (string.IsNullOrEmpty(template))
                {
                    PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员配置打印模板!", "信息提示", PosCommons.UI.MsgBoxType.Info, 0);
                    return false;
                }

                if (string.IsNullOrEmpty(PosCommons.CommonMethod.TemplatePrint.template))
                {
                    PosCommons.CommonMethod.TemplatePrint.template = template;
                }

                if ("BIG".Equals(template))
                {
                    return this.PrintWasteDeliveryB(docId);
                }
                else if ("SMALL".Equals(template))
                {
                    return this.PrintWasteDeliveryS(docId);
                }
                else if ("A5".Equals(template))
                {
                    return this.PrintWasteDeliveryB(docId);
                }
                else if ("80".Equals(template))
                {
                    return this.PrintWasteDeliveryS(docId);
                }
                else
                {
                    PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员配置正确的打印模板!", "信息提示", PosCommons.UI.MsgBoxType.Info, 0);
                    return false;
                }
            }
            catch (Exception ex)
            {
                this.logger.Error("PrintTemplate PrintWasteDeliveryTemplate:" + ex.Message + "获取导致当前异常的示例：" + ex.InnerException);

                return false;
            }
        }
        #endregion
    }
}
