/*
 * Works one order through each online delivery screen by calling its private handlers directly.
 * The weight file, pick-to-light log and print folder are redirected by environment variables into
 * a per-test temp folder. Open shows a screen, waits for its scale thread and zeroes the pan.
 * Tests then write weights to the file and poll labels, the light log and the PNG page count with
 * Until, which pumps the message loop. Modal store lists are answered from a timer. Shut stops the
 * scale thread and hides the screen instead of closing it. Both screens get their back-end address
 * from the url app setting.
 */
using MainProject;
using ManualDistribute;
using PosCommons.Model.DistributeModel;
using PosCommons.OperateIniFile;
using PrintTemplate.Model;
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
    /// One order on each online delivery screen, worked through the screens' own handlers against the back-end,
    /// SG scale (weight file), pick-to-light (log) and printer (PNG pages) stand-ins.
    /// </summary>
    public class OnLineDeliveryTests
    {
        /// <summary>
        /// This value is read once from the test configuration and passed to both screens.
        /// </summary>
        static readonly string url = ConfigurationManager.AppSettings["url"];
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "online-" + Guid.NewGuid().ToString("N"));

        public OnLineDeliveryTests()
        {
            RunFolder.SetIni("System", "PSscaleType", "SG");
            // The print style joins the scale type in the ini before any screen is built.
            RunFolder.SetIni("System", "PSprintStyle", "80");
            // Clearing the static template keeps one from an earlier test from being reused.
            PosCommons.CommonMethod.TemplatePrint.template = null;
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("SCALE_WEIGHT_FILE", Path.Combine(dir, "weight"));
            Environment.SetEnvironmentVariable("PTL_LOG_FILE", Path.Combine(dir, "ptl.log"));
            Environment.SetEnvironmentVariable("DX_PRINT_DIR", Path.Combine(dir, "print"));
            // The pan starts empty so Open can zero it.
            Pan("0");
            Assert.True(new OnLineLogin().Login("1001", "123456"));
        }

        [Fact]
        public void ManualScreenDeliversAWeighedProductOfTheChosenOrderAndPrintsLabelAndNote()
        {
            // Empties SDdata.txt so this screen starts without a store from an earlier run.
            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "SDdata.txt", "");
            using (var dialogs = new Dialogs())
            {
                var form = Open(new OnLineManualDeliveryForm(null, url, "9001-示例配送中心"));
                // The store list is modal, so a timer answers it. The timer stops as soon as it
                // first finds the list, so the list is answered only once.
                var answer = new System.Windows.Forms.Timer { Interval = 100 };
                answer.Tick += delegate
                {
                    var list = Application.OpenForms.OfType<OnLineStoreList>().FirstOrDefault();
                    if (list == null) return;
                    answer.Stop();
                    Ui.Get<Control>(list, "txtStoreId").Text = "1102";
                    Ui.Call(list, "btnConfirm_Click");
                };
                answer.Start();
                // This call blocks until the store list is confirmed.
                Ui.Call(form, "btnChoiceStore_Click");
                Assert.StartsWith("解放路店", Ui.Get<Label>(form, "lblStoreName").Text);

                // Unlike Ui.Call, Click passes a real sender, the btnProduct_1 control.
                Click(form, "btnProduct_Click", Ui.Get<Control>(form, "btnProduct_1"));
                Assert.Equal("青菜", Ui.Get<Label>(form, "lblProductName").Text);
                Pan("1.250");
                // Both the net weight and the red stable indicator are awaited, so confirm reads a
                // settled weight.
                Until(() => Net(form) == "1.250" && Stable(form));
                Ui.Call(form, "btnConfirm_Click");
                Ui.Call(form, "btnWeight_Click");
                Ui.Call(form, "simpleButton1_Click");
                // The page count is polled rather than checked once.
                Until(() => Pages().Length == 1);
                Ui.Call(form, "btnComplete_Click");
                Assert.Empty(dialogs.Shown);
                // Completing adds a second page, so two PNGs are expected after the first one.
                Assert.Equal(2, Pages().Length);

                // the reprint asks the back end for what it recorded under the new doc number
                Ui.Call(form, "btnPrint_Click");
                // The reprint adds a third page.
                Assert.Equal(3, Pages().Length);
                var head = Ui.Get<List<DeliveryHeaderPModel>>(form, "headers").Single();
                // The doc id read back must equal the order number the screen stored under
                // SDOrderNo in pos.ini.
                Assert.Equal(new[] { OperateIniFile.ReadIniData("System", "SDOrderNo", "", @".\pos.ini"), "1102" }, new[] { head.DOC_ID, head.PRODUCT_STORE_ID_TO });
                // The back end recorded 1.23 for the 1.250 weighed.
                Assert.Equal(new[] { ("10001", 1.23m) }, Ui.Get<List<DeliveryItemPModel>>(form, "items").Select(i => (i.PRODUCT_ID, i.QUANTITY.Value)));
                Shut(form);
            }
        }

        [Fact]
        public void AutoScreenWorksAStoreOrderByWeightLightingItsKeysThenSubmitsPrintsAndTakesAResendAsRecorded()
        {
            // data.txt is emptied first; its contents are captured later to replay the store after
            // a restart.
            string temp = AppDomain.CurrentDomain.BaseDirectory + "data.txt";
            File.WriteAllText(temp, "");
            using (var dialogs = new Dialogs())
            {
                var form = Open(Auto());
                Assert.StartsWith("人民路店", Ui.Get<Label>(form, "lblStoreName").Text);
                var plan = Ui.Get<DevExpress.XtraGrid.Views.Grid.GridView>(form, "gvDataPlan");
                Assert.Equal(new object[] { "10001", 10m }, new[] { plan.GetRowCellValue(0, "PRODUCT_ID"), plan.GetRowCellValue(0, "DELIVERY_PRODUCT_QUANTITY") });
                // This waits until the log shows both plan items set up on the lights.
                Until(() => Ptl().Contains("DspDigit5ListInit 2 items"));
                Ui.Call(form, "btnStartDelivery_Click");
                // Starting the delivery lights the key for the first item, 10001.
                Until(() => Ptl().Contains("ListDspDigit5OneCell 10001 -> OK key 1"));

                Pan("1.250");
                Until(() => Net(form) == "1.250" && Stable(form));
                Ui.Call(form, "btnConfirm_Click");
                // Confirming moves on to the next item, whose name the label then shows.
                Assert.Equal("土豆", Ui.Get<Label>(form, "lblProductName").Text);
                Until(() => Ptl().Contains("ListDspDigit5OneCell 10002 -> OK key 2"));
                // the confirmed item was tared off; clear tare and tare act on the weight shown
                Until(() => Net(form) == "0.000" && Tare(form) == "1.250");
                // Clearing the tare puts the 1.250 back into the net, and tare takes it off again.
                Ui.Call(form, "btnClearTare_Click");
                Until(() => Net(form) == "1.250" && Tare(form) == "0.000");
                Ui.Call(form, "btnTare_Click");
                Until(() => Net(form) == "0.000" && Tare(form) == "1.250");

                Ui.Call(form, "btnWeightShortage_Click");
                // Marking the remaining item as short turns all lights off.
                Until(() => Ptl().Contains("ListDspDigit5OneCell  -> OK all off"));
                Ui.Call(form, "btnWeight_Click");
                // The file is read before Complete, because the restart below writes these
                // contents back.
                string saved = File.ReadAllText(temp);
                Ui.Call(form, "btnComplete_Click");
                Assert.Empty(dialogs.Shown);
                Assert.Single(Pages());
                // After completion, OrderNo in pos.ini holds the requisition id.
                Assert.Equal("YH00000001", OperateIniFile.ReadIniData("System", "OrderNo", "", @".\pos.ini"));
                // The screen has moved off the completed store.
                Assert.DoesNotContain("人民路店", Ui.Get<Label>(form, "lblStoreName").Text);

                // the reprint shows what the back end recorded: the weighed line net of its tare, and the shortage
                Ui.Call(form, "btnPrint_Click");
                Assert.Equal(2, Pages().Length);
                // For example, 1.250 weighed comes back as 1.225, which is 0.025 less. The shorted
                // 10002 comes back as 0.
                Assert.Equal(new[] { ("10001", 1.225m), ("10002", 0m) }, Ui.Get<List<DeliveryItemPModel>>(form, "items").Select(i => (i.PRODUCT_ID, i.QUANTITY.Value)));
                Shut(form);

                // restarted with the store still in the temp file: the resend is answered as recorded and still prints
                File.WriteAllText(temp, saved);
                form = Open(Auto());
                Assert.StartsWith("人民路店", Ui.Get<Label>(form, "lblStoreName").Text);
                Ui.Call(form, "btnComplete_Click");
                Assert.Empty(dialogs.Shown);
                // Completing the restored store prints one more page without showing a box.
                Assert.Equal(3, Pages().Length);
                Assert.DoesNotContain("人民路店", Ui.Get<Label>(form, "lblStoreName").Text);
                Shut(form);
            }
        }

        /// <summary>
        /// Builds an auto screen with plans DP01 and PP01 set directly, skipping the menu's plan
        /// dialog.
        /// </summary>
        static OnLineAutoDelivery Auto()
        {
            return new OnLineAutoDelivery(null, null, url)
            {
                dpm = new DeliveryPlanModel { DELIVERY_PLAN_ID = "DP01", DESCRIPTION = "早班线路", FACILITY_NAME = "常温仓", PSC_CONVER = "N" },
                pdpm = new ProductDeliveryPlanModel { PLAN_ID = "PP01" }
            };
        }

        /// <summary>Shows the screen (its Load and Shown start the scale reader) and zeroes the empty pan with its clear-tare key.</summary>
        static Form Open(Form form)
        {
            form.Show();
            // This waits until the screen's scale thread field is set before the tare keys are
            // used.
            Until(() => Ui.Get<Thread>(form, "threadScale") != null);
            Ui.Call(form, "btnClearTare_Click");
            Ui.Call(form, "btnClearTare_Click");
            // The net must read 0.000 before the test loads the pan.
            Until(() => Net(form) == "0.000");
            return form;
        }

        /// <summary>Stops the scale reader and drops the screen without closing it: its FormClosed ends the process.</summary>
        static void Shut(Form form)
        {
            form.GetType().GetMethod("killWeightThread", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            // The customer screen is hidden along with the main screen.
            Ui.Get<Form>(form, "onLineSubCustomerScreen").Hide();
            form.Hide();
        }

        static void Click(Form form, string handler, object sender)
        {
            // If the handler name is wrong, GetMethod gives null and Invoke throws, which fails
            // the test.
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new[] { sender, EventArgs.Empty });
        }

        static void Until(Func<bool> done)
        {
            // Polls for up to 5 seconds. Pumping the message loop lets the screen's timers and
            // label updates run on this thread. The final assert checks once more after the
            // deadline.
            for (DateTime end = DateTime.Now.AddSeconds(5); !done() && DateTime.Now < end;)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        static string Net(Form form) => Ui.Get<Label>(form, "lblProductWeight").Text.Trim();
        static string Tare(Form form) => Ui.Get<Label>(form, "lblTaraW").Text.Trim();
        /// <summary>
        /// The indicator counts as stable when its color is red.
        /// </summary>
        static bool Stable(Form form) => Ui.Get<PosCommons.UI.CircleLabel>(form, "clblStable").bColor == Color.Red;

        void Pan(string kg) => File.WriteAllText(Path.Combine(dir, "weight"), kg);
        /// <summary>
        /// Gives an empty array while the print folder does not exist yet.
        /// </summary>
        string[] Pages() => Directory.Exists(Path.Combine(dir, "print")) ? Directory.GetFiles(Path.Combine(dir, "print"), "*.png") : new string[0];

        string Ptl()
        {
            string log = Path.Combine(dir, "ptl.log");
            if (!File.Exists(log)) return "";
            // FileShare.ReadWrite lets the log be read while its writer still has it open.
            using (var reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd();
        }
    }
}
