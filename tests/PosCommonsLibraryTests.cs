/*
 * Calls the shared POS library directly. PrintTicket writes receipts and take-out tickets to the
 * file named by POS_PRINTER_FILE. DbDAL saves suspended orders, sales, returns and operation logs.
 * SyncData builds an upload of unsynced sales and marks it synced. Tests start with Paper or
 * RunFolder.Enter, make their ids unique with NewId and read results back with scalar queries
 * through DataBase. SaveSale's samePaymentTwice switch repeats the cash payment to make the save
 * fail. Boxes closes every modal window from a UI timer and records its text, so a box can be
 * asserted on instead of blocking the test.
 */
using PosCommons.CommonMethod;
using PosCommons.Database;
using PosCommons.Database.DAL;
using PosCommons.Model;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.ProductModel;
using PosCommons.Model.ReceiveModel;
using PosCommons.Model.ReturnModel;
using PosCommons.Model.UserModel;
using PosCommons.Print;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Sync = PosCommons.SyncData.SyncData;

namespace Tests
{
    /// <summary>
    /// PosCommons as the POS calls it: receipts through PrintTicket to the printer stand-in (the file named by
    /// POS_PRINTER_FILE), sales and returns saved by DbDAL, and SyncData's upload of unsynced sales.
    /// </summary>
    public class PosCommonsLibraryTests
    {
        static string NewId(string prefix)
        {
            // Takes 12 hex characters of a GUID, upper-cased, after the prefix. For example, "SA"
            // gives a 14-character id, so rows from other runs don't clash.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 12).ToUpper();
        }

        static object One(string sql, string id)
        {
            // @id is the only parameter, so every query passed here names its id as @id.
            return new DataBase().ExecuteScalar(sql, new[] { new SqlParameter("@id", id) });
        }

        /// <summary>A new printer paper: the lines the stand-in writes, without their line ends and trailing blanks.</summary>
        static string Paper()
        {
            RunFolder.Enter();
            string file = Path.Combine(Path.GetTempPath(), NewId("paper-") + ".txt");
            // Each call makes a new paper file, so a test reads only its own print.
            Environment.SetEnvironmentVariable("POS_PRINTER_FILE", file);
            return file;
        }

        static List<string> Lines(string file)
        {
            // Splits only on \n and trims trailing blanks, so a \r\n line end leaves no \r behind.
            return File.ReadAllText(file).Split('\n').Select(l => l.TrimEnd()).ToList();
        }

