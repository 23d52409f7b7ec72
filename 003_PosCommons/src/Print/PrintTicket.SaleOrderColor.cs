/*
 * Turns the sale, return and stocktaking data held in this partial class's static fields into
 * printable output. SaleOrderPrintColor reads the current sale from shared statics and two
 * database queries: itemList, payList, serialNum, the money totals and isPrintParameter. It
 * assembles a JSON string by hand and passes it to printColor. printColor sends that string
 * through the native PosSdkApis command call and forwards the result to a printer driver.
 * returnPrintTemp and the two stocktaking template methods instead return fixed-width plain text
 * with a two-space margin and CRLF line ends. NewStocktakingPrint sends its template text itself
 * with PrintTextByPaperWidth and BeginPrint, checking the status codes they return. The statics
 * must be filled for the current sale before SaleOrderPrintColor runs, since it takes no
 * parameters.
 */
namespace PosCommons.Print
{
    using Newtonsoft.Json;
    using PosCommons.Database;
    using PosCommons.Database.BLL;
    using PosCommons.Model;
    using PosCommons.Model.ProductModel;
    using PosCommons.Model.ReturnModel;
    using PosCommons.Model.StocktakingModel;
    using PosCommons.Model.UserModel;
    using PosCommons.UI;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;

    public partial class PrintTicket
    {
        /// <summary>
        /// Builds and prints the colour sales receipt. Any exception while building logs the
        /// message, shows a failure dialog and prints nothing. The return value is always the empty
        /// string, because the JSON is handed only to printColor.
        /// </summary>
        public static string SaleOrderPrintColor()
        {
            string postJson = "";
            try
            {
                StringBuilder packJson = new StringBuilder();

                getPosLanguage();
                cashierId = UserLoginModel.USER_LOGIN_ID == null ? "" : UserLoginModel.USER_LOGIN_ID;
                phoneNum = UserLoginModel.PRINT_TEL == null ? "" : UserLoginModel.PRINT_TEL;
                //打印控制参数
                isPrintMaling = isPrintParameter.isPrintMaling == null ? "0" : isPrintParameter.isPrintMaling;//抹零开关
                isPrintDiscount = isPrintParameter.isPrintDiscount == null ? "0" : isPrintParameter.isPrintDiscount;//折扣开关
                isPrintRound = isPrintParameter.isPrintRound == null ? "0" : isPrintParameter.isPrintRound;
                isPrintSale = isPrintParameter.isPrintSale == null ? "0" : isPrintParameter.isPrintSale;
                // Fills printAdMessage, printTitle and printAdMessage1 by reference for storeId.
                // Only the two advert messages are used, at the very end, and each only when
                // non-empty.
                ReturnBaseModel rb = DbBLL.getPrintMessage(storeId, ref printAdMessage,ref printTitle,ref printAdMessage1);
               
                // Month and day are not zero-padded, so a month of 3 prints as "3" rather than
                // "03". The time part follows the current culture's long time format.
                string printTime = System.DateTime.Now.Year + "-" + System.DateTime.Now.Month + "-" + System.DateTime.Now.Day + " " + System.DateTime.Now.ToLongTimeString();
                // A sumMoney that doesn't convert to a number throws here, which lands in the
                // catch below, so no receipt is printed at all.
                string sumAmt = Convert.ToDouble(sumMoney).ToString("F2");

                //打印订单信息
                packJson.Append("{\"storeName\":\"" + productStoreName + "\",\"cashier\":\"" + cashierId + "\",\"scaleNumber\":\"秤号:" + scaleId + "\",\"serialNumber\":\"" + serialNum + "\",\"printTime\":\"" + printTime + "\",\"productList\":[");

                // Counts PACKING lines so the printed productQuantity excludes them. For example,
                // 5 item lines including 1 bag print a quantity of 4.
                int packCount = 0;
                string discountPrice = "";
                string tareStr = "";
                //抹零或者自动四舍五入
                if (isPrintDiscount == "0")
                {
                    for (int m = 0; m < itemList.Count; m++)
                    {
                        // productTypeId must not be null, because Equals is called on it. A null
                        // throws and the outer catch abandons the whole receipt.
                        if (itemList[m].productTypeId.Equals("PACKING"))
                        {
                            packCount++;
                            continue;//打印小票不把包装袋算在里面
                        }
                        
                        string attrName6 = "";
                        if (!string.IsNullOrEmpty(itemList[m].attrName6))
                        {
                            attrName6 = "(" + itemList[m].attrName6 + ")";
                        }
                        string priceStr = itemList[m].unitPrice.ToString("F2");
                        string saleNumStr = itemList[m].saleNum.ToString("F3");
                        string realPayStr = Convert.ToDouble(itemList[m].realPay).ToString("F2");
                        // Items with a non-zero proTare get an extra tare key after the amount.
                        // All other items end at the amount.
                        if (itemList[m].proTare!=0)
                        {
                            tareStr = "已去皮重(kg)" + itemList[m].proTare.ToString("F3");
                            packJson.Append("{");
                            packJson.Append("\"productName\":\"" + JsonText(itemList[m].productName) + "\",\"code\":\"" + itemList[m].productId + "\",\"price\":\"" + itemList[m].unitPrice.ToString("F2") + "\",\"number\":\"" + itemList[m].saleNum.ToString("F3") + "\",\"amount\":\"" + Convert.ToDouble(itemList[m].realPay).ToString("F2") + "\",\"tare\":\"" + tareStr + "\"},");
                        }
                        else
                        {
                            packJson.Append("{");
                            packJson.Append("\"productName\":\"" + JsonText(itemList[m].productName) + "\",\"code\":\"" + itemList[m].productId + "\",\"price\":\"" + itemList[m].unitPrice.ToString("F2") + "\",\"number\":\"" + itemList[m].saleNum.ToString("F3") + "\",\"amount\":\"" + Convert.ToDouble(itemList[m].realPay).ToString("F2") + "\"},");
                        }

                    }

                }
                else
                {
                    packCount = 0;
                    for (int n = 0; n < itemList.Count; n++)
                    {
                        if (itemList[n].productTypeId.Equals("PACKING"))
                        {
                            packCount++;
                            continue;//打印小票不把包装袋算在里面
                        }

                        string attrName6 = "";
                        if (!string.IsNullOrEmpty(itemList[n].attrName6))
                        {
                            attrName6 = "(" + itemList[n].attrName6 + ")";
                        }
                        string priceStr2 = itemList[n].unitPrice.ToString("F2");
                        string saleNumStr2 = itemList[n].saleNum.ToString("F3");
                        string realPayStr2 = Convert.ToDouble(itemList[n].realPay).ToString("F2");
                        // Amount after rounding-off. For example, shouldPay 12.80 with
                        // malingAmount 0.30 gives "12.50".
                        string realPayStr3 = Convert.ToDecimal(itemList[n].shouldPay - itemList[n].malingAmount).ToString("F2");

                        string discountStr = "";
                        // A non-zero discount is printed with a leading minus, so 1.5 becomes
                        // "-1.50". A zero discount prints as "0.00" with no sign.
                        if (itemList[n].discountAmount != 0)
                        {
                            discountStr = "-" + itemList[n].discountAmount.ToString("F2");
                            discountPrice = discountStr;
                        }
                        else
                        {
                            discountStr = itemList[n].discountAmount.ToString("F2");
                            discountPrice = discountStr;
                        }
                        if (itemList[n].proTare!=0)
                        {
                            // The tare note is built per item. For example, proTare 0.05 gives
                            // "已去皮重(kg)0.050", with three decimals like the weight.
                            tareStr = "已去皮重(kg)" + itemList[n].proTare.ToString("F3");
                            packJson.Append("{");
                            packJson.Append("\"productName\":\"" + JsonText(itemList[n].productName) + "\",\"code\":\"" + itemList[n].productId + "\",\"price\":\"" + itemList[n].unitPrice.ToString("F2") + "\",\"number\":\"" + itemList[n].saleNum.ToString("F3") + "\",\"amount\":\"" + Convert.ToDecimal(itemList[n].shouldPay - itemList[n].malingAmount).ToString("F2") + "\",\"discount\":\"" + discountPrice + "\",\"tare\":\"" + tareStr + "\"},");
                        }
                        else
                        {
                            packJson.Append("{");
                            packJson.Append("\"productName\":\"" + JsonText(itemList[n].productName) + "\",\"code\":\"" + itemList[n].productId + "\",\"price\":\"" + itemList[n].unitPrice.ToString("F2") + "\",\"number\":\"" + itemList[n].saleNum.ToString("F3") + "\",\"amount\":\"" + Convert.ToDecimal(itemList[n].shouldPay - itemList[n].malingAmount).ToString("F2") + "\",\"discount\":\"" + discountPrice + "\"},");
                        }

                    }

                }
                if (isPrintSale == "0")
                {
                    string op_money = Convert.ToDouble(receivedMoney).ToString("F2");
                    string chargeMoney = Convert.ToDouble(changeMoney).ToString("F2");
                }
                else
                {
                }
                // Closes productList and appends the totals. totalDiscount always gets a literal
                // minus prefix, and totalReceivables is the same subtotal reformatted. The
                // paymentTitle separator precedes the opened paymentList array.
                string jStr = packJson.ToString().TrimEnd(new char[1] { ',' }) + "],\"productQuantity\":\"" + (itemList.Count - packCount).ToString() + "\",\"subtotal\":\"" + sumAmt + "\",\"totalDiscount\":\"-" + Convert.ToDouble(totalDisount).ToString("F2") + "\",\"totalReceivables\":\"" + Convert.ToDouble(sumAmt).ToString("F2") + "\",\"totalPaidIn\":\"" + Convert.ToDouble(receivedMoney).ToString("F2") + "\",\"changeAmount\":\"" + Convert.ToDouble(changeMoney).ToString("F2") + "\",\"paymentTitle\":\"------------支付明细------------\",\"paymentList\":[";
                StringBuilder payJson = new StringBuilder();

                bool flag = false;
                string code = "";
                for (int z = 0; z < payList.Count; z++)
                {
                    // The printed payment is what was kept after change. For example, a maxAmount
                    // of 100.00 with changeAmount 12.50 prints "87.50".
                    string amount = (Convert.ToDouble(payList[z].maxAmount) - Convert.ToDouble(payList[z].changeAmount)).ToString("F2");

                    // Only payments with status PMNT_RECEIVED are listed. Other payment lines
                    // still feed the PRE_CARD check below but are not printed.
                    if (payList[z].statusId.Equals("PMNT_RECEIVED"))//已收的金额
                    {  
                        payJson.Append("{");
                        payJson.Append("\"paymentMethod\":\"" + JsonText(payList[z].payMethod) + "\",\"paymentAmount\":\"" + amount + "\"},");
                    }
                    if (payList[z].payMethodTypeId == "PRE_CARD")
                    {
                        flag = true;
                        code = payList[z].payNote;
                    } 
                }

                // Closes paymentList and opens discountList, whose entries come from the query
                // below.
                string ccStr = jStr + payJson.ToString().TrimEnd(new char[1] { ',' }) + "],\"discountList\":[";
                StringBuilder discountJson = new StringBuilder(); 
                Dictionary<string, object> hashTable = new Dictionary<string, object>();
                // Sums PROMO_AMOUNT per promotion group for this order, taking each group's name
                // from ZDEV_PARAM_CONTENT. Single quotes in serialNum are doubled so the id stays
                // inside the literal, and a null serialNum becomes an empty id. Promotions with no
                // matching parameter row group together with empty name fields.
                string orderDiscount_sql = @" SELECT OD.DOC_ID ,ZPC.FX_CODE,ZPC.FX_NAME,ZPC.FL_REMARK,SUM(OD.PROMO_AMOUNT) AS PROMO_AMOUNT
                                              FROM ORDER_DISCOUNT  OD  
                                              LEFT JOIN PRODUCT_PROMO PP ON PP.PRODUCT_PROMO_ID=OD.PRODUCT_PROMO_ID
                                              LEFT JOIN ZDEV_PARAM_CONTENT ZPC ON ZPC.FL_CODE='1022' AND  ZPC.FX_CODE=PP.PRODUCT_PROMO_TEAM_TYPE
                                              WHERE   OD.DOC_ID='" + (serialNum ?? "").Replace("'", "''") + @"' GROUP BY   OD.DOC_ID ,ZPC.FX_CODE,ZPC.FL_REMARK,ZPC.FX_NAME ORDER BY ZPC.FX_CODE  ";

                // The dictionary passed to GetDataTable is empty, so the query runs with no bound
                // parameters.
                DataBase DB = new DataBase();
                DataTable dt = DB.GetDataTable(orderDiscount_sql, hashTable);
                foreach (DataRow dr in dt.Rows)
                {
                    string preferentialName = dr["FX_NAME"].ToString(); //优惠项目名称
                    string preferentialType = dr["FL_REMARK"].ToString();//优惠类型
                    // A group whose PROMO_AMOUNT sum is NULL comes back as DBNull.
                    // Convert.ToDecimal throws on that, and the outer catch abandons the receipt.
                    string preferentialAmount = Convert.ToDecimal(dr["PROMO_AMOUNT"]).ToString("F2");//金额
                    discountJson.Append("{");
                    discountJson.Append("\"preferentialName\":\"" + preferentialName + "\",\"preferentialAmount\":\"" + preferentialAmount + "\"},");

                }

                string ddStr = "";
                // The preferentialTitle separator is written only when at least one discount row
                // exists. An empty discountList goes straight on to the kwList array.
                if (dt != null && dt.Rows.Count > 0)
                {
                    ddStr = ccStr + discountJson.ToString().TrimEnd(new char[1] { ',' }) + "],\"preferentialTitle\":\"------------优惠明细------------\",\"kwList\":[";
                }
                else
                {
                    ddStr = ccStr + discountJson.ToString().TrimEnd(new char[1] { ',' }) + "],\"kwList\":[";
                }
                StringBuilder tasteJson = new StringBuilder();
                // Default result is an empty kwList. When language is "2" the taste section below
                // is skipped and this value is kept.
                string tasteStr = ddStr + "]";
                //打印口味较淡信息
                if (language != "2")
                {
                    // A value from getSeasoningRatio that doesn't convert to an integer throws
                    // here and aborts the receipt through the outer catch.
                    seasoningRatio =Convert.ToInt32(getSeasoningRatio());
                    // Taste notes are printed only for this fixed set of product ids. Each note
                    // joins productName, "口味:", attrName4, "不放" and attrName3 into one line.
                    List<SaleItem> tasteList = itemList.Where(w => w.productId == "10003" || w.productId == "1010254" || w.productId == "10004" || w.productId == "10445" || w.productId == "10491" || w.productId == "10488").ToList();
                    if (tasteList != null && tasteList.Count > 0)
                    {
                        for (int i = 0; i < tasteList.Count; i++)
                        {
                            tasteJson.Append("{");
                            tasteJson.Append("\"tasteName\":\"" + JsonText(tasteList[i].productName) + "口味:" + tasteList[i].attrName4 + "不放" +tasteList[i].attrName3 + "\"},");
                        }
                        // tasteTitle is added after the array only when notes exist. Otherwise
                        // kwList is closed empty with no title.
                        tasteStr = ddStr + tasteJson.ToString().TrimEnd(new char[1] { ',' }) + "],\"tasteTitle\":\"------------口味明细------------\"";
                    }
                    else
                    {
                        tasteStr = ddStr + "]";
                    }
                }

                //添加重打小票判断
                string repeat_sql = "SELECT PRINT_NUM FROM ORDER_HEADER WHERE ORDER_ID = '" + (serialNum ?? "").Replace("'", "''") + "'";
                // PRINT_NUM comes from ORDER_HEADER for this serial. A value above 1 marks a
                // reprint, so 3 produces "此小票为重打小票，合计打印3次". A missing row adds no note, while a
                // DBNull value throws into the catch.
                DataBase dbDB = new DataBase();
                DataRow drRepet = dbDB.GetDataRow(repeat_sql);
                string repeatReminder = "";
                if (drRepet != null && Convert.ToInt16(drRepet["PRINT_NUM"]) > 1)
                {
                    repeatReminder = "此小票为重打小票，合计打印" + drRepet["PRINT_NUM"].ToString() + "次";
                }

                string returnStr1 = "";
                string returnStr2 = "";
                string returnStr3 = "";
                // The reprint note and its separator are added as retype and publicTitle1 only
                // under the same count-above-1 condition.
                if (drRepet != null && Convert.ToInt16(drRepet["PRINT_NUM"]) > 1)
                {
                    returnStr1 = tasteStr + ",\"retype\":\"" + repeatReminder + "\",\"publicTitle1\":\"--------------------------------\"";
                }
                else
                {
                    returnStr1 = tasteStr;
                }
                // Advert lines are appended only when non-empty, and a null message counts as
                // empty. Each advert brings its own separator key.
                if ((printAdMessage??"").Length>0)
                {

                    returnStr2 = returnStr1 + ",\"advertisement1\":\"" + JsonText(printAdMessage) + "\",\"publicTitle2\":\"--------------------------------\"";
                }
                else
                {
                    returnStr2 = returnStr1;
                }
                if ((printAdMessage1 ?? "").Length>0)
                {
                    returnStr3 = returnStr2 + ",\"advertisement2\":\"" + JsonText(printAdMessage1) + "\",\"publicTitle3\":\"--------------------------------\"";
                }
                else
                {
                    returnStr3 = returnStr2;
                }
                // Closes the root object, completing the JSON document.
                returnStr3 = returnStr3 + "}";

                // printColor logs and shows its own exceptions, so a failure inside it never reaches
                // the catch below. A non-zero SDK return code is also shown as a dialog.
                printColor(returnStr3);
            }
            catch (Exception ex)
            {
                logger.Error("PrintTicket printTicket exception:" + ex.Message);
                MessageDialog.showDialog("提示信息", "系统异常，打印小票失败!");
            }
            return postJson;
        }

