/*
 * Turns a takeaway order into fixed-width receipt text, sends it line by line to the receipt
 * printer, then starts the print job. printTakeOutTicket parses a JSON message keyed by header,
 * user, productList and discountList. It builds the item block and the fee/discount block once,
 * then prints a delivery copy followed by a customer copy that reuses both blocks.
 * printTakeOutBuyerTicket prints only the customer copy, from dictionaries that are already loaded
 * and keyed by column name. Both methods set direction, motor and contrast first, send text
 * through PrintTextByPaperWidth, and use the shared static isPrint flag as a busy marker before
 * calling BeginPrint. Text is wrapped by slicing it into 10-character pieces, and amounts are
 * right-aligned by padding with spaces.
 */
using PosCommons.Database;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PosCommons.CommonMethod;
using System.Data;
using NLog;
using Newtonsoft.Json;
using System.Threading;
using PosCommons.NetWork;
using System.Text.RegularExpressions;
using PosCommons.UI;

namespace PosCommons.Print
{
     public partial class PrintTicket
    {
        /// <summary>
        /// 外卖小票接单打印
        /// </summary>
        /// <param name="mqMsg"></param>
        public static void printTakeOutTicket(string mqMsg)
        {
            bool ownPrint = false;
            try
            {
                // Printer direction, take-up motor direction and contrast are set before any order
                // text is sent for either copy.
                SetUSBPrinterDirection(0);
                SetTakeupMotorDirection(0);
                SetPrintContrast(5);
                // The message is read as a map from key to a list of objects. Header and user data
                // come from the first element of their lists, while productList and discountList
                // use every element. Keys other than these four are ignored.
                Dictionary<string, List<Dictionary<string, object>>> orderInfoDict = JsonTools.DeserializeObject<Dictionary<string, List<Dictionary<string, object>>>>(mqMsg);
                //订单编号
                string orderId = string.Empty;
                //外卖平台
                string orderPlatform = string.Empty;
                //门店名称
                string orderStoreName = string.Empty;
                //流水号
                string orderBuyerPhone = string.Empty;
                //期望送达时间
                string orderExpectTime = string.Empty;
                //下单时间
                string orderStartTime = string.Empty;
                //备注
                string orderBuyerRemark = string.Empty;
                //顾客姓名
                string buyerFullName = string.Empty;
                //顾客手机号
                string buyerMobile = string.Empty;
                //顾客座机
                string buyerTelephone = string.Empty;
                //省
                string province = string.Empty;
                string city = string.Empty;
                //区
                string district = string.Empty;
                //顾客地址
                string buyerFullAddress = string.Empty;
                //订单支付方式
                string orderPayType = string.Empty;
                //顾客实付
                string Buyerpaymoney = string.Empty;
                //订单原价
                string Poipaymoney = string.Empty;
                //收藏门店
                string isFavorite = string.Empty;
                //预售时间
                string PreDeliveryTime = string.Empty;
                //发票抬头
                string orderInvoiceTitle = string.Empty;
                //税号
                string orderInvoiceContent = string.Empty;

                StringBuilder sbProduct = new StringBuilder();
                StringBuilder otherPrint = new StringBuilder();
                // index, aging and tableName carry header values forward to the customer copy
                // printed later. otherPrint starts with the 其它 separator, so fees and discounts
                // collect under it.
                string index = string.Empty;
                string aging = string.Empty;
                string tableName = string.Empty;
                otherPrint.Append("  ---------------其它-------------\r\n");
                //组装打印数据
                foreach (KeyValuePair<string, List<Dictionary<string, object>>> kv in orderInfoDict)
                {
                    // Header fields read with the plain indexer are required: a missing key throws
                    // KeyNotFoundException and ends the print through the catch. Only
                    // orderBuyerRemark and isFavorite are guarded with ContainsKey and may be
                    // absent.
                    if (orderInfoDict.ContainsKey(kv.Key) && "header".Equals(kv.Key))
                    {
                        // Platform codes are mapped to display names by substring replacement, for
                        // example meituan becomes 美团外卖, and a code not in the chain is printed
                        // unchanged. Later checks compare against the mapped text, which is why 口碑
                        // is what identifies a koubei order.
                        orderPlatform = StringUtil.toString(kv.Value[0]["platform"]).Replace("baidu", "百度外卖").Replace("jdhome", "京东到家").Replace("douyin", "抖音").Replace("eleme", "饿了么").Replace("meituan", "美团外卖").Replace("diancan", "点餐").Replace("koubei", "口碑");
                        orderId = StringUtil.toString(kv.Value[0]["platOrderId"]);
                        orderStoreName = StringUtil.toString(kv.Value[0]["poiName"]);
                        // The orderIndex serial is stored in both variables; index is the one
                        // printed after # on the customer copy heading.
                        orderBuyerPhone = StringUtil.toString(kv.Value[0]["orderIndex"]);
                        index = orderBuyerPhone;
                        orderExpectTime = StringUtil.toString(kv.Value[0]["expectSendTime"]);
                        orderStartTime = StringUtil.toString(kv.Value[0]["orderStartTime"]);

                        if (kv.Value[0].ContainsKey("orderBuyerRemark"))
                            orderBuyerRemark = StringUtil.toString(kv.Value[0]["orderBuyerRemark"]);

                        if (kv.Value[0].ContainsKey("isFavorite"))
                            isFavorite = StringUtil.toString(kv.Value[0]["isFavorite"]);

                        // A JSON null here is treated like an empty string. An empty string
                        // means no pre-delivery time, and the delivery copy then says 期望立即送达.
                        PreDeliveryTime = string.IsNullOrEmpty(kv.Value[0]["orderPreDeliveryTime"]?.ToString()) ? "" : StringUtil.toString(kv.Value[0]["orderPreDeliveryTime"]);

                        orderPayType = StringUtil.toString(kv.Value[0]["orderPayType"]);
                        aging = StringUtil.toString(kv.Value[0]["orderAgingType"]);
                        orderInvoiceTitle = StringUtil.toString(kv.Value[0]["orderInvoiceTitle"]);
                        orderInvoiceContent = StringUtil.toString(kv.Value[0]["orderInvoiceContent"]);
                        tableName = StringUtil.toString(kv.Value[0]["tableName"]);
                        // Only the exact string 1 is treated as cash on delivery (货到付款); any other
                        // value, including empty, prints as online payment (在线支付).
                        if (orderPayType.Equals("1"))
                        {
                            orderPayType = "货到付款";
                        }
                        else
                        {
                            orderPayType = "在线支付";
                        }
                        // A fee line is added only when the value is non-empty and is not equal to
                        // the string 0. The zero test compares against a string, so it skips only
                        // a value that is that exact string. The amount is right-aligned in a
                        // 10-character field, so 5 becomes nine spaces followed by 5.
                        if (UtilValidate.isNotEmpty(kv.Value[0]["orderFreightMoney"]) && !"0".Equals(kv.Value[0]["orderFreightMoney"]))
                        {
                            otherPrint.Append("  配送费                " + StringUtil.toString(kv.Value[0]["orderFreightMoney"]).PadLeft(10, ' ') + "\r\n");
                        }
                        if (UtilValidate.isNotEmpty(kv.Value[0]["packagingMoney"]) && !"0".Equals(kv.Value[0]["packagingMoney"]))
                        {
                            otherPrint.Append("  包装费                " + StringUtil.toString(kv.Value[0]["packagingMoney"]).PadLeft(10, ' ') + "\r\n");
                        }

                        // These two totals are printed near the end: orderOriginPrice as 商品价格 and
                        // orderBuyerPayableMoney as the paid amount. The original price must parse
                        // as a number at that point.
                        Buyerpaymoney = StringUtil.toString(kv.Value[0]["orderBuyerPayableMoney"]);
                        Poipaymoney = StringUtil.toString(kv.Value[0]["orderOriginPrice"]);
                    }
                    else if (orderInfoDict.ContainsKey(kv.Key) && "user".Equals(kv.Key))
                    {
                        // buyerFullName, province, city, district and buyerFullAddress are
                        // required keys. Mobile and telephone are optional and stay empty when
                        // absent, but each still produces its own blank line on the slip.
                        buyerFullName = StringUtil.toString(kv.Value[0]["buyerFullName"]);
                        if (kv.Value[0].ContainsKey("buyerMobile"))
                            buyerMobile = StringUtil.toString(kv.Value[0]["buyerMobile"]);
                        if (kv.Value[0].ContainsKey("buyerTelephone"))
                            buyerTelephone = StringUtil.toString(kv.Value[0]["buyerTelephone"]);
                        province = StringUtil.toString(kv.Value[0]["province"]);
                        city = StringUtil.toString(kv.Value[0]["city"]);
                        district = StringUtil.toString(kv.Value[0]["district"]);
                        buyerFullAddress = StringUtil.toString(kv.Value[0]["buyerFullAddress"]);
                    }
                    else if (orderInfoDict.ContainsKey(kv.Key) && "productList".Equals(kv.Key))
                    {
                        foreach (Dictionary<string, object> menuProduct in kv.Value)
                        {
                            // Each item needs skuName, FOOD_PROPERTY, unit, quantity and price
                            // keys. FOOD_PROPERTY may be null and is then left out, but unit must
                            // be non-null because ToString is called on it. Property text is
                            // appended directly to the name with no separator.
                            string skuName = menuProduct["skuName"].ToString() + (menuProduct["FOOD_PROPERTY"] == null ? "" : menuProduct["FOOD_PROPERTY"].ToString());
                            string unit = menuProduct["unit"].ToString();
                            // Names longer than 10 characters are emitted as 10-character lines,
                            // and the remainder (1 to 10 characters) is printed together with the
                            // unit. A 23-character name gives two lines of 10, then the last 3
                            // characters plus the unit. A name of exactly 20 gives one
                            // 10-character line, then the second 10 with the unit.
                            if (skuName.Length > 10)
                            {
                                for (; skuName.Length > 10; skuName = skuName.Substring(10))
                                {
                                    sbProduct.Append("  " + skuName.Substring(0, 10) + "\r\n");
                                }
                            }
                            // The 15-space indent that places quantity and subtotal under the name
                            // is added only when there is a name; with an empty name the quantity
                            // starts at the left edge.
                            if (skuName.Length > 0)
                            {
                                sbProduct.Append("  " + skuName + "  " + unit + "\r\n");
                                sbProduct.Append("               ");
                            }

                            #region//打印数量右对齐
                            // Quantity is right-aligned in a 6-character field before the
                            // asterisk, so 2 gives five spaces then *2. Values of 6 or more
                            // characters get no padding and push the subtotal to the right.
                            string strQuantity = StringUtil.toString(menuProduct["quantity"]);
                            if (strQuantity.Length < 6)
                            {
                                for (int i = 0; i < (6 - strQuantity.Length); i++)
                                {
                                    sbProduct.Append(" ");
                                }
                                sbProduct.Append("*" + strQuantity);
                            }
                            else { sbProduct.Append("*" + strQuantity); }
                            #endregion
                            sbProduct.Append("   ");

                            #region //打印小计右对齐
                            string strTotal = (Convert.ToDouble(menuProduct["price"]) * Convert.ToDouble(menuProduct["quantity"])).ToString("F2");
                            if (strTotal.Length < 8)
                            {
                                for (int i = 0; i < (8 - strTotal.Length); i++)
                                {
                                    sbProduct.Append(" ");
                                }
                                sbProduct.Append(strTotal);
                            }
                            else { sbProduct.Append(strTotal); }
                            sbProduct.Append(" \r\n");
                            #endregion
                        }
                    }
                    else if (orderInfoDict.ContainsKey(kv.Key) && "discountList".Equals(kv.Key))
                    {
                        // Discount layout depends on code length. Up to 15 characters it is one
                        // bracketed line with the amount right after it. From 16 to 30 it splits
                        // after the tenth character and the amount follows the closing bracket.
                        // From 31 to 40 it splits the same way but the amount goes on its own
                        // line. Longer codes stay whole with the amount below. A 20-character code
                        // prints [ and the first 10, a line break, two spaces, the last 10 and ],
                        // then the amount.
                        foreach (Dictionary<string, object> discountList in kv.Value)
                        {
                            // Both discountCode and discountPrice must be present and non-null,
                            // since ToString is called on each.
                            string discountName = discountList["discountCode"].ToString();
                            string discountPrice = discountList["discountPrice"].ToString();
                            if (discountName.Length <= 15)
                            {
                                otherPrint.Append("[" + StringUtil.toString(discountName) + "]");
                            }
                            else if (discountName.Length > 15 && discountName.Length <= 30)
                            {
                                string str = discountName;
                                string str1 = str.Substring(0, 10);
                                string str2 = discountName.Substring(10, (discountName.ToString().Length - 10));
                                otherPrint.Append("[" + StringUtil.toString(str1) + "\r\n");
                                otherPrint.Append("  " + StringUtil.toString(str2) + "]");

                            }
                            else if (discountName.Length > 30 && discountName.Length <= 40)
                            {
                                string str = discountName;
                                string str1 = str.Substring(0, 10);
                                string str2 = discountName.Substring(10, (discountName.ToString().Length - 10));
                                otherPrint.Append("[" + StringUtil.toString(str1) + "\r\n");
                                otherPrint.Append("  " + StringUtil.toString(str2) + "]" + "\r\n");
                            }
                            else
                            {
                                otherPrint.Append("[" + StringUtil.toString(discountName) + "]" + "\r\n");
                            }
                            // The amount is right-aligned in 5 characters, so -3 becomes three
                            // spaces followed by -3; longer amounts are not padded.
                            otherPrint.Append(StringUtil.toString(discountPrice).PadLeft(5, ' ') + "\r\n");
                        }
                    }
                }

                //组装打印机数据,开始打印
                //门店、配送信息、自提台号等
                StringBuilder sbStroreInfo = new StringBuilder();
                // Province, city, district and street address are joined with no separator, giving
                // one continuous string that is wrapped further down.
                buyerFullAddress = province + city + district + buyerFullAddress;
                if (!string.IsNullOrEmpty(isFavorite))
                {
                    isFavorite = "收藏门店:" + isFavorite;
                    sbStroreInfo.Append("  " + isFavorite + "\r\n");
                }
                //备注
                if (string.IsNullOrEmpty(orderBuyerRemark))
                {
                    // With no remark the label is still printed, followed by an empty line,
                    // because the label already carries a line break and another is appended.
                    orderBuyerRemark = "备注:\r\n";
                    sbStroreInfo.Append("  " + orderBuyerRemark + "\r\n");
                }
                else
                {
                    orderBuyerRemark = "备注:" + orderBuyerRemark;
                    // Line breaks are removed first, so the 10-character slicing counts only
                    // printed text. The line count is a rounded-up division: 备注: plus 12
                    // characters is 15 characters, 15/10 is 1 with remainder 5, so lines of 10 and
                    // 5 are produced.
                    orderBuyerRemark = Regex.Replace(orderBuyerRemark, @"[\r\n]", "");
                    int a = orderBuyerRemark.Length / 10;
                    if (orderBuyerRemark.Length % 10 > 0)
                    {
                        a += 1;
                    }
                    for (int i = 0; i < a; i++)
                    {
                        sbStroreInfo.Append("  " + new string(orderBuyerRemark.Skip(i * 10).Take(10).ToArray()) + "\r\n");
                    }
                }
                //发票
                if (string.IsNullOrEmpty(orderInvoiceTitle))
                {
                }
                else
                {
                    // Invoice title and tax number use the same 10-character wrapping as the
                    // remark and are left out entirely when empty.
                    orderInvoiceTitle = "发票:" + orderInvoiceTitle;
                    orderInvoiceTitle = Regex.Replace(orderInvoiceTitle, @"[\r\n]", "");
                    int b = orderInvoiceTitle.Length / 10;
                    if (orderInvoiceTitle.Length % 10 > 0)
                    {
                        b += 1;
                    }
                    for (int i = 0; i < b; i++)
                    {
                        sbStroreInfo.Append("  " + new string(orderInvoiceTitle.Skip(i * 10).Take(10).ToArray()) + "\r\n");
                    }
                }
                //税号
                if (string.IsNullOrEmpty(orderInvoiceContent))
                {
                }
                else
                {
                    orderInvoiceContent = "税号:" + orderInvoiceContent;
                    orderInvoiceContent = Regex.Replace(orderInvoiceContent, @"[\r\n]", "");
                    int c = orderInvoiceContent.Length / 10;
                    if (orderInvoiceContent.Length % 10 > 0)
                    {
                        c += 1;
                    }
                    for (int i = 0; i < c; i++)
                    {
                        sbStroreInfo.Append("  " + new string(orderInvoiceContent.Skip(i * 10).Take(10).ToArray()) + "\r\n");
                    }
                }

                StringBuilder headerInfo = new StringBuilder();
                // For a 口碑 order, the heading suffix is read from ORDER_AGING_TYPE in
                // TAKEAWAY_ORDER_HEADER by platform order id, with single quotes doubled inside
                // the literal. When no row comes back, no 给配送 heading is printed at all. Every
                // other platform gets the plain heading.
                if (orderPlatform == "koubei" || orderPlatform == "口碑")
                {
                    string sqlKoubei = "select ORDER_AGING_TYPE from TAKEAWAY_ORDER_HEADER where PLAT_ORDER_ID = '" + orderId.Replace("'", "''") + "'";
                    DataBase dbKoubei = new DataBase();
                    DataTable dtKoubei = dbKoubei.GetDataTable(sqlKoubei);
                    if (dtKoubei != null && dtKoubei.Rows.Count > 0)
                        PrintTextByPaperWidth("  给配送" + dtKoubei.Rows[0][0].ToString() + "\r\n", 40, 60);
                }
                else
                    PrintTextByPaperWidth("  给配送\r\n", 40, 60);

                // From here the delivery copy is sent line by line: store name, expected delivery
                // time, order and print times, order number, then the favourite/remark/invoice
                // block. Every call passes 60 as the third argument, while the second switches
                // between 24 and 40 depending on the line.
                PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
                PrintTextByPaperWidth("     **" + orderStoreName + "**\r\n", 24, 60);
                PrintTextByPaperWidth("   \r\n", 40, 60);
                // An empty pre-delivery time means immediate delivery; otherwise the time is
                // printed on its own line between 期望于 and 送达.
                if (string.IsNullOrEmpty(PreDeliveryTime))
                {
                    PrintTextByPaperWidth("  期望立即送达！\r\n", 40, 60);
                }
                else
                {

                    PrintTextByPaperWidth("  期望于\r\n", 40, 60);
                    PrintTextByPaperWidth("    " + PreDeliveryTime + "\r\n", 28, 60);
                    PrintTextByPaperWidth("                 送达\r\n", 40, 60);

                }
                PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
                PrintTextByPaperWidth("  下单时间:" + orderStartTime + "\r\n", 24, 60);
                PrintTextByPaperWidth("  打印时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n", 24, 60);
                // The print-mode text differs between the two copies (手动外卖打印小票 here, 手动接单打印小票 on
                // the customer copy), which tells the slips apart.
                PrintTextByPaperWidth("  打印模式:手动外卖打印小票\r\n", 24, 60);
                PrintTextByPaperWidth("  订单号:" + orderId + "\r\n", 24, 60);
                PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
                PrintTextByPaperWidth(sbStroreInfo.ToString(), 40, 60);

                //用户信息
                StringBuilder sbUserInfo = new StringBuilder();
                sbUserInfo.Append("  -------------------------------\r\n");
                // The address is wrapped into 10-character lines in the same way as item names.
                // Mobile, telephone and name follow, each on its own line even when empty.
                buyerFullAddress = Regex.Replace(buyerFullAddress, @"[\n\r]", "");
                if (buyerFullAddress.Length > 10)
                {
                    for (; buyerFullAddress.Length > 10; buyerFullAddress = buyerFullAddress.Substring(10))
                    {
                        sbUserInfo.Append("  " + buyerFullAddress.Substring(0, 10) + "\r\n");
                    }
                }
                if (buyerFullAddress.Length > 0)
                {
                    sbUserInfo.Append("  " + buyerFullAddress + "\r\n");
                }
                sbUserInfo.Append("  " + buyerMobile + "\r\n");
                sbUserInfo.Append("  " + buyerTelephone + "\r\n");
                sbUserInfo.Append("  " + buyerFullName + "\r\n");
                sbUserInfo.Append("  -------------------------------\r\n");
                PrintTextByPaperWidth(sbUserInfo.ToString(), 40, 60);

                StringBuilder sbFoodNumAndPrice = new StringBuilder();
                sbFoodNumAndPrice.Append(" \r\n");
                sbFoodNumAndPrice.Append("  ********************************\r\n");
                sbFoodNumAndPrice.Append("  --------------------------------\r\n");
                sbFoodNumAndPrice.Append("      品名    数量/重量      金额  \r\n");
                sbFoodNumAndPrice.Append("  --------------------------------\r\n");
                PrintTextByPaperWidth(sbFoodNumAndPrice.ToString(), 24, 60);

                // sbProduct is printed again unchanged for the customer copy, so both slips list
                // identical item lines.
                PrintTextByPaperWidth(sbProduct.ToString(), 24, 60);
                //其它项打印
                otherPrint.Append("  ********************************\r\n");
                PrintTextByPaperWidth(otherPrint.ToString(), 24, 60);

                StringBuilder morePriceyu = new StringBuilder();
                //商品价格
                string morePrice = "          商品价格:" + Convert.ToDouble(Poipaymoney).ToString("F2");
                if (morePrice.Length < 20)
                {
                    for (int i = 0; i < 20 - morePrice.Length; i++)
                    {
                        morePriceyu.Append(" ");
                    }
                }
                morePriceyu.Append("          ");
                morePriceyu.Append(morePrice + "\r\n");
                PrintTextByPaperWidth(morePriceyu.ToString(), 40, 60);

                // morePriceyu is rebuilt to hold only the paid-amount line, and this is the buffer
                // later printed on the customer copy. The customer copy from this method therefore
                // shows the paid amount but not 商品价格.
                morePriceyu = new StringBuilder("");
                morePriceyu.Append("    ");
                //实付金额
                StringBuilder fkjumpyu = new StringBuilder("(" + orderPayType + ")" + Buyerpaymoney);
                if (fkjumpyu.Length < 14)
                {
                    for (int i = 0; i < 14 - fkjumpyu.Length; i++)
                    {
                        morePriceyu.Append(" ");
                    }
                }
                morePriceyu.Append("(" + orderPayType + ")");
                morePriceyu.Append(Buyerpaymoney + "元\r\n");
                PrintTextByPaperWidth(morePriceyu.ToString(), 40, 60);

                // Nine blank lines separate the delivery copy from the customer copy on the paper.
                StringBuilder sbtrack = new StringBuilder();
                sbtrack.Append(" \r\n");
                sbtrack.Append(" \r\n");
                sbtrack.Append(" \r\n");
                sbtrack.Append(" \r\n");
                sbtrack.Append(" \r\n");
                sbtrack.Append(" \r\n");
                sbtrack.Append(" \r\n");
                sbtrack.Append(" \r\n");
                sbtrack.Append(" \r\n");
                PrintTextByPaperWidth(sbtrack.ToString(), 40, 60);

                //给用户
                PrintTextByPaperWidth("  给客户\r\n", 40, 60);
                PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);

                // In the customer copy heading, 口碑 orders show 点餐. Otherwise the aging type
                // decides: ZITI shows 堂食 plus a table-number line, WAIDAI shows 自提, any other
                // value adds no suffix, and an empty value shows 外卖. With index 12, platform
                // meituan and no aging type, the line reads **  #12美团外卖外卖**.
                if (orderPlatform == "口碑")
                {
                    PrintTextByPaperWidth("  **  #" + index + orderPlatform + "点餐**\r\n", 40, 60);
                }
                else
                {
                    if (aging != null && aging != "")
                    {
                        if (aging == "ZITI") //堂食
                        {
                            PrintTextByPaperWidth("  **  #" + index + orderPlatform + "堂食**\r\n", 40, 60);
                            PrintTextByPaperWidth("  台号:" + tableName + "\r\n", 40, 60);
                        }
                        else if (aging == "WAIDAI") //自提
                        {
                            PrintTextByPaperWidth("  **  #" + index + orderPlatform + "自提**\r\n", 40, 60);
                        }
                        else
                        {
                            PrintTextByPaperWidth("  **  #" + index + orderPlatform + "**\r\n", 40, 60);
                        }
                    }
                    else
                    {
                        PrintTextByPaperWidth("  **  #" + index + orderPlatform + "外卖**\r\n", 40, 60);
                    }
                }

                PrintTextByPaperWidth("     **" + orderStoreName + "**\r\n", 24, 60);
                PrintTextByPaperWidth("   \r\n", 40, 60);
                PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
                PrintTextByPaperWidth("  下单时间:" + orderStartTime + "\r\n", 24, 60);
                PrintTextByPaperWidth("  打印时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n", 24, 60);
                PrintTextByPaperWidth("  打印模式:手动接单打印小票\r\n", 24, 60);
                PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
                //打印第二次开始

                StringBuilder sbFoodNumAndPrice1 = new StringBuilder();
                sbFoodNumAndPrice1.Append(" \r\n");
                sbFoodNumAndPrice1.Append("  ********************************\r\n");
                sbFoodNumAndPrice1.Append("  --------------------------------\r\n");
                sbFoodNumAndPrice1.Append("      品名    数量/重量      金额  \r\n");
                sbFoodNumAndPrice1.Append("  --------------------------------\r\n");
                PrintTextByPaperWidth(sbFoodNumAndPrice1.ToString(), 24, 60);
                PrintTextByPaperWidth(sbProduct.ToString(), 24, 60);
                PrintTextByPaperWidth(otherPrint.ToString(), 24, 60);
                PrintTextByPaperWidth(morePriceyu.ToString(), 40, 60);

                StringBuilder tracker1 = new StringBuilder();
                tracker1.Append(" \r\n");
                tracker1.Append(" \r\n");
                tracker1.Append(" \r\n");
                tracker1.Append(" \r\n");
                tracker1.Append(" \r\n");
                tracker1.Append(" \r\n");
                // Only the status of this last text call is checked; the statuses returned by all
                // earlier calls are discarded.
                int result = PrintTextByPaperWidth(tracker1.ToString(), 40, 60);
                #region 
                // isPrint is a static flag shared with printTakeOutBuyerTicket that marks a
                // BeginPrint in progress. While it is set, the loop sleeps one second and retries,
                // up to 60 times, so a job waits about a minute before giving up. The job goes
                // ahead only when both the text status and BeginPrint(0) return 240; BeginPrint(8)
                // then runs and its result is not checked.
                for (int i = 0; i < 60; i++)
                {
                    ownPrint = ClaimPrinter();
                    if (ownPrint)
                    {
                        if (result == 240)
                        {
                            int print = BeginPrint(0);
                            if (print == 240)
                            {
                                isPrint = false;
                                BeginPrint(8);
                                return;
                            }
                            else
                            {
                                isPrint = false;
                                // Both the BeginPrint status and the earlier text status are
                                // logged, so the failing stage can be told apart, and the cashier
                                // is told to contact an administrator.
                                logger.Error("PrintTicket printTakeOutTicket：打印状态为:" + print.ToString() + "," + result.ToString()); 
                                MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息");  
                                return;
                            }
                        }
                        else
                        {
                            // A text status other than 240 skips BeginPrint entirely and reports
                            // the failure to the cashier and the log.
                            isPrint = false;
                            MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息");  
                            logger.Error("PrintTicket printTakeOutTicket 设置状态为:" + result.ToString());
                            return;
                        }
                    }
                    else
                        Thread.Sleep(1000);
                }
                // Reached only after 60 busy polls: BeginPrint was never called for this job; the
                // flag is cleared and the cashier is told.
                isPrint = false;
                logger.Error("PrintTicket printTakeOutTicket：等待打印超时");
                MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息");
                #endregion
            }
            catch (Exception except)
            {
                // The flag is reset here too when this job set it, so a failed job does not keep
                // later print calls waiting; the exception is only logged.
                if (ownPrint)
                    isPrint = false;
                logger.Error("PrintTicket printTakeOutTicket catch:" + except.ToString());
            }
        }
        /// <summary>
        /// 外卖小票打印
        /// </summary>
        public static void printTakeOutBuyerTicket(Dictionary<string, object> orderHeaderAndUser, List<Dictionary<string, object>> orderItemList, List<Dictionary<string, object>> orderDiscountList, string sumMoney, string subtractMoney, string receivedMoney)
        {
            // Prints only the customer copy, reading from dictionaries keyed by upper-case column
            // names instead of a JSON message. Header keys read with the indexer are required, and
            // a missing one throws into the catch; BUYER_MOBILE and BUYER_TELEPHONE are optional.
            // The goods price comes from sumMoney and the paid amount from
            // ORDER_BUYER_PAYABLE_MONEY.
            bool ownPrint = false;
            try
            {

                SetUSBPrinterDirection(0);
                SetTakeupMotorDirection(0);
                SetPrintContrast(5);
                //外卖平台
                string orderPlatform = StringUtil.toString(orderHeaderAndUser["PLATFORM"]);
                //门店名称
                string orderStoreName = StringUtil.toString(orderHeaderAndUser["POI_NAME"]);
                //流水号
                string orderBuyerPhone = StringUtil.toString(orderHeaderAndUser["ORDER_INDEX"]);
                //期望送达时间
                string orderExpectTime = StringUtil.toString(orderHeaderAndUser["EXPECT_SEND_TIME"]);
                //下单时间
                string orderStartTime = StringUtil.toString(orderHeaderAndUser["ORDER_START_TIME"]);
                //备注
                string orderBuyerRemark = StringUtil.toString(orderHeaderAndUser["ORDER_BUYER_REMARK"]);
                //顾客姓名
                string buyerFullName = StringUtil.toString(orderHeaderAndUser["BUYER_FULL_NAME"]);
                //顾客手机号
                string buyerMobile = string.Empty;
                if (orderHeaderAndUser.ContainsKey("BUYER_MOBILE"))
                    buyerMobile = StringUtil.toString(orderHeaderAndUser["BUYER_MOBILE"]);
                //顾客座机
                string buyerTelephone = string.Empty;
                if (orderHeaderAndUser.ContainsKey("BUYER_TELEPHONE"))
                    buyerTelephone = StringUtil.toString(orderHeaderAndUser["BUYER_TELEPHONE"]);
                //省
                string province = StringUtil.toString(orderHeaderAndUser["PROVINCE"]);
                string city = StringUtil.toString(orderHeaderAndUser["CITY"]);
                //区
                string district = StringUtil.toString(orderHeaderAndUser["DISTRICT"]);
                //顾客地址
                string buyerFullAddress = StringUtil.toString(orderHeaderAndUser["BUYER_FULL_ADDRESS"]);
                //订单支付方式
                string orderPayType = StringUtil.toString(orderHeaderAndUser["ORDER_PAY_TYPE"]);

                //订单类型
                string orderAgingType = StringUtil.toString(orderHeaderAndUser["ORDER_AGING_TYPE"]);

                string tableName = StringUtil.toString(orderHeaderAndUser["TABLE_NAME"]);
                // Same rule as the JSON path: only the string 1 prints as cash on delivery, and
                // everything else prints as online payment.
                if (orderPayType.Equals("1"))
                {
                    orderPayType = "货到付款";
                }
                else
                {
                    orderPayType = "在线支付";
                }
                buyerFullAddress = province + city + district + buyerFullAddress;
                PrintTextByPaperWidth("  给客户\r\n", 40, 60);
                PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);

                // The heading rules match the customer copy of printTakeOutTicket. Here
                // orderBuyerPhone holds ORDER_INDEX, the serial printed after #. PLATFORM is used
                // exactly as stored, with no name mapping, so only the text 口碑 selects 点餐.
                if (orderPlatform == "口碑")
                {
                    PrintTextByPaperWidth("  **  #" + orderBuyerPhone + orderPlatform + "点餐**\r\n", 40, 60);
                }
                else
                {
                    if (orderAgingType != null && orderAgingType != "")
                    {
                        if (orderAgingType == "ZITI") //堂食
                        {
                            PrintTextByPaperWidth("  **  #" + orderBuyerPhone + orderPlatform + "堂食**\r\n", 40, 60);
                            PrintTextByPaperWidth("  台号:" + tableName + "\r\n", 40, 60);
                        }
                        else if (orderAgingType == "WAIDAI") //自提
                        {
                            PrintTextByPaperWidth("  **  #" + orderBuyerPhone + orderPlatform + "自提**\r\n", 40, 60);
                        }
                        else
                        {
                            PrintTextByPaperWidth("  **  #" + orderBuyerPhone + orderPlatform + "**\r\n", 40, 60);
                        }
                    }
                    else
                    {
                        PrintTextByPaperWidth("  **  #" + orderBuyerPhone + orderPlatform + "外卖**\r\n", 40, 60);
                    }
                }

                PrintTextByPaperWidth("     **" + orderStoreName + "**\r\n", 24, 60);
                PrintTextByPaperWidth("   \r\n", 40, 60);
                PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
                PrintTextByPaperWidth("  下单时间:" + orderStartTime + "\r\n", 24, 60);
                PrintTextByPaperWidth("  打印时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n", 24, 60);
                PrintTextByPaperWidth("  打印模式:手动接单打印小票\r\n", 24, 60);
                PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);

