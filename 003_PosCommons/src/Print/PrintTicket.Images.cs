/*
 * The sale state the receipt methods read (set by the caller before printing: the current sale's
 * items, payments, totals, member data and store texts) and the helpers they share: receipt
 * language, seasoning ratio and condiment amounts, barcode/QR images sent through PrintBitmapFile,
 * and the takeaway print record.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using PosCommons.CommonMethod;
using PosCommons.Database;
using PosCommons.Model.ProductModel;
using ZXing;
using ZXing.Common;

namespace PosCommons.Print
{
    public partial class PrintTicket
    {
        [DllImport("pos_ad_dll.dll", CharSet = CharSet.Ansi,
       CallingConvention = CallingConvention.StdCall, EntryPoint = "PrintBitmapFile")]
        private static extern int PrintBitmapFileByPath(String path, int mode);

        public static int PrintBitmapFile(char[] path, int mode) => PrintBitmapFileByPath(new string(path), mode);

        #region 当前销售数据
        public static String storeId = "";
        public static String productStoreName = "";
        public static String scaleId = "";
        public static String cashierId = "";
        public static String phoneNum = "";
        public static String serialNum = "";
        public static String serialNo = "";
        public static String tbPrintName = "";
        public static String language = "";
        public static String brandName = "";
        public static String Yd = "";
        public static String takeTime = "";
        public static String memberLeftMoney = "";
        public static String changeMoney = "0";
        public static String shouldPayMoney = "0";
        public static String totalDisount = "0";
        public static String isPrintMaling = "0";
        public static String isPrintDiscount = "0";
        public static String isPrintRound = "0";
        public static String isPrintSale = "0";
        public static String printTitle = "";
        public static String printAdMessage = "";
        public static String printAdMessage1 = "";
        public static List<SaleItem> itemList = new List<SaleItem>();
        public static List<PayItem> payList = new List<PayItem>();
        /// <summary>
        /// 会员信息: 会员编号, 累计积分, 本次积分, 折扣比例, 优惠金额
        /// </summary>
        public static String[] party;
        /// <summary>
        /// 兑奖信息: awardsName, exchangeDeadline
        /// </summary>
        public static Dictionary<String, String> itemsDic = new Dictionary<string, string>();
        public static int seasoningRatio;
        public static List<ZYCondimentStandards> zYCondimentStandardsList = new List<ZYCondimentStandards>();
        #endregion

        /// <summary>
        /// 小票语言(pos.ini [System] language): "2" 中英文, "3" 繁体, 其他中文
        /// </summary>
        public static void getPosLanguage()
        {
            language = OperateIniFile.OperateIniFile.ReadIniData("System", "language", "1", ".\\pos.ini");
        }

        /// <summary>
        /// 门店放料比例(系统参数 SEASONING_RATIO, 克), 未设置为0
        /// </summary>
        public static String getSeasoningRatio()
        {
            String ratio = SystemCommon.getStringSystemParam("SEASONING_RATIO");
            return ratio == "" ? "0" : ratio;
        }

        /// <summary>
        /// 按商品、口味和重量取佐料标准, 去掉不放的佐料, 放入 zYCondimentStandardsList
        /// </summary>
        public static void getZYProductWeightRange(String productId, decimal weight, decimal times, String attrName4, String attrName3)
        {
            string sql = "SELECT CONDIMENT_NAME, USER_QUANTITY, USER_UNIT FROM ZY_CONDIMENT_STANDARDS WHERE PRODUCT_ID = @productId AND TASTE = @taste AND WEIGHT_BEGIN <= @weight AND WEIGHT_END >= @weight ORDER BY CONDIMENT_NAME";
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("productId", productId);
            dic.Add("taste", attrName4 ?? "");
            dic.Add("weight", weight);
            DataBase db = new DataBase();
            List<string> notPut = (attrName3 ?? "").Split(',').Where(s => s != "").ToList();
            zYCondimentStandardsList.AddRange(db.getModelList<ZYCondimentStandards>(sql, dic).Where(w => !notPut.Contains(w.CONDIMENT_NAME)));
        }

        /// <summary>
        /// 打印条形码(如会员兑奖码)
        /// </summary>
        public static void doNotPrintBarCode(String imgPath, String code)
        {
            printCodeImage(imgPath, code, BarcodeFormat.CODE_128, 300, 80);
        }

        /// <summary>
        /// 打印外卖单号条形码
        /// </summary>
        public static void doNotPrintTakeBarCode(String imgPath, String platOrderId)
        {
            printCodeImage(imgPath, platOrderId, BarcodeFormat.CODE_128, 300, 80);
        }

        /// <summary>
        /// 打印单号二维码
        /// </summary>
        public static void doNotPrintQrCode(String docId)
        {
            printCodeImage("zy\\QRCODE", docId, BarcodeFormat.QR_CODE, 200, 200);
        }

        /// <summary>
        /// 生成条码图片(单色BMP, 路径同 doNotPrintImg2)并打印
        /// </summary>
        private static void printCodeImage(String imgPath, String text, BarcodeFormat format, int width, int height)
        {
            try
            {
                delBitmap();
                imgPath = AppDomain.CurrentDomain.BaseDirectory + imgPath + ".bmp";
                Directory.CreateDirectory(Path.GetDirectoryName(imgPath));
                BarcodeWriter writer = new BarcodeWriter { Format = format, Options = new EncodingOptions { Width = width, Height = height, Margin = 1 } };
                Bitmap bitmap = writer.Write(text);
                Bitmap cloneBitmap = bitmap.Clone(new Rectangle(0, 0, bitmap.Width, bitmap.Height), PixelFormat.Format1bppIndexed);
                cloneBitmap.Save(imgPath, ImageFormat.Bmp);
                bitmap.Dispose();
                cloneBitmap.Dispose();
                imgPath = imgPath.Replace("\\", "\\\\");
                doPrint(7, imgPath);
            }
            catch (Exception e)
            {
                logger.Error("打印条码 printCodeImage catch:" + e.ToString());
            }
        }

        /// <summary>
        /// 删除生成的条码图片
        /// </summary>
        public static void delBitmap()
        {
            foreach (string name in new string[] { "zy\\CRM", "zy\\TAKE", "zalriza\\TAKE", "zy\\QRCODE" })
            {
                string path = AppDomain.CurrentDomain.BaseDirectory + name + ".bmp";
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
        }

        /// <summary>
        /// 生成二维码图片
        /// </summary>
        public static Bitmap QRCodeSave(String text)
        {
            BarcodeWriter writer = new BarcodeWriter { Format = BarcodeFormat.QR_CODE, Options = new EncodingOptions { Width = 200, Height = 200, Margin = 1 } };
            return writer.Write(text);
        }

        /// <summary>
        /// 缩放图片
        /// </summary>
        public static Bitmap CreateThumbnail(Image image, int width, int height)
        {
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.InterpolationMode = InterpolationMode.NearestNeighbor;
                g.DrawImage(image, 0, 0, width, height);
            }
            return bitmap;
        }

        /// <summary>
        /// 记录外卖单打印次数
        /// </summary>
        public static void printWaiMai(String platOrderId, String platform)
        {
            OnLinePrintWaiMai(platOrderId, platform, "", "");
        }
    }
}
