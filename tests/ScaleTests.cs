/*
 * Drives the delivery screens with the scale type set to IND880. Weights come from a text file
 * that Pan rewrites. The constructor switches pos.ini to IND880, points SCALE_WEIGHT_FILE and
 * PTL_LOG_FILE at a per-instance temp folder, empties the pan and logs in. Dispose puts SG back in
 * the ini and in the static scaleType. The tests set a weight, then poll the screen's labels
 * through Until until the shown net, tare and stability catch up.
 */
using MainProject;
using ManualDistribute;
using PosCommons.CommonMethod;
using PosCommons.Model.DistributeModel;
using System;
using System.Collections.Generic;
using System.Configuration;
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
    /// The IND880 scale branch of the delivery screens: weighing through ScaleHelpers over the terminal
    /// stand-in, which reads the same weight file as the SG scale stand-in.
    /// </summary>
    public class ScaleTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own weight folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "ind880-" + Guid.NewGuid().ToString("N"));

        public ScaleTests()
        {
            RunFolder.SetIni("System", "PSscaleType", "IND880");
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("SCALE_WEIGHT_FILE", Path.Combine(dir, "weight"));
            Environment.SetEnvironmentVariable("PTL_LOG_FILE", Path.Combine(dir, "ptl.log"));
            // Starts from an empty pan so the first reading is 0.000.
            Pan("0");
            Assert.True(new OnLineLogin().Login("1001", "123456"));
        }

        public void Dispose()
        {
            RunFolder.SetIni("System", "PSscaleType", "SG");
            // The scale type is also held in a static field, so restoring only the ini would leave
            // IND880 in effect for the next test.
            PosCommons.Model.Temp.AttratiItem.scaleType = "SG";
        }

        [Fact]
        public void AutoScreenWithTheIND880ShowsTheWeightFileTaresZeroesAndConfirmsAnItemByWeight()
        {
            // The file is emptied before the screen opens and again after the test, so every run
            // starts from an empty file.
            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "data.txt", "");
            using (new Dialogs())
            {
                var form = new OnLineAutoDelivery(null, null, ConfigurationManager.AppSettings["url"])
                {
                    dpm = new DeliveryPlanModel { DELIVERY_PLAN_ID = "DP01", DESCRIPTION = "早班线路", FACILITY_NAME = "常温仓", PSC_CONVER = "N" },
                    pdpm = new ProductDeliveryPlanModel { PLAN_ID = "PP01" }
                };
                form.Show();
                // Waits for the screen to create its scale helper, show a zero net and mark the
                // reading stable.
                Until(() => Ui.Get<ScaleHelpers>(form, "sHelper") != null && Net(form) == "0.000" && Stable(form));

                // the empty box is tared off (the IND880 branch starts the order from its tare key)
                Pan("0.300");
                Until(() => Net(form) == "0.300" && Stable(form));
                Ui.Call(form, "btnTare_Click");
                Until(() => Net(form) == "0.000" && Tare(form) == "0.300");
                Assert.Equal("青菜", Ui.Get<Label>(form, "lblProductName").Text);

                // 1.550 on the pan less the 0.300 tare gives the 1.250 net expected next.
                Pan("1.550");
                Until(() => Net(form) == "1.250" && Stable(form));
                Ui.Call(form, "btnConfirm_Click");
                var item = Ui.Get<List<DeliveryItemDtlModel>>(form, "dimList").Single();
                // The item records the net 1.25, not the gross 1.550.
                Assert.Equal(("10001", 1.25m), (item.PRODUCT_ID, item.WEIGHT.Value));
                // After a confirm the whole pan becomes the tare, so the next item weighs from
                // zero.
                Until(() => Net(form) == "0.000" && Tare(form) == "1.550");

                Ui.Call(form, "btnClearTare_Click");
                Until(() => Net(form) == "1.550" && Tare(form) == "0.000");
                // With the pan at 2.000 the net reads 0.450, which is 2.000 less the 1.550 on the
                // pan when this handler ran, while the tare label stays 0.000.
                Ui.Call(form, "btn_UpdateDelivery_Click");
                Pan("2.000");
                Until(() => Net(form) == "0.450" && Tare(form) == "0.000" && Stable(form));

                // The scale helper and the separate customer screen are released explicitly, since
                // hiding the main form does not close them.
                Ui.Get<ScaleHelpers>(form, "sHelper").ReleaseResourse();
                Ui.Get<Form>(form, "onLineSubCustomerScreen").Hide();
                form.Hide();
            }
            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "data.txt", "");
        }

        [Fact]
        public void OffLineAutoScreenOnAScaleThatDoesNotWeighTakesAListedProductByTypedQuantity()
        {
            // Scale id 2 selects a scale that does not weigh; the finally block sets it back to 1
            // even when an assertion fails.
            RunFolder.SetIni("System", "scaleId", "2");
            try
            {
                Assert.True(new OnLineLogin().Login("1001", "123456"));
                using (var dialogs = new Dialogs())
                {
                    var form = new AutoDeliveryForm(new Navigation(), null)
                    {
                        dpm = new DeliveryPlanModel { DELIVERY_PLAN_ID = "DP01", PROD_CATALOG_ID = "PC01", FACILITY_ID = "F9001", FACILITY_NAME = "常温仓" },
                        pdpm = new ProductDeliveryPlanModel { PLAN_ID = "PP01" }
                    };
                    form.Show();
                    // A filled store name shows the screen has finished loading its order.
                    Until(() => Ui.Get<Label>(form, "lblStoreName").Text != "");
                    // the product list dialog is modal: its first product is taken as it shows
                    var answer = new System.Windows.Forms.Timer { Interval = 100 };
                    // A WinForms timer ticks on the UI thread while the modal list runs its own
                    // message loop, so it can click the first product and then stop.
                    answer.Tick += delegate
                    {
                        var list = Application.OpenForms.OfType<ProductChoice>().FirstOrDefault(f => f.Visible);
                        if (list == null) return;
                        answer.Stop();
                        list.GetType().GetMethod("btnProduct_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { Ui.Get<Control>(list, "btnProduct_1"), EventArgs.Empty });
                    };
                    answer.Start();
                    // Blocks until the timer's click closes the product list.
                    Ui.Call(form, "btnAddProduct_Click");
                    Ui.Get<Control>(form, "txtQuantity").Text = "2";
                    Ui.Call(form, "btnConfirm_Click");
                    Assert.Empty(dialogs.Shown);
                    var item = Ui.Get<List<DeliveryItemDtlModel>>(form, "dimList").Single();
                    Assert.Equal(2m, item.QUANTITY);
                    // the screen keeps the open store in the database: dropped, for the offline tests
                    form.GetType().GetMethod("deleteTemp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);

                    // Null-conditional because this screen may not create a scale helper or
                    // customer screen on a non-weighing scale.
                    Ui.Get<ScaleHelpers>(form, "sHelper")?.ReleaseResourse();
                    Ui.Get<Form>(form, "subCustomerScreen")?.Hide();
                    form.Hide();
                }
            }
            finally
            {
                RunFolder.SetIni("System", "scaleId", "1");
            }
        }

        static void Until(Func<bool> done)
        {
            // Polls for up to 5 seconds, pumping messages so labels and timers update between
            // checks.
            for (DateTime end = DateTime.Now.AddSeconds(5); !done() && DateTime.Now < end;)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // Rechecks once more so a timeout fails with an assertion instead of going on.
            Assert.True(done());
        }

        static string Net(Form form) => Ui.Get<Label>(form, "lblProductWeight").Text.Trim();
        static string Tare(Form form) => Ui.Get<Label>(form, "lblTaraW").Text.Trim();
        /// <summary>
        /// The stability circle turns red once the reading is stable.
        /// </summary>
        static bool Stable(Form form) => Ui.Get<PosCommons.UI.CircleLabel>(form, "clblStable").bColor == Color.Red;

        void Pan(string kg) => File.WriteAllText(Path.Combine(dir, "weight"), kg);
    }
}
