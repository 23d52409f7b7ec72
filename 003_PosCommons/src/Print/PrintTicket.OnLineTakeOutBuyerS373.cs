/*
 * Prints one takeout order as receipt text through the shared PrintTextByPaperWidth helper, and
 * can print a delivery copy, a customer copy, or both, depending on the printSmallTicket setting.
 * The method first builds the notes block (remark, invoice title, tax number) once. Each copy then
 * sends its header, item table, the "其它" section (delivery fee and discounts) and the totals in
 * separate calls. A common tail may add a barcode step and three blank lines, and that last call's
 * return code decides the rest. The method then calls OnLinePrintWaiMai and waits on the static
 * isPrint flag to run the BeginPrint steps. Every exception is caught and logged, and isPrint is
 * cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Management;
using System.Diagnostics;
using System.Windows.Forms;
using PosCommons.CommonMethod;
using Newtonsoft.Json.Linq;
using PosCommons.UI;
using PosCommons.Model;
using PosCommons.Model.UserModel;
using Newtonsoft.Json;
using PosCommons.Model.Temp;

namespace PosCommons.Print
{
    public partial class PrintTicket
    {
        /// <summary>
        /// s373 打印外卖小票
        /// 收银小票
        /// </summary>
        public static void OnLinePrintTakeOutBuyerTicketAboutS373(List<OnLineTakeOutOrder> orderList, List<OnLineTakeOutOrderItemInfo> itemInfoList, List<OnLineTakeOutOrderDiscountInfo> discountInfoList, List<OnLineTakeOutOrderAmountInfo> amountInfoList, string sumMoney, string receivedMoney, string manualTakeOrdersStatus, string printSmallTicket, string barCode)
        {
            // Everything runs inside one try. A failure anywhere, such as an empty list at index
            // 0, a non-numeric price, or bad set-meal JSON, stops the printing where it happens
            // and goes to the catch at the end. Nothing is thrown back to the caller.
            try
            {
                // An exact match on "不打印外卖单" exits before anything is built or sent. A null
                // printSmallTicket passes this check but throws at the Contains calls further
                // down, and that exception is logged by the catch.
                if (printSmallTicket == "不打印外卖单")
                {
                    return;
                }
                // Only the first order in orderList is read, for every order field below. An empty
                // list throws ArgumentOutOfRangeException, which is caught and logged. The
                // platform name is printed in the ticket titles and is mapped to a short code
                // after a successful print.
                String platformType = orderList[0].platformType;   //不同的外卖平台类型

                //餐厅信息
                String STORE_NAME = UserLoginModel.STORE_NAME;  //门店名称


                //订单信息
                String orderId = orderList[0].orderIndex;    //订单编号
                // ptime is the expected delivery time. When it is empty, the delivery copy prints
                // an "immediate delivery" line instead of the three-line time block.
                String ptime = orderList[0].ptime;    //期望达到时间
                String ctime = orderList[0].ctime;       //下单时间
                String remark = orderList[0].remark;    //备注
                String InfoStore = "";    //收藏门店
                String recipientName = orderList[0].userName;    //收件人姓名
                String recipientMobile = orderList[0].userMobil;    //收件人电话
                String recipientTelephone = orderList[0].userTelephone;    //收件人固定电话
                String recipientAddress = orderList[0].userAddress;    //收件信息
                // The payment label is always the fixed "在线支付" text. It only appears in the
                // bracketed part of the payment line of both copies.
                String payWayOrderRemark = "在线支付";    //支付方式
                // orderStatus picks the ticket title below: "ZITI", "WAIDAI", any other non-empty
                // value, or empty. It also gates the "给配送" header for koubei orders.
                String orderStatus = "";
                String invoiceTitle = orderList[0].invoiceTitle;   //发票抬头
                String invoiceTaxpayerId = orderList[0].invoiceTaxpayerId;  //税号
                String tableNum = orderList[0].tableNum;//台号
                String pltname = orderList[0].ptime; //加工时间
                String id = orderList[0].id; //订单ID

                //配送联\客户联\共用超出小票长度的信息
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

                //支付\商品 超出小票长度的信息
                System.Text.StringBuilder stringBuilderTwo = new System.Text.StringBuilder();

                // When InfoStore has text, it is added as one prefixed line at the top of the
                // notes block.
                if (string.IsNullOrEmpty(InfoStore))
                {
                }
                else
                {

                    InfoStore = "收藏门店:" + InfoStore;
                    stringBuilder.Append("  " + InfoStore + "\r\n");

                }

                // An empty remark still prints the "备注:" label. Because the label already ends in
                // a line break and another one is appended, a blank line follows it.
                if (string.IsNullOrEmpty(remark))
                {
                    remark = "备注:\r\n";
                    stringBuilder.Append("  " + remark + "\r\n");
                }
                else
                {

                    // The remark is prefixed, stripped of CR and LF, and cut into 15-character
                    // lines with a ceiling division. For example, a 32-character result gives
                    // 32/15 = 2 with remainder 2, so three lines of 15, 15 and 2 characters are
                    // written.
                    remark = "备注:" + remark;
                    remark = Regex.Replace(remark, @"[\r\n]", "");
                    int remarkLine = remark.Length / 15;
                    if (remark.Length % 15 > 0)
                    {
                        remarkLine++;
                    }
                    for (int i = 0; i < remarkLine; i++)
                    {
                        stringBuilder.Append("  " + new string(remark.Skip(i * 15).Take(15).ToArray()) + "\r\n");
                    }

                }


                if (string.IsNullOrEmpty(invoiceTitle))
                {
                }
                else
                {

                    // The invoice title is wrapped the same way but 10 characters per line. For
                    // example, a 23-character "发票:" string gives 23/10 = 2 plus one for the
                    // remainder, so lines of 10, 10 and 3 are written.
                    invoiceTitle = "发票:" + invoiceTitle;
                    invoiceTitle = Regex.Replace(invoiceTitle, @"[\r\n]", "");
                    int invoiceTitleLine = invoiceTitle.Length / 10;
                    if (invoiceTitle.Length % 10 > 0)
                    {
                        invoiceTitleLine++;
                    }
                    for (int i = 0; i < invoiceTitleLine; i++)
                    {
                        stringBuilder.Append("  " + new string(invoiceTitle.Skip(i * 10).Take(10).ToArray()) + "\r\n");
                    }

                }

                if (string.IsNullOrEmpty(invoiceTaxpayerId))
                {
                }
                else
                {

                    // The tax number uses the same 10-character wrapping as the invoice title. An
                    // empty or null value adds nothing to the notes block.
                    invoiceTaxpayerId = "税号:" + invoiceTaxpayerId;
                    invoiceTaxpayerId = Regex.Replace(invoiceTaxpayerId, @"[\r\n]", "");
                    int invoiceTaxpayerIdLine = invoiceTaxpayerId.Length / 10;
                    if (invoiceTaxpayerId.Length % 10 > 0)
                    {
                        invoiceTaxpayerIdLine++;
                    }
                    for (int i = 0; i < invoiceTaxpayerIdLine; i++)
                    {
                        stringBuilder.Append("  " + new string(invoiceTaxpayerId.Skip(i * 10).Take(10).ToArray()) + "\r\n");
                    }

                }
                System.Text.StringBuilder stringBuilder1 = new System.Text.StringBuilder();
                // The mode strings are matched with Contains. "只打印配送联" or "正常打印外卖单" selects the
                // delivery copy, and the later check with "只打印客户联" or "正常打印外卖单" selects the
                // customer copy, so the normal mode prints both in that order.
                if (printSmallTicket.Contains("只打印配送联") || printSmallTicket.Contains("正常打印外卖单"))
                {


                    #region     配送员小票
                    // For "koubei" or "口碑", the "给配送" header is printed only when orderStatus has
                    // text. Every other platform always gets the plain header line.
                    if (platformType == "koubei" || platformType == "口碑")
                    {
                        if (!string.IsNullOrEmpty(orderStatus)) PrintTextByPaperWidth("  给配送" + orderStatus + "\r\n", 30, 60);
                    }
                    else
                        PrintTextByPaperWidth("  给配送\r\n", 30, 60);


                    PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);

                    // Only the exact name "口碑" gets the "点餐" title; "koubei" falls through to the
                    // orderStatus checks. "ZITI" adds "堂食" plus a table-number line, "WAIDAI" adds
                    // "自提", any other non-empty status prints the bare number and platform, and an
                    // empty status adds "外卖".
                    if (platformType == "口碑")
                    {
                        PrintTextByPaperWidth("  **  #" + orderId + platformType + "点餐**\r\n", 30, 60);
                    }
                    else if (orderStatus != null && orderStatus != "")
                    {
                        if (orderStatus == "ZITI")
                        {
                            PrintTextByPaperWidth("  **  #" + orderId + platformType + "堂食**\r\n", 30, 60);
                            PrintTextByPaperWidth("  台号:" + tableNum + "\r\n", 30, 60);
                        }
                        else if(orderStatus == "WAIDAI")
                        {
                            PrintTextByPaperWidth("  **  #" + orderId + platformType + "自提**\r\n", 30, 60);
                        }
                        else
                        {
                            PrintTextByPaperWidth("  **  #" + orderId + platformType + "**\r\n", 30, 60);
                        }
                    }
                    else
                    {
                        PrintTextByPaperWidth("  **  #" + orderId + platformType + "外卖**\r\n", 30, 60);
                    }

                    //门店
                    PrintTextByPaperWidth("     **" + STORE_NAME + "**\r\n", 24, 60);


                    // A non-empty ptime is printed unchanged between two label lines, so its
                    // format comes straight from the order data.
                    if (string.IsNullOrEmpty(ptime))
                    {
                        PrintTextByPaperWidth("  期望立即送达！\r\n", 30, 60);
                    }
                    else
                    {
                        PrintTextByPaperWidth("  期望于\r\n", 30, 60);
                        PrintTextByPaperWidth("    " + ptime + "\r\n", 28, 60);
                        PrintTextByPaperWidth("                 送达\r\n", 30, 60);
                    }

                    PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);

                    //下单时间
                    PrintTextByPaperWidth("  下单时间:" + ctime + "\r\n", 24, 60);
                    // The print time is the local clock at the moment this line is built. The
                    // delivery and customer copies can therefore show different seconds.
                    PrintTextByPaperWidth("  打印时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n", 24, 60);
                    PrintTextByPaperWidth("  打印模式:手动接单打印小票\r\n", 24, 60);


                    //订单号
                    PrintTextByPaperWidth("  订单号:" + id + "\r\n", 24, 60);
                    PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);

                    //备注

                    PrintTextByPaperWidth(stringBuilder.ToString(), 30, 60);

                    //送货地址
                    System.Text.StringBuilder adressAddress = new System.Text.StringBuilder();
                    adressAddress.Append("  -------------------------------\r\n");
                    //Java代码中把字符串中的两端是 \n \r的剔除掉，但是中间的 \n 和 \r 还是存在的，就会造成地址打印的时候空行
                    recipientAddress = Regex.Replace(recipientAddress, @"[\n\r]", "");
                    if (recipientAddress.Length > 15)
                    {
                        // Each pass emits the first 15 characters and keeps the rest. For a
                        // 40-character address this writes 15 and 15, and the 10 left over are
                        // written by the next check. For exactly 30 characters the loop stops with
                        // 15 left, so a remainder line is still written.
                        while (recipientAddress.Length > 15)
                        {
                            adressAddress.Append("  " + recipientAddress.Substring(0, 15) + "\r\n");
                            recipientAddress = recipientAddress.Substring(15);
                        }
                    }
                    if (recipientAddress.Length > 0)
                    {
                        adressAddress.Append("  " + recipientAddress + "\r\n");
                    }

                    // Mobile, landline and name each get their own line even when empty, so the
                    // block keeps the same shape for every order.
                    adressAddress.Append("  " + recipientMobile + "\r\n");
                    adressAddress.Append("  " + recipientTelephone + "\r\n");
                    adressAddress.Append("  " + recipientName + "\r\n");
                    adressAddress.Append("  -------------------------------\r\n");
                    PrintTextByPaperWidth(adressAddress.ToString(), 30, 60);

                    //菜品标题
                    System.Text.StringBuilder title = new System.Text.StringBuilder();
                    title.Append("  ********************************\r\n");
                    title.Append("  --------------------------------\r\n");
                    title.Append("      品名    数量/重量      金额  \r\n");
                    title.Append("  --------------------------------\r\n");
                    PrintTextByPaperWidth(title.ToString(), 24, 60);
                    //循环便利菜品信息

                    foreach (OnLineTakeOutOrderItemInfo takeOrder in itemInfoList)
                    {
                        // In the delivery copy, foodProperty is appended directly to the item name
                        // and a null unit becomes an empty string. Both fields are guarded against
                        // null here, unlike in the customer copy.
                        String itemName = takeOrder.itemName.ToString() + (takeOrder.foodProperty == null ? "" : takeOrder.foodProperty.ToString());
                        String unit = takeOrder.unit == null ? "" : takeOrder.unit.ToString();
                        // Names longer than 15 characters are cut into 15-character lines. The
                        // last piece carries the unit and is followed by an 11-space indent, so
                        // quantity and price go on the next line. An empty name writes neither the
                        // name line nor the indent.
                        if (itemName.Length > 15)
                        {
                            while (itemName.Length > 15)
                            {
                                stringBuilderTwo.Append("  " + itemName.Substring(0, 15) + "\r\n");
                                itemName = itemName.Substring(15);
                            }
                        }
                        if (itemName.Length > 0)
                        {
                            stringBuilderTwo.Append("  " + itemName + "  " + unit + "\r\n");
                            stringBuilderTwo.Append("           ");
                        }
                        //数量
                        String quantityString = StringUtil.toString(takeOrder.quantity);
                        // The quantity is left-padded to six characters before the "*". For
                        // example, "2" gets five spaces and becomes "     *2". Six or more
                        // characters are written unpadded and shift the price column right.
                        if (quantityString.Length < 6)
                        {
                            for (int i = 0; i < (6 - quantityString.Length); i++)
                            {
                                stringBuilderTwo.Append(" ");
                            }
                            stringBuilderTwo.Append("*").Append(quantityString);
                        }
                        else
                        {
                            stringBuilderTwo.Append("*").Append(quantityString);
                        }
                        stringBuilderTwo.Append("   ");
                        //价格
                        string basePrice = (Convert.ToDouble(takeOrder.price) * Convert.ToDouble(takeOrder.quantity)).ToString("F2");
                        if (basePrice.Length < 8)
                        {
                            for (int i = 0; i < (8 - basePrice.Length); i++)
                            {
                                stringBuilderTwo.Append(" ");
                            }
                            stringBuilderTwo.Append(basePrice);
                        }
                        else
                        {
                            stringBuilderTwo.Append(basePrice);
                        }
                        stringBuilderTwo.Append(" \r\n");
                        //如果是套餐
                        if (takeOrder.itemType.ToString() == "1")
                        {
                            List<JObject> detailList = JsonConvert.DeserializeObject<List<JObject>>(takeOrder.details.ToString());
                            foreach (JObject detail in detailList)
                            {
                                // A missing key makes the JObject indexer return null, so the null
                                // checks turn an absent foodProperty or unit into an empty string.
                                // skuName, quantity and price have no such guard.
                                String subitemName = ((object)detail["skuName"]).ToString() + (detail["foodProperty"] == null ? "" : ((object)detail["foodProperty"]).ToString());
                                String subitemUnit = (detail["unit"] == null ? "" : ((object)detail["unit"]).ToString());
                                if (subitemName.Length > 15)
                                {
                                    while (subitemName.Length > 15)
                                    {
                                        // Sub-items use a four-space indent and a 15-space lead
                                        // before the quantity, four more than the parent item.
                                        // This places them visibly under the set meal while the
                                        // same six and eight character padding keeps the amounts
                                        // aligned.
                                        stringBuilderTwo.Append("    " + subitemName.Substring(0, 15) + "\r\n");
                                        subitemName = subitemName.Substring(15);
                                    }
                                }
                                if (subitemName.Length > 0)
                                {
                                    stringBuilderTwo.Append("    " + subitemName + "  " + subitemUnit + "\r\n");
                                    stringBuilderTwo.Append("               ");
                                }
                                //数量
                                String quantityString2 = StringUtil.toString(((object)detail["quantity"]).ToString());
                                if (quantityString2.Length < 6)
                                {
                                    for (int i = 0; i < (6 - quantityString2.Length); i++)
                                    {
                                        stringBuilderTwo.Append(" ");
                                    }
                                    stringBuilderTwo.Append("*").Append(quantityString2);
                                }
                                else
                                {
                                    stringBuilderTwo.Append("*").Append(quantityString2);
                                }
                                stringBuilderTwo.Append("   ");
                                //价格
                                string basePrice2 = (Convert.ToDouble(((object)detail["price"]).ToString()) * Convert.ToDouble(((object)detail["quantity"]).ToString())).ToString("F2");
                                if (basePrice2.Length < 8)
                                {
                                    for (int i = 0; i < (8 - basePrice2.Length); i++)
                                    {
                                        stringBuilderTwo.Append(" ");
                                    }
                                    stringBuilderTwo.Append(basePrice2);
                                }
                                else
                                {
                                    stringBuilderTwo.Append(basePrice2);
                                }
                                stringBuilderTwo.Append(" \r\n");
                            }
                        }
                    }
                    // The whole item table is sent in one call with 18 as the second argument,
                    // while the headers and totals around it pass 24 or 30.
                    PrintTextByPaperWidth(stringBuilderTwo.ToString(), 18, 60);



                    System.Text.StringBuilder itemIfno = new System.Text.StringBuilder();

                    itemIfno.Append("  ---------------其它-------------\r\n");
                    itemIfno.Append("  \r\n");


                    // Only the first amount record is used. The delivery fee line is left out when
                    // the fee is empty or equal to "0", and is otherwise right-aligned in ten
                    // characters after the label.
                    if (UtilValidate.isNotEmpty(amountInfoList[0].deliveryFee) && !"0".Equals(amountInfoList[0].deliveryFee))
                    {
                        itemIfno.Append("  配送费                " + (StringUtil.toString(amountInfoList[0].deliveryFee).PadLeft(10, ' ')) + "\r\n");
                    }
                    //优惠信息
                    if (UtilValidate.isNotEmpty(discountInfoList))
                    {
                        foreach (OnLineTakeOutOrderDiscountInfo takeOrderPayMenthInfo in discountInfoList)
                        {
                            String mentName = takeOrderPayMenthInfo.discountName;
                            String mentValue = takeOrderPayMenthInfo.amount + "  ";
                            // The bracket layout depends on the discount name's length. Up to 15
                            // characters: "[name]" stays on the amount's line. 16 to 30: the first
                            // 10 characters, a break, then the rest with "]" on the amount's line;
                            // a 22-character name becomes 10 + 12. 31 to 40: the same split, but
                            // the amount moves to its own line. Over 40: the whole name in
                            // brackets, then a break.
                            if (mentName.Length <= 15)
                            {
                                itemIfno.Append("[" + StringUtil.toString(mentName) + "]");
                            }
                            else if (mentName.Length > 15 && mentName.Length <= 30)
                            {
                                string c = mentName;
                                c = c.Substring(0, 10);
                                string b = mentName.Substring(10, (mentName.ToString().Length - 10));
                                itemIfno.Append("[" + StringUtil.toString(c) + "\r\n");
                                itemIfno.Append("  " + StringUtil.toString(b) + "]");
                            }
                            else if ((mentName.Length > 30) && (mentName.Length <= (30 + 10)))
                            {
                                string c = mentName;
                                c = c.Substring(0, 10);
                                string b = mentName.Substring(10, (mentName.ToString().Length - 10));
                                itemIfno.Append("[" + StringUtil.toString(c) + "\r\n");
                                itemIfno.Append("  " + StringUtil.toString(b) + "]\r\n");
                            }
                            else
                            {
                                itemIfno.Append("[" + StringUtil.toString(mentName) + "]\r\n");
                            }
                            // The amount gets two trailing spaces and is padded to at least five
                            // characters. For example, "5" becomes "5  " and then "  5  ".
                            itemIfno.Append(StringUtil.toString(mentValue).PadLeft(5, ' ') + "\r\n");
                        }
                    }
                    // The discount total is printed as the stored value, without number
                    // formatting, even when no discount rows exist.
                    itemIfno.Append("  优惠合计:               " + amountInfoList[0].discountAmount + "\r\n");


                    itemIfno.Append("  ********************************\r\n");
                    PrintTextByPaperWidth(itemIfno.ToString(), 24, 60);





                    //--------------------------------
                    System.Text.StringBuilder orderTwo = new System.Text.StringBuilder();
                    String sp = "          商品价格:" + Convert.ToDouble(sumMoney).ToString("F2");
                    if (sp.Length < 20)
                    {
                        for (int i = 0; i < (20 - sp.Length); i++)
                        {
                            orderTwo.Append(" ");
                        }
                    }
                    orderTwo.Append("          ");
                    orderTwo.Append(sp + "\r\n");
                    PrintTextByPaperWidth(orderTwo.ToString(), 30, 60);


                    orderTwo = new System.Text.StringBuilder("");
                    orderTwo.Append("    ");
                    // mentS is used only for its length, to right-align the payment line within 14
                    // characters. For example, the six-character bracket label plus "25.5" makes
                    // 10, so four spaces are added after the four-space lead before the label,
                    // amount and "元".
                    System.Text.StringBuilder mentS = new System.Text.StringBuilder("(" + payWayOrderRemark + ")" + StringUtil.toString(amountInfoList[0].actualAmount));
                    if (mentS.Length < 14)
                    {
                        for (int i = 0; i < (14 - mentS.Length); i++)
                        {
                            orderTwo.Append(" ");
                        }
                    }
                    orderTwo.Append("(" + payWayOrderRemark + ")");
                    orderTwo.Append(StringUtil.toString((amountInfoList[0].actualAmount)) + "元\r\n");
                    PrintTextByPaperWidth(orderTwo.ToString(), 30, 60);

                    //尾部
                    System.Text.StringBuilder orderThree = new System.Text.StringBuilder();
                    orderThree.Append(" \r\n");
                    PrintTextByPaperWidth(orderThree.ToString(), 30, 60);
                    #endregion
                }
                // The customer copy repeats the title, store, time and item layout of the delivery
                // copy. It leaves out the delivery header logic, the expected time, the order ID
                // line, the notes block and the address.
                if (printSmallTicket.Contains("只打印客户联") || printSmallTicket.Contains("正常打印外卖单"))
                {


                    #region     客户小票
                    PrintTextByPaperWidth("  给客户\r\n", 30, 60);
                    PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
                    // The title choice matches the delivery copy exactly, so changes to the status
                    // wording must be made in both places.
                    if (platformType == "口碑")
                    {
                        PrintTextByPaperWidth("  **  #" + orderId + platformType + "点餐**\r\n", 30, 60);
                    }
                    else if (orderStatus != null && orderStatus != "")
                    {
                        if (orderStatus == "ZITI")
                        {
                            PrintTextByPaperWidth("  **  #" + orderId + platformType + "堂食**\r\n", 30, 60);
                            PrintTextByPaperWidth("  台号:" + tableNum + "\r\n", 30, 60);
                        }
                        else if (orderStatus == "WAIDAI")
                        {
                            PrintTextByPaperWidth("  **  #" + orderId + platformType + "自提**\r\n", 30, 60);
                        }
                        else
                        {
                            PrintTextByPaperWidth("  **  #" + orderId + platformType + "**\r\n", 30, 60);
                        }
                    }
                    else
                    {
                        PrintTextByPaperWidth("  **  #" + orderId + platformType + "外卖**\r\n", 30, 60);
                    }

                    //门店
                    PrintTextByPaperWidth("     **" + STORE_NAME + "**\r\n", 24, 60);

                    PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);

                    //下单时间

                    PrintTextByPaperWidth("  下单时间:" + ctime + "\r\n", 24, 60);
                    PrintTextByPaperWidth("  打印时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n", 24, 60);
                    PrintTextByPaperWidth("  打印模式:手动接单打印小票\r\n", 24, 60);

                    PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);

                    //菜品标题
                    System.Text.StringBuilder itemsIfnoTitle = new System.Text.StringBuilder();
                    itemsIfnoTitle.Append(" \r\n");
                    itemsIfnoTitle.Append("********************************\r\n");
                    itemsIfnoTitle.Append("  --------------------------------\r\n");
                    itemsIfnoTitle.Append("      品名    数量/重量      金额  \r\n");
                    itemsIfnoTitle.Append("  --------------------------------\r\n");
                    PrintTextByPaperWidth(itemsIfnoTitle.ToString(), 24, 60);

                    //循环便利菜品信息
                    System.Text.StringBuilder itemInfo = new System.Text.StringBuilder();
                    foreach (OnLineTakeOutOrderItemInfo takeOrder in itemInfoList)
                    {
                        // Unlike the delivery copy, only itemName is used here, without
                        // foodProperty. The unit is appended as it is.
                        String itemName = takeOrder.itemName;
                        String unit = takeOrder.unit;
                        if (itemName.Length > 15)
                        {
                            while (itemName.Length > 15)
                            {
                                itemInfo.Append("  " + itemName.Substring(0, 15) + "\r\n");
                                itemName = itemName.Substring(15);
                            }
                        }
                        if (itemName.Length > 0)
                        {
                            itemInfo.Append("  " + itemName + "  " + unit + "\r\n");
                            itemInfo.Append("           ");
                        }
                        //数量
                        String quantityString = StringUtil.toString(takeOrder.quantity);
                        if (quantityString.Length < 6)
                        {
                            for (int i = 0; i < (6 - quantityString.Length); i++)
                            {
                                itemInfo.Append(" ");
                            }
                            itemInfo.Append("*").Append(quantityString);
                        }
                        else
                        {
                            itemInfo.Append("*").Append(quantityString);
                        }
                        itemInfo.Append("   ");
                        //价格
                        string basePrice = (Convert.ToDouble(takeOrder.price) * Convert.ToDouble(takeOrder.quantity)).ToString("F2");
                        if (basePrice.Length < 8)
                        {
                            for (int i = 0; i < (8 - basePrice.Length); i++)
                            {
                                itemInfo.Append(" ");
                            }
                            itemInfo.Append(basePrice);
                        }
                        else
                        {
                            itemInfo.Append(basePrice);
                        }
                        itemInfo.Append(" \r\n");
                        //如果是套餐
                        if (takeOrder.itemType.ToString() == "1")
                        {
                            List<JObject> detailList = JsonConvert.DeserializeObject<List<JObject>>(takeOrder.details.ToString());
                            foreach (JObject detail in detailList)
                            {
                                // Set-meal sub-items here print skuName without foodProperty. A
                                // detail object missing "unit" prints an empty unit.
                                String subitemName = ((object)detail["skuName"]).ToString();
                                String subitemUnit = (detail["unit"] == null ? "" : ((object)detail["unit"]).ToString());
                                if (subitemName.Length > 15)
                                {
                                    while (subitemName.Length > 15)
                                    {
                                        itemInfo.Append("    " + subitemName.Substring(0, 15) + "\r\n");
                                        subitemName = subitemName.Substring(15);
                                    }
                                }
                                if (subitemName.Length > 0)
                                {
                                    itemInfo.Append("    " + subitemName + "  " + subitemUnit + "\r\n");
                                    itemInfo.Append("               ");
                                }
                                //数量
                                String quantityString2 = StringUtil.toString(((object)detail["quantity"]).ToString());
                                if (quantityString2.Length < 6)
                                {
                                    for (int i = 0; i < (6 - quantityString2.Length); i++)
                                    {
                                        itemInfo.Append(" ");
                                    }
                                    itemInfo.Append("*").Append(quantityString2);
                                }
                                else
                                {
                                    itemInfo.Append("*").Append(quantityString2);
                                }
                                itemInfo.Append("   ");
                                //价格
                                string basePrice2 = (Convert.ToDouble(((object)detail["price"]).ToString()) * Convert.ToDouble(((object)detail["quantity"]).ToString())).ToString("F2");
                                if (basePrice2.Length < 8)
                                {
                                    for (int i = 0; i < (8 - basePrice2.Length); i++)
                                    {
                                        itemInfo.Append(" ");
                                    }
                                    itemInfo.Append(basePrice2);
                                }
                                else
                                {
                                    itemInfo.Append(basePrice2);
                                }
                                itemInfo.Append(" \r\n");
                            }
                        }
                    }
                    // The customer item table goes out in one call, like the delivery one. Its
                    // separate builder keeps the delivery lines from being printed again.
                    PrintTextByPaperWidth(itemInfo.ToString(), 18, 60);



                    System.Text.StringBuilder itemIfno = new System.Text.StringBuilder();

                    itemIfno.Append("  ---------------其它-------------\r\n");
                    itemIfno.Append("  \r\n");


                    // The fee, discount and total sections below repeat the delivery copy's rules
                    // line for line, reading the same first amount record and discount list.
                    if (UtilValidate.isNotEmpty(amountInfoList[0].deliveryFee) && !"0".Equals(amountInfoList[0].deliveryFee))
                    {
                        itemIfno.Append("  配送费                " + (StringUtil.toString(amountInfoList[0].deliveryFee).PadLeft(10, ' ')) + "\r\n");
                    }
                    //优惠信息
                    if (UtilValidate.isNotEmpty(discountInfoList))
                    {
                        foreach (OnLineTakeOutOrderDiscountInfo takeOrderPayMenthInfo in discountInfoList)
                        {
                            String mentName = takeOrderPayMenthInfo.discountName;
                            String mentValue = takeOrderPayMenthInfo.amount + "  ";
                            if (mentName.Length <= 15)
                            {
                                itemIfno.Append("[" + StringUtil.toString(mentName) + "]");
                            }
                            else if (mentName.Length > 15 && mentName.Length <= 30)
                            {
                                string c = mentName;
                                c = c.Substring(0, 10);
                                string b = mentName.Substring(10, (mentName.ToString().Length - 10));
                                itemIfno.Append("[" + StringUtil.toString(c) + "\r\n");
                                itemIfno.Append("  " + StringUtil.toString(b) + "]");
                            }
                            else if ((mentName.Length > 30) && (mentName.Length <= (30 + 10)))
                            {
                                string c = mentName;
                                c = c.Substring(0, 10);
                                string b = mentName.Substring(10, (mentName.ToString().Length - 10));
                                itemIfno.Append("[" + StringUtil.toString(c) + "\r\n");
                                itemIfno.Append("  " + StringUtil.toString(b) + "]\r\n");
                            }
                            else
                            {
                                itemIfno.Append("[" + StringUtil.toString(mentName) + "]\r\n");
                            }
                            itemIfno.Append(StringUtil.toString(mentValue).PadLeft(5, ' ') + "\r\n");
                        }
                    }
                    itemIfno.Append("  优惠合计:               " + amountInfoList[0].discountAmount + "\r\n");


                    itemIfno.Append("  ********************************\r\n");
                    PrintTextByPaperWidth(itemIfno.ToString(), 24, 60);


                    //--------------------------------
                    System.Text.StringBuilder orderTwo = new System.Text.StringBuilder();
                    // The customer goods total uses the same padding rule as the delivery copy:
                    // label strings shorter than 20 characters get extra leading spaces.
                    String sp11 = "          商品价格:" + Convert.ToDouble(sumMoney).ToString("F2");
                    if (sp11.Length < 20)
                    {
                        for (int i = 0; i < (20 - sp11.Length); i++)
                        {
                            orderTwo.Append(" ");
                        }
                    }
                    orderTwo.Append("          ");
                    orderTwo.Append(sp11 + "\r\n");
                    PrintTextByPaperWidth(orderTwo.ToString(), 30, 60);


                    orderTwo = new System.Text.StringBuilder("");
                    orderTwo.Append("    ");
                    // The payment line is aligned with the same 14-character rule and the fixed
                    // label as the delivery copy.
                    System.Text.StringBuilder mentS = new System.Text.StringBuilder("(" + payWayOrderRemark + ")" + StringUtil.toString(amountInfoList[0].actualAmount));
                    if (mentS.Length < 14)
                    {
                        for (int i = 0; i < (14 - mentS.Length); i++)
                        {
                            orderTwo.Append(" ");
                        }
                    }
                    orderTwo.Append("(" + payWayOrderRemark + ")");
                    orderTwo.Append(StringUtil.toString(amountInfoList[0].actualAmount) + "元\r\n");
                    PrintTextByPaperWidth(orderTwo.ToString(), 30, 60);



                    #endregion
                }
                // END collects the closing text for both copies, and its final send gives the
                // status code that drives the rest of the method.
                System.Text.StringBuilder END = new System.Text.StringBuilder();
                // The barcode step runs only when barCode is exactly "打印" and both version values
                // are set, equal to each other, and among the listed strings. In any other case
                // only the blank tail lines are sent.
                if (barCode == "打印")
                {
                    if ((!string.IsNullOrEmpty(AttrationItem.cDllVersion)) && (!string.IsNullOrEmpty(AttrationItem.posDllVersion)))
                    {
                        if ((AttrationItem.cDllVersion == AttrationItem.posDllVersion) && (AttrationItem.posDllVersion == "1.0.1.42" || AttrationItem.posDllVersion == "1.0.1.42_REL" || AttrationItem.posDllVersion == "2.0.1.1" || AttrationItem.posDllVersion == "2.0.1.1_REL" || AttrationItem.posDllVersion == "3, 0, 0, 22" || AttrationItem.posDllVersion == "3, 0, 0, 22_REL" || AttrationItem.posDllVersion == "1.0.0.2" || AttrationItem.posDllVersion == "1.0.0.2_REL" || AttrationItem.posDllVersion == "10.20.6.9" || AttrationItem.posDllVersion == "10.20.6.9_REL" || AttrationItem.posDllVersion == "1.0.1.41" || AttrationItem.posDllVersion == "1.0.1.41_REL"))
                        {
                            // A blank line is sent on its own before doNotPrintTakeBarCode is
                            // called with the literal path and the order ID. END is not cleared
                            // afterwards, so that blank line is also part of the final send,
                            // followed by the order ID text.
                            END.Append(" \r\n");
                            PrintTextByPaperWidth(END.ToString(), 24, 60);
                            
                            doNotPrintTakeBarCode(@"zy\TAKE", id);
                            END.Append(" \r\n");
                            END.Append("  " + orderList[0].id.ToString());
                        }
                    }
                }
                //尾部
                END.Append(" \r\n");
                END.Append(" \r\n");
                END.Append(" \r\n");
                // Only this last call's return value is kept. It is logged and then compared with
                // 240 below; the return values of all earlier PrintTextByPaperWidth calls are
                // ignored.
                int printTextCode = PrintTextByPaperWidth(END.ToString(), 40, 60);
                logger.Debug("英泰打印及状态：" + printTextCode.ToString());
                // OnLinePrintWaiMai is called here with the platform name as received, before any
                // status check. On success it is called a second time with the mapped platform
                // code.
                OnLinePrintWaiMai(orderList[0].id.ToString(), platformType, orderList[0].ctime, orderList[0].ptime);
                //循环控制打印机会等待几次
                for (int i = 0; i < 60; i++)
                {
                    // The flag is claimed before the status checks, so any concurrent caller
                    // waits in its own loop until this one clears it.
                    if (ClaimPrinter())
                    {
                        if (printTextCode == 240)
                        {
                            // When the final send returned 240, BeginPrint(0) must also return 240
                            // before BeginPrint(8) runs. The flag is released first, and
                            // BeginPrint(8)'s result is not checked.
                            int PrintTextCode = 0;
                            //状态 240
                            PrintTextCode = BeginPrint(0);
                            if (PrintTextCode == 240)
                            {
                                isPrint = false;
                                BeginPrint(8);
                                // The Chinese platform name is matched by substring and replaced
                                // with the lowercase code in each branch, checked in this order. A
                                // name that matches none is passed on unchanged.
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
                                return;
                            }
                            else
                            {
                                // If the BeginPrint(0) check fails, its status code is logged
                                // and the loop is left through the break. The flag is then cleared
                                // after the loop.
                                logger.Error("printTakeOutBuyerTicketAboutS373()打印机状态：" + PrintTextCode.ToString());
                            }
                        }
                        else
                        {
                            // Any final send code other than 240 shows a message box to the user,
                            // logs the code, and returns at once without running the BeginPrint
                            // steps.
                            isPrint = false;
                            MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息", MessageBoxButtons.OK);
                            logger.Error("PrintTicket printTakeOutBuyerTicketAboutS373 设置状态为:" + printTextCode.ToString());
                            return;
                        }
                        break;
                    }
                    Thread.Sleep(1000);
                }
                // This line is reached after a failed BeginPrint(0) check or after 60 busy waits.
                // Either way the shared flag is cleared so later prints are not blocked, and the
                // cashier is told.
                isPrint = false;
                MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息", MessageBoxButtons.OK);
                return;
            }
            catch (Exception e)
            {
                // Clearing isPrint here keeps an exception from leaving the shared flag set for
                // later calls. The error is only logged and the caller sees a normal return.
                isPrint = false;
                logger.Error("PrintTicket printTakeOutBuyerTicketAboutS373 catch:" + e.ToString());
            }
        }
    }
}
