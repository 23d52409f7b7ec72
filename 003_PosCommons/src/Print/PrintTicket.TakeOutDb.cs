/*
 * Writes a takeaway receipt section by section through PrintTextByPaperWidth, then starts the
 * print job and passes the order on to printWaiMai. Header fields are first copied from the order
 * dictionary into local strings. printSmallTicket then selects the courier copy, the customer copy
 * or both, and each copy is built from the same item, fee and discount lists. barCode can add a
 * barcode block. Only the return value of the last send, a block of trailing blank lines, decides
 * whether BeginPrint runs. The static isPrint flag makes concurrent calls wait in one-second
 * steps, up to 60 times, for each other.
 */
using Newtonsoft.Json.Linq;
using NLog;
using PosCommons.CommonMethod;
using PosCommons.Model.UserModel;
using PosCommons.UI;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace PosCommons.Print
{
    /// <summary>
    /// 打印小票
    /// </summary>
    public partial class PrintTicket
    {
        /// <summary>
        /// 打印外卖小票(新)
        /// </summary>
        /// <param name="orderHeaderAndUser"></param>
        /// <param name="orderItemList"></param>
        public static void printTakeOutDbTicket(Dictionary<string, Object> orderHeaderAndUser,
            List<Dictionary<string, Object>> orderItemList, List<Dictionary<string, Object>> orderDiscountList, string sumMoney, string totalActivityAmount,
            string subtractMoney, string receivedMoney, string manualTakeOrdersStatus, string printSmallTicket, string barCode)
        {
            // All work runs inside one try. Any exception, such as a missing dictionary key,
            // malformed DETAILS JSON or a non-numeric sumMoney, ends the method in the catch,
            // which only logs it and clears isPrint; no message box is shown on that path.
            try
            {
                // This value returns before anything is sent and before isPrint is touched. The
                // other values are tested with Contains further down, so a value that names
                // neither copy prints no copy but still sends the trailing block and runs the
                // print-start loop.
                if (printSmallTicket == "不打印外卖单")
                {
                    return;
                }
                // Every header field is read the same way: a missing key and a null value both
                // become an empty string, so later checks only test for empty.
                // ORDER_FREIGHT_MONEY, PACKAGING_MONEY, ORDER_BUYER_PAYABLE_MONEY, and
                // PLAT_ORDER_ID in the barcode branch are indexed directly later, so those keys
                // must exist.
                string platForm = orderHeaderAndUser.ContainsKey("PLATFORM") ? (orderHeaderAndUser["PLATFORM"] == null ? "" : orderHeaderAndUser["PLATFORM"].ToString()) : "";
                string poiName = orderHeaderAndUser.ContainsKey("POI_NAME") ? (orderHeaderAndUser["POI_NAME"] == null ? "" : orderHeaderAndUser["POI_NAME"].ToString()) : "";
                string orderIndex = orderHeaderAndUser.ContainsKey("ORDER_INDEX") ? (orderHeaderAndUser["ORDER_INDEX"] == null ? "" : orderHeaderAndUser["ORDER_INDEX"].ToString()) : "";
                string expectSendTime = orderHeaderAndUser.ContainsKey("EXPECT_SEND_TIME") ? (orderHeaderAndUser["EXPECT_SEND_TIME"] == null ? "" : orderHeaderAndUser["EXPECT_SEND_TIME"].ToString()) : "";
                string orderStartTime = orderHeaderAndUser.ContainsKey("ORDER_START_TIME") ? (orderHeaderAndUser["ORDER_START_TIME"] == null ? "" : orderHeaderAndUser["ORDER_START_TIME"].ToString()) : "";
                string orderRemark = orderHeaderAndUser.ContainsKey("ORDER_BUYER_REMARK") ? (orderHeaderAndUser["ORDER_BUYER_REMARK"] == null ? "" : orderHeaderAndUser["ORDER_BUYER_REMARK"].ToString()) : "";
                string isFavorite = orderHeaderAndUser.ContainsKey("IS_FAVORITE") ? (orderHeaderAndUser["IS_FAVORITE"] == null ? "" : orderHeaderAndUser["IS_FAVORITE"].ToString()) : "";
                string orderFullName = orderHeaderAndUser.ContainsKey("BUYER_FULL_NAME") ? (orderHeaderAndUser["BUYER_FULL_NAME"] == null ? "" : orderHeaderAndUser["BUYER_FULL_NAME"].ToString()) : "";
                string orderMobile = orderHeaderAndUser.ContainsKey("BUYER_MOBILE") ? (orderHeaderAndUser["BUYER_MOBILE"] == null ? "" : orderHeaderAndUser["BUYER_MOBILE"].ToString()) : "";
                string orderTelePhone = orderHeaderAndUser.ContainsKey("BUYER_TELEPHONE") ? (orderHeaderAndUser["BUYER_TELEPHONE"] == null ? "" : orderHeaderAndUser["BUYER_TELEPHONE"].ToString()) : "";
                string orderPayType = orderHeaderAndUser.ContainsKey("ORDER_PAY_TYPE") ? (orderHeaderAndUser["ORDER_PAY_TYPE"] == null ? "" : orderHeaderAndUser["ORDER_PAY_TYPE"].ToString()) : "";
                string province = orderHeaderAndUser.ContainsKey("PROVINCE") ? (orderHeaderAndUser["PROVINCE"] == null ? "" : orderHeaderAndUser["PROVINCE"].ToString()) : "";
                string city = orderHeaderAndUser.ContainsKey("CITY") ? (orderHeaderAndUser["CITY"] == null ? "" : orderHeaderAndUser["CITY"].ToString()) : "";
                string district = orderHeaderAndUser.ContainsKey("DISTRICT") ? (orderHeaderAndUser["DISTRICT"] == null ? "" : orderHeaderAndUser["DISTRICT"].ToString()) : "";
                string buyerAddress = orderHeaderAndUser.ContainsKey("BUYER_FULL_ADDRESS") ? (orderHeaderAndUser["BUYER_FULL_ADDRESS"] == null ? "" : orderHeaderAndUser["BUYER_FULL_ADDRESS"].ToString()) : "";
                // orderAging picks the title and the expected-time wording below. "ZITI" and
                // "WAIDAI" get their own titles, any other non-empty value is printed bare, and an
                // empty value means plain takeaway.
                string orderAging = orderHeaderAndUser.ContainsKey("ORDER_AGING_TYPE") ? (orderHeaderAndUser["ORDER_AGING_TYPE"] == null ? "" : orderHeaderAndUser["ORDER_AGING_TYPE"].ToString()) : "";
                string invoiceName = orderHeaderAndUser.ContainsKey("ORDER_INVOICE_TITLE") ? (orderHeaderAndUser["ORDER_INVOICE_TITLE"] == null ? "" : orderHeaderAndUser["ORDER_INVOICE_TITLE"].ToString()) : "";
                string invoiceId = orderHeaderAndUser.ContainsKey("ORDER_INVOICE_CONTENT") ? (orderHeaderAndUser["ORDER_INVOICE_CONTENT"] == null ? "" : orderHeaderAndUser["ORDER_INVOICE_CONTENT"].ToString()) : "";
                string tableName = orderHeaderAndUser.ContainsKey("TABLE_NAME") ? (orderHeaderAndUser["TABLE_NAME"] == null ? "" : orderHeaderAndUser["TABLE_NAME"].ToString()) : "";

                // Only the exact string "1" maps to 货到付款. Every other value, including an empty or
                // missing field, is printed as 在线支付.
                if (orderPayType.Equals("1"))
                {
                    orderPayType = "货到付款";
                }
                else
                {
                    orderPayType = "在线支付";
                }
                // An empty ORDER_PRE_DELIVERY_TIME makes the courier copy print the "immediately"
                // wording instead of a time block.
                string orderPreSendTime = orderHeaderAndUser.ContainsKey("ORDER_PRE_DELIVERY_TIME") ? (orderHeaderAndUser["ORDER_PRE_DELIVERY_TIME"] == null ? "" : orderHeaderAndUser["ORDER_PRE_DELIVERY_TIME"].ToString()) : "";
                string orderIds = orderHeaderAndUser.ContainsKey("PLAT_ORDER_ID") ? (orderHeaderAndUser["PLAT_ORDER_ID"] == null ? "" : orderHeaderAndUser["PLAT_ORDER_ID"].ToString()) : "";

                // first collects the favourite, remark, invoice and tax-id lines, which are
                // printed on the courier copy only. second collects that copy's item lines.
                StringBuilder first = new StringBuilder();
                StringBuilder second = new StringBuilder();

                // Province, city and district are joined to the street address with no separator,
                // so they print run together before the address is wrapped.
                buyerAddress = province + city + district + buyerAddress;
                // The favourite-store line is added only when IS_FAVORITE has a value.
                if (!string.IsNullOrEmpty(isFavorite))
                {
                    isFavorite = "收藏门店:" + isFavorite;
                    first.Append("  " + isFavorite + "\r\n");
                }
                // An empty remark still prints the 备注: label followed by a blank line, because the
                // label already ends in a line break and another one is appended.
                if (string.IsNullOrEmpty(orderRemark))
                {
                    orderRemark = "备注:\r\n";
                    first.Append("  " + orderRemark + "\r\n");
                }
                else
                {
                    orderRemark = "备注:" + orderRemark;
                    orderRemark = Regex.Replace(orderRemark, @"[\r\n]", "");//去除字符串中换行
                    // Line breaks are removed first so the text can be sliced as one flat line;
                    // the row count is a ceiling division by 10. Example: the label plus 12 remark
                    // characters is 15 characters, 15 / 10 = 1 with remainder 5, so two rows of 10
                    // and 5 characters, each indented two spaces.
                    int orderInvoiceRow = orderRemark.Length / 10;
                    if (orderRemark.Length % 10 > 0)
                    {
                        orderInvoiceRow++;//有余数行
                    }
                    for (int i = 0; i < orderInvoiceRow; i++)
                    {
                        first.Append("  " + new string(orderRemark.Skip(i * 10).Take(10).ToArray()) + "\r\n");
                    }
                }
                //发票名称
                if (string.IsNullOrEmpty(invoiceName))
                {
                    //不打印发票
                }
                else
                {
                    // The invoice title uses the same 10-character wrapping as the remark. Nothing
                    // at all is printed when ORDER_INVOICE_TITLE is empty.
                    invoiceName = "发票:" + invoiceName;
                    invoiceName = Regex.Replace(invoiceName, @"[\r\n]", "");//去除字符串中换行
                    int orderInvoiceRow = invoiceName.Length / 10;
                    if (invoiceName.Length % 10 > 0)
                    {
                        orderInvoiceRow++;//有余数行
                    }
                    for (int i = 0; i < orderInvoiceRow; i++)
                    {
                        first.Append("  " + new string(invoiceName.Skip(i * 10).Take(10).ToArray()) + "\r\n");
                    }
                }
                //税号
                if (string.IsNullOrEmpty(invoiceId))
                {
                    //不打印发票
                }
                else
                {
                    // The tax id is wrapped the same way and is left out when
                    // ORDER_INVOICE_CONTENT is empty.
                    invoiceId = "税号:" + invoiceId;
                    invoiceId = Regex.Replace(invoiceId, @"[\r\n]", "");//去除字符串中换行
                    int orderInvoiceRow = invoiceId.Length / 10;
                    if (invoiceId.Length % 10 > 0)
                    {
                        orderInvoiceRow++;//有余数行
                    }
                    for (int i = 0; i < orderInvoiceRow; i++)
                    {
                        first.Append("  " + new string(invoiceId.Skip(i * 10).Take(10).ToArray()) + "\r\n");
                    }
                }
                StringBuilder buyerInfo = new StringBuilder();
                //给配送的小票
                if (printSmallTicket.Contains("只打印配送联") || printSmallTicket.Contains("正常打印外卖单"))
                {
                    // The courier copy runs when printSmallTicket contains "只打印配送联" or "正常打印外卖单".
                    // For "koubei" or "口碑", the heading carries the orderAging text and is left
                    // out entirely when orderAging is empty. Every other platform gets the plain
                    // 给配送 heading.
                    if (platForm == "koubei" || platForm == "口碑")
                    {
                        if (!string.IsNullOrEmpty(orderAging))
                            PrintTextByPaperWidth("  给配送" + orderAging + "\r\n", 40, 60);
                    }
                    else
                        PrintTextByPaperWidth("  给配送\r\n", 40, 60);
                    PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
                    // Only the Chinese name "口碑" gets the 点餐 title; "koubei" falls through to the
                    // orderAging checks like any other platform. Example: orderIndex "12" on 口碑
                    // prints " #12口碑点餐".
                    if (platForm == "口碑")
                    {
                        PrintTextByPaperWidth(" #" + orderIndex + platForm + "点餐\r\n", 50, 60);
                    }
                    else
                    {
                        // "ZITI" prints 堂食 plus a table line from TABLE_NAME, which may be empty.
                        // "WAIDAI" prints 自提. Any other non-empty value prints just the number and
                        // platform, and an empty orderAging prints 外卖.
                        if (orderAging != null && orderAging != "")
                        {
                            if (orderAging == "ZITI")
                            {
                                PrintTextByPaperWidth(" #" + orderIndex + platForm + "堂食\r\n", 50, 60);
                                PrintTextByPaperWidth("  台号:" + tableName + "\r\n", 50, 60);
                            }
                            else if (orderAging == "WAIDAI")
                            {
                                PrintTextByPaperWidth(" #" + orderIndex + platForm + "自提\r\n", 50, 60);
                            }
                            else
                            {
                                PrintTextByPaperWidth(" #" + orderIndex + platForm + "\r\n", 50, 60);
                            }
                        }
                        else
                        {
                            PrintTextByPaperWidth(" #" + orderIndex + platForm + "外卖\r\n", 50, 60);
                        }
                    }
                    PrintTextByPaperWidth("     **" + poiName + "**\r\n", 24, 60);
                    PrintTextByPaperWidth("   \r\n", 40, 60);
                    // With no pre-delivery time, "ZITI" asks for immediate pickup and every other
                    // case, including an empty orderAging, asks for immediate delivery.
                    if (string.IsNullOrEmpty(orderPreSendTime))
                    {
                        if (orderAging != null && orderAging != "")
                        {
                            if (orderAging == "ZITI")
                            {
                                PrintTextByPaperWidth("  期望立即取餐！\r\n", 40, 60);
                            }
                            else
                            {
                                PrintTextByPaperWidth("  期望立即送达！\r\n", 40, 60);
                            }
                        }
                        else
                        {
                            PrintTextByPaperWidth("  期望立即送达！\r\n", 40, 60);
                        }
                    }
                    else
                    {
                        // With a time, the copy prints 期望于, then the time on its own line, then 取餐
                        // for "ZITI" or 送达 otherwise, using the same rule as the no-time case.
                        PrintTextByPaperWidth("  期望于\r\n", 40, 60);
                        PrintTextByPaperWidth("    " + orderPreSendTime + "\r\n", 28, 60);
                        if (orderAging != null && orderAging != "")
                        {
                            if (orderAging == "ZITI")
                            {
                                PrintTextByPaperWidth("                 取餐\r\n", 40, 60);
                            }
                            else
                            {
                                PrintTextByPaperWidth("                 送达\r\n", 40, 60);
                            }
                        }
                        else
                        {
                            PrintTextByPaperWidth("                 送达\r\n", 40, 60);
                        }
                    }
                    PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
                    PrintTextByPaperWidth("  下单时间:" + orderStartTime + "\r\n", 24, 60);
                    // The print time comes from the local clock when this line is built, not from
                    // the order data.
                    PrintTextByPaperWidth("  打印时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n", 24, 60);
                    PrintTextByPaperWidth("  打印模式:手动接单打印小票\r\n", 24, 60);
                    // The platform order id appears as text only on the courier copy; the customer
                    // copy shows it only through the optional barcode block.
                    PrintTextByPaperWidth("  订单号:" + orderIds + "\r\n", 24, 60);
                    PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
                    // The remark, invoice and tax-id block collected earlier goes out in one call,
                    // after the header and before the buyer details.
                    PrintTextByPaperWidth(first.ToString(), 40, 60);
                    StringBuilder buyerInfos = new StringBuilder();
                    buyerInfos.Append("  -------------------------------\r\n");
                    //截取后面的地址
                    buyerAddress = Regex.Replace(buyerAddress, @"[\n\r]", "");//去除字符串中换行
                    // After line breaks are removed, 10-character slices are cut while more than
                    // 10 characters remain, and the rest becomes the last line. Example: 23
                    // characters give lines of 10, 10 and 3. Exactly 10 characters print as one
                    // line, and an empty address prints no line.
                    if (buyerAddress.Length > 10)
                    {
                        while (buyerAddress.Length > 10)
                        {
                            buyerInfos.Append("  " + buyerAddress.Substring(0, 10) + "\r\n");
                            buyerAddress = buyerAddress.Substring(10);
                        }
                    }
                    if (buyerAddress.Length > 0)
                    {
                        buyerInfos.Append("  " + buyerAddress + "\r\n");
                    }
                    // Mobile, telephone and name each get their own line even when empty, so the
                    // buyer block always has these three rows between its separators.
                    buyerInfos.Append("  " + orderMobile + "\r\n");
                    buyerInfos.Append("  " + orderTelePhone + "\r\n");
                    buyerInfos.Append("  " + orderFullName + "\r\n");
                    buyerInfos.Append("  -------------------------------\r\n");
                    PrintTextByPaperWidth(buyerInfos.ToString(), 40, 60);
                    StringBuilder orderItemsFirstHead = new StringBuilder();
                    orderItemsFirstHead.Append(" \r\n");
                    orderItemsFirstHead.Append("  ********************************\r\n");
                    orderItemsFirstHead.Append("  --------------------------------" + "\r\n");
                    // This column header names the three columns that the padding of the item
                    // lines below is laid out against.
                    orderItemsFirstHead.Append("      品名    数量/重量      金额  " + "\r\n");
                    orderItemsFirstHead.Append("  --------------------------------" + "\r\n");
                    PrintTextByPaperWidth(orderItemsFirstHead.ToString(), 24, 60);
                    //打印第二步   打印商品信息

                    foreach (Dictionary<string, Object> dictionary in orderItemList)
                    {
                        // Each item dictionary must hold SKU_NAME, FOOD_PROPERTY, UNIT, QUANTITY,
                        // PRICE and ITEM_TYPE, because indexing a missing key throws and ends the
                        // whole print. FOOD_PROPERTY and UNIT may be null. The property text is
                        // joined straight onto the name before wrapping.
                        string skuName = dictionary["SKU_NAME"].ToString() + (dictionary["FOOD_PROPERTY"] == null ? "" : dictionary["FOOD_PROPERTY"].ToString());
                        string unit = dictionary["UNIT"] == null ? "" : dictionary["UNIT"].ToString();
                        // Wrapping always leaves a last chunk of 1 to 10 characters, and that
                        // chunk carries the unit. Example: a 20-character name prints 10
                        // characters, then the other 10 with the unit. The five-space indent that
                        // follows starts the quantity line.
                        if (skuName.Length > 10)
                        {
                            while (skuName.Length > 10)
                            {
                                second.Append("  " + skuName.Substring(0, 10) + "\r\n");
                                skuName = skuName.Substring(10);
                            }
                        }
                        if (skuName.Length > 0)
                        {
                            second.Append("  " + skuName + "  " + unit + "\r\n");
                            second.Append("     ");
                        }
                        // The quantity is right-aligned by adding two spaces for each character it
                        // is short of 6. Example: "2" is 5 short, so 10 spaces precede "*2"; a
                        // value of 6 or more characters gets no padding.
                        string quantity = StringUtil.toString(dictionary["QUANTITY"]);
                        if (quantity.Length < 6)
                        {
                            for (int i = 0; i < (6 - quantity.Length); i++)
                            {
                                second.Append("  ");
                            }
                            second.Append("*").Append(quantity);
                        }
                        else
                        {
                            second.Append("*").Append(quantity);
                        }
                        second.Append(" ");
                        // The line amount is PRICE times QUANTITY as doubles, formatted with two
                        // decimals and left-padded to 8 characters. Example: 12.5 × 2 gives
                        // "25.00", and 3 spaces make it "   25.00".
                        string totalPice = (Convert.ToDouble(dictionary["PRICE"]) * Convert.ToDouble(dictionary["QUANTITY"])).ToString("F2");
                        if (totalPice.Length < 8)
                        {
                            for (int i = 0; i < (8 - totalPice.Length); i++)
                            {
                                second.Append(" ");
                            }
                            second.Append(totalPice);
                        }
                        else
                        {
                            second.Append(totalPice);
                        }
                        second.Append("  " + "\r\n");
                        // ITEM_TYPE "1" marks an item with sub-items. Its DETAILS must then hold a
                        // JSON array of objects, which are printed under the parent line.
                        if (dictionary["ITEM_TYPE"].ToString() == "1")
                        {
                            List<JObject> orderList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<JObject>>(dictionary["DETAILS"].ToString());
                            foreach (JObject orderItems in orderList)
                            {
                                // Sub-item keys are camelCase. A missing foodProperty or unit
                                // becomes empty because the JObject indexer yields null for an
                                // absent key, but a missing skuName throws. Sub-items use a
                                // four-space indent and one space per missing quantity character,
                                // so they sit apart from the parent's columns.
                                string sName = orderItems["skuName"].ToString() + (orderItems["foodProperty"] == null ? "" : orderItems["foodProperty"].ToString());
                                string sUnit = orderItems["unit"] == null ? "" : orderItems["unit"].ToString();
                                if (sName.Length > 10)
                                {
                                    while (sName.Length > 10)
                                    {
                                        second.Append("    " + sName.Substring(0, 10) + "\r\n");
                                        sName = sName.Substring(10);
                                    }
                                }
                                if (sName.Length > 0)
                                {
                                    second.Append("    " + sName + "  " + sUnit + "\r\n");
                                    second.Append("               ");
                                }
                                string quantity1 = StringUtil.toString(orderItems["quantity"]);
                                if (quantity1.Length < 6)
                                {
                                    for (int i = 0; i < (6 - quantity1.Length); i++)
                                    {
                                        second.Append(" ");
                                    }
                                    second.Append("*").Append(quantity1);
                                }
                                else
                                {
                                    second.Append("*").Append(quantity1);
                                }
                                second.Append("   ");
                                // The sub-item amount is computed like the parent's: price times
                                // quantity, two decimals, left-padded to 8 characters.
                                string totalPice1 = (Convert.ToDouble(orderItems["price"]) * Convert.ToDouble(orderItems["quantity"])).ToString("F2");
                                if (totalPice1.Length < 8)
                                {
                                    for (int i = 0; i < (8 - totalPice1.Length); i++)
                                    {
                                        second.Append(" ");
                                    }
                                    second.Append(totalPice1);
                                }
                                else
                                {
                                    second.Append(totalPice1);
                                }
                                second.Append(" " + "\r\n");
                            }
                        }
                    }
                    // All item lines of the courier copy, including sub-items, go out in this
                    // single call.
                    PrintTextByPaperWidth(second.ToString(), 32, 60);

                    //打印第三步   打印其他信息包配送费等
                    StringBuilder thrid = new StringBuilder();
                    thrid.Append("  ---------------其它-------------" + "\r\n");
                    thrid.Append("  " + "\r\n");

                    // Freight and packaging lines appear only when UtilValidate.isNotEmpty accepts
                    // the value and the value is not the string "0". The amount is right-aligned
                    // in 10 characters.
                    if (UtilValidate.isNotEmpty(orderHeaderAndUser["ORDER_FREIGHT_MONEY"]) && !"0".Equals(orderHeaderAndUser["ORDER_FREIGHT_MONEY"]))
                    {
                        thrid.Append("  配送费                " + StringUtil.toString(orderHeaderAndUser["ORDER_FREIGHT_MONEY"]).PadLeft(10, ' ') + "\r\n");
                    }
                    if (UtilValidate.isNotEmpty(orderHeaderAndUser["PACKAGING_MONEY"]) && !"0".Equals(orderHeaderAndUser["PACKAGING_MONEY"]))
                    {
                        thrid.Append("  包装费                " + StringUtil.toString(orderHeaderAndUser["PACKAGING_MONEY"]).PadLeft(10, ' ') + "\r\n");
                    }
                    if (UtilValidate.isNotEmpty(orderDiscountList))
                    {
                        foreach (Dictionary<string, Object> orderDiscount in orderDiscountList)
                        {
                            // Each discount entry must contain DISCOUNT_CODE and DISCOUNT_PRICE
                            // with non-null values, or ToString on this copy throws.
                            string DISCOUNT_CODE = orderDiscount["DISCOUNT_CODE"].ToString();
                            string DISCOUNT_PRICE = orderDiscount["DISCOUNT_PRICE"].ToString();
                            // Up to 15 characters prints "[code]" with the price on the same line.
                            // From 16 to 30 characters, the code is split after its 10th character
                            // onto an indented second line, and the price follows the "]". From 31
                            // to 40, the split is the same but the price gets its own line. Longer
                            // codes print whole, with the price below.
                            if (!(DISCOUNT_CODE.Length > 15))
                            {
                                thrid.Append("[" + StringUtil.toString(DISCOUNT_CODE) + "]");
                            }
                            else if (DISCOUNT_CODE.Length > 15 && !(DISCOUNT_CODE.Length > 30))
                            {
                                String tempCode = DISCOUNT_CODE;
                                String tempCodeTop = tempCode.Substring(0, 10);
                                String tempCodeBOttom = DISCOUNT_CODE.Substring(10, DISCOUNT_CODE.ToString().Length - 10);
                                thrid.Append("[" + StringUtil.toString(tempCodeTop) + "\r\n");
                                thrid.Append("  " + StringUtil.toString(tempCodeBOttom) + "]");
                            }
                            else if (DISCOUNT_CODE.Length > 30 && DISCOUNT_CODE.Length <= 40)
                            {
                                String tempCode = DISCOUNT_CODE;
                                String tempCodeTop = tempCode.Substring(0, 10);
                                String tempCodeBOttom = DISCOUNT_CODE.Substring(10, DISCOUNT_CODE.ToString().Length - 10);
                                thrid.Append("[" + StringUtil.toString(tempCodeTop) + "\r\n");
                                thrid.Append("  " + StringUtil.toString(tempCodeBOttom) + "]" + "\r\n");
                            }
                            else
                            {
                                thrid.Append("[" + StringUtil.toString(DISCOUNT_CODE) + "]" + "\r\n");
                            }
                            // The price is left-padded to 5 characters; for example, "3" becomes "
                            // 3".
                            thrid.Append(StringUtil.toString(DISCOUNT_PRICE).PadLeft(5, ' ') + "\r\n");
                        }
                    }
                    // The discount total is printed exactly as passed in through
                    // totalActivityAmount and is not computed from the list above.
                    thrid.Append("  优惠合计:               " + totalActivityAmount + "\r\n");
                    thrid.Append("  ********************************" + "\r\n");
                    PrintTextByPaperWidth(thrid.ToString(), 24, 60);
                    //打印第四步    打印商品实际金额
                    StringBuilder four = new StringBuilder();
                    string msg5 = " 商品价格:" + Convert.ToDouble(sumMoney).ToString("F2");
                    if (msg5.Length < 20)
                    {
                        for (int i = 0; i < (20 - msg5.Length); i++)
                        {
                            four.Append("");
                        }
                    }
                    four.Append(" ");
                    four.Append(msg5 + "\r\n");
                    PrintTextByPaperWidth(four.ToString(), 40, 60);
                    four = new StringBuilder("");
                    four.Append("  ");
                    StringBuilder paidInMoney = new StringBuilder("(" + orderPayType + ")" + StringUtil.toString(orderHeaderAndUser["ORDER_BUYER_PAYABLE_MONEY"]));
                    if (paidInMoney.Length < 14)
                    {
                        for (int i = 0; i < (14 - paidInMoney.Length); i++)
                        {
                            four.Append(" ");
                        }
                    }
                    four.Append("(" + orderPayType + ")");
                    // The amount due is ORDER_BUYER_PAYABLE_MONEY, placed after the payment-type
                    // label in parentheses and followed by 元.
                    four.Append(StringUtil.toString(orderHeaderAndUser["ORDER_BUYER_PAYABLE_MONEY"]) + "元" + "\r\n");
                    PrintTextByPaperWidth(four.ToString(), 40, 60);
                    StringBuilder fivth = new StringBuilder();
                    fivth.Append(" " + "\r\n");
                    fivth.Append(" " + "\r\n");
                    fivth.Append(" " + "\r\n");
                    fivth.Append(" " + "\r\n");
                    // Four blank lines close the courier copy so it is separated from the customer
                    // copy.
                    PrintTextByPaperWidth(fivth.ToString(), 40, 60);
                }
                //小票打印给客户的
                buyerAddress = province + city + district + buyerAddress;
                // The customer copy runs when printSmallTicket contains "只打印客户联" or "正常打印外卖单". It
                // repeats the courier title rules but has no koubei heading variant, expected
                // time, order id text, remark block or buyer details.
                if (printSmallTicket.Contains("只打印客户联") || printSmallTicket.Contains("正常打印外卖单"))
                {
                    PrintTextByPaperWidth("  给客户\r\n", 40, 60);
                    PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
                    if (platForm == "口碑")
                    {
                        PrintTextByPaperWidth(" #" + orderIndex + platForm + "点餐\r\n", 50, 60);
                    }
                    else
                    {
                        if (orderAging != null && orderAging != "")
                        {
                            if (orderAging == "ZITI")
                            {
                                PrintTextByPaperWidth(" #" + orderIndex + platForm + "堂食\r\n", 50, 60);
                                PrintTextByPaperWidth("  台号:" + tableName + "\r\n", 50, 60);
                            }
                            else if (orderAging == "WAIDAI")
                            {
                                PrintTextByPaperWidth(" #" + orderIndex + platForm + "自提\r\n", 50, 60);
                            }
                            else
                            {
                                PrintTextByPaperWidth(" #" + orderIndex + platForm + "\r\n", 50, 60);
                            }
                        }
                        else
                        {
                            PrintTextByPaperWidth(" #" + orderIndex + platForm + "外卖\r\n", 50, 60);
                        }
                    }
                    PrintTextByPaperWidth("     **" + poiName + "**\r\n", 24, 60);
                    PrintTextByPaperWidth("   \r\n", 40, 60);
                    PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
                    PrintTextByPaperWidth("  下单时间:" + orderStartTime + "\r\n", 24, 60);
                    // The clock is read again here, so this time can differ slightly from the
                    // courier copy's.
                    PrintTextByPaperWidth("  打印时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n", 24, 60);
                    PrintTextByPaperWidth("  打印模式:手动接单打印小票\r\n", 24, 60);
                    PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);

                    StringBuilder orderItemsFirstHead1 = new StringBuilder();
                    orderItemsFirstHead1.Append(" \r\n");
                    orderItemsFirstHead1.Append("  ********************************" + "\r\n");
                    orderItemsFirstHead1.Append("  --------------------------------" + "\r\n");
                    orderItemsFirstHead1.Append("      品名    数量/重量      金额  " + "\r\n");
                    orderItemsFirstHead1.Append("  --------------------------------" + "\r\n");
                    PrintTextByPaperWidth(orderItemsFirstHead1.ToString(), 24, 60);
                    //打印第二步   打印商品信息
                    StringBuilder second1 = new StringBuilder();
                    foreach (Dictionary<string, Object> dictionary in orderItemList)
                    {
                        string skuName = dictionary["SKU_NAME"].ToString() + (dictionary["FOOD_PROPERTY"] == null ? "" : dictionary["FOOD_PROPERTY"].ToString());
                        string unit = dictionary["UNIT"] == null ? "" : dictionary["UNIT"].ToString();
                        if (skuName.Length > 10)
                        {
                            while (skuName.Length > 10)
                            {
                                second1.Append("  " + skuName.Substring(0, 10) + "\r\n");
                                skuName = skuName.Substring(10);
                            }
                        }
                        if (skuName.Length > 0)
                        {
                            second1.Append("  " + skuName + "  " + unit + "\r\n");
                            second1.Append("     ");
                        }
                        string quantity = StringUtil.toString(dictionary["QUANTITY"]);
                        if (quantity.Length < 6)
                        {
                            for (int i = 0; i < (6 - quantity.Length); i++)
                            {
                                second1.Append("  ");
                            }
                            second1.Append("*").Append(quantity);
                        }
                        else
                        {
                            second1.Append("*").Append(quantity);
                        }
                        second1.Append(" ");
                        string totalPice = (Convert.ToDouble(dictionary["PRICE"]) * Convert.ToDouble(dictionary["QUANTITY"])).ToString("F2");
                        if (totalPice.Length < 8)
                        {
                            for (int i = 0; i < (8 - totalPice.Length); i++)
                            {
                                second1.Append(" ");
                            }
                            second1.Append(totalPice);
                        }
                        else
                        {
                            second1.Append(totalPice);
                        }
                        second1.Append("  " + "\r\n");
                        if (dictionary["ITEM_TYPE"].ToString() == "1")
                        {
                            List<JObject> orderList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<JObject>>(dictionary["DETAILS"].ToString());
                            foreach (JObject orderItems in orderList)
                            {
                                string sName = orderItems["skuName"].ToString() + (orderItems["foodProperty"] == null ? "" : orderItems["foodProperty"].ToString());
                                string sUnit = orderItems["unit"] == null ? "" : orderItems["unit"].ToString();
                                if (sName.Length > 10)
                                {
                                    while (sName.Length > 10)
                                    {
                                        second1.Append("    " + sName.Substring(0, 10) + "\r\n");
                                        sName = sName.Substring(10);
                                    }
                                }
                                if (sName.Length > 0)
                                {
                                    second1.Append("    " + sName + "  " + sUnit + "\r\n");
                                    second1.Append("               ");
                                }
                                string quantity1 = StringUtil.toString(orderItems["quantity"]);
                                if (quantity1.Length < 6)
                                {
                                    for (int i = 0; i < (6 - quantity1.Length); i++)
                                    {
                                        second1.Append(" ");
                                    }
                                    second1.Append("*").Append(quantity1);
                                }
                                else
                                {
                                    second1.Append("*").Append(quantity1);
                                }
                                second1.Append("   ");
                                string totalPice1 = (Convert.ToDouble(orderItems["price"]) * Convert.ToDouble(orderItems["quantity"])).ToString("F2");
                                if (totalPice1.Length < 8)
                                {
                                    for (int i = 0; i < (8 - totalPice1.Length); i++)
                                    {
                                        second1.Append(" ");
                                    }
                                    second1.Append(totalPice1);
                                }
                                else
                                {
                                    second1.Append(totalPice1);
                                }
                                second1.Append(" " + "\r\n");
                            }
                        }
                    }
                    PrintTextByPaperWidth(second1.ToString(), 32, 60);

                    //打印第三步   打印其他信息包配送费等
                    StringBuilder thrid1 = new StringBuilder();
                    thrid1.Append("  ---------------其它-------------" + "\r\n");
                    thrid1.Append("  " + "\r\n");
                    if (UtilValidate.isNotEmpty(orderHeaderAndUser["ORDER_FREIGHT_MONEY"]) && !"0".Equals(orderHeaderAndUser["ORDER_FREIGHT_MONEY"]))
                    {
                        thrid1.Append("  配送费                " + StringUtil.toString(orderHeaderAndUser["ORDER_FREIGHT_MONEY"]).PadLeft(10, ' ') + "\r\n");
                    }
                    if (UtilValidate.isNotEmpty(orderHeaderAndUser["PACKAGING_MONEY"]) && !"0".Equals(orderHeaderAndUser["PACKAGING_MONEY"]))
                    {
                        thrid1.Append("  包装费                " + StringUtil.toString(orderHeaderAndUser["PACKAGING_MONEY"]).PadLeft(10, ' ') + "\r\n");
                    }
                    if (UtilValidate.isNotEmpty(orderDiscountList))
                    {
                        foreach (Dictionary<string, Object> orderDiscount in orderDiscountList)
                        {
                            string DISCOUNT_CODE = orderDiscount["DISCOUNT_CODE"].ToString();
                            // On this copy DISCOUNT_PRICE accepts a null value through the
                            // null-conditional operator and gets two trailing spaces before
                            // padding. For example, "3" becomes "3  " and then "  3  ".
                            string DISCOUNT_PRICE = orderDiscount["DISCOUNT_PRICE"]?.ToString() + "  ";
                            if (!(DISCOUNT_CODE.Length > 15))
                            {
                                thrid1.Append("[" + StringUtil.toString(DISCOUNT_CODE) + "]");
                            }
                            else if (DISCOUNT_CODE.Length > 15 && !(DISCOUNT_CODE.Length > 30))
                            {
                                String tempCode = DISCOUNT_CODE;
                                String tempCodeTop = tempCode.Substring(0, 10);
                                String tempCodeBOttom = DISCOUNT_CODE.Substring(10, DISCOUNT_CODE.ToString().Length - 10);
                                thrid1.Append("[" + StringUtil.toString(tempCodeTop) + "\r\n");
                                thrid1.Append("  " + StringUtil.toString(tempCodeBOttom) + "]");
                            }
                            else if (DISCOUNT_CODE.Length > 30 && DISCOUNT_CODE.Length <= 40)
                            {
                                String tempCode = DISCOUNT_CODE;
                                String tempCodeTop = tempCode.Substring(0, 10);
                                String tempCodeBOttom = DISCOUNT_CODE.Substring(10, DISCOUNT_CODE.ToString().Length - 10);
                                thrid1.Append("[" + StringUtil.toString(tempCodeTop) + "\r\n");
                                thrid1.Append("  " + StringUtil.toString(tempCodeBOttom) + "]" + "\r\n");
                            }
                            else
                            {
                                thrid1.Append("[" + StringUtil.toString(DISCOUNT_CODE) + "]" + "\r\n");
                            }
                            thrid1.Append(StringUtil.toString(DISCOUNT_PRICE).PadLeft(5, ' ') + "\r\n");
                        }
                    }

                    thrid1.Append("  优惠合计:               " + totalActivityAmount + "\r\n");
                    thrid1.Append("  ********************************" + "\r\n");
                    // The fee and discount section of the customer copy goes out in one call, as
                    // on the courier copy.
                    PrintTextByPaperWidth(thrid1.ToString(), 24, 60);
                    //打印第四步    打印商品实际金额
                    StringBuilder four1 = new StringBuilder();
                    string msg5 = " 商品价格:" + Convert.ToDouble(sumMoney).ToString("F2");
                    if (msg5.Length < 20)
                    {
                        for (int i = 0; i < (20 - msg5.Length); i++)
                        {
                            four1.Append("");
                        }
                    }
                    four1.Append(" ");
                    four1.Append(msg5 + "\r\n");
                    PrintTextByPaperWidth(four1.ToString(), 40, 60);
                    four1 = new StringBuilder("");
                    four1.Append("  ");
                    StringBuilder paidInMoney = new StringBuilder("(" + orderPayType + ")" + StringUtil.toString(orderHeaderAndUser["ORDER_BUYER_PAYABLE_MONEY"]));
                    if (paidInMoney.Length < 14)
                    {
                        for (int i = 0; i < (14 - paidInMoney.Length); i++)
                        {
                            four1.Append(" ");
                        }
                    }
                    four1.Append("(" + orderPayType + ")");
                    four1.Append(StringUtil.toString(orderHeaderAndUser["ORDER_BUYER_PAYABLE_MONEY"]) + "元" + "\r\n");
                    // The customer copy ends with the amount line; its trailing blank lines come
                    // from the shared block below.
                    PrintTextByPaperWidth(four1.ToString(), 40, 60);
                }
                //第四步   生成二维码
                StringBuilder fourstart = new StringBuilder();
                // The barcode block runs only when barCode is "打印" and both AttrationItem version
                // fields are non-empty, equal to each other and one of the listed values.
                // Otherwise only blank lines follow.
                if (barCode == "打印")
                {
                    if (!string.IsNullOrEmpty(AttrationItem.cDllVersion) && !string.IsNullOrEmpty(AttrationItem.posDllVersion))
                    {
                        if (AttrationItem.cDllVersion == AttrationItem.posDllVersion && (AttrationItem.posDllVersion == "1.0.1.42" || AttrationItem.posDllVersion == "1.0.1.42_REL" || AttrationItem.posDllVersion == "2.0.1.1" || AttrationItem.posDllVersion == "2.0.1.1_REL"
                            || AttrationItem.posDllVersion == "3, 0, 0, 22" || AttrationItem.posDllVersion == "3, 0, 0, 22_REL" || AttrationItem.posDllVersion == "1.0.0.2" || AttrationItem.posDllVersion == "1.0.0.2_REL"
                            || AttrationItem.posDllVersion == "10.20.6.9" || AttrationItem.posDllVersion == "10.20.6.9_REL" || AttrationItem.posDllVersion == "1.0.1.41" || AttrationItem.posDllVersion == "1.0.1.41_REL"))
                        {
                            fourstart.Append(" " + "\r\n");
                            // fourstart is not cleared after this send, so this blank line is sent
                            // again with the rest of the block in the final call.
                            PrintTextByPaperWidth(fourstart.ToString(), 24, 60);

                            // doNotPrintTakeBarCode is called with a fixed string and the order
                            // id. The order id is then appended as text with no line break of its
                            // own, so it shares a line with the next appended space.
                            doNotPrintTakeBarCode("zy\\TAKE", orderIds);
                            fourstart.Append(" " + "\r\n");
                            fourstart.Append("  " + orderHeaderAndUser["PLAT_ORDER_ID"].ToString());
                            logger.Debug("printTakeOutDbTicket给客户打印条形码成功：" + orderHeaderAndUser["PLAT_ORDER_ID"].ToString());
                        }
                    }
                }
                fourstart.Append(" " + "\r\n");
                fourstart.Append(" " + "\r\n");
                fourstart.Append(" " + "\r\n");
                fourstart.Append(" " + "\r\n");
                fourstart.Append(" " + "\r\n");
                fourstart.Append(" " + "\r\n");
                // Only a result of 240 from this last send lets the print job start. The results
                // of all earlier sends are ignored.
                int result = PrintTextByPaperWidth(fourstart.ToString(), 40, 60);
                //加循环打印
                for (int j = 0; j < 60; j++)
                {
                    if (ClaimPrinter())
                    {
                        //判断是否打印
                        if (result == 240)
                        {
                            // BeginPrint(0) must also return 240. On that path the flag is
                            // released before BeginPrint(8) and the platform step run.
                            int iRet = BeginPrint(0);
                            if (iRet == 240)
                            {
                                isPrint = false;
                                BeginPrint(8);
                                //打印外卖保证单数量内部流程化
                                if (platForm.Contains("饿了么"))
                                {
                                    platForm = "eleme";
                                }
                                else if (platForm.Contains("美团"))
                                {
                                    platForm = "meituan";
                                }
                                else if (platForm.Contains("小程序"))
                                {
                                    platForm = "qimai";
                                }
                                else if (platForm.Contains("京东"))
                                {
                                    platForm = "jdhome";
                                }
                                else if (platForm.Contains("抖音"))
                                {
                                    platForm = "douyin";
                                }
                                // printWaiMai receives the order id and platform key only after
                                // both print status checks have returned 240.
                                printWaiMai(orderIds, platForm);
                                return;
                            }
                            else
                            {
                                // Both status values are logged before the user sees the failure
                                // message, and the method returns without another attempt.
                                isPrint = false;
                                logger.Error("PrintTicket printTakeOutDbTicket：打印状态为:" + iRet.ToString() + "," + result.ToString());
                                MessageUtil.ShowMessageBox("打印失败，请联系管理员！");
                                return;
                            }
                        }
                        else
                        {
                            // A status other than 240 from the last send skips BeginPrint
                            // entirely, so nothing is started for this order.
                            isPrint = false;
                            MessageUtil.ShowMessageBox("打印失败，请联系管理员！");
                            logger.Error("PrintTicket printTakeOutDbTicket 设置状态为:" + result.ToString());
                            return;
                        }
                    }
                    else
                    {
                        Thread.Sleep(1000);
                    }
                }
                // This is reached only when the flag stayed busy for all 60 rounds. The flag is
                // then cleared, nothing is started for this order and the cashier is told.
                isPrint = false;//打印完成状态
                logger.Error("PrintTicket printTakeOutDbTicket：等待打印超时");
                MessageUtil.ShowMessageBox("打印失败，请联系管理员！");
            }
            catch (Exception e)
            {
                // Clearing the flag here keeps an exception from leaving later calls waiting in
                // the loop for the full 60 rounds.
                isPrint = false;//出错
                logger.Error("PrintTicket printTakeOutDbTicket catch:" + e.ToString());
            }
        }
    }
}
