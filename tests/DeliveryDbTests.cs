/*
 * Tests saving deliveries to the local database and printing their notes. Deliver writes a header,
 * two item lines and one box row per given id through InsertDelivery; the first test reads the
 * saved data back through PrintDocId and DeliveryData, and the second inserts rows with plain SQL
 * and renders notes through PrintTemplate entry points into PNG files.
 */
using PosCommons.CommonMethod;
using PosCommons.Database;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.UserModel;
using PosCommons.Moudule.DLL;
using PrintTemplate.Model;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;
using DeliveryBLL = ManualDistribute.BLL.DbBLL;
using PrintBLL = PrintTemplate.BLL.DbBLL;

namespace Tests
{
    /// <summary>Deliveries in the local database (SQL Server stand-in, seed stubs/SqlServer/seed.sql) and their notes.</summary>
    public class DeliveryDbTests
    {
        /// <summary>
        /// Prefix plus the first 12 hex digits of a new GUID in upper case, so "PS" gives a
        /// 14-character id unlikely to match rows or scale ids left by earlier runs.
        /// </summary>
        static string NewId(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 12).ToUpper();
        }

        /// <summary>A delivery from the DC 9001 to store 1101 on scale 1 as the offline screens save it: two items in box 1.</summary>
        static string Deliver(string scaleId, DateTime created, params int[] boxIds)
        {
            string docId = NewId("PS");
            var header = new DeliveryHeaderModel { DOC_ID = docId, ORDER_TYPE = "MANUAL", SCALE_ID = scaleId, PRODUCT_STORE_ID = "9001", PRODUCT_STORE_ID_TO = "1101",
                USER_ID = "P1001", MOVEMENT_TYPE_ID = "DZ", DOC_STATUS = "1", PS_MODE = "01", POSTING_DATE = created.Date, CREATED_STAMP = created };
            var items = new List<DeliveryItemModel> {
                new DeliveryItemModel { DOC_ID = docId, LINE_NO = 1, PRODUCT_ID = "10001", QUANTITY = 2.5m, RETURN_QUANTITY = 0.1m, PRIMARY_UNIT = "WT_kg", BOX_ID = 1, FACILITY_ID = "F9001" },
                new DeliveryItemModel { DOC_ID = docId, LINE_NO = 2, PRODUCT_ID = "10003", QUANTITY = 1.25m, RETURN_QUANTITY = 0.1m, PRIMARY_UNIT = "WT_kg", BOX_ID = 1, FACILITY_ID = "F9001" } };
            // One box row per id, so a repeated id yields two rows with the same DOC_ID and
            // BOX_ID.
            var boxes = boxIds.Select(b => new DeliveryBoxModel { DOC_ID = docId, BOX_ID = b, WEIGHT = 4.25m, BOX_WEIGHT = 0.5m }).ToList();
            // Expects "S" when all box ids differ and "F" otherwise: Deliver(scale, t, 1) must
            // succeed and Deliver(scale, t, 1, 1) must fail.
            Assert.Equal(boxIds.Distinct().Count() == boxIds.Length ? "S" : "F", DeliveryBLL.InsertDelivery(header, items, boxes).flag);
            return docId;
        }

        [Fact]
        public void DeliverySavedInOneTransactionIsTheLastToReprintAndAFailingStatementRollsItAllBack()
        {
            RunFolder.Enter();
            // A fresh scale id keeps deliveries from other runs out of the reprint lookup, which
            // is asked for by store, order type and scale.
            string scaleId = NewId("S");
            Deliver(scaleId, DateTime.Now.AddMinutes(-1), 1);
            string last = Deliver(scaleId, DateTime.Now, 1);
            // Created a minute after last but rolled back, so PrintDocId must still return last
            // even though this delivery has the newest timestamp.
            string failed = Deliver(scaleId, DateTime.Now.AddMinutes(1), 1, 1);
            string reprint = null;
            Assert.Equal("S", DeliveryBLL.PrintDocId("9001", "MANUAL", scaleId, ref reprint).flag);
            Assert.Equal(last, reprint);

            List<DeliveryHeaderPModel> headers = null;
            List<DeliveryItemPModel> items = null;
            List<DeliveryBModel> boxes = null;
            using (var dialogs = new Dialogs())
            {
                Assert.Equal("S", PrintBLL.DeliveryData(last, ref headers, ref items, ref boxes).flag);
                DeliveryHeaderPModel h = Assert.Single(headers);
                Assert.Equal(new[] { "示例配送中心", "人民路店", "张三", "示例商贸有限公司" }, new[] { h.STORE_NAME, h.STORE_NAME_TO, h.NAME, h.DELIVERY_COMPANY_NAME });
                Assert.Equal(new[] { "青菜", "番茄" }, items.OrderBy(i => i.LINE_NO).Select(i => i.PRODUCT_NAME));
                // 2.6 = 2.5 + 0.1 and 1.35 = 1.25 + 0.1, each line's QUANTITY plus its
                // RETURN_QUANTITY as Deliver saved them.
                Assert.Equal(new decimal?[] { 2.6m, 1.35m }, items.OrderBy(i => i.LINE_NO).Select(i => i.GROSS_QUANTITY));
                Assert.Equal("千克", items[0].P_UNIT);
                Assert.Equal(4.25m, Assert.Single(boxes).WEIGHT);

                Assert.Equal("S", PrintBLL.DeliveryData(failed, ref headers, ref items, ref boxes).flag);
                // The call succeeds with all three lists empty, which shows that no header, item
                // or box of the failed delivery remained.
                Assert.Equal(new[] { 0, 0, 0 }, new[] { headers.Count, items.Count, boxes.Count });
                Assert.Empty(dialogs.Shown);
            }
        }