        /// <summary>
        /// A sale of 2 kg at 50 and 1 portion at 11.50, paid 20 in cash (with a Miya record) and 16.50 from the
        /// prepaid card 88881234 whose balance note is 100; it takes the suspended order pauseId away.
        /// </summary>
        static ReturnBaseModel SaveSale(string id, string pauseId, bool samePaymentTwice)
        {
            DateTime now = DateTime.Now;
            var header = new OrderHeaderModel { ORDER_ID = id, PRODUCT_STORE_ID = "9001", POSTING_DATE = DateTime.Today, IS_SYNC = "0", LAST_UPDATED_STAMP = now };
            var items = new List<OrderItemModel> {
                new OrderItemModel { ORDER_ID = id, ORDER_ITEM_SEQ_ID = "1", PRODUCT_ID = "10011", PRODUCT_NAME = "卤鸭脖", QUANTITY = 2m, UNIT_PRICE = 50m, BASE_PRICE = 100m, DISCOUNT_AMOUNT = 0m, ATTR_NAME1 = "0", IS_SYNC = "0" },
                new OrderItemModel { ORDER_ID = id, ORDER_ITEM_SEQ_ID = "2", PRODUCT_ID = "10003", PRODUCT_NAME = "夫妻肺片", QUANTITY = 1m, UNIT_PRICE = 11.5m, BASE_PRICE = 11.5m, DISCOUNT_AMOUNT = 0m, ATTR_NAME1 = "0", IS_SYNC = "0" } };
            // The cash 20 and the card 16.5 add up to the 36.5 the cash line should cover.
            var cash = new PaymentModel { PAYMENT_ID = id + "-1", ORDER_ID = id, PAYMENT_METHOD_TYPE_ID = "CASH", SHOULD_AMOUNT = 36.5m, MAX_AMOUNT = 20m, IS_SYNC = "0", LAST_UPDATED_STAMP = now };
            // PAY_NOTE 100 is the card balance that a later return raises: refunding 16.5 makes it
            // 116.5.
            var card = new PaymentModel { PAYMENT_ID = id + "-2", ORDER_ID = id, PAYMENT_METHOD_TYPE_ID = "PRE_CARD", EXT_PAYMENT_ID = "88881234", SHOULD_AMOUNT = 16.5m, MAX_AMOUNT = 16.5m, PAY_NOTE = "100", IS_SYNC = "0", LAST_UPDATED_STAMP = now };
            // When samePaymentTwice is set, the cash payment is listed twice with the same
            // PAYMENT_ID. A null pauseId means the sale takes no suspended order away.
            return new DbDAL().SaleDataInsert2(header, null, items,
                new List<OrderDiscout> { new OrderDiscout { DOC_ID = id, PRODUCT_PROMO_ID = "PR1", PROMO_AMOUNT = 2m } },
                new DeliveryHeaderModel { DOC_ID = id }, new List<DeliveryItemModel> { new DeliveryItemModel { DOC_ID = id, LINE_NO = 1 } },
                new List<PaymentModel> { cash, samePaymentTwice ? cash : card },
                new List<MiyaPaymentModel> { new MiyaPaymentModel { PAYMENT_ID = id + "-1", IS_SYNC = "0" } },
                new List<InventoryTransferModel> { new InventoryTransferModel { INVENTORY_TRANSFER_ID = id } }, pauseId);
        }

        static string SavePause()
        {
            string pauseId = NewId("P");
            // A flag of "S" means the suspended order was saved.
            Assert.Equal("S", new DbDAL().UpdatePauseData(pauseId, new PauseOrderHeader { PAUSE_ORDER_ID = pauseId },
                new List<PauseOrderItemModel> { new PauseOrderItemModel { PAUSE_ORDER_ID = pauseId } }).flag);
            return pauseId;
        }