        /// <summary>
        /// Skips printing when either scPrintName or scPrintId is empty or contains "不打印".
        /// Otherwise it converts the JSON with the SDK for printId and sends the result to a fixed
        /// driver name. Every exception is logged and shown in a dialog.
        /// </summary>
        public static void printColor(string postJson)
        {
            try
            {
                // Empty settings are replaced by "不打印", so the single Contains check below covers
                // both unset and explicitly disabled printers.
                string printName = string.IsNullOrEmpty(isPrintParameter.scPrintName) ? "不打印" : isPrintParameter.scPrintName;
                string printId = string.IsNullOrEmpty(isPrintParameter.scPrintId) ? "不打印" : isPrintParameter.scPrintId;

                if (printName != "" && !printName.ToString().Contains("不打印")) //不为null 且不包含：不打印该字符串
                {
                    if (printId != "" && !printId.ToString().Contains("不打印"))
                    {
                        string postParam = postJson;
                        // The SDK takes the UTF-8 byte count, not the character count. For
                        // example, "秤号" is 2 characters but 6 bytes.
                        byte[] reqBuf = Encoding.UTF8.GetBytes(postJson);
                        int iReqSize = reqBuf.Length;
                        // Response buffer of 1,024,000 bytes in unmanaged memory. It has to be
                        // released with FreeHGlobal once its text has been read.
                        int resBufSize = 1024 * 1000;
                        IntPtr resBuf = Marshal.AllocHGlobal(resBufSize);

                        // A non-zero return shows the SDK's error text, releases the buffer and
                        // sends nothing to the driver.
                        int ret = PosSdkApis.get_command(printId, reqBuf, iReqSize, "", resBuf, resBufSize);
                        if (ret != 0)
                        {
                            showMsgOnStatusBar(ret);
                            Marshal.FreeHGlobal(resBuf);
                            return;
                        }

                        // The buffer is read as a null-terminated ANSI string before FreeHGlobal.
                        // Reading it after the free would touch released memory.
                        string reqdata = Marshal.PtrToStringAnsi(resBuf);
                        Marshal.FreeHGlobal(resBuf);

                        //调用打印机驱动进行打印，调用驱动：58mm Series Printer
                        PosSdkApis.print_to_driver("58mm Series Printer", reqdata);
                    }

                }
            }
            catch (Exception ex)
            {
                logger.Error("PrintTicket printColor exception:" + ex.Message);
                MessageDialog.showDialog("提示信息", "系统异常，打印小票失败!");
            }
        }