                StringBuilder sbFoodNumAndPrice = new StringBuilder();
                sbFoodNumAndPrice.Append(" \r\n");
                sbFoodNumAndPrice.Append("  ********************************\r\n");
                sbFoodNumAndPrice.Append("  --------------------------------\r\n");
                sbFoodNumAndPrice.Append("      品名    数量/重量      金额  \r\n");
                sbFoodNumAndPrice.Append("  --------------------------------\r\n");
                PrintTextByPaperWidth(sbFoodNumAndPrice.ToString(), 24, 60);

                StringBuilder sbProduct = new StringBuilder();
                foreach (Dictionary<string, object> menuProduct in orderItemList)
                {
                    // Same wrapping and alignment as the JSON path, except that UNIT may be null
                    // here and then prints as empty. The SKU_NAME, FOOD_PROPERTY, QUANTITY and
                    // PRICE keys must exist.
                    string skuName = menuProduct["SKU_NAME"].ToString() + (menuProduct["FOOD_PROPERTY"] == null ? "" : menuProduct["FOOD_PROPERTY"].ToString());
                    string unit = menuProduct["UNIT"] == null ? "" : menuProduct["UNIT"].ToString();
                    if (skuName.Length > 10)
                    {
                        for (; skuName.Length > 10; skuName = skuName.Substring(10))
                        {
                            sbProduct.Append("  " + skuName.Substring(0, 10) + "\r\n");
                        }
                    }
                    if (skuName.Length > 0)
                    {
                        sbProduct.Append("  " + skuName + "  " + unit + "\r\n");
                        sbProduct.Append("               ");
                    }

                    #region//打印数量右对齐
                    string strQuantity = StringUtil.toString(menuProduct["QUANTITY"]);
                    if (strQuantity.Length < 6)
                    {
                        for (int i = 0; i < (6 - strQuantity.Length); i++)
                        {
                            sbProduct.Append(" ");
                        }
                        sbProduct.Append("*" + strQuantity);
                    }
                    else { sbProduct.Append("*" + strQuantity); }
                    #endregion
                    sbProduct.Append("   ");
                    #region //打印小计右对齐
                    string strTotal = (Convert.ToDouble(menuProduct["PRICE"]) * Convert.ToDouble(menuProduct["QUANTITY"])).ToString("F2");
                    if (strTotal.Length < 8)
                    {
                        for (int i = 0; i < (8 - strTotal.Length); i++)
                        {
                            sbProduct.Append(" ");
                        }
                        sbProduct.Append(strTotal);
                    }
                    else { sbProduct.Append(strTotal); }
                    sbProduct.Append(" \r\n");
                    #endregion
                }
                PrintTextByPaperWidth(sbProduct.ToString(), 24, 60);