        [Fact]
        public void SaleTicketPrintsItsLinesAndTheStoreSeasoningSlip()
        {
            // Paper also runs RunFolder.Enter before pointing the printer at a new file.
            string file = Paper();
            var db = new DataBase();
            string store = NewId("T");
            db.update("INSERT INTO PRODUCT_STORE (PRODUCT_STORE_ID, STORE_NAME, PRINT_TITLE, PRINT_AD, PRINT_AD1) VALUES (@id, N'测试门店', N'欢迎光临测试门店', '', '')",
                new Dictionary<string, object> { { "id", store } });
            // condiments of 夫妻肺片 (10003) per portion weight; 1 portion is weighed out in 0.333 shares of at most 0.4
            db.update("DELETE FROM ZY_CONDIMENT_STANDARDS WHERE PRODUCT_ID = '10003'");
            // Each row gives begin weight, end weight, condiment and quantity, spliced into the
            // VALUES list.
            foreach (string row in new[] { "0, 0.5, N'花椒', 2", "0, 0.5, N'香菜', 5", "0.5, 2, N'花椒', 4" })
            {
                db.update("INSERT INTO ZY_CONDIMENT_STANDARDS (PRODUCT_ID, TASTE, WEIGHT_BEGIN, WEIGHT_END, CONDIMENT_NAME, USER_QUANTITY, USER_UNIT) VALUES ('10003', N'微辣', " + row + ", 'g')");
            }
            // The stored row is reset to 0 first; the value for this print is then set to 400
            // through SystemCommon.
            db.update("DELETE FROM SYSTEM_PARAM WHERE PARAM_ID = '9999' AND PARAM_NAME = 'SEASONING_RATIO'");
            db.update("INSERT INTO SYSTEM_PARAM (PARAM_ID, PARAM_NAME, PARAM_VALUE) VALUES ('9999', 'SEASONING_RATIO', '0')");
            SystemCommon.getInstance();
            SystemCommon.setSystemParam("SEASONING_RATIO", "400");

            UserLoginModel.USER_LOGIN_ID = "cashier01";
            UserLoginModel.PRINT_TEL = "021-5550100";
            isPrintParameter.isPrintDiscount = isPrintParameter.isPrintSale = "0";
            PrintTicket.storeId = store;
            PrintTicket.productStoreName = "测试门店";
            PrintTicket.scaleId = "1";
            PrintTicket.serialNum = NewId("SA");
            PrintTicket.tbPrintName = "不打印";
            PrintTicket.sumMoney = "36.5";
            PrintTicket.receivedMoney = "50";
            PrintTicket.changeMoney = "13.5";
            PrintTicket.itemList = new List<SaleItem> {
                new SaleItem { productName = "卤鸭脖", productId = "10011", unitPrice = 50m, saleNum = 0.5m, saleUnitName = "kg", realPay = 25m, attrName1 = "0" },
                new SaleItem { productName = "夫妻肺片", productId = "10003", unitPrice = 11.5m, saleNum = 1m, saleUnitName = "份", realPay = 11.5m, attrName1 = "0", attrName4 = "微辣", attrName3 = "香菜" } };
            PrintTicket.payList = new List<PayItem> {
                new PayItem { payMethod = "现金", payMethodTypeId = "CASH", statusId = "PMNT_RECEIVED", maxAmount = 50m, changeAmount = 13.5m } };
            using (var boxes = new Boxes())
            {
                // Boxes closes any box printTicket shows, and the assert after it requires that
                // none appeared.
                PrintTicket.printTicket();
                Assert.Empty(boxes.Shown);
            }

            List<string> paper = Lines(file);
            // The ticket has 香菜 as its attrName3, so it shows up as "不放:香菜" and not among the
            // condiment amounts; 花椒 remains with 2.00g.
            string[] expected = { "        欢迎光临测试门店", "  测试门店", "  收银员:cashier01          秤号:1", "  流水号:" + PrintTicket.serialNum,
                "  卤鸭脖        10011", "    50.00    0.500 kg    25.00", "  夫妻肺片      10003", "    11.50    1.000 份      11.50",
                "  品    项:   2     小 计:   36.50", "  合计实收:                  50.00", "  找零金额:                  13.50", "  现金          36.50",
                "  夫妻肺片口味:微辣", "  不放:香菜", "  客服电话:021-5550100", "  ----------门店放料【1】---------", "       花椒      2.00g", "-------- cut --------" };
            // Lines are checked by containment, in any order. Any lines that fail show up in the
            // assert message.
            Assert.Empty(expected.Where(l => !paper.Contains(l)));
            // No condiment amount line for 香菜 may appear.
            Assert.DoesNotContain(paper, l => l.Contains("香菜      "));
        }

        static Dictionary<string, object> TakeOutOrder(string platOrderId)
        {
            return new Dictionary<string, object> {
                { "PLATFORM", "美团外卖" }, { "POI_NAME", "测试门店" }, { "ORDER_INDEX", "12" }, { "ORDER_START_TIME", "2026-12-18 11:50" },
                { "ORDER_BUYER_REMARK", "少辣" }, { "BUYER_FULL_NAME", "王先生" }, { "BUYER_MOBILE", "13800000000" }, { "PROVINCE", "上海市" },
                { "CITY", "上海市" }, { "DISTRICT", "徐汇区" }, { "BUYER_FULL_ADDRESS", "测试路1号" }, { "ORDER_AGING_TYPE", "WAIDAI" },
                { "ORDER_PRE_DELIVERY_TIME", "2026-12-18 12:30" }, { "ORDER_PAY_TYPE", "2" }, { "PLAT_ORDER_ID", platOrderId },
                { "ORDER_FREIGHT_MONEY", "3" }, { "PACKAGING_MONEY", "1" }, { "ORDER_BUYER_PAYABLE_MONEY", "29.5" } };
        }

