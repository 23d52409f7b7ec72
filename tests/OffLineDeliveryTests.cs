using MainProject;
using ManualDistribute;
using PosCommons.Database;
using PosCommons.Model.DistributeModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// One delivery on each offline screen (owner: the offline menu), worked through the screens' own handlers
    /// against the local database (SQL Server stand-in), the SG scale (weight file) and the printer (PNG pages).
    /// The auto screen delivers requisition YH00000001 (store 1101), the manual screen YH00000002 (store 1102).
    /// </summary>
    public class OffLineDeliveryTests
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "offline-" + Guid.NewGuid().ToString("N"));
        readonly Navigation menu;

        public OffLineDeliveryTests()
        {
            RunFolder.SetIni("System", "PSscaleType", "SG");
            PosCommons.CommonMethod.TemplatePrint.template = null;
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("SCALE_WEIGHT_FILE", Path.Combine(dir, "weight"));
            Environment.SetEnvironmentVariable("PTL_LOG_FILE", Path.Combine(dir, "ptl.log"));
            Environment.SetEnvironmentVariable("DX_PRINT_DIR", Path.Combine(dir, "print"));
            Pan("0");
            Assert.True(new OnLineLogin().Login("1001", "123456"));
            menu = new Navigation();
        }

        [Fact]
        public void AutoScreenConfirmsThePlansItemsByWeightWeighsTheBasketCompletesTheStoreAndPrints()
        {
            using (var dialogs = new Dialogs())
            {
                var form = Open(new AutoDeliveryForm(menu, null)
                {
                    dpm = new DeliveryPlanModel { DELIVERY_PLAN_ID = "DP01", PROD_CATALOG_ID = "PC01", FACILITY_ID = "F9001", FACILITY_NAME = "常温仓" },
                    pdpm = new ProductDeliveryPlanModel { PLAN_ID = "PP01" }
                });
                Until(() => Ui.Get<Label>(form, "lblStoreName").Text.StartsWith("人民路店"));
                var plan = Ui.Get<DevExpress.XtraGrid.Views.Grid.GridView>(form, "gvDataPlan");
                Assert.Equal(new object[] { "10001", 10m }, new[] { plan.GetRowCellValue(0, "PRODUCT_ID"), plan.GetRowCellValue(0, "DELIVERY_PRODUCT_QUANTITY") });
                Ui.Call(form, "btnStartDelivery_Click");
                Weigh(form, "2.5", "2.500");
                Ui.Call(form, "btnConfirm_Click");
                // each confirmed item is tared off: the next load is the new total
                Weigh(form, "5.5", "3.000");
                Ui.Call(form, "btnConfirm_Click");
                Ui.Call(form, "btnWeight_Click");
                Ui.Call(form, "btnComplete_Click");
                Assert.Empty(dialogs.Shown);
                Assert.StartsWith("解放路店", Ui.Get<Label>(form, "lblStoreName").Text);
                Shut(form);
            }
            // net of the tare per kg (10001: 0.02, 10002: 0.01) at the plan's price 1.00
            string doc = Assert.Single(Rows("SELECT DOC_ID FROM DELIVERY_HEADER WHERE BASE_ENTRY=@ID AND ORDER_TYPE='AUTO'", "YH00000001"));
            Assert.Equal(new[] { "9001 1101 1 0 DZ 01 5.42" }, Rows("SELECT PRODUCT_STORE_ID, PRODUCT_STORE_ID_TO, DOC_STATUS, STATUS, MOVEMENT_TYPE_ID, PS_MODE, AMOUNT FROM DELIVERY_HEADER WHERE DOC_ID=@ID", doc));
            Assert.Equal(new[] { "10001 2.45 0.05 F9001 1", "10002 2.97 0.03 F9001 1" }, Rows("SELECT PRODUCT_ID, QUANTITY, RETURN_QUANTITY, FACILITY_ID, BOX_ID FROM DELIVERY_ITEM WHERE DOC_ID=@ID ORDER BY LINE_NO", doc));
            Assert.Single(Rows("SELECT BOX_ID FROM DELIVERY_BOX WHERE DOC_ID=@ID", doc));
            Assert.Equal(new[] { "DR 1101" }, Rows("SELECT MOVEMENT_TYPE_ID, PRODUCT_STORE_ID FROM RECEIVE_COMMAND_HEADER WHERE BASE_ENTRY=@ID", doc));
            Assert.Equal(new[] { "10001", "10002" }, Rows("SELECT PRODUCT_ID FROM DELIVERY_COMMAND_ITEM WHERE DOC_ID=@ID AND PS_STATUS='2' ORDER BY LINE_NO", "YH00000001"));
            Assert.Empty(Rows("SELECT TEMP_ID FROM DELIVERY_COMMAND_TEMP WHERE TEMPCATEGORY=@ID", "ZD"));
            Assert.Single(Pages());
        }

        [Fact]
        public void ManualScreenDeliversAProductOfTheChosenRequisitionAndPlanCompletesAndPrints()
        {
            using (var dialogs = new Dialogs())
            {
                var form = Open(new ManualDelivery(menu, null));
                // the requisition and product plan dialogs are modal: answered as they show
                var answer = new System.Windows.Forms.Timer { Interval = 100 };
                answer.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                    {
                        if (f is DeliveryCommandForm) Choose(f, "DOC_ID", "YH00000002");
                        if (f is ProductPlan) Choose(f, "PLAN_ID", "PP01");
                    }
                };
                answer.Start();
                Ui.Call(form, "btnChoiceDC_Click");
                answer.Dispose();
                Assert.StartsWith("解放路店", Ui.Get<Label>(form, "lblStoreName").Text);

                Click(form, "btnCategory_Click", Ui.Get<Control>(form, "btncategory_0"));
                Click(form, "btnProduct_Click", Ui.Get<Control>(form, "btnProduct_1"));
                Assert.Equal("青 菜", Ui.Get<Label>(form, "lblProductName").Text);
                Weigh(form, "1.5", "1.500");
                Ui.Call(form, "btnConfirm_Click");
                Ui.Call(form, "btnWeight_Click");
                Ui.Call(form, "btnComplete_Click");
                Assert.Contains("添加成功.", Assert.Single(dialogs.Shown));
                Shut(form);
            }
            // the header carries the requisition's delivery and carrier settings
            string doc = Assert.Single(Rows("SELECT DOC_ID FROM DELIVERY_HEADER WHERE BASE_ENTRY=@ID AND ORDER_TYPE='MANUAL'", "YH00000002"));
            Assert.Equal(new[] { "9001 1102 DZ 02 A M02 L01 B1 C001" }, Rows("SELECT PRODUCT_STORE_ID, PRODUCT_STORE_ID_TO, MOVEMENT_TYPE_ID, PS_MODE, PS_GROUP, CARRIER_MODE, CARRIER_PLAN, CARRIER_BILLING, CARRIER_PARTY_ID FROM DELIVERY_HEADER WHERE DOC_ID=@ID", doc));
            // the store taken from a requisition has no region (GEO_ID), so no tare per kg comes off
            Assert.Equal(new[] { "10001 1.5 F9001 1" }, Rows("SELECT PRODUCT_ID, QUANTITY, FACILITY_ID, BOX_ID FROM DELIVERY_ITEM WHERE DOC_ID=@ID", doc));
            Assert.Equal(new[] { "10001" }, Rows("SELECT PRODUCT_ID FROM DELIVERY_COMMAND_ITEM WHERE DOC_ID=@ID AND PS_STATUS='2'", "YH00000002"));
            Assert.Empty(Rows("SELECT TEMP_ID FROM DELIVERY_COMMAND_TEMP WHERE TEMPCATEGORY=@ID", "SD"));
            Assert.Single(Pages());
        }

        /// <summary>Focuses the dialog's row whose field has the value and confirms it.</summary>
        static void Choose(Form dialog, string field, string value)
        {
            var view = Ui.Get<DevExpress.XtraGrid.Views.Grid.GridView>(dialog, "gvData");
            if (view.RowCount == 0) return;
            view.FocusedRowHandle = Enumerable.Range(0, view.RowCount).FirstOrDefault(i => (string)view.GetRowCellValue(i, field) == value);
            Ui.Call(dialog, "btnConfirm_Click");
        }

        /// <summary>Shows the screen (its Load and Shown start the scale reader) and zeroes the empty pan with its clear-tare key.</summary>
        static Form Open(Form form)
        {
            form.Show();
            Until(() => Ui.Get<Thread>(form, "threadScale") != null);
            Ui.Call(form, "btnClearTare_Click");
            Ui.Call(form, "btnClearTare_Click");
            Until(() => Net(form) == "0.000");
            return form;
        }

        /// <summary>Stops the scale reader and drops the screen without closing it: its FormClosed ends the process.</summary>
        static void Shut(Form form)
        {
            form.GetType().GetMethod("killWeightThread", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            Ui.Get<Form>(form, "subCustomerScreen").Hide();
            form.Hide();
        }

        static void Click(Form form, string handler, object sender)
        {
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new[] { sender, EventArgs.Empty });
        }

        static void Until(Func<bool> done)
        {
            for (DateTime end = DateTime.Now.AddSeconds(5); !done() && DateTime.Now < end;)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        /// <summary>Puts a gross load on the pan and waits until the screen shows the net weight as stable.</summary>
        void Weigh(Form form, string gross, string net)
        {
            Pan(gross);
            Until(() => Net(form) == net && Ui.Get<PosCommons.UI.CircleLabel>(form, "clblStable").bColor == Color.Red);
        }

        static string Net(Form form) => Ui.Get<Label>(form, "lblProductWeight").Text.Trim();

        void Pan(string kg) => File.WriteAllText(Path.Combine(dir, "weight"), kg);

        string[] Pages() => Directory.Exists(Path.Combine(dir, "print")) ? Directory.GetFiles(Path.Combine(dir, "print"), "*.png") : new string[0];

        /// <summary>The rows of a query on one id, each as its values joined by spaces (decimals without trailing zeros).</summary>
        static string[] Rows(string sql, string id)
        {
            return new DataBase().GetDataTable(sql, new Dictionary<string, object> { { "ID", id } }).Rows.Cast<DataRow>()
                .Select(r => string.Join(" ", r.ItemArray.Select(v => v is decimal d ? d.ToString("0.###") : v.ToString()))).ToArray();
        }
    }
}
