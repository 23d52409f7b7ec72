/*
 * Builds and sends three kinds of thermal-printer receipts: a per-item sales-volume list, a
 * payment-method summary and a merchant copy of a delivery order. Each method resets the printer
 * and take-up motor directions, sends its heading lines with separate PrintTextByPaperWidth calls,
 * then builds the body in a StringBuilder and sends it last. Only the result of that last send is
 * checked: 240 leads to a status query with BeginPrint(0), and an accepted status is followed by
 * BeginPrint(0x08). Any other outcome is logged and shown in a message box. The delivery ticket
 * also waits on and sets the shared isPrint flag around its final send.
 */
using NLog;
using PosCommons.CommonMethod;
using PosCommons.Model;
using PosCommons.Model.CheckoutModel;
using PosCommons.Model.ProductModel;
using PosCommons.Model.SalesFlowModel;
using PosCommons.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace PosCommons.Print
{
    public partial class PrintTicket
    {
        #region 销量打印
        /// <summary>
        /// 销量打印
        /// </summary>
        /// <param name="store">门店</param>
        /// <param name="Cashier">收银员</param>
        /// <param name="salesVolume">销量信息</param>
        /// <param name="qualityTotal">数量小计</param>
        /// <param name="amountTotal">总金额</param>
        public static void SalesVolumePrint(string store, string Cashier, List<SalesVolume> salesVolume, string qualityTotal, string amountTotal)
        {
            StringBuilder stb = new StringBuilder();
            //日期
            string date = System.DateTime.Now.Year.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-" + System.DateTime.Now.Day.ToString();
            string datetime = System.DateTime.Now.Year.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-" + System.DateTime.Now.Day.ToString() + " " + System.DateTime.Now.ToLongTimeString().ToString();
            SetUSBPrinterDirection(0);
            SetTakeupMotorDirection(0);
            // Heading lines go out immediately at size 40 or 24, and their return values are
            // ignored, so a failure here only shows up through the final body send.
            PrintTextByPaperWidth("  \r\n", 40, 60);
            PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
            //设置文字大小
            PrintTextByPaperWidth("     商品销量查询\r\n", 40, 60);
            // The date built above is not zero-padded, so month 3, day 5 prints as "-3-5".
            stb.Append("  门店名称：" + store + "\r\n");
            stb.Append("  查询日期:" + date + "\r\n");
            stb.Append("  收银员：" + Cashier + "\r\n");
            stb.Append("  商品名称      单位 数量  金额\r\n");
            stb.Append("  --------------------------------------\r\n");

            // A null list throws NullReferenceException out of this method, because nothing here
            // catches it.
            if (salesVolume.Count > 0)
            {
                for (int i = 0; i < salesVolume.Count; i++)
                {
                    // Column widths are measured in Encoding.Default bytes rather than chars, so a
                    // multi-byte character counts by its encoded width.
                    Byte[] p0 = System.Text.Encoding.Default.GetBytes(salesVolume[i].productName);
                    Byte[] p1 = System.Text.Encoding.Default.GetBytes(salesVolume[i].unit);
                    Byte[] p2 = System.Text.Encoding.Default.GetBytes(salesVolume[i].quality);
                    Byte[] p3 = System.Text.Encoding.Default.GetBytes(salesVolume[i].amount);
                    stb.Append("  " + salesVolume[i].productName);
                    // The name is padded to 12 bytes. For example, a name of four 2-byte
                    // characters is 8 bytes and gets 4 spaces. A name longer than 12 bytes gets a
                    // single space and pushes the later columns right.
                    if (p0.Length <= 12)
                    {
                        for (int a = 0; a < 12 - p0.Length; a++)
                        {
                            stb.Append(" ");
                        }
                    }
                    else
                    {
                        stb.Append(" ");
                    }
                    stb.Append(salesVolume[i].unit);
                    // The unit is padded to 5 bytes the same way. For example, "kg" (2 bytes) gets
                    // 3 spaces, and the separator appended below adds one more before the
                    // quantity.
                    if (p1.Length <= 5)
                    {
                        for (int index = 0; index < 5 - p1.Length; index++)
                        {
                            stb.Append(" ");
                        }
                    }
                    else
                    {
                        stb.Append(" ");
                    }
                    stb.Append(" ");
                    stb.Append(salesVolume[i].quality);
                    stb.Append(" ");
                    stb.Append(salesVolume[i].amount + "\r\n");
                }
            }
            else
            {
                // An empty list prints eight blank lines where the rows would be, then the totals
                // as usual.
                stb.Append(" \r\n");
                stb.Append(" \r\n");
                stb.Append(" \r\n");
                stb.Append(" \r\n");
                stb.Append(" \r\n");
                stb.Append(" \r\n");
                stb.Append(" \r\n");
                stb.Append(" \r\n");
            }

            stb.Append("  --------------------------------\r\n");
            stb.Append("  数量合计:" + qualityTotal + "\r\n");
            stb.Append("  金额合计:" + amountTotal + "\r\n");
            stb.Append(" \r\n");
            stb.Append(" \r\n");
            stb.Append(" \r\n");
            stb.Append(" \r\n");
            stb.Append(" \r\n");
            stb.Append(" \r\n");
            stb.Append(" \r\n");
            stb.Append(" \r\n");
            // The whole body goes in one call, and only this call's result decides whether the
            // status query runs.
            int mcSetResult = PrintTextByPaperWidth(stb.ToString(), 24, 60);
            // 240 is the only result that goes on to the status check. Anything else skips
            // BeginPrint entirely.
            if (mcSetResult == 240)
            {
                //打印时判断是否缺纸 查询打印状态
                int printStatus = BeginPrint(0);
                // Both 0xf0 and 0xff are accepted here. The delivery ticket below accepts only
                // 0xf0.
                if (printStatus == 0xf0 || printStatus == 0xff)
                {
                    //收银回执
                    BeginPrint(0x08);
                }
                else
                {
                    logger.Error("PrintTicket printTicket exception:商品销量查询打印：打印状态为:" + printStatus.ToString() + "," + mcSetResult.ToString());
                    MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息", 0);
                }

            }
            else
            {
                MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息", 0);
                logger.Error("PrintTicket SalesVolumePrint 商品销量查询打印设置状态为:" + mcSetResult.ToString());
            }
        }
        #endregion

        #region 支付方式打印
        /// <summary>
        /// 支付方式打印
        /// </summary>
        /// <param name="store">门店</param>
        /// <param name="Cashier">收银员</param>
        /// <param name="billList">支付信息</param>
        /// <param name="total">支付方式合计</param>
        public static void PaymentPrint(string store, string Cashier, List<CheckoutItem> billList, string total)
        {
            SetUSBPrinterDirection(0);
            SetTakeupMotorDirection(0);
            PrintTextByPaperWidth("  \r\n", 40, 60);
            PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
            //设置文字大小
            PrintTextByPaperWidth("     支付方式查询\r\n", 40, 60);
            // The body text comes from PaymentPrintTemp, built from the same arguments, and is
            // sent after the heading lines above.
            string str = PaymentPrintTemp(store, Cashier, billList, total);

            int mcSetResult = PrintTextByPaperWidth(str, 24, 60);
            if (mcSetResult == 240)
            {
                //打印时判断是否缺纸 查询打印状态
                int printStatus = BeginPrint(0);
                // This uses the same acceptance rule as the sales-volume print: 0xf0 or 0xff.
                if (printStatus == 0xf0 || printStatus == 0xff)
                {
                    //收银回执
                    BeginPrint(0x08);
                }
                else
                {
                    logger.Error("PrintTicket printTicket exception:支付方式查询打印：打印状态为:" + printStatus.ToString() + "," + mcSetResult.ToString());
                    MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息", 0);
                }

            }
            else
            {
                MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息", 0);
                logger.Error("PrintTicket PaymentPrint 支付方式查询打印设置状态为:" + mcSetResult.ToString());
            }
        }
        #endregion

        private static readonly object takeOutPrintLock = new object();

        /// <summary>
        /// Claims the shared isPrint flag for one print job under takeOutPrintLock; false while
        /// another job holds it.
        /// </summary>
        private static bool ClaimPrinter()
        {
            lock (takeOutPrintLock)
            {
                if (isPrint)
                {
                    return false;
                }
                isPrint = true;
                return true;
            }
        }

        #region 外卖外送手动接单打印 - 后厨
        /// <summary>
        /// 外卖外送手动接单打印 - 后厨
        /// </summary>
        /// <param name="orderHeaderAndUser"></param>
        /// <param name="saleItemDictionary"></param>
        ///  <param name="orderDiscountList"></param>
        ///  <param name="sumMoney"></param>
        ///  <param name="receivedMoney"></param>
        ///  <param name="manualTakeOrdersStatus"></param>
        public static void printTakeOutStoreTicket(Dictionary<string, Object> orderHeaderAndUser, Dictionary<string, SaleItem> saleItemDictionary,
            List<Dictionary<string, Object>> orderDiscountList, string sumMoney, string subtractMoney, string receivedMoney, String manualTakeOrdersStatus
            , string printSmallTicket, string barCode)
        {
            // Every exception in the body is caught below, logged, shown in a message box and
            // followed by clearing isPrint if this ticket claimed it. Examples are a missing
            // dictionary key or a non-numeric sumMoney.
            bool printClaimed = false;
            try
            {
                SetUSBPrinterDirection(0);
                SetTakeupMotorDirection(0);
                SetPrintContrast(5);//设置打印浓度
                //打印机打印内容 platform POI_NAME
                string platform = StringUtil.toString(orderHeaderAndUser["PLATFORM"]);
                string POI_NAME = StringUtil.toString(orderHeaderAndUser["POI_NAME"]);
                string ORDER_INDEX = StringUtil.toString(orderHeaderAndUser["ORDER_INDEX"]);
                string EXPECT_SEND_TIME = StringUtil.toString(orderHeaderAndUser["EXPECT_SEND_TIME"]);
                string ORDER_START_TIME = StringUtil.toString(orderHeaderAndUser["ORDER_START_TIME"]);
                string userRemarks = StringUtil.toString(orderHeaderAndUser["ORDER_BUYER_REMARK"]);
                string IS_FAVORITE = StringUtil.toString(orderHeaderAndUser["IS_FAVORITE"]);
                string BUYER_FULL_NAME = StringUtil.toString(orderHeaderAndUser["BUYER_FULL_NAME"]);

                string BUYER_MOBILE = string.Empty;
                if (orderHeaderAndUser.ContainsKey("BUYER_MOBILE")) BUYER_MOBILE = StringUtil.toString(orderHeaderAndUser["BUYER_MOBILE"]);
                string BUYER_TELEPHONE = string.Empty;
                if (orderHeaderAndUser.ContainsKey("BUYER_TELEPHONE")) BUYER_TELEPHONE = StringUtil.toString(orderHeaderAndUser["BUYER_TELEPHONE"]);

                string PROVINCE = StringUtil.toString(orderHeaderAndUser["PROVINCE"]);
                string CITY = StringUtil.toString(orderHeaderAndUser["CITY"]);
                string DISTRICT = StringUtil.toString(orderHeaderAndUser["DISTRICT"]);
                string BUYER_FULL_ADDRESS = StringUtil.toString(orderHeaderAndUser["BUYER_FULL_ADDRESS"]);
                string ORDER_PAY_TYPE = StringUtil.toString(orderHeaderAndUser["ORDER_PAY_TYPE"]);
                string invoiceTitle = StringUtil.toString(orderHeaderAndUser["ORDER_INVOICE_TITLE"]);
                string invoiceContent = StringUtil.toString(orderHeaderAndUser["ORDER_INVOICE_CONTENT"]);
                // "1" prints as cash on delivery (货到付款). Every other value, including empty,
                // prints as online payment.
                if (ORDER_PAY_TYPE.Equals("1"))
                {
                    ORDER_PAY_TYPE = "货到付款";
                }
                else
                {
                    ORDER_PAY_TYPE = "在线支付";
                }

                //拼接地址
                StringBuilder stbRemark = new StringBuilder();
                // Province, city, district and street are joined with no separators before the
                // address is wrapped further down.
                BUYER_FULL_ADDRESS = PROVINCE + CITY + DISTRICT + BUYER_FULL_ADDRESS;

                // The value "1" is replaced by "立即" (immediately); any other value is printed as
                // given.
                EXPECT_SEND_TIME = "1".Equals(EXPECT_SEND_TIME) ? "立即" : EXPECT_SEND_TIME;

                if (!string.IsNullOrEmpty(IS_FAVORITE))
                {
                    IS_FAVORITE = "收藏门店:" + IS_FAVORITE;
                    //打印第一行
                    stbRemark.Append("  " + IS_FAVORITE + "\r\n");
                }
                // An empty remark still prints the "备注:" label. Its own CRLF plus the appended one
                // leaves a blank line after it.
                if (string.IsNullOrEmpty(userRemarks))
                {
                    userRemarks = "备注:\r\n";
                    stbRemark.Append("  " + userRemarks + "\r\n");
                }
                else
                {
                    userRemarks = "备注:" + userRemarks;
                    // The remark is split into ceiling(length / 10) lines of 10 chars. For
                    // example, "备注:" plus 22 chars is 25 chars, giving 2 + 1 = 3 lines of 10, 10
                    // and 5. Line breaks inside the remark are not stripped.
                    int remarkNumber = userRemarks.Length / 10;
                    if (userRemarks.Length % 10 > 0)
                    {
                        remarkNumber = remarkNumber + 1;
                    }
                    for (int i = 0; i < remarkNumber; i++)
                    {
                        stbRemark.Append("  " + new String(userRemarks.Skip(i * 10).Take(10).ToArray()) + "\r\n");
                    }
                }
                if (string.IsNullOrEmpty(invoiceTitle))
                {
                }
                else
                {
                    invoiceTitle = "发票:" + invoiceTitle;

                    // CR and LF are removed first so that embedded breaks do not add lines beyond
                    // the 10-char chunks counted below.
                    Regex regex = new Regex(@"[\r\n]");
                    invoiceTitle = regex.Replace(invoiceTitle, "");

                    int remarkNumber = invoiceTitle.Length / 10;
                    if (invoiceTitle.Length % 10 > 0)
                    {
                        remarkNumber = remarkNumber + 1;
                    }

                    for (int i = 0; i < remarkNumber; i++)
                    {
                        stbRemark.Append("  " + new String(invoiceTitle.Skip(i * 10).Take(10).ToArray()) + "\r\n");
                    }

                }
                if (string.IsNullOrEmpty(invoiceContent))
                {
                }
                else
                {
                    // The tax number follows the same rule as the invoice title: prefix, strip
                    // CR/LF, then lines of 10 chars.
                    invoiceContent = "税号:" + invoiceContent;

                    Regex regex = new Regex(@"[\r\n]");
                    invoiceContent = regex.Replace(invoiceContent, "");

                    int remarkNumber = invoiceContent.Length / 10;
                    if (invoiceContent.Length % 10 > 0)
                    {
                        remarkNumber = remarkNumber + 1;
                    }
                    for (int i = 0; i < remarkNumber; i++)
                    {
                        stbRemark.Append("  " + new String(invoiceContent.Skip(i * 10).Take(10).ToArray()) + "\r\n");
                    }

                }
                StringBuilder stbHead = new StringBuilder();

                // These heading and time lines print before the items. If a later step throws,
                // they have already been sent.
                PrintTextByPaperWidth("  给商家\r\n", 40, 60);
                PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
                PrintTextByPaperWidth("  **  #" + ORDER_INDEX + platform + "外卖**\r\n", 40, 60);
                PrintTextByPaperWidth("     **" + POI_NAME + "**\r\n", 24, 60);
                PrintTextByPaperWidth("   \r\n", 40, 60);
                PrintTextByPaperWidth("  期望" + EXPECT_SEND_TIME + "送达\r\n", 40, 60);

                PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);


                PrintTextByPaperWidth("  下单时间:" + ORDER_START_TIME + "\r\n", 24, 60);

                PrintTextByPaperWidth("  打印时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n", 24, 60);

                PrintTextByPaperWidth("  打印模式:手动接单打印小票\r\n", 24, 60);

                PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);

                // Remarks and invoice lines print at the larger size 40, which is why they are
                // wrapped at 10 chars.
                PrintTextByPaperWidth(stbRemark.ToString(), 40, 60);

                //打印商品数据
                StringBuilder stb = new StringBuilder();
                stb.Append(" \r\n");
                stb.Append("  ********************************\r\n");
                stb.Append("  --------------------------------\r\n");
                stb.Append("      品名    数量/重量      金额  \r\n");
                stb.Append("  --------------------------------\r\n");
                PrintTextByPaperWidth(stb.ToString(), 24, 60);

                StringBuilder info = new StringBuilder();
                int PACKING_BOX_NUMBER = 0; //包装盒总数

                foreach (var dic in saleItemDictionary)
                {
                    SaleItem item = dic.Value;

                    // Items whose productTypeId is "PACKING" are only counted and never appear in
                    // the item list.
                    if (item.productTypeId.Equals("PACKING"))
                    {
                        PACKING_BOX_NUMBER = PACKING_BOX_NUMBER + 1;
                    }
                    else
                    {
                        info.Append("  " + item.productName);
                        info.Append("  \r\n");
                        info.Append("           ");
                        //数量计算
                        string quantityStr = item.saleNum.ToString("F3");
                        if (quantityStr.Length < 6)
                        {
                            for (int i = 0; i < 6 - quantityStr.Length; i++)
                            {
                                info.Append(" ");
                            }
                            info.Append("*" + quantityStr);
                        }
                        else
                        {
                            info.Append("*" + quantityStr);
                        }
                        info.Append("  ");
                        // The line amount is saleNum × unitPrice with two decimals, padded to 6
                        // chars. For example, 2 × 12.5 gives "25.00" and one leading space.
                        string moneyStr = (item.saleNum * item.unitPrice).ToString("F2");
                        if (moneyStr.Length < 6)
                        {
                            for (int i = 0; i < 6 - moneyStr.Length; i++)
                            {
                                info.Append(" ");
                            }
                            info.Append(moneyStr);
                        }
                        else
                        {
                            info.Append(moneyStr);
                        }
                        info.Append(" \r\n");
                    }
                }
                //商品字体大写
                PrintTextByPaperWidth(info.ToString(), 32, 60);
                StringBuilder orderBule = new StringBuilder();
                orderBule.Append("  ---------------其它-------------\r\n");
                orderBule.Append("  \r\n");

                // "0".Equals(object) is true only when the stored value is the string "0". A boxed
                // numeric zero therefore still prints a fee line.
                if (UtilValidate.isNotEmpty(orderHeaderAndUser["ORDER_FREIGHT_MONEY"])
                    && !"0".Equals(orderHeaderAndUser["ORDER_FREIGHT_MONEY"]))
                {
                    orderBule.Append("  配送费                " + StringUtil.toString(orderHeaderAndUser["ORDER_FREIGHT_MONEY"]).PadLeft(10, ' ') + "\r\n");
                }
                if (UtilValidate.isNotEmpty(orderHeaderAndUser["PACKAGING_MONEY"])
                     && !"0".Equals(orderHeaderAndUser["PACKAGING_MONEY"]))
                {
                    orderBule.Append("  包装费                " + StringUtil.toString(orderHeaderAndUser["PACKAGING_MONEY"]).PadLeft(10, ' ') + "\r\n");
                }

                // Only the first row's DISCOUNT_PRICE is tested. If it is the string "0", the
                // whole discount list is skipped.
                if (UtilValidate.isNotEmpty(orderDiscountList) && !"0".Equals(orderDiscountList[0]["DISCOUNT_PRICE"]))
                {
                    foreach (Dictionary<string, object> row in orderDiscountList)
                    {
                        string DISCOUNT_CODE = row["DISCOUNT_CODE"].ToString();
                        string DISCOUNT_PRICE = row["DISCOUNT_PRICE"].ToString();
                        // The layout depends on code length. Up to 15 chars, the code is bracketed
                        // with the price on the same line. From 16 to 40 chars, the first 10 chars
                        // go on one line and the rest on the next. Over 40 chars, the code is
                        // bracketed whole and the price goes on the next line.
                        if (DISCOUNT_CODE.Length <= 15)
                        {
                            orderBule.Append("[" + StringUtil.toString(DISCOUNT_CODE) + "]");
                        }
                        else if (DISCOUNT_CODE.Length > 15 && DISCOUNT_CODE.Length <= 30)
                        {
                            string match = DISCOUNT_CODE;
                            string str1 = match.Substring(0, 10);
                            // For example, a 20-char code prints "[" plus chars 0–9, then a new
                            // line with chars 10–19 and "]", followed directly by the price.
                            string str2 = DISCOUNT_CODE.Substring(10, DISCOUNT_CODE.ToString().Length - 10);
                            orderBule.Append("[" + StringUtil.toString(str1) + "\r\n");
                            orderBule.Append("  " + StringUtil.toString(str2) + "]");
                        }
                        else if (DISCOUNT_CODE.Length > 30 && DISCOUNT_CODE.Length <= 40)
                        {
                            string match = DISCOUNT_CODE;
                            string str1 = match.Substring(0, 10);
                            string str2 = DISCOUNT_CODE.Substring(10, DISCOUNT_CODE.ToString().Length - 10);
                            orderBule.Append("[" + StringUtil.toString(str1) + "\r\n");
                            orderBule.Append("  " + StringUtil.toString(str2) + "]\r\n");

                        }
                        else
                        {
                            orderBule.Append("[" + StringUtil.toString(DISCOUNT_CODE) + "]\r\n");
                        }

                        // The price is left-padded to 5 chars. For codes of 30 chars or fewer it
                        // sits on the same line as the closing bracket.
                        orderBule.Append(StringUtil.toString(DISCOUNT_PRICE).PadLeft(5, ' ') + "\r\n");
                    }
                }

                orderBule.Append("  ********************************\r\n");
                //字体
                PrintTextByPaperWidth(orderBule.ToString(), 24, 60);
                StringBuilder s = new StringBuilder();
                string stt = "          商品价格:" + Convert.ToDouble(sumMoney).ToString("F2");
                if (stt.Length < 14)
                {
                    for (int i = 0; i < 14 - stt.Length; i++)
                    {
                        s.Append(" ");
                    }
                }
                s.Append(stt + "\r\n");

                PrintTextByPaperWidth(s.ToString(), 40, 60);

                s = new StringBuilder("");
                s.Append("    ");

                //字体

                StringBuilder ss = new StringBuilder("(" + ORDER_PAY_TYPE + ")" + StringUtil.toString(orderHeaderAndUser["ORDER_BUYER_PAYABLE_MONEY"]));
                // The payable line is right-aligned toward 14 chars after 4 leading spaces. For
                // example, "(在线支付)" (6 chars) plus "25.50" (5 chars) is 11, so 3 more spaces are
                // added before it, and "元" is appended.
                if (ss.Length < 14)
                {
                    for (int i = 0; i < 14 - ss.Length; i++)
                    {
                        s.Append(" ");
                    }
                }
                s.Append("(" + ORDER_PAY_TYPE + ")");
                s.Append(StringUtil.toString(orderHeaderAndUser["ORDER_BUYER_PAYABLE_MONEY"]) + "元\r\n");
                PrintTextByPaperWidth(s.ToString(), 40, 60);

                StringBuilder info1 = new StringBuilder();
                info1.Append("  -------------------------------\r\n");
                // The address is stripped of CR/LF and cut into 16-char lines. For example, 40
                // chars print as 16, 16 and 8, and exactly 32 chars print as two lines with no
                // empty third line.
                BUYER_FULL_ADDRESS = Regex.Replace(BUYER_FULL_ADDRESS, @"[\n\r]", "");

                if (BUYER_FULL_ADDRESS.Length > 16)
                {
                    while (BUYER_FULL_ADDRESS.Length > 16)
                    {
                        info1.Append("  " + BUYER_FULL_ADDRESS.Substring(0, 16) + "\r\n");
                        BUYER_FULL_ADDRESS = BUYER_FULL_ADDRESS.Substring(16);
                    }
                }
                if (BUYER_FULL_ADDRESS.Length > 0)
                {
                    info1.Append("  " + BUYER_FULL_ADDRESS + "\r\n");
                }
                // A missing mobile or telephone number still prints an indented empty line.
                info1.Append("  " + BUYER_MOBILE + "\r\n");
                info1.Append("  " + BUYER_TELEPHONE + "\r\n");
                info1.Append("  " + BUYER_FULL_NAME + "\r\n");
                info1.Append("  -------------------------------\r\n");
                info1.Append(" \r\n");
                info1.Append(" \r\n");
                info1.Append(" \r\n");
                info1.Append(" \r\n");
                info1.Append(" \r\n");
                info1.Append(" \r\n");

                // This waits up to 60 times, one second apart, for isPrint to be false. It then
                // claims the flag, sends the address block and clears the flag on every outcome.
                for (int index = 0; index < 60; index++)
                {
                    printClaimed = ClaimPrinter();
                    if (printClaimed)
                    {
                        int mcSetResult1 = PrintTextByPaperWidth(info1.ToString(), 24, 60);
                        if (mcSetResult1 == 240)
                        {
                            //打印时判断是否缺纸 查询打印状态
                            int printStatus = BeginPrint(0);
                            // Only 0xf0 counts as success here. 0xff is logged and reported as a
                            // failure.
                            if (printStatus == 0xf0)
                            {
                                isPrint = false;
                                //收银回执
                                BeginPrint(8);

                                return;
                            }
                            else
                            {
                                isPrint = false;
                                logger.Error("PrintTicket printTakeOutStoreTicket：打印状态为:" + printStatus.ToString() + "," + mcSetResult1.ToString());
                                MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息", 0);

                            }

                        }
                        else
                        {
                            isPrint = false;
                            MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息", 0);
                            logger.Error("PrintTicket printTakeOutStoreTicket 设置状态为:" + mcSetResult1.ToString());
                        }
                        // The method returns after a single attempt whether it succeeded or
                        // failed. A failed send is not retried by the loop.
                        return;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                // This line is reached only if isPrint stayed set for all 60 checks. The address
                // block is then not printed, although everything before it was.
                logger.Error("PrintTicket printTakeOutStoreTicket：等待打印超时");
                MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息", 0);

            }
            catch (Exception e)
            {
                // The flag is cleared here, when this ticket holds it, so that an exception does
                // not leave later delivery tickets waiting out the full loop.
                if (printClaimed) isPrint = false;
                logger.Error("PrintTicket printTakeOutStoreTicket catch:" + e.ToString());
                MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息", 0);
            }
        }
        #endregion
    }
}