        private static string JsonText(string value)
        {
            string quoted = JsonConvert.ToString(value ?? "");
            return quoted.Substring(1, quoted.Length - 2);
        }


        /// <summary>
        /// Turns an SDK error number into its message through get_error_msg and shows it in a
        /// dialog. Any exception on the way is ignored.
        /// </summary>
        public static void showMsgOnStatusBar(int errorNo)
        {
            try
            {
                string msg = Marshal.PtrToStringAnsi(PosSdkApis.get_error_msg(errorNo));
                MessageDialog.showDialog("提示信息", msg);
            }
            catch (Exception ex)
            {
            }

        }


        /// <summary>
        /// 退货打印
        /// </summary>
        /// <param name="cashierId"></param>
        public static string returnPrintTemp(string cashierId, List<ReturnItem> itemList, string sumMoney, string subtractMoney,
                               string receivedMoney, string changeMoney, List<PayItem> payList,
                               string returnId, string phoneNum, string[] party, string isYd, string qhrq)
        {
            // The cashierId and phoneNum arguments are overwritten from the login state, so the
            // values passed in are never printed.
            cashierId = UserLoginModel.USER_LOGIN_ID == null ? "" : UserLoginModel.USER_LOGIN_ID;
            phoneNum = UserLoginModel.PRINT_TEL == null ? "" : UserLoginModel.PRINT_TEL;
            // Sums the positive realPay of every item. It is printed negated as the subtotal,
            // since this is a refund.
            double amount = 0;
            StringBuilder sb = new StringBuilder();
            sb.Append("  " + productStoreName + "\r\n");
            sb.Append("  收银员:" + cashierId + "          秤号:" + scaleId + "\r\n");
            sb.Append("  --------------销售--------------\r\n");
            sb.Append("  品名          编码       \r\n");
            sb.Append("      单价    数量/重量      金额  \r\n");
            sb.Append("  --------------------------------\r\n");
            for (int i = 0; i < itemList.Count; i++)
            {

                sb.Append("  " + itemList[i].productName);
                // Pads names shorter than 6 characters with two spaces per missing character,
                // because a CJK character takes two columns. A 4-character name gets 4 spaces;
                // names of 6 or more get none.
                if (itemList[i].productName.Length < 6)
                {
                    for (int j = 0; j < 6 - itemList[i].productName.Length; j++)
                    {
                        sb.Append("  ");//中文字符两个空格
                    }
                }

                sb.Append("  " + itemList[i].productId + "\r\n");
                sb.Append("  ");

                // Right-aligns the unformatted price in 8 columns. For example, "12.5" gets 4
                // leading spaces.
                if (itemList[i].price.ToString().Length < 8)
                {
                    for (int a = 0; a < 8 - itemList[i].price.ToString().Length; a++)
                    {
                        sb.Append(" ");
                    }
                    sb.Append(itemList[i].price);
                }
                else
                {
                    sb.Append(itemList[i].price);
                }
                sb.Append("      ");
                if (itemList[i].saleNum.ToString().Length < 8)
                {
                    for (int a = 0; a < 8 - itemList[i].saleNum.ToString().Length; a++)
                    {
                        sb.Append(" ");
                    }
                    sb.Append(itemList[i].saleNum);
                }
                else
                {
                    sb.Append(itemList[i].saleNum);
                }
                sb.Append("  ");
                // Padding is counted from realPay's own ToString, up to 7 columns. The printed
                // value is the negated F2 text, so realPay 12.5 gets 3 spaces and then "-12.50".
                if (itemList[i].realPay.ToString().Length < 8)
                {
                    for (int a = 0; a < 7 - itemList[i].realPay.ToString().Length; a++)
                    {
                        sb.Append(" ");
                    }
                    sb.Append(((Convert.ToDouble(itemList[i].realPay)) * (-1)).ToString("F2") + "\r\n");
                }
                else
                    sb.Append(((Convert.ToDouble(itemList[i].realPay)) * (-1)).ToString("F2") + "\r\n");
                // proTare is nullable, and a null also passes the != 0 test, so HasValue is
                // needed. This tare line has no two-space margin.
                if (itemList[i].proTare != 0 && itemList[i].proTare.HasValue)
                {
                    sb.Append("已去皮重(kg)" + Convert.ToDecimal(itemList[i].proTare).ToString("F3") + "\r\n");
                }
                amount += Convert.ToDouble(itemList[i].realPay);
            }
            sb.Append("  --------------------------------\r\n");

            sb.Append("  品    项:");
            // Right-aligns the item count in 4 columns, so 3 items get 3 spaces. Unlike the sale
            // receipt, the count includes every line.
            if (itemList.Count.ToString().Length < 4)
            {
                for (int i = 0; i < 4 - itemList.Count.ToString().Length; i++)
                {
                    sb.Append(" ");
                }

            }
            sb.Append(itemList.Count.ToString() + "     小 计:");
            // The check uses sumMoney's length, but the padding is counted from the negated
            // subtotal. For example, amount 25.5 prints as "-25.50" after 2 spaces. sumMoney
            // itself is never printed.
            if (sumMoney.Length < 8)
            {
                for (int i = 0; i < 8 - (Convert.ToDouble(amount) * (-1)).ToString("F2").Length; i++)
                {
                    sb.Append(" ");
                }
            }
            sb.Append((amount * (-1)).ToString("F2") + "\r\n");


            // subtractMoney is printed exactly as passed in, right-aligned to 8 columns.
            sb.Append("  抹零金额:               ");
            if (subtractMoney.Length < 8)
            {
                for (int i = 0; i < 8 - subtractMoney.Length; i++)
                {
                    sb.Append(" ");
                }
            }
            sb.Append(subtractMoney + "\r\n");



            // A receivedMoney that doesn't convert to a number throws here. Nothing in this method
            // catches it, so it reaches the caller.
            sb.Append("  合计实退:               ");
            if (receivedMoney.Length < 8)
            {
                for (int i = 0; i < 8 - (Convert.ToDouble(receivedMoney) * (-1)).ToString("F2").Length; i++)
                {
                    sb.Append(" ");
                }
            }
            sb.Append((Convert.ToDouble(receivedMoney) * (-1)).ToString("F2") + "\r\n");

            sb.Append("  找零金额:               ");
            if (changeMoney.Length < 8)
            {
                for (int i = 0; i < 8 - changeMoney.Length; i++)
                {
                    sb.Append(" ");
                }
            }
            sb.Append(changeMoney + "\r\n");

            // Expects at least five entries: member number, total points, points this time,
            // discount ratio and discount amount. Each is right-aligned to 23 columns. A shorter
            // array throws, and longer values get no padding.
            if (party != null && party.Length > 0)
            {
                sb.Append("  ------------会员信息------------\r\n");
                sb.Append("  会员编号:");
                for (int i = 0; i < 23 - party[0].Length; i++)
                {
                    sb.Append(" ");
                }
                sb.Append(party[0] + "\r\n");
                sb.Append("  累计积分:");
                for (int i = 0; i < 23 - party[1].Length; i++)
                {
                    sb.Append(" ");
                }
                sb.Append(party[1] + "\r\n");
                sb.Append("  本次积分:");
                for (int i = 0; i < 23 - party[2].Length; i++)
                {
                    sb.Append(" ");
                }
                sb.Append(party[2] + "\r\n");
                sb.Append("  折扣比例:");
                for (int i = 0; i < 23 - party[3].Length; i++)
                {
                    sb.Append(" ");
                }
                sb.Append(party[3] + "\r\n");
                sb.Append("  优惠金额:");
                for (int i = 0; i < 23 - party[4].Length; i++)
                {
                    sb.Append(" ");
                }
                sb.Append(party[4] + "\r\n");
            }

            sb.Append("  ------------支付明细------------\r\n");
            for (int j = 0; j < payList.Count; j++)
            {
                // Refund payments print the negated maxAmount. Unlike the sale receipt,
                // changeAmount is not subtracted.
                string amountpay = (Convert.ToDouble(payList[j].maxAmount) * (-1)).ToString("F2");

                if (payList[j].statusId.Equals("PMNT_RECEIVED"))//已收的金额
                {
                    sb.Append("  ");
                    // Short method names are padded two spaces per missing character up to 6. A
                    // longer name ends its line, so its amount starts on the next line.
                    if (payList[j].payMethod.Length < 6)
                    {
                        sb.Append(payList[j].payMethod);
                        for (int i = 0; i < 6 - payList[j].payMethod.Length; i++)
                        {
                            sb.Append("  ");
                        }
                    }
                    else
                    {
                        sb.Append(payList[j].payMethod + "\r\n");
                    }
                    if (amountpay.Length < 8)
                    {
                        for (int i = 0; i < 8 - amountpay.Length; i++)
                        {
                            sb.Append(" ");
                        }
                        sb.Append(amountpay + "\r\n");
                    }
                    else
                        sb.Append(amountpay + "\r\n");

                }

            }

            sb.Append("  --------------------------------\r\n");
            sb.Append("  流水编号:" + returnId + "\r\n");
            sb.Append("  打印时间:" + System.DateTime.Now.Year + "-" + System.DateTime.Now.Month + "-" + System.DateTime.Now.Day + " " + System.DateTime.Now.ToLongTimeString() + "\r\n");
            sb.Append("  客服电话:" + phoneNum + "\r\n");
            // When isYd is "yes", adds a block for the cancelled reservation. returnId serves as
            // the reservation number and qhrq as the pickup date.
            if (isYd == "yes")
            {
                sb.Append("  --------------------------------\r\n");
                sb.Append("  预定单号:"+returnId+"\r\n");
                sb.Append("  取货日期:" + qhrq + "\r\n");
                sb.Append("  取货门店:" + productStoreName + "\r\n");
                sb.Append("  --------------------------------\r\n");
                sb.Append("  该笔订单已取消"); 
            }
            sb.Append(" \r\n");
            sb.Append(" \r\n");
            sb.Append(" \r\n");
            sb.Append(" \r\n");
            sb.Append(" \r\n");
            sb.Append(" \r\n");
            sb.Append(" \r\n");
            sb.Append(" \r\n");
            // The text is only returned, not sent to a printer here. Only the paper-feed command
            // below goes to the device.
            string returnStr = sb.ToString();
            BeginPrint(8);//发送走纸指令
            return returnStr;
        }
        /// <summary>
        /// 盘点票打印
        /// </summary>
        /// <param name="store"></param>
        public static string StocktakingPrintTemp(string store, string Cashier, List<StocktakingItem> stockList, string stocktakingId,string inventroyDate)
        {
            // The store code comes from the storeId field, and inventroyDate is printed as the
            // business date. The count time is the current clock, formatted with a fixed 24-hour
            // pattern.
            StringBuilder sb = new StringBuilder();
            //系统当前时间
            string btntime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            sb.Append("  " + store + "\r\n");
            sb.Append("  门店编码:" + storeId + "\r\n");
            sb.Append("  业务日期:" + inventroyDate + "\r\n");
            sb.Append("  盘点时间:" + btntime + "\r\n");
            sb.Append("  盘点人员:" + Cashier + "\r\n");
            sb.Append("  ------------商品明细-----------\r\n");
            sb.Append("     商品       数量       金额    \r\n");
            sb.Append("  --------------------------------\r\n");
            // An empty list prints eight blank lines where the item rows would be.
            if (stockList.Count > 0)
            {
                for (int i = 0; i < (stockList.Count); i++)
                {
                    byte[] bytename = System.Text.Encoding.Default.GetBytes(stockList[i].commodityName);
                    // Quantity padding uses the byte length under the system ANSI code page. For
                    // example, "1.500" is 5 bytes and gets 3 spaces. Over 8 bytes gets one space,
                    // and exactly 8 gets none.
                    byte[] bytepice = System.Text.Encoding.Default.GetBytes(stockList[i].piecemeal.GetValueOrDefault().ToString("F3"));
                    byte[] bytecost = System.Text.Encoding.Default.GetBytes(stockList[i].firmOfferMoney.GetValueOrDefault().ToString("F2"));
                    sb.Append("    " + stockList[i].commodityName + "\r\n");
                    sb.Append("    " + stockList[i].commodityCode + "   ");
                    sb.Append("    " + stockList[i].piecemeal.GetValueOrDefault().ToString("F3"));
                    if (bytepice.Length > 8)
                    {
                        sb.Append(" ");
                    }
                    else
                    {
                        for (int j = 0; j < (8 - bytepice.Length); j++)
                        {
                            sb.Append(" ");
                        }
                    }
                    sb.Append("  " + stockList[i].firmOfferMoney.GetValueOrDefault().ToString("F2") + "\r\n");
                }
            }
            else
            {
                sb.Append(" \r\n");
                sb.Append(" \r\n");
                sb.Append(" \r\n");
                sb.Append(" \r\n");
                sb.Append(" \r\n");
                sb.Append(" \r\n");
                sb.Append(" \r\n");
                sb.Append(" \r\n");
            }
            sb.Append("  --------------------------------\r\n");
            // Sum skips null amounts, and an empty list totals 0.00. A null stockList throws at
            // Count before reaching here.
            string sum  = Convert.ToDecimal(stockList.Sum(t=>t.firmOfferMoney)).ToString("F2");
            
            sb.Append("  盘点商品:             " + stockList.Count().ToString() + " 个\r\n");
            sb.Append("  盘点金额:             " + sum + "\r\n");
            sb.Append(" \r\n");
            sb.Append(" \r\n");
            sb.Append(" \r\n");
            sb.Append(" \r\n");
            sb.Append(" \r\n");
            sb.Append(" \r\n");
            sb.Append(" \r\n");
            sb.Append(" \r\n");
            string returnStr = sb.ToString();
            return returnStr;
        }

