/*
 * Prints the S373 takeout receipt from an order header dictionary, an item list and a discount
 * list. The mode string picks the output: nothing, the courier copy, the customer copy, or both.
 * Each copy is built section by section and sent with PrintTextByPaperWidth. An optional barcode
 * and a trailer of blank lines follow, and the trailer's returned state decides whether BeginPrint
 * runs. The shared isPrint flag lets only one call at a time reach that step. On success the
 * platform display name is mapped to a short code and passed with the platform order id to
 * printWaiMai. Errors are logged and not rethrown.
 */
using PosCommons.CommonMethod;
using PosCommons.Model.UserModel;
using PosCommons.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PosCommons.Print
{
    public partial class PrintTicket
    {
        #region S373自助点餐小票打印功能
        /// <summary>
        /// 打印外卖购买人小票
        /// </summary>
        /// <param name="orderHeaderAndUser">订单和购买人数据</param>
        /// <param name="orderItemList">商品数据</param>
        /// <param name="orderDiscountList">优惠券列表</param>
        public static void printTakeOutBuyerTicketAboutS373(Dictionary<string, object> orderHeaderAndUser, List<Dictionary<string, object>> orderItemList, List<Dictionary<string, object>> orderDiscountList,
            string sumMoney, string totalActivityAmount, string subtractMoney, string receivedMoney, string manualTakeOrdersStatus, string printSmallTicket, string barCode)
        {
            // Dictionary lookups that throw on a missing key and numeric conversions all sit
            // inside one try. A bad order therefore logs an error and releases the isPrint flag
            // instead of reaching the caller.
            bool claimed = false;
            try
            {
                #region 参数
                // Only an exact match on the no-print mode ends the call before anything is sent.
                // The other modes below are tested with Contains, so the normal mode turns on both
                // copies and each "only" mode turns on one.
                if (printSmallTicket == "不打印外卖单")
                {
                    return;
                }
                // Every header field is read the same way: a missing key or a null value becomes
                // an empty string. Later steps can then test with IsNullOrEmpty and concatenate
                // without null checks.
                string platform = orderHeaderAndUser.ContainsKey("PLATFORM") ? (orderHeaderAndUser["PLATFORM"] == null ? "" : orderHeaderAndUser["PLATFORM"].ToString()) : "";
                string poiName = orderHeaderAndUser.ContainsKey("POI_NAME") ? (orderHeaderAndUser["POI_NAME"] == null ? "" : orderHeaderAndUser["POI_NAME"].ToString()) : "";
                string orderIndex = orderHeaderAndUser.ContainsKey("ORDER_INDEX") ? (orderHeaderAndUser["ORDER_INDEX"] == null ? "" : orderHeaderAndUser["ORDER_INDEX"].ToString()) : "";
                string expectSendTime = orderHeaderAndUser.ContainsKey("EXPECT_SEND_TIME") ? (orderHeaderAndUser["EXPECT_SEND_TIME"] == null ? "" : orderHeaderAndUser["EXPECT_SEND_TIME"].ToString()) : "";
                string orderStartTime = orderHeaderAndUser.ContainsKey("ORDER_START_TIME") ? (orderHeaderAndUser["ORDER_START_TIME"] == null ? "" : orderHeaderAndUser["ORDER_START_TIME"].ToString()) : "";
                string orderBuyerRemark = orderHeaderAndUser.ContainsKey("ORDER_BUYER_REMARK") ? (orderHeaderAndUser["ORDER_BUYER_REMARK"] == null ? "" : orderHeaderAndUser["ORDER_BUYER_REMARK"].ToString()) : "";
                string favoriteIs = orderHeaderAndUser.ContainsKey("IS_FAVORITE") ? (orderHeaderAndUser["IS_FAVORITE"] == null ? "" : orderHeaderAndUser["IS_FAVORITE"].ToString()) : "";
                string buyerFullName = orderHeaderAndUser.ContainsKey("BUYER_FULL_NAME") ? (orderHeaderAndUser["BUYER_FULL_NAME"] == null ? "" : orderHeaderAndUser["BUYER_FULL_NAME"].ToString()) : "";
                string buyerMobile = orderHeaderAndUser.ContainsKey("BUYER_MOBILE") ? (orderHeaderAndUser["BUYER_MOBILE"] == null ? "" : orderHeaderAndUser["BUYER_MOBILE"].ToString()) : "";
                string buyerPhone = orderHeaderAndUser.ContainsKey("BUYER_TELEPHONE") ? (orderHeaderAndUser["BUYER_TELEPHONE"] == null ? "" : orderHeaderAndUser["BUYER_TELEPHONE"].ToString()) : "";
                string seQuProvince = orderHeaderAndUser.ContainsKey("PROVINCE") ? (orderHeaderAndUser["PROVINCE"] == null ? "" : orderHeaderAndUser["PROVINCE"].ToString()) : "";
                string seQuCity = orderHeaderAndUser.ContainsKey("CITY") ? (orderHeaderAndUser["CITY"] == null ? "" : orderHeaderAndUser["CITY"].ToString()) : "";
                string seQuDistrict = orderHeaderAndUser.ContainsKey("DISTRICT") ? (orderHeaderAndUser["DISTRICT"] == null ? "" : orderHeaderAndUser["DISTRICT"].ToString()) : "";
                string buyerFullAddress = orderHeaderAndUser.ContainsKey("BUYER_FULL_ADDRESS") ? (orderHeaderAndUser["BUYER_FULL_ADDRESS"] == null ? "" : orderHeaderAndUser["BUYER_FULL_ADDRESS"].ToString()) : "";
                string orderPayType = orderHeaderAndUser.ContainsKey("ORDER_PAY_TYPE") ? (orderHeaderAndUser["ORDER_PAY_TYPE"] == null ? "" : orderHeaderAndUser["ORDER_PAY_TYPE"].ToString()) : "";
                // Despite its name, orderStatus holds ORDER_AGING_TYPE. The headings below compare
                // it with "ZITI" and "WAIDAI" and treat any other non-empty value as a plain
                // heading.
                string orderStatus = orderHeaderAndUser.ContainsKey("ORDER_AGING_TYPE") ? (orderHeaderAndUser["ORDER_AGING_TYPE"] == null ? "" : orderHeaderAndUser["ORDER_AGING_TYPE"].ToString()) : "";
                string orderInvoiceTitle = orderHeaderAndUser.ContainsKey("ORDER_INVOICE_TITLE") ? (orderHeaderAndUser["ORDER_INVOICE_TITLE"] == null ? "" : orderHeaderAndUser["ORDER_INVOICE_TITLE"].ToString()) : "";
                string orderInvoiceContent = orderHeaderAndUser.ContainsKey("ORDER_INVOICE_CONTENT") ? (orderHeaderAndUser["ORDER_INVOICE_CONTENT"] == null ? "" : orderHeaderAndUser["ORDER_INVOICE_CONTENT"].ToString()) : "";
                string tableName = orderHeaderAndUser.ContainsKey("TABLE_NAME") ? (orderHeaderAndUser["TABLE_NAME"] == null ? "" : orderHeaderAndUser["TABLE_NAME"].ToString()) : "";
                // Only the exact string "1" gives the cash-on-delivery label. Every other value,
                // including an empty or missing field, is printed as online payment.
                if (orderPayType.Equals("1"))
                {
                    orderPayType = "货到付款";
                }
                else
                {
                    orderPayType = "在线支付";
                }

                string orderPreDeliveryTime = orderHeaderAndUser.ContainsKey("ORDER_PRE_DELIVERY_TIME") ? (orderHeaderAndUser["ORDER_PRE_DELIVERY_TIME"] == null ? "" : orderHeaderAndUser["ORDER_PRE_DELIVERY_TIME"].ToString()) : "";
                string platOrderId = orderHeaderAndUser.ContainsKey("PLAT_ORDER_ID") ? (orderHeaderAndUser["PLAT_ORDER_ID"] == null ? "" : orderHeaderAndUser["PLAT_ORDER_ID"].ToString()) : "";
                // sbTitle collects the store-favorite, remark, invoice title and tax number lines.
                // It is printed only in the courier copy, after the time and order-number block.
                StringBuilder sbTitle = new StringBuilder();
                StringBuilder sb = new StringBuilder();
                #endregion
                #region 获取顾客信息
                // Province, city and district are put in front of the street address here. The
                // courier copy later strips line breaks from this joined string and wraps it.
                buyerFullAddress = seQuProvince + seQuCity + seQuDistrict + buyerFullAddress;
                // A non-empty IS_FAVORITE value is printed after its label; an empty one adds no
                // line.
                if (!string.IsNullOrEmpty(favoriteIs))
                {
                    favoriteIs = "收藏门店:" + favoriteIs;
                    sbTitle.Append("  " + favoriteIs + "\r\n");
                }

                // An empty remark still prints the remark label and then an extra blank line, so
                // the courier copy always has a remark slot.
                if (string.IsNullOrEmpty(orderBuyerRemark))
                {
                    orderBuyerRemark = "备注:\r\n";
                    sbTitle.Append("  " + orderBuyerRemark + "\r\n");
                }
                else
                {
                    orderBuyerRemark = "备注:" + orderBuyerRemark;
                    // Line breaks are removed first so that each 15-character chunk below becomes
                    // exactly one printed line.
                    orderBuyerRemark = System.Text.RegularExpressions.Regex.Replace(orderBuyerRemark, @"[\r\n]", "");
                    // The chunk count is the ceiling of length over 15. A 32-character remark
                    // gives 32/15 = 2 with remainder 2, so three lines of 15, 15 and 2 characters,
                    // each with a two-space indent.
                    int temp1 = orderBuyerRemark.Length / (15);
                    if (orderBuyerRemark.Length % (15) > 0)
                    {
                        temp1 = temp1 + 1;
                    }
                    for (int j = 0; j < temp1; j++)
                    {
                        // Skip/Take walks the string from its start on every pass. The last Take
                        // returns fewer than 15 characters when the remainder is short.
                        sbTitle.Append("  " + new string(orderBuyerRemark.Skip(j * (15)).Take(15).ToArray()) + "\r\n");

                    }
                }

                // An empty invoice title adds nothing to the title block.
                if (string.IsNullOrEmpty(orderInvoiceTitle))
                {

                }
                else
                {
                    // The invoice title wraps at 10 characters, narrower than the remark. The
                    // 3-character label plus an 18-character title (21 in all) prints as lines of
                    // 10, 10 and 1.
                    orderInvoiceTitle = "发票:" + orderInvoiceTitle;
                    orderInvoiceTitle = System.Text.RegularExpressions.Regex.Replace(orderInvoiceTitle, @"[\r\n]", "");
                    int temp2 = orderInvoiceTitle.Length / (10);
                    if (orderInvoiceTitle.Length % (10) > 0)
                    {
                        temp2 = temp2 + 1;
                    }
                    for (int j = 0; j < temp2; j++)
                    {
                        sbTitle.Append("  " + new string(orderInvoiceTitle.Skip(j * (10)).Take(10).ToArray()) + "\r\n");

                    }
                }
                if (string.IsNullOrEmpty(orderInvoiceContent))
                {

                }
                else
                {
                    // The tax number gets the same 10-character wrap as the invoice title, applied
                    // after its own label.
                    orderInvoiceContent = "税号:" + orderInvoiceContent;
                    orderInvoiceContent = System.Text.RegularExpressions.Regex.Replace(orderInvoiceContent, @"[\r\n]", "");
                    int temp1 = orderInvoiceContent.Length / (10);
                    if (orderInvoiceContent.Length % (10) > 0)
                    {
                        temp1 = temp1 + 1;
                    }
                    for (int j = 0; j < temp1; j++)
                    {
                        sbTitle.Append("  " + new string(orderInvoiceContent.Skip(j * (10)).Take(10).ToArray()) + "\r\n");

                    }
                }
                StringBuilder sb1 = new StringBuilder();

                #endregion
                #region  内容
                // Courier copy, printed in the courier-only mode and in the normal mode. The
                // second argument to PrintTextByPaperWidth differs by section: 30 for headings and
                // the title block, 24 for rules and body text, 18 for item rows. Keep each
                // section's value when editing.
                if (printSmallTicket.Contains("只打印配送联") || printSmallTicket.Contains("正常打印外卖单"))
                {
                    // For the two spellings of this platform, the courier line carries the aging
                    // type and is left out entirely when that is empty. All other platforms always
                    // get the plain courier line.
                    if (platform == "koubei" || platform == "口碑")
                    {
                        //口碑没有预计送达时间 写死
                        if (!string.IsNullOrEmpty(orderStatus))
                            PrintTextByPaperWidth("  给配送" + orderStatus + "\r\n", 30, 60);
                    }
                    else
                        PrintTextByPaperWidth("  给配送\r\n", 30, 60);
                    PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
                    // The platform test comes before the aging type. An order from this platform
                    // therefore never gets the dine-in table line, even with "ZITI". This test
                    // matches only the Chinese name, not the "koubei" spelling accepted above.
                    if (platform == "口碑")
                    {
                        PrintTextByPaperWidth("  **  #" + orderIndex + platform + "点餐**\r\n", 30, 60);
                    }
                    else if (orderStatus != null && orderStatus != "")
                    {
                        // "ZITI" prints the dine-in heading plus the table number from TABLE_NAME,
                        // and "WAIDAI" prints the pickup heading. An empty aging type falls
                        // through to the takeout heading.
                        if (orderStatus == "ZITI")
                        {
                            PrintTextByPaperWidth("  **  #" + orderIndex + platform + "堂食**\r\n", 30, 60);
                            PrintTextByPaperWidth("  台号:" + tableName + "\r\n", 30, 60);
                        }
                        else if (orderStatus == "WAIDAI")
                        {
                            PrintTextByPaperWidth("  **  #" + orderIndex + platform + "自提**\r\n", 30, 60);
                        }
                        else
                        {
                            PrintTextByPaperWidth("  **  #" + orderIndex + platform + "**\r\n", 30, 60);
                        }
                    }
                    else
                    {
                        PrintTextByPaperWidth("  **  #" + orderIndex + platform + "外卖**\r\n", 30, 60);
                    }
                    PrintTextByPaperWidth("     **" + poiName + "**\r\n", 24, 60);

                    #region 预计送达时间
                    // Without ORDER_PRE_DELIVERY_TIME the copy asks for immediate delivery.
                    // Otherwise the time is printed on its own indented line between the two
                    // halves of the sentence.
                    if (string.IsNullOrEmpty(orderPreDeliveryTime))
                    {
                        PrintTextByPaperWidth("  期望立即送达！\r\n", 30, 60);
                    }
                    else
                    {
                        PrintTextByPaperWidth("  期望于\r\n", 30, 60);
                        PrintTextByPaperWidth("    " + orderPreDeliveryTime + "\r\n", 28, 60);
                        PrintTextByPaperWidth("                 送达\r\n", 30, 60);
                    }
                    #endregion
                    PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);


                    #region 下单时间,打印方式 ,备注信息
                    PrintTextByPaperWidth("  下单时间:" + orderStartTime + "\r\n", 24, 60);
                    // The print time is the local clock when this line is built, not a value taken
                    // from the order.
                    PrintTextByPaperWidth("  打印时间:" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n", 24, 60);
                    // The print-mode line is fixed text and does not depend on any argument.
                    PrintTextByPaperWidth("  打印模式:手动接单打印小票\r\n", 24, 60);
                    PrintTextByPaperWidth("  订单号:" + platOrderId + "\r\n", 24, 60);
                    PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
                    // The whole title block goes out in one call, so all its wrapped lines share
                    // one setting.
                    PrintTextByPaperWidth(sbTitle.ToString(), 30, 60);
                    #endregion
                    #region 收货地址
                    StringBuilder sb0 = new StringBuilder();
                    sb0.Append("  -------------------------------\r\n");
                    // Line breaks are stripped because the wrap below counts characters, and an
                    // embedded break would spoil the line layout.
                    buyerFullAddress = System.Text.RegularExpressions.Regex.Replace(buyerFullAddress, @"[\n\r]", "");
                    // Each pass peels off 15 characters, so a 37-character address prints as 15,
                    // 15 and then the remaining 7. The loop leaves buyerFullAddress holding only
                    // that last remainder.
                    if (buyerFullAddress.Length > (15))
                    {
                        for (; buyerFullAddress.Length > (15); buyerFullAddress = buyerFullAddress.Substring((15)))
                        {
                            sb0.Append("  " + buyerFullAddress.Substring(0, (15)) + "\r\n");
                        }
                    }
                    if (buyerFullAddress.Length > (0))
                    {
                        sb0.Append("  " + buyerFullAddress + "\r\n");
                    }
                    // The mobile, phone and name lines are printed even when empty, so each keeps
                    // a fixed line.
                    sb0.Append("  " + buyerMobile + "\r\n");
                    sb0.Append("  " + buyerPhone + "\r\n");
                    sb0.Append("  " + buyerFullName + "\r\n");
                    sb0.Append("  -------------------------------\r\n");

                    PrintTextByPaperWidth(sb0.ToString(), 30, 60);
                    #endregion
                    #region 商品列表
                    // Column header for the item rows. The rows themselves are collected in sb1
                    // and sent in one call after the loop.
                    StringBuilder sb2 = new StringBuilder();
                    sb2.Append("  ********************************\r\n");
                    sb2.Append("  --------------------------------\r\n");
                    sb2.Append("      品名    数量/重量      金额  \r\n");
                    sb2.Append("  --------------------------------\r\n");

                    PrintTextByPaperWidth(sb2.ToString(), 24, 60);
                    foreach (var item in orderItemList)
                    {
                        // SKU_NAME, QUANTITY, PRICE and ITEM_TYPE, along with FOOD_PROPERTY and
                        // UNIT, are read with the indexer, so every item dictionary must contain
                        // all of these keys. Only FOOD_PROPERTY and UNIT may hold null.
                        string skuName = item["SKU_NAME"].ToString() + (item["FOOD_PROPERTY"] == null ? "" : item["FOOD_PROPERTY"].ToString());
                        string unit = (item["UNIT"] == null ? "" : item["UNIT"].ToString());
                        // Names longer than 15 characters are wrapped like the address. The final
                        // chunk gets two spaces and the unit, and an 11-space indent then starts
                        // the quantity/amount row.
                        if (skuName.Length > (15))
                        {
                            for (; skuName.Length > (15); skuName = skuName.Substring((15)))
                            {
                                sb1.Append("  " + skuName.Substring(0, (15)) + "\r\n");
                            }
                        }
                        if (skuName.Length > (0))
                        {
                            sb1.Append("  " + skuName + "  " + unit + "\r\n");
                            sb1.Append("           ");

                        }
                        string num = PosCommons.CommonMethod.StringUtil.toString(item["QUANTITY"]);
                        // The quantity is right-aligned in a 6-column field and prefixed with "*",
                        // so quantity "2" gives five spaces then "*2". A value of 6 or more
                        // characters is appended unpadded and pushes the amount to the right.
                        if (num.Length < 6)
                        {
                            for (int i = 0; i < 6 - num.Length; i++)
                            {
                                sb1.Append(" ");
                            }
                            sb1.Append("*").Append(num);
                        }
                        else
                        {
                            sb1.Append("*").Append(num);
                        }
                        sb1.Append("   ");

                        // The line amount is PRICE times QUANTITY as doubles with two decimals, so
                        // 3.5 × 3 gives "10.50". It is right-aligned in 8 columns, which gives
                        // "10.50" three leading spaces.
                        string sum = (Convert.ToDouble(item["PRICE"]) * Convert.ToDouble(item["QUANTITY"])).ToString("F2");
                        if (sum.Length < 8)
                        {
                            for (int i = 0; i < 8 - sum.Length; i++)
                            {
                                sb1.Append(" ");
                            }
                            sb1.Append(sum);
                        }
                        else
                        {
                            sb1.Append(sum);
                        }
                        sb1.Append(" \r\n");

                        //如果是组合商品
                        if (item["ITEM_TYPE"].ToString() == "1")
                        {
                            // A combo item carries its parts as a JSON array string in DETAILS.
                            // Each part object must have skuName, quantity and price; foodProperty
                            // and unit may be absent.
                            List<JObject> detailList = JsonConvert.DeserializeObject<List<JObject>>(item["DETAILS"].ToString());
                            foreach (var detail in detailList)
                            {
                                // The cast to object makes the null test a reference check on the
                                // JObject indexer result, which is null when the key is absent.
                                string skuName1 = detail["skuName"].ToString() + ((object)detail["foodProperty"] == null ? "" : detail["foodProperty"].ToString());
                                string unit1 = ((object)detail["unit"] == null ? "" : detail["unit"].ToString());
                                // Parts use the item layout, but with a 4-space indent and a
                                // 15-space row indent, so they print nested under their combo
                                // line.
                                if (skuName1.Length > (15))
                                {
                                    for (; skuName1.Length > (15); skuName1 = skuName1.Substring((15)))
                                    {
                                        sb1.Append("    " + skuName1.Substring(0, (15)) + "\r\n");
                                    }
                                }
                                if (skuName1.Length > (0))
                                {
                                    sb1.Append("    " + skuName1 + "  " + unit1 + "\r\n");
                                    sb1.Append("               ");

                                }
                                string num1 = PosCommons.CommonMethod.StringUtil.toString((object)detail["quantity"]);
                                if (num1.Length < 6)
                                {
                                    for (int i = 0; i < 6 - num1.Length; i++)
                                    {
                                        sb1.Append(" ");
                                    }
                                    sb1.Append("*").Append(num1);
                                }
                                else
                                {
                                    sb1.Append("*").Append(num1);
                                }
                                sb1.Append("   ");

                                string sum1 = (Convert.ToDouble((object)detail["price"]) * Convert.ToDouble((object)detail["quantity"])).ToString("F2");
                                if (sum1.Length < 8)
                                {
                                    for (int i = 0; i < 8 - sum1.Length; i++)
                                    {
                                        sb1.Append(" ");
                                    }
                                    sb1.Append(sum1);
                                }
                                else
                                {
                                    sb1.Append(sum1);
                                }
                                sb1.Append(" \r\n");
                            }
                        }
                    }

                    // All item and part rows go out in one call with the smallest setting, 18.
                    PrintTextByPaperWidth(sb1.ToString(), 18, 60);
                    #endregion
                    #region 打印折扣商品具体信息
                    // The "other" section lists the delivery fee, the packaging fee, each discount
                    // and the discount total.
                    StringBuilder sb11 = new StringBuilder();
                    sb11.Append("  ---------------其它-------------\r\n");
                    sb11.Append("  \r\n");
                    // A fee line appears only when the field is non-empty and not equal to the
                    // string "0". The amount is right-aligned to 10 characters, so "5" becomes
                    // nine spaces then "5".
                    if (UtilValidate.isNotEmpty(orderHeaderAndUser["ORDER_FREIGHT_MONEY"]) && !"0".Equals(orderHeaderAndUser["ORDER_FREIGHT_MONEY"]))
                    {
                        sb11.Append("  配送费                " + StringUtil.toString(orderHeaderAndUser["ORDER_FREIGHT_MONEY"]).PadLeft(10, ' ') + "\r\n");
                    }
                    if (UtilValidate.isNotEmpty(orderHeaderAndUser["PACKAGING_MONEY"]) && !"0".Equals(orderHeaderAndUser["PACKAGING_MONEY"]))
                    {
                        sb11.Append("  包装费                " + StringUtil.toString(orderHeaderAndUser["PACKAGING_MONEY"]).PadLeft(10, ' ') + "\r\n");
                    }
                    if (UtilValidate.isNotEmpty(orderDiscountList))
                    {
                        foreach (var item in orderDiscountList)
                        {
                            // Discount codes are bracketed and split by length. Up to 15
                            // characters stay on one line, 16–40 split after the first 10 with the
                            // rest on a second line, and longer codes stay whole.
                            string discountCode = item["DISCOUNT_CODE"].ToString();
                            string discountPrice = item["DISCOUNT_PRICE"].ToString();
                            if (discountCode.Length <= 15)
                            {
                                sb11.Append("[" + StringUtil.toString(discountCode) + "]");
                            }
                            else if (discountCode.Length > 15 && discountCode.Length <= 30)
                            {
                                string substringStart = discountCode.Substring(0, 10);
                                string substringEnd = discountCode.Substring(10, discountCode.ToString().Length - 10);
                                sb11.Append("[" + StringUtil.toString(substringStart) + "\r\n");
                                sb11.Append("  " + StringUtil.toString(substringEnd) + "]");
                            }
                            else if (discountCode.Length > 30 && discountCode.Length <= 40)
                            {
                                string substringStart = discountCode.Substring(0, 10);
                                string substringEnd = discountCode.Substring(10, discountCode.ToString().Length - 10);
                                sb11.Append("[" + StringUtil.toString(substringStart) + "\r\n");
                                sb11.Append("  " + StringUtil.toString(substringEnd) + "]\r\n");
                            }
                            else
                            {
                                sb11.Append("[" + StringUtil.toString(discountCode) + "]\r\n");
                            }
                            // For codes up to 30 characters the bracket closes with no line break,
                            // so the price follows on the same line; for longer codes it starts a
                            // new line. The price is left-padded to 5, so "5" gets four leading
                            // spaces.
                            sb11.Append(StringUtil.toString(discountPrice).PadLeft(5, ' ') + "\r\n");
                        }
                    }
                    // totalActivityAmount is printed exactly as passed, with no number formatting.
                    sb11.Append("  优惠合计:               " + totalActivityAmount + "\r\n");
                    sb11.Append("  ********************************\r\n");

                    #endregion
                    PrintTextByPaperWidth(sb11.ToString(), 24, 60);
                    StringBuilder sb4 = new StringBuilder();
                    string discountStr = "          商品价格:" + Convert.ToDouble(sumMoney).ToString("F2");
                    if (discountStr.Length < 20)
                    {
                        for (int i = 0; i < 20 - discountStr.Length; i++)
                        {
                            sb4.Append(" ");
                        }
                    }
                    sb4.Append("          ");
                    sb4.Append(discountStr + "\r\n");
                    PrintTextByPaperWidth(sb4.ToString(), 30, 60);
                    sb4 = new StringBuilder("");
                    sb4.Append("    ");
                    // The payable line is a 4-space indent, the pay-type label in parentheses,
                    // ORDER_BUYER_PAYABLE_MONEY as passed, and the yuan character.
                    StringBuilder sbAllPrice = new StringBuilder("(" + orderPayType + ")" + StringUtil.toString(orderHeaderAndUser["ORDER_BUYER_PAYABLE_MONEY"]));
                    if (sbAllPrice.Length < 14)
                    {
                        for (int i = 0; i < 14 - sbAllPrice.Length; i++)
                        {
                            sb4.Append(" ");
                        }
                    }

                    sb4.Append("(" + orderPayType + ")");
                    sb4.Append(StringUtil.toString(orderHeaderAndUser["ORDER_BUYER_PAYABLE_MONEY"]) + "元\r\n");
                    PrintTextByPaperWidth(sb4.ToString(), 30, 60);

                    StringBuilder sb41 = new StringBuilder();
                    // A blank line separates the courier copy from whatever is printed after it.
                    sb41.Append(" \r\n");
                    PrintTextByPaperWidth(sb41.ToString(), 30, 60);
                }
                #endregion

                #region  内容
                // Customer copy, printed in the customer-only mode and in the normal mode. It
                // repeats the heading, times, items, fees and totals, but leaves out the delivery
                // time, order number, remark/invoice block and address.
                if (printSmallTicket.Contains("只打印客户联") || printSmallTicket.Contains("正常打印外卖单"))
                {
                    buyerFullAddress = seQuProvince + seQuCity + seQuDistrict + buyerFullAddress;
                    PrintTextByPaperWidth("  给客户\r\n", 30, 60);

                    PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
                    // The heading rules are the same as in the courier copy; the two chains are
                    // separate code and must be changed together.
                    if (platform == "口碑")
                    {
                        PrintTextByPaperWidth("  **  #" + orderIndex + platform + "点餐**\r\n", 30, 60);
                    }
                    else if (orderStatus != null && orderStatus != "")
                    {
                        if (orderStatus == "ZITI")
                        {
                            PrintTextByPaperWidth("  **  #" + orderIndex + platform + "堂食**\r\n", 30, 60);
                            PrintTextByPaperWidth("  台号:" + tableName + "\r\n", 30, 60);
                        }
                        else if (orderStatus == "WAIDAI")
                        {
                            PrintTextByPaperWidth("  **  #" + orderIndex + platform + "自提**\r\n", 30, 60);
                        }
                        else
                        {
                            PrintTextByPaperWidth("  **  #" + orderIndex + platform + "**\r\n", 30, 60);
                        }
                    }
                    else
                    {
                        PrintTextByPaperWidth("  **  #" + orderIndex + platform + "外卖**\r\n", 30, 60);
                    }

                    PrintTextByPaperWidth("     **" + poiName + "**\r\n", 24, 60);
                    PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
                    PrintTextByPaperWidth("  下单时间:" + orderStartTime + "\r\n", 24, 60);
                    PrintTextByPaperWidth("  打印时间:" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n", 24, 60);
                    PrintTextByPaperWidth("  打印模式:手动接单打印小票\r\n", 24, 60);
                    PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
                    StringBuilder sb2 = new StringBuilder();
                    sb2.Append(" \r\n");
                    sb2.Append("********************************\r\n");
                    sb2.Append("  --------------------------------\r\n");
                    sb2.Append("      品名    数量/重量      金额  \r\n");
                    sb2.Append("  --------------------------------\r\n");

                    PrintTextByPaperWidth(sb2.ToString(), 24, 60);
                    StringBuilder sb3 = new StringBuilder();
                    // Item and combo-part rows use the same columns as the courier copy
                    // (15-character wrap, 6-column quantity, 8-column amount), built independently
                    // into sb3.
                    foreach (var item in orderItemList)
                    {
                        string skuName = item["SKU_NAME"].ToString() + (item["FOOD_PROPERTY"] == null ? "" : item["FOOD_PROPERTY"].ToString());
                        string unit = (item["UNIT"] == null ? "" : item["UNIT"].ToString());
                        if (skuName.Length > (15))
                        {
                            for (; skuName.Length > (15); skuName = skuName.Substring((15)))
                            {
                                sb3.Append("  " + skuName.Substring(0, (15)) + "\r\n");
                            }
                        }
                        if (skuName.Length > (0))
                        {
                            sb3.Append("  " + skuName + "  " + unit + "\r\n");
                            sb3.Append("           ");

                        }

                        string num = StringUtil.toString(item["QUANTITY"]);
                        if (num.Length < 6)
                        {
                            for (int i = 0; i < 6 - num.Length; i++)
                            {
                                sb3.Append(" ");
                            }
                            sb3.Append("*").Append(num);
                        }
                        else
                        {
                            sb3.Append("*").Append(num);
                        }
                        sb3.Append("   ");

                        string sum = (Convert.ToDouble(item["PRICE"]) * Convert.ToDouble(item["QUANTITY"])).ToString("F2");
                        if (sum.Length < 8)
                        {
                            for (int i = 0; i < 8 - sum.Length; i++)
                            {
                                sb3.Append(" ");
                            }
                            sb3.Append(sum);
                        }
                        else
                        {
                            sb3.Append(sum);
                        }
                        sb3.Append(" \r\n");

                        //如果是组合商品
                        if (item["ITEM_TYPE"].ToString() == "1")
                        {
                            List<JObject> detailList = JsonConvert.DeserializeObject<List<JObject>>(item["DETAILS"].ToString());
                            foreach (var detail in detailList)
                            {
                                string skuName1 = detail["skuName"].ToString() + ((object)detail["foodProperty"] == null ? "" : detail["foodProperty"].ToString());
                                string unit1 = ((object)detail["unit"] == null ? "" : detail["unit"].ToString());
                                if (skuName1.Length > (15))
                                {
                                    for (; skuName1.Length > (15); skuName1 = skuName1.Substring((15)))
                                    {
                                        sb3.Append("    " + skuName1.Substring(0, (15)) + "\r\n");
                                    }
                                }
                                if (skuName1.Length > (0))
                                {
                                    sb3.Append("    " + skuName1 + "  " + unit1 + "\r\n");
                                    sb3.Append("               ");

                                }
                                string num1 = StringUtil.toString((object)detail["quantity"]);
                                if (num1.Length < 6)
                                {
                                    for (int i = 0; i < 6 - num1.Length; i++)
                                    {
                                        sb3.Append(" ");
                                    }
                                    sb3.Append("*").Append(num1);
                                }
                                else
                                {
                                    sb3.Append("*").Append(num1);
                                }
                                sb3.Append("   ");

                                string sum1 = (Convert.ToDouble((object)detail["price"]) * Convert.ToDouble((object)detail["quantity"])).ToString("F2");
                                if (sum1.Length < 8)
                                {
                                    for (int i = 0; i < 8 - sum1.Length; i++)
                                    {
                                        sb3.Append(" ");
                                    }
                                    sb3.Append(sum1);
                                }
                                else
                                {
                                    sb3.Append(sum1);
                                }
                                sb3.Append(" \r\n");
                            }
                        }
                    }
                    PrintTextByPaperWidth(sb3.ToString(), 18, 60);
                    StringBuilder sb5 = new StringBuilder();
                    sb5.Append("  ---------------其它-------------\r\n");
                    sb5.Append("  \r\n");
                    if (UtilValidate.isNotEmpty(orderHeaderAndUser["ORDER_FREIGHT_MONEY"]) && !"0".Equals(orderHeaderAndUser["ORDER_FREIGHT_MONEY"]))
                    {
                        sb5.Append("  配送费                " + StringUtil.toString(orderHeaderAndUser["ORDER_FREIGHT_MONEY"]).PadLeft(10, ' ') + "\r\n");
                    }
                    if (UtilValidate.isNotEmpty(orderHeaderAndUser["PACKAGING_MONEY"]) && !"0".Equals(orderHeaderAndUser["PACKAGING_MONEY"]))
                    {
                        sb5.Append("  包装费                " + StringUtil.toString(orderHeaderAndUser["PACKAGING_MONEY"]).PadLeft(10, ' ') + "\r\n");
                    }
                    if (UtilValidate.isNotEmpty(orderDiscountList))
                    {
                        foreach (var item in orderDiscountList)
                        {
                            string discountCode = item["DISCOUNT_CODE"].ToString();
                            // This copy adds two spaces after the price, and a null DISCOUNT_PRICE
                            // becomes just those spaces. After PadLeft(5), "5" therefore gets two
                            // leading spaces instead of four.
                            string discountPrice = item["DISCOUNT_PRICE"]?.ToString() + "  ";
                            if (discountCode.Length <= 15)
                            {
                                sb5.Append("[" + StringUtil.toString(discountCode) + "]");
                            }
                            else if (discountCode.Length > 15 && discountCode.Length <= 30)
                            {
                                string substringStart = discountCode.Substring(0, 10);
                                string substringEnd = discountCode.Substring(10, discountCode.ToString().Length - 10);
                                sb5.Append("[" + StringUtil.toString(substringStart) + "\r\n");
                                sb5.Append("  " + StringUtil.toString(substringEnd) + "]");
                            }
                            else if (discountCode.Length > 30 && discountCode.Length <= 40)
                            {
                                string substringStart = discountCode.Substring(0, 10);
                                string substringEnd = discountCode.Substring(10, discountCode.ToString().Length - 10);
                                sb5.Append("[" + StringUtil.toString(substringStart) + "\r\n");
                                sb5.Append("  " + StringUtil.toString(substringEnd) + "]\r\n");
                            }
                            else
                            {
                                sb5.Append("[" + StringUtil.toString(discountCode) + "]\r\n");
                            }
                            sb5.Append(StringUtil.toString(discountPrice).PadLeft(5, ' ') + "\r\n");

                        }
                    }
                    sb5.Append("  优惠合计:               " + totalActivityAmount + "\r\n");
                    sb5.Append("  ********************************\r\n");
                    PrintTextByPaperWidth(sb5.ToString(), 24, 60);

                    StringBuilder sb7 = new StringBuilder();
                    string discountStr = "          商品价格:" + Convert.ToDouble(sumMoney).ToString("F2");
                    if (discountStr.Length < 20)
                    {
                        for (int i = 0; i < 20 - discountStr.Length; i++)
                        {
                            sb7.Append(" ");
                        }
                    }
                    sb7.Append("          ");
                    sb7.Append(discountStr + "\r\n");
                    PrintTextByPaperWidth(sb7.ToString(), 30, 60);
                    sb7 = new StringBuilder("");
                    sb7.Append("    ");
                    StringBuilder sbAllPrice = new StringBuilder("(" + orderPayType + ")" + StringUtil.toString(orderHeaderAndUser["ORDER_BUYER_PAYABLE_MONEY"]));
                    if (sbAllPrice.Length < 14)
                    {
                        for (int i = 0; i < 14 - sbAllPrice.Length; i++)
                        {
                            sb7.Append(" ");
                        }
                    }

                    sb7.Append("(" + orderPayType + ")");
                    sb7.Append(StringUtil.toString(orderHeaderAndUser["ORDER_BUYER_PAYABLE_MONEY"]) + "元\r\n");
                    PrintTextByPaperWidth(sb7.ToString(), 30, 60);
                }
                #endregion



                // sb21 holds the closing section: the optional order id under the barcode, then
                // three blank lines. The state returned from sending it decides whether printing
                // goes on.
                StringBuilder sb21 = new StringBuilder();
                // The barcode is printed only when barCode is exactly "打印". Both AttrationItem
                // version strings must also be non-empty, equal to each other and one of the
                // listed values. Otherwise only the trailing blank lines are sent.
                if (barCode == "打印")
                {

                    if (!string.IsNullOrEmpty(AttrationItem.cDllVersion)&&!string.IsNullOrEmpty(AttrationItem.posDllVersion))
                    {
                        if (AttrationItem.cDllVersion == AttrationItem.posDllVersion
                                && (AttrationItem.posDllVersion == "1.0.1.42" || AttrationItem.posDllVersion == "1.0.1.42_REL"
                                || AttrationItem.posDllVersion == "2.0.1.1" || AttrationItem.posDllVersion == "2.0.1.1_REL"
                                || AttrationItem.posDllVersion == "3, 0, 0, 22" || AttrationItem.posDllVersion == "3, 0, 0, 22_REL"
                                || AttrationItem.posDllVersion == "1.0.0.2" || AttrationItem.posDllVersion == "1.0.0.2_REL"
                                || AttrationItem.posDllVersion == "10.20.6.9" || AttrationItem.posDllVersion == "10.20.6.9_REL"
                                || AttrationItem.posDllVersion == "1.0.1.41" || AttrationItem.posDllVersion == "1.0.1.41_REL")
                                )
                        {
                            sb21.Append(" \r\n");
                            // A blank line is sent before doNotPrintTakeBarCode so the barcode
                            // stands apart from the totals. The order id text is then queued in
                            // sb21 to print below it.
                            PrintTextByPaperWidth(sb21.ToString(), 24, 60);
                            doNotPrintTakeBarCode("zy\\TAKE", platOrderId);
                            sb21.Append(" \r\n");
                            sb21.Append("  " + orderHeaderAndUser["PLAT_ORDER_ID"].ToString());

                            logger.Debug("printTakeOutBuyerTicketAboutS373打印版本号：" + AttrationItem.cDllVersion + "," + AttrationItem.posDllVersion);
                        }
                    }
                }
                sb21.Append(" \r\n");
                sb21.Append(" \r\n");
                sb21.Append(" \r\n");
                // Only the state from this last send is checked below; the return values of the
                // earlier section calls are not kept.
                int state = PrintTextByPaperWidth(sb21.ToString(), 40, 60);
                logger.Debug("英泰打印及状态：" + state.ToString());

                #region 打印
                // Waits up to 60 one-second rounds for the shared isPrint flag to clear, then
                // claims it. Only the claiming round does work, because each path after the claim
                // returns or breaks.
                for (int t = 0; t < 60; t++)
                {
                    claimed = ClaimPrinter();
                    if (claimed)
                    {
                        // Only a trailer state of 240 goes on to BeginPrint(0). Any other state
                        // shows a message box, logs the state and returns.
                        if (state == 240)
                        {
                            int status = BeginPrint(0);
                            //打印成功
                            if (status == 240)
                            {
                                // When BeginPrint(0) also returns 240, the flag is released and
                                // BeginPrint(8) is called. The platform display name is then
                                // mapped to a short code by the first substring that matches, in
                                // the order shown; a name that matches none passes through
                                // unchanged.
                                isPrint = false;
                                claimed = false;
                                BeginPrint(8);
                                if (platform.Contains("饿了么"))
                                {
                                    platform = "eleme";
                                }
                                else if (platform.Contains("美团"))
                                {
                                    platform = "meituan";
                                }
                                else if (platform.Contains("小程序"))
                                {
                                    platform = "qimai";
                                }
                                else if (platform.Contains("京东"))
                                {
                                    platform = "jdhome";
                                }
                                else if (platform.Contains("抖音"))
                                {
                                    platform = "douyin";
                                }
                                // printWaiMai gets the platform order id and the mapped code, and
                                // runs only after a successful BeginPrint(0).
                                printWaiMai(platOrderId, platform);
                                return;
                            }
                            else
                            {
                                // A BeginPrint(0) result other than 240 is only logged. The loop
                                // then breaks and the flag is cleared after it.
                                logger.Error("printTakeOutBuyerTicketAboutS373()打印机状态：" + status.ToString());
                            }

                        }
                        else
                        {
                            isPrint = false;
                            MessageUtil.ShowMessageBox("打印失败，请联系管理员！");
                            logger.Error("PrintTicket printTakeOutBuyerTicketAboutS373 设置状态为:" + state.ToString());
                            return;
                        }
                        break;
                    }
                    else
                    {
                        // While another print holds the flag, this call sleeps. After 60 busy
                        // rounds it stops without calling BeginPrint.
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                // Reached after a failed BeginPrint(0) or 60 busy rounds: the cashier is told.
                if (claimed)
                    isPrint = false;
                MessageUtil.ShowMessageBox("打印失败，请联系管理员！");
                #endregion
            }
            catch (Exception e)
            {
                // Clears the shared flag if this call holds it, so that a failure here does not
                // block later receipts, then logs the full exception text.
                if (claimed)
                    isPrint = false;
                logger.Error("PrintTicket printTakeOutBuyerTicketAboutS373 catch:" + e.ToString());
            }

        }

        #endregion

    }
}
