/*
 * Builds till slips as fixed-width text and sends them to a thermal printer through native
 * routines: SetUSBPrinterDirection, SetTakeupMotorDirection, PrintTextByPaperWidth,
 * PrintBitmapFile and BeginPrint. Each public print method sets both directions to 0 and queues
 * heading lines with PrintTextByPaperWidth at size 40 and body text at 24. It then calls
 * BeginPrint(0), and on success BeginPrint(8). The text is queued before BeginPrint runs, and 240
 * is the status these routines treat as success. The *Temp and *Preview methods return the text so
 * the same layout can be shown or printed. Static fields such as isPrint, serialNum, printTitle
 * and printAdMessage are shared by every method of the class.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Drawing.Imaging;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using PosCommons.Model.ProductModel;
using PosCommons.CommonMethod;
using PosCommons.Database.BLL;
using System.Data;
using PosCommons.UI;
using PosCommons.Database;
using PosCommons.Model.CheckoutModel;
using NLog;
using PosCommons.Model.ReturnModel;
using PosCommons.Model.StocktakingModel;
using PosCommons.Model.UserModel;
using PosCommons.Model.DistributeModel;

namespace PosCommons.Print
{
    public partial class PrintTicket
    {
        /// <summary>
        /// 简体中文转换为繁体中文 
        /// </summary>
        /// <param name="simStr">需要转换的简体中文</param>
        /// <returns>繁体中文</returns> 
        public static string SCtoTC(string simStr)
        {
            // The conversion is done entirely by the VisualBasic runtime's StrConv. The third
            // argument is the LocaleID parameter that StrConv takes. Null or empty input is
            // handled by StrConv itself.
            return Microsoft.VisualBasic.Strings.StrConv(simStr, Microsoft.VisualBasic.VbStrConv.TraditionalChinese, 1033);
        }

        /// <summary>
        /// 根据图片路径获取图片
        /// </summary>
        /// <param name="path">图片路径</param>
        /// <returns></returns>
        public static byte[] GetImage(string path)
        {
            // The file is opened read-only, and a path that does not exist throws from this
            // constructor. The whole file comes back in one array because ReadBytes is asked for
            // the full stream length, which is cast to int, so the file size must fit in an int.
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))//可以是其他重载方法
            using (BinaryReader br = new BinaryReader(fs))
            {
                byte[] imgBytesIn = br.ReadBytes((int)fs.Length);
                return imgBytesIn;
            }
        }

        /// <summary>
        /// 发送端口命令,解决打印机不稳定问题
        /// </summary>
        /// <param name="printType"></param>
        /// <param name="printStr"></param>
        private static void doPrint(int printType, String printStr)
        {
            // Waits for the shared isPrint flag to clear, checking up to 600 times with a 100 ms
            // sleep in between, so a caller waits at most about 60 seconds. When the tries run
            // out, nothing is printed, and the reset below reports it.
            bool claimed = false;
            for (int i = 0; i < 600; i++)
            {
                // The flag is set before any printer call, so any other doPrint caller that
                // arrives now keeps waiting until this attempt finishes.
                claimed = ClaimPrinter();
                if (claimed)
                {
                    int n = 0;
                    // printType chooses the sequence: 0 and 4 go straight to BeginPrint with that
                    // type, and 7 first loads a bitmap. Any other value leaves n at 0, which the
                    // check below reports as a failed print.
                    if (printType == 0)
                    {
                        n = BeginPrint(printType);
                    }
                    else if (printType == 7)
                    {
                        // For type 7, printStr is a bitmap file path and is passed as a char
                        // array. BeginPrint runs only if this load returns 240.
                        n = PrintBitmapFile(printStr.ToCharArray(), 1);
                        if (n == 240)
                        {
                            n = BeginPrint(printType);
                            // This logs the BeginPrint status at Error level even when the print
                            // succeeded.
                            logger.Error("调用打印状态为：" + n.ToString());
                        }
                        else
                        {
                            PosCommons.UI.MessageUtil.ShowMessageBox("图片打印设置失败，请联系管理员！", "提示信息", MessageBoxIcon.None);
                            logger.Error("PrintTicket doPrint 设置状态为:" + n.ToString());
                            // The flag must be cleared here because the early return skips the
                            // reset at the end of the method.
                            isPrint = false;
                            return;
                        }
                    }
                    else if (printType == 4)
                    {
                        n = BeginPrint(printType);
                    }

                    if (n != 240)
                    {
                        // serialNum is the class's static field, not a parameter, so the message
                        // shows whatever order number was stored last.
                        logger.Error("PrintTicket printTicket exception:打印小票失败,订单号为" + serialNum + "打印状态为:" + n.ToString());
                        PosCommons.UI.MessageDialog.showDialog("提示信息", "打印小票失败，请先检查是否正确安装打印机驱动，后退出程序，重新登录！");
                    }
                    // Exactly one print attempt is made once the flag is free. A failed status is
                    // reported but not retried; the loop only retries while waiting for the flag.
                    break;

                }
                else
                {
                    System.Threading.Thread.Sleep(100);
                }
            }

            // This runs after a print attempt and also after the 600 tries run out, so the next
            // doPrint call can take the flag; a job that never got the printer is reported.
            isPrint = false;
            if (!claimed)
            {
                logger.Error("PrintTicket doPrint：等待打印超时");
                PosCommons.UI.MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息", MessageBoxIcon.None);
            }

        }

        //打印不通用的图片
        public static void doNotPrintImg2(String imgPath, String serialNum)
        {
            try
            {
                //先删除生成的条形码图片
                delBitmap();
                // Builds an absolute path under the application base directory. For example,
                // imgPath "qr" with base "C:\app\" gives "C:\app\qr.bmp".
                imgPath = AppDomain.CurrentDomain.BaseDirectory + imgPath + ".bmp";
                // The QR image is made from a fixed string and scaled to 301 by 301 pixels before
                // it is converted.
                Bitmap bitmap = CreateThumbnail(QRCodeSave("http://weixin.qq.com/q/02pFjA8kqQaGU1DZWPhu43"), 301, 301);
                Rectangle cloneRect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
                // Cloning with Format1bppIndexed gives a one-bit-per-pixel black-and-white copy,
                // and that copy is what gets saved as BMP for the printer.
                Bitmap cloneBitmap = bitmap.Clone(cloneRect, PixelFormat.Format1bppIndexed);
                cloneBitmap.Save(imgPath, ImageFormat.Bmp);
                // Both bitmaps are released before the saved file is passed on to be printed.
                bitmap.Dispose();
                cloneBitmap.Dispose();
                GC.Collect();
                // Every backslash is doubled before the path reaches PrintBitmapFile. For example,
                // C:\app\qr.bmp becomes C:\\app\\qr.bmp.
                imgPath = imgPath.Replace("\\", "\\\\");
                // Type 7 makes doPrint load the bitmap from this path and then start the print,
                // under the isPrint busy wait.
                doPrint(7, imgPath);
            }
            catch (Exception e)
            {
                // Failures here are only logged, and no dialog is shown, so the user gets no
                // on-screen notice.
                logger.Error("打印图片 doNotPrintImg2  catch:" + e.ToString());
            }
        }

        /// <summary>
        /// 获取档次
        /// </summary>
        private static String getLevel(decimal saleNum)
        {
            // Maps saleNum to a band by inclusive ranges that step by 35. For example, 120 falls
            // in 106–140 and gives the second band. Anything under 70 or over 280, and fractional
            // values in the gaps such as 105.5, falls through to the last branch.
            string level = string.Empty;

            if (saleNum >= 70 && saleNum <= 105)
            {
                level = "一档";
            }
            else if (saleNum >= 106 && saleNum <= 140)
            {
                level = "二档";
            }
            else if (saleNum >= 141 && saleNum <= 175)
            {
                level = "三档";
            }
            else if (saleNum >= 176 && saleNum <= 210)
            {
                level = "四档";
            }
            else if (saleNum >= 211 && saleNum <= 245)
            {
                level = "五档";
            }
            else if (saleNum >= 246 && saleNum <= 280)
            {
                level = "六档";
            }
            else
            {
                level = "其他";
            }
            return level;
        }

        //退货打印
        public static void returnPrint(String cashierId, List<ReturnItem> itemList,  String sumMoney, String subtractMoney, 
            String receivedMoney, String changeMoney, List<PayItem> payList, 
            String returnId,String phoneNum,  String[] party, string isYd, string qhrq, string docId)
        {
            // The cashierId and phoneNum arguments are replaced by the logged-in user ID and print
            // telephone from UserLoginModel. Null becomes an empty string.
            cashierId = UserLoginModel.USER_LOGIN_ID == null ? "" : UserLoginModel.USER_LOGIN_ID;
            phoneNum = UserLoginModel.PRINT_TEL == null ? "" : UserLoginModel.PRINT_TEL;
            double logoSumMoney = 0;
             // getPrintMessage fills the static printAdMessage, printTitle and printAdMessage1
             // fields through out parameters. A result flag of "F" makes the method fall back to a
             // fixed title and an empty ad. These fields keep their values after this method
             // returns.
             var message = DbBLL.getPrintMessage(storeId, ref PrintTicket.printAdMessage, ref  PrintTicket.printTitle, ref printAdMessage1);
             if (message.flag == "F")
             {
                 PrintTicket.printAdMessage = "";
                 PrintTicket.printTitle = "欢迎光临海川食品";
             }
             // A title that is blank after trimming is also replaced with the same default title.
             if (string.IsNullOrEmpty(PrintTicket.printTitle.Trim()))
             {
                 PrintTicket.printTitle = "欢迎光临海川食品";
             }
             // When SystemCommon.flCode is anything other than "15", the ad text is replaced with
             // a fixed cold-storage notice.
             if (SystemCommon.flCode != "15")
             {
                 PrintTicket.printAdMessage = "散装鲜卤食品,购买后请冷藏保存,尽快食用!";
             }
             if (string.IsNullOrEmpty(PrintTicket.printAdMessage.Trim()))
             {
                 PrintTicket.printAdMessage += (printAdMessage1 + "").Trim();
             }

             StringBuilder bankTransaction = new StringBuilder();
             // The title is wrapped in leading and trailing spaces to sit roughly in the middle of
             // the slip.
             string designationSpaceStr = "        " + PrintTicket.printTitle + "      \r\n";
             // Both directions are set to 0 before any text is queued, as every print method here
             // does.
             SetUSBPrinterDirection(0);
             SetTakeupMotorDirection(0);
             bankTransaction.Append(" \r\n");
             bankTransaction.Append(designationSpaceStr);
             bankTransaction.Append("  " + productStoreName + "\r\n");
             bankTransaction.Append("  收银员:" + cashierId + "          秤号:" + scaleId + "\r\n");
             bankTransaction.Append("  --------------销售--------------\r\n");
             bankTransaction.Append("  品名          编码       \r\n");
             bankTransaction.Append("      单价    数量/重量      金额  \r\n");
             bankTransaction.Append("  --------------------------------\r\n");
             for (int i = 0; i < itemList.Count; i++)
             {

                 StringBuilder sql = new StringBuilder();
                 DataBase db = new DataBase();
                 String unit = "";
                 // The unit code is looked up in the UOM table for each item. Quotes are doubled
                 // so the value stays a single SQL string literal.
                 sql.Append("select UOM_ID, DESCRIPTION from UOM WHERE   UOM_ID =   '" + (itemList[i].unit + "").Replace("'", "''") + "'");
                 List<Dictionary<string, string>> dataRow2 = db.getModelList<Dictionary<string, string>>(sql.ToString());
                 // At least one UOM row must match. An unknown unit makes this index throw, and
                 // the whole slip is not printed.
                 Dictionary<string, string> row = dataRow2[0];

                 if (!String.IsNullOrEmpty(row["DESCRIPTION"]))
                 {
                     unit = row["DESCRIPTION"];
                 }
                 else
                 {
                     unit = "";
                 }
                 bankTransaction.Append("  " + itemList[i].productName);
                 // Names shorter than 6 characters are padded with two spaces per missing
                 // character, since Chinese characters print double width. For example, a
                 // 4-character name gets 4 spaces before the product ID.
                 if (itemList[i].productName.Length < 6)
                 {
                     for (int j = 0; j < 6 - itemList[i].productName.Length; j++)
                     {
                         bankTransaction.Append("  ");
                     }
                 }
                 bankTransaction.Append("  " + itemList[i].productId + "\r\n");
                 bankTransaction.Append("  ");
                 // The price is right-aligned in 8 columns. For example, "12.5" gets 4 leading
                 // spaces.
                 if (itemList[i].price.ToString().Length < 8)
                 {
                     for (int j = 0; j < 8 - itemList[i].price.ToString().Length; j++)
                     {
                         bankTransaction.Append(" ");
                     }
                     bankTransaction.Append( itemList[i].price);
                 }
                 else
                 {
                     bankTransaction.Append( itemList[i].price);
                 }
                 if (unit.Length == 1)
                 {
                     unit = unit + "  ";
                 }
                 // The quantity is right-aligned in 8 columns and followed by the unit
                 // description.
                 if (itemList[i].saleNum.ToString().Length < 8)
                 {
                     for (int j = 0; j < 8 - itemList[i].saleNum.ToString().Length; j++)
                     {
                         bankTransaction.Append(" ");
                     }
                     bankTransaction.Append( itemList[i].saleNum + " " + unit);
                 }
                 else
                 {
                     bankTransaction.Append( itemList[i].saleNum + " " + unit);
                 }
                 bankTransaction.Append("  ");
                 // The padding is counted from the raw realPay string against 7 columns, but the
                 // value printed is realPay negated with two decimals. For example, realPay 15.5
                 // gives 3 spaces and then "-15.50".
                 if (itemList[i].realPay.ToString().Length < 8)
                 {
                     for (int j = 0; j < 7 - itemList[i].realPay.ToString().Length; j++)
                     {
                         bankTransaction.Append( " ");
                     }
                     bankTransaction.Append((Convert.ToDouble(itemList[i].realPay) * -1).ToString("F2") + "\r\n");
                 }
                 else
                     bankTransaction.Append( (Convert.ToDouble(itemList[i].realPay) * -1).ToString("F2") + "\r\n");

                 // Holds the raw, unnegated sum of the item amounts. The subtotal line below
                 // prints it negated.
                 logoSumMoney += Convert.ToDouble(itemList[i].realPay);
             }
             bankTransaction.Append("  --------------------------------\r\n");
             bankTransaction.Append("  品    项:");
             // The item count is right-aligned in 4 columns. For example, 3 items print as three
             // spaces and then "3".
             if (itemList.Count.ToString().Length < 4)
             {
                 for (int i = 0; i < 4 - itemList.Count.ToString().Length; i++)
                 {
                     bankTransaction.Append( " ");
                 }
             }

             bankTransaction.Append( itemList.Count.ToString() + "     小 计:");
             if (sumMoney.Length < 8)
             {
                 // The padding is measured on the negated subtotal text. For example, a
                 // logoSumMoney of 25 prints "-25.00", which is 6 characters and gets 2 spaces.
                 for (int i = 0; i < 8 - (Convert.ToDouble(logoSumMoney) * -1).ToString("F2").Length; i++)
                 {
                     bankTransaction.Append( " ");
                 }
             }
             bankTransaction.Append( (logoSumMoney * -1).ToString("F2") + "\r\n");
             bankTransaction.Append("  抹零金额:               ");
             // subtractMoney and changeMoney are printed exactly as passed, right-aligned in 8
             // columns.
             if (subtractMoney.Length < 8)
             {
                 for (int i = 0; i < 8 - subtractMoney.Length; i++)
                 {
                     bankTransaction.Append( " ");
                 }
             }
             bankTransaction.Append( subtractMoney + "\r\n");
             bankTransaction.Append("  合计实退:               ");
             if (receivedMoney.Length < 8)
             {
                 for (int i = 0; i < 8 - (Convert.ToDouble(receivedMoney) * -1).ToString("F2").Length; i++)
                 {
                     bankTransaction.Append( " ");
                 }
             }
             bankTransaction.Append( (Convert.ToDouble(receivedMoney) * -1).ToString("F2") + "\r\n");
             bankTransaction.Append("  找零金额:               ");
             if (changeMoney.Length < 8)
             {
                 for (int i = 0; i < 8 - changeMoney.Length; i++)
                 {
                     bankTransaction.Append( " ");
                 }
             }
             bankTransaction.Append( changeMoney + "\r\n");
             // A non-empty party array must have at least five non-null entries, in this fixed
             // order: member number, total points, points this time, discount rate and discount
             // amount. Each is right-aligned in 23 columns after its label.
             if (party != null && party.Length != 0)
             {
                 bankTransaction.Append("  ------------会员信息------------\r\n");
                 
                 bankTransaction.Append("  会员编号:");
                 for (int i = 0; i < 23 - party[0].Length; i++)
                 {
                     bankTransaction.Append( " ");
                 }
                 bankTransaction.Append( party[0] + "\r\n");
                 bankTransaction.Append("  累计积分:");
                 for (int i = 0; i < 23 - party[1].Length; i++)
                 {
                     bankTransaction.Append( " ");
                 }
                 bankTransaction.Append( party[1] + "\r\n");
                 bankTransaction.Append("  本次积分:");
                 for (int i = 0; i < 23 - party[2].Length; i++)
                 {
                     bankTransaction.Append( " ");
                 }
                 bankTransaction.Append( party[2] + "\r\n");
                 bankTransaction.Append("  折扣比例:");
                 for (int i = 0; i < 23 - party[3].Length; i++)
                 {
                     bankTransaction.Append( " ");
                 }
                 bankTransaction.Append( party[3] + "\r\n");
                 bankTransaction.Append("  优惠金额:");
                 for (int i = 0; i < 23 - party[4].Length; i++)
                 {
                     bankTransaction.Append( " ");
                 }
                 bankTransaction.Append( party[4] + "\r\n");
             }
             bankTransaction.Append("  ------------支付明细------------\r\n");

             // flag becomes true when any payment, received or not, has the PRE_CARD type, and
             // that turns on the card section below.
             bool flag = false;
             for (int i = 0; i < payList.Count; i++)
             {
                 // The amount shown is maxAmount minus changeAmount. For example, 100 and 12.5
                 // give "87.50". Only payments with status PMNT_RECEIVED are listed.
                 String amount = (Convert.ToDouble(payList[i].maxAmount) - Convert.ToDouble(payList[i].changeAmount)).ToString("F2");
                 if (payList[i].statusId.Equals("PMNT_RECEIVED"))
                 {
                     bankTransaction.Append( "  ");
                     // Method names under 5 characters get two spaces per missing character, for
                     // double-width text, and the amount is then right-aligned in 9 columns.
                     if (payList[i].payMethod.Length < 5)
                     {
                         bankTransaction.Append( payList[i].payMethod);
                         for (int m = 0; m < 5 - payList[i].payMethod.Length; m++)
                         {
                             bankTransaction.Append( "  ");
                         }
                     }
                     else
                     {
                         bankTransaction.Append( payList[i].payMethod);
                     }

                     if (amount.Length < 9)
                     {
                         for (int m = 0; m < 9 - amount.Length; m++)
                         {
                             bankTransaction.Append( " ");
                         }
                         bankTransaction.Append( amount + "\r\n");
                     }
                     else
                         bankTransaction.Append( amount + "\r\n");
                 }
                 if (payList[i].payMethodTypeId == "PRE_CARD")
                 {
                     flag = true;
                 }
             }
             if (flag)
             {
                 bankTransaction.Append("  ----------海川卡信息----------\r\n");
                 for (int i = 0; i < payList.Count; i++)
                 {
                     if (payList[i].payMethodTypeId == "PRE_CARD")
                     {
                         // The card label is numbered by position in payList, so two cards at
                         // positions 1 and 3 print as 1 and 3.
                         bankTransaction.Append( "  预存卡" + (i + 1) + ":\r\n");
                         StringBuilder demo = new StringBuilder();
                         // The card number is masked to its first 4 and last 2 characters, with
                         // one star for each character in between. For example, a 16-digit number
                         // gives 4 digits, 10 stars and 2 digits. An ID shorter than 4 characters
                         // makes Substring throw.
                         int length = payList[i].extPaymentId.Length;
                         for (int d = 0; d < length - 6; d++)
                         {
                             demo.Append( "*");
                         }
                         bankTransaction.Append( "  卡号:" + payList[i].extPaymentId.Substring(0, 4) + demo.ToString() + payList[i].extPaymentId.Substring(length - 2, 2) + "  余额:" + payList[i].payNote + "\r\n");
                     }
                 }
             }
             bankTransaction.Append("  --------------------------------\r\n");
             bankTransaction.Append("  流水编号:" + returnId + "\r\n");
             // The month and day have no leading zeros, and the time format comes from
             // ToLongTimeString, so it follows the current culture.
             bankTransaction.Append("  打印时间:" + DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day + " " + DateTime.Now.ToLongTimeString() + "\r\n");
             bankTransaction.Append("  客服电话:" + phoneNum + "\r\n");
             // Only the exact string "yes" adds the reservation block with order number, pickup
             // date and store.
             if (isYd == "yes")
             {
                 bankTransaction.Append(" \r\n");
                 bankTransaction.Append(" \r\n");
                 bankTransaction.Append("  --------------------------------\r\n");
                 bankTransaction.Append("  预定单号:" + docId + "\r\n");
                 bankTransaction.Append("  取货日期:" + qhrq + "\r\n");
                 bankTransaction.Append("  取货门店:" + productStoreName + "\r\n");
                 bankTransaction.Append("  --------------------------------\r\n");
                 bankTransaction.Append("  该笔订单已取消");
             }
             bankTransaction.Append(" \r\n");
             bankTransaction.Append(" \r\n");
             bankTransaction.Append(" \r\n");
             bankTransaction.Append(" \r\n");
             bankTransaction.Append(" \r\n");
             bankTransaction.Append(" \r\n");
             bankTransaction.Append(" \r\n");
             bankTransaction.Append(" \r\n");
             string printStr = bankTransaction.ToString();
             // The whole slip is queued in one call. BeginPrint(0) runs only if queuing returned
             // 240, and BeginPrint(8) follows only if that print also returned 240; its own result
             // is ignored. This path does not go through doPrint, so isPrint is neither checked
             // nor set.
             int ret = PrintTextByPaperWidth(printStr, 24, 60);
             if (ret == 240)
             {
                     int n = BeginPrint(0);
                     if (n == 240)
                     {
                         BeginPrint(8);
                     }
                     else
                     {
                         // The log uses the static serialNum, not returnId.
                         logger.Error("PrintTicket printTicket exception:打印小票失败,订单号为" + serialNum + "打印状态为:" + n.ToString() + "," + ret.ToString());
                         PosCommons.UI.MessageDialog.showDialog("提示信息", "打印小票失败，请先检查是否正确安装打印机驱动，后退出程序，重新登录！");
                     }
             }
             else
             {
                 PosCommons.UI.MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息", MessageBoxIcon.None);
                 logger.Error("PrintTicket 退款打印 设置状态为:" + ret.ToString());
             }
         }

        /// <summary>
        /// 盘点打印提示
        /// </summary>
        public static void StocktakingPrint(String store, String Cashier, List<StocktakingItem> stockList,String stocktakingId,String inventroyDate)
        {
            SetUSBPrinterDirection(0);
            SetTakeupMotorDirection(0);
            // The heading lines are queued separately at size 40, and their return values are
            // ignored. Only the body's result decides whether printing starts.
            PrintTextByPaperWidth("  \r\n", 40, 60);
            PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
            PrintTextByPaperWidth("     盘点数据\r\n", 40, 60);
            // StocktakingPrintPreview uses the same body builder, so the preview matches the
            // printed body.
            string printStr = StocktakingPrintTemp(store, Cashier,  stockList, stocktakingId, inventroyDate);
            int ret = PrintTextByPaperWidth(printStr, 24, 60);
            if (ret == 240)
            {
                int n = BeginPrint(0);
                // Unlike returnPrint and BillPrint, status 255 is accepted here as well as 240.
                if (n == 240 || n == 255)
                {
                    logger.Info("盘点打印,订单号为" + stocktakingId + "打印状态为:" + n.ToString());
                    BeginPrint(8);
                }
                else
                {
                    logger.Error("PrintTicket printTicket exception:盘点打印小票失败,订单号为" + stocktakingId + "打印状态为:" + n.ToString() + "," + ret.ToString());
                    PosCommons.UI.MessageDialog.showDialog("提示信息", "打印小票失败，请先检查是否正确安装打印机驱动，后退出程序，重新登录！");
                }
            }
            else
            {
                PosCommons.UI.MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息", MessageBoxIcon.None);
                logger.Error("PrintTicket StocktakingPrint 盘点打印设置状态为:" + ret.ToString());
            }
           
        }

        /// <summary>
        /// 门店调拨小票打印
        /// </summary>
        /// <param name="store"></param>
        /// <param name="Cashier"></param>
        /// <param name="stockList"></param>
        /// <param name="stocktakingId"></param>
        /// <param name="inventroyDate"></param>
        public static void DeliveryItemForPrint(String store, String Cashier, List<DeliveryItemDtlModel> stockList, String stocktakingId, String inventroyDate,String currentDate,string printNum)
        {
            SetUSBPrinterDirection(0);
            SetTakeupMotorDirection(0);
            PrintTextByPaperWidth("   门店退货申请单\r\n", 40, 60);
            // Building this text also queues the store code and store name lines directly at size
            // 40. Those lines therefore print before the rest of the body.
            string printStr = DeliveryItemForPrintTemp(store, Cashier, stockList, stocktakingId, inventroyDate,currentDate,printNum);
            int ret = PrintTextByPaperWidth(printStr, 24, 60);

            // When brandName is set and is not the one excluded value, a QR code for stocktakingId
            // is queued between the body and the footer. Otherwise five blank lines are queued
            // instead.
            if (brandName != "" && brandName!="EVO")
            {
                PrintTextByPaperWidth("  \r\n", 40, 60);

                doNotPrintQrCode(stocktakingId);

                PrintTextByPaperWidth("  \r\n", 40, 60);
                PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
                PrintTextByPaperWidth("  \r\n", 40, 60);
                PrintTextByPaperWidth("  \r\n", 40, 60);
                PrintTextByPaperWidth("  \r\n", 40, 60);

            }
            else
            {
                PrintTextByPaperWidth("  \r\n", 40, 60);
                PrintTextByPaperWidth("  \r\n", 40, 60);
                PrintTextByPaperWidth("  \r\n", 40, 60);
                PrintTextByPaperWidth("  \r\n", 40, 60);
                PrintTextByPaperWidth("  \r\n", 40, 60);
            }

            // ret is the body's queuing result, and it is checked only after the QR code or the
            // blank lines have been queued.
            if (ret == 240)
            {
                    int n = BeginPrint(0);
                    if (n == 240 || n == 255)
                    {
                        // The log uses the static serialNum, not stocktakingId.
                        logger.Info("退货申请打印,订单号为" + serialNum + "打印状态为:" + n.ToString());
                        BeginPrint(8);
                    }
                    else
                    {
                        logger.Error("PrintTicket printTicket exception:退货申请打印小票失败,订单号为" + serialNum + "打印状态为:" + n.ToString() + "," + ret.ToString());
                        PosCommons.UI.MessageDialog.showDialog("提示信息", "打印小票失败，请先检查是否正确安装打印机驱动，后退出程序，重新登录！");
                    }
            }
            else
            {
                PosCommons.UI.MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息", MessageBoxIcon.None);
                logger.Error("PrintTicket DeliveryItemForPrint  门店退货申请打印设置状态为:" + ret.ToString());
            }

        }
        /// <summary>
        /// Returns the body text for a store return request. It also queues the store code and
        /// store name lines directly rather than adding them to the returned text.
        /// </summary>
        public static string DeliveryItemForPrintTemp(String store, String Cashier, List<DeliveryItemDtlModel> stockList, String stocktakingId, String inventroyDate, String currentDate,string printNum)
        {
            StringBuilder bankTransaction = new StringBuilder();
            // stockList must hold at least one item: FirstOrDefault gives null on an empty list
            // and this property access throws. The factory code and return type come from the
            // first item only.
            string factoryId = stockList.FirstOrDefault().PRODUCT_STORE_ID_TO;
            // The timestamp uses a 24-hour clock with fixed two-digit fields, so it does not
            // depend on culture.
            string times = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); //2017-09-25 10:36:30   
            var typeId = stockList.FirstOrDefault().FAULT_TYPE_MEMO;
            bankTransaction.Append("\r\n");
            bankTransaction.Append("  工厂编码:  " + factoryId + "\r\n");
            // These two lines go straight to the printer at heading size and are not part of the
            // returned string.
            PrintTextByPaperWidth("  门店编码:  " + Cashier + "\r\n", 40, 60);
            PrintTextByPaperWidth("  " + store + "\r\n", 40, 60);
            bankTransaction.Append("  业务日期:  " + inventroyDate + "\r\n");
            bankTransaction.Append("  申请时间:  " + currentDate + "\r\n");
            bankTransaction.Append("  退货类型:  " + typeId + "\r\n");
            bankTransaction.Append(" \r\n");
            bankTransaction.Append("  --------" + typeId + "-------\r\n");
            bankTransaction.Append("  品名/编码         数量/重量\r\n");
            bankTransaction.Append("  --------------------------------\r\n");
            if (stockList.Count > 0)
            {
                for (int i = 0; i < stockList.Count; i++)
                {
                    // Width is measured in bytes of the system default code page. In a double-byte
                    // code page each Chinese character gives two bytes, matching its double print
                    // width.
                    Byte[] p1 = Encoding.Default.GetBytes(stockList[i].PRODUCT_NAME);
                    Byte[] p3 = Encoding.Default.GetBytes(stockList[i].QUANTITY.GetValueOrDefault().ToString("F3"));
                    // Names longer than 13 characters are split onto two lines at character 13.
                    // For example, a 20-character name prints as 13 characters and then 7.
                    if (stockList[i].PRODUCT_NAME.Length > 13)
                    {
                        bankTransaction.Append("  " + stockList[i].PRODUCT_NAME.Substring(0, 13) + "\r\n  " + stockList[i].PRODUCT_NAME.Substring(13));
                    }
                    else
                    {
                        bankTransaction.Append("  " + stockList[i].PRODUCT_NAME);
                    }
                    // The name is padded to 16 bytes, measured on the full name even when it was
                    // split. Names over 16 bytes get a single space. For example, 5 Chinese
                    // characters take 10 bytes and get 6 spaces.
                    if (p1.Length <= 16)
                    {
                        for (int j = 0; j < 16 - p1.Length; j++)
                        {
                            bankTransaction.Append(" ");
                        }
                    }
                    else
                    {
                        bankTransaction.Append(" ");
                    }
                    bankTransaction.Append("\r\n  " + stockList[i].PRODUCT_ID);
                    // The quantity always has three decimals, so 2.5 prints as "2.500", and a null
                    // quantity prints as "0.000".
                    bankTransaction.Append("                  " + stockList[i].QUANTITY.GetValueOrDefault().ToString("F3") + "\r\n");
                    bankTransaction.Append("  退货原因:" + stockList[i].ATTNAME2 + "\r\n");
                }
            }
            else
            {
                bankTransaction.Append(" \r\n");
                bankTransaction.Append(" \r\n");
                bankTransaction.Append(" \r\n");
                bankTransaction.Append(" \r\n");
                bankTransaction.Append(" \r\n");
                bankTransaction.Append(" \r\n");
                bankTransaction.Append(" \r\n");
                bankTransaction.Append(" \r\n");
            }
            bankTransaction.Append("  --------------------------------\r\n");
            bankTransaction.Append("  流水编号:" + stocktakingId + "\r\n");
            bankTransaction.Append("  打印时间:" + times + "\r\n");
            bankTransaction.Append("  --------------------------------\r\n");
            bankTransaction.Append(" \r\n");
            bankTransaction.Append("  退货申请人:         核对人：        \r\n");
            // printNum must parse as an integer; a non-numeric value throws and null gives 0. Only
            // values above 1 add the reprint notice.
            if (Convert.ToInt32(printNum) > 1)
            {
                bankTransaction.Append("  此小票为重打小票，合计打印" + printNum + "次\r\n");
            }
            bankTransaction.Append("  --------------------------------\r\n");
       
    
            string printStr = bankTransaction.ToString();
            return printStr;
        }

        /// <summary>
        /// 门店调拨打印
        /// </summary>
        /// <param name="store"></param>
        /// <param name="Cashier"></param>
        /// <param name="stockList"></param>
        /// <param name="stocktakingId"></param>
        /// <param name="inventroyDate"></param>
        public static void DeliveryLossReportingPrint(String store, String Cashier, List<DeliveryItemDtlModel> stockList, String stocktakingId, String inventroyDate, String currentDate)
        {
            SetUSBPrinterDirection(0);
            SetTakeupMotorDirection(0);
            // Same flow as DeliveryItemForPrint, but with no QR code and no direct store lines.
            // Trailing blank lines come from the body text.
            PrintTextByPaperWidth("       报损退货\r\n", 40, 60);
            string printStr = DeliveryLossReportingPrintTemp(store, Cashier, stockList, stocktakingId, inventroyDate,currentDate);
            int ret = PrintTextByPaperWidth(printStr, 24, 60);
            if (ret == 240)
            {
                int n = BeginPrint(0);
                if (n == 240 || n == 255)
                {
                    BeginPrint(8);
                }
                else
                {
                    logger.Error("PrintTicket printTicket exception:报损申请打印小票失败,订单号为" + serialNum + "打印状态为:" + n.ToString() + "," + ret.ToString());
                    PosCommons.UI.MessageDialog.showDialog("提示信息", "打印小票失败，请先检查是否正确安装打印机驱动，后退出程序，重新登录！");
                }
            }
            else
            {
                PosCommons.UI.MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息", MessageBoxIcon.None);
                logger.Error("PrintTicket DeliveryLossReportingPrint 门店报损打印设置状态为:" + ret.ToString());
            }
        }

        /// <summary>
        /// 门店调拨打印
        /// </summary>
        /// <param name="store"></param>
        /// <param name="Cashier"></param>
        /// <param name="stockList"></param>
        /// <param name="stocktakingId"></param>
        /// <param name="inventroyDate"></param>
        public static string DeliveryLossReportingPrintTemp(String store, String Cashier, List<DeliveryItemDtlModel> stockList, String stocktakingId, String inventroyDate,String currentDate)
        {
            StringBuilder bankTransaction = new StringBuilder();
            string times = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // As in the return request, an empty stockList throws here. The return type shown is
            // the first item's.
            var typeId = stockList.FirstOrDefault().FAULT_TYPE_MEMO;
            bankTransaction.Append(" \r\n");
            bankTransaction.Append("  门店编码：" + Cashier + "\r\n");
            bankTransaction.Append("  " + store + "\r\n");
            bankTransaction.Append("  业务日期:" + inventroyDate + "\r\n");
            bankTransaction.Append("  申请时间:" + currentDate + "\r\n");
            bankTransaction.Append("  退货类型:" + typeId + "\r\n");
            bankTransaction.Append(" \r\n");
            bankTransaction.Append("  ----------" + typeId + "---------\r\n");
            bankTransaction.Append("  品名：    编码：    数量/重量\r\n");
            bankTransaction.Append("  --------------------------------\r\n");
            if (stockList.Count > 0)
            {
                for (int i = 0; i < stockList.Count; i++)
                {
                    Byte[] p1 = Encoding.Default.GetBytes(stockList[i].PRODUCT_NAME);
                    Byte[] p3 = Encoding.Default.GetBytes(stockList[i].QUANTITY.GetValueOrDefault().ToString("F3"));
                    // Name, ID and quantity share one line. The name is padded to 16 bytes in the
                    // default code page, and names over 16 bytes get a single space.
                    bankTransaction.Append("  " + stockList[i].PRODUCT_NAME);
                    if (p1.Length <= 16)
                    {
                        for (int j = 0; j < 16 - p1.Length; j++)
                        {
                            bankTransaction.Append(" ");
                        }
                    }
                    else
                    {
                        bankTransaction.Append(" ");
                    }
                    bankTransaction.Append(stockList[i].PRODUCT_ID);
                    bankTransaction.Append("  " + stockList[i].QUANTITY.GetValueOrDefault().ToString("F3") + "\r\n");
                }
            }
            else
            {
                bankTransaction.Append(" \r\n");
                bankTransaction.Append(" \r\n");
                bankTransaction.Append(" \r\n");
                bankTransaction.Append(" \r\n");
                bankTransaction.Append(" \r\n");
                bankTransaction.Append(" \r\n");
                bankTransaction.Append(" \r\n");
                bankTransaction.Append(" \r\n");
            }
            bankTransaction.Append("  --------------------------------\r\n");
            bankTransaction.Append("  流水编号:" + stocktakingId + "\r\n");
            bankTransaction.Append("  打印时间:" + times + "\r\n");
            bankTransaction.Append("  --------------------------------\r\n");
            bankTransaction.Append(" \r\n");
            bankTransaction.Append("  退货申请人:         核对人：        \r\n");
            // The print count is read from DELIVERY_HEADER for this document, with quotes doubled.
            // Any non-empty value, including 1, adds the reprint notice, unlike
            // DeliveryItemForPrintTemp, which needs a count above 1.
            string PRINT_NUM = "SELECT PRINT_NUM FROM DELIVERY_HEADER WHERE DOC_ID = '" + (stocktakingId + "").Replace("'", "''") + "'";
            DataBase db = new DataBase();
            DataRow dr = db.GetDataRow(PRINT_NUM);
            // dr is null when no header row matches, and then the notice is left out.
            if (dr != null && !string.IsNullOrEmpty(dr["PRINT_NUM"].ToString()))
            {
                bankTransaction.Append("  此小票为重打小票，合计打印" + dr["PRINT_NUM"].ToString() + "次\r\n");
            }
            bankTransaction.Append(" \r\n");
            bankTransaction.Append(" \r\n");
            bankTransaction.Append(" \r\n");
            bankTransaction.Append(" \r\n");
            bankTransaction.Append(" \r\n");
            bankTransaction.Append(" \r\n");
            bankTransaction.Append(" \r\n");
            bankTransaction.Append(" \r\n");
            string printStr = bankTransaction.ToString();
            return printStr;
               
        }

        /// <summary>
        /// 打印盘点样例
        /// </summary>
        /// <param name="store"></param>
        /// <param name="Cashier"></param>
        /// <param name="stockList"></param>
        /// <param name="stocktakingId"></param>
        /// <param name="inventroyDate"></param>
        /// <returns></returns>
        public static String StocktakingPrintPreview(String store, String Cashier, List<StocktakingItem> stockList, String stocktakingId, String inventroyDate)
        {
            // Returns the same heading and body that StocktakingPrint sends, as one string,
            // without touching the printer.
            StringBuilder bankTransaction = new StringBuilder();
            string times = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            bankTransaction.Append("  \r\n");
            bankTransaction.Append("  --------------------------------\r\n");
            bankTransaction.Append("       盘点数据\r\n");

            bankTransaction.Append(StocktakingPrintTemp(store, Cashier, stockList, stocktakingId, inventroyDate));
            string printStr = bankTransaction.ToString();
            return printStr;
        }

        /// <summary>
        /// 打印新版盘点样例
        /// </summary>
        /// <param name="store"></param>
        /// <param name="Cashier"></param>
        /// <param name="stockList"></param>
        /// <param name="stocktakingId"></param>
        /// <param name="inventroyDate"></param>
        /// <returns></returns>
        public static String NewStocktakingPrintPreview(String store, String Cashier, List<StocktakingItem> stockList, String stocktakingId, String inventroyDate, String storeId, String postingDate)
        {
            // Like StocktakingPrintPreview, but the body comes from NewStocktakingPrintTemp, which
            // also takes storeId and postingDate. Nothing is printed.
            StringBuilder bankTransaction = new StringBuilder();
            string times = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            bankTransaction.Append("  \r\n");
            bankTransaction.Append("  --------------------------------\r\n");
            bankTransaction.Append("       盘点数据\r\n");
            bankTransaction.Append(NewStocktakingPrintTemp(store, Cashier, stockList, stocktakingId, inventroyDate, storeId, postingDate));
            string printStr = bankTransaction.ToString();
            return printStr;
        }
        /// <summary>
        /// 结账打印小票
        /// </summary>
        /// <param name="store"></param>
        /// <param name="Cashier"></param>
        /// <param name="billList"></param>
        /// <param name="total"></param>
        /// <param name="moneyIdStr"></param>
        /// <param name="couponMoneyStr"></param>
        /// <param name="storeName"></param>
        /// <param name="isShowAmountPermission"></param>
        /// <param name="revenue"></param>
        /// <param name="num"></param>
        public static void BillPrint(String store, String Cashier, List<CheckoutItem> billList, String total, String moneyIdStr, String couponMoneyStr, String storeName, char isShowAmountPermission, String revenue, String num, String postingDatePrint)
        {
            SetUSBPrinterDirection(0);
            SetTakeupMotorDirection(0);
            StringBuilder bankTransaction = new StringBuilder();
            // The blank line and the title are queued at once. If the body later fails to queue,
            // these lines are already with the printer.
            PrintTextByPaperWidth("  \r\n", 24, 60);
            PrintTextByPaperWidth("     日结账单\r\n", 40, 60);
            bankTransaction.Append("  门店名称：" + storeName + "\r\n");
            bankTransaction.Append("  门店编码：" + store + "\r\n");
            bankTransaction.Append("  业务日期：" + postingDatePrint + "\r\n");
            // Only 'Y' shows the per-payment table and the sales totals. Any other value prints a
            // divider instead, but the cash deposit and coupon totals are still printed.
            if (isShowAmountPermission.Equals('Y'))
            {
                bankTransaction.Append("  支付方式       单数      金额\r\n");
                bankTransaction.Append("  --------------------------------\r\n");
                if (billList.Count > 0)
                {
                    for (int i = 0; i < billList.Count; i++)
                    {
                        String paymentMethod = billList[i].paymentMethod.ToString();
                        // The payment method name is padded to 16 bytes in the default code page,
                        // so a two-byte Chinese character counts as two columns.
                        Byte[] p1 = Encoding.Default.GetBytes(paymentMethod);
                        int paymentMethodLength = p1.Length;
                        bankTransaction.Append("  " + paymentMethod);
                        if (paymentMethodLength <= 16)
                        {
                            for (int j = 0; j < 16 - paymentMethodLength; j++) bankTransaction.Append(" ");
                        }
                        else
                        {
                            bankTransaction.Append(" ");
                        }
                        // The order count and the amount are joined with a fixed seven-space gap,
                        // so amounts line up only when the counts have the same width.
                        bankTransaction.Append(billList[i].totalNum);
                        bankTransaction.Append("       " + billList[i].totalMoney.ToString() + "\r\n");
                    }
                }
                else
                {
                    bankTransaction.Append(" \r\n");
                    bankTransaction.Append(" \r\n");
                    bankTransaction.Append(" \r\n");
                    bankTransaction.Append(" \r\n");
                    bankTransaction.Append(" \r\n");
                    bankTransaction.Append(" \r\n");
                    bankTransaction.Append(" \r\n");
                    bankTransaction.Append(" \r\n");
                }
                bankTransaction.Append("  --------------------------------\r\n");
                bankTransaction.Append("  营业总额:" + total + "\r\n");
                bankTransaction.Append("  营业实收:" + revenue + "\r\n");
                bankTransaction.Append("  营业单数:" + num + "\r\n");
            }
            else
            {
                bankTransaction.Append("  --------------------------------\r\n");
            }
            bankTransaction.Append("  现金交款金额:" + moneyIdStr + "\r\n");
            bankTransaction.Append("  优惠券总金额:" + couponMoneyStr + "\r\n");
            bankTransaction.Append("  操作人员:" + Cashier + "\r\n");
            // The checkout time and the print time both take the current time, so they come out
            // the same.
            bankTransaction.Append("  结账时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n");
            bankTransaction.Append("  打印时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n");
            bankTransaction.Append(" \r\n");
            bankTransaction.Append(" \r\n");
            bankTransaction.Append(" \r\n");
            bankTransaction.Append(" \r\n");
            bankTransaction.Append(" \r\n");
            bankTransaction.Append(" \r\n");
            bankTransaction.Append(" \r\n");
            bankTransaction.Append(" \r\n");
            string printStr = bankTransaction.ToString();
            int ret = PrintTextByPaperWidth(printStr, 24, 60);
            if (ret == 240)
            {
              
                    int n = BeginPrint(0);
                    // Only 240 counts as success here. A failure shows the generic message box
                    // rather than the driver dialog used by the other slips.
                    if (n == 240)
                    {
                        BeginPrint(8);
                    }
                    else
                    {
                        logger.Error("PrintTicket printTicket exception:结账打印失败：打印状态为:" + n.ToString() + "," + ret.ToString());
                        PosCommons.UI.MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息", MessageBoxIcon.None);
                    }
            }
            else
            {
                PosCommons.UI.MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息", MessageBoxIcon.None);
                logger.Error("PrintTicket BillPrint 结账打印设置状态为:" + ret.ToString());
            }
        }

    }
}