        /// <summary>
        /// 新的盘点小票打印
        /// </summary>
        /// <param name="store"></param>
        /// <param name="Cashier"></param>
        /// <param name="stockList"></param>
        /// <param name="stocktakingId"></param>
        /// <param name="inventroyDate"></param>
        ///<param name="storeId"></param>
        /// <param name="postingDate"></param>
        public static void NewStocktakingPrint(string store, string Cashier, List<StocktakingItem> stockList, string stocktakingId, string inventroyDate, string storeId, string postingDate)
        {
            // Sets paper and take-up directions before any text goes out. The title lines use 40
            // as the second argument of PrintTextByPaperWidth, while the separator and body use
            // 24.
            SetUSBPrinterDirection(0);//设置出纸方向：0顺向，1逆向
            SetTakeupMotorDirection(0);//设置收卷小票方向：0顺向，1逆向
            PrintTextByPaperWidth("  \r\n", 40, 60);
            PrintTextByPaperWidth("  --------------------------------\r\n", 24, 60);
            PrintTextByPaperWidth("       盘点数据\r\n", 40, 60);
            string strtemp = NewStocktakingPrintTemp(store, Cashier, stockList, stocktakingId,inventroyDate,storeId,postingDate);
           
            // Only a return of 0xf0 counts as accepted. Any other value shows a
            // contact-administrator message and logs the code, without querying the print status.
            int temp = PrintTextByPaperWidth(strtemp, 24, 60);//返回状态值
            if (temp == 0xf0)//设置成功
            {
                int status = BeginPrint(0);//获取打印状态
                //可以打印的状态，240为打印正常结束，255为小票打印机状态,取消打印的状态：1，2，3，4，5，6，7
                if (status == 0xf0 || status == 0xff)
                {
                    // The log lines use the serialNum field, the sale's serial, rather than
                    // stocktakingId.
                    logger.Info("盘点打印,订单号为" + serialNum + "打印状态为:" + status.ToString());
                    BeginPrint(8);//发送走纸指令
                }
                else
                {
                    // The failure log records both the print status and the earlier return code,
                    // so either step can be traced.
                    logger.Error("PrintTicket printTicket exception:盘点打印小票失败,订单号为" + serialNum + "打印状态为:" + status.ToString() + "," + temp.ToString());
                    MessageDialog.showDialog("提示信息", "打印小票失败，请先检查是否正确安装打印机驱动，后退出程序，重新登录！");
                }
            }
            else
            {
                MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息");
                logger.Error("PrintTicket NewStocktakingPrint 设置状态为:" + temp.ToString());
            }
 
        }


