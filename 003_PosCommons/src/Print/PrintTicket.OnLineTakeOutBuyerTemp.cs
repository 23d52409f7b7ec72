/*
 * Lays out the customer copy of an online takeaway receipt as fixed-width text blocks with CRLF
 * line ends, then starts printing it. OnLinePrintTakeOutBuyerTicketTemp reads the first order and
 * the first amount record and builds header, item, extra-charge, payment and bottom blocks. It
 * stores each block in a dictionary under a fixed key. The store name comes from the static
 * UserLoginModel.STORE_NAME, and the barcode step reads static version strings from AttrationItem.
 * After the blocks are built it calls BeginPrint and OnLinePrintWaiMai with the order id and a
 * mapped platform code, then returns the dictionary; suppressed print modes and any exception
 * return null instead.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using PosCommons.CommonMethod;
using PosCommons.Model;
using PosCommons.Model.Temp;
using PosCommons.Model.UserModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Policy;
using System.Text;
using System.Web.Security;
using System.Windows.Forms;

namespace PosCommons.Print
{
    public partial class PrintTicket
    {
        /// <summary>
        /// 外卖订单 
        /// </summary>
        /// <param name="orderList"></param>
        /// <param name="itemInfoList"></param>
        /// <param name="discountInfoList"></param>
        /// <param name="amountInfoList"></param>
        /// <param name="sumMoney"></param>
        /// <param name="receivedMoney"></param>
        public static Dictionary<string, Object> OnLinePrintTakeOutBuyerTicketTemp(List<OnLineTakeOutOrder> orderList, List<OnLineTakeOutOrderItemInfo> itemInfoList, List<OnLineTakeOutOrderDiscountInfo> discountInfoList, List<OnLineTakeOutOrderAmountInfo> amountInfoList, string sumMoney, string receivedMoney, string manualTakeOrdersStatus, String printSmallTicket, string barCode)
        {
            // Every failure inside is caught, logged and turned into a null return. That covers an
            // empty orderList or amountInfoList, a null item name, a non-numeric price or
            // quantity, and a set-meal JSON entry with a missing key.
            try
            {
                // The print-mode text is matched by substring. When it asks for only the delivery
                // copy ("只打印配送联") or for no takeaway slip ("不打印外卖单"), nothing is built or printed
                // and the caller gets null.
                if (printSmallTicket.Contains("只打印配送联") || printSmallTicket.Contains("不打印外卖单"))
                {
                    return null;
                }
                Dictionary<string, Object> data = new Dictionary<string, Object>();

                // Only the first order record is read; any further entries in orderList are
                // ignored.
                string platformType = orderList[0].platformType;
                string storeName = UserLoginModel.STORE_NAME;
                string orderIndex = orderList[0].orderIndex;
                string pTime = orderList[0].ptime;
                string cTime = orderList[0].ctime;
                string remark = orderList[0].remark;
                string userName = orderList[0].userName;
                string userMobil = orderList[0].userMobil;
                string userTelephone = orderList[0].userTelephone;
                string userAddress = orderList[0].userAddress;
                string payWay = "在线支付";
                string paymentWay = "";
                string invoiceTitle = orderList[0].invoiceTitle;
                string invoiceTaxpayerId = orderList[0].invoiceTaxpayerId;
                string tableNum = orderList[0].tableNum;
                string diningDate = orderList[0].ptime;
                string oiid = orderList[0].id;

                // The header is kept as a list of separate lines, unlike the other blocks, which
                // are single strings. Each line starts with two spaces and ends with CRLF.
                List<string> printHeader = new List<string>();
                printHeader.Add("  给客户\r\n");
                printHeader.Add("  --------------------------------\r\n");
                // The header line always shows the order index and the platform label. One
                // specific label and every label that reaches the final else get the "外卖"
                // (takeaway) suffix.
                if (platformType == "口碑")
                {
                    printHeader.Add("  **  #" + orderIndex + platformType + "外卖**\r\n");
                }
                else if (paymentWay != null && paymentWay != "")
                {
                    if (paymentWay == "ZITI")
                    {
                        PrintTextByPaperWidth("  **  #" + orderIndex + platformType + "堂食**\r\n", 40, 60);
                        PrintTextByPaperWidth("  台号:" + tableNum + "\r\n", 40, 60);
                    }
                    else if (paymentWay == "WAIDAI")
                    {
                        PrintTextByPaperWidth("  **  #" + orderIndex + platformType + "自提**\r\n", 40, 60);
                    }
                    else
                    {
                        PrintTextByPaperWidth("  **  #" + orderIndex + platformType + "**\r\n", 40, 60);
                    }
                }
                else
                {
                    printHeader.Add("  **  #" + orderIndex + platformType + "外卖**\r\n");
                }
                printHeader.Add("     **" + storeName + "**\r\n");
                printHeader.Add("   \r\n");

                printHeader.Add("  --------------------------------\r\n");
                printHeader.Add("  下单时间:" + cTime + "\r\n");
                // The print time is taken from the local clock when the ticket is built, not from
                // the order record.
                printHeader.Add("  打印时间:" + (DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss") + "\r\n");
                printHeader.Add("  打印模式:手动接单打印小票\r\n");
                printHeader.Add("  --------------------------------\r\n");
                data.Add("printHeader", printHeader);


                StringBuilder itemHeader = new StringBuilder();
                itemHeader.Append("  ********************************\r\n");
                itemHeader.Append("  --------------------------------\r\n");
                itemHeader.Append("      品名    数量/重量      金额  \r\n");
                itemHeader.Append("  --------------------------------\r\n");

                data.Add("itemHeader", itemHeader.ToString());

                StringBuilder itemBody = new StringBuilder();
                foreach (OnLineTakeOutOrderItemInfo itemInfo in itemInfoList)
                {
                    String itemName = itemInfo.itemName;
                    String itemUnit = itemInfo.unit;

                    // Long names are cut into 10-character rows. For example, a 23-character name
                    // gives two rows of 10 characters each, and the last 3 characters share a row
                    // with the unit. A name of exactly 10 characters skips the loop and prints
                    // whole.
                    if (itemName.Length > 10)
                    {
                        for (; itemName.Length > 10; itemName = itemName.Substring(10))
                        {
                            itemBody.Append("  " + itemName.Substring(0, 10) + "\r\n");
                        }
                    }
                    if (itemName.Length > 0)
                    {
                        itemBody.Append("  " + itemName + "  " + itemUnit + "\r\n");
                        // Fifteen spaces of indent put the quantity and amount on their own row
                        // beneath the name.
                        itemBody.Append("               ");
                    }
                    String num = StringUtil.toString(itemInfo.quantity);

                    // Right-aligns the quantity in a 7-character field made of padding, "*" and
                    // the number. For example, "2" gets 5 spaces, so the field is "     *2". Six
                    // or more characters get no padding and push the amount to the right.
                    if (num.Length < 6)
                    {
                        for (int i = 0; i < 6 - num.Length; i++)
                        {
                            itemBody.Append(" ");
                        }
                        itemBody.Append("*").Append(num);
                    }
                    else
                    {
                        itemBody.Append("*").Append(num);
                    }

                    itemBody.Append("   ");

                    // The line amount is unit price times quantity, formatted to two decimals. For
                    // example, 3.5 × 2 gives "7.00". The length check below left-pads it to 8
                    // characters, so "7.00" gets 4 spaces.
                    String price = (Convert.ToDouble(itemInfo.price) * Convert.ToDouble(itemInfo.quantity)).ToString("F2");
                    if (price.Length < 8)
                    {
                        for (int i = 0; i < 8 - price.Length; i++)
                        {
                            itemBody.Append(" ");
                        }
                        itemBody.Append(price);
                    }
                    else
                    {
                        itemBody.Append(price);
                    }
                    itemBody.Append(" \r\n");

                    // Items of type "1" carry their contents as a JSON array in details. Each
                    // entry needs skuName, unit, quantity and price, and is laid out like a main
                    // item but indented by four spaces instead of two.
                    if (itemInfo.itemType.ToString() == "1")
                    {
                        List<JObject> detailsList = JsonConvert.DeserializeObject<List<JObject>>(itemInfo.details.ToString());

                        foreach (JObject details in detailsList)
                        {
                            String itemName1 = details["skuName"].ToString();
                            String itemUnit1 = details["unit"] == null ? "" : details["unit"].ToString();

                            if (itemName1.Length > 10)
                            {
                                for (; itemName1.Length > 10; itemName1 = itemName1.Substring(10))
                                {
                                    itemBody.Append("    " + itemName1.Substring(0, 10) + "\r\n");
                                }
                            }
                            if (itemName1.Length > 0)
                            {
                                itemBody.Append("    " + itemName1 + "  " + itemUnit1 + "\r\n");
                                itemBody.Append("               ");
                            }
                            String num1 = StringUtil.toString(details["quantity"].ToString());

                            if (num1.Length < 6)
                            {
                                for (int i = 0; i < 6 - num1.Length; i++)
                                {
                                    itemBody.Append(" ");
                                }
                                itemBody.Append("*").Append(num1);
                            }
                            else
                            {
                                itemBody.Append("*").Append(num1);
                            }

                            itemBody.Append("   ");

                            // A sub-item's amount is its own price times its own quantity; the
                            // parent's quantity does not scale it.
                            String price1 = (Convert.ToDouble(details["price"].ToString()) * Convert.ToDouble(details["quantity"].ToString())).ToString("F2");
                            if (price1.Length < 8)
                            {
                                for (int i = 0; i < 8 - price1.Length; i++)
                                {
                                    itemBody.Append(" ");
                                }
                                itemBody.Append(price1);
                            }
                            else
                            {
                                itemBody.Append(price1);
                            }
                            itemBody.Append(" \r\n");
                        }
                    }
                }


                data.Add("itemBody", itemBody.ToString());


                StringBuilder otherString = new StringBuilder();
                otherString.Append("  ---------------其它-------------\r\n");
                // The delivery fee line is added only when the fee text is not empty and not
                // exactly "0". The fee is left-padded to 10 characters after a fixed label.
                if (UtilValidate.isNotEmpty(amountInfoList[0].deliveryFee) && !("0".Equals(amountInfoList[0].deliveryFee)))
                {
                    otherString.Append("  配送费                " + StringUtil.toString(amountInfoList[0].deliveryFee).PadLeft(10, ' ') + "\r\n");
                }
                // Each discount prints its name in square brackets, followed by its amount with
                // two trailing spaces, left-padded to at least 5 characters.
                if (UtilValidate.isNotEmpty(discountInfoList))
                {
                    foreach (OnLineTakeOutOrderDiscountInfo discountInfo in discountInfoList)
                    {
                        String discountName = discountInfo.discountName;
                        String amount = discountInfo.amount + "  ";

                        // Names of up to 15 characters stay on one line, and the amount follows on
                        // the same line.
                        if (discountName.Length <= 15)
                        {
                            otherString.Append("[" + StringUtil.toString(discountName) + "]");
                        }
                        else if (discountName.Length > 15 && discountName.Length <= 30)
                        {
                            // Despite the variable names, 16 to 30 character names split after 10
                            // characters. The remainder goes on a second line that closes the
                            // bracket, and the amount follows it directly.
                            String str = discountName;
                            String first15Char = str.Substring(0, 10);
                            String last15Char = discountName.Substring(10, discountName.ToString().Length - 10);

                            otherString.Append("[" + StringUtil.toString(first15Char) + "\r\n");
                            otherString.Append("  " + StringUtil.toString(last15Char) + "]");
                        }
                        else if (discountName.Length > 30 && discountName.Length <= 40)
                        {
                            // Names of 31 to 40 characters split the same way, after 10
                            // characters. Here a line break follows the closing bracket, so the
                            // amount lands on its own line.
                            String str = discountName;
                            String first15Char = str.Substring(0, 10);
                            String last15Char = discountName.Substring(10, discountName.ToString().Length - 10);

                            otherString.Append("[" + StringUtil.toString(first15Char) + "\r\n");
                            otherString.Append("  " + StringUtil.toString(last15Char) + "]" + "\r\n");
                        }
                        else
                        {
                            // Names longer than 40 characters are not split; the whole name is
                            // bracketed and the amount goes on the next line.
                            otherString.Append("[" + StringUtil.toString(discountName) + "]" + "\r\n");
                        }
                        otherString.Append(StringUtil.toString(amount).PadLeft(5, ' ') + "\r\n");
                    }
                }
                // The discount total is printed from the first amount record as given, without
                // padding or formatting.
                otherString.Append("  优惠合计:               " + amountInfoList[0].discountAmount + "\r\n");
                otherString.Append("  ********************************\r\n");

                data.Add("otherString", otherString.ToString());

                StringBuilder payString = new StringBuilder();
                // The goods total is formatted to two decimals and right-aligned to 22 characters.
                // For example, a sum of 35 gives "商品价格:35.00", which is 10 characters and gets 12
                // leading spaces. Padding counts characters, not printed width.
                String price2 = "商品价格:" + Convert.ToDouble(sumMoney).ToString("F2");
                if (price2.Length < 22)
                {
                    for (int i = 0; i < 22 - price2.Length; i++)
                    {
                        payString.Append(" ");
                    }
                }
                payString.Append(price2 + "\r\n");
                // payString1 is built only to measure the paid line. For example, "(在线支付)" plus
                // "30.5" is 10 characters, so 6 spaces are added to reach 16.
                StringBuilder payString1 = new StringBuilder("(" + payWay + ")" + StringUtil.toString(amountInfoList[0].actualAmount));
                if (payString1.Length < 16)
                {
                    for (int i = 0; i < 16 - payString1.Length; i++)
                    {
                        payString.Append(" ");
                    }
                }
                payString.Append("(" + payWay + ")");
                payString.Append(StringUtil.toString(amountInfoList[0].actualAmount) + "元\r\n");

                data.Add("payString", payString.ToString());


                // The bottom block is six lines that each hold a single space.
                StringBuilder bottomString = new StringBuilder();
                bottomString.Append(" \r\n");
                bottomString.Append(" \r\n");
                bottomString.Append(" \r\n");
                bottomString.Append(" \r\n");
                bottomString.Append(" \r\n");
                bottomString.Append(" \r\n");
                // The barcode step runs only when barCode is "打印", both version strings are
                // non-empty and equal, and the version is one of the listed values. In that case
                // the payment text plus a blank line is printed through PrintTextByPaperWidth with
                // 24 and 60. Then doNotPrintTakeBarCode gets a folder name and the order id, and
                // the id is appended to payString after a blank line.
                if (barCode == "打印")
                {
                    if (!string.IsNullOrEmpty(AttrationItem.cDllVersion) && !string.IsNullOrEmpty(AttrationItem.posDllVersion))
                    {
                        if (AttrationItem.cDllVersion == AttrationItem.posDllVersion && (AttrationItem.posDllVersion == "1.0.1.42" || AttrationItem.posDllVersion == "1.0.1.42_REL" || AttrationItem.posDllVersion == "2.0.1.1" || AttrationItem.posDllVersion == "2.0.1.1_REL" || AttrationItem.posDllVersion == "3, 0, 0, 22" || AttrationItem.posDllVersion == "3, 0, 0, 22_REL" || AttrationItem.posDllVersion == "1.0.0.2" || AttrationItem.posDllVersion == "1.0.0.2_REL" || AttrationItem.posDllVersion == "10.20.6.9" || AttrationItem.posDllVersion == "10.20.6.9_REL" || AttrationItem.posDllVersion == "1.0.1.41" || AttrationItem.posDllVersion == "1.0.1.41_REL"))
                        {
                            payString.Append(" \r\n");
                            PrintTextByPaperWidth(payString.ToString(), 24, 60);

                            doNotPrintTakeBarCode(@"zalriza\TAKE", orderList[0].id.ToString());

                            payString.Append(" \r\n");

                            payString.Append("  " + orderList[0].id.ToString());
                        }
                    }
                }


                data["payString"] = payString.ToString();
                data.Add("bottomString", bottomString.ToString());
                // BeginPrint is called with 8 before OnLinePrintWaiMai, which receives the order
                // id, the mapped platform code, and the order's ctime and ptime.
                BeginPrint(8);
                // Maps the Chinese platform label, matched by substring, to the lowercase code
                // passed to OnLinePrintWaiMai. A label that matches none of these is passed
                // through unchanged.
                if (platformType.Contains("饿了么"))
                {
                    platformType = "eleme";
                }
                else if (platformType.Contains("美团"))
                {
                    platformType = "meituan";
                }
                else if (platformType.Contains("小程序"))
                {
                    platformType = "qimai";
                }
                else if (platformType.Contains("京东"))
                {
                    platformType = "jdhome";
                }
                else if (platformType.Contains("抖音"))
                {
                    platformType = "douyin";
                }
                OnLinePrintWaiMai(orderList[0].id.ToString(), platformType, orderList[0].ctime, orderList[0].ptime);
                // The dictionary holds printHeader as a list of strings, and itemHeader, itemBody,
                // otherString, payString and bottomString as strings.
                return data;
            }
            catch (Exception e)
            {
                // The logged text names printTakeOutBuyerTicketTemp, so searching logs for the
                // method's own name will not find these entries.
                logger.Error("PrintTicket printTakeOutBuyerTicketTemp catch:" + e.ToString());
                return null;
            }
        }
    }
}
