/*
 * Turns one manually accepted online takeaway order into receipt text and sends it block by block
 * through PrintTextByPaperWidth, then starts the print job and records the print in the
 * CACHE_TAKEAWAY_INFO table. OnLinePrintTakeOutDbTicket takes its header fields from the first
 * order and the first amount record. It builds a delivery copy, a customer copy or both, chosen by
 * the print-mode text, and can add a barcode. It then waits on the shared static isPrint flag so
 * that only one job starts printing at a time. After a successful start it maps the platform name
 * to a stored key and calls OnLinePrintWaiMai, which either raises PRINT_NUM through
 * updateOnLinePrintStatus or inserts a first row through insertCacheTakeawayInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NLog;
using System.Text.RegularExpressions;
using PosCommons.UI;
using PosCommons.Model.Temp;
using PosCommons.Model.UserModel;
using System.Data.SqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PosCommons.CommonMethod;

namespace PosCommons.Print
{
    public partial class PrintTicket
    {
        /// <summary>
        /// 手动打印外卖小票
        /// </summary>
        public static void OnLinePrintTakeOutDbTicket(List<OnLineTakeOutOrder> orderList, List<OnLineTakeOutOrderItemInfo> itemInfoList,
            List<OnLineTakeOutOrderDiscountInfo> discountInfoList, List<OnLineTakeOutOrderAmountInfo> amountInfoList, string sumMoney, string receivedMoney, string manualTakeOrdersStatus, string printSmallTicket, string barCode)
        {
            // Everything runs inside one try block. Any exception, such as an empty orderList or
            // amountInfoList, a null address or a non-numeric sumMoney, is logged, isPrint is
            // cleared and the remaining blocks are not sent.
            try
            {
                // Only this mode value is compared exactly. The copy checks below use Contains, so
                // a mode that matches none of their phrases prints no copy but still reaches the
                // barcode and start-print steps.
                if (printSmallTicket == "不打印外卖单")
                {
                    return;
                }
                // Only the first order is read and any further entries in orderList are ignored.
                // An empty list throws here, before anything is printed.
                string plateFormType = orderList[0].platformType;
               
                // The store name comes from the logged-in session in UserLoginModel, not from the
                // order.
                string storeName = UserLoginModel.STORE_NAME;
                string orderIndex = orderList[0].orderIndex;
                string ptime = orderList[0].ptime;
                string ctime = orderList[0].ctime;
                string remark = orderList[0].remark;
                string factoryRemark = "";
                string customerName = orderList[0].userName;
                string phoneNumbers = orderList[0].userMobil;
                string telePhoneNumber = orderList[0].userTelephone;
                string address = orderList[0].userAddress;
                // The payment label is fixed, so every copy labels the paid amount as online
                // payment whatever the order says.
                string paymentMethod = "在线支付";
                string orderWaiMaiType = "";
                string orderInvoiceTitle = orderList[0].invoiceTitle;
                string orderTaxpayerId = orderList[0].invoiceTaxpayerId;
                string tableNum = orderList[0].tableNum;
                // distributionStatu holds the order's ptime and drives the expected-time block.
                // When it is empty the copy asks for an immediate handover; otherwise the time
                // itself is printed.
                string distributionStatu = orderList[0].ptime;
                // platformCode is the order id. It is printed as the order number and passed to
                // the barcode call.
                string platformCode = orderList[0].id;
                // RemarkSb collects the remark, invoice title and taxpayer id lines, each wrapped
                // at 10 characters and indented by two spaces. Only the delivery copy prints it.
                StringBuilder RemarkSb = new StringBuilder();
                // itemInfoListTV collects the delivery copy's item rows; the customer copy builds
                // its own rows in itemlist.
                StringBuilder itemInfoListTV = new StringBuilder();
                if (!string.IsNullOrEmpty(factoryRemark))
                {
                    factoryRemark = "收藏门店:" + factoryRemark;
                    RemarkSb.Append("  " + factoryRemark + "\r\n");
                }
                if (string.IsNullOrEmpty(remark))
                {
                    // An empty remark still prints its label. The label already ends in a line
                    // break and another one is appended, so a blank line follows it.
                    remark = "备注:\r\n";
                    RemarkSb.Append("  " + remark + "\r\n");
                }
                else
                {
                    remark = "备注:" + remark;
                    remark = Regex.Replace(remark, @"[\r\n]", "");//去除换行符
                    //每行10字符串换行
                    var remarkLenth = remark.Length / 10;
                    // This is ceiling division. For example, a 16-character text gives 16 / 10 = 1
                    // with remainder 6, so two lines of 10 and 6 characters are printed.
                    if (remark.Length % 10 > 0)
                    {
                        remarkLenth += 1;
                    }
                    for (int i = 0; i < remarkLenth; i++)
                    {
                        // Each pass takes characters i*10 to i*10+9 through Skip/Take. Only the
                        // last chunk can be shorter, and it is never empty.
                        RemarkSb.Append("  " + new string((from c in remark.Skip(i * 10).Take(10) select c).ToArray()) + "\r\n");
                    }
                }

                if (string.IsNullOrEmpty(orderInvoiceTitle))
                {

                }
                else
                {
                    // The invoice title uses the same 10-character wrapping as the remark. Nothing
                    // is added when the title is null or empty.
                    orderInvoiceTitle = "发票:" + orderInvoiceTitle;
                    orderInvoiceTitle = Regex.Replace(orderInvoiceTitle, @"[\r\n]", "");//去除换行符
                    //每行10字符串换行
                    var remarkLenth = orderInvoiceTitle.Length / 10;
                    if (orderInvoiceTitle.Length % 10 > 0)
                    {
                        remarkLenth += 1;
                    }
                    for (int i = 0; i < remarkLenth; i++)
                    {
                        
                        RemarkSb.Append("  " + new string((from c in orderInvoiceTitle.Skip(i * 10).Take(10) select c).ToArray()) + "\r\n");
                    }
                }

                if (string.IsNullOrEmpty(orderTaxpayerId))
                {

                }
                else
                {
                    // The taxpayer id is prefixed, stripped of line breaks and wrapped like the
                    // invoice title, and is likewise skipped when empty.
                    orderTaxpayerId = "税号:" + orderTaxpayerId;
                    orderTaxpayerId = Regex.Replace(orderTaxpayerId, @"[\r\n]", "");//去除换行符
                    //每行10字符串换行
                    var remarkLenth = orderTaxpayerId.Length / 10;
                    if (orderTaxpayerId.Length % 10 > 0)
                    {
                        remarkLenth += 1;
                    }
                    for (int i = 0; i < remarkLenth; i++)
                    {
                        
                        RemarkSb.Append("  " + new string((from c in orderTaxpayerId.Skip(i * 10).Take(10) select c).ToArray()) + "\r\n");
                    }
                }

                //打印配送信息
                StringBuilder PsxxSb = new StringBuilder();
                //打印配送联信息
                if (printSmallTicket.Contains("只打印配送联") || printSmallTicket.Contains("正常打印外卖单"))
                {
                    //标题
                    if (plateFormType == "koubei" || plateFormType == "口碑")
                    {
                        // For these two platform values the title line is printed only when
                        // orderWaiMaiType is non-empty. Every other platform gets the plain
                        // delivery-copy title.
                        if (!string.IsNullOrEmpty(orderWaiMaiType)) PrintTextByPaperWidth("  给配送" + orderWaiMaiType + "\r\n", 40, 60);
                    }
                    else
                        PrintTextByPaperWidth("  给配送\r\n", 40, 60);
                    // The first argument to PrintTextByPaperWidth varies by block (24, 28, 32, 40
                    // or 50) while the second is always 60. Both copies reuse the same values for
                    // the same kinds of line.
                    PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
                    // The order line joins "#", the order index and the platform name, then adds a
                    // suffix. ZITI gets the dine-in suffix plus the table number, WAIDAI the
                    // pickup suffix, any other non-empty type no suffix, and an empty type the
                    // delivery suffix.
                    if (plateFormType == "口碑")
                    {
                        PrintTextByPaperWidth(" #" + orderIndex + plateFormType + "点餐\r\n", 50, 60);
                    }
                    else if (orderWaiMaiType != null && orderWaiMaiType != "")
                    {
                        if (orderWaiMaiType == "ZITI")
                        {
                            PrintTextByPaperWidth(" #" + orderIndex + plateFormType + "堂食\r\n", 50, 60);
                            PrintTextByPaperWidth("  台号:" + tableNum + "\r\n", 50, 60);
                        }
                        else if (orderWaiMaiType == "WAIDAI")
                        {
                            PrintTextByPaperWidth(" #" + orderIndex + plateFormType + "自提\r\n", 50, 60);
                        }
                        else
                        {
                            PrintTextByPaperWidth(" #" + orderIndex + plateFormType + "\r\n", 50, 60);
                        }
                    }
                    else
                    {
                        PrintTextByPaperWidth(" #" + orderIndex + plateFormType + "外卖\r\n", 50, 60);
                    }
                    PrintTextByPaperWidth("     **" + storeName + "**\r\n", 24, 60);
                    PrintTextByPaperWidth("   \r\n", 40, 60);
                    // With an empty ptime the copy asks for immediate pickup when the type is ZITI
                    // and immediate delivery otherwise.
                    if (string.IsNullOrEmpty(distributionStatu))
                    {
                        if (orderWaiMaiType != null && orderWaiMaiType != "")
                        {
                            if (orderWaiMaiType == "ZITI")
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
                        // A non-empty ptime is printed on its own line, between the "expected at"
                        // words and the pickup or delivery word.
                        PrintTextByPaperWidth("  期望于\r\n", 40, 60);
                        PrintTextByPaperWidth("    " + distributionStatu + "\r\n", 28, 60);
                        if (orderWaiMaiType != null && orderWaiMaiType != "")
                        {
                            if (orderWaiMaiType == "ZITI")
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
                    // The print time is read from the local clock when this line is built, so the
                    // two copies can show slightly different print times.
                    PrintTextByPaperWidth("  下单时间:" + ctime + "\r\n", 24, 60);
                    PrintTextByPaperWidth("  打印时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n", 24, 60);
                    PrintTextByPaperWidth("  打印模式:手动接单打印小票\r\n", 24, 60);
                    PrintTextByPaperWidth("  订单号:" + platformCode + "\r\n", 24, 60);
                    PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
                    //商品信息--备注
                    PrintTextByPaperWidth(RemarkSb.ToString(), 40, 60);
                    //打印客户配送信息
                    StringBuilder customerInfoSb = new StringBuilder("");
                    // The customer block is built in one buffer and sent in a single call: a
                    // separator, the address wrapped at 10 characters, mobile, telephone and name,
                    // then another separator.
                    customerInfoSb.Append("  -------------------------------\r\n");
                    // Line breaks are removed first so the wrapping counts only printable
                    // characters. A null address makes Regex.Replace throw, which ends the whole
                    // print at the outer catch.
                    address = Regex.Replace(address, @"[\n\r]", "");
                    // For example, a 23-character address prints as lines of 10, 10 and 3. An
                    // address of exactly 20 prints as two lines of 10, because the loop stops at a
                    // 10-character tail that the next branch prints. An empty address prints
                    // nothing.
                    if (address.Length > 10)
                    {
                        while (address.Length > 10)
                        {
                            customerInfoSb.Append("  " + address.Substring(0, 10) + "\r\n");
                            address = address.Substring(10);
                        }
                    }
                    if (address.Length > 0)
                    {
                        customerInfoSb.Append("  " + address + "\r\n");
                    }
                    // Mobile, telephone and name are printed even when empty, which leaves
                    // indented blank lines.
                    customerInfoSb.Append("  " + phoneNumbers + "\r\n");
                    customerInfoSb.Append("  " + telePhoneNumber + "\r\n");
                    customerInfoSb.Append("  " + customerName + "\r\n");
                    customerInfoSb.Append("  -------------------------------\r\n");
                    PrintTextByPaperWidth(customerInfoSb.ToString(), 40, 60);
                    StringBuilder itemHeader = new StringBuilder("");
                    itemHeader.Append(" \r\n");
                    itemHeader.Append("  ********************************\r\n");
                    itemHeader.Append("  --------------------------------\r\n");
                    itemHeader.Append("      品名    数量/重量      金额  \r\n");
                    itemHeader.Append("  --------------------------------\r\n");
                    PrintTextByPaperWidth(itemHeader.ToString(), 24, 60);
                     foreach (OnLineTakeOutOrderItemInfo itemInfoModel in itemInfoList)
                    {
                        // The item name is followed by its foodProperty when one is present. A
                        // null itemName makes ToString throw and aborts the print.
                        string itemName = itemInfoModel.itemName.ToString() + (itemInfoModel.foodProperty == null ? "" : itemInfoModel.foodProperty.ToString());
                        string unit = itemInfoModel.unit == null ? "" : itemInfoModel.unit.ToString();
                        // Long names wrap at 10 characters. The last chunk gets the unit appended,
                        // and the quantity then starts on the next line after a five-space indent.
                        if (itemName.Length > 10)
                        {
                            while (itemName.Length > 10)
                            {
                                itemInfoListTV.Append("  " + itemName.Substring(0, 10) + "\r\n");
                                itemName = itemName.Substring(10);
                            }
                        }
                        // Only an empty name skips this branch. The quantity then opens the row
                        // directly, with no name line and no indent.
                        if (itemName.Length > 0)
                        {
                            itemInfoListTV.Append("  " + itemName + "  " + unit + "\r\n");
                            itemInfoListTV.Append("     ");
                        }
                        // The quantity is right-aligned by adding two spaces for each character it
                        // falls short of six. For example, "2" gets 10 spaces before "*2";
                        // quantities of six or more characters get no padding.
                        string itemquantity = StringUtil.toString(itemInfoModel.quantity);
                        if (itemquantity.Length < 6)
                        {
                            for (int i = 0; i < 6 - itemquantity.Length; i++)
                            {
                                itemInfoListTV.Append("  ");
                            }
                            itemInfoListTV.Append("*").Append(itemquantity);
                        }
                        else
                        {
                            itemInfoListTV.Append("*").Append(itemquantity);
                        }
                        itemInfoListTV.Append(" ");

                        // The line amount is price times quantity with two decimals. For example,
                        // price 12.5 and quantity 2 give "25.00", which is padded with three
                        // spaces to 8 characters.
                        string itemamount = (Convert.ToDouble(itemInfoModel.price) * Convert.ToDouble(itemInfoModel.quantity)).ToString("F2");
                        if (itemamount.Length < 8)
                        {
                            for (int i = 0; i < 8 - itemamount.Length; i++)
                            {
                                itemInfoListTV.Append(" ");
                            }
                            itemInfoListTV.Append(itemamount);
                        }
                        else
                        {
                            itemInfoListTV.Append(itemamount);
                        }
                        itemInfoListTV.Append("  \r\n");

                        //套餐明细
                        if (itemInfoModel.itemType.ToString() == "1")
                        {
                            // For set meals (itemType "1") the details text is parsed as a JSON
                            // array of objects, read by the keys skuName, foodProperty, unit,
                            // quantity and price. A missing skuName, quantity or price key throws
                            // and aborts the print.
                            List<JObject> itemDetailList = JsonConvert.DeserializeObject<List<JObject>>(itemInfoModel.details.ToString());
                            foreach (JObject jobject in itemDetailList)
                            {
                                // The JObject indexer returns null only for an absent key, so
                                // foodProperty and unit are left out only when their keys are
                                // missing.
                                string itemDetailName = jobject["skuName"].ToString() + (jobject["foodProperty"] == null ? "" : jobject["foodProperty"].ToString());
                                string itemDetailUnit = jobject["unit"] == null ? "" : jobject["unit"].ToString();
                                if (itemDetailName.Length > 10)
                                {
                                    while (itemDetailName.Length > 10)
                                    {
                                        itemInfoListTV.Append("    " + itemDetailName.Substring(0, 10) + "\r\n");
                                        itemDetailName = itemDetailName.Substring(10);
                                    }
                                }
                                if (itemDetailName.Length > 0)
                                {
                                    itemInfoListTV.Append("    " + itemDetailName + "  " + itemDetailUnit + "\r\n");
                                    // Detail rows indent the name by four spaces and the quantity
                                    // line by fifteen. Unlike main rows, they pad the quantity
                                    // with one space per missing character.
                                    itemInfoListTV.Append("               ");
                                }
                                string itemDetailquantity = StringUtil.toString(jobject["quantity"].ToString());
                                if (itemDetailquantity.Length < 6)
                                {
                                    for (int i = 0; i < 6 - itemDetailquantity.Length; i++)
                                    {
                                        itemInfoListTV.Append(" ");
                                    }
                                    itemInfoListTV.Append("*").Append(itemDetailquantity);
                                }
                                else
                                {
                                    itemInfoListTV.Append("*").Append(itemDetailquantity);
                                }
                                itemInfoListTV.Append("   ");
                                // The detail amount is the component's own price times its
                                // quantity and is computed separately from the set meal's line
                                // amount.
                                string itemDetailamount = (Convert.ToDouble(jobject["price"].ToString()) * Convert.ToDouble(jobject["quantity"].ToString())).ToString("F2");
                                if (itemDetailamount.Length < 8)
                                {
                                    for (int i = 0; i < 8 - itemDetailamount.Length; i++)
                                    {
                                        itemInfoListTV.Append(" ");
                                    }
                                    itemInfoListTV.Append(itemDetailamount);
                                }
                                else
                                {
                                    itemInfoListTV.Append(itemDetailamount);
                                }
                                itemInfoListTV.Append(" " + "\r\n");
                            }
                        }

                    }
                     // All item rows for the delivery copy, set-meal details included, are sent in
                     // one call.
                     PrintTextByPaperWidth(itemInfoListTV.ToString(), 32, 60);
                    StringBuilder itemOtherValue = new StringBuilder();
                    itemOtherValue.Append("  ---------------其它-------------\r\n");
                    itemOtherValue.Append("  " + "\r\n");
                    // The delivery fee line is added only when the fee is non-empty and not
                    // exactly "0", so a value such as "0.00" is still printed. The fee is
                    // left-padded to 10 characters.
                    if (UtilValidate.isNotEmpty(amountInfoList[0].deliveryFee) && !"0".Equals(amountInfoList[0].deliveryFee))
                    {
                        itemOtherValue.Append("  配送费" + "                " + StringUtil.toString(amountInfoList[0].deliveryFee).PadLeft(10, ' ') + "\r\n");
                    }
                    // Each discount prints its name in brackets and then its amount. The amount
                    // carries two trailing spaces and is padded to at least five characters.
                    if (UtilValidate.isNotEmpty(discountInfoList))
                    {
                        foreach (OnLineTakeOutOrderDiscountInfo discountInfoModel in discountInfoList)
                        {
                            string discName = discountInfoModel.discountName;
                            string discountAmount = discountInfoModel.amount + "  ";
                            // Names of up to 15 characters stay on one line that is left open, so
                            // the amount follows right after the closing bracket.
                            if (discName.Length <= 15)
                            {
                                itemOtherValue.Append("[" + StringUtil.toString(discName) + "]");
                            }
                            else if (discName.Length > 15 && discName.Length <= 30)
                            {
                                // Names of 16 to 40 characters are split into the first 10 and the
                                // rest. For example, an 18-character name gives "[" plus 10
                                // characters, then two spaces, the remaining 8 and "]". Only the
                                // 31–40 case and names over 40 end with a line break before the
                                // amount.
                                string briefdis = discName;
                                string discName1 = briefdis.Substring(0, 10);
                                string discName2 = discName.Substring(10, discName.ToString().Length - 10);
                                itemOtherValue.Append("[" + StringUtil.toString(discName1) + "\r\n");
                                itemOtherValue.Append("  " + StringUtil.toString(discName2) + "]");

                            }
                            else if (discName.Length > 30 && discName.Length <= 40)
                            {
                                string briefdis = discName;
                                string discName1 = briefdis.Substring(0, 10);
                                string discName2 = discName.Substring(10, discName.ToString().Length - 10);
                                itemOtherValue.Append("[" + StringUtil.toString(discName1) + "\r\n");
                                itemOtherValue.Append("  " + StringUtil.toString(discName2) + "]\r\n");
                            }
                            else
                            {
                                itemOtherValue.Append("[" + StringUtil.toString(discName) + "]\r\n");
                            }
                            itemOtherValue.Append(StringUtil.toString(discountAmount).PadLeft(5, ' ') + "\r\n");
                        }
                    }
                    // The total discount is taken from the first amount record as stored, with no
                    // reformatting.
                    itemOtherValue.Append("  优惠合计:               " + amountInfoList[0].discountAmount + "\r\n");
                    itemOtherValue.Append("  ********************************\r\n");
                    PrintTextByPaperWidth(itemOtherValue.ToString(), 24, 60);
                    StringBuilder totalSb = new StringBuilder();
                    // sumMoney must parse as a number and is reprinted with two decimals, so
                    // "36.5" shows as "36.50".
                    string totalvalue = " 商品价格:" + Convert.ToDouble(sumMoney).ToString("F2");
                    if (totalvalue.Length < 20)
                    {
                        for (int i = 0; i < 20 - totalvalue.Length; i++)
                        {
                            totalSb.Append("");
                        }
                    }
                    totalSb.Append(" ");
                    totalSb.Append(totalvalue + "\r\n");
                    PrintTextByPaperWidth(totalSb.ToString(), 40, 60);
                    totalSb = new StringBuilder("");
                    totalSb.Append("  ");
                    // The paid line shows the fixed payment label, then actualAmount from the
                    // first amount record, followed by 元.
                    StringBuilder paidSb = new StringBuilder("(" + paymentMethod + ")" + StringUtil.toString(amountInfoList[0].actualAmount));
                    if (paidSb.Length < 14)
                    {
                        for (int i = 0; i < 14 - paidSb.Length; i++)
                        {
                            totalSb.Append(" ");
                        }
                    }
                    totalSb.Append("(" + paymentMethod + ")");
                    totalSb.Append(StringUtil.toString(amountInfoList[0].actualAmount) + "元\r\n");
                    PrintTextByPaperWidth(totalSb.ToString(), 40, 60);
                    StringBuilder totalSb1 = new StringBuilder();
                    totalSb1.Append(" \r\n");
                    totalSb1.Append(" \r\n");
                    totalSb1.Append(" \r\n");
                    totalSb1.Append(" \r\n");
                    // Four blank lines close the delivery copy before the customer copy begins.
                    PrintTextByPaperWidth(totalSb1.ToString(), 40, 60);
                }
                //打印客户联信息
                if (printSmallTicket.Contains("只打印客户联") || printSmallTicket.Contains("正常打印外卖单"))
                {
                    //标题
                    PrintTextByPaperWidth("  给客户\r\n", 40, 60);
                    // The customer copy repeats the delivery copy's title, order line, store name
                    // and time lines. It leaves out the expected-time block, the order number, the
                    // remarks and the address block.
                    PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
                    if (plateFormType == "口碑")
                    {
                        PrintTextByPaperWidth(" #" + orderIndex + plateFormType + "点餐\r\n", 50, 60);
                    }
                    else if (orderWaiMaiType != null && orderWaiMaiType != "")
                    {
                        if (orderWaiMaiType == "ZITI")
                        {
                            PrintTextByPaperWidth(" #" + orderIndex + plateFormType + "堂食\r\n", 50, 60);
                            PrintTextByPaperWidth("  台号:" + tableNum + "\r\n", 50, 60);
                        }
                        else if (orderWaiMaiType == "WAIDAI")
                        {
                            PrintTextByPaperWidth(" #" + orderIndex + plateFormType + "自提\r\n", 50, 60);
                        }
                        else
                        {
                            PrintTextByPaperWidth(" #" + orderIndex + plateFormType + "\r\n", 50, 60);
                        }
                    }
                    else
                    {
                        PrintTextByPaperWidth(" #" + orderIndex + plateFormType + "外卖\r\n", 50, 60);
                    }
                    PrintTextByPaperWidth("     **" + storeName + "**\r\n", 24, 60);
                    PrintTextByPaperWidth("   \r\n", 40, 60);

                    PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);

                    PrintTextByPaperWidth("  下单时间:" + ctime + "\r\n", 24, 60);
                    PrintTextByPaperWidth("  打印时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n", 24, 60);
                    PrintTextByPaperWidth("  打印模式:手动接单打印小票\r\n", 24, 60);
                    PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
                    // From here the item, discount and total sections are built exactly as in the
                    // delivery copy but into fresh buffers. Any layout change made to one copy has
                    // to be repeated in the other.
                    StringBuilder itemHeaderKF = new StringBuilder("");
                    itemHeaderKF.Append(" \r\n");
                    itemHeaderKF.Append("  ********************************\r\n");
                    itemHeaderKF.Append("  --------------------------------\r\n");
                    itemHeaderKF.Append("      品名    数量/重量      金额  \r\n");
                    itemHeaderKF.Append("  --------------------------------\r\n");
                    PrintTextByPaperWidth(itemHeaderKF.ToString(), 24, 60);
                    StringBuilder itemlist = new StringBuilder();
                    // itemlist collects the customer copy's rows independently of itemInfoListTV.
                    foreach (OnLineTakeOutOrderItemInfo itemInfoModel in itemInfoList)
                    {
                        string itemName = itemInfoModel.itemName.ToString() + (itemInfoModel.foodProperty == null ? "" : itemInfoModel.foodProperty.ToString());
                        string unit = itemInfoModel.unit == null ? "" : itemInfoModel.unit.ToString();
                        if (itemName.Length > 10)
                        {
                            while (itemName.Length > 10)
                            {
                                itemlist.Append("  " + itemName.Substring(0, 10) + "\r\n");
                                itemName = itemName.Substring(10);
                            }
                        }
                        if (itemName.Length > 0)
                        {
                            itemlist.Append("  " + itemName + "  " + unit + "\r\n");
                            itemlist.Append("     ");
                        }
                        string itemquantity = StringUtil.toString(itemInfoModel.quantity);
                        if (itemquantity.Length < 6)
                        {
                            for (int i = 0; i < 6 - itemquantity.Length; i++)
                            {
                                itemlist.Append("  ");
                            }
                            itemlist.Append("*").Append(itemquantity);
                        }
                        else
                        {
                            itemlist.Append("*").Append(itemquantity);
                        }
                        itemlist.Append(" ");

                        string itemamount = (Convert.ToDouble(itemInfoModel.price) * Convert.ToDouble(itemInfoModel.quantity)).ToString("F2");
                        if (itemamount.Length < 8)
                        {
                            for (int i = 0; i < 8 - itemamount.Length; i++)
                            {
                                itemlist.Append(" ");
                            }
                            itemlist.Append(itemamount);
                        }
                        else
                        {
                            itemlist.Append(itemamount);
                        }
                        itemlist.Append("  \r\n");

                        //套餐明细
                        if (itemInfoModel.itemType.ToString() == "1")
                        {
                            // Set-meal details are parsed again from the same details text, since
                            // nothing parsed for the delivery copy is kept.
                            List<JObject> itemDetailList = JsonConvert.DeserializeObject<List<JObject>>(itemInfoModel.details.ToString());
                            foreach (JObject jobject in itemDetailList)
                            {
                                string itemDetailName = jobject["skuName"].ToString() + (jobject["foodProperty"] == null ? "" : jobject["foodProperty"].ToString());
                                string itemDetailUnit = jobject["unit"] == null ? "" : jobject["unit"].ToString();
                                if (itemDetailName.Length > 10)
                                {
                                    while (itemDetailName.Length > 10)
                                    {
                                        itemlist.Append("    " + itemDetailName.Substring(0, 10) + "\r\n");
                                        itemDetailName = itemDetailName.Substring(10);
                                    }
                                }
                                if (itemDetailName.Length > 0)
                                {
                                    itemlist.Append("    " + itemDetailName + "  " + itemDetailUnit + "\r\n");
                                    itemlist.Append("               ");
                                }
                                string itemDetailquantity = StringUtil.toString(jobject["quantity"].ToString());
                                if (itemDetailquantity.Length < 6)
                                {
                                    for (int i = 0; i < 6 - itemDetailquantity.Length; i++)
                                    {
                                        itemlist.Append(" ");
                                    }
                                    itemlist.Append("*").Append(itemDetailquantity);
                                }
                                else
                                {
                                    itemlist.Append("*").Append(itemDetailquantity);
                                }
                                itemlist.Append("   ");
                                string itemDetailamount = (Convert.ToDouble(jobject["price"].ToString()) * Convert.ToDouble(jobject["quantity"].ToString())).ToString("F2");
                                if (itemDetailamount.Length < 8)
                                {
                                    for (int i = 0; i < 8 - itemDetailamount.Length; i++)
                                    {
                                        itemlist.Append(" ");
                                    }
                                    itemlist.Append(itemDetailamount);
                                }
                                else
                                {
                                    itemlist.Append(itemDetailamount);
                                }
                                itemlist.Append(" " + "\r\n");
                            }
                        }

                    }
                    PrintTextByPaperWidth(itemlist.ToString(), 32, 60);

                    StringBuilder itemOtherValue = new StringBuilder();
                    itemOtherValue.Append("  ---------------其它-------------\r\n");
                    itemOtherValue.Append("  " + "\r\n");
                    // The fee, discount and total lines follow the same rules as the delivery copy
                    // and read the same first amount record.
                    if (UtilValidate.isNotEmpty(amountInfoList[0].deliveryFee) && !"0".Equals(amountInfoList[0].deliveryFee))
                    {
                        itemOtherValue.Append("  配送费" + "                " + StringUtil.toString(amountInfoList[0].deliveryFee).PadLeft(10, ' ') + "\r\n");
                    }
                    if (UtilValidate.isNotEmpty(discountInfoList))
                    {
                        foreach (OnLineTakeOutOrderDiscountInfo discountInfoModel in discountInfoList)
                        {
                            string discName = discountInfoModel.discountName;
                            string discountAmount = discountInfoModel.amount + "  ";
                            if (discName.Length <= 15)
                            {
                                itemOtherValue.Append("[" + StringUtil.toString(discName) + "]");
                            }
                            else if (discName.Length > 15 && discName.Length <= 30)
                            {
                                string briefdis = discName;
                                string discName1 = briefdis.Substring(0, 10);
                                string discName2 = discName.Substring(10, discName.ToString().Length - 10);
                                itemOtherValue.Append("[" + StringUtil.toString(discName1) + "\r\n");
                                itemOtherValue.Append("  " + StringUtil.toString(discName2) + "]");

                            }
                            else if (discName.Length > 30 && discName.Length <= 40)
                            {
                                string briefdis = discName;
                                string discName1 = briefdis.Substring(0, 10);
                                string discName2 = discName.Substring(10, discName.ToString().Length - 10);
                                itemOtherValue.Append("[" + StringUtil.toString(discName1) + "\r\n");
                                itemOtherValue.Append("  " + StringUtil.toString(discName2) + "]\r\n");
                            }
                            else
                            {
                                itemOtherValue.Append("[" + StringUtil.toString(discName) + "]\r\n");
                            }
                            itemOtherValue.Append(StringUtil.toString(discountAmount).PadLeft(5, ' ') + "\r\n");
                        }
                    }
                    itemOtherValue.Append("  优惠合计:               " + amountInfoList[0].discountAmount + "\r\n");
                    itemOtherValue.Append("  ********************************\r\n");
                    PrintTextByPaperWidth(itemOtherValue.ToString(), 24, 60);
                    StringBuilder totalSb = new StringBuilder();
                    string totalvalue = " 商品价格:" + Convert.ToDouble(sumMoney).ToString("F2");
                    if (totalvalue.Length < 20)
                    {
                        for (int i = 0; i < 20 - totalvalue.Length; i++)
                        {
                            totalSb.Append("");
                        }
                    }
                    totalSb.Append(" ");
                    totalSb.Append(totalvalue + "\r\n");
                    PrintTextByPaperWidth(totalSb.ToString(), 40, 60);
                    totalSb = new StringBuilder("");
                    totalSb.Append("  ");
                    StringBuilder paidSb = new StringBuilder("(" + paymentMethod + ")" + StringUtil.toString(amountInfoList[0].actualAmount));
                    if (paidSb.Length < 14)
                    {
                        for (int i = 0; i < 14 - paidSb.Length; i++)
                        {
                            totalSb.Append(" ");
                        }
                    }
                    totalSb.Append("(" + paymentMethod + ")");
                    totalSb.Append(StringUtil.toString(amountInfoList[0].actualAmount) + "元\r\n");
                    // Unlike the delivery copy, this copy sends no trailing blank lines here; the
                    // blank lines appended after the barcode section end the ticket.
                    PrintTextByPaperWidth(totalSb.ToString(), 40, 60);

                }

                //打印外卖条码
                StringBuilder barcodePrint = new StringBuilder();
                //单号
                if (barCode == "打印")
                {
                    // The barcode is printed only when barCode is exactly "打印" and both version
                    // strings in AttrationItem are non-empty, equal and one of the listed values.
                    // Otherwise only the trailing blank lines are sent.
                    if (!string.IsNullOrEmpty(AttrationItem.cDllVersion) && !string.IsNullOrEmpty(AttrationItem.posDllVersion))
                    {
                        if (AttrationItem.cDllVersion == AttrationItem.posDllVersion)
                        {
                            if (AttrationItem.posDllVersion == "1.0.1.42" || AttrationItem.posDllVersion == "1.0.1.42_REL"
                                || AttrationItem.posDllVersion == "2.0.1.1" || AttrationItem.posDllVersion == "2.0.1.1_REL"
                                || AttrationItem.posDllVersion == "3, 0, 0, 22" || AttrationItem.posDllVersion == "3, 0, 0, 22_REL"
                                || AttrationItem.posDllVersion == "1.0.0.2" || AttrationItem.posDllVersion == "1.0.0.2_REL"
                                || AttrationItem.posDllVersion == "10.20.6.9" || AttrationItem.posDllVersion == "10.20.6.9_REL" || AttrationItem.posDllVersion == "1.0.1.41" || AttrationItem.posDllVersion == "1.0.1.41_REL")
                            {
                                barcodePrint.Append(" \r\n");
                                PrintTextByPaperWidth(barcodePrint.ToString(), 24, 60);
                                // A blank line is flushed before doNotPrintTakeBarCode is called
                                // with the fixed path-like prefix and the order id.
                                doNotPrintTakeBarCode(@"zy\TAKE", platformCode);
                                barcodePrint.Append(" \r\n");
                                // The builder is not cleared after the earlier flush, so the first
                                // blank line is sent again in the final block along with the order
                                // id text.
                                barcodePrint.Append("  " + orderList[0].id.ToString());
                            }
                        }
                    }
                }

                // Six blank lines end every ticket and are sent whether or not the barcode branch
                // ran.
                barcodePrint.Append(" \r\n");
                barcodePrint.Append(" \r\n");
                barcodePrint.Append(" \r\n");
                barcodePrint.Append(" \r\n");
                barcodePrint.Append(" \r\n");
                barcodePrint.Append(" \r\n");
                // Only the status from this final write is checked; the return values of the
                // earlier PrintTextByPaperWidth calls are not read.
                int writeStatus = PrintTextByPaperWidth(barcodePrint.ToString(), 40, 60);
                // isPrint is a static flag shared across the class. While another job holds it,
                // this loop sleeps one second and tries again, up to 60 times.
                for (int i = 0; i < 60; i++)
                {
                    if (ClaimPrinter())
                    {
                        // The job continues only when the write status is 240. Any other value
                        // shows an error box and logs the status.
                        if (writeStatus == 240)
                        {
                            // BeginPrint(0) must also return 240. The flag is cleared before the
                            // BeginPrint(8) call and the database record, so other jobs can
                            // proceed while the record is written.
                            int printStatus = BeginPrint(0);
                            if (printStatus == 240)
                            {
                                isPrint = false;
                                int writeStatus240 = BeginPrint(8);
                                // The displayed platform name is mapped by substring to the
                                // lowercase key stored in CACHE_TAKEAWAY_INFO. A name matching
                                // none of these keeps its original text.
                                if (plateFormType.Contains("饿了么"))
                                {
                                    plateFormType = "eleme";
                                }
                                else if (plateFormType.Contains("美团"))
                                {
                                    plateFormType = "meituan";
                                }
                                else if (plateFormType.Contains("小程序"))
                                {
                                    plateFormType = "qimai";
                                }
                                else if (plateFormType.Contains("京东"))
                                {
                                    plateFormType = "jdhome";
                                }
                                else if (plateFormType.Contains("抖音"))
                                {
                                    plateFormType = "douyin";
                                }
                                // The record uses the order's id, ctime and ptime taken directly
                                // from orderList. An exception from OnLinePrintWaiMai reaches the
                                // outer catch and is logged after the ticket has already started
                                // printing.
                                OnLinePrintWaiMai((orderList[0].id).ToString(), plateFormType, orderList[0].ctime, orderList[0].ptime);
                                return;
                            }
                            else
                            {
                                // Here the write succeeded but starting the print did not, so both
                                // statuses are logged before the user is told to contact an
                                // administrator.
                                isPrint = false;
                                logger.Error("PrintTicket printTakeOutDbTicket：打印状态为:" + printStatus + "," + writeStatus);
                                MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息");
                                return;
                            }
                        }
                        else
                        {
                            isPrint = false;
                            MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息");
                            logger.Error("PrintTicket printTakeOutDbTicket 设置状态为:" + writeStatus);
                            return;
                        }
                    }
                    else
                    {
                        // Each wait blocks the calling thread for one second.
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                // This is reached only after 60 waits without taking the flag. The flag is left
                // to the job holding it and nothing is recorded in the database.
                logger.Error("PrintTicket printTakeOutDbTicket 等待打印超时:" + writeStatus);
                MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息");
            }
            catch (Exception ex)
            {
                // The flag is cleared on any exception so that later jobs are not held up by this
                // one.
                isPrint = false;
                logger.Error("PrintTicket printTakeOutDbTicket catch:" + ex.ToString());
            }
        }

        /// <summary>
        /// Records one print of an order. It looks up CACHE_TAKEAWAY_INFO by order id and platform
        /// key, raises PRINT_NUM when a row exists and inserts a first row otherwise. Exceptions
        /// are passed on to the caller.
        /// </summary>
        public static void OnLinePrintWaiMai(string platOrderID, string platformName, string ctime, string ptime)
        {
            try
            {
                // Both values go through EscapeSqlValue, which doubles single quotes so that a
                // quote inside an id stays part of the string literal.
                string sql = "SELECT *  from CACHE_TAKEAWAY_INFO where ORDER_ID='" + EscapeSqlValue(platOrderID) + "' AND PLATFORM='" + EscapeSqlValue(platformName) + "'    ";
                Database.DataBase db = new Database.DataBase();
                List<Dictionary<string, Object>> takeWaiMaiInfo = new List<Dictionary<string, Object>>();
                takeWaiMaiInfo = db.getDictionaryList(sql);
                if (takeWaiMaiInfo != null && takeWaiMaiInfo.Count > 0)
                {
                    // Only the first matching row is used. A count that reads as empty is treated
                    // as zero prints; for example, a stored "2" becomes 3 after the update.
                    string printNum = takeWaiMaiInfo[0]["PRINT_NUM"].ToString();
                    if (printNum == "")
                    {
                        printNum = "0";
                    }
                    if (printNum == null)
                    {
                        printNum = "0";
                    }
                    // The current count is passed as text, and updateOnLinePrintStatus adds one to
                    // it and writes back the new count and the current time.
                    updateOnLinePrintStatus(platOrderID, platformName, printNum);
                }
                else
                {
                    // No row yet means this is the first recorded print, so a row is inserted with
                    // PRINT_NUM "1".
                    insertCacheTakeawayInfo(platOrderID, platformName, ctime, ptime);
                }
            }
            catch (System.Exception)
            {
                // A bare throw keeps the original stack trace, so the caller's catch logs the real
                // cause.
                throw;
            }
        }

        /// <summary>
        /// Inserts the first print record inside a transaction. It writes the order id, platform
        /// key, a count of 1 and the current local time as text.
        /// </summary>
        private static void insertCacheTakeawayInfo(string platOrderID, string platformName, string ctime, string ptime)
        {
            try
            {
                Database.DataBase db = new Database.DataBase();
                // BeginTransaction is called directly on this connection, so GetSqlConnection has
                // to return it already open.
                SqlConnection conn = db.GetSqlConnection();
                using (var tran = conn.BeginTransaction())
                {
                    try
                    {
                        StringBuilder insertTakeWaiMaiInfoScript = new StringBuilder();
                        insertTakeWaiMaiInfoScript.Clear();
                        insertTakeWaiMaiInfoScript.Append(" INSERT INTO CACHE_TAKEAWAY_INFO ( ");
                        insertTakeWaiMaiInfoScript.Append(" ORDER_ID,PLATFORM,PRINT_NUM, PRINT_TIME )  ");
                        insertTakeWaiMaiInfoScript.Append(" VALUES( ");
                        insertTakeWaiMaiInfoScript.Append(" @ORDER_ID,@PLATFORM,@PRINT_NUM, @PRINT_TIME) ");
                        // The values go in as SqlParameter objects, so quotes in the id or
                        // platform need no escaping here.
                        SqlParameter[] parasInsert =
                                        {
                    new SqlParameter("@ORDER_ID",platOrderID),
                    new SqlParameter("@PLATFORM", platformName),
                    new SqlParameter("@PRINT_NUM", "1"),
                    new SqlParameter("@PRINT_TIME", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                            };
                        int insertresult = db.updateData(insertTakeWaiMaiInfoScript.ToString(), parasInsert, conn, tran);
                        // The transaction is committed only when at least one row was inserted.
                        if (insertresult > 0)
                        {
                            tran.Commit();
                            conn.Close();
                        }
                    }
                    catch (System.Exception)
                    {
                        // On a failure inside the transaction it is rolled back and the connection
                        // closed. The exception is then rethrown.
                        tran.Rollback();
                        conn.Close();
                        throw;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Errors, including a failed insert rethrown above, are logged with the
                // exception message only; the caller's print goes on.
                logger.Error("Login insertTakeoutSetUp Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Sets PRINT_NUM to printNum plus one, and PRINT_TIME to the current time, on every row
        /// matching the order id and platform key.
        /// </summary>
        public static void updateOnLinePrintStatus(string platOrderID, string platformName, string printNum)
        {
            try
             {
               // printNum must be an integer string; for example, "0" becomes 1. Any failure here,
               // including a non-numeric value, is logged in the catch, and no error reaches the
               // caller.
               int printstatus=Convert.ToInt32(printNum)+1;
               StringBuilder updateTakeWaiMaiInfoScript=new StringBuilder();
               // The new count and time are written as quoted text, using the same yyyy-MM-dd
               // HH:mm:ss format as the insert.
               updateTakeWaiMaiInfoScript.Append( " UPDATE CACHE_TAKEAWAY_INFO SET  PRINT_NUM='" + printstatus + "', PRINT_TIME='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  ");
               updateTakeWaiMaiInfoScript.Append(" where ORDER_ID='"+EscapeSqlValue(platOrderID)+"' AND  PLATFORM='"+EscapeSqlValue(platformName)+"' ");
               Database.DataBase db = new Database.DataBase();
               db.update(updateTakeWaiMaiInfoScript.ToString());
             }
             catch (System.Exception ex)
             {
                 logger.Error("PrintTicket updateOnLinePrintStatus Error: " + ex.ToString());
             }
        }

        /// <summary>
        /// Doubles every single quote, so a'b becomes a''b. A null value is returned as null, which
        /// string concatenation turns into an empty literal.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