                //其它
                StringBuilder otherPrint = new StringBuilder();
                otherPrint.Append("  ---------------其它-------------\r\n");
                // Unlike the JSON path, a blank line follows the 其它 separator. Fees are checked
                // and appended only after the item block has already been sent.
                otherPrint.Append("  \r\n");
                if (UtilValidate.isNotEmpty(orderHeaderAndUser["ORDER_FREIGHT_MONEY"]) && !"0".Equals(orderHeaderAndUser["ORDER_FREIGHT_MONEY"]))
                {
                    otherPrint.Append("  配送费                " + StringUtil.toString(orderHeaderAndUser["ORDER_FREIGHT_MONEY"]).PadLeft(10, ' ') + "\r\n");
                }
                if (UtilValidate.isNotEmpty(orderHeaderAndUser["PACKAGING_MONEY"]) && !"0".Equals(orderHeaderAndUser["PACKAGING_MONEY"]))
                {
                    otherPrint.Append("  包装费                " + StringUtil.toString(orderHeaderAndUser["PACKAGING_MONEY"]).PadLeft(10, ' ') + "\r\n");
                }
                // Discount lines are added only when UtilValidate.isNotEmpty accepts the list,
                // using the same length-based layout as printTakeOutTicket.
                if (UtilValidate.isNotEmpty(orderDiscountList))
                {
                    foreach (Dictionary<string, object> discountList in orderDiscountList)
                    {
                        string discountName = discountList["DISCOUNT_CODE"].ToString();
                        // Two spaces are appended to the amount, and a null amount becomes just
                        // those spaces. With PadLeft(5), an amount of -3 prints as one space, -3
                        // and two spaces.
                        string discountPrice = discountList["DISCOUNT_PRICE"]?.ToString() + "  ";
                        if (discountName.Length <= 15)
                        {
                            otherPrint.Append("[" + StringUtil.toString(discountName) + "]");
                        }
                        else if (discountName.Length > 15 && discountName.Length <= 30)
                        {
                            string str = discountName;
                            string str1 = str.Substring(0, 10);
                            string str2 = discountName.Substring(10, (discountName.ToString().Length - 10));
                            otherPrint.Append("[" + StringUtil.toString(str1) + "\r\n");
                            otherPrint.Append("  " + StringUtil.toString(str2) + "]");
                        }
                        else if (discountName.Length > 30 && discountName.Length <= 40)
                        {
                            string str = discountName;
                            string str1 = str.Substring(0, 10);
                            string str2 = discountName.Substring(10, (discountName.ToString().Length  - 10));
                            otherPrint.Append("[" + StringUtil.toString(str1) + "\r\n");
                            otherPrint.Append("  " + StringUtil.toString(str2) + "]" + "\r\n");
                        }
                        else
                        {
                            otherPrint.Append("[" + StringUtil.toString(discountName) + "]" + "\r\n");
                        }
                        otherPrint.Append(StringUtil.toString(discountPrice).PadLeft(5, ' ') + "\r\n");
                    }
                }
                otherPrint.Append("  ********************************\r\n");
                PrintTextByPaperWidth(otherPrint.ToString(), 24, 60);

               