        static void PrintTakeOut(string platOrderId)
        {
            // Both version fields are set to the same value before printing.
            AttrationItem.cDllVersion = AttrationItem.posDllVersion = "1.0.1.42";
            var items = new List<Dictionary<string, object>> { new Dictionary<string, object> {
                { "SKU_NAME", "卤鸭脖" }, { "FOOD_PROPERTY", "微辣" }, { "UNIT", "份" }, { "QUANTITY", "1" }, { "PRICE", "25.5" }, { "ITEM_TYPE", "0" } } };
            var discounts = new List<Dictionary<string, object>> { new Dictionary<string, object> { { "DISCOUNT_CODE", "满减" }, { "DISCOUNT_PRICE", "2" } } };
            PrintTicket.printTakeOutDbTicket(TakeOutOrder(platOrderId), items, discounts, "29.5", "2", "0", "29.5", "", "正常打印外卖单", "打印");
        }

        static object PrintCount(string platOrderId)
        {
            // This reads how many times the order's take-out ticket was printed.
            return new DataBase().ExecuteScalar("SELECT PRINT_NUM FROM CACHE_TAKEAWAY_INFO WHERE ORDER_ID = @id AND PLATFORM = 'meituan'",
                new[] { new SqlParameter("@id", platOrderId) });
        }

        [Fact]
        public void TakeOutTicketPrintsTheCourierAndCustomerCopiesAndCountsEachPrint()
        {
            string file = Paper();
            string order = NewId("MT");
            using (var boxes = new Boxes())
            {
                PrintTakeOut(order);
                Assert.Empty(boxes.Shown);
            }
            List<string> paper = Lines(file);
            string[] expected = { "  给配送", " #12美团外卖自提", "     **测试门店**", "  期望于", "    2026-12-18 12:30", "  下单时间:2026-12-18 11:50",
                "  订单号:" + order, "  备注:少辣", "  上海市上海市徐汇区测", "  试路1号", "  13800000000", "  王先生", "  卤鸭脖微辣  份",
                "  配送费                         3", "  包装费                         1", "[满减]    2", "  优惠合计:               2",
                "               *1    25.50", "      (在线支付)29.5元", "  给客户", "  " + order, "-------- cut --------" };
            Assert.Empty(expected.Where(l => !paper.Contains(l)));
            // An image line naming TAKE.bmp must appear among the text lines.
            Assert.Contains(paper, l => l.StartsWith("[image ") && l.Contains("TAKE.bmp"));
            // One print gives a count of 1.
            Assert.Equal(1, Convert.ToInt32(PrintCount(order)));

            PrintTakeOut(order);
            // Printing the same order again raises the count to 2.
            Assert.Equal(2, Convert.ToInt32(PrintCount(order)));
        }

        [Fact]
        public void TakeOutTicketThePrinterRefusesIsNotCountedAndDoesNotHoldUpTheNextPrint()
        {
            // Paper is called for its RunFolder.Enter; the printer file is then pointed at a path
            // where the print is expected to fail.
            Paper();
            Environment.SetEnvironmentVariable("POS_PRINTER_FILE", "/nonexistent-dir/paper.txt");
            string refused = NewId("MT");
            using (var boxes = new Boxes())
            {
                PrintTakeOut(refused);
                Assert.Contains(boxes.Shown, s => s.Contains("打印失败，请联系管理员！"));
            }
            // A refused print leaves no count row at all.
            Assert.Null(PrintCount(refused));

            string file = Paper();
            string next = NewId("MT");
            var watch = System.Diagnostics.Stopwatch.StartNew();
            PrintTakeOut(next);
            // The next print, to a fresh paper, must finish within 10 seconds, so the refusal does
            // not delay it.
            Assert.InRange(watch.Elapsed.TotalSeconds, 0, 10);
            Assert.Contains("-------- cut --------", Lines(file));
            Assert.Equal(1, Convert.ToInt32(PrintCount(next)));
        }

