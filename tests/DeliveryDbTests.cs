using PosCommons.CommonMethod;
using PosCommons.Database;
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
using PrintBLL = PrintTemplate.BLL.DbBLL;

namespace Tests
{
    /// <summary>Deliveries in the local database (SQL Server stand-in, seed stubs/SqlServer/seed.sql) and their notes.</summary>
    public class DeliveryDbTests
    {
        static string NewId(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 12).ToUpper();
        }

        /// <summary>A delivery from the DC 800001 to store S001: two items in box 1.</summary>
        static void InsertDelivery(DataBase db, SqlConnection conn, SqlTransaction tran, string docId)
        {
            db.updateData("INSERT INTO DELIVERY_HEADER (DOC_ID, ORDER_TYPE, SCALE_ID, PRODUCT_STORE_ID, PRODUCT_STORE_ID_TO, MANIPULATE_STORE_ID, USER_ID, PS_MODE, POSTING_DATE, CREATED_STAMP) "
                + "VALUES (@DOC_ID, 'AUTO', '1', '800001', 'S001', '800001', 'U001', '01', @DAY, @DAY)",
                new[] { new SqlParameter("@DOC_ID", docId), new SqlParameter("@DAY", DateTime.Today) }, conn, tran);
            foreach (var line in new[] { new object[] { 1, "P001", 2.5m }, new object[] { 2, "P003", 1.25m } })
            {
                db.updateData("INSERT INTO DELIVERY_ITEM (DOC_ID, LINE_NO, PRODUCT_ID, QUANTITY, RETURN_QUANTITY, PRICE, PRIMARY_UNIT, BOX_ID, FACILITY_ID) "
                    + "VALUES (@DOC_ID, @LINE_NO, @PRODUCT_ID, @QUANTITY, 0.1, 2.5, 'KG', 1, 'F800001')",
                    new[] { new SqlParameter("@DOC_ID", docId), new SqlParameter("@LINE_NO", line[0]), new SqlParameter("@PRODUCT_ID", line[1]), new SqlParameter("@QUANTITY", line[2]) }, conn, tran);
            }
            db.updateData("INSERT INTO DELIVERY_BOX (DOC_ID, BOX_ID, WEIGHT, BOX_WEIGHT, PRODUCT_STORE_ID) VALUES (@DOC_ID, 1, 4.25, 0.5, 'S001')",
                new[] { new SqlParameter("@DOC_ID", docId) }, conn, tran);
        }

        static string CommittedDelivery()
        {
            RunFolder.Enter();
            string docId = NewId("PS");
            var db = new DataBase();
            SqlConnection conn = db.GetSqlConnection();
            using (SqlTransaction tran = conn.BeginTransaction())
            {
                InsertDelivery(db, conn, tran, docId);
                tran.Commit();
            }
            db.Close();
            return docId;
        }

        [Fact]
        public void DeliveryComesBackThroughDeliveryDataAndAFailingStatementRollsItAllBack()
        {
            string docId = CommittedDelivery();
            List<DeliveryHeaderPModel> headers = null;
            List<DeliveryItemPModel> items = null;
            List<DeliveryBModel> boxes = null;
            using (var dialogs = new Dialogs())
            {
                Assert.Equal("S", PrintBLL.DeliveryData(docId, ref headers, ref items, ref boxes).flag);
                DeliveryHeaderPModel h = Assert.Single(headers);
                Assert.Equal(new[] { "中央配送中心", "一号店", "张三", "中央配送中心有限公司" }, new[] { h.STORE_NAME, h.STORE_NAME_TO, h.NAME, h.DELIVERY_COMPANY_NAME });
                Assert.Equal(new[] { "白菜", "红富士苹果" }, items.OrderBy(i => i.LINE_NO).Select(i => i.PRODUCT_NAME));
                Assert.Equal(new decimal?[] { 2.6m, 1.35m }, items.OrderBy(i => i.LINE_NO).Select(i => i.GROSS_QUANTITY));
                Assert.Equal("公斤", items[0].P_UNIT);
                Assert.Equal(4.25m, Assert.Single(boxes).WEIGHT);

                // the same delivery again with one box twice: the second box fails, the caller rolls back
                string failed = NewId("PS");
                var db = new DataBase();
                SqlConnection conn = db.GetSqlConnection();
                using (SqlTransaction tran = conn.BeginTransaction())
                {
                    InsertDelivery(db, conn, tran, failed);
                    Assert.ThrowsAny<SqlException>(() => db.updateData("INSERT INTO DELIVERY_BOX (DOC_ID, BOX_ID) VALUES (@DOC_ID, 1)", new[] { new SqlParameter("@DOC_ID", failed) }, conn, tran));
                    tran.Rollback();
                }
                db.Close();
                Assert.Equal("S", PrintBLL.DeliveryData(failed, ref headers, ref items, ref boxes).flag);
                Assert.Equal(new[] { 0, 0, 0 }, new[] { headers.Count, items.Count, boxes.Count });
                Assert.Empty(dialogs.Shown);
            }
        }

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
            string docId = CommittedDelivery();
            // the signed-in store's own template (BIG, an A4 sheet) comes before the DEFAULT one (80)
            UserLoginModel.PRODUCT_STORE_ID = NewId("T");
            new DataBase().updateData("INSERT INTO DLL_CONSTANT (STORE_ID, CONSTANT_NAME, CONSTANT_VALUE) VALUES (@STORE_ID, 'PRINT_TEMPLATE', 'BIG')",
                new[] { new SqlParameter("@STORE_ID", UserLoginModel.PRODUCT_STORE_ID) });
            TemplatePrint.template = null;
            using (var dialogs = new Dialogs())
            {
                List<string> note = Print("PrintDeliveryTemplate", docId);
                List<string> waste = Print("PrintWasteDeliveryTemplate", docId);
                List<string> none = Print("PrintDeliveryTemplate", "NO-SUCH-DOC");
                Assert.NotEmpty(note);
                using (var page = new Bitmap(note[0]))
                {
                    Assert.Equal(1654, page.Width);
                }
                // the data shows on the note, and the waste note is not the delivery note
                Assert.NotEqual(File.ReadAllBytes(note[0]), File.ReadAllBytes(none[0]));
                Assert.NotEqual(File.ReadAllBytes(note[0]), File.ReadAllBytes(Assert.Single(waste)));
                Assert.Empty(dialogs.Shown);
            }
        }
    }
}