                StringBuilder morePriceyu = new StringBuilder();
                //商品价格
                string morePrice = "          商品价格:" + Convert.ToDouble(sumMoney).ToString("F2");
                if (morePrice.Length < 20)
                {
                    for (int i = 0; i < 20 - morePrice.Length; i++)
                    {
                        morePriceyu.Append(" ");
                    }
                }
                morePriceyu.Append("          ");
                morePriceyu.Append(morePrice + "\r\n");
                PrintTextByPaperWidth(morePriceyu.ToString(), 40, 60);

                morePriceyu = new StringBuilder("");
                morePriceyu.Append("    ");
                //实付金额
                StringBuilder fkjumpyu = new StringBuilder("(" + orderPayType + ")" + StringUtil.toString(orderHeaderAndUser["ORDER_BUYER_PAYABLE_MONEY"]));
                if (fkjumpyu.Length < 14)
                {
                    for (int i = 0; i < 14 - fkjumpyu.Length; i++)
                    {
                        morePriceyu.Append(" ");
                    }
                }
                morePriceyu.Append("(" + orderPayType + ")");
                morePriceyu.Append(StringUtil.toString(orderHeaderAndUser["ORDER_BUYER_PAYABLE_MONEY"]) + "元\r\n");
                PrintTextByPaperWidth(morePriceyu.ToString(), 40, 60);