        /// <summary>Rows of the sale id in ORDER_HEADER, ORDER_ITEM, ORDER_DISCOUNT, PAYMENT and the tables given.</summary>
        static int[] Counts(string id, params string[] more)
        {
            // Returns the four base counts first, then one per extra table in the order given.
            return new[] { "ORDER_HEADER WHERE ORDER_ID = @id", "ORDER_ITEM WHERE ORDER_ID = @id", "ORDER_DISCOUNT WHERE DOC_ID = @id", "PAYMENT WHERE ORDER_ID = @id" }
                .Concat(more).Select(t => Convert.ToInt32(One("SELECT COUNT(1) FROM " + t, id))).ToArray();
        }

        [Fact]
        public void SaleIsSavedWholeAndTakesItsSuspendedOrderAway()
        {
            RunFolder.Enter();
            string pauseId = SavePause();
            // a suspended order without its id is refused, not saved beside the others
            Assert.Equal("F", new DbDAL().UpdatePauseData("", new PauseOrderHeader { PAUSE_ORDER_ID = "" },
                new List<PauseOrderItemModel> { new PauseOrderItemModel { PAUSE_ORDER_ID = "" } }).flag);
            string id = NewId("SA");
            // Expected counts: 1 header, 2 items, 1 discount, 2 payments and 1 record for the
            // first payment.
            Assert.Equal("S", SaveSale(id, pauseId, false).flag);
            Assert.Equal(new[] { 1, 2, 1, 2, 1 }, Counts(id, "MIYA_PAYMENT WHERE PAYMENT_ID = @id + '-1'"));
            // LINE_NO is not set on the models, so the saved 2 matches the card's place as the
            // second payment.
            Assert.Equal("2", One("SELECT LINE_NO FROM PAYMENT WHERE PAYMENT_ID = @id + '-2'", id));
            // Saving the sale removed the suspended order it named.
            Assert.Equal(0, Convert.ToInt32(One("SELECT COUNT(1) FROM PAUSE_ORDER WHERE PAUSE_ORDER_ID = @id", pauseId)));

            Assert.Equal("S", new DbDAL().InsertStoreSaleOprLog(new List<StoreSaleOprLog> {
                new StoreSaleOprLog { LOG_ID = id + "-1", PRODUCT_STORE_ID = "9001", MEMO = "删除商品", CREATED_STAMP = DateTime.Now },
                new StoreSaleOprLog { LOG_ID = id + "-2", PRODUCT_STORE_ID = "9001", MEMO = "整单取消", CREATED_STAMP = DateTime.Now } }).flag);
            // LIKE with id + '-%' counts both log rows written under the sale id.
            Assert.Equal(2, Convert.ToInt32(One("SELECT COUNT(1) FROM STORE_SALE_OPR_LOG WHERE LOG_ID LIKE @id + '-%'", id)));
        }

        [Fact]
        public void SaleWithAFailingPaymentLeavesNothingBehindAndKeepsItsSuspendedOrder()
        {
            RunFolder.Enter();
            string pauseId = SavePause();
            string id = NewId("SA");
            using (var boxes = new Boxes())
            {
                // With the duplicated payment, the whole save reports F without showing a box.
                Assert.Equal("F", SaveSale(id, pauseId, true).flag);
                Assert.Empty(boxes.Shown);
            }
            // No header, item, discount or payment row is left for the failed sale.
            Assert.Equal(new[] { 0, 0, 0, 0 }, Counts(id));
            // The suspended order the sale named is still there.
            Assert.Equal(1, Convert.ToInt32(One("SELECT COUNT(1) FROM PAUSE_ORDER WHERE PAUSE_ORDER_ID = @id", pauseId)));
        }

