/*
 * Builds one customer receipt as text and sends it to the printer through the class's shared print
 * helpers. The single static method reads shared static order state: item list, payment list,
 * totals, member array, language code and print flags. It also reads the order's stored print
 * count and a grouped promotion query, then appends sections to one StringBuilder in receipt
 * order. The title, slogan and pickup number go straight to PrintTextByPaperWidth ahead of that
 * buffer, and a matching device version flushes the header early so doNotPrintBarCode runs between
 * header and body. Language "2" adds English lines after the Chinese ones, "3" passes the finished
 * text through SCtoTC, and any exception ends the method in the catch, which clears isPrint and
 * shows a dialog.
 */
using PosCommons.CommonMethod;
using PosCommons.Database;
using PosCommons.Database.BLL;
using PosCommons.Model;
using PosCommons.Model.ProductModel;
using PosCommons.Model.UserModel;
using PosCommons.Moudule;
using PosCommons.UI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace PosCommons.Print
{
    public partial class PrintTicket
    {
        /// <summary>
        /// 打印小票
        /// </summary>
        public static void printTicket()
        {
            // Every step sits in one try block. A failure at any point skips all later sections
            // and the final print call and lands in the catch below, whether it is a missing
            // dictionary key, a card number under four characters, an amount that will not parse
            // or a database error.
            try
            {
                // getPosLanguage has to run first because nearly every later branch tests
                // language. "2" adds an English line after each Chinese line, "3" converts the
                // finished buffer, and any other value prints Chinese only.
                getPosLanguage();
                // Null login values become empty strings so the header concatenations below never
                // see null.
                cashierId = PosCommons.Model.UserModel.UserLoginModel.USER_LOGIN_ID == null ? "" : PosCommons.Model.UserModel.UserLoginModel.USER_LOGIN_ID; //收银员
                phoneNum = PosCommons.Model.UserModel.UserLoginModel.PRINT_TEL == null ? "" : PosCommons.Model.UserModel.UserLoginModel.PRINT_TEL;
                // Each print flag defaults to "0" when unset. For isPrintDiscount and isPrintSale,
                // "0" selects the first layout in the branches below, so an unset flag behaves
                // like "0".
                isPrintMaling = PosCommons.Model.UserModel.isPrintParameter.isPrintMaling == null ? "0" : PosCommons.Model.UserModel.isPrintParameter.isPrintMaling; //抹零
                isPrintDiscount = PosCommons.Model.UserModel.isPrintParameter.isPrintDiscount == null ? "0" : PosCommons.Model.UserModel.isPrintParameter.isPrintDiscount; //优惠
                isPrintRound = PosCommons.Model.UserModel.isPrintParameter.isPrintRound == null ? "0" : PosCommons.Model.UserModel.isPrintParameter.isPrintRound; //舍入
                isPrintSale = PosCommons.Model.UserModel.isPrintParameter.isPrintSale == null ? "0" : PosCommons.Model.UserModel.isPrintParameter.isPrintSale; //销售

                // 获取广告
                ReturnBaseModel rm = DbBLL.getPrintMessage(storeId, ref printAdMessage, ref printTitle, ref printAdMessage1);

                // A flag of "F" clears printAdMessage and falls back to the default title, so the
                // main ad section near the end is skipped. printAdMessage1 is left as the lookup
                // set it.
                if (rm.flag == "F")
                {
                    printAdMessage = "";
                    printTitle = "欢迎光临紫燕食品";
                }
                // This also replaces a title that came back as only whitespace, so the first
                // printed line is never blank.
                if (string.IsNullOrEmpty(printTitle.Trim()))
                {
                    printTitle = "欢迎光临紫燕食品";
                }
                // titleMsg is the storage notice printed near the end for stores whose flCode is
                // not "15". productMsg stays empty unless the store-name check below matches, and
                // the empty test before printing it depends on that.
                string titleMsg = "散装鲜卤食品,购买后请冷藏保存,尽快食用!"; //10003购买时提示的信息
                string productMsg = "";
                // When the store name contains this phrase, the ad text is replaced with a shorter
                // notice and a two-line slogan is printed under the title.
                if (productStoreName.IndexOf("椒言椒语") > -1)
                {
                    printAdMessage = "*散装鲜卤食品,购买后请尽快食用!";
                    productMsg = "  他们去征服世界，  \r\n  我只想征服你的胃和心。\r\n -------------------------------- \r\n";
                }

                // sbPrint collects the receipt body and is normally handed to
                // PrintTextByPaperWidth once, near the end. Text sent to PrintTextByPaperWidth
                // directly before that point therefore comes out above the body.
                StringBuilder sbPrint = new StringBuilder();
                // 打印标题
                string marqueePrintMessage = "        " + printTitle + "      \r\n";
                // The title goes out immediately with 24 as its second argument. The slogan and
                // pickup number use 32 and 40 instead, while the buffered body always uses 24.
                PrintTextByPaperWidth(" \r\n" + marqueePrintMessage, 24, 60); //热敏打印错误解决
                if (!productMsg.Equals(""))
                {
                    PrintTextByPaperWidth(" \r\n" + productMsg, 32, 60); //热敏打印错误解决
                }
                sbPrint.Append("  " + productStoreName + "\r\n");
                // The pickup number is printed unless tbPrintName is the "do not print" text or
                // "1".
                if (tbPrintName != "不打印" && tbPrintName != "1")
                {
                    if (language == "2")
                    {
                        PrintTextByPaperWidth(" Pickup number:" + serialNo.ToString() + "\r\n", 40, 60);
                    }
                    else
                    {
                        PrintTextByPaperWidth(" 取餐号:" + serialNo.ToString() + "\r\n", 40, 60);
                    }
                }
                // In English mode the English header lines replace the Chinese ones here, whereas
                // most later sections print both.
                if (language == "2")
                {
                    sbPrint.Append("  Service:" + cashierId + "          Pos:" + scaleId + "\r\n");
                }
                else
                {
                    sbPrint.Append("  收银员:" + cashierId + "          秤号:" + scaleId + "\r\n");
                }
                if (language == "2")
                {
                    sbPrint.Append("  Order No:" + serialNum + "       \r\n");
                }
                else
                {
                    sbPrint.Append("  流水号:" + serialNum + "          \r\n");
                }

                // Month and day are not zero-padded, and the time part comes from
                // ToLongTimeString, so its format follows the current culture. The same printTime
                // string is reused in the store seasoning slips and in both log entries.
                string printTime = System.DateTime.Now.Year.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-" + System.DateTime.Now.Day.ToString() + " " + System.DateTime.Now.ToLongTimeString().ToString();
                if (language == "2")
                {
                    sbPrint.Append("  Print Time:" + printTime + "\r\n");
                }
                else
                {
                    sbPrint.Append("  打印时间:" + printTime + "\r\n");
                }

                // sumMoney is parsed as a double and fixed to two decimals, so "35.5" becomes
                // "35.50". This is the subtotal in the first summary layout and the amount written
                // to the log.
                string sum = Convert.ToDouble(sumMoney).ToString("F2");

                // waresCount is subtracted from itemList.Count wherever the item count is printed.
                // Both places that assign it set it to 0.
                int waresCount = 0; //计算打包取的数量

                #region 判断当前订单是否已经打印
                // The order id is embedded in the SQL text with single quotes doubled, so an id
                // containing a quote stays inside the literal. The returned row dr is kept and
                // read again for the reprint notice further down.
                string sqlT = "SELECT PRINT_NUM FROM ORDER_HEADER WHERE ORDER_ID = '" + (serialNum ?? "").Replace("'", "''") + "'";
                DataBase db = new DataBase();
                System.Data.DataRow dr = db.GetDataRow(sqlT);
                // Prefixing "0" turns an empty count into "0" and leaves digits unchanged ("3"
                // becomes "03", which is 3), so Convert.ToInt32 does not throw on an empty value.
                // The prize section prints when there is no order row, when the stored count is an
                // empty string, or when the count equals 1; a count of 0 or of 2 and more skips
                // it.
                if (dr == null || "".Equals(dr["PRINT_NUM"]) || Convert.ToInt32("0" + dr["PRINT_NUM"]?.ToString()) == 1)
                {//没有打印过或打印第一次
                    // Whenever itemsDic has entries it must contain both "awardsName" and
                    // "exchangeDeadline". A missing key throws and the whole receipt is abandoned.
                    if (itemsDic != null && itemsDic.Count > 0)
                    {
                        //兑换码和截至日期
                        if (!string.IsNullOrEmpty(PosCommons.Model.UserModel.AttrationItem.cDllVersion) && !string.IsNullOrEmpty(PosCommons.Model.UserModel.AttrationItem.posDllVersion))
                        {
                            // When both version strings are equal and match one of the listed
                            // values, the header built so far is printed on its own.
                            // doNotPrintBarCode is then called with the order number with every
                            // "SA" removed. sbPrint is cleared so the header is not printed a
                            // second time. Otherwise the header stays in the buffer and prints
                            // with the body.
                            if (PosCommons.Model.UserModel.AttrationItem.cDllVersion == PosCommons.Model.UserModel.AttrationItem.posDllVersion && (PosCommons.Model.UserModel.AttrationItem.posDllVersion == "1.0.1.42" || PosCommons.Model.UserModel.AttrationItem.posDllVersion == "1.0.1.42_REL" || PosCommons.Model.UserModel.AttrationItem.posDllVersion == "2.0.1.1" || PosCommons.Model.UserModel.AttrationItem.posDllVersion == "2.0.1.1_REL" || PosCommons.Model.UserModel.AttrationItem.posDllVersion == "3, 0, 0, 22" || PosCommons.Model.UserModel.AttrationItem.posDllVersion == "3, 0, 0, 22_REL" || PosCommons.Model.UserModel.AttrationItem.posDllVersion == "1.0.0.2" || PosCommons.Model.UserModel.AttrationItem.posDllVersion == "1.0.0.2_REL" || PosCommons.Model.UserModel.AttrationItem.posDllVersion == "10.20.6.9" || PosCommons.Model.UserModel.AttrationItem.posDllVersion == "10.20.6.9_REL" || PosCommons.Model.UserModel.AttrationItem.posDllVersion == "1.0.1.41"
                                || PosCommons.Model.UserModel.AttrationItem.posDllVersion == "1.0.1.41_REL"))
                            {
                                sbPrint.Append(" \r\n");
                                PrintTextByPaperWidth(sbPrint.ToString(), 24, 60);
                                doPrint(0, "");
                                //打印二维码
                                doNotPrintBarCode("zy\\CRM", serialNum.Replace("SA", ""));
                                sbPrint.Clear();
                            }
                        }
                        // The prize block is appended in both cases, so after an early flush it
                        // becomes the first text of the new buffer.
                        sbPrint.Append(" \r\n");
                        sbPrint.Append("  -------------兑奖区-------------\r\n");
                        sbPrint.Append(" \r\n");
                        sbPrint.Append("  兑 奖 码：");
                        sbPrint.Append(itemsDic["awardsName"]);
                        sbPrint.Append("\r\n");
                        sbPrint.Append("  截止日期：");
                        sbPrint.Append(itemsDic["exchangeDeadline"]);
                        sbPrint.Append("\r\n");
                        sbPrint.Append(" \r\n");
                    }
                }
                #endregion

                #region 打印优惠和不打印优惠
                // With isPrintDiscount "0", each item takes two lines: name plus code, then unit
                // price, quantity with unit, and realPay. Any other value adds a discount column
                // and prints shouldPay minus malingAmount as the amount instead of realPay.
                if (isPrintDiscount == "0")
                {//打印优惠
                    sbPrint.Append("  --------------销售--------------\r\n");
                    // Each Chinese column header is followed by its English counterpart only in
                    // English mode; the Chinese line is always printed.
                    if (language == "2")
                    {
                        sbPrint.Append("  --------------Sale--------------\r\n");
                    }
                    sbPrint.Append("  品名          编码       \r\n");
                    if (language == "2")
                    {
                        sbPrint.Append("  Name          Code       \r\n");
                    }
                    sbPrint.Append("      单价    数量/重量      金额  \r\n");
                    if (language == "2")
                    {
                        sbPrint.Append("   Unit Price    Qty      Amount  \r\n");
                    }
                    sbPrint.Append("  --------------------------------\r\n");
                    for (int i = 0; i < itemList.Count; i++)
                    {
                        sbPrint.Append("  " + itemList[i].productName);
                        string kon = "";
                        // Names shorter than six characters get two spaces for each missing
                        // character before the code, so a three-character name gets 3 × 2 = 6
                        // spaces. kon is always empty, so only the name length counts.
                        if (itemList[i].productName.Length + kon.Length < 6)
                        {
                            for (int j = 0; j < 6 - itemList[i].productName.Length - kon.Length; j++) //6
                            {
                                sbPrint.Append("  ");
                            }
                        }
                        sbPrint.Append("  " + itemList[i].productId + "\r\n");

                        sbPrint.Append(" ");
                        // Numbers are right-aligned in eight-character columns by prepending
                        // spaces. For example, 12.5 formats as "12.50" (five characters) and gets
                        // three spaces. A longer value is appended without padding and pushes the
                        // rest of the line right.
                        string n1 = itemList[i].unitPrice.ToString("F2");
                        if (n1.Length < 8)
                        {
                            for (int j = 0; j < 8 - n1.Length; j++)
                            {
                                sbPrint.Append(" ");
                            }
                            sbPrint.Append(n1);
                        }
                        else
                        {
                            sbPrint.Append(n1);
                        }
                        if (language == "2")
                        {
                            // English names are split into 30-character lines, and the loop writes
                            // each remainder back into itemList[i].otherName. After printing, the
                            // item holds only its last piece: a 70-character name prints as 30, 30
                            // and 10 and is left as those last 10.
                            if (itemList[i].otherName != null)
                            {
                                if (itemList[i].otherName.Length > 30)
                                {
                                    while (itemList[i].otherName.Length > 30)
                                    {
                                        sbPrint.Append("  " + itemList[i].otherName.Substring(0, 30) + "\r\n");
                                        itemList[i].otherName = itemList[i].otherName.Substring(30);
                                    }
                                }
                                if (itemList[i].otherName.Length > 0)
                                {
                                    sbPrint.Append("  " + itemList[i].otherName + "\r\n");
                                }
                            }
                        }
                        sbPrint.Append(" ");
                        // Quantity is shown with three decimals, so 1.2 becomes "1.200". A
                        // one-character unit name is followed by two extra spaces, plus the
                        // abbreviation in English mode, before the amount column.
                        string n2 = itemList[i].saleNum.ToString("F3");
                        string n3 = itemList[i].saleUnitName;
                        string n12 = itemList[i].abbreviation;
                        if (language == "2")
                        {
                            if (n3.Length == 1)
                            {
                                n3 = n3 + " " + n12 + "  ";
                            }
                            if (n2.Length < 8)
                            {
                                for (int j = 0; j < 8 - n2.Length; j++)
                                {
                                    sbPrint.Append(" ");
                                }
                                sbPrint.Append(n2 + " " + n3 + " " + n12);
                            }
                            else
                            {
                                sbPrint.Append(n2 + " " + n3 + " " + n12);
                            }
                        }
                        else
                        {
                            if (n3.Length == 1)
                            {
                                n3 = n3 + "  ";
                            }
                            if (n2.Length < 8)
                            {
                                for (int j = 0; j < 8 - n2.Length; j++)
                                {
                                    sbPrint.Append(" ");
                                }
                                sbPrint.Append(n2 + " " + n3);
                            }
                            else
                            {
                                sbPrint.Append(n2 + " " + n3);
                            }
                        }

                        sbPrint.Append(" ");
                        // realPay is converted through double and fixed to two decimals, then
                        // right-aligned to eight characters; it ends the item's second line.
                        string n4 = Convert.ToDouble(itemList[i].realPay).ToString("F2");
                        if (n4.Length < 8)
                        {
                            for (int j = 0; j < 8 - n4.Length; j++)
                            {
                                sbPrint.Append(" ");
                            }
                            sbPrint.Append(n4 + "\r\n");
                        }
                        else
                        {
                            sbPrint.Append(n4 + "\r\n");
                        }

                        // A nonzero tare adds a line with the tare in kilograms to three decimals.
                        // Zero tare adds nothing.
                        if (itemList[i].proTare != decimal.Zero)
                        {//去皮重
                            sbPrint.Append("  已去皮重(kg)" + itemList[i].proTare.ToString("F3") + "\r\n");
                            if (language == "2")
                            {
                                sbPrint.Append("  Tare removed(kg)" + itemList[i].proTare.ToString("F3") + "\r\n");
                            }
                        }
                    }
                    sbPrint.Append("  --------------------------------\r\n");
                }
                else
                {//不打印优惠
                    sbPrint.Append("  --------------销售--------------\r\n");
                    if (language == "2")
                    {
                        sbPrint.Append("  --------------Sale--------------\r\n");
                    }
                    sbPrint.Append("  品名         编码          单价\r\n");
                    if (language == "2")
                    {
                        sbPrint.Append("  Name        Code     Unit Price\r\n");
                    }
                    sbPrint.Append("  数量/重量    金额          优惠\r\n");
                    if (language == "2")
                    {
                        sbPrint.Append("  Qty         Amount     Discount\r\n");
                    }
                    sbPrint.Append("  --------------------------------\r\n");
                    waresCount = 0;
                    for (int i = 0; i < itemList.Count; i++)
                    {
                        // In this layout the first line carries name, code and unit price. The
                        // price is right-aligned in ten characters, and names are padded as in the
                        // other layout.
                        sbPrint.Append("  " + itemList[i].productName);
                        string kon = "";
                        if (itemList[i].productName.Length + kon.Length < 6)
                        {
                            for (int j = 0; j < 6 - itemList[i].productName.Length - kon.Length; j++) //6
                            {
                                sbPrint.Append("  ");
                            }
                        }
                        sbPrint.Append(" " + itemList[i].productId);

                        string n1 = itemList[i].unitPrice.ToString("F2");
                        if (n1.Length < 10)
                        {
                            for (int j = 0; j < 10 - n1.Length; j++)
                            {
                                sbPrint.Append(" ");
                            }
                            sbPrint.Append(n1 + "\r\n");
                        }
                        else
                        {
                            sbPrint.Append(n1 + "\r\n");
                        }
                        if (language == "2")
                        {
                            // The same 30-character split applies here and also overwrites
                            // itemList[i].otherName with the final piece.
                            if (itemList[i].otherName != null)
                            {
                                if (itemList[i].otherName.Length > 30)
                                {
                                    while (itemList[i].otherName.Length > 30)
                                    {
                                        sbPrint.Append("  " + itemList[i].otherName.Substring(0, 30) + "\r\n");
                                        itemList[i].otherName = itemList[i].otherName.Substring(30);
                                    }
                                }
                                if (itemList[i].otherName.Length > 0)
                                {
                                    sbPrint.Append("  " + itemList[i].otherName + "\r\n");
                                }
                            }
                        }
                        // The quantity and unit are formatted exactly as in the first layout. The
                        // amount and discount columns follow on the same line.
                        string n2 = itemList[i].saleNum.ToString("F3");
                        string n3 = itemList[i].saleUnitName;
                        string n12 = itemList[i].abbreviation;
                        if (language == "2")
                        {
                            if (n3.Length == 1)
                            {
                                n3 = n3 + " " + n12 + "  ";
                            }
                            if (n2.Length < 8)
                            {
                                for (int j = 0; j < 8 - n2.Length; j++)
                                {
                                    sbPrint.Append(" ");
                                }
                                sbPrint.Append(n2 + " " + n3 + " " + n12);
                            }
                            else
                            {
                                sbPrint.Append(n2 + " " + n3 + " " + n12);
                            }
                        }
                        else
                        {
                            if (n3.Length == 1)
                            {
                                n3 = n3 + "  ";
                            }
                            if (n2.Length < 8)
                            {
                                for (int j = 0; j < 8 - n2.Length; j++)
                                {
                                    sbPrint.Append(" ");
                                }
                                sbPrint.Append(n2 + " " + n3);
                            }
                            else
                            {
                                sbPrint.Append(n2 + " " + n3);
                            }
                        }
                        sbPrint.Append(" ");
                        // The amount is shouldPay less malingAmount; for example, 36.08 - 0.08
                        // prints "36.00".
                        string n4 = (itemList[i].shouldPay - itemList[i].malingAmount).ToString("F2");
                        if (n4.Length < 8)
                        {
                            for (int j = 0; j < 8 - n4.Length; j++)
                            {
                                sbPrint.Append(" ");
                            }
                            sbPrint.Append(n4);
                        }
                        else
                        {
                            sbPrint.Append(n4);
                        }
                        sbPrint.Append(" ");
                        string n5 = "";
                        // The discount column adds discountAmount to attrName1 converted to
                        // decimal and prefixes "-" when the total is nonzero. Values 2.5 and 0
                        // print "-2.50", while a zero total prints "0.00" without a sign.
                        if (itemList[i].discountAmount != decimal.Zero || Convert.ToDecimal(itemList[i].attrName1) != decimal.Zero)
                            n5 = "-" + (itemList[i].discountAmount + Convert.ToDecimal(itemList[i].attrName1)).ToString("F2");
                        else
                            n5 = (itemList[i].discountAmount + Convert.ToDecimal(itemList[i].attrName1)).ToString("F2");
                        if (n5.Length < 8)
                        {
                            for (int j = 0; j < 8 - n5.Length; j++)
                            {
                                sbPrint.Append(" ");
                            }
                            sbPrint.Append(n5 + "\r\n");
                        }
                        else
                        {
                            sbPrint.Append(n5 + "\r\n");
                        }
                        if (itemList[i].proTare != decimal.Zero)
                        {//去皮重
                            sbPrint.Append("  已去皮重(kg)" + itemList[i].proTare.ToString("F3") + "\r\n");
                            if (language == "2")
                            {
                                sbPrint.Append("  Tare removed(kg)" + itemList[i].proTare.ToString("F3") + "\r\n");
                            }
                        }
                    }
                    sbPrint.Append("  --------------------------------\r\n");
                }
                #endregion

                // With isPrintSale "0", the summary takes the subtotal from sumMoney, the amount
                // paid from receivedMoney and the change from changeMoney. Any other value
                // computes these from shouldPayMoney, totalDisount and the payment list instead.
                if (isPrintSale == "0")
                {//打印销售
                    sbPrint.Append("  品    项:");
                    // The item count is left-padded to four characters using the digit length of
                    // itemList.Count, so 3 items give three spaces and then "3". Amounts after the
                    // labels are right-aligned to eight characters.
                    if (itemList.Count.ToString().Length < 4)
                    {
                        for (int i = 0; i < 4 - itemList.Count.ToString().Length; i++)
                        {
                            sbPrint.Append(" ");
                        }
                    }
                    sbPrint.Append((itemList.Count - waresCount).ToString() + "     小 计:");
                    if (sum.Length < 8)
                    {
                        for (int i = 0; i < 8 - sum.Length; i++)
                        {
                            sbPrint.Append(" ");
                        }
                    }
                    sbPrint.Append(sum + "\r\n");
                    if (language == "2")
                    {
                        sbPrint.Append("\r\n");
                        sbPrint.Append("  Trade Piece:");
                        sbPrint.Append((itemList.Count - waresCount).ToString() + " Sub Total:");
                        if (sum.Length < 8)
                        {
                            for (int i = 0; i < 8 - sum.Length; i++)
                            {
                                sbPrint.Append(" ");
                            }
                        }
                        sbPrint.Append(sum + "\r\n");
                    }

                    // receivedMoney and changeMoney are each parsed through double and fixed to
                    // two decimals before padding, the same way as sum.
                    string n1 = Convert.ToDouble(receivedMoney).ToString("F2");
                    sbPrint.Append("  合计实收:               ");
                    if (n1.Length < 8)
                    {
                        for (int i = 0; i < 8 - n1.Length; i++)
                        {
                            sbPrint.Append(" ");
                        }
                    }
                    sbPrint.Append(n1 + "\r\n");
                    if (language == "2")
                    {
                        sbPrint.Append("  Total Paid In:          ");
                        if (n1.Length < 8)
                        {
                            for (int i = 0; i < 8 - n1.Length; i++)
                            {
                                sbPrint.Append(" ");
                            }
                        }
                        sbPrint.Append(n1 + "\r\n");
                    }
                    sbPrint.Append("  找零金额:               ");
                    n1 = Convert.ToDouble(changeMoney).ToString("F2");
                    if (n1.Length < 8)
                    {
                        for (int i = 0; i < 8 - n1.Length; i++)
                        {
                            sbPrint.Append(" ");
                        }
                    }
                    sbPrint.Append(n1 + "\r\n");
                    if (language == "2")
                    {
                        sbPrint.Append("  Give Change:            ");
                        if (n1.Length < 8)
                        {
                            for (int i = 0; i < 8 - n1.Length; i++)
                            {
                                sbPrint.Append(" ");
                            }
                        }
                        sbPrint.Append(n1 + "\r\n");
                    }
                }
                else
                { //不打印销售
                    sbPrint.Append("  品    项:");
                    if (itemList.Count.ToString().Length < 4)
                    {
                        for (int i = 0; i < 4 - itemList.Count.ToString().Length; i++)
                        {
                            sbPrint.Append(" ");
                        }
                    }
                    sbPrint.Append((itemList.Count - waresCount).ToString() + "     小 计:");
                    // In this layout the subtotal is shouldPayMoney fixed to two decimals rather
                    // than sumMoney.
                    if (Convert.ToDouble(shouldPayMoney).ToString("F2").Length < 8)
                    {
                        for (int i = 0; i < 8 - Convert.ToDouble(shouldPayMoney).ToString("F2").Length; i++)
                        {
                            sbPrint.Append(" ");
                        }
                    }
                    sbPrint.Append(Convert.ToDouble(shouldPayMoney).ToString("F2") + "\r\n");
                    if (language == "2")
                    {
                        sbPrint.Append("  Trade Piece:");
                        sbPrint.Append((itemList.Count - waresCount).ToString() + " Sub Total:");
                        // The English line has no length check, but the loop does nothing when the
                        // value is eight characters or longer, so the result matches the Chinese
                        // line.
                        for (int i = 0; i < 8 - Convert.ToDouble(shouldPayMoney).ToString("F2").Length; i++)
                        {
                            sbPrint.Append(" ");
                        }
                        sbPrint.Append(Convert.ToDouble(shouldPayMoney).ToString("F2") + "\r\n");
                    }
                    // The discount total appears only when totalDisount is nonzero and is always
                    // shown negative, so 5 prints "-5.00".
                    if (Convert.ToDouble(totalDisount) != 0)
                    {
                        sbPrint.Append("  优惠合计:               ");
                        string total = "-" + Convert.ToDouble(totalDisount).ToString("F2");
                        if (total.Length < 8)
                        {
                            for (int i = 0; i < 8 - total.Length; i++)
                            {
                                sbPrint.Append(" ");
                            }
                        }
                        sbPrint.Append(total + "\r\n");
                        if (language == "2")
                        {
                            sbPrint.Append("  Total Discount:         ");
                            if (total.Length < 8)
                            {
                                for (int i = 0; i < 8 - total.Length; i++)
                                {
                                    sbPrint.Append(" ");
                                }
                            }
                            sbPrint.Append(total + "\r\n");
                        }
                    }

                    string n1 = Convert.ToDouble(sum).ToString("F2");
                    sbPrint.Append("  合计应收:               ");
                    // The receivable is shouldPayMoney minus totalDisount as decimals. It is
                    // printed with decimal's default ToString rather than "F2", so the decimals
                    // follow the inputs' scale: 40.50 - 5.00 prints "35.50", while 40.5 - 5 prints
                    // "35.5".
                    decimal? shouldAmount = Convert.ToDecimal(shouldPayMoney) - Convert.ToDecimal(totalDisount);
                    if ((shouldAmount.ToString() ?? "").Length < 8)
                    {
                        for (int i = 0; i < 8 - (shouldAmount.ToString() ?? "").Length; i++)
                        {
                            sbPrint.Append(" ");
                        }
                    }
                    sbPrint.Append(shouldAmount.ToString() + "\r\n");
                    if (language == "2")
                    {
                        sbPrint.Append("  Total Receivables:      ");
                        if ((shouldAmount.ToString() ?? "").Length < 8)
                        {
                            for (int i = 0; i < 8 - (shouldAmount.ToString() ?? "").Length; i++)
                            {
                                sbPrint.Append(" ");
                            }
                        }
                        sbPrint.Append(shouldAmount.ToString() + "\r\n");
                    }

                    sbPrint.Append("  合计实收:               ");
                    // The amount paid sums maxAmount over rows with status PMNT_RECEIVED, and is
                    // printed with default formatting like the receivable.
                    decimal? amount = payList.Where(w => w.statusId == "PMNT_RECEIVED").Sum(w => w.maxAmount);
                    if ((amount.ToString() ?? "").Length < 8)
                    {
                        for (int i = 0; i < 8 - (amount.ToString() ?? "").Length; i++)
                        {
                            sbPrint.Append(" ");
                        }
                    }
                    sbPrint.Append(amount.ToString() + "\r\n");
                    if (language == "2")
                    {
                        sbPrint.Append("  Total Paid In:          ");
                        if ((amount.ToString() ?? "").Length < 8)
                        {
                            for (int i = 0; i < 8 - (amount.ToString() ?? "").Length; i++)
                            {
                                sbPrint.Append(" ");
                            }
                        }
                        sbPrint.Append(amount.ToString() + "\r\n");
                    }

                    sbPrint.Append("  找零金额:               ");
                    // Change counts only rows whose payMethodTypeId is "CASH", so change recorded
                    // on any other payment type is not shown here.
                    decimal? changeAmounts = payList.Where(w => w.payMethodTypeId == "CASH").Sum(k => k.changeAmount);
                    if ((changeAmounts.ToString() ?? "").Length < 8)
                    {
                        for (int i = 0; i < 8 - (changeAmounts.ToString() ?? "").Length; i++)
                        {
                            sbPrint.Append(" ");
                        }
                    }
                    sbPrint.Append(changeAmounts.ToString() + "\r\n");
                    if (language == "2")
                    {
                        sbPrint.Append("  Give Change:            ");
                        if ((changeAmounts.ToString() ?? "").Length < 8)
                        {
                            for (int i = 0; i < 8 - (changeAmounts.ToString() ?? "").Length; i++)
                            {
                                sbPrint.Append(" ");
                            }
                        }
                        sbPrint.Append(changeAmounts.ToString() + "\r\n");
                    }
                }

                // party is read by position: 0 is the member number, 1 the accumulated points, 2
                // the points from this order, 3 the discount ratio and 4 the discount amount. All
                // five entries must exist, or the index error aborts the receipt.
                if (party != null && party.Length != 0)
                {
                    sbPrint.Append("  ------------会员信息------------\r\n");
                    if (language == "2")
                    {
                        sbPrint.Append("  --------Member Information------\r\n");
                    }
                    sbPrint.Append("  会员编号:");
                    if (language == "2")
                    {
                        sbPrint.Append("  Member Number:\r\n");
                    }
                    // Each value is right-aligned to 23 characters after its label, so an
                    // 11-character member number gets 12 spaces and a value of 23 or more
                    // characters gets none. In English mode the English label line comes between
                    // the Chinese label and the value, and the value is printed again on its own
                    // line.
                    for (int i = 0; i < 23 - party[0].Length; i++)
                    {
                        sbPrint.Append(" ");
                    }
                    sbPrint.Append(party[0] + "\r\n");
                    if (language == "2")
                    {
                        sbPrint.Append(party[0] + "\r\n");
                    }

                    sbPrint.Append("  累计积分:");
                    if (language == "2")
                    {
                        sbPrint.Append("  Accumulated Points:\r\n");
                    }
                    for (int i = 0; i < 23 - party[1].Length; i++)
                    {
                        sbPrint.Append(" ");
                    }
                    sbPrint.Append(party[1] + "\r\n");
                    if (language == "2")
                    {
                        sbPrint.Append(party[1] + "\r\n");
                    }

                    sbPrint.Append("  本次积分:");
                    if (language == "2")
                    {
                        sbPrint.Append("  This Integral:\r\n");
                    }
                    for (int i = 0; i < 23 - party[2].Length; i++)
                    {
                        sbPrint.Append(" ");
                    }
                    sbPrint.Append(party[2] + "\r\n");
                    if (language == "2")
                    {
                        sbPrint.Append(party[2] + "\r\n");
                    }

                    sbPrint.Append("  折扣比例:");
                    if (language == "2")
                    {
                        sbPrint.Append("  Discount Ratio:\r\n");
                    }
                    for (int i = 0; i < 23 - party[3].Length; i++)
                    {
                        sbPrint.Append(" ");
                    }
                    sbPrint.Append(party[3] + "\r\n");
                    if (language == "2")
                    {
                        sbPrint.Append(party[3] + "\r\n");
                    }

                    sbPrint.Append("  优惠金额:");
                    if (language == "2")
                    {
                        sbPrint.Append("  Discount Amount:\r\n");
                    }
                    for (int i = 0; i < 23 - party[4].Length; i++)
                    {
                        sbPrint.Append(" ");
                    }
                    sbPrint.Append(party[4] + "\r\n");
                    if (language == "2")
                    {
                        sbPrint.Append(party[4] + "\r\n");
                    }
                }

                // bShowPrePaySum is set while the payments are listed, so the prepaid card section
                // further down appears only if at least one row has payMethodTypeId "PRE_CARD".
                bool bShowPrePaySum = false;
                sbPrint.Append("------------支付明细--------------\r\n");
                if (language == "2")
                {
                    sbPrint.Append("---------Payment Details----------\r\n");
                }
                for (int i = 0; i < payList.Count; i++)
                {
                    // The amount shown is maxAmount minus changeAmount, so overpaying still prints
                    // what was kept: 100 tendered with 64.5 change prints "35.50".
                    string amountPay = (Convert.ToDouble(payList[i].maxAmount) - Convert.ToDouble(payList[i].changeAmount)).ToString("F2");//支持支付方式大于应付金额
                    // Only rows with status PMNT_RECEIVED are listed. The prepaid card flag and
                    // the mobile pay code below are checked for every row regardless of status.
                    if (payList[i].statusId.Equals("PMNT_RECEIVED"))  //已收款项
                    {
                        sbPrint.Append("  ");
                        // The label is mobilePayMethodTypeId when it is set and payMethod
                        // otherwise, but padding is always computed from payMethod. A payMethod
                        // under five characters gets two spaces per missing character, then the
                        // amount is right-aligned to nine characters.
                        if (payList[i].payMethod.Length < 5)
                        {
                            sbPrint.Append((string.IsNullOrEmpty(payList[i].mobilePayMethodTypeId) ? payList[i].payMethod : payList[i].mobilePayMethodTypeId));
                            for (int j = 0; j < 5 - payList[i].payMethod.Length; j++)
                            {
                                sbPrint.Append("  ");
                            }
                        }
                        else
                        {
                            sbPrint.Append((string.IsNullOrEmpty(payList[i].mobilePayMethodTypeId) ? payList[i].payMethod : payList[i].mobilePayMethodTypeId));
                        }
                        if (amountPay.Length < 9)
                        {
                            for (int j = 0; j < 9 - amountPay.Length; j++)
                            {
                                sbPrint.Append(" ");
                            }
                            sbPrint.Append(amountPay + "\r\n");
                        }
                        else
                            sbPrint.Append(amountPay + "\r\n");
                        if (language == "2")
                        {
                            sbPrint.Append("  ");
                            if (payList[i].payMethod.Length < 5)
                            {
                                // The English line shows the row's otherName in place of payMethod
                                // and is padded from payMethod's length in the same way.
                                sbPrint.Append((string.IsNullOrEmpty(payList[i].mobilePayMethodTypeId) ? payList[i].otherName : payList[i].mobilePayMethodTypeId));
                                for (int j = 0; j < 5 - payList[i].payMethod.Length; j++)
                                {
                                    sbPrint.Append("  ");
                                }
                            }
                            else
                            {
                                sbPrint.Append((string.IsNullOrEmpty(payList[i].mobilePayMethodTypeId) ? payList[i].otherName : payList[i].mobilePayMethodTypeId));
                            }
                            if (amountPay.Length < 9)
                            {
                                for (int j = 0; j < 9 - amountPay.Length; j++)
                                {
                                    sbPrint.Append(" ");
                                }
                                sbPrint.Append(amountPay + "\r\n");
                            }
                            else
                                sbPrint.Append(amountPay + "\r\n");
                        }

                    }

                    if (payList[i].payMethodTypeId == "PRE_CARD")
                    {
                        bShowPrePaySum = true;
                    }

                    // Mobile payment rows get an extra line with their paymentId, in both
                    // languages when English is on.
                    if (payList[i].payMethodTypeId == "MOBILEPAYMENTS")
                    {
                        sbPrint.Append("\r\n");
                        sbPrint.Append("  支付号:" + payList[i].paymentId + "\r\n");
                        if (language == "2")
                        {
                            sbPrint.Append("  Pay Code:" + payList[i].paymentId + "\r\n");
                        }
                    }
                }

                #region 打印广告信息1
                // printAdMessage1 is printed right after the payment list, while printAdMessage
                // comes near the end; both get the same '*' handling and wrapping.
                if ((printAdMessage1 ?? "").Length > 0)
                {
                    sbPrint.Append("  --------------------------------\r\n");
                    StringBuilder printAdMessageSb1 = new StringBuilder(printAdMessage1);
                    //打印
                    for (int i = 0; i < printAdMessageSb1.Length; i++)
                    {
                        // Each '*' gets a line break inserted right after it, and ++i steps past
                        // the insertion. All '*' characters are removed afterwards, so every '*',
                        // not only a pair, becomes a line break. For example, "**Hi*Bye" becomes
                        // "\r\n\r\nHi\r\nBye".
                        if (printAdMessageSb1[i] == '*')
                        {
                            //连续两个*作为换行符
                            printAdMessageSb1.Insert(++i, System.Environment.NewLine);
                        }
                    }

                    printAdMessage1 = printAdMessageSb1.ToString();//换成真正的换行
                    printAdMessage1 = printAdMessage1.Replace("*", string.Empty);//去掉*

                    // The first two characters are always dropped; when the text starts with '*',
                    // those are an inserted line break. A string shorter than two characters at
                    // this point makes Substring throw, which ends in the catch.
                    printAdMessage1 = printAdMessage1.Substring(2, printAdMessage1.Length - 2);
                    //重组打印信息，         
                    List<string> printAdMessageList1 = printAdMessage1.Split(new string[] { "\r\n" }, StringSplitOptions.None).ToList();
                    // Splitting on "\r\n" and dropping empty entries removes the gaps left by
                    // repeated '*'. Continuing the example, "\r\nHi\r\nBye" splits into "", "Hi"
                    // and "Bye" and keeps "Hi" and "Bye".
                    printAdMessageList1 = printAdMessageList1.Where(s => !string.IsNullOrEmpty(s)).ToList();
                    for (int j = 0; j < printAdMessageList1.Count; j++)
                    {
                        string sPrint = printAdMessageList1[j];
                        // Each line is cut into 16-character pieces. Forty characters give 40 / 16
                        // = 2 with remainder 8, so three pieces of 16, 16 and 8; a line of 16 or
                        // fewer prints whole.
                        int count = sPrint.Length / 16;
                        if (sPrint.Length % 16 > 0)
                        {
                            count++;
                        }
                        if (count > 1)
                        {
                            for (int i = 0; i < count; i++)
                            {
                                sbPrint.Append("  " + new string(sPrint.Skip(i * 16).Take(16).ToArray()) + "\r\n");
                            }
                        }
                        else
                        {
                            sbPrint.Append("  " + sPrint + "\r\n");
                        }
                    }
                }
                #endregion


                if (bShowPrePaySum)
                {
                    sbPrint.Append("  ----------紫燕卡信息----------\r\n");
                    if (language == "2")
                    {
                        sbPrint.Append("  -------Dalmedex Card Information------\r\n");
                    }

                    // Card details are listed for every "PRE_CARD" row, whatever its status, in
                    // payList order.
                    for (int i = 0; i < payList.Count; i++)
                    {
                        if (payList[i].payMethodTypeId == "PRE_CARD")
                        {
                            // The number after the card label is the row's position in payList,
                            // not a count of cards, so a cash row followed by a card prints 2.
                            sbPrint.Append("  预存卡" + (i + 1).ToString() + ":\r\n");
                            if (language == "2")
                            {
                                sbPrint.Append("  Prestore Card:" + (i + 1).ToString() + ":\r\n");
                            }
                            StringBuilder sbCard = new StringBuilder();
                            // The card number keeps its first four and last two characters, with
                            // one '*' for each character in between. A 16-character number shows 4
                            // characters, 10 stars and 2 characters, and payNote is printed as the
                            // balance. With four or five characters no stars are added and the two
                            // ends overlap; fewer than four makes Substring throw.
                            int CardLength = payList[i].extPaymentId.Length;
                            for (int j = 0; j < CardLength - 6; j++)
                                sbCard.Append("*");

                            sbPrint.Append("  卡号:" + payList[i].extPaymentId.Substring(0, 4) + sbCard.ToString() + payList[i].extPaymentId.Substring(CardLength - 2, 2) + "  余额:" + payList[i].payNote + "\r\n");
                            if (language == "2")
                            {
                                sbPrint.Append("  Card Code:" + payList[i].extPaymentId.Substring(0, 4) + sbCard.ToString() + payList[i].extPaymentId.Substring(CardLength - 2, 2) + "  Balance:" + payList[i].payNote + "\r\n");
                            }
                        }
                    }
                }

                sbPrint.Append("\r\n");

                #region 打印优惠比例
                Dictionary<string, object> param = new Dictionary<string, object>();
                // param stays empty because the order id is embedded in the SQL text with quotes
                // doubled. The query sums PROMO_AMOUNT per promotion team type, takes the name and
                // remark from ZDEV_PARAM_CONTENT rows with FL_CODE '1022', and orders the rows by
                // FX_CODE.
                string promotionSql = @" SELECT OD.DOC_ID ,ZPC.FX_CODE,ZPC.FX_NAME,ZPC.FL_REMARK,SUM(OD.PROMO_AMOUNT) AS PROMO_AMOUNT  FROM ORDER_DISCOUNT  OD   LEFT JOIN PRODUCT_PROMO PP ON PP.PRODUCT_PROMO_ID=OD.PRODUCT_PROMO_ID  LEFT JOIN ZDEV_PARAM_CONTENT ZPC ON ZPC.FL_CODE='1022' AND  ZPC.FX_CODE=PP.PRODUCT_PROMO_TEAM_TYPE
                                               WHERE   OD.DOC_ID='" + (serialNum ?? "").Replace("'", "''") + "'  GROUP BY   OD.DOC_ID ,ZPC.FX_CODE,ZPC.FL_REMARK,ZPC.FX_NAME ORDER BY ZPC.FX_CODE  ";
                DataTable dtAllPromotion = db.GetDataTable(promotionSql, param);

                // The discount-details header is appended inside the loop, so it repeats once per
                // promotion row. An order without discounts gets no header, only the closing rule
                // after the loop.
                foreach (DataRow dr11 in dtAllPromotion.Rows)
                {
                    sbPrint.Append("  ------------优惠明细------------\r\n");
                    if (language == "2")
                    {
                        sbPrint.Append("  --------Discount Details--------\r\n");
                    }

                    string FX_NAME = dr11["FX_NAME"].ToString();
                    string FL_REMARK = dr11["FL_REMARK"].ToString();
                    // PROMO_AMOUNT is converted to decimal and fixed to two decimals, so 3.5
                    // prints "3.50".
                    string PROMO_AMOUNT = Convert.ToDecimal(dr11["PROMO_AMOUNT"]).ToString("F2");

                    if (language == "2")
                    {
                        // A discount whose team type has no matching parameter row comes back with
                        // a null FX_NAME, which ToString turns into "". Such rows print under the
                        // custom whole-order discount label. In English mode, FL_REMARK follows as
                        // a second line with the same amount.
                        if (FX_NAME != "")
                        {
                            sbPrint.Append("  " + FX_NAME + "              " + PROMO_AMOUNT + "\r\n");
                            sbPrint.Append("  " + FL_REMARK + "   " + PROMO_AMOUNT + "\r\n");
                        }
                        else
                        {
                            sbPrint.Append("  自定义整单折扣            " + PROMO_AMOUNT + "\r\n");
                            sbPrint.Append("  Custom Discount         " + PROMO_AMOUNT + "\r\n");
                        }
                    }
                    else
                    {
                        if (FX_NAME != "")
                        {
                            sbPrint.Append("  " + FX_NAME + "              " + PROMO_AMOUNT + "\r\n");
                        }
                        else
                        {
                            sbPrint.Append("  自定义整单折扣            " + PROMO_AMOUNT + "\r\n");
                        }
                    }
                }
                sbPrint.Append("  --------------------------------\r\n");
                #endregion

                #region 打印口味重量、佐料比例
                if (language != "2") //english出错
                {
                    // The flavour section and the store seasoning slips further down are both
                    // limited to non-English receipts. seasoningRatio is set here and decides
                    // whether those slips are printed.
                    seasoningRatio = Convert.ToInt32(getSeasoningRatio());

                    // With flCode "15", every item is considered and attrName3 is introduced with
                    // the "put in" label. Other flCodes consider only a fixed set of product ids
                    // and use the "leave out" label. attrName4 is printed as the flavour.
                    if (SystemCommon.flCode == "15")
                    {
                        #region 自营
                        //重组打印信息
                        List<SaleItem> itemListZY = itemList.ToList();
                        if (itemListZY != null && itemListZY.Count > 0)
                        {
                            // The header line has no trailing line break; each item's flavour line
                            // supplies one before it.
                            sbPrint.Append("  ------------口味类型------------");
                            for (int i = 0; i < itemListZY.Count; i++)
                            {
                                if (itemListZY[i].attrName4 != null && itemListZY[i].attrName4.ToString() != "")
                                {
                                    sbPrint.Append("\r\n  " + itemListZY[i].productName + "口味:" + itemListZY[i].attrName4 + "\r\n  ");
                                }
                                if ((itemListZY[i].attrName3 ?? "").Length > 0)
                                {
                                    //移除最后的逗号-TrimEnd
                                    sbPrint.Append("放:");
                                    // attrName3 is a comma list. Trailing commas are trimmed, and
                                    // a line break plus indent goes before every fifth entry after
                                    // the first (indexes 5, 10 and so on). Seven entries print
                                    // five on the first line and two on the next, and the final
                                    // comma is trimmed.
                                    string Weigh = string.Empty;
                                    string[] AttrWeigh = itemListZY[i].attrName3.TrimEnd(',').Split(',');
                                    for (int s = 0; s < AttrWeigh.Length; s++)
                                    {
                                        if (s == 0 || s % 5 != 0)
                                        {

                                            Weigh += AttrWeigh[s] + ",";
                                        }
                                        else
                                        {
                                            Weigh += "\r\n  " + AttrWeigh[s] + ",";
                                        }
                                    }
                                    sbPrint.Append(Weigh.TrimEnd(','));
                                }
                            }
                            sbPrint.Append("\r\n");
                            sbPrint.Append("  --------------------------------\r\n");
                        }
                        #endregion
                    }
                    else //需求变更1030:10003,1010254,10004,10445,10488
                    {
                        //重组打印信息
                        List<SaleItem> itemListZY = itemList.Where(w => w.productId == "10003" || w.productId == "1010254" || w.productId == "10004" || w.productId == "10445" || w.productId == "10491" || w.productId == "10488").ToList();
                        // The section is skipped entirely when none of the listed product ids is
                        // in the order.
                        if (itemListZY != null && itemListZY.Count > 0)
                        {
                            sbPrint.Append("  ------------口味类型------------");
                            for (int i = 0; i < itemListZY.Count; i++)
                            {
                                if (itemListZY[i].attrName4 != null && itemListZY[i].attrName4.ToString() != "")
                                {
                                    sbPrint.Append("\r\n  " + itemListZY[i].productName + "口味:" + itemListZY[i].attrName4 + "\r\n  ");
                                }
                                if ((itemListZY[i].attrName3 ?? "").Length > 0)
                                {
                                    // This block differs from the flCode "15" block only in the
                                    // label before the attrName3 list.
                                    sbPrint.Append("不放:");
                                    string Weigh = string.Empty;
                                    string[] AttrWeigh = itemListZY[i].attrName3.TrimEnd(',').Split(',');
                                    for (int s = 0; s < AttrWeigh.Length; s++)
                                    {
                                        if (s == 0 || s % 5 != 0)
                                        {

                                            Weigh += AttrWeigh[s] + ",";
                                        }
                                        else
                                        {
                                            Weigh += "\r\n  " + AttrWeigh[s] + ",";
                                        }
                                    }
                                    sbPrint.Append(Weigh.TrimEnd(','));
                                }
                            }
                            sbPrint.Append("\r\n");
                            sbPrint.Append("  --------------------------------\r\n");
                        }
                    }

                }
                #endregion

                if (language == "2")
                {
                    // The service phone comes from PRINT_TEL at login and is empty when that value
                    // was null.
                    sbPrint.Append("  Telephone:" + phoneNum + "\r\n");
                }
                else
                {
                    sbPrint.Append("  客服电话:" + phoneNum + "\r\n");
                }
                //打印会员余额
                if (memberLeftMoney != "" && Convert.ToDecimal(memberLeftMoney) > decimal.Zero)
                {
                    // The member balance line is reached only when memberLeftMoney is non-empty
                    // and greater than zero; a non-numeric value throws during the comparison.
                    if (language == "2")
                    {
                        sbPrint.Append("  Member Balance:" + memberLeftMoney + "\r\n");
                    }
                    else
                    {
                        sbPrint.Append("  会员余额:" + memberLeftMoney + "\r\n");
                    }
                }
                sbPrint.Append("  --------------------------------\r\n");

                //判断是否是第二次打印或是更多次打印
                if (dr != null && Convert.ToInt32("0" + dr["PRINT_NUM"]?.ToString()) > 1)
                {
                    // The reprint notice uses the same "0"-prefix parse as the prize check, so it
                    // appears only when the stored count is 2 or more and prints the stored value
                    // as is.
                    sbPrint.Append("  此小票为重打小票，合计打印" + dr["PRINT_NUM"].ToString() + "次\r\n");
                }



                #region 打印店铺宣传语,每16个中文换行打印,自营不打印
                // The storage notice is printed only when flCode is not "15". Line breaks, spaces
                // and tabs are stripped first, and the text is then cut into 16-character lines,
                // so a 20-character notice prints as 16 and 4.
                int companyNum = 0;
                if (SystemCommon.flCode != "15")
                {
                    titleMsg = titleMsg.Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");
                    if ((titleMsg ?? "").Length > 0)
                    {
                        companyNum = titleMsg.Length / 16;
                        if (titleMsg.Length % 16 > 0)
                        {
                            companyNum++;
                        }
                        if (companyNum > 1)
                        {
                            for (int i = 0; i < companyNum; i++)
                            {
                                // The last piece takes the remaining characters, which is the
                                // length minus i × 16; every other piece takes 16.
                                int length = i == companyNum - 1 ? titleMsg.Length - i * 16 : 16;
                                sbPrint.Append("  " + new string(titleMsg.Skip(i * 16).Take(length).ToArray()) + "\r\n");
                            }
                        }
                        else
                        {
                            sbPrint.Append("  " + titleMsg + "\r\n");
                        }
                    }
                }
                #endregion

                #region 打印广告信息
                // The main ad text goes through the same '*'-to-line-break conversion,
                // two-character trim and 16-character wrapping as the earlier ad section. By now
                // it may have been cleared by a failed lookup or replaced by the store-name check.
                if ((printAdMessage ?? "").Length > 0)
                {
                    sbPrint.Append("  --------------------------------\r\n");
                    StringBuilder printAdMessageSb = new StringBuilder(printAdMessage);
                    //打印
                    for (int i = 0; i < printAdMessageSb.Length; i++)
                    {
                        if (printAdMessageSb[i] == '*')
                        {
                            //连续两个*作为换行符
                            printAdMessageSb.Insert(++i, System.Environment.NewLine);
                        }
                    }

                    printAdMessage = printAdMessageSb.ToString();//换成真正的换行
                    printAdMessage = printAdMessage.Replace("*", string.Empty);//去掉*
                    // As in the first ad section, this drops the first two characters, and text
                    // shorter than two characters throws.
                    printAdMessage = printAdMessage.Substring(2, printAdMessage.Length - 2);
                    //重组打印信息   
                    List<string> printAdMessageList = printAdMessage.Split(new string[] { "\r\n" }, StringSplitOptions.None).ToList();
                    printAdMessageList = printAdMessageList.Where(s => !string.IsNullOrEmpty(s)).ToList();
                    for (int i = 0; i < printAdMessageList.Count; i++)
                    {
                        string sPrint = printAdMessageList[i];
                        int count = sPrint.Length / 16;
                        if (sPrint.Length % 16 > 0)
                        {
                            count++;
                        }
                        if (count > 1)
                        {
                            for (int j = 0; j < count; j++)
                            {
                                sbPrint.Append("  " + new string(sPrint.Skip(j * 16).Take(16).ToArray()) + "\r\n");
                            }
                        }
                        else
                        {
                            sbPrint.Append("  " + sPrint + "\r\n");
                        }
                    }
                }
                #endregion

                if (SystemCommon.flCode != "15")
                {
                    // Only stores whose flCode is not "15" get the fixed footer with the invoice
                    // and refund notice, the service number and the closing slogan.
                    sbPrint.Append("  --------------------------------\r\n");
                    sbPrint.Append("  *订单是获取发票及退款的唯一凭证！\r\n");
                    sbPrint.Append("  --------------------------------\r\n");
                    sbPrint.Append("            400-000-0000\r\n");
                    sbPrint.Append("         -全国统一服务电话-\r\n");
                    sbPrint.Append("  --------------------------------\r\n");
                    sbPrint.Append("      安*心*卤*菜*值*得*信*赖\r\n");
                }
                // The blank lines end the customer part. The reservation block and seasoning slips
                // that follow go into the same buffer, so they print after this gap on the same
                // output.
                sbPrint.Append(" \r\n");//再打印一行空行，不知道避免回退掉最后一行的问题。
                sbPrint.Append(" \r\n");//再打印一行空行，不知道避免回退掉最后一行的问题。
                sbPrint.Append(" \r\n");//再打印一行空行，不知道避免回退掉最后一行的问题。
                sbPrint.Append(" \r\n");//再打印一行空行，不知道避免回退掉最后一行的问题。
                sbPrint.Append(" \r\n");//再打印一行空行，不知道避免回退掉最后一行的问题。

                //预订信息
                if (language != "2")
                {
                    // Reservation details are added only to non-English receipts and only when Yd
                    // is exactly "yes". takeTime is printed as stored.
                    if (Yd == "yes")
                    {
                        sbPrint.Append(" \r\n");
                        sbPrint.Append(" \r\n");
                        sbPrint.Append("  --------------------------------\r\n");
                        sbPrint.Append("  预定单号:" + serialNum + "\r\n");
                        sbPrint.Append("  取货日期:" + takeTime + "\r\n");
                        sbPrint.Append("  取货门店:" + productStoreName + "\r\n");
                        sbPrint.Append(" \r\n");
                        sbPrint.Append(" \r\n");
                        sbPrint.Append("  预订商品为定制商品，一旦预订成\r\n");
                        sbPrint.Append("  功，如无质量问题，不退不换\r\n");
                        sbPrint.Append("  请于取货日期当天凭此小票至对应\r\n");
                        sbPrint.Append("  门店取货，预订小票为唯一取货凭\r\n");
                        sbPrint.Append("  证，请妥善保管此小票，遗失不补\r\n");
                        sbPrint.Append("  谢谢！\r\n");
                        sbPrint.Append(" \r\n");
                        sbPrint.Append(" \r\n");
                        sbPrint.Append(" \r\n");
                    }

                    //放料信息START
                    if (seasoningRatio > 0)
                    {
                        // Seasoning slips are produced only when seasoningRatio is positive, and
                        // only for items with product id "10003". Each such item gets its own
                        // slip, numbered from 1.
                        List<SaleItem> itemListZY = itemList.Where(w => w.productId == "10003").ToList();
                        if (itemListZY != null && itemListZY.Count > 0)
                        {
                            // seasoningRatio is divided by 1000 so it can be compared with
                            // saleNum; for example, 500 gives 0.5.
                            decimal attrWeig = (decimal)seasoningRatio / 1000;
                            for (int i = 0; i < itemListZY.Count; i++)
                            {
                                //快速打印
                                sbPrint.Append("  ----------门店放料【" + (i + 1) + "】---------\r\n");
                                sbPrint.Append("  流水号:" + serialNum + "          \r\n");
                                sbPrint.Append("  时  间:" + printTime + "\r\n");
                                // saleNum is printed with default decimal formatting here, not the
                                // three decimals used in the item list.
                                sbPrint.Append("  " + itemListZY[i].productName + "：" + itemListZY[i].saleNum.ToString() + itemListZY[i].saleUnitName + "    口味:" + itemListZY[i].attrName4 + "\r\n  ");
                                if ((itemListZY[i].attrName3 ?? "").Length > 0)
                                {
                                    sbPrint.Append("不放:");
                                    string Weigh = string.Empty;
                                    // Here a line break goes before every fourth entry (indexes 4,
                                    // 8 and so on) rather than every fifth as in the flavour
                                    // section.
                                    string[] AttrWeigh = itemListZY[i].attrName3.TrimEnd(',').Split(',');
                                    for (int s = 0; s < AttrWeigh.Length; s++)
                                    {
                                        if (s == 0 || s % 4 != 0)
                                        {

                                            Weigh += AttrWeigh[s] + ",";
                                        }
                                        else
                                        {
                                            Weigh += "\r\n  " + AttrWeigh[s] + ",";
                                        }
                                    }
                                    sbPrint.Append(Weigh.TrimEnd(','));
                                }
                                sbPrint.Append("\r\n");

                                // coutTimes and ZYWeigh start at 0 and keep that value when no
                                // split is found.
                                decimal coutTimes = 0, ZYWeigh = 0;

                                // A sale of at least attrWeig is split into the fewest equal
                                // portions, from 1 to 54, that each fit within attrWeig. With 1.2
                                // and attrWeig 0.5 the loop tries 1.2, then 0.6, then 0.4, and
                                // stops with ZYWeigh 0.4 and coutTimes 3. If even 54 portions are
                                // too large, both stay 0.
                                if (itemListZY[i].saleNum >= attrWeig)
                                {
                                    for (int j = 1; j < 55; j++)
                                    {
                                        decimal p = itemListZY[i].saleNum / j;
                                        if (p <= attrWeig)
                                        {
                                            ZYWeigh = p; coutTimes = j;
                                            break;
                                        }
                                    }
                                    getZYProductWeightRange(itemListZY[i].productId, ZYWeigh, coutTimes, itemListZY[i].attrName4, itemListZY[i].attrName3);
                                }
                                else
                                {
                                    // A sale lighter than attrWeig is passed whole with a portion
                                    // count of 0.
                                    getZYProductWeightRange(itemListZY[i].productId, itemListZY[i].saleNum, coutTimes, itemListZY[i].attrName4, itemListZY[i].attrName3);
                                }

                                // The condiment rows printed next are read from
                                // zYCondimentStandardsList after getZYProductWeightRange has been
                                // called for this item.
                                sbPrint.Append("  佐料名称      放料数量（单位）\r\n");
                                sbPrint.Append("  --------------------------------\r\n");
                                waresCount = 0;
                                // Names under four characters are indented with two spaces for
                                // each missing character. Each row then prints USER_QUANTITY
                                // followed by USER_UNIT.
                                for (int j = 0; j < zYCondimentStandardsList.Count; j++)
                                {
                                    sbPrint.Append("   ");
                                    if (zYCondimentStandardsList[j].CONDIMENT_NAME.Length < 4)
                                    {
                                        for (int m = 0; m < 4 - zYCondimentStandardsList[j].CONDIMENT_NAME.Length; m++)
                                        {
                                            sbPrint.Append("  ");
                                        }
                                        sbPrint.Append(zYCondimentStandardsList[j].CONDIMENT_NAME);
                                    }
                                    else
                                    {
                                        sbPrint.Append(zYCondimentStandardsList[j].CONDIMENT_NAME);
                                    }
                                    sbPrint.Append("      ");
                                    sbPrint.Append(zYCondimentStandardsList[j].USER_QUANTITY.ToString() + zYCondimentStandardsList[j].USER_UNIT + "\r\n");
                                }
                                sbPrint.Append("  --------------------------------\r\n");
                                // Clearing the list after each slip means the next item's slip
                                // starts from an empty list rather than adding to this one's rows.
                                zYCondimentStandardsList.Clear();
                                sbPrint.Append(" \r\n");
                                sbPrint.Append(" \r\n");
                                sbPrint.Append(" \r\n");
                                sbPrint.Append(" \r\n");
                                sbPrint.Append(" \r\n");
                            }
                        }

                        //门店 放料信息END
                    }
                }

                // Language "3" converts the complete buffer with SCtoTC before sending it, so
                // every section, including the seasoning slips, is converted. Other languages send
                // the buffer as built. doPrint and then BeginPrint(8) run after the text has been
                // handed over.
                if (language == "3")
                {
                    string s = SCtoTC(sbPrint.ToString()).ToString();
                    PrintTextByPaperWidth(s, 24, 60);
                }
                else
                {
                    PrintTextByPaperWidth(sbPrint.ToString(), 24, 60);
                }
                doPrint(0, "");
                BeginPrint(8);

                //保存操作日志
                PosCommons.Moudule.BaseForm bf = new PosCommons.Moudule.BaseForm();
                // The log entry records the order number, print time and sum. When language is not
                // "2", a second entry in English with the same values follows.
                bf.saveOptLog("打印小票：订单号为" + serialNum + ",时间为:" + printTime + ",总金额为:" + sum);

                if (language != "2")
                {
                    bf.saveOptLog("Print receipt: Order number is" + serialNum + ",Time:" + printTime + ",Total Amount:" + sum);
                }
            }
            catch (Exception ex)
            {
                // On failure, isPrint is set to false and only the exception message is logged.
                // The dialog tells the user to check the printer driver, exit and log in again.
                isPrint = false;
                logger.Error("PrintTicket printTicket exception:" + ex.Message);
                MessageDialog.showDialog("提示信息", "打印小票失败，请先检查是否正确安装打印机驱动，后退出程序，重新登录！");
            }
        }
    }
}
