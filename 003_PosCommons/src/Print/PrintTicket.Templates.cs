/*
 * Builds receipt text for a checkout terminal as plain strings, laid out in fixed-width columns
 * with "\r\n" line ends. The settlement, sales-volume, payment and top-up methods each return one
 * string. The delivery-slip method instead returns a dictionary of named sections (printHeader,
 * buyerString, itemHeader, itemBody, otherString, payString), filled in that order. The first
 * three methods align columns by byte count under the system default code page, while the delivery
 * slip aligns by character count and wraps text into fixed-size chunks. The settlement, top-up and
 * delivery-slip methods call BeginPrint(8) once their text is complete, and the top-up ticket
 * reads class-level fields that it partly refreshes from UserLoginModel first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json.Linq;
using System.Linq;
using Newtonsoft.Json;
using System.Data;
using System.Text.RegularExpressions;
///////////POS常用类库
using PosCommons.Model.UserModel;
using PosCommons.Model;
using PosCommons.CommonMethod;

namespace PosCommons.Print
{
    /// <summary>
    /// 封装小票打印逻辑
    /// </summary>
    public partial class PrintTicket
    {
        /// <summary>
        /// 结账小票打印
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
        /// <returns></returns>
        public static string BillPrintTemp(string store, string Cashier, List<Model.CheckoutModel.CheckoutItem> billList, string total, string moneyIdStr, string couponMoneyStr, string storeName, char isShowAmountPermission, string revenue, string num, string postingDatePrint)
        {
            // Builds the daily settlement ticket as one string. The per-payment table and the
            // three totals appear only when isShowAmountPermission is exactly 'Y'; any other
            // character leaves just a separator line in their place. The cash, coupon and operator
            // lines are printed in both cases.
            StringBuilder strBul = new StringBuilder();
            strBul.Append("  门店名称：" + storeName + "\r\n");
            strBul.Append("  门店编码：" + store + "\r\n");
            strBul.Append("  业务日期：" + postingDatePrint + "\r\n");

            // The comparison is case-sensitive, so 'y' counts as no permission and hides every
            // amount in the table section.
            if (isShowAmountPermission.Equals('Y'))
            {
                strBul.Append("  支付方式       单数      金额\r\n");
                strBul.Append("  --------------------------------\r\n");

                // An empty list prints eight blank lines instead of rows, so the ticket keeps
                // roughly the same height.
                if (billList.Count > 0)
                {
                    for (int i = 0; i < billList.Count; i++)
                    {
                        string PaymentMethod = billList[i].paymentMethod.ToString();
                        // Width is measured in bytes of the default code page rather than
                        // characters, so on a double-byte code page each wide character takes two
                        // columns. For example, a two-character Chinese name gives 4 bytes and
                        // then 12 padding spaces to reach column 16.
                        byte[] PaymentMethodStrLength = System.Text.Encoding.Default.GetBytes(PaymentMethod);
                        int payMe = PaymentMethodStrLength.Length;
                        strBul.Append("  " + PaymentMethod);
                        // Names up to 16 bytes are padded out to 16 columns. A longer name gets a
                        // single separating space, which pushes that row's count and amount to the
                        // right.
                        if (payMe <= 16)
                        {
                            for (int j = 0; j < 16 - payMe; j++)
                                strBul.Append(" ");
                        }
                        else
                            strBul.Append(" ");
                        // The count is written without padding, so counts of different lengths
                        // shift the amount column, which always follows after exactly seven
                        // spaces.
                        strBul.Append(billList[i].totalNum);
                        strBul.Append("       " + billList[i].totalMoney.ToString() + "\r\n");
                    }
                }
                else
                {
                    strBul.Append(" \r\n");
                    strBul.Append(" \r\n");
                    strBul.Append(" \r\n");
                    strBul.Append(" \r\n");
                    strBul.Append(" \r\n");
                    strBul.Append(" \r\n");
                    strBul.Append(" \r\n");
                    strBul.Append(" \r\n");
                }
                strBul.Append("  --------------------------------\r\n");
                strBul.Append("  营业总额:" + total + "\r\n");
                strBul.Append("  营业实收:" + revenue + "\r\n");
                strBul.Append("  营业单数:" + num + "\r\n");
            }
            else
            {
                strBul.Append("  --------------------------------\r\n");
            }
            // These lines come after the permission branch, so they are printed even when the
            // amount table is hidden.
            strBul.Append("  现金交款金额:" + moneyIdStr + "\r\n");
            strBul.Append("  优惠券总金额:" + couponMoneyStr + "\r\n");
            strBul.Append("  操作人员:" + Cashier + "\r\n");
            // The checkout time and the print time are both read from DateTime.Now while the text
            // is being built, so the two lines show the same or nearly the same instant.
            strBul.Append("  结账时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n");
            strBul.Append("  打印时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n");
            // Eight blank lines close the ticket; every builder in this class ends its text the
            // same way.
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            string str = strBul.ToString();
            // BeginPrint(8) is called only after the whole string has been assembled, and the text
            // is returned afterwards for the caller to use.
            BeginPrint(8);
            return str;
        }

        /// <summary>
        /// 营业额查询小票打印
        /// </summary>
        /// <param name="store"></param>
        /// <param name="Cashier"></param>
        /// <param name="salesVolume"></param>
        /// <param name="qualityTotal"></param>
        /// <param name="amountTotal"></param>
        /// <returns></returns>
        public static string SalesVolumePrintTemp(string store, string Cashier, List<Model.SalesFlowModel.SalesVolume> salesVolume, string qualityTotal, string amountTotal)
        {
            // Builds the sales-volume query ticket with fixed columns for product name, unit,
            // quantity and amount. Unlike the settlement and top-up builders it does not call
            // BeginPrint.
            StringBuilder strBul = new StringBuilder();
            // Date parts are joined without zero padding, so single-digit months and days print as
            // one digit. The curTime value built on the next line is not used by this method.
            string curDate = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Day.ToString();
            string curTime = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Day.ToString() + " " + DateTime.Now.ToLongTimeString().ToString();
            strBul.Append("  门店名称：" + store + "\r\n");
            strBul.Append("  查询日期:" + curDate + "\r\n");
            strBul.Append("  收银员：" + Cashier + "\r\n");
            strBul.Append("  商品名称      单位 数量  金额\r\n");
            strBul.Append("  --------------------------------\r\n");
            if (salesVolume.Count > 0)
            {
                    for (int i = 0; i < salesVolume.Count; i++)
                    {
                        // Column widths are counted in bytes of the default code page, so wide
                        // characters count double, as they do in the settlement ticket.
                        byte[] proName = System.Text.Encoding.Default.GetBytes(salesVolume[i].productName);
                        byte[] proNum = System.Text.Encoding.Default.GetBytes(salesVolume[i].unit);
                        byte[] proQua = System.Text.Encoding.Default.GetBytes(salesVolume[i].quality);
                        byte[] proAmount = System.Text.Encoding.Default.GetBytes(salesVolume[i].amount);
                        strBul.Append("  " + salesVolume[i].productName);
                        // Product names are padded to 12 byte-columns, and longer names get one
                        // space. For a 4-character Chinese name (8 bytes), 4 spaces are added.
                        if (proName.Length <= 12)
                        {
                            for (int k = 0; k < 12 - proName.Length; k++)
                            {
                                strBul.Append(" ");
                            }
                        }
                        else {
                            strBul.Append(" ");
                        }
                        strBul.Append(salesVolume[i].unit);
                        // Units are padded to 5 byte-columns and then get one more space. A
                        // one-character Chinese unit (2 bytes) is therefore followed by 4 spaces
                        // in total before the quantity.
                        if (proNum.Length <= 5)
                        {
                            for (int m = 0; m < 5 - proNum.Length; m++)
                            {
                                strBul.Append(" ");
                            }
                        }
                        else
                        {
                            strBul.Append(" ");
                        }
                        // Quantity and amount are not padded, only separated by single spaces, so
                        // those two columns line up only when the values have the same width.
                        strBul.Append(" ");
                        strBul.Append(salesVolume[i].quality);
                        strBul.Append(" ");
                        strBul.Append(salesVolume[i].amount + "\r\n");
                    }
            }
            else
            {

                // An empty result list prints eight blank lines instead of rows.
                strBul.Append(" \r\n");
                strBul.Append(" \r\n");
                strBul.Append(" \r\n");
                strBul.Append(" \r\n");
                strBul.Append(" \r\n");
                strBul.Append(" \r\n");
                strBul.Append(" \r\n");
                strBul.Append(" \r\n");
            }
            strBul.Append("  --------------------------------\r\n");
            // The two totals are printed exactly as the caller passes them in; nothing is summed
            // from the rows here.
            strBul.Append("  数量合计:" + qualityTotal + "\r\n");
            strBul.Append("  金额合计:" + amountTotal + "\r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            string str = strBul.ToString();
            return str;
        }


        /// <summary>
        /// 交款小票打印
        /// </summary>
        /// <param name="store"></param>
        /// <param name="Cashier"></param>
        /// <param name="billList"></param>
        /// <param name="total"></param>
        /// <returns></returns>
        public static string PaymentPrintTemp(string store, string Cashier, List<Model.CheckoutModel.CheckoutItem> billList, string total)
        {
            // Builds the payment handover ticket, which lists each payment method and its amount,
            // then the caller-supplied total. Unlike the settlement and top-up builders it does
            // not call BeginPrint.
            StringBuilder strBul = new StringBuilder();
            string curDate = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Day.ToString();
            string curTime = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Day.ToString() + " " + DateTime.Now.ToLongTimeString().ToString();
            strBul.Append("  门店名称：" + store + "\r\n");
            strBul.Append("  查询日期：" + curDate + "\r\n");
            strBul.Append("  收银员：" + Cashier + "\r\n");
            strBul.Append("  支付方式        金额\r\n");
            strBul.Append("  -----------------------------------\r\n");
            if (billList.Count > 0)
            {
                for (int i = 0; i < billList.Count; i++)
                {
                    string PaymentMethod = billList[i].paymentMethod.ToString();

                    // The same byte-based measure as the settlement ticket is used here, so
                    // payment names line up on a 16 byte-column grid.
                    byte[] proNameStrLength = System.Text.Encoding.Default.GetBytes(PaymentMethod);
                    int proNm = proNameStrLength.Length;
                    strBul.Append("  " + PaymentMethod);
                    // Names up to 16 bytes are padded to 16 columns, and longer ones get a single
                    // space, so the amount column shifts right for that row.
                    if (proNm <= 16)
                    {
                        for (int k = 0; k < 16 - proNm; k++)
                            strBul.Append(" ");
                    }
                    else
                        strBul.Append(" ");
                    strBul.Append(billList[i].totalMoney.ToString() + "\r\n");

                }
            }
            else
            {
                // An empty payment list prints eight blank lines in place of rows.
                strBul.Append(" \r\n");
                strBul.Append(" \r\n");
                strBul.Append(" \r\n");
                strBul.Append(" \r\n");
                strBul.Append(" \r\n");
                strBul.Append(" \r\n");
                strBul.Append(" \r\n");
                strBul.Append(" \r\n");
            }
            strBul.Append("  -----------------------------------\r\n");
            // The total is printed after a fixed run of spaces and is not aligned by measuring, so
            // it lines up with the row amounts only by chance.
            strBul.Append("  合计:           " + total + "\r\n");
            strBul.Append("  操作员:" + Cashier + "\r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            string str = strBul.ToString();
            return str;
        }

        /// <summary>
        /// Api方式打印
        /// 门店名称：$storeName$
        /// 门店编码：$storeCode$
        /// 收银员：$operator$
        /// 交易时间：$transDate$
        /// 打印时间：$printTime$
        /// 卡号：$cardNumber$
        /// 充值方式：$chargeType$
        /// 充值金额：$totalMoney$
        /// 交易结果：充值成功！
        /// 实收金额：$realMoney$
        /// 客服电话：$serTelNumber$
        /// </summary>
        /// <returns></returns>
        public static string RechargeTemp(string dealDate, string cardId, string rechargeMode, string rechargeMoney, string realMoney,bool printAgain)
        {
            // phoneNum and cashierId are class-level fields that this method overwrites from
            // UserLoginModel on every call, with null replaced by an empty string. The store name
            // and code on the ticket come from the fields productStoreName and storeId, which this
            // method reads but does not set.
            phoneNum = UserLoginModel.PRINT_TEL == null ? "" : UserLoginModel.PRINT_TEL;
            cashierId = UserLoginModel.PARTY_ID == null ? "" : UserLoginModel.PARTY_ID;
            StringBuilder strBul = new StringBuilder();
            string printTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // A reprint adds a marker line at the top; the rest of the ticket is identical to the
            // first print.
            if (printAgain == true)
            {
                strBul.Append("               (重打印)\r\n");
            }
            strBul.Append("             请妥善保管\r\n");
            strBul.Append("  \r\n");
            strBul.Append("  门店名称：" + productStoreName + "\r\n");
            strBul.Append("  门店编码：" + storeId + "\r\n");
            strBul.Append("  收银员：" + cashierId + "\r\n");
            // dealDate is the caller's transaction time, while printTime is taken from
            // DateTime.Now, so a reprint shows the original transaction time with a new print
            // time.
            strBul.Append("  交易时间：" + dealDate + "\r\n");
            strBul.Append("  打印时间：" + printTime + "\r\n");
            strBul.Append("  卡号：" + cardId + "\r\n");
            strBul.Append("  充值方式：" + rechargeMode + "\r\n");
            strBul.Append("  充值金额：" + rechargeMoney + "\r\n");
            // The success text is fixed; this method prints it whatever values it receives and
            // never checks the outcome of the top-up.
            strBul.Append("  交易结果：充值成功！\r\n");
            strBul.Append("  实收金额：" + realMoney + "\r\n");
            strBul.Append("  客服电话：" + phoneNum + "\r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            strBul.Append(" \r\n");
            string str = strBul.ToString();
            // BeginPrint(8) is called only after the text is complete, just as in the settlement
            // ticket.
            BeginPrint(8);
            return str;
        }

        /// <summary>
        ///平台外卖打印小票
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, object> printTakeOutDeliverTicketTemp(Dictionary<string, object> orderHeaderAndUser, List<Dictionary<string, object>> orderItemList, List<Dictionary<string, object>> orderDiscountList, string sumMoney, string totalActivityAmount, string subtractMoney, string receivedMoney, string manualTakeOrdersStatus, string printSmallTicket, string barCode)
        {

            // Any exception is logged and turned into a null result. This includes a required key
            // missing from orderHeaderAndUser or an item dictionary, which makes the indexer throw
            // KeyNotFoundException. Callers therefore see the same null as when printing is
            // switched off.
            try
            {
                // This is a substring test on the print setting. If it matches either phrase,
                // nothing is built, nothing is printed or announced, and null is returned.
                if (printSmallTicket.Contains("只打印客户联") || printSmallTicket.Contains("不打印外卖单")) { 
                    return null;
                }

                Dictionary<string, object> returnMagResult = new Dictionary<string, object>();

                // Every header key read through the indexer is required. Only BUYER_MOBILE and
                // BUYER_TELEPHONE below are checked with ContainsKey and default to an empty
                // string.
                string platformName = StringUtil.toString(orderHeaderAndUser["PLATFORM"]);
                string poiName = StringUtil.toString(orderHeaderAndUser["POI_NAME"]);
                string orderIndex = StringUtil.toString(orderHeaderAndUser["ORDER_INDEX"]);
                string orderReceiveDate = StringUtil.toString(orderHeaderAndUser["EXPECT_SEND_TIME"]);
                string orderDate = StringUtil.toString(orderHeaderAndUser["ORDER_START_TIME"]);
                string orderRemark = StringUtil.toString(orderHeaderAndUser["ORDER_BUYER_REMARK"]);
                string isFavorite = StringUtil.toString(orderHeaderAndUser["IS_FAVORITE"]);
                string buyerFullName = StringUtil.toString(orderHeaderAndUser["BUYER_FULL_NAME"]);
                string buyerMobile = string.Empty;
                if (orderHeaderAndUser.ContainsKey("BUYER_MOBILE"))
                    buyerMobile = StringUtil.toString(orderHeaderAndUser["BUYER_MOBILE"]);
                string buyerTelePhone = string.Empty;
                if (orderHeaderAndUser.ContainsKey("BUYER_TELEPHONE"))
                    buyerTelePhone = StringUtil.toString(orderHeaderAndUser["BUYER_TELEPHONE"]);
                string buyerProvince = StringUtil.toString(orderHeaderAndUser["PROVINCE"]);
                string buyerCity = StringUtil.toString(orderHeaderAndUser["CITY"]);
                string buyerDistrict = StringUtil.toString(orderHeaderAndUser["DISTRICT"]);
                string buyerFullAddress = StringUtil.toString(orderHeaderAndUser["BUYER_FULL_ADDRESS"]);
                string orderPreDeliveryTime = StringUtil.toString(orderHeaderAndUser["ORDER_PRE_DELIVERY_TIME"]);
                string orderPayType = StringUtil.toString(orderHeaderAndUser["ORDER_PAY_TYPE"]);
                string orderAgingType = StringUtil.toString(orderHeaderAndUser["ORDER_AGING_TYPE"]);
                string orderInvoiceTitle = StringUtil.toString(orderHeaderAndUser["ORDER_INVOICE_TITLE"]);
                string orderInvoiceContent = StringUtil.toString(orderHeaderAndUser["ORDER_INVOICE_CONTENT"]);
                string tableName = StringUtil.toString(orderHeaderAndUser["TABLE_NAME"]);
                // Only the exact string "1" selects the cash-on-delivery label. Every other value,
                // including an empty one, prints as online payment.
                if (orderPayType.Equals("1"))
                {
                    orderPayType = "货到付款";
                }
                else
                {
                    orderPayType = "在线支付";
                }

                StringBuilder buyerBuilder = new StringBuilder();
                // Province, city and district are joined in front of the street address with no
                // separators before the address is wrapped further down.
                buyerFullAddress = buyerProvince + buyerCity + buyerDistrict + buyerFullAddress;
                // 客户联信息
                if (!string.IsNullOrEmpty(isFavorite))
                {
                    isFavorite = "收藏门店:" + isFavorite;
                    buyerBuilder.Append("  " + isFavorite + "\r\n");
                }
                // An empty remark still prints its label followed by an extra line break, which
                // leaves a blank line under it.
                if (string.IsNullOrEmpty(orderRemark))
                {
                    orderRemark = "备注:" + "\r\n";
                    buyerBuilder.Append("  " + orderRemark + "\r\n");
                }
                else
                {
                    orderRemark = "备注:" + orderRemark;
                    // Remarks are wrapped every 10 characters, with the row count rounded up. For
                    // example, the label plus a 12-character remark is 15 characters, so 15/10 = 1
                    // with remainder 5 gives 2 rows of 10 and 5 characters.
                    int orderRemarkLength = orderRemark.Length / 10;
                    if (orderRemark.Length % 10 > 0)
                    {
                        orderRemarkLength++;
                    }
                    for (int i = 0; i < orderRemarkLength; i++)
                    {
                        buyerBuilder.Append("  " + new string(orderRemark.Skip(i * 10).Take(10).ToArray()) + "\r\n");
                    }
                }

                if (string.IsNullOrEmpty(orderInvoiceTitle))
                {
                }
                else
                {
                    orderInvoiceTitle = "发票:" + orderInvoiceTitle;
                    // Line breaks are removed before chunking, so an embedded newline cannot make
                    // a row wider or narrower than 10 characters. An empty title prints nothing at
                    // all.
                    orderInvoiceTitle = System.Text.RegularExpressions.Regex.Replace(orderInvoiceTitle, @"[\r\n]", "");
                    int orderInvoiceTitleLength = orderInvoiceTitle.Length / 10;
                    if (orderInvoiceTitle.Length % 10 > 0)
                    {
                        orderInvoiceTitleLength++;
                    }
                    for (int i = 0; i < orderInvoiceTitleLength; i++)
                    {
                        buyerBuilder.Append("  " + new string(orderInvoiceTitle.Skip(i * 10).Take(10).ToArray()) + "\r\n");
                    }
                }

                if (string.IsNullOrEmpty(orderInvoiceContent))
                {
                }
                else
                {
                    orderInvoiceContent = "税号:" + orderInvoiceContent;
                    // The tax number is wrapped into 10-character rows the same way as the invoice
                    // title, and it is skipped entirely when empty.
                    orderInvoiceContent = System.Text.RegularExpressions.Regex.Replace(orderInvoiceContent, @"[\r\n]", "");
                    int orderInvoiceContentLength = orderInvoiceContent.Length / 10;
                    if (orderInvoiceContent.Length % 10 > 0)
                    {
                        orderInvoiceContentLength++;
                    }
                    for (int i = 0; i < orderInvoiceContentLength; i++)
                    {
                        buyerBuilder.Append("  " + new string(orderInvoiceContent.Skip(i * 10).Take(10).ToArray()) + "\r\n");
                    }
                }

                // 打印表头
                List<string> printHeader = new List<string> { "  给配送", "  --------------------------------\r\n" };

              
                // Only an exact match on one platform name gives the ordering header. Otherwise a
                // non-empty orderAgingType sends its order line through PrintTextByPaperWidth
                // instead of adding it to printHeader, so the returned header then has no
                // order-number line. With neither, the delivery header line is added.
                if (platformName == "口碑")
                {
                    printHeader.Add("  **  #" + orderIndex + platformName + "点餐**\r\n");
                }
                else if (orderAgingType != null && orderAgingType != "")
                {
                    if (orderAgingType == "ZITI")
                    {
                        PrintTextByPaperWidth("  **  #" + orderIndex + platformName + "堂食**\r\n",40,60);
                        PrintTextByPaperWidth("  台号:" + tableName + "\r\n",40,60);
                    }
                    else if (orderAgingType == "WAIDAI") {
                        PrintTextByPaperWidth("  **  #" + orderIndex + platformName + "自提**\r\n",40,60);
                    }
                    else{
                        PrintTextByPaperWidth("  **  #" + orderIndex + platformName + "**\r\n",40,60);
                    }
                }
                else
                {
                    printHeader.Add("  **  #" + orderIndex + platformName + "外卖**\r\n");
                }
                // The store name line and everything after it are added to printHeader on every
                // path, including the paths where no order line was added.
                printHeader.Add("     **" + poiName + "**\r\n");
                printHeader.Add("   " + "\r\n");
                // An empty pre-delivery time prints the deliver-immediately line. Otherwise the
                // time is shown on its own line between a lead-in line and a trailing line.
                if (string.IsNullOrEmpty(orderPreDeliveryTime))
                {
                    printHeader.Add("  期望立即送达！" + "\r\n");
                }
                else {
                    printHeader.Add("  期望于" + "\r\n");
                    printHeader.Add("    " + orderPreDeliveryTime + "\r\n");
                    printHeader.Add("                 送达" + "\r\n");
                }
                printHeader.Add("  --------------------------------\r\n");
                printHeader.Add("  下单时间:" + orderDate + "\r\n");
                printHeader.Add("  打印时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n");
                printHeader.Add("  打印模式:手动接单打印小票" + "\r\n");
                printHeader.Add("  --------------------------------\r\n");
                // The customer block built above (favourite, remark, invoice, tax number) becomes
                // the last element of printHeader as one multi-line string.
                printHeader.Add(buyerBuilder.ToString());
                returnMagResult.Add("printHeader", printHeader);

                StringBuilder buyerString = new StringBuilder();

                buyerString.Append("  -----------------------\r\n");

                // Line breaks are removed first so that the 13-character chunking below controls
                // every row of the address.
                buyerFullAddress = System.Text.RegularExpressions.Regex.Replace(buyerFullAddress, @"[\n\r]", "");
                // The address is wrapped every 13 characters. The loop stops once 13 or fewer
                // remain, so a 26-character address prints as two rows of 13 with no empty third
                // row. An empty address prints no row at all.
                if (buyerFullAddress.Length > 13)
                {
                    for (; buyerFullAddress.Length > 13; buyerFullAddress = buyerFullAddress.Substring(13))
                    {
                        buyerString.Append("  " + buyerFullAddress.Substring(0, 13) + "\r\n");
                    }
                }

                if (buyerFullAddress.Length > 0)
                {
                    buyerString.Append("  " + buyerFullAddress + "\r\n");
                }

                // Phone numbers and the name are printed even when empty, which leaves blank
                // indented lines.
                buyerString.Append("  " + buyerMobile + "\r\n");
                buyerString.Append("  " + buyerTelePhone + "\r\n");
                buyerString.Append("  " + buyerFullName + "\r\n");
                buyerString.Append("  -----------------------\r\n");
                returnMagResult.Add("buyerString", buyerString.ToString());

                StringBuilder itemHeader = new StringBuilder();
                itemHeader.Append("  ********************************\r\n");
                itemHeader.Append("  --------------------------------\r\n");
                itemHeader.Append("      品名    数量/重量      金额  \r\n");
                itemHeader.Append("  --------------------------------\r\n");
                returnMagResult.Add("itemHeader", itemHeader.ToString());

                StringBuilder itemBody = new StringBuilder();
                // Each item prints its name rows first, then one row holding the quantity and the
                // line amount. Combo items also print their components with a deeper indent.
                foreach (Dictionary<string, object> orderItem in orderItemList)
                {
                    // FOOD_PROPERTY and UNIT may be null and then add nothing, but SKU_NAME must
                    // not be null, because calling ToString on it would throw and the whole slip
                    // would return null.
                    string itemName = orderItem["SKU_NAME"].ToString() + (orderItem["FOOD_PROPERTY"] == null ? "" : orderItem["FOOD_PROPERTY"].ToString());
                    string skuUnit = orderItem["UNIT"] == null ? "" : orderItem["UNIT"].ToString();
                    // Names are wrapped every 10 characters, and the last chunk (1 to 10
                    // characters) shares its row with the unit.
                    if (itemName.Length > 10)
                    {
                        for (; itemName.Length > 10; itemName = itemName.Substring(10))
                        {
                            itemBody.Append("  " + itemName.Substring(0, 10) + "\r\n");
                        }
                    }

                    // The 15-space indent is written only after a name row. An empty name
                    // therefore leaves the quantity at the start of the line.
                    if (itemName.Length > 0)
                    {
                        itemBody.Append("  " + itemName + "  " + skuUnit + "\r\n");
                        itemBody.Append("               ");
                    }

                    // The quantity is right-aligned in 6 characters and then marked with "*". For
                    // example, "2" gets 5 spaces and then "*2"; quantities of 6 or more characters
                    // get no padding.
                    string number = StringUtil.toString(orderItem["QUANTITY"]);
                    if (number.Length < 6)
                    {
                        for (int k = 0; k < 6 - number.Length; k++)
                        {
                            itemBody.Append(" ");
                        }
                        itemBody.Append("*").Append(number);
                    }
                    else
                    {
                        itemBody.Append("*").Append(number);
                    }
                    itemBody.Append("   ");

                    // The amount is unit price times quantity, formatted with two decimals and
                    // right-aligned in 8 characters. For example, 12.5 × 2 gives "25.00", which is
                    // padded with 3 spaces.
                    string priceString = (Convert.ToDouble(orderItem["PRICE"]) * Convert.ToDouble(orderItem["QUANTITY"])).ToString("F2");
                    if (priceString.Length < 8)
                    {
                        for (int k = 0; k < 8 - priceString.Length; k++)
                        {
                            itemBody.Append(" ");
                        }
                        itemBody.Append(priceString);

                    }
                    else
                    {
                        itemBody.Append(priceString);
                    }
                    itemBody.Append(" " + "\r\n");

                    // 套餐明细
                    if (orderItem["ITEM_TYPE"].ToString() == "1")
                    {
                        // Only ITEM_TYPE "1" reads DETAILS, which must hold a JSON array of
                        // objects. Its component keys are camelCase (skuName, quantity, price),
                        // unlike the uppercase item keys.
                        List<JObject> detailList = JsonConvert.DeserializeObject<List<JObject>>(orderItem["DETAILS"].ToString());
                        foreach (JObject detail in detailList)
                        {
                            // Components use the same 10-character wrapping as items but a 4-space
                            // indent. The JObject indexer returns null for a missing foodProperty
                            // or unit key, so those two are optional.
                            string detailName = detail["skuName"].ToString() + (detail["foodProperty"] == null ? "" : detail["foodProperty"].ToString());
                            string detailUnit = detail["unit"] == null ? "" : detail["unit"].ToString();
                            if (detailName.Length > 10)
                            {
                                for (; detailName.Length > 10; detailName = detailName.Substring(10))
                                {
                                    itemBody.Append("    " + detailName.Substring(0, 10) + "\r\n");
                                }
                            }

                            if (detailName.Length > 0)
                            {
                                itemBody.Append("    " + detailName + "  " + detailUnit + "\r\n");
                                itemBody.Append("               ");
                            }

                            string detailNumber = StringUtil.toString(detail["quantity"]);
                            if (detailNumber.Length < 6)
                            {
                                for (int k = 0; k < 6 - detailNumber.Length; k++)
                                {
                                    itemBody.Append(" ");
                                }
                                itemBody.Append("*").Append(detailNumber);
                            }
                            else
                            {
                                itemBody.Append("*").Append(detailNumber);
                            }
                            itemBody.Append("   ");

                            // Component amounts are also price times quantity in F2 format,
                            // right-aligned in 8 characters like the item rows.
                            string detailPrice = (Convert.ToDouble(detail["price"]) * Convert.ToDouble(detail["quantity"])).ToString("F2");
                            if (detailPrice.Length < 8)
                            {
                                for (int k = 0; k < 8 - detailPrice.Length; k++)
                                {
                                    itemBody.Append(" ");
                                }
                                itemBody.Append(detailPrice);
                            }
                            else
                            {
                                itemBody.Append(detailPrice);
                            }
                            itemBody.Append(" " + "\r\n");
                        }
                    }
                }
                returnMagResult.Add("itemBody", itemBody.ToString());

                StringBuilder otherString = new StringBuilder();
                otherString.Append("  ---------------其它-------------\r\n");
                // The fee line is printed when the value is non-empty and does not equal the
                // string "0". Each fee is left-padded to 10 characters after a fixed label.
                if (UtilValidate.isNotEmpty(orderHeaderAndUser["ORDER_FREIGHT_MONEY"]) && !"0".Equals(orderHeaderAndUser["ORDER_FREIGHT_MONEY"]))
                {
                    otherString.Append("  配送费                " + StringUtil.toString(orderHeaderAndUser["ORDER_FREIGHT_MONEY"]).PadLeft(10, ' ') + "\r\n");
                }
                if (UtilValidate.isNotEmpty(orderHeaderAndUser["PACKAGING_MONEY"]) && !"0".Equals(orderHeaderAndUser["PACKAGING_MONEY"]))
                {
                    otherString.Append("  包装费                " + StringUtil.toString(orderHeaderAndUser["PACKAGING_MONEY"]).PadLeft(10, ' ') + "\r\n");
                }

                // Each discount prints its bracketed name followed by its price left-padded to 5
                // characters. Where the price lands depends on the length of the name.
                if (UtilValidate.isNotEmpty(orderDiscountList))
                {
                    foreach (Dictionary<string, object> orderDiscount in orderDiscountList)
                    {
                        String discountName = orderDiscount["DISCOUNT_CODE"].ToString();
                        String discountPrice = orderDiscount["DISCOUNT_PRICE"].ToString();
                        // A name of up to 15 characters is bracketed with no line break, so the
                        // price follows on the same line.
                        if (discountName.Length <= 15)
                        {
                            otherString.Append("[" + StringUtil.toString(discountName) + "]");

                        }
                        else if (discountName.Length > 15 && discountName.Length <= 30)
                        {

                            String str = discountName;

                            // Names of 16 to 30 characters are split after the 10th character. For
                            // example, a 20-character name prints 10 characters, then an indented
                            // row of the other 10 followed by "]", and the price continues on that
                            // second row.
                            String str1 = str.Substring(0, 10);
                            String str2 = discountName.Substring(10, discountName.ToString().Length - 10);
                            otherString.Append("[" + StringUtil.toString(str1) + "\r\n");
                            otherString.Append("  " + StringUtil.toString(str2) + "]");
                        }
                        else if (discountName.Length > 30 && discountName.Length <= 40)
                        {
                            // Names of 31 to 40 characters split the same way, but the row ends
                            // after "]", so the price starts a new line.
                            String str = discountName;

                            String str1 = str.Substring(0, 10);
                            String str2 = discountName.Substring(10, discountName.ToString().Length - 10);
                            otherString.Append("[" + StringUtil.toString(str1) + "\r\n");
                            otherString.Append("  " + StringUtil.toString(str2) + "]" + "\r\n");

                        }
                        else
                        {

                            // Names longer than 40 characters stay on one bracketed line, and the
                            // price goes on the next line.
                            otherString.Append("[" + StringUtil.toString(discountName) + "]" + "\r\n");
                        }
                        otherString.Append(StringUtil.toString(discountPrice).PadLeft(5, ' ') + "\r\n");
                    }

                }
                // The discount total is the caller's totalActivityAmount, printed as given and not
                // summed from the rows above.
                otherString.Append("  优惠合计:               " + totalActivityAmount + "\r\n");
                otherString.Append("  ********************************\r\n");
                returnMagResult.Add("otherString", otherString.ToString());

                StringBuilder payString = new StringBuilder();
                // sumMoney must parse as a number or the whole slip returns null. The label and
                // amount are right-aligned to 22 characters, so "35" becomes a 10-character string
                // and gets 12 leading spaces.
                string str3 = "商品价格:" + (Convert.ToDouble(sumMoney).ToString("F2"));
                if (str3.Length < 22)
                {
                    for (int k = 0; k < 22 - str3.Length; k++)
                    {
                        payString.Append(" ");
                    }
                }
                payString.Append(str3 + "\r\n");

                // Padding is worked out on the label and amount together, measured to 16
                // characters. For example, with the online-payment label and 28.5 the measured
                // text is 10 characters, so 6 spaces go in front; the yuan suffix is not counted.
                StringBuilder payMoneyString = new StringBuilder("(" + orderPayType + ")" + StringUtil.toString(orderHeaderAndUser["ORDER_BUYER_PAYABLE_MONEY"]));
                if (payMoneyString.Length < 16)
                {
                    for (int k = 0; k < 16 - payMoneyString.Length; k++)
                    {
                        payString.Append(" ");
                    }
                }
                payString.Append("(" + orderPayType + ")");
                payString.Append(StringUtil.toString(orderHeaderAndUser["ORDER_BUYER_PAYABLE_MONEY"]) + "元\r\n");

                payString.Append(" \r\n");
                //  打印条码
                payString.Append(" \r\n");

                 
                // The barcode is printed only when barCode is exactly "打印", both version values
                // are non-empty and equal, and the version is one of the listed strings. In every
                // other case payString simply ends after its blank lines.
                if (barCode == "打印")
                {
                    if (!string.IsNullOrEmpty(AttrationItem.cDllVersion) && !string.IsNullOrEmpty(AttrationItem.posDllVersion))
                    {
                        if (AttrationItem.cDllVersion == AttrationItem.posDllVersion)
                        {
                            if (AttrationItem.posDllVersion.Equals("1.0.1.42") || AttrationItem.posDllVersion.Equals("1.0.1.42_REL")
                                || AttrationItem.posDllVersion.Equals("2.0.1.1") || AttrationItem.posDllVersion.Equals("2.0.1.1_REL")
                                || AttrationItem.posDllVersion.Equals("3, 0, 0, 22") || AttrationItem.posDllVersion.Equals("3, 0, 0, 22_REL")
                                || AttrationItem.posDllVersion.Equals("1.0.0.2") || AttrationItem.posDllVersion.Equals("1.0.0.2_REL")
                                || AttrationItem.posDllVersion.Equals("10.20.6.9") || AttrationItem.posDllVersion.Equals("10.20.6.9_REL") || AttrationItem.posDllVersion.Equals("1.0.1.41") || AttrationItem.posDllVersion.Equals("1.0.1.41_REL"))
                            {
                                payString.Append(" \r\n");

                                // The text built so far is handed to PrintTextByPaperWidth before
                                // the barcode call, so it comes out ahead of the barcode. The
                                // order id text appended afterwards goes only into the returned
                                // payString.
                                PrintTextByPaperWidth(payString.ToString(), 24, 60);
                                // PLAT_ORDER_ID is required here. A missing key or null value
                                // throws, and the method then returns null without calling
                                // BeginPrint or printWaiMai.
                                doNotPrintTakeBarCode("zy\\TAKE", orderHeaderAndUser["PLAT_ORDER_ID"].ToString());

                                payString.Append(" \r\n");
                                payString.Append("  " + orderHeaderAndUser["PLAT_ORDER_ID"].ToString());
                                logger.Debug("printTakeOutDeliverTicketTemp打印条形码成功：" + orderHeaderAndUser["PLAT_ORDER_ID"].ToString());
                            }
                        }
                    }
                }
                // payString is stored in the result only after the barcode step, so it includes
                // the order id lines whenever the barcode branch ran.
                returnMagResult.Add("payString", payString.ToString());
                // BeginPrint(8) runs after every section has been stored, and before the
                // announcement call below.
                BeginPrint(8);

                //外卖小票播报
                if (platformName.Contains("饿了么"))
                {
                    // The platform name is overwritten with a short code for printWaiMai. The
                    // tests are substring matches run in order, so the first keyword found wins,
                    // and a name matching none of them is passed on unchanged.
                    platformName = "eleme";
                }
                else if (platformName.Contains("美团"))
                {
                    platformName = "meituan";
                }
                else if (platformName.Contains("小程序"))
                {
                    platformName = "qimai";
                }
                else if (platformName.Contains("京东"))
                {
                    platformName = "jdhome";
                }
                else if (platformName.Contains("抖音"))
                {
                    platformName = "douyin";
                }
                // The announcement is made for every slip that reaches this point, whether or not
                // a barcode was printed.
                printWaiMai(orderHeaderAndUser["PLAT_ORDER_ID"].ToString(), platformName);


                // The dictionary holds the six named sections; printHeader is a List<string> and
                // the other five are single strings.
                return returnMagResult;

            }
            catch (Exception e)
            {
                // The full exception text is logged, and the caller only receives null, which is
                // the same result as a slip suppressed by the print setting.
                logger.Error("PrintTicket printTakeOutDeliverTicketTemp catch:" + e.ToString());

                return null;
            }
        }

    }
}