        static ReturnBaseModel Return(string orderId, decimal quantity)
        {
            string doc = NewId("RT");
            // Each return refunds 16.5 to card 88881234 for the item originally sold as 2.
            return new DbDAL().ReturnDataInsert(
                new ReturnOrderHeadModel { DOC_ID = doc, ORDER_ID = orderId, PRODUCT_STORE_ID = "9001", IS_SYNC = "0", LAST_UPDATED_STAMP = DateTime.Now },
                new List<ReturnOrderItemModel> { new ReturnOrderItemModel { DOC_ID = doc, LINE_NO = 1, PRODUCT_ID = "10011", QUANTITY = quantity, RETURN_PRICE = 50m, IS_SYNC = "0" } },
                new List<ReturnOrderDiscout>(),
                new List<RefundOrderModel> { new RefundOrderModel { DOC_ID = doc, LINE_NO = 1, STYLE = "PRE_CARD", AMOUNT = 16.5m, EXT_PAYMENT_ID = "88881234", IS_SYNC = "0" } },
                new ReceiveHeaderModel { DOC_ID = doc, IS_SYNC = "0" },
                new List<ReceiveItemModel> { new ReceiveItemModel { DOC_ID = doc, LINE_NO = 1, PRODUCT_ID = "10011", QUANTITY = quantity, IS_SYNC = "0" } },
                null, new List<MiyaPaymentModel>(),
                new List<ReturnItem> { new ReturnItem { orderLineNo = "1", saleNum = quantity, originalSaleNum = 2m, realPay = 16.5m } },
                new List<PayItem> { new PayItem { payMethodTypeId = "PRE_CARD", extPaymentId = "88881234", maxAmount = 16.5m } }, orderId);
        }

        [Fact]
        public void ReturnRefundsThePrepaidCardAndMoreThanWasSoldIsRefused()
        {
            RunFolder.Enter();
            string id = NewId("SA");
            Assert.Equal("S", SaveSale(id, null, false).flag);

            Assert.Equal("S", Return(id, 1m).flag);
            // Returning 1 of the 2 sold records a return quantity of 1 on the item.
            Assert.Equal(1m, Convert.ToDecimal(One("SELECT RETURN_QUANTITY FROM ORDER_ITEM WHERE ORDER_ID = @id AND ORDER_ITEM_SEQ_ID = 1", id)));
            // The card's balance note goes from 100 to 116.5 after the 16.5 refund.
            Assert.Equal(116.5m, Convert.ToDecimal(One("SELECT PAY_NOTE FROM PAYMENT WHERE PAYMENT_ID = @id + '-2'", id)));

            // 1 returned before + 1.5 now is more than the 2 sold: nothing of this return is kept
            Assert.Equal("F", Return(id, 1.5m).flag);
            Assert.Equal(1, Convert.ToInt32(One("SELECT COUNT(1) FROM RETURN_ORDER_HEAD WHERE ORDER_ID = @id", id)));
            Assert.Equal(1m, Convert.ToDecimal(One("SELECT RETURN_QUANTITY FROM ORDER_ITEM WHERE ORDER_ID = @id AND ORDER_ITEM_SEQ_ID = 1", id)));
            Assert.Equal(116.5m, Convert.ToDecimal(One("SELECT PAY_NOTE FROM PAYMENT WHERE PAYMENT_ID = @id + '-2'", id)));
        }

        /// <summary>The 销售订单 upload among what getUploadData hands back (its tranNames keep every earlier call's names).</summary>
        static string OrderUpload()
        {
            // tranNames grows with every call, so the search starts at the earlier count and the
            // index is made relative to this call. For example, a count of 5 before and a match at
            // 7 give uploads[2].
            int before = Sync.tranNames.Count;
            List<string> uploads = Sync.getUploadData("Upload");
            int i = Sync.tranNames.FindIndex(before, n => n == "销售订单") - before;
            // Gives an empty string when this call produced no sales upload.
            return i < 0 ? "" : uploads[i];
        }

        static string[] SyncFlags(string id)
        {
            // For each table, joins the distinct IS_SYNC values of the sale's rows. A "1" means
            // every row is synced, and "0,1" would show a mix.
            return new[] { "ORDER_HEADER WHERE ORDER_ID = @id", "ORDER_ITEM WHERE ORDER_ID = @id", "PAYMENT WHERE ORDER_ID = @id", "MIYA_PAYMENT WHERE PAYMENT_ID = @id + '-1'" }
                .Select(t => string.Join(",", new DataBase().GetDataTable("SELECT IS_SYNC FROM " + t, new Dictionary<string, object> { { "id", id } })
                    .Rows.Cast<DataRow>().Select(r => r[0].ToString()).Distinct())).ToArray();
        }