                StringBuilder sbtrack = new StringBuilder();
                sbtrack.Append(" \r\n");
                sbtrack.Append(" \r\n");
                sbtrack.Append(" \r\n");
                sbtrack.Append(" \r\n");
                sbtrack.Append(" \r\n");
                sbtrack.Append(" \r\n");
                // Six blank lines end the slip, and the status of this call alone decides whether
                // BeginPrint runs.
                int result = PrintTextByPaperWidth(sbtrack.ToString(), 40, 60);
                // Same busy-wait on the shared isPrint flag as printTakeOutTicket: up to 60
                // one-second waits. The job goes ahead only when both the text status and
                // BeginPrint(0) return 240, after which BeginPrint(8) runs.
                for (int i = 0; i < 60; i++)
                {
                    ownPrint = ClaimPrinter();
                    if (ownPrint)
                    {
                        if (result == 240)
                        {
                            int print = BeginPrint(0);
                            if (print == 240)
                            {
                                isPrint = false;
                                BeginPrint(8);
                                return;
                            }
                            else
                            {
                                isPrint = false;
                                logger.Error("PrintTicket printTakeOutBuyerTicket：打印状态为:" + print.ToString() + "," + result.ToString());
                                MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息"); 
                                return;
                            }
                        }
                        else
                        {
                            isPrint = false;
                            MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息");
                            logger.Error("PrintTicket printTakeOutBuyerTicket 设置状态为:" + result.ToString());
                            return;
                        }

                    }
                    else
                        Thread.Sleep(1000);
                }
                // Reached only after 60 busy polls; the job ends without BeginPrint, the flag is
                // cleared and the cashier is told.
                isPrint = false;
                logger.Error("PrintTicket printTakeOutBuyerTicket：等待打印超时");
                MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息");

            }
            catch (Exception except)
            {
                // Any exception clears the flag, when this job set it, and is logged without
                // informing the cashier.
                if (ownPrint)
                    isPrint = false;
                logger.Error("PrintTicket printTakeOutBuyerTicket catch:" + except.ToString());
            }
        }
    }
}
