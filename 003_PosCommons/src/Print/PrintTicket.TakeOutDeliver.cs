/*
 * Sends a delivery slip for one takeaway order, line by line, to a native thermal-printer library,
 * then starts the print job. The single public method reads order fields from a dictionary, builds
 * text blocks in a fixed order (heading, shop, delivery time, times and order number, remarks and
 * invoice, address and contacts, item table, fees and discounts, totals), and sends each block
 * through PrintTextByPaperWidth. Only the return code of the last text call and of BeginPrint
 * decide success. A static isPrint flag makes overlapping calls wait up to sixty seconds for a
 * running job before starting their own. Any exception is caught and logged, and the flag is
 * cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NLog;
using PosCommons.CommonMethod;
using PosCommons.UI;
using System.Text.RegularExpressions;
using System.IO.Ports;
using System.Runtime.InteropServices;

namespace PosCommons.Print
{
    /// <summary>
    /// Has only static members: native entry points from pos_ad_dll.dll, a logger, and the isPrint
    /// flag shared by every call to the print method.
    /// </summary>
    public partial class PrintTicket
    {
        /// <summary>
        /// Sends one block of text, which may hold several CRLF-separated lines, using the given
        /// FontSize and PaperWidth. This file always passes 60 as the width and uses 40 for large
        /// lines and 24 for small ones. The code compares the returned int with 240 only for the
        /// final call.
        /// </summary>
        [DllImport("pos_ad_dll.dll", CharSet = CharSet.Ansi,
       CallingConvention = CallingConvention.StdCall, EntryPoint = "PrintTextByPaperWidth")]
        public static extern int PrintTextByPaperWidth(String str, int FontSize,int PaperWidth);

        /// <summary>
        /// Set once at the start of every print along with the takeup motor direction and contrast,
        /// and their results are not read.
        /// </summary>
        [DllImport("pos_ad_dll.dll", CharSet = CharSet.Ansi,
          CallingConvention = CallingConvention.StdCall, EntryPoint = "SetUSBPrinterDirection")]
        public static extern int SetUSBPrinterDirection(int Direction);

        [DllImport("pos_ad_dll.dll", CharSet = CharSet.Ansi,
          CallingConvention = CallingConvention.StdCall, EntryPoint = "SetTakeupMotorDirection")]
        public static extern int SetTakeupMotorDirection(int Direction);

        [DllImport("pos_ad_dll.dll", CharSet = CharSet.Ansi,
       CallingConvention = CallingConvention.StdCall, EntryPoint = "SetPrintContrast")]
        public static extern int SetPrintContrast(int Contrast);

        /// <summary>
        /// Called with 0 and then, only if that call returned 240, with 8.
        /// </summary>
        [DllImport("pos_ad_dll.dll", CharSet = CharSet.Ansi,
       CallingConvention = CallingConvention.StdCall, EntryPoint = "BeginPrint")]
        public static extern int BeginPrint(int PrintType);

        private static Logger logger = LogManager.GetCurrentClassLogger();

        public static String sumMoney;
        public static String subtractMoney;
        public static String receivedMoney;

        /// <summary>
        /// Shared by all callers, and claimed through ClaimPrinter. It is set just before
        /// BeginPrint is attempted and cleared after every start attempt, after the sixty-second
        /// wait runs out, or in the catch block.
        /// </summary>
        private static bool isPrint;

        private static readonly object printLock = new object();

        /// <summary>
        /// Reads keys from orderHeaderAndUser with the dictionary indexer. Any key other than
        /// BUYER_MOBILE and BUYER_TELEPHONE that is missing throws KeyNotFoundException, which the
        /// catch at the end logs; no message box appears. sumMoney, subtractMoney and receivedMoney
        /// here are the parameters. Only sumMoney is printed.
        /// </summary>
        public static void printTakeOutDeliverTicket(Dictionary<String, Object> orderHeaderAndUser, List<Dictionary<String, Object>> orderItemList, List<Dictionary<String, Object>> orderDiscountList, String sumMoney, String subtractMoney, String receivedMoney)
        {
            lock (printLock)
            {
            try
            {
                // Printer setup runs before any text, so every slip gets the same direction and
                // contrast.
                SetUSBPrinterDirection(0);
                SetTakeupMotorDirection(0);
                SetPrintContrast(5);
                String Platform = StringUtil.toString(orderHeaderAndUser["PLATFORM"]);
                String PoiName = StringUtil.toString(orderHeaderAndUser["POI_NAME"]);
                String OrderIndex = StringUtil.toString(orderHeaderAndUser["ORDER_INDEX"]);
                String ExpectSendTime = StringUtil.toString(orderHeaderAndUser["EXPECT_SEND_TIME"]);
                String OrderStartTime = StringUtil.toString(orderHeaderAndUser["ORDER_START_TIME"]);
                String OrderFromRemark = StringUtil.toString(orderHeaderAndUser["ORDER_BUYER_REMARK"]);
                String IsFavorite = StringUtil.toString(orderHeaderAndUser["IS_FAVORITE"]);
                String BuyerName = StringUtil.toString(orderHeaderAndUser["BUYER_FULL_NAME"]);
                // These two contact keys are optional. When absent they stay empty and print as
                // blank indented lines.
                String Mobile = "";
                if (orderHeaderAndUser.ContainsKey("BUYER_MOBILE"))
                    Mobile = StringUtil.toString(orderHeaderAndUser["BUYER_MOBILE"]);
                String Phone = "";
                if (orderHeaderAndUser.ContainsKey("BUYER_TELEPHONE"))
                    Phone = StringUtil.toString(orderHeaderAndUser["BUYER_TELEPHONE"]);
                String Provice = StringUtil.toString(orderHeaderAndUser["PROVINCE"]);
                String City = StringUtil.toString(orderHeaderAndUser["CITY"]);
                String District = StringUtil.toString(orderHeaderAndUser["DISTRICT"]);
                String Address = StringUtil.toString(orderHeaderAndUser["BUYER_FULL_ADDRESS"]);
                String AgingType = StringUtil.toString(orderHeaderAndUser["ORDER_AGING_TYPE"]);
                String INVOICE_TITLE = StringUtil.toString(orderHeaderAndUser["ORDER_INVOICE_TITLE"]);
                String INVOICE_CONTENT = StringUtil.toString(orderHeaderAndUser["ORDER_INVOICE_CONTENT"]);
                String TABLE_NAME = StringUtil.toString(orderHeaderAndUser["TABLE_NAME"]);
                String SendTime = String.IsNullOrEmpty(StringUtil.toString(orderHeaderAndUser["ORDER_PRE_DELIVERY_TIME"])) ? "" : StringUtil.toString(orderHeaderAndUser["ORDER_PRE_DELIVERY_TIME"]);
                String OrderPayType = StringUtil.toString(orderHeaderAndUser["ORDER_PAY_TYPE"]);
                String platOrderId = StringUtil.toString(orderHeaderAndUser["PLAT_ORDER_ID"]);

                // Only the exact value "1" means cash on delivery. Any other value, including
                // empty, is printed as online payment.
                if (OrderPayType.Equals("1"))
                {
                    OrderPayType = "货到付款";
                }
                else
                {
                    OrderPayType = "在线支付";
                }

                // Collects the favourite-shop line, the remark lines and the invoice lines into
                // one block. That block is printed in large font after the order-number section.
                StringBuilder sbOrderFromRemark = new StringBuilder();
                // Province, city, district and street are joined with no separator before
                // wrapping.
                Address = Provice + City + District + Address;
                if (!String.IsNullOrEmpty(IsFavorite))
                {
                    IsFavorite = "收藏门店:" + IsFavorite;
                    sbOrderFromRemark.Append("  " + IsFavorite + "\r\n");
                }
                // An empty remark still prints the label, followed by an extra blank line.
                if (String.IsNullOrEmpty(OrderFromRemark))
                {
                    OrderFromRemark = "备注:\r\n";
                    sbOrderFromRemark.Append("  " + OrderFromRemark + "\r\n");

                }
                else
                {
                    OrderFromRemark = "备注:" + OrderFromRemark;
                    // Line breaks are removed so each 10-character chunk becomes exactly one
                    // printed line.
                    OrderFromRemark = Regex.Replace(OrderFromRemark, @"[\r\n]", "");
                    // Ceiling division into 10-character lines. For example, the 3-character label
                    // plus a 22-character remark gives 25 characters: 25/10 = 2 with remainder 5,
                    // so count is 3 and the lines hold 10, 10 and 5 characters.
                    int count = OrderFromRemark.Length / 10;
                    if (OrderFromRemark.Length % 10 > 0)
                    {
                        count++;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        sbOrderFromRemark.Append("  " + new string(OrderFromRemark.Skip(i * 10).Take(10).ToArray()) + "\r\n");
                    }
                }

                // When the invoice title is empty, nothing is added. Otherwise it is labelled and
                // wrapped every 10 characters, the same way as the remark.
                if (String.IsNullOrEmpty(INVOICE_TITLE))
                {

                }
                else
                {
                    INVOICE_TITLE = "发票:" + INVOICE_TITLE;
                    INVOICE_TITLE = Regex.Replace(INVOICE_TITLE, @"[\r\n]", "");
                    int count = INVOICE_TITLE.Length / 10;
                    if (INVOICE_TITLE.Length % 10 > 0)
                    {
                        count++;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        sbOrderFromRemark.Append("  " + new string(INVOICE_TITLE.Skip(i * 10).Take(10).ToArray()) + "\r\n");
                    }
                }
                // The tax number follows the same rule: skipped when empty, otherwise labelled and
                // wrapped at 10 characters.
                if (String.IsNullOrEmpty(INVOICE_CONTENT))
                {

                }
                else
                {
                    INVOICE_CONTENT = "税号:" + INVOICE_CONTENT;
                    INVOICE_CONTENT = Regex.Replace(INVOICE_CONTENT, @"[\r\n]", "");
                    int count = INVOICE_CONTENT.Length / 10;
                    if (INVOICE_CONTENT.Length % 10 > 0)
                    {
                        count++;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        sbOrderFromRemark.Append("  " + new string(INVOICE_CONTENT.Skip(i * 10).Take(10).ToArray()) + "\r\n");
                    }
                }

                StringBuilder sb11 = new StringBuilder();      

                PrintTextByPaperWidth("  给配送\r\n", 40,60);
                PrintTextByPaperWidth("  --------------------------------\r\n", 24,60);
                // The Koubei platform check comes before the aging type, so Koubei orders always
                // get the Koubei heading whatever ORDER_AGING_TYPE holds.
                if(Platform =="口碑")
                {
                    PrintTextByPaperWidth("  **  #" + OrderIndex + Platform + "点餐**\r\n", 40,60);

                }else if(AgingType!=null && AgingType !="")
                {
                    // ZITI prints the dine-in heading plus a table-number line. WAIDAI prints the
                    // pickup heading. Any other non-empty value prints the plain heading. An empty
                    // value falls through to the takeaway heading.
                    if (AgingType == "ZITI")
                    {
                        PrintTextByPaperWidth("  **  #"+ OrderIndex + Platform + "堂食**\r\n",40, 60);
                        PrintTextByPaperWidth(@"  台号:" + TABLE_NAME + "\r\n", 40, 60);
                    }
                    else if (AgingType == "WAIDAI")
                    {
                        PrintTextByPaperWidth("  **  #"+ OrderIndex + Platform + "自提**\r\n",40, 60);
                    }
                    else
                    {
                        PrintTextByPaperWidth("  **  #"+ OrderIndex + Platform + "**\r\n",40, 60);
                    }
                }
                else
                {
                    PrintTextByPaperWidth("  **  #"+ OrderIndex + Platform + "外卖**\r\n",40, 60);
                }
                
                PrintTextByPaperWidth("     **" + PoiName + "**\r\n", 24,60); 
                PrintTextByPaperWidth("   \r\n", 40,60);
                // With no pre-delivery time, the slip asks for immediate delivery. Otherwise the
                // time is printed in mid-size font between two large label lines.
                if (String.IsNullOrEmpty(SendTime) )
                {
                    PrintTextByPaperWidth("  期望立即送达！\r\n", 40,60); 
                }
                else
                {
                    PrintTextByPaperWidth("  期望于\r\n", 40,60);
                    PrintTextByPaperWidth("    " + SendTime + "\r\n", 28, 60);
                    PrintTextByPaperWidth("                 送达\r\n",40, 60);
                }

                PrintTextByPaperWidth("  --------------------------------\r\n",24, 60);
                PrintTextByPaperWidth("  下单时间:" + OrderStartTime + "\r\n",24, 60);
                // The print time comes from the local clock at the moment the slip is built, not
                // from the order data.
                PrintTextByPaperWidth("  打印时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n",24, 60);
                PrintTextByPaperWidth("  打印模式:手动接单打印小票\r\n",24, 60);
                PrintTextByPaperWidth("  订单号:" + platOrderId + "\r\n",24, 60);
                PrintTextByPaperWidth("  --------------------------------\r\n",24, 60);

                PrintTextByPaperWidth(sbOrderFromRemark.ToString(), 40,60);

                StringBuilder sb13 = new StringBuilder();
                sb13.Append("  -------------------------------\r\n");
    
                // Wraps the address at 10 characters. The loop prints full chunks while more than
                // 10 remain, and the final chunk of 1 to 10 characters is printed at 223. For
                // example, 23 characters print as 10, 10 and 3; exactly 20 print as 10 and 10.
                Address = Regex.Replace(Address, @"[\n\r]", "");
                if (Address.Length > 10)
                {
                    for (; Address.Length > 10; Address = Address.Substring(10))
                    {
                        sb13.Append("  " + Address.Substring(0, 10) + "\r\n");
                    }
                }
                if (Address.Length > 0)
                {
                    sb13.Append("  " + Address + "\r\n");
                }
                sb13.Append("  " + Mobile + "\r\n");
                sb13.Append("  " + Phone + "\r\n");
                sb13.Append("  " + BuyerName + "\r\n");
                sb13.Append("  -------------------------------\r\n");
                PrintTextByPaperWidth(sb13.ToString(), 40, 60);
        
                StringBuilder sb2 = new StringBuilder();
       
                sb2.Append(" \r\n");
                sb2.Append("  ********************************\r\n");
     
                sb2.Append("  --------------------------------\r\n");

                sb2.Append("      品名    数量/重量      金额  \r\n");
   
                sb2.Append("  --------------------------------\r\n");
                PrintTextByPaperWidth(sb2.ToString(), 24, 60);
          
                StringBuilder sbdetail = new StringBuilder();
              
                // Each item prints its name and property wrapped at 10 characters, with the unit
                // after the last chunk. Under the name go a 15-space indent, the quantity
                // right-aligned in a field of 6 after an asterisk, 3 spaces, and the line amount
                // right-aligned in 8 characters.
                foreach (Dictionary<String, Object> dicFood in orderItemList)
                {
                    String dicFoodName = dicFood["SKU_NAME"].ToString() + (dicFood["FOOD_PROPERTY"] == null ? "" : dicFood["FOOD_PROPERTY"].ToString());//name
                    String dicFoodUnit = dicFood["UNIT"] == null ? "" : dicFood["UNIT"].ToString();
                    if (dicFoodName.Length > 10)
                    {
                        for (; dicFoodName.Length > 10; dicFoodName = dicFoodName.Substring(10))
                        {
                            sbdetail.Append("  " + dicFoodName.Substring(0, 10) + "\r\n");
                        }
                    }
                    // An empty name and property produces no name line and no 15-space indent, so
                    // the quantity starts at the left margin.
                    if (dicFoodName.Length > 0)
                    {
                        sbdetail.Append("  " + dicFoodName + "  " + dicFoodUnit + "\r\n");
                     
                        sbdetail.Append("               ");
                    }
                    String QUANTITY = StringUtil.toString(dicFood["QUANTITY"]);
                    // Pads so that the quantity text occupies 6 characters. For example, "2" gets
                    // 5 spaces and then "*2". Values of 6 or more characters are written unpadded
                    // and push the amount column right.
                    if (QUANTITY.Length < 6)
                    {
                        for (int i = 0; i < 6 - QUANTITY.Length; i++)
                        {
                            sbdetail.Append(" ");
                        }
                        sbdetail.Append("*" + QUANTITY);
                    }
                    else
                    {
                        sbdetail.Append("*" + QUANTITY);
                    }

                    sbdetail.Append("   ");
              
                    // The amount is computed here as price times quantity, not read from the
                    // order. For example, 12.5 × 2 gives "25.00", which is 5 characters and gets 3
                    // leading spaces. A non-numeric PRICE or QUANTITY throws FormatException. The
                    // blocks already sent remain, and BeginPrint is never reached.
                    String dicFoodMoney = (System.Convert.ToDouble(dicFood["PRICE"]) * System.Convert.ToDouble(dicFood["QUANTITY"])).ToString("F2");
                    //对齐
                    if (dicFoodMoney.Length < 8)
                    {

                        for (int i = 0; i < 8 - dicFoodMoney.Length; i++)
                        {
                            sbdetail.Append(" ");
                        }
                        sbdetail.Append(dicFoodMoney);
                    }
                    else
                    {
                        sbdetail.Append(dicFoodMoney);
                    }


                    sbdetail.Append(" \r\n");

                }
                PrintTextByPaperWidth(sbdetail.ToString(), 24,60);

                StringBuilder sb4 = new StringBuilder();
                sb4.Append("  ---------------其它-------------\r\n");
  
                sb4.Append("  \r\n");

                // The fee lines are added only when the value is non-empty and not the string "0".
                // Each amount is left-padded to 10 characters.
                if (UtilValidate.isNotEmpty(orderHeaderAndUser["ORDER_FREIGHT_MONEY"]) && !"0".Equals(orderHeaderAndUser["ORDER_FREIGHT_MONEY"]))
                {

                    sb4.Append("  配送费                " + StringUtil.toString(orderHeaderAndUser["ORDER_FREIGHT_MONEY"]).PadLeft(10, ' ') + "\r\n");
                }
                if (UtilValidate.isNotEmpty(orderHeaderAndUser["PACKAGING_MONEY"]) && !"0".Equals(orderHeaderAndUser["PACKAGING_MONEY"]))
                {
                    sb4.Append("  包装费                " + StringUtil.toString(orderHeaderAndUser["PACKAGING_MONEY"]).PadLeft(10, ' ') + "\r\n");
                }
                if (UtilValidate.isNotEmpty(orderDiscountList))
                {
                    foreach (Dictionary<String, Object> dicDiscount in orderDiscountList)
                    {
                        String discountCode = dicDiscount["DISCOUNT_CODE"].ToString();
                        String discountPrice = dicDiscount["DISCOUNT_PRICE"].ToString();
                        // How a discount code is laid out depends on its length. Up to 15
                        // characters, it is bracketed on one line and the price follows on that
                        // same line. From 16 to 30, the first 10 characters go on one line and the
                        // rest on the next, with the price after it. From 31 to 40, the split is
                        // the same but the price gets its own line. Over 40, the whole code is
                        // bracketed on one line and the price goes on the next.
                        if (!(discountCode.Length > 15))
                        {
                            sb4.Append("[" + StringUtil.toString(discountCode) + "]");
                        }
                        else if (discountCode.Length > 15 && !(discountCode.Length > 30))
                        {
                            string discountcode1 = discountCode;
                            string discountcode2 = discountcode1.Substring(0, 10);
                            string discountcode3 = discountCode.Substring(10, discountCode.ToString().Length - 10);
                            sb4.Append("[" + StringUtil.toString(discountcode2) + "\r\n");
                            sb4.Append("  " + StringUtil.toString(discountcode3) + "]");
                        }
                        else if (discountCode.Length > 30 && !(discountCode.Length > 40))
                        {
                            string discountcode1 = discountCode;
                            string discountcode2 = discountcode1.Substring(0, 10);
                            string discountcode3 = discountCode.Substring(10, discountCode.ToString().Length - 10);
                            sb4.Append("[" + StringUtil.toString(discountcode2) + "\r\n");
                            sb4.Append("  " + StringUtil.toString(discountcode3) + "]\r\n");
                        }
                        else
                        {
                            sb4.Append("[" + StringUtil.toString(discountCode) + "]\r\n");
                        }
                        // The discount price is left-padded to 5 characters and always ends the
                        // entry with a line break.
                        sb4.Append(StringUtil.toString(discountPrice).PadLeft(5, ' ') + "\r\n");
                    }
                }

                sb4.Append("  ********************************\r\n");
                PrintTextByPaperWidth(sb4.ToString(), 24,60);

                StringBuilder sb5 = new StringBuilder();
                // Right-aligns the goods total in large font. The loop adds one space for each
                // character q is short of 20, and a fixed 10 spaces follow. For example, sumMoney
                // "5" gives "5.00", so q is 19 characters and gets 1 pad space.
                String q = "          商品价格:" + System.Convert.ToDouble(sumMoney).ToString("F2");
                if (q.Length < 20)
                {
                    for (int i = 0; i < 20 - q.Length; i++)
                    {
                        sb5.Append(" ");
                    }

                }
                sb5.Append("          ");
                sb5.Append(q + "\r\n");

                PrintTextByPaperWidth(sb5.ToString(), 40,60);

                sb5 = new StringBuilder("");
              
                sb5.Append("    ");

                // sr1 is only used to measure length for padding. For example, the 6-character
                // online-payment label plus "36.5" is 10 characters, so 4 spaces are added before
                // the text that is actually printed, which is followed by the currency character.
                StringBuilder sr1 = new StringBuilder("(" + OrderPayType + ")" + StringUtil.toString(orderHeaderAndUser["ORDER_BUYER_PAYABLE_MONEY"]));
                
                if (sr1.Length < 14)
                {
                    for (int i = 0; i < 14 - sr1.Length; i++)
                    {
                        sb5.Append(" ");
                    }

                }

                sb5.Append("(" + OrderPayType + ")");
                sb5.Append(StringUtil.toString(orderHeaderAndUser["ORDER_BUYER_PAYABLE_MONEY"]) + "元\r\n");
                PrintTextByPaperWidth(sb5.ToString(), 40, 60);
                StringBuilder sb6 = new StringBuilder();
          
                // Six blank lines end the slip. Their send is the only text call whose return code
                // is kept, in n.
                sb6.Append(" \r\n");
                sb6.Append(" \r\n");
                sb6.Append(" \r\n");
                sb6.Append(" \r\n");
                sb6.Append(" \r\n");
                sb6.Append(" \r\n");
                int n = PrintTextByPaperWidth(sb6.ToString(), 40, 60);
                for (int j = 0; j < 60; j++)
                {
                    if (ClaimPrinter())
                    {
                        // Both the text send and BeginPrint(0) must return 240. Only then is
                        // BeginPrint(8) sent, and its result is not checked.
                        if (n == 240)
                        {                            
                            int nn = BeginPrint(0);
                            if (nn == 240)
                            {
                                isPrint = false;
                                BeginPrint(8);
                            }
                            else
                            {
                                // On a failed start the flag is cleared before the return. The log
                                // records both the start code and the last send code.
                                isPrint = false;
                                logger.Error("PrintTicket printTakeOutDeliverTicket：打印状态为:"+nn.ToString()+","+n.ToString());
                                MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息", MessageBoxButtons.OK);
                            }
                        }
                        else
                        {
                            isPrint = false;
                            MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息", MessageBoxButtons.OK);
                            logger.Error("PrintTicket printTakeOutDeliverTicket 设置状态为:"+n.ToString());
                        }
                        return;
                    }
                    Thread.Sleep(1000);
                }
                isPrint = false;
                logger.Error("PrintTicket printTakeOutDeliverTicket：等待打印超时");
                MessageUtil.ShowMessageBox("打印失败，请联系管理员！", "提示信息", MessageBoxButtons.OK);

            }
            catch (Exception e)
            {
                // Clears the shared flag so that a later call is not left waiting on a job that
                // failed with an exception.
                isPrint = false;
                logger.Error("PrintTicket printTakeOutDeliverTicket catch:" + e.ToString());
            }
            }
        }
        
    }
}