        [Fact]
        public void UnsyncedSaleGoesIntoTheUploadAndIsMarkedSyncedWhenItComesBack()
        {
            RunFolder.Enter();
            string id = NewId("SA");
            Assert.Equal("S", SaveSale(id, null, false).flag);
            using (var boxes = new Boxes())
            {
                string upload = OrderUpload();
                Assert.Empty(boxes.Shown);
                // The upload is a serialized DataSet. Rows are matched by the id prefix, and
                // MIYA_PAYMENT is keyed by payment id instead of order id.
                DataSet ds = Newtonsoft.Json.JsonConvert.DeserializeObject<DataSet>(upload);
                Assert.Equal(new[] { 1, 2, 2, 1 }, new[] { "ORDER_HEADER", "ORDER_ITEM", "PAYMENT", "MIYA_PAYMENT" }
                    .Select(t => ds.Tables[t].Rows.Cast<DataRow>().Count(r => r[t == "MIYA_PAYMENT" ? "PAYMENT_ID" : "ORDER_ID"].ToString().StartsWith(id))));

                // The same upload string handed back marks its rows as synced.
                Assert.Equal("S", Sync.updateOrderIsSync(upload).flag);
                Assert.Equal(new[] { "1", "1", "1", "1" }, SyncFlags(id));
                // Once synced, the sale no longer appears in the next upload.
                Assert.DoesNotContain(id, OrderUpload());
                Assert.Empty(boxes.Shown);
            }
        }

        [Fact]
        public void SaleChangedAfterItsUploadStaysUnsynced()
        {
            RunFolder.Enter();
            string changed = NewId("SA"), kept = NewId("SA");
            Assert.Equal("S", SaveSale(changed, null, false).flag);
            Assert.Equal("S", SaveSale(kept, null, false).flag);
            using (var boxes = new Boxes())
            {
                string upload = OrderUpload();
                // Moving LAST_UPDATED_STAMP a minute past the upload marks this sale as changed
                // after it was taken.
                new DataBase().update("UPDATE ORDER_HEADER SET LAST_UPDATED_STAMP = @t WHERE ORDER_ID = @id",
                    new Dictionary<string, object> { { "t", DateTime.Now.AddMinutes(1) }, { "id", changed } });

                Assert.Equal("S", Sync.updateOrderIsSync(upload).flag);
                // Only the header and item flags are checked for the changed sale.
                Assert.Equal(new[] { "0", "0" }, SyncFlags(changed).Take(2));
                Assert.Equal(new[] { "1", "1", "1", "1" }, SyncFlags(kept));
                // The changed sale is uploaded again.
                Assert.Contains(changed, OrderUpload());
                Assert.Empty(boxes.Shown);
            }
        }
    }

    /// <summary>
    /// While in use, closes every window that opens (the program's message boxes and dialogs, WinForms' MessageBox)
    /// and keeps its texts, so that a box that waits forever cannot hang a test.
    /// </summary>
    sealed class Boxes : IDisposable
    {
        /// <summary>
        /// Each entry is the window title, a colon and its label texts joined by spaces.
        /// </summary>
        public readonly List<string> Shown = new List<string>();
        /// <summary>
        /// This is a WinForms timer, so it ticks on the UI thread while a message loop runs,
        /// including the loop of a modal box.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 100 };

        public Boxes()
        {
            timer.Tick += delegate
            {
                // The forms are copied with ToList first, because closing them changes
                // Application.OpenForms.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    Shown.Add(box.Text + ": " + string.Join(" ", box.Controls.OfType<Label>().Select(l => l.Text)));
                    box.Close();
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            // Disposing the timer stops it, so windows opened after this are left open.
            timer.Dispose();
        }
    }
}