        /// <summary>
        /// Renders one note into a new temporary folder named through DX_PRINT_DIR and returns its
        /// PNG pages sorted by path; a folder that was never created yields an empty list.
        /// </summary>
        static List<string> Print(string entry, string docId)
        {
            string dir = Path.Combine(Path.GetTempPath(), "print-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("DX_PRINT_DIR", dir);
            object result;
            DllInvoke.Invoke("PrintTemplate.dll", "PrintTemplate.Run", entry, new object[] { docId }, out result);
            Assert.Equal(true, result);
            return Directory.Exists(dir) ? Directory.GetFiles(dir, "*.png").OrderBy(f => f).ToList() : new List<string>();
        }

        [Fact]
        public void DocIdNotePrintsOnTheStoresPaperAndTheWasteEntryPrintsTheWasteNote()
        {
            RunFolder.Enter();
            string docId = NewId("PS");
            var db = new DataBase();
            // Plain SQL that leaves out DOC_STATUS and MOVEMENT_TYPE_ID, unlike Deliver, with
            // posting date and created stamp both set to today.
            db.updateData("INSERT INTO DELIVERY_HEADER (DOC_ID, ORDER_TYPE, SCALE_ID, PRODUCT_STORE_ID, PRODUCT_STORE_ID_TO, USER_ID, PS_MODE, POSTING_DATE, CREATED_STAMP) "
                + "VALUES (@DOC_ID, 'AUTO', '1', '9001', '1101', 'P1001', '01', @DAY, @DAY)", new[] { new SqlParameter("@DOC_ID", docId), new SqlParameter("@DAY", DateTime.Today) });
            db.updateData("INSERT INTO DELIVERY_ITEM (DOC_ID, LINE_NO, PRODUCT_ID, QUANTITY, PRIMARY_UNIT, BOX_ID, FACILITY_ID) VALUES (@DOC_ID, 1, '10001', 2.5, 'WT_kg', 1, 'F9001')",
                new[] { new SqlParameter("@DOC_ID", docId) });
            db.updateData("INSERT INTO DELIVERY_BOX (DOC_ID, BOX_ID, WEIGHT, BOX_WEIGHT) VALUES (@DOC_ID, 1, 3, 0.5)", new[] { new SqlParameter("@DOC_ID", docId) });
            // the signed-in store's own template comes before DEFAULT's (80): BIG, an A4 sheet, 1654 px wide at the printer stand-in's 200 dpi
            UserLoginModel.PRODUCT_STORE_ID = NewId("T");
            db.updateData("INSERT INTO DLL_CONSTANT (STORE_ID, CONSTANT_NAME, CONSTANT_VALUE) VALUES (@STORE_ID, 'PRINT_TEMPLATE', 'BIG')",
                new[] { new SqlParameter("@STORE_ID", UserLoginModel.PRODUCT_STORE_ID) });
            // Cleared after the BIG row is in place, so the prints below begin with no template
            // held in this static field from an earlier test.
            TemplatePrint.template = null;
            using (var dialogs = new Dialogs())
            {
                List<string> note = Print("PrintDeliveryTemplate", docId);
                List<string> waste = Print("PrintWasteDeliveryTemplate", docId);
                // An id with no rows still renders a page, one without data, which the filled note
                // is compared against below.
                List<string> none = Print("PrintDeliveryTemplate", "NO-SUCH-DOC");
                Assert.NotEmpty(note);
                using (var page = new Bitmap(note[0]))
                {
                    Assert.Equal(1654, page.Width);
                }
                // the data shows on the note, and the waste note is not the delivery note
                Assert.NotEqual(File.ReadAllBytes(note[0]), File.ReadAllBytes(none[0]));
                // The waste entry must render exactly one page.
                Assert.NotEqual(File.ReadAllBytes(note[0]), File.ReadAllBytes(Assert.Single(waste)));
                Assert.Empty(dialogs.Shown);
            }
        }
    }
}