        /// <summary>
        /// 盘点票打印
        /// </summary>
        /// <param name="store"></param>
        public static string NewStocktakingPrintTemp(string store, string Cashier, List<StocktakingItem> stockList, string stocktakingId, string inventroyDate, string storeId, string postingDate)
        {
            // Same layout as StocktakingPrintTemp, with these differences. The storeId parameter
            // replaces the field, and postingDate is the business date while inventroyDate is the
            // count date. It also adds the serial number, print time and a signature line for the
            // counter and the checker.
            StringBuilder sb = new StringBuilder();
            //系统当前时间
            string btntime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");


             
            sb.Append("  " + store + "\r\n");
            sb.Append("  门店编码:" + storeId + "\r\n");
            sb.Append("  业务日期:" + postingDate + "\r\n");
            sb.Append("  盘点日期:" + inventroyDate + "\r\n");
            sb.Append("  盘点人员:" + Cashier + "\r\n");
            sb.Append("  ------------商品明细-----------\r\n");
            sb.Append("     商品       数量       金额    \r\n");
            sb.Append("  --------------------------------\r\n");
            if (stockList.Count > 0)
            {
                for (int i = 0; i < (stockList.Count); i++)
                {
                    byte[] bytename = System.Text.Encoding.Default.GetBytes(stockList[i].commodityName);
                    // Same byte-length padding as the older template. For example, "12.250" is 6
                    // bytes and gets 2 spaces before the amount.
                    byte[] bytepice = System.Text.Encoding.Default.GetBytes(stockList[i].piecemeal.GetValueOrDefault().ToString("F3"));
                    byte[] bytecost = System.Text.Encoding.Default.GetBytes(stockList[i].firmOfferMoney.GetValueOrDefault().ToString("F2"));
                    sb.Append("    " + stockList[i].commodityName + "\r\n");
                    sb.Append("    " + stockList[i].commodityCode + "   ");
                    sb.Append("    " + stockList[i].piecemeal.GetValueOrDefault().ToString("F3"));
                    if (bytepice.Length > 8)
                    {
                        sb.Append(" ");
                    }
                    else
                    {
                        for (int j = 0; j < (8 - bytepice.Length); j++)
                        {
                            sb.Append(" ");
                        }
                    }
                    sb.Append("  " + stockList[i].firmOfferMoney.GetValueOrDefault().ToString("F2") + "\r\n");
                }
            }
            else
            {
                sb.Append(" \r\n");
                sb.Append(" \r\n");
                sb.Append(" \r\n");
                sb.Append(" \r\n");
                sb.Append(" \r\n");
                sb.Append(" \r\n");
                sb.Append(" \r\n");
                sb.Append(" \r\n");
            }
            sb.Append("  --------------------------------\r\n");
            // Nulls are skipped and an empty list gives "0.00". This total appears as the summed
            // amount line.
            string sum = Convert.ToDecimal(stockList.Sum(t => t.firmOfferMoney)).ToString("F2");

            sb.Append("  盘点商品:             " + stockList.Count().ToString() + " 个\r\n");
            sb.Append("  合计金额:             " + sum + "\r\n");
            sb.Append("  流水编号:" + stocktakingId + "\r\n");
            sb.Append("  打印时间:" + btntime + "\r\n");
            sb.Append("\r\n");
            sb.Append("  盘点人:         核对人：        \r\n");           
            sb.Append(" \r\n");
            sb.Append(" \r\n");
            sb.Append(" \r\n");
            sb.Append(" \r\n");
            sb.Append(" \r\n");
            sb.Append(" \r\n");
            sb.Append(" \r\n");
            sb.Append(" \r\n");
            string returnStr = sb.ToString();
            return returnStr;
        }
    }
}
