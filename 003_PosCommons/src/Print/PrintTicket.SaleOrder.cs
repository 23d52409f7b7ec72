/*
 * Builds the complete text of one sales receipt and returns it as a single string. It reads the
 * sale's items, payments, member data, totals and print settings from static fields shared across
 * the PrintTicket class, and runs two database queries. SaleOrderPrint appends sections in a fixed
 * order: header, items in one of two layouts, totals in one of two layouts, member details,
 * payments, grouped discounts, taste notes, middle advertising text, prepaid card balance, phone
 * and member balance, reprint notice, bottom advertising text and footer. Columns line up through
 * space padding, and language "2" adds English lines under the Chinese ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PosCommons.Model.UserModel;
using PosCommons.Model.ProductModel;
using PosCommons.Database.BLL;
using PosCommons.Model;
using NLog;
using PosCommons.UI;
using System.Data;
using PosCommons.Database;

namespace PosCommons.Print
{
    public partial class PrintTicket
    {
        /// <summary>
        /// sale订单打印
        /// </summary>
        /// <returns></returns>
        public static string SaleOrderPrint()
        {

            // print stays empty until the very last step, so an exception thrown anywhere below
            // makes the method return an empty string after the catch has logged it and shown the
            // dialog.
            string print = "";          
            try
            {
                // Runs before every read of language below. The method branches only on language
                // being "2", which adds English lines, or "3", which converts the finished text to
                // traditional characters; any other value gives the plain Chinese receipt.
                getPosLanguage();
                // Null login and phone values are replaced by empty strings before being stored in
                // the shared fields that the header and footer read.
                cashierId = UserLoginModel.USER_LOGIN_ID == null ? "" : UserLoginModel.USER_LOGIN_ID;
                phoneNum = UserLoginModel.PRINT_TEL == null ? "" : UserLoginModel.PRINT_TEL;
                // Each missing flag defaults to "0". Only isPrintDiscount and isPrintSale steer
                // this method. For both, "0" picks the simpler form: the item layout without a
                // discount column and the totals block without discount and receivable lines; any
                // other value picks the fuller form.
                isPrintMaling = isPrintParameter.isPrintMaling == null ? "0" : isPrintParameter.isPrintMaling;
                isPrintDiscount = isPrintParameter.isPrintDiscount == null ? "0" : isPrintParameter.isPrintDiscount;
                isPrintRound = isPrintParameter.isPrintRound == null ? "0" : isPrintParameter.isPrintRound;
                isPrintSale = isPrintParameter.isPrintSale == null ? "0" : isPrintParameter.isPrintSale;

                // The ref arguments are overwritten with the store's texts. printAdMessage1 is
                // printed after the taste notes and printAdMessage after the reprint notice, so
                // this call must come before those blocks.
                ReturnBaseModel result = DbBLL.getPrintMessage(storeId, ref printAdMessage, ref printTitle, ref printAdMessage1);


                StringBuilder sb = new StringBuilder();

                // The store name always opens the receipt, indented by two spaces like every other
                // line, and each line ends with CRLF.
                sb.Append("  " + productStoreName + "\r\n");//产品里获得门店名称


                // The pickup-number line is left out when tbPrintName holds the Chinese
                // do-not-print value or "1"; any other value, including an empty one, prints
                // serialNo.
                if (tbPrintName != "不打印" && tbPrintName != "1")
                {
                    if (language == "2")
                    {
                        sb.Append("  Pickup number:" + serialNo.ToString() + "\r\n");
                    }
                    else
                    {
                        sb.Append("  取餐号:" + serialNo.ToString() + "\r\n");
                    }

                }
                if (language == "2")
                {
                    // Cashier and scale id share one line, separated by a fixed run of spaces
                    // rather than padded columns.
                    sb.Append("  Service:" + cashierId + "          Pos:" + scaleId + "\r\n");
                }
                else
                {
                    sb.Append("  收银员:" + cashierId + "          秤号:" + scaleId + "\r\n");
                }
                if (language == "2")
                {
                    sb.Append("  Order No:" + serialNum + "\r\n");
                }
                else
                {
                    sb.Append("  流水编号:" + serialNum + "\r\n");
                }
                // Month and day are not zero-padded. The time part comes from ToLongTimeString, so
                // its format follows the culture the till runs under.
                string date = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Day.ToString() + " " + DateTime.Now.ToLongTimeString().ToString();

                if (language == "2")
                {
                    sb.Append("  Print Time:" + date + "\r\n");
                }
                else
                {
                    sb.Append("  打印时间:" + date + "\r\n");
                }

                // Formats the original-price total once, so 12.5 becomes "12.50". The short totals
                // block prints it as the subtotal and uses its length to right-align it.
                string sumPrintMoney = Convert.ToDouble(sumMoney).ToString("F2");//合计金额 显示按原价计算
                // Counts PACKING items, which are never listed. The item-count line later
                // subtracts this from itemList.Count, so 12 items that include 2 packing items
                // print as 10.
                int printGoodsCount = 0;

                string printMaling = "";
                string printDiscount = "";
                //显示所有商品
                if (isPrintDiscount == "0")
                {
                    // Layout without a discount column: each item gets a name line ending with its
                    // product code, then one line with unit price, quantity and amount. The
                    // Chinese heading lines are always written, and for language "2" each one is
                    // followed by its English twin.
                    sb.Append("  --------------销售--------------\r\n");
                    if (language == "2")
                    {
                        sb.Append("  --------------Sale--------------\r\n");
                    }
                    // These column headings assume the fixed widths used below: 8 characters for
                    // unit price, 8 for quantity and 8 for amount, with fixed gaps between them.
                    sb.Append("  品名          编码       \r\n");
                    if (language == "2")
                    {
                        sb.Append("  Name          Code       \r\n");
                    }
                    sb.Append("      单价    数量/重量      金额  \r\n");
                    if (language == "2")
                    {
                        sb.Append("   Unit Price    Qty      Amount  \r\n");
                    }
                    sb.Append("  --------------------------------\r\n");
                    for (int i = 0; i < itemList.Count; i++)
                    {
                        // PACKING items are only counted, never printed, and this holds in both
                        // layouts.
                        if (itemList[i].productTypeId.Equals("PACKING"))//包装产品
                        {
                            printGoodsCount++;
                        }
                        else
                        {
                            sb.Append("  " + itemList[i].productName);

                            string attr = "";
                            if (!string.IsNullOrEmpty(itemList[i].attrName6))//判断有无特色
                            {
                                attr = "(" + itemList[i].attrName6 + ")";//创建特色
                                sb.Append(attr);
                            }
                            // Pads short names before the product code. Each character missing up
                            // to six adds two spaces, so a three-character name without an
                            // attribute gets six spaces. Names plus attribute of six or more
                            // characters get no padding and push the code to the right.
                            if ((itemList[i].productName.Length + attr.Length) < 6)
                            {
                                for (int j = 0; j < (6 - itemList[i].productName.Length - attr.Length); j++)
                                {
                                    sb.Append("  ");
                                }
                            }

                            // The product code ends the name line, so the numbers always start on
                            // a new line in this layout.
                            sb.Append("  " + itemList[i].productId + "\r\n");

                            //打印外文名称 打印30个字符 换行
                            if (language == "2")
                            {

                                // Wraps the foreign name into pieces of at most 30 characters,
                                // each on its own indented line, so a 65-character name prints as
                                // lines of 30, 30 and 5 characters. A null name prints nothing.
                                if (itemList[i].otherName != null)
                                {
                                    if (itemList[i].otherName.Length > 30)
                                    {
                                        while (itemList[i].otherName.Length > 30)
                                        {
                                            sb.Append("  " + itemList[i].otherName.Substring(0, 30) + "\r\n");
                                            itemList[i].otherName = itemList[i].otherName.Substring(30);
                                        }
                                    }
                                    if (itemList[i].otherName.Length > 0)
                                    {
                                        sb.Append("  " + itemList[i].otherName + "\r\n");
                                    }
                                }

                            }
                            sb.Append("  ");

                            //单价
                            string str66 = itemList[i].unitPrice.ToString("F2");
                            // Right-aligns the unit price in an 8-character field, so 3.5 becomes
                            // "3.50" with four leading spaces. A value of eight or more characters
                            // is printed without padding and shifts the rest of the line.
                            if (str66.Length < 8)
                            {
                                for (int j = 0; j < (8 - str66.Length); j++)
                                {
                                    sb.Append(" ");
                                }
                                sb.Append(str66);
                            }
                            else
                            {
                                sb.Append(str66);
                            }

                            // Fixed six-space gap between the price column and the quantity
                            // column.
                            sb.Append("      ");
                            //数量重量 显示3位小数
                            string str77 = itemList[i].saleNum.ToString("F3");
                            // Quantity or weight always shows three decimals. A weighed 0.456 and
                            // a count of 2 (shown as "2.000") therefore share the same
                            // right-aligned 8-character column.
                            if (str77.Length < 8)
                            {
                                for (int j = 0; j < (8 - str77.Length); j++)
                                {
                                    sb.Append(" ");
                                }
                                sb.Append(str77);
                            }
                            else
                            {
                                sb.Append(str77);

                            }

                            // Two-space gap before the amount column.
                            sb.Append("  ");


                            //金额
                            string str88 = Convert.ToDouble(itemList[i].realPay).ToString("F2");
                            // The amount column shows realPay, converted through double to two
                            // decimals and right-aligned in 8 characters, which is the same rule
                            // as the price column.
                            if (str88.Length < 8)
                            {
                                for (int j = 0; j < (8 - str88.Length); j++)
                                {
                                    sb.Append(" ");
                                }
                                sb.Append(str88 + "\r\n");
                            }
                            else
                                sb.Append(str88 + "\r\n");


                            // A tare line appears only for items with a nonzero proTare and shows
                            // the removed weight in kilograms with three decimals.
                            if (itemList[i].proTare != 0)
                            {
                                sb.Append("  已去皮重(kg)" + itemList[i].proTare.ToString("F3") + "\r\n");
                            }
                        }
                    }
                    // Closing rule of the item list, printed even when every item was a packing
                    // item.
                    sb.Append("  --------------------------------\r\n");
                }
                else
                {
                    // Layout with a discount column: the name line also carries the unit price
                    // after the code. The second line holds quantity, net amount and discount,
                    // each right-aligned in its own field.
                    sb.Append("  --------------销售--------------\r\n");
                    if (language == "2")
                    {
                        sb.Append("  --------------Sale--------------\r\n");
                    }
                    sb.Append("  品名        编码       单价\r\n");
                    if (language == "2")
                    {
                        sb.Append("  Name        Code     Unit Price\r\n");
                    }
                    sb.Append("  数量/重量    金额          优惠  \r\n");
                    if (language == "2")
                    {
                        sb.Append("  Qty         Amount     Discount\r\n");
                    }
                    sb.Append("  --------------------------------\r\n");
                    printGoodsCount = 0;
                    for (int i = 0; i < itemList.Count; i++)
                    {
                        if (itemList[i].productTypeId.Equals("PACKING"))
                        {
                            printGoodsCount++;
                        }
                        else
                        {
                            sb.Append("  " + itemList[i].productName);

                            string attr = "";
                            if (!string.IsNullOrEmpty(itemList[i].attrName6))
                            {
                                attr = "(" + itemList[i].attrName6 + ")";
                                sb.Append(attr);
                            }
                            // Same name padding as in the other layout: two spaces for each
                            // character missing below six.
                            if ((itemList[i].productName.Length + attr.Length) < 6)
                            {
                                for (int j = 0; j < (6 - itemList[i].productName.Length - attr.Length); j++)
                                {
                                    sb.Append("  ");
                                }

                            }
                            sb.Append("  " + itemList[i].productId);

                            //换行
                            string str66 = itemList[i].unitPrice.ToString("F2");
                            // Here the unit price is padded to width 10 and closes the name line,
                            // so "15.80" gets five leading spaces.
                            if (str66.Length < 10)
                            {
                                for (int j = 0; j < (10 - str66.Length); j++)
                                {
                                    sb.Append(" ");
                                }
                                sb.Append(str66 + "\r\n");
                            }
                            else
                                sb.Append(str66 + "\r\n");
                            //打印外文名称 打印30个字符 换行
                            if (language == "2")
                            {

                                if (itemList[i].otherName != null)
                                {
                                    if (itemList[i].otherName.Length > 30)
                                    {
                                        while (itemList[i].otherName.Length > 30)
                                        {
                                            sb.Append("  " + itemList[i].otherName.Substring(0, 30) + "\r\n");
                                            itemList[i].otherName = itemList[i].otherName.Substring(30);
                                        }
                                    }
                                    if (itemList[i].otherName.Length > 0)
                                    {
                                        sb.Append("  " + itemList[i].otherName + "\r\n");
                                    }
                                }

                            }
                            // The second item line starts here, after any wrapped foreign-name
                            // lines for language "2".
                            sb.Append("  ");
                            //数量重量 显示3位小数
                            string str77 = itemList[i].saleNum.ToString("F3");
                            if (str77.Length < 8)
                            {
                                for (int j = 0; j < (8 - str77.Length); j++)
                                {
                                    sb.Append(" ");
                                }
                                sb.Append(str77);
                            }
                            else
                                sb.Append(str77);

                            sb.Append("     ");



                            // The amount is shouldPay minus malingAmount, so shouldPay 20.00 with
                            // malingAmount 0.30 prints "19.70", right-aligned in 7 characters.
                            string sale = (itemList[i].shouldPay - itemList[i].malingAmount).ToString("F2");
                            if (sale.Length < 7)
                            {
                                for (int j = 0; j < (7 - sale.Length); j++)
                                {
                                    sb.Append(" ");
                                }
                                sb.Append(sale);
                            }
                            else
                                sb.Append(sale);
                            sb.Append("    ");

                            string saleDiscount = "";
                            // A nonzero discountAmount gets a leading minus sign, so 1.5 prints as
                            // "-1.50" with two leading spaces in the 7-character field. Zero
                            // prints as "0.00" without a sign.
                            if (itemList[i].discountAmount != decimal.Zero)
                            {
                                saleDiscount = "-" + itemList[i].discountAmount.ToString("F2");
                                printMaling = saleDiscount;
                            }
                            else
                            {
                                saleDiscount = itemList[i].discountAmount.ToString("F2");
                                printMaling = saleDiscount;
                            }
                            //优惠
                            //长度不足 填充
                            if (saleDiscount.Length < 7)
                            {
                                for (int j = 0; j < (7 - saleDiscount.Length); j++)
                                {
                                    sb.Append(" ");
                                }
                                sb.Append(saleDiscount + "\r\n");

                            }
                            else
                                sb.Append(saleDiscount + "\r\n");

                            // In this layout the tare line is also repeated in English when
                            // language is "2".
                            if (itemList[i].proTare != 0)
                            {
                                sb.Append("  已去皮重(kg)" + itemList[i].proTare.ToString("F3") + "\r\n");
                                if (language == "2")
                                {
                                    sb.Append("  Tare removed(kg)" + itemList[i].proTare.ToString("F3") + "\r\n");
                                }
                            }
                        }

                    }
                    sb.Append("  --------------------------------\r\n");
                }

                //打印收银汇总信息
                if (isPrintSale == "0")
                {
                    // Short totals: item count and original-price subtotal, then amount received
                    // and change. The pad before the count is sized from itemList.Count, packing
                    // items included, while the printed number excludes them. With 12 items, 2 of
                    // them packing, "12" gives two spaces and "10" is printed.
                    sb.Append("  品    项:");

                    if (itemList.Count.ToString().Length < 4)//不足4位 填充
                    {
                        for (int k = 0; k < (4 - itemList.Count.ToString().Length); k++)
                        {
                            sb.Append(" ");
                        }
                    }
                    sb.Append((itemList.Count - printGoodsCount).ToString() + "     小 计:");

                    // The subtotal is right-aligned in 8 characters after its label. A sum such as
                    // "1234.50" already fills the field and gets no pad.
                    if (sumPrintMoney.Length < 8)
                    {
                        for (int k = 0; k < (8 - sumPrintMoney.Length); k++)
                        {
                            sb.Append(" ");
                        }
                    }
                    sb.Append(sumPrintMoney + "\r\n");

                    if (language == "2")
                    {
                        sb.Append("  Trade Piece:");

                        sb.Append((itemList.Count - printGoodsCount).ToString() + " Sub Total:");

                        // No length check is needed here: when the text has 8 or more characters,
                        // the loop bound is zero or negative and nothing is appended.
                        for (int k = 0; k < (8 - sumPrintMoney.Length); k++)
                        {
                            sb.Append(" ");
                        }

                        sb.Append(sumPrintMoney + "\r\n");
                    }


                    //合计实收
                    string totalReceiv = Convert.ToDouble(receivedMoney).ToString("F2");
                    sb.Append("  合计实收:               ");
                    if (totalReceiv.Length < 8)
                    {
                        for (int k = 0; k < (8 - totalReceiv.Length); k++)
                        {
                            sb.Append(" ");
                        }
                    }
                    sb.Append(totalReceiv + "\r\n");

                    if (language == "2")
                    {
                        sb.Append("  Total Paid In:          ");
                        if (totalReceiv.Length < 8)
                        {
                            for (int k = 0; k < (8 - totalReceiv.Length); k++)
                            {
                                sb.Append(" ");
                            }
                        }
                        sb.Append(totalReceiv + "\r\n");
                    }



                    //找零金额

                    sb.Append("  找零金额:               ");
                    // Change is changeMoney converted through double to two decimals and
                    // right-aligned in 8 characters behind the fixed-width label. It is repeated
                    // in English for language "2".
                    string sTotalChange = Convert.ToDouble(changeMoney).ToString("F2");
                    if (sTotalChange.Length < 8)
                    {
                        for (int k = 0; k < (8 - sTotalChange.Length); k++)
                        {
                            sb.Append(" ");
                        }
                    }
                    sb.Append(sTotalChange + "\r\n");
                    if (language == "2")
                    {
                        sb.Append("  Give Change:            ");
                        if (sTotalChange.Length < 8)
                        {
                            for (int k = 0; k < (8 - sTotalChange.Length); k++)
                            {
                                sb.Append(" ");
                            }
                        }
                        sb.Append(sTotalChange + "\r\n");
                    }


                }
                else
                {
                    // Full totals: the subtotal comes from shouldPayMoney instead of sumMoney. It
                    // is followed by an optional discount total, the receivable total from
                    // sumMoney, the amount received and the change.
                    sb.Append("  品    项:");
                    if (itemList.Count.ToString().Length < 4)
                    {
                        for (int k = 0; k < (4 - itemList.Count.ToString().Length); k++)
                        {
                            sb.Append(" ");
                        }
                    }
                    sb.Append((itemList.Count - printGoodsCount).ToString() + "     小 计:");

                    // shouldPayMoney is converted and formatted again at each use. Every use
                    // yields the same two-decimal text, so the padding and the printed value
                    // agree.
                    if (Convert.ToDouble(shouldPayMoney).ToString("F2").Length < 8)
                    {
                        for (int k = 0; k < (8 - Convert.ToDouble(shouldPayMoney).ToString("F2").Length); k++)
                        {
                            sb.Append(" ");
                        }
                    }
                    sb.Append(Convert.ToDouble(shouldPayMoney).ToString("F2") + "\r\n");
                    if (language == "2")
                    {
                        sb.Append("  Trade Piece:");

                        sb.Append((itemList.Count - printGoodsCount).ToString() + " Sub Total:");
                        for (int k = 0; k < (8 - Convert.ToDouble(shouldPayMoney).ToString("F2").Length); k++)
                        {
                            sb.Append(" ");
                        }

                        sb.Append(Convert.ToDouble(shouldPayMoney).ToString("F2") + "\r\n");
                    }

                    // The discount total line appears only when totalDisount is nonzero. It is
                    // shown negated, so 3.2 prints as "-3.20", right-aligned in 8 characters.
                    if (Convert.ToDouble(totalDisount) != 0)
                    {
                        sb.Append("  优惠合计:               ");
                        string sTotalDisount = "-" + Convert.ToDouble(totalDisount).ToString("F2");
                        if (sTotalDisount.Length < 8)
                        {
                            for (int k = 0; k < (8 - sTotalDisount.Length); k++)
                            {
                                sb.Append(" ");
                            }
                        }
                        sb.Append(sTotalDisount + "\r\n");
                        if (language == "2")
                        {
                            sb.Append("  Total Discount:         ");
                            if (sTotalDisount.Length < 8)
                            {
                                for (int k = 0; k < (8 - sTotalDisount.Length); k++)
                                {
                                    sb.Append(" ");
                                }
                            }
                            sb.Append(sTotalDisount + "\r\n");
                        }
                    }
                    //合计
                    string totalMoney = Convert.ToDouble(sumMoney).ToString("F2");
                    // The receivable total uses sumMoney, the same original-price figure that the
                    // short layout prints as its subtotal.
                    sb.Append("  合计应收:               ");
                    if (totalMoney.Length < 8)
                    {
                        for (int k = 0; k < (8 - totalMoney.Length); k++)
                        {
                            sb.Append(" ");
                        }
                    }
                    sb.Append(totalMoney + "\r\n");
                    if (language == "2")
                    {
                        sb.Append("  Total Receivables:      ");
                        if (totalMoney.Length < 8)
                        {
                            for (int k = 0; k < (8 - totalMoney.Length); k++)
                            {
                                sb.Append(" ");
                            }
                        }
                        sb.Append(totalMoney + "\r\n");
                    }
                    //合计实收

                    string totalReceiv = Convert.ToDouble(receivedMoney).ToString("F2");
                    sb.Append("  合计实收:               ");
                    if (totalReceiv.Length < 8)
                    {
                        for (int k = 0; k < (8 - totalReceiv.Length); k++)
                        {
                            sb.Append(" ");
                        }
                    }
                    sb.Append(totalReceiv + "\r\n");

                    if (language == "2")
                    {
                        sb.Append("  Total Paid In:          ");
                        if (totalReceiv.Length < 8)
                        {
                            for (int k = 0; k < (8 - totalReceiv.Length); k++)
                            {
                                sb.Append(" ");
                            }
                        }
                        sb.Append(totalReceiv + "\r\n");
                    }



                    //找零金额

                    sb.Append("  找零金额:               ");
                    string sTotalChange = Convert.ToDouble(changeMoney).ToString("F2");
                    if (sTotalChange.Length < 8)
                    {
                        for (int k = 0; k < (8 - sTotalChange.Length); k++)
                        {
                            sb.Append(" ");
                        }
                    }
                    sb.Append(sTotalChange + "\r\n");
                    if (language == "2")
                    {
                        sb.Append("  Give Change:            ");
                        if (sTotalChange.Length < 8)
                        {
                            for (int k = 0; k < (8 - sTotalChange.Length); k++)
                            {
                                sb.Append(" ");
                            }
                        }
                        sb.Append(sTotalChange + "\r\n");
                    }

                }

                // Member details print only when party holds values. The code reads party[0] to
                // party[4] under the labels member number, accumulated points, points from this
                // sale, discount ratio and discount amount. A shorter array throws, and the whole
                // receipt comes back empty.
                if ((party != null) && (party.Length > 0))
                {
                    sb.Append("  ------------会员信息------------\r\n");
                    if (language == "2")
                    {
                        sb.Append("  --------Member Information------\r\n");
                    }
                    // For language "2" the English label is appended on its own line right after
                    // the Chinese label, before the padded value.
                    sb.Append("  会员编号:");
                    if (language == "2")
                    {
                        sb.Append("  Member Number:\r\n");
                    }
                    // Right-aligns each member value on the Chinese label's line. The pad is 23
                    // minus the value length, so an 11-character member number gets 12 spaces; a
                    // value of 23 or more characters gets none.
                    for (var i = 0; i < (23 - party[0].Length); i++)
                    {
                        sb.Append(" ");
                    }
                    sb.Append(party[0] + "\r\n");

                    // For language "2" the value is printed a second time, unpadded, on its own
                    // line.
                    if (language == "2")
                    {
                        sb.Append(party[0] + "\r\n");
                    }
                    sb.Append("  累计积分:");
                    if (language == "2")
                    {
                        sb.Append("  Accumulated Points:\r\n");
                    }
                    for (var i = 0; i < (23 - party[1].Length); i++)
                    {
                        sb.Append(" ");
                    }
                    sb.Append(party[1] + "\r\n");

                    if (language == "2")
                    {
                        sb.Append(party[1] + "\r\n");
                    }
                    sb.Append("  本次积分:");
                    if (language == "2")
                    {
                        sb.Append("  This Integral:\r\n");
                    }
                    for (var i = 0; i < (23 - party[2].Length); i++)
                    {
                        sb.Append(" ");
                    }
                    sb.Append(party[2] + "\r\n");

                    if (language == "2")
                    {
                        sb.Append(party[2] + "\r\n");
                    }
                    sb.Append("  折扣比例:");
                    if (language == "2")
                    {
                        sb.Append("  Discount Ratio:\r\n");
                    }
                    for (var i = 0; i < (23 - party[3].Length); i++)
                    {
                        sb.Append(" ");
                    }
                    sb.Append(party[3] + "\r\n");

                    if (language == "2")
                    {
                        sb.Append(party[3] + "\r\n");
                    }
                    sb.Append("  优惠金额:");
                    if (language == "2")
                    {
                        sb.Append("  Discount Amount:\r\n");
                    }
                    for (var i = 0; i < (23 - party[4].Length); i++)
                    {
                        sb.Append(" ");
                    }
                    sb.Append(party[4] + "\r\n");
                    if (language == "2")
                    {
                        sb.Append(party[4] + "\r\n");
                    }

                }



                //订单支付明细
                //判断支付明细里面有没有预存卡支付，如果有，打印预存卡的余额
                bool havePreCard = false;
                // Set from the payment list below and read by the prepaid-card block near the end.
                string preCardLeftMoney = "";

                sb.Append("  ------------支付明细------------\r\n");
                if (language == "2")
                {
                    sb.Append("---------Payment Details----------\r\n");
                }
                // Only payments with status PMNT_RECEIVED are listed. The shown amount is
                // maxAmount minus changeAmount, so 100 tendered with 12.50 change prints "87.50".
                for (int i = 0; i < payList.Count; i++)
                {
                    string amount = (Convert.ToDouble(payList[i].maxAmount) - Convert.ToDouble(payList[i].changeAmount)).ToString("F2");
                    if (payList[i].statusId.Equals("PMNT_RECEIVED"))
                    {
                        sb.Append("  ");
                        // A payment name shorter than five characters gets two spaces for each
                        // missing character. The amount is then right-aligned in a 9-character
                        // field.
                        if (payList[i].payMethod.Length < 5)
                        {
                            sb.Append(payList[i].payMethod);
                            for (int k = 0; k < (5 - payList[i].payMethod.Length); k++)
                            {
                                sb.Append("  ");
                            }
                        }
                        else
                        {
                            sb.Append(payList[i].payMethod);
                        }
                        if (amount.Length < 9)
                        {
                            for (int k = 0; k < (9 - amount.Length); k++)
                            {
                                sb.Append(" ");
                            }
                            sb.Append(amount + "\r\n");
                        }
                        else
                            sb.Append(amount + "\r\n");

                        // The English line shows mobilePayMethodTypeId when it is set and
                        // otherName otherwise. Its padding is still computed from the length of
                        // payMethod, as on the Chinese line.
                        if (language == "2")
                        {
                            sb.Append("  ");
                            if (payList[i].payMethod.Length < 5)
                            {
                                if (string.IsNullOrEmpty(payList[i].mobilePayMethodTypeId))
                                {
                                    sb.Append(payList[i].otherName);
                                }
                                else
                                    sb.Append(payList[i].mobilePayMethodTypeId);

                                for (int k = 0; k < (5 - payList[i].payMethod.Length); k++)
                                {
                                    sb.Append("  ");
                                }
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(payList[i].mobilePayMethodTypeId))
                                {
                                    sb.Append(payList[i].otherName);
                                }
                                else
                                    sb.Append(payList[i].mobilePayMethodTypeId);
                            }
                            if (amount.Length < 9)
                            {
                                for (int k = 0; k < (9 - amount.Length); k++)
                                {
                                    sb.Append(" ");
                                }
                                sb.Append(amount + "\r\n");
                            }
                            else
                                sb.Append(amount + "\r\n");
                        }





                    }
                    // Checked for every payment regardless of status. Each PRE_CARD entry sets the
                    // flag, and its payNote becomes the balance text, so with several such entries
                    // the last one wins.
                    if (payList[i].payMethodTypeId == "PRE_CARD")
                    {
                        havePreCard = true;
                        preCardLeftMoney = payList[i].payNote;
                    }
                }

                
                //打印优惠信息 
                StringBuilder discountMemo = new StringBuilder();
                Dictionary<string, object> parames = new Dictionary<string, object>();
                
                // Sums PROMO_AMOUNT per promotion group for this order. Discounts are joined to
                // their promotion and to parameter content under FL_CODE '1022', then grouped by
                // the parameter code, name and remark, so all discounts of one group give a single
                // row, ordered by FX_CODE.
                string discontStr = " SELECT OD.DOC_ID ,ZPC.FX_CODE,ZPC.FX_NAME,ZPC.FL_REMARK,SUM(OD.PROMO_AMOUNT) AS PROMO_AMOUNT "+
                        " FROM ORDER_DISCOUNT  OD   LEFT JOIN PRODUCT_PROMO PP ON PP.PRODUCT_PROMO_ID=OD.PRODUCT_PROMO_ID "+
                        " LEFT JOIN ZDEV_PARAM_CONTENT ZPC ON ZPC.FL_CODE='1022' AND  ZPC.FX_CODE=PP.PRODUCT_PROMO_TEAM_TYPE "+
                        " WHERE   OD.DOC_ID=@DOC_ID " +
                        " GROUP BY OD.DOC_ID ,ZPC.FX_CODE,ZPC.FL_REMARK,ZPC.FX_NAME ORDER BY ZPC.FX_CODE ";
                // serialNum serves both as the order number printed in the header and as the
                // DOC_ID the discounts are stored under.
                parames.Add("DOC_ID", serialNum);
                DataBase b = new DataBase();
                DataTable dataTable = b.GetDataTable(discontStr, parames);

                // The section heading is appended inside the loop, so it is repeated for every
                // grouped row. With no rows, only the closing rule after the loop is printed.
                foreach (DataRow dr in dataTable.Rows)
                {
                    sb.Append("  ------------优惠明细------------\r\n");
                    if (language == "2")
                    {
                        sb.Append("  --------Discount Details--------\r\n"); 
                    }
                    // Because of the LEFT JOINs, a discount without matching parameter content
                    // yields DBNull for FX_NAME. Its ToString is empty, and such rows print under
                    // the custom whole-order discount label.
                    string preferentialName = dr["FX_NAME"].ToString();
                    string preferentialRemark = dr["FL_REMARK"].ToString();
                    string preferentialAmount = Convert.ToDecimal(dr["PROMO_AMOUNT"]).ToString("F2");

                    if (language == "2")
                    {
                        if (preferentialName != "")
                        {
                            // In English mode a named group prints its name line and then a second
                            // line built from FL_REMARK; both lines carry the same amount.
                            sb.Append("  " + preferentialName + "              " + preferentialAmount + "\r\n");
                            sb.Append("  " + preferentialRemark + "   " + preferentialAmount + "\r\n");
                        }
                        else
                        {
                            sb.Append("  自定义整单折扣            " + preferentialAmount + "\r\n");
                            sb.Append("  Custom Discount         " + preferentialAmount + "\r\n");
                        }     
                    }
                    else
                    {
                        if (preferentialName != "")
                        {
                            sb.Append("  " + preferentialName + "              " + preferentialAmount + "\r\n");
                        }
                        else
                        {
                            sb.Append("  自定义整单折扣            " + preferentialAmount + "\r\n");
                        }   
                    }
                    // Each row also adds a fragment of the form
                    // {"preferentialName":"…","preferentialAmount":"…"} followed by a comma to
                    // discountMemo.
                    discountMemo.Append("{");
                    discountMemo.Append("\"preferentialName\":\"" + preferentialName +
                        "\",\"preferentialAmount\":\"" + preferentialAmount + "\"},");
                    
                }
                // This closing rule is always appended, whether or not any discount rows were
                // found.
                sb.Append("  --------------------------------\r\n");

                StringBuilder dataFlavor = new StringBuilder();
                string seasoning = "";

                // Taste notes are printed only when language is not "2", so the English receipt
                // never carries them.
                if (language != "2")
                {
                    //口味分装
                    seasoningRatio = Convert.ToInt32(getSeasoningRatio());
                    // When flCode is "15", every item is examined and its extras are labelled with
                    // the Chinese word for "put". Otherwise only items whose product IDs appear in
                    // the fixed list are examined, and their extras are labelled "do not put".
                    if (PosCommons.CommonMethod.SystemCommon.flCode == "15")
                    {
                        var allSaleItem = itemList.ToList<SaleItem>();
                        if (allSaleItem != null && allSaleItem.Count > 0)
                        {
                            // The heading has no line end. Each flavour line starts with its own
                            // line break, and one break plus the closing rule follow the loop.
                            sb.Append("  ------------口味类型------------");
                            string newAttrName3 = "";
                            for (int i = 0; i < allSaleItem.Count; i++)
                            {
                                // attrName4 adds a line with the product name and its flavour.
                                // attrName3 holds a comma-separated list of extras.
                                if (allSaleItem[i].attrName4 != null && allSaleItem[i].attrName4.ToString() != "")
                                {
                                    sb.Append("\r\n  " + allSaleItem[i].productName + "口味:" + allSaleItem[i].attrName4 + "\r\n  ");
                                }
                                if ((allSaleItem[i].attrName3 ?? "").Length > 0)
                                {
                                    sb.Append("放:");
                                    string newAttrName3Child = string.Empty;
                                    //合并
                                    string[] attrName3Array = allSaleItem[i].attrName3.TrimEnd(',').Split(',');
                                    // Trailing commas are trimmed before splitting, and every
                                    // fifth extra after the first starts a new indented line.
                                    // "a,b,c,d,e,f,g," prints as a,b,c,d,e, followed by a line
                                    // break and f,g. j == 0 is tested separately because 0 % 5 is
                                    // also 0.
                                    for (int j = 0; j < attrName3Array.Length; j++)
                                    {
                                        if (j == 0 || j % 5 != 0)//前5个不换行
                                        {
                                            newAttrName3Child += attrName3Array[j] + ",";
                                            newAttrName3 = newAttrName3Child;
                                        }
                                        else//第6个开始换行打
                                        {
                                            newAttrName3Child += "\r\n  " + attrName3Array[j] + ",";
                                            newAttrName3 = newAttrName3Child;
                                        }
                                    }
                                    //去掉最后一个逗号
                                    sb.Append(newAttrName3Child.TrimEnd(','));
                                }

                            }
                            sb.Append("\r\n");
                            sb.Append("  --------------------------------\r\n");

                        }
                    }
                    else
                    {

                        // Only items whose productId matches one of these fixed codes get taste
                        // notes in this branch.
                        var fitterSaleItem = itemList.ToList<SaleItem>().Where(w => w.productId == "10003" || w.productId == "1010254"
                        || w.productId == "10004" || w.productId == "10445" || w.productId == "10491" || w.productId == "10488").ToList<SaleItem>();//产品ID
                        if (fitterSaleItem != null && fitterSaleItem.Count > 0)
                        {
                            sb.Append("  ------------口味类型------------");
                            string newAttrName3 = "";

                            for (int i = 0; i < fitterSaleItem.Count; i++)
                            {
                                if (fitterSaleItem[i].attrName4 != null && fitterSaleItem[i].attrName4.ToString() != "")
                                {
                                    sb.Append("\r\n  " + fitterSaleItem[i].productName + "口味:" + fitterSaleItem[i].attrName4 + "\r\n  ");
                                }
                                // The same grouping of five extras per line applies here, only
                                // under the other label.
                                if ((fitterSaleItem[i].attrName3 ?? "").Length > 0)
                                {
                                    sb.Append("不放:");
                                    string newAttrName3Child = string.Empty;
                                    //合并
                                    string[] attrName3Array = fitterSaleItem[i].attrName3.TrimEnd(',').Split(',');
                                    for (int j = 0; j < attrName3Array.Length; j++)
                                    {
                                        if (j == 0 || j % 5 != 0)//前5个不换行
                                        {
                                            newAttrName3Child += attrName3Array[j] + ",";
                                            newAttrName3 = newAttrName3Child;
                                        }
                                        else//第6个开始换行打印
                                        {
                                            newAttrName3Child += "\r\n  " + attrName3Array[j] + ",";
                                            newAttrName3 = newAttrName3Child;
                                        }
                                    }
                                    //去掉最后一个逗号
                                    sb.Append(newAttrName3Child.TrimEnd(','));
                                }

                            }
                            sb.Append("\r\n");
                            sb.Append("  --------------------------------\r\n");

                        }

                    }


                }
                //打印广告 middle
                if ((printAdMessage1 ?? "").Length > 0)
                {
                    // The middle advertising text marks line breaks with '*'. A break is inserted
                    // after each '*', the asterisks are removed and the first two characters are
                    // dropped, so "*AB*CD" becomes "\r\nAB\r\nCD" and then "AB\r\nCD". Text
                    // shorter than two characters at that point makes Substring throw, and the
                    // receipt comes back empty.
                    sb.Append("  --------------------------------\r\n");
                    StringBuilder sa = new StringBuilder(printAdMessage1);
                    for (int i = 0; i < sa.Length; i++)
                    {
                        // ++i moves past the '*' so the break lands directly after it. The scan
                        // then continues over the inserted break characters, which are not '*'.
                        if (sa[i] == '*')
                            sa.Insert(++i, Environment.NewLine);
                    }
                    printAdMessage1 = sa.ToString();
                    printAdMessage1 = printAdMessage1.Replace("*", string.Empty);
                    printAdMessage1 = printAdMessage1.Substring(2, printAdMessage1.Length - 2);
                    // Splits on CRLF, which is what Environment.NewLine gives on Windows, and
                    // drops empty pieces, so consecutive markers produce no blank lines.
                    List<string> list = printAdMessage1.Split(new string[] { "\r\n" }, StringSplitOptions.None).ToList();
                    list = list.Where(w => !string.IsNullOrEmpty(w)).ToList();
                    for (int i = 0; i < list.Count; i++)
                    {
                        string itemName = list[i];
                        // Lines longer than 16 characters are cut into 16-character pieces. A
                        // 35-character line gives times 2 plus 1 for the remainder and prints
                        // pieces of 16, 16 and 3 characters.
                        int times = itemName.Length / 16;
                        if (itemName.Length % 16 > 0)
                        {
                            times++;
                        }
                        if (times > 1)
                        {
                            for (int j = 0; j < times; j++)
                            {
                                sb.Append("  " + new String(itemName.Skip(j * 16).Take(16).ToArray()) + "\r\n");
                            }
                        }
                        else
                        {
                            sb.Append("  " + itemName + "\r\n");
                        }
                    }
                }

                //打印预存卡余额
                if (havePreCard)
                {
                    // Shown only when a PRE_CARD payment exists. The balance after the sale is
                    // that payment's payNote text, printed as stored.
                    sb.Append("  ----------紫燕卡信息----------\r\n");
                    if (language == "2")
                    {
                        sb.Append("  -------Dalmedex Card Information------\r\n");
                    }
                    sb.Append("  消费后余额:" + preCardLeftMoney + "\r\n");
                    if (language == "2")
                    {
                        sb.Append("  balance:" + preCardLeftMoney + "\r\n");
                    }
                }
                //底部信息

                sb.Append("  --------------------------------\r\n");
                if (language == "2")
                {
                    // The phone line always prints and falls back to an empty number when
                    // PRINT_TEL was null.
                    sb.Append("  Telephone:" +phoneNum+"\r\n");
                }
                else
                {
                    sb.Append("  客服电话:" + phoneNum + "\r\n");
                }


                // The member balance prints only when memberLeftMoney is non-empty and parses to a
                // positive decimal. Non-numeric text throws, and the receipt comes back empty.
                if (!string.IsNullOrEmpty(memberLeftMoney) && Convert.ToDecimal(memberLeftMoney) > 0)
                {
                    if (language == "2")
                    {
                        sb.Append("  Member Balance:" + memberLeftMoney + "\r\n");
                    }
                    else
                    {
                        sb.Append("  会员余额:" + memberLeftMoney + "\r\n");
                    }
                }

                //重打提示
                string sqlPrint = "SELECT PRINT_NUM FROM ORDER_HEADER WHERE ORDER_ID = @SERIAL_NUM";
                // Reads how many times this order has been printed. A count above 1 adds a reprint
                // notice carrying the total, for example 3; when no row is found, no notice is
                // added.
                Dictionary<string, object> parameter = new Dictionary<string, object>();
                parameter.Add("SERIAL_NUM", serialNum);
                DataBase db = new DataBase();
                DataTable printTable = db.GetDataTable(sqlPrint, parameter);
                DataRow printRow = (printTable != null && printTable.Rows.Count > 0) ? printTable.Rows[0] : null;
                if (printRow != null && Convert.ToInt16(printRow["PRINT_NUM"]) > 1)
                {
                    sb.Append("  此小票为重打小票，合计打印" + printRow["PRINT_NUM"].ToString() + "次\r\n");
                }

       


                // The bottom advertising text goes through the same '*' marker handling,
                // two-character drop and 16-character wrapping as the middle text.
                if ((printAdMessage ?? "").Length > 0)
                {
                    sb.Append("  --------------------------------\r\n");
                    StringBuilder sa = new StringBuilder(printAdMessage);
                    for (int i = 0; i < sa.Length; i++)
                    {
                        if (sa[i] == '*')
                            sa.Insert(++i, Environment.NewLine);
                    }
                    printAdMessage = sa.ToString();
                    printAdMessage = printAdMessage.Replace("*", string.Empty);
                    printAdMessage = printAdMessage.Substring(2, printAdMessage.Length - 2);
                    List<string> list = printAdMessage.Split(new string[] { "\r\n" }, StringSplitOptions.None).ToList();
                    list = list.Where(w => !string.IsNullOrEmpty(w)).ToList();
                    for (int i = 0; i < list.Count; i++)
                    {
                        string itemName = list[i];
                        int times = itemName.Length / 16;
                        if (itemName.Length % 16 > 0)
                        {
                            times++;
                        }
                        if (times > 1)
                        {
                            for (int j = 0; j < times; j++)
                            {
                                sb.Append("  " + new String(itemName.Skip(j * 16).Take(16).ToArray()) + "\r\n");
                            }
                        }
                        else
                        {
                            sb.Append("  " + itemName + "\r\n");
                        }
                    }
                }

                // The fixed footer, with the invoice and refund notice, the service line and the
                // slogan, is added only when flCode is not "15".
                if (PosCommons.CommonMethod.SystemCommon.flCode != "15")
                {
                    sb.Append("  --------------------------------\r\n");
                    sb.Append("  *订单是获取发票及退款的唯一凭证！\r\n");
                    sb.Append("  --------------------------------\r\n");
                    sb.Append("            400-555-0100\r\n");
                    sb.Append("         -全国统一服务电话-\r\n");
                    sb.Append("  --------------------------------\r\n");
                    sb.Append("      安*心*卤*菜*值*得*信*赖\r\n");
                }

                // The final rule closes every receipt, including those without the fixed footer.
                sb.Append("  --------------------------------\r\n");

                // Language "3" returns the text converted by SCtoTC to traditional characters.
                // Both branches call BeginPrint(8) before the text is taken.
                if (language == "3")
                {
                    //打印繁体
                    BeginPrint(8);
                    print = SCtoTC(sb.ToString()).ToString();
                }
                else
                {
                    //普通打印
                    BeginPrint(8);
                    print = sb.ToString();
                }

            }
            catch (Exception e)
            {
                // Only the exception message is logged. The method then returns the still-empty
                // print string instead of rethrowing.
                logger.Error("PrintTicket printTicket exception:" + e.Message);
                MessageDialog.showDialog("提示信息", "打印小票失败，请先检查是否正确安装打印机驱动，后退出程序，重新登录！");
            }
            return print;
        }
    }
}
